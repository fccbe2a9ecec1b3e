// Stands in for the Unity engine: the kinds of immediate-mode GUI event, with Unity's values.
namespace UnityEngine
{
	public enum EventType
	{
		MouseUp = 1,
		KeyDown = 4,
		Repaint = 7,
		Ignore = 11,
		Used = 12
	}
}
