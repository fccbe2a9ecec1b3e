// Stands in for the Unity engine: uGUI's ScrollRect. Nothing scrolls or is measured here; it keeps the normalized
// scroll position the game sets (0 at the left, 1 at the right).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		float m_HorizontalNormalizedPosition;

		protected ScrollRect() { }

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = value; }
		}
	}
}
