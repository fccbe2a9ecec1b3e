// Stands in for the Unity engine: the types of an Animator's parameters, with Unity's values.
namespace UnityEngine
{
	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}
}
