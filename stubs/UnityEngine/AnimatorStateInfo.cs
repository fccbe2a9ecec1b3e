// Stands in for the Unity engine: AnimatorStateInfo, which state a layer of an Animator is in.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		/// <summary>The hash of "Layer.State", e.g. "Base Layer.Idle".</summary>
		public int fullPathHash { get; internal set; }

		public int shortNameHash { get; internal set; }

		/// <summary>True for the state's name or its full path.</summary>
		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == fullPathHash || hash == shortNameHash;
		}
	}
}
