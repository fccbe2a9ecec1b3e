/*
 * Scales the event system's drag threshold with screen density, so a drag needs about the same
 * physical distance on displays of different density.
 */
namespace PetHotel.Input
{
    using elbeRo;
    using elbeRo.Attributes;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class EventSystemDragTreshold : CachedMonoBehaviour
    {
        #region Fields and Properties

        [SerializeField]
        [VerifyNotNull]
        EventSystem eventSystem;

        [SerializeField]
        int referenceDPI = 100;

        [SerializeField]
        float referencePixelDrag = 8;

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();

            // Falls back to an EventSystem on the same object when none is assigned.
            if (eventSystem == null)
            {
                eventSystem = GetComponent<EventSystem>();
            }

            UpdatePixelDrag(Screen.dpi);
        }

        public void UpdatePixelDrag(float screenDpi)
        {
            if (eventSystem != null)
            {
                // Example: 8 px at 100 DPI on a 300 DPI screen gives round(300 / 100 * 8) = 24 px;
                // a reported DPI of 0 gives a threshold of 0.
                eventSystem.pixelDragThreshold = Mathf.RoundToInt(screenDpi / referenceDPI * referencePixelDrag);
            }
        }

        #endregion
    }
}
