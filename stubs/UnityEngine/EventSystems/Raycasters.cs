// Stands in for the Unity engine: uGUI's raycasters. Nothing is raycast here; an enabled PhysicsRaycaster is what
// lets the input module's pointer reach world objects (outside any Canvas), seen through its camera.
namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract Camera eventCamera { get; }
	}

	public class PhysicsRaycaster : BaseRaycaster
	{
		protected PhysicsRaycaster() { }

		public override Camera eventCamera
		{
			get
			{
				var camera = GetComponent<Camera>();
				return camera != null ? camera : Camera.main;
			}
		}
	}
}
