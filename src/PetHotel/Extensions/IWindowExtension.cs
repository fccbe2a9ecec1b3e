/*
 * Extension methods on IWindow that switch UGUIEventListener buttons on or off. They act either on
 * a given set or on every listener found under the window's GameObject, optionally skipping one
 * object.
 */
using UnityEngine;

namespace PetHotel.Extensions
{
    public static class IWindowExtension
    {
        /// <summary>
        /// The window is only the extension target. Each passed GameObject is resolved to its
        /// listener, and null or destroyed entries are skipped by Unity's bool check.
        /// </summary>
        public static void SetInteractable(this elbeRo.UI.Menu.IWindow window, bool interactable, params GameObject[] buttons)
        {
            foreach (var button in buttons)
            {
                if (button)
                {
                    elbeRo.UI.UGUI.UGUIEventListener.Get(button).Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this elbeRo.UI.Menu.IWindow window, bool interactable)
        {
            // The window must be a MonoBehaviour, or the cast gives null and this throws. Inactive
            // children are not found, since includeInactive defaults to false.
            var uiButtons = (window as MonoBehaviour).GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>();
            foreach (var uiButton in uiButtons)
            {
                uiButton.Interactable = interactable;
            }
        }

        public static void SetInteractableExcluding(this elbeRo.UI.Menu.IWindow window, bool interactable, GameObject exclcuding)
        {
            var uiButtons = (window as MonoBehaviour).GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>();
            foreach (var uiButton in uiButtons)
            {
                // Only listeners on that exact object are skipped, not those on its children.
                if (uiButton.gameObject != exclcuding)
                {
                    uiButton.Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this elbeRo.UI.Menu.IWindow window, bool interactable, params elbeRo.UI.UGUI.UGUIEventListener[] buttons)
        {
            foreach (var button in buttons)
            {
                if (button)
                {
                    button.Interactable = interactable;
                }
            }
        }
    }

}
