/*
 * Standalone input module that makes the protected GetLastPointerEventData callable from outside.
 * Current returns the active module only when it is of this type, and null otherwise.
 */
namespace PetHotel.Input
{
    using UnityEngine.EventSystems;

    public sealed class CustomInputModule : StandaloneInputModule
    {
        public static CustomInputModule Current {
            get { return EventSystem.current.currentInputModule as CustomInputModule; }
        }

        public PointerEventData GetLastPointerEventDataPublic(int id)
        {
            return GetLastPointerEventData(id);
        }
    }
}
