// Stands in for the Unity engine: the event data uGUI's EventSystem hands to the handlers (BaseEventData,
// PointerEventData). The input module fills a pointer's data as it moves, presses, drags and releases.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		internal readonly EventSystem eventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			this.eventSystem = eventSystem;
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		/// <summary>The objects the pointer is over: the entered object first, then its parents.</summary>
		public List<GameObject> hovered = new List<GameObject>();

		/// <summary>The camera of the raycaster that found the pressed object; null for a screen-space overlay canvas.</summary>
		internal Camera pressCamera;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			pointerId = -1;
			useDragThreshold = true;
			button = InputButton.Left;
		}

		public GameObject pointerEnter { get; set; }

		public GameObject pointerPress { get; set; }

		public GameObject pointerDrag { get; set; }

		public bool eligibleForClick { get; set; }

		public int pointerId { get; set; }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 pressPosition { get; set; }

		public bool useDragThreshold { get; set; }

		public bool dragging { get; set; }

		public InputButton button { get; set; }

		public Camera pressEventCamera { get { return pressCamera; } }
	}
}
