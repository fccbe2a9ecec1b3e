// Stands in for the Unity engine: uGUI's Selectable, the base of the UI's controls. It is interactable when its own
// flag is set and no CanvasGroup above it (up to one that ignores its parents) is set otherwise.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField]
		bool m_Interactable = true;

		bool m_GroupsAllowInteraction = true;

		readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();

		protected Selectable() { }

		public virtual bool IsInteractable()
		{
			return m_GroupsAllowInteraction && m_Interactable;
		}

		protected override void OnCanvasGroupChanged()
		{
			bool groupAllowInteraction = true;
			for (var t = transform; t != null; t = t.parent)
			{
				t.GetComponents(m_CanvasGroupCache);
				bool shouldBreak = false;
				foreach (var group in m_CanvasGroupCache)
				{
					if (!group.interactable)
					{
						groupAllowInteraction = false;
						shouldBreak = true;
					}
					if (group.ignoreParentGroups)
						shouldBreak = true;
				}
				if (shouldBreak)
					break;
			}
			m_GroupsAllowInteraction = groupAllowInteraction;
		}
	}
}
