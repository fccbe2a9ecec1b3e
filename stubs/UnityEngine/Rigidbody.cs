// Stands in for the Unity engine: Rigidbody. There is no physics simulation; the body keeps the state the game
// sets and reads back.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public bool isKinematic { get; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
	}
}
