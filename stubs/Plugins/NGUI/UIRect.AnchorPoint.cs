// Stands in for NGUI (not in the tree): UIRect.AnchorPoint, one anchored edge of a widget: the target it
// follows, where along the target (relative, 0 = left/bottom, 1 = right/top) and an offset in pixels.
using System;
using UnityEngine;

public abstract partial class UIRect
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
	}
}
