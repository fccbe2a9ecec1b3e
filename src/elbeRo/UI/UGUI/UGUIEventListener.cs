/*
 * Routes UGUI pointer, selection and click events to public delegate fields, so other code can
 * hook a GameObject through Get without writing its own handler. Hover, press and selection flags
 * change on every event. Callbacks fire only while IsInteractable, which needs both the
 * interactable flag and the CanvasGroups checked in OnCanvasGroupChanged to allow interaction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI
{
	[AddComponentMenu("ELBERO/UI/UGUI/UGUI: EventListener")]
	public class UGUIEventListener : UIBehaviour,
		IEventSystemHandler, // 'base' class of all handler interfaces for UGUI EventSystem
		IPointerEnterHandler, // (A) mouse and (B) touch input begins hovering over objects
		IPointerExitHandler, // (A) mouse and (B) touch input stops hovering over objects
		IPointerDownHandler, // (A) mouse buttons or (B) touchscreen press overs objects
		IPointerUpHandler, // (A) mouse buttons or (B) touchscreen press overs objects
		ISelectHandler, // (A) 'tab' keypress or (B) controller button press focuses an object
		IDeselectHandler, // (A) 'tab' keypress or (B) controller button press leaving focused objects
		IPointerClickHandler // (A) mouse button presses or (B) touchscreen press overs objects
	{
		/// <summary>
		/// Bool callbacks report true on enter, down or select, and false on exit, up or deselect.
		/// </summary>
		public delegate void BoolDelegate(GameObject go, bool state);

		public delegate void VoidDelegate(GameObject go);

		[SerializeField, Tooltip("Can the Selectable be interacted with?")]
		private bool interactable = true;
		private bool groupsAllowInteraction = true;

		private readonly List<CanvasGroup> m_CanvasGroupCache = new List<CanvasGroup>();

		public BoolDelegate onGazedAt;
		public BoolDelegate onSelect;
		public BoolDelegate onPointerPress;

		public VoidDelegate onPointerClick;
		public VoidDelegate onPointerDown;
		public VoidDelegate onPointerUp;
		public VoidDelegate onPointerEnter;
		public VoidDelegate onPointerExit;

		public bool Interactable
		{
			get { return interactable; }
			set { interactable = value; }
		}

		private bool IsPointerInside { get; set; }

		private bool IsPointerDown { get; set; }

		private bool HasSelection { get; set; }

		protected override void OnDisable()
		{
			// Clears the hover, press and selection flags so a re-enabled listener starts
			// unpressed.
			InstantClearState();
			base.OnDisable();
		}

		/// <summary>
		/// Walks up from this transform: any non-interactable group blocks interaction, and a group
		/// with ignoreParentGroups ends the walk at its transform. Example: an interactable child
		/// group that ignores parents, under a non-interactable parent, leaves interaction allowed.
		/// </summary>
		protected override void OnCanvasGroupChanged()
		{
			bool shouldBeEnabled = true;

			Transform t = transform;
			while(t != null)
			{
				t.GetComponents(m_CanvasGroupCache);
				bool stopSearch = false;
				for(int i = 0; i < m_CanvasGroupCache.Count; i++)
				{
					if(!m_CanvasGroupCache[i].interactable)
					{
						shouldBeEnabled = false;
						break;
					}

					if(m_CanvasGroupCache[i].ignoreParentGroups)
					{
						stopSearch = true;
						break;
					}
				}

				t = stopSearch ? null : t.parent;
			}

			if(shouldBeEnabled != groupsAllowInteraction)
			{
				groupsAllowInteraction = shouldBeEnabled;
			}
		}

		/// <summary>
		/// groupsAllowInteraction changes only in OnCanvasGroupChanged, while setting Interactable
		/// takes effect at once.
		/// </summary>
		public virtual bool IsInteractable()
		{
			return groupsAllowInteraction && interactable;
		}

		protected virtual void InstantClearState()
		{
			IsPointerInside = false;
			IsPointerDown = false;
			HasSelection = false;
		}

		/// <summary>
		/// True only while the listener is active and the pointer is both inside and held down.
		/// </summary>
		protected bool IsPressed()
		{
			if(!IsActive())
			{
				return false;
			}

			return IsPointerInside && IsPointerDown;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// Only the left button counts for down and up; clicks are not filtered by button.
			if(eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			// The flag changes even when the listener is not interactable, so IsPressed reflects
			// the real pointer state.
			IsPointerDown = true;

			if(IsInteractable())
			{
				if(onPointerDown != null)
				{
					onPointerDown(gameObject);
				}

				if(onPointerPress != null)
				{
					onPointerPress(gameObject, true);
				}
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if(eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			IsPointerDown = false;

			if(IsInteractable())
			{
				if(onPointerUp != null)
				{
					onPointerUp(gameObject);
				}

				if(onPointerPress != null)
				{
					onPointerPress(gameObject, false);
				}
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			IsPointerInside = true;

			if(IsInteractable())
			{
				if(onGazedAt != null)
				{
					onGazedAt(gameObject, true);
				}

				if(onPointerEnter != null)
				{
					onPointerEnter(gameObject);
				}
			}
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			IsPointerInside = false;

			if(IsInteractable())
			{
				if(onGazedAt != null)
				{
					onGazedAt(gameObject, false);
				}

				if(onPointerExit != null)
				{
					onPointerExit(gameObject);
				}
			}
		}

		public void OnSelect(BaseEventData eventData)
		{
			HasSelection = true;

			if(IsInteractable() && onSelect != null)
			{
				onSelect(gameObject, true);
			}
		}

		public void OnDeselect(BaseEventData eventData)
		{
			HasSelection = false;

			if(IsInteractable() && onSelect != null)
			{
				onSelect(gameObject, false);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if(IsInteractable() && onPointerClick != null)
			{
				onPointerClick(gameObject);
			}
		}

		/// <summary>
		/// Returns the existing listener or adds one, so repeated calls share one component.
		/// </summary>
		public static UGUIEventListener Get(GameObject go)
		{
			UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
			if(listener == null)
			{
				listener = go.AddComponent<UGUIEventListener>();
			}

			return listener;
		}

		/// <summary>
		/// Clears the hover and press flags and every delegate, so no earlier subscriber fires
		/// afterwards; HasSelection is left as it is.
		/// </summary>
		private void OnReturnedToPool()
		{
			IsPointerDown = false;
			IsPointerInside = false;

			onPointerClick = null;
			onPointerDown = null;
			onSelect = null;
			onGazedAt = null;
			onPointerUp = null;
			onPointerEnter = null;
			onPointerExit = null;
			onPointerPress = null;
		}
	}
}
