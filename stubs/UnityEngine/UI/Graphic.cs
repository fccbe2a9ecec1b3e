// Stands in for the Unity engine: uGUI's Graphic, the base of what the UI draws. Nothing is drawn; it keeps
// the colour and raycast flag the game sets.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
