/*
 * Drag-and-drop icon for the shower minigame tools that snaps back to where it was picked up when
 * a drag stops. UpdateData sets how the icon looks and whether it can be dragged from an
 * enabled/finished pair. The static Cancel stops every item currently being dragged, using the
 * last pointer data from the custom input module.
 */
namespace PetHotel.UI
{
    using GameLogic.Minigames;
    using Input;
    using elbeRo;
    using elbeRo.UI;
    using elbeRo.UI.UGUI;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Custom drag and drop item for minigames.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/Menus/MinigameShower/UI: MinigameShowerDragDropItem")]
    public class UIMinigameShowerDragDropItem : UGUIDragDropItem {
        #region Fields
        [SerializeField, VerifyNotNull]
        private Image icon;
        [SerializeField, VerifyNotNull]
        private GameObject finishedIcon;
        [SerializeField]
        private bool useOffset;
        /// <summary>
        /// Both are recorded at drag start, but only the local position is used to snap back.
        /// </summary>
        private Vector3 initialPosition;
        private Vector3 initialLocalPosition;
        private Vector3 offset;
        #endregion Fields

        #region Protected UGUIDragDropItem Methods
        /// <summary>
        /// Stores the initial position before dragging starts.
        /// </summary>
        protected override void OnDragStartInternal(PointerEventData data) {
            this.initialPosition = this.cachedRectTransform.position;
            this.initialLocalPosition = this.cachedRectTransform.localPosition;
            base.OnDragStartInternal(data);
        }

        protected override void OnStopDragInternal(PointerEventData eventData) {
            base.OnStopDragInternal(eventData);
            // Restored after the base handler runs, so the item ends at its pre-drag spot whatever
            // the base did.
            this.cachedRectTransform.localPosition = this.initialLocalPosition;
        }
        #endregion Protected UGUIDragDropItem Methods

        #region Public Methods
        public void UpdateData(bool enabled, bool finished) {
            // Disabled icons fade to half alpha over half a second; the third argument makes the
            // fade ignore time scale.
            this.icon.CrossFadeAlpha(!enabled ? 0.5f : 1.0f, 0.5f, true);
            this.finishedIcon.SetActive(finished);
            // Only an enabled, unfinished item can be dragged; a finished item also shows its
            // finished icon.
            this.IsDraggable = enabled && !finished;
        }

        private void AdjustPosition() {
            Vector3 inputPosition = InputHelper.GetInputScreenPosition() + this.offset;
            Vector3 startTouchPosition = elbeRo.UI.GUIUtility.FindCameraForLayer(this.gameObject.layer).ScreenToWorldPoint(inputPosition);
            this.cachedTransform.position = new Vector3(startTouchPosition.x, startTouchPosition.y, this.cachedTransform.position.z);
        }

        public static void Cancel() {
            // Casts each dragged item to this type, so every dragged item must be one. The pointer
            // id is 0 for the first touch on mobile and -1 for the left mouse button elsewhere.
            for (int i = 0; i < UGUIDragDropItem.draggedItems.Count; i++) {
                var dragDropItem = (UIMinigameShowerDragDropItem)UGUIDragDropItem.draggedItems[i];
                int fingerId = Application.isMobilePlatform ? 0 : -1;
                var data = PetHotel.Input.CustomInputModule.Current.GetLastPointerEventDataPublic(fingerId);
                dragDropItem.OnStopDragInternal(data);
            }
        }
        #endregion Public Methods
    }
}
