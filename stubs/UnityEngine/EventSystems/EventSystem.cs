// Stands in for the Unity engine: uGUI's EventSystem, the current one (the first enabled), its selected object,
// its drag threshold and its input module (the first enabled BaseInputModule on its object). Nothing raycasts the
// screen each frame here; the host aims pointer events at objects through the input module.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

		[SerializeField]
		int m_DragThreshold = 5;

		GameObject m_CurrentSelected;
		bool m_SelectionGuard;
		BaseInputModule m_CurrentInputModule;

		protected EventSystem() { }

		public static EventSystem current
		{
			get
			{
				m_EventSystems.RemoveAll(e => e == null);
				return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
			}
		}

		public int pixelDragThreshold
		{
			get { return m_DragThreshold; }
			set { m_DragThreshold = value; }
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		/// <summary>The module that processes input: the one last used while still enabled, else the first enabled one on this object.</summary>
		public BaseInputModule currentInputModule
		{
			get
			{
				if (m_CurrentInputModule == null || !m_CurrentInputModule.IsActive())
				{
					m_CurrentInputModule = null;
					foreach (var module in GetComponents<BaseInputModule>())
						if (module.IsActive())
						{
							m_CurrentInputModule = module;
							break;
						}
				}
				return m_CurrentInputModule;
			}
		}

		/// <summary>Deselects the old object and selects the new one, sending them IDeselectHandler and ISelectHandler.</summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			if (selected == m_CurrentSelected)
			{
				m_SelectionGuard = false;
				return;
			}
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			m_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			m_CurrentInputModule = null;
			m_EventSystems.Remove(this);
			base.OnDisable();
		}
	}
}
