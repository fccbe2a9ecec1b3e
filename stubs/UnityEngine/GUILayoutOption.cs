// Stands in for the Unity engine: a GUILayout option (width, height, expand...); nothing is laid out, it is kept only.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly string type;
		internal readonly object value;

		internal GUILayoutOption(string type, object value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
