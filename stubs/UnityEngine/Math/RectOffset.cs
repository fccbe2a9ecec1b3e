// Stands in for the Unity engine: RectOffset.
using System;

namespace UnityEngine
{
	// A class in Unity (reference semantics), used for GUIStyle padding and layout offsets.
	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public override string ToString() => string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom);
	}
}
