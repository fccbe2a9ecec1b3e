// Stands in for the Unity engine: uGUI's ExecuteEvents, which delivers an event to the handler interfaces of an
// object's active and enabled components (Execute), or of the first object up its hierarchy that has one
// (ExecuteHierarchy). A handler's exception is logged and the others still run, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			var value = data as T;
			if (value == null)
				throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
			return value;
		}

		#region Handlers

		static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = (handler, eventData) => handler.OnPointerEnter(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IPointerExitHandler> s_PointerExitHandler = (handler, eventData) => handler.OnPointerExit(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler = (handler, eventData) => handler.OnPointerDown(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler = (handler, eventData) => handler.OnPointerUp(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = (handler, eventData) => handler.OnPointerClick(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IBeginDragHandler> s_BeginDragHandler = (handler, eventData) => handler.OnBeginDrag(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IDragHandler> s_DragHandler = (handler, eventData) => handler.OnDrag(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IEndDragHandler> s_EndDragHandler = (handler, eventData) => handler.OnEndDrag(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<IDropHandler> s_DropHandler = (handler, eventData) => handler.OnDrop(ValidateEventData<PointerEventData>(eventData));
		static readonly EventFunction<ISelectHandler> s_SelectHandler = (handler, eventData) => handler.OnSelect(eventData);
		static readonly EventFunction<IDeselectHandler> s_DeselectHandler = (handler, eventData) => handler.OnDeselect(eventData);

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return s_PointerEnterHandler; } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return s_PointerExitHandler; } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return s_PointerDownHandler; } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return s_PointerUpHandler; } }
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_PointerClickHandler; } }
		public static EventFunction<IBeginDragHandler> beginDragHandler { get { return s_BeginDragHandler; } }
		public static EventFunction<IDragHandler> dragHandler { get { return s_DragHandler; } }
		public static EventFunction<IEndDragHandler> endDragHandler { get { return s_EndDragHandler; } }
		public static EventFunction<IDropHandler> dropHandler { get { return s_DropHandler; } }
		public static EventFunction<ISelectHandler> selectHandler { get { return s_SelectHandler; } }
		public static EventFunction<IDeselectHandler> deselectHandler { get { return s_DeselectHandler; } }

		#endregion

		/// <summary>The components of an active object that handle T; a Behaviour counts only while enabled.</summary>
		static List<T> GetEventList<T>(GameObject go) where T : IEventSystemHandler
		{
			var results = new List<T>();
			if (go == null || !go.activeInHierarchy)
				return results;
			foreach (var component in go.GetComponents<Component>())
			{
				if (!(component is T) || component == null)
					continue;
				var behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled)
					continue;
				results.Add((T)(object)component);
			}
			return results;
		}

		/// <summary>Calls the functor on every handler of T on the target; true if there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = GetEventList<T>(target);
			foreach (var handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Executes on the root or, if it has no handler of T, on the nearest parent that has; that object, or null.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			if (root == null)
				return null;
			for (var t = root.transform; t != null; t = t.parent)
				if (Execute(t.gameObject, eventData, callbackFunction))
					return t.gameObject;
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return GetEventList<T>(go).Count != 0;
		}

		/// <summary>The object itself or its nearest parent that handles T, or null.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
				return null;
			for (var t = root.transform; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject))
					return t.gameObject;
			return null;
		}
	}
}
