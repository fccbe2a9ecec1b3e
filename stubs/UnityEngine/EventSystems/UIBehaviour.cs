// Stands in for the Unity engine: uGUI's UIBehaviour, the base of the UI's components, with the messages the
// UI sends it (the frame loop calls OnEnable and OnDisable by name; a CanvasGroup above it sends
// OnCanvasGroupChanged when it changes).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() { }

		protected virtual void OnDisable() { }

		public virtual bool IsActive() { return isActiveAndEnabled; }

		protected virtual void OnCanvasGroupChanged() { }
	}
}
