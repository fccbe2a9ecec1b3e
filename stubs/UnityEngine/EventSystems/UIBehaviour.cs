// Stands in for the Unity engine: uGUI's UIBehaviour, the base of the UI's components.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}
