/*
 * Implements a draggable tool icon for enclosure minigames. While dragged, it shows a trail and
 * swipe particles, and it raises OnTargetHit when the pointer is over an IEnclosureDragTarget
 * whose DragTarget equals its own. With triggerOnHover, the check is queued on every drag step and
 * a hit ends all drags through Cancel; otherwise it runs once on release. Each check waits one
 * frame in a coroutine. When a drag stops, the item returns to its starting local position and
 * becomes the first sibling. UpdateData sets the icon's alpha and whether the item may be dragged.
 */
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using System;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine.EventSystems;

namespace PetHotel.UI
{
    [AddComponentMenu("PetHotel/UI/Menus/MinigameEnclosure/UI: MinigameEnclosureDragDropItem")]
    public class UIMinigameEnclosureDragDropItem : UGUIDragDropItem
    {
        /// <summary>
        /// Receives the GameObject under the pointer when a matching target is hit.
        /// </summary>
        public event Action<GameObject> OnTargetHit;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        Image icon;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        DragTargetType dragTarget;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        GameObject trail;

        [SerializeField]
        [elbeRo.VerifyNotNull]
        ParticleSystem swipeEffect;

        /// <summary>
        /// Chooses when targets are checked: true means on every drag step, with the drag ended by
        /// the first hit; false means once on release.
        /// </summary>
        [SerializeField]
        bool triggerOnHover = true;

        public DragTargetType DragTarget { get { return dragTarget; } }

        Vector3 initialPosition;
        /// <summary>
        /// Captured at drag start and restored when the drag stops.
        /// </summary>
        Vector3 initialLocalPosition;

        Vector3 offset;

        protected override void Awake()
        {
            base.Awake();

            // Makes the icon the base class's graphic when it is assigned.
            if(icon)
            {
                graphic = icon;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Trail and swipe effect start hidden and appear only during a drag.
            trail.SetActive(false);
            swipeEffect.gameObject.SetActive(false);
            swipeEffect.EnableEmission(false);
        }

        protected override void OnDragStartInternal(PointerEventData data)
        {
            // Positions are captured before the base class handles the drag start.
            initialPosition = cachedRectTransform.position;
            initialLocalPosition = cachedRectTransform.localPosition;

            base.OnDragStartInternal(data);

            ToggleTrail(true);
            UpdateTrail(cachedTransform.position);
        }

        protected override void OnDragInternal(PointerEventData eventData = null)
        {
            // The item's world position is passed to UpdateTrail.
            UpdateTrail(cachedTransform.position);

            if(triggerOnHover)
            {
                // A new coroutine is queued on every drag step, and each one checks a frame later.
                Coroutine.Create(TriggerTarget(eventData));
            }

            base.OnDragInternal(eventData);
        }

        protected override void OnStopDragInternal(PointerEventData eventData)
        {
            ToggleTrail(false);

            // Without hover triggering, the target under the pointer is checked once, when the
            // item is let go.
            if(!triggerOnHover)
            {
                Coroutine.Create(TriggerTarget(eventData));
            }

            base.OnStopDragInternal(eventData);

            // The item snaps back to where the drag began. As first sibling it is drawn before,
            // and therefore behind, its siblings.
            cachedRectTransform.localPosition = initialLocalPosition;
            cachedTransform.SetAsFirstSibling();
        }

        public void UpdateData(bool enabled, bool finished)
        {
            // The alpha fades over 0.5 seconds, ignoring time scale. Example: (true, false) gives
            // full alpha and draggable; (false, true) gives half alpha and locked; (true, true)
            // gives full alpha but locked.
            icon.CrossFadeAlpha(!enabled ? 0.5f : 1.0f, 0.5f, true);
            IsDraggable = enabled && !finished;
        }

        System.Collections.IEnumerator TriggerTarget(PointerEventData eventData = null)
        {
            yield return null;

            // A check queued by a later drag step must not hit again once the first hit ended the drag.
            if(triggerOnHover && !IsDragging)
                yield break;

            // GetComponentInParent lets a hit on a child of the target count.
            if(eventData != null && eventData.pointerEnter)
            {
                var target = eventData.pointerEnter.GetComponentInParent<IEnclosureDragTarget>();

                if(target != null && target.DragTarget == DragTarget)
                {
                    if(OnTargetHit != null)
                    {
                        OnTargetHit(eventData.pointerEnter);
                    }

                    if(triggerOnHover)
                    {
                        Debug.Log(dragTarget + " Trigger entered: " + eventData.pointerEnter.name);
                        // In hover mode the first matching hit ends every active drag.
                        Cancel();
                    } else
                    {
                        Debug.Log(dragTarget + " released on: " + eventData.pointerEnter.name);
                    }
                }
            }
        }

        /// <summary>
        /// Ends each dragged item with the last pointer event data for pointer 0 on mobile, or the
        /// left mouse button otherwise. Clearing pointerDrag stops the event system from continuing
        /// the drag. Every dragged item must be of this type, or the cast throws.
        /// </summary>
        public static void Cancel()
        {
            for(int i = 0; i < UGUIDragDropItem.draggedItems.Count; i++)
            {
                UIMinigameEnclosureDragDropItem dnd = (UIMinigameEnclosureDragDropItem)UGUIDragDropItem.draggedItems[i];

                int pointerId = Application.isMobilePlatform ? 0 : PointerInputModule.kMouseLeftId;
                PointerEventData ped = PetHotel.Input.CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId);
                dnd.OnEndDrag(ped);
                ped.pointerDrag = null;
            }
        }

        void ToggleTrail(bool enabled)
        {
            trail.SetActive(enabled);
            swipeEffect.EnableEmission(enabled);
            swipeEffect.gameObject.SetActive(enabled);
        }

        /// <summary>
        /// Sets the trail to the given position without conversion, then makes sure the swipe
        /// effect is active and emitting.
        /// </summary>
        public void UpdateTrail(Vector3 screenPosition)
        {
            trail.transform.position = screenPosition;

            swipeEffect.EnableEmission(true);
            swipeEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Switches the swipe effect off while the trail moves and back on once it is in place.
        /// </summary>
        public void ResetTrail(Vector3 screenPosition)
        {
            swipeEffect.gameObject.SetActive(false);
            swipeEffect.EnableEmission(false);

            trail.transform.position = screenPosition;

            swipeEffect.EnableEmission(true);
            swipeEffect.gameObject.SetActive(true);
        }
    }
}
