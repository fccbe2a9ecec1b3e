// Stands in for the Unity engine: uGUI's input modules (BaseInputModule, PointerInputModule,
// StandaloneInputModule). Unity's module raycasts the screen each frame to find the object under the pointer;
// here the host or a test aims the pointer at an object instead (PressPointer, ReleasePointer, Click, Drag), and
// the module sends the same events in the same order as Unity's: exit and enter, down, begin drag, drag, up, click
// or drop, end drag. The pointer's data stays readable through GetLastPointerEventData.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

		/// <summary>The nearest object that both are at or below, or null.</summary>
		protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
		{
			if (g1 == null || g2 == null)
				return null;
			for (var t1 = g1.transform; t1 != null; t1 = t1.parent)
				for (var t2 = g2.transform; t2 != null; t2 = t2.parent)
					if (t1 == t2)
						return t1.gameObject;
			return null;
		}

		/// <summary>Sends exit to the objects the pointer leaves and enter to those it reaches, below their common root.</summary>
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			if (newEnterTarget == null || currentPointerData.pointerEnter == null)
			{
				foreach (var hovered in currentPointerData.hovered.ToArray())
					ExecuteEvents.Execute(hovered, currentPointerData, ExecuteEvents.pointerExitHandler);
				currentPointerData.hovered.Clear();
				if (newEnterTarget == null)
				{
					currentPointerData.pointerEnter = null;
					return;
				}
			}

			if (currentPointerData.pointerEnter == newEnterTarget && newEnterTarget)
				return;

			var commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
			if (currentPointerData.pointerEnter != null)
			{
				for (var t = currentPointerData.pointerEnter.transform; t != null; t = t.parent)
				{
					if (commonRoot != null && commonRoot.transform == t)
						break;
					ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
					currentPointerData.hovered.Remove(t.gameObject);
				}
			}

			currentPointerData.pointerEnter = newEnterTarget;
			for (var t = newEnterTarget.transform; t != null && t.gameObject != commonRoot; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
				currentPointerData.hovered.Add(t.gameObject);
			}
		}
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
		public const int kMouseRightId = -2;
		public const int kMouseMiddleId = -3;
		public const int kFakeTouchesId = -4;

		readonly Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
		readonly Dictionary<int, int> m_Moves = new Dictionary<int, int>();

		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (!m_PointerData.TryGetValue(id, out data) && create)
			{
				data = new PointerEventData(eventSystem) { pointerId = id };
				m_PointerData.Add(id, data);
				return true;
			}
			return false;
		}

		protected PointerEventData GetLastPointerEventData(int id)
		{
			PointerEventData data;
			GetPointerData(id, out data, false);
			return data;
		}

		#region The host's pointer

		/// <summary>The pointer the game reads back: touch 0 on a mobile platform, the left mouse button elsewhere.</summary>
		public static int DefaultPointerId { get { return Application.isMobilePlatform ? 0 : kMouseLeftId; } }

		/// <summary>
		/// Whether a raycast could find the object: it is active and, inside a Canvas, no CanvasGroup above it blocks
		/// raycasts; outside one, an enabled PhysicsRaycaster sees the world.
		/// </summary>
		public static bool CanBeHit(GameObject target)
		{
			if (target == null || !target.activeInHierarchy)
				return false;
			if (target.GetComponentInParent<Canvas>() != null)
				return CanvasGroup.AllowsRaycasts(target.transform);
			return WorldRaycaster() != null;
		}

		static PhysicsRaycaster WorldRaycaster()
		{
			foreach (var raycaster in Object.FindObjectsOfType<PhysicsRaycaster>())
				if (raycaster.isActiveAndEnabled)
					return raycaster;
			return null;
		}

		/// <summary>Where the object is on the screen: a UI object's rectangle centre (a screen-space overlay canvas), a world object's collider or position through the raycaster's camera.</summary>
		static Vector2 ScreenPoint(GameObject target, out Camera camera)
		{
			camera = null;
			if (target.GetComponentInParent<Canvas>() != null)
			{
				var rect = target.transform as RectTransform;
				return rect != null ? (Vector2)rect.TransformPoint(rect.rect.center) : (Vector2)target.transform.position;
			}
			var raycaster = WorldRaycaster();
			camera = raycaster != null ? raycaster.eventCamera : Camera.main;
			var collider = target.GetComponentInChildren<Collider>();
			var world = collider != null ? collider.bounds.center : target.transform.position;
			return camera != null ? (Vector2)camera.WorldToScreenPoint(world) : (Vector2)world;
		}

		PointerEventData Pointer(int pointerId)
		{
			PointerEventData data;
			GetPointerData(pointerId, out data, true);
			return data;
		}

		PointerEventData MovePointer(PointerEventData data, GameObject hit, Vector2 position)
		{
			data.delta = position - data.position;
			data.position = position;
			// A pointer that does not move again reports no motion from the end of the next frame on.
			int move;
			m_Moves.TryGetValue(data.pointerId, out move);
			m_Moves[data.pointerId] = ++move;
			FrameLoop.AtEndOfFrame(() =>
			{
				int last;
				if (m_Moves.TryGetValue(data.pointerId, out last) && last == move)
					data.delta = Vector2.zero;
			});
			HandlePointerExitAndEnter(data, hit);
			ProcessDrag(data);
			return data;
		}

		void ProcessDrag(PointerEventData pointerEvent)
		{
			if (pointerEvent.delta.sqrMagnitude <= 0f || pointerEvent.pointerDrag == null)
				return;
			if (!pointerEvent.dragging)
			{
				float threshold = eventSystem != null ? eventSystem.pixelDragThreshold : 0f;
				if (!pointerEvent.useDragThreshold || (pointerEvent.pressPosition - pointerEvent.position).sqrMagnitude >= threshold * threshold)
				{
					ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
					pointerEvent.dragging = true;
				}
			}
			if (pointerEvent.dragging)
			{
				if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
				{
					ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
					pointerEvent.eligibleForClick = false;
					pointerEvent.pointerPress = null;
				}
				ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
			}
		}

		/// <summary>The pointer goes down on the object, as Unity's press: the pressed object is the first up the hierarchy that takes pointer down (or click); the one that takes drags is kept for a drag.</summary>
		public PointerEventData PressPointer(GameObject target, int pointerId)
		{
			Camera camera = null;
			var hit = CanBeHit(target) ? target : null;
			var data = Pointer(pointerId);
			MovePointer(data, hit, hit != null ? ScreenPoint(hit, out camera) : data.position);

			data.eligibleForClick = true;
			data.delta = Vector2.zero;
			data.dragging = false;
			data.useDragThreshold = true;
			data.pressPosition = data.position;
			data.pressCamera = camera;

			var selectHandler = ExecuteEvents.GetEventHandler<ISelectHandler>(hit);
			var system = eventSystem;
			if (system != null && selectHandler != system.currentSelectedGameObject)
				system.SetSelectedGameObject(null, data);

			var pressed = ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.pointerDownHandler);
			if (pressed == null)
				pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
			data.pointerPress = pressed;
			data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(hit);
			return data;
		}

		/// <summary>The pointer comes up over the object: up to the pressed object, then a click if it is the one that takes the click here, else a drop; then the drag ends. A touch then leaves everything and is forgotten.</summary>
		public PointerEventData ReleasePointer(GameObject target, int pointerId)
		{
			GameObject clicked;
			return Release(target, pointerId, out clicked);
		}

		PointerEventData Release(GameObject target, int pointerId, out GameObject clicked)
		{
			clicked = null;
			var hit = CanBeHit(target) ? target : null;
			var data = Pointer(pointerId);
			if (hit != null)
			{
				Camera camera;
				var position = ScreenPoint(hit, out camera);
				data.delta = position - data.position;
				data.position = position;
			}

			ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
			var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
			if (data.pointerPress == clickHandler && data.eligibleForClick && clickHandler != null)
			{
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
				clicked = clickHandler;
			}
			else if (data.pointerDrag != null && data.dragging)
				ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.dropHandler);

			data.eligibleForClick = false;
			data.pointerPress = null;
			if (data.pointerDrag != null && data.dragging)
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
			data.dragging = false;
			data.pointerDrag = null;

			if (pointerId >= 0)
			{
				HandlePointerExitAndEnter(data, null);
				m_PointerData.Remove(pointerId);
				m_Moves.Remove(pointerId);
			}
			else if (hit != data.pointerEnter)
			{
				HandlePointerExitAndEnter(data, null);
				HandlePointerExitAndEnter(data, hit);
			}
			return data;
		}

		/// <summary>A tap on the object with the default pointer: the object that took the click, or null.</summary>
		public GameObject Click(GameObject target)
		{
			return Click(target, DefaultPointerId);
		}

		public GameObject Click(GameObject target, int pointerId)
		{
			GameObject clicked;
			PressPointer(target, pointerId);
			Release(target, pointerId, out clicked);
			return clicked;
		}

		/// <summary>
		/// Presses on one object, moves over the other in the given number of steps (one frame each, the frame loop
		/// running between them) and releases there, with the default pointer. The mouse's pointer dragged from one
		/// world object to another moves the mouse (Input.mousePosition) with it, as the engine's mouse is the pointer.
		/// </summary>
		public void Drag(GameObject from, GameObject to, int steps = 5)
		{
			Drag(from, to, steps, DefaultPointerId);
		}

		public void Drag(GameObject from, GameObject to, int steps, int pointerId)
		{
			var data = PressPointer(from, pointerId);
			bool mouse = pointerId == kMouseLeftId && data.pressCamera != null;
			if (mouse)
				Input.mousePosition = data.position;
			FrameLoop.Step();
			var start = data.position;
			var hit = CanBeHit(to) ? to : null;
			Camera camera = null;
			var end = hit != null ? ScreenPoint(hit, out camera) : start;
			mouse &= camera != null;
			steps = Mathf.Max(1, steps);
			for (int i = 1; i <= steps; i++)
			{
				MovePointer(data, hit, start + (end - start) * ((float)i / steps));
				if (mouse)
					Input.mousePosition = data.position;
				FrameLoop.Step();
			}
			ReleasePointer(to, pointerId);
		}

		#endregion
	}

	public class StandaloneInputModule : PointerInputModule
	{
		protected StandaloneInputModule() { }
	}
}
