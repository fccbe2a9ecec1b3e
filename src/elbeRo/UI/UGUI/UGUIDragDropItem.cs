/*
 * Lets a UI element be dragged through UGUI events, optionally as a copy. A drag begins only when
 * no other item is dragging, which is tracked in a static list shared by all items. Starting a
 * drag reparents the item to a drag root or its canvas, disables its raycasts and records the old
 * parent. Each drag event projects the pointer onto a RectTransform plane. Ending the drag returns
 * the item to the recorded parent unless it was dropped over a container, then fires events and
 * destroys a clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI
{
	[AddComponentMenu("elbeRo/UI/UGUI/UGUI: DragDropItem")]
	public class UGUIDragDropItem : CachedMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public event Action<UGUIDragDropItem, PointerEventData> OnBeginDragging;
		public event Action<UGUIDragDropItem, PointerEventData> OnEndDragging;
		public event Action<UGUIDragDropItem, PointerEventData> OnDragging;

		[SerializeField] private bool clone;
		[SerializeField] private bool dragOnSurfaces = true;

		private bool isDragging;

		protected static List<UGUIDragDropItem> draggedItems = new List<UGUIDragDropItem>();
		protected Transform parent;
		private RectTransform draggingPlane;
		protected Graphic graphic;

		public bool IsDragging
		{
			get { return isDragging; }
		}

		public static bool IsAnyDrag
		{
			get { return draggedItems.Count > 0; }
		}

		private bool isDraggable = true;
		public bool IsDraggable
		{
			get
			{
				return isDraggable;
			}

			// Turning dragging off mid-drag ends the drag first, with null event data so the item
			// goes back to its parent. The order matters because OnEndDrag ignores items that are
			// not draggable.
			set
			{
				if(!value && isDraggable != value && IsDragging)
				{
					OnEndDrag(null);
				}

				isDraggable = value;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			graphic = GetComponent<Graphic>();
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if(isDraggable && !IsAnyDrag)
			{
				if(clone)
				{
					GameObject clone = (GameObject) Instantiate(cachedGameObject, cachedTransform.position, cachedTransform.rotation);
					clone.transform.SetParent(cachedTransform.parent);
					UGUIDragDropItem clonedItem = clone.GetComponent<UGUIDragDropItem>();
					// Redirecting pointerDrag sends the following OnDrag and OnEndDrag events to
					// the clone, which is destroyed when its drag ends.
					eventData.pointerDrag = clone;
					clonedItem.OnDragStartInternal(eventData);
				}
				else
				{
					OnDragStartInternal(eventData);
				}
			}
		}

		public void OnDrag(PointerEventData data)
		{
			if(isDraggable && isDragging)
			{
				// On surfaces, the plane follows whichever RectTransform the pointer is over, and
				// the item takes that plane's rotation.
				if(dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
				{
					draggingPlane = data.pointerEnter.transform as RectTransform;
				}

				var rt = GetComponent<RectTransform>();
				Vector3 globalMousePos;
				if(RectTransformUtility.ScreenPointToWorldPointInRectangle(draggingPlane, data.position,
					data.pressEventCamera, out globalMousePos))
				{
					rt.position = globalMousePos;
					rt.rotation = draggingPlane.rotation;
				}

				if(OnDragging != null)
				{
					OnDragging(this, data);
				}

				OnDragInternal(data);
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if(isDraggable && isDragging)
			{
				isDragging = false;

				if(draggedItems.Contains(this))
				{
					draggedItems.Remove(this);
				}

				OnStopDragInternal(eventData);

				if(graphic)
				{
					graphic.raycastTarget = true;
				}

				if(OnEndDragging != null)
				{
					OnEndDragging(this, eventData);
				}

				if(clone)
				{
					cachedGameObject.Destroy();
				}
			}
		}

		protected virtual void OnDragInternal(PointerEventData eventData = null)
		{
		}

		protected virtual void OnDragStartInternal(PointerEventData data)
		{
			Canvas parentCanvas = GetComponentInParent<Canvas>();
			// Without a parent Canvas the drag never starts.
			if(parentCanvas == null)
			{
				return;
			}

			if(graphic)
			{
				// Raycasts are turned off so that hovered reports what lies under the item, such
				// as a container.
				graphic.raycastTarget = false;
			}

			isDragging = true;
			parent = cachedTransform.parent;

			if(MonoBehaviourSingleton<UGUIDragDropRoot>.Instance)
			{
				cachedTransform.SetParent(MonoBehaviourSingleton<UGUIDragDropRoot>.Instance.cachedTransform, false);
			}
			else
			{
				cachedTransform.SetParent(parentCanvas.transform, false);
			}

			// Last sibling draws on top of its siblings.
			cachedTransform.SetAsLastSibling();

			if(dragOnSurfaces)
			{
				draggingPlane = transform as RectTransform;
			}
			else
			{
				draggingPlane = parentCanvas.transform as RectTransform;
			}

			if(!draggedItems.Contains(this))
			{
				draggedItems.Add(this);
			}

			if(OnBeginDragging != null)
			{
				OnBeginDragging(this, data);
			}

			// Places the item at the pointer at once.
			OnDrag(data);
		}

		protected virtual void OnStopDragInternal(PointerEventData eventData)
		{
			GameObject uGUIDragDropContainer = eventData != null
				? eventData.hovered.Find(go => go.GetComponent<UGUIDragDropContainer>())
				: null;
			// Over a container the item keeps its drag-time parent here. Otherwise it returns to
			// the recorded parent, whose layout group is then rebuilt.
			if(uGUIDragDropContainer)
			{
			}
			else
			{
				cachedTransform.SetParent(parent);
			}

			if(parent)
			{
				var layoutGroup = parent.GetComponentInParent<LayoutGroup>();
				if(layoutGroup)
				{
					LayoutRebuilder.MarkLayoutForRebuild(layoutGroup.GetComponent<RectTransform>());
				}
			}
		}
	}
}
