// Stands in for the Unity engine: Avatar, the rig an Animator animates; a blank placeholder, as there is no art.
namespace UnityEngine
{
	public class Avatar : Object
	{
	}
}
