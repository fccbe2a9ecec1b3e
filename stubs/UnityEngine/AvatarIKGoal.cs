// Stands in for the Unity engine: the IK goals of a humanoid, with Unity's values.
namespace UnityEngine
{
	public enum AvatarIKGoal
	{
		LeftFoot = 0,
		RightFoot = 1,
		LeftHand = 2,
		RightHand = 3
	}
}
