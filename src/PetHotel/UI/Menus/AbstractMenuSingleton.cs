/*
 * Base for menus that act as singletons and that lock their input while they animate. Instance
 * searches the MenuManager's children, including inactive ones, on first use or once the cached
 * menu is destroyed. Activate disables interaction until the base activation completes, then
 * re-enables it and runs the caller's callback. Deactivate disables interaction and leaves it off.
 */
using UnityEngine;
using System;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;
using elbeRo.Interfaces;

namespace PetHotel.UI.Menus
{
    public abstract class AbstractMenuSingleton<T> : Menu, ISingleton where T:Menu
    {
        static T instance;
        public static T Instance
        {
            get
            {
                if(!instance)
                    instance = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentInChildren<T>(true);

                return instance;
            }
        }

        CanvasGroup cachedCanvasGroup;

        protected AbstractMenuSingleton()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            cachedCanvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void OnEnable()
        {
            // The history is cleared before base.OnEnable runs, so every enable starts navigation
            // afresh.
            MonoBehaviourSingleton<MenuManager>.Instance.ClearNavigationHistory();
            base.OnEnable();
        }

        public override void Activate(Action onComplete = null)
        {
            SetInteractable(false);

            base.Activate(() => {
                SetInteractable(true);
                if(onComplete != null)
                    onComplete();
            });
        }

        public override void Deactivate(Action onComplete = null)
        {
            SetInteractable(false);
            base.Deactivate(onComplete);
        }

        /// <summary>
        /// Sets both the CanvasGroup and every UGUIEventListener, because the listeners take
        /// pointer events on their own. The true argument also reaches listeners under inactive
        /// children.
        /// </summary>
        protected virtual void SetInteractable(bool interactable)
        {
            if(cachedCanvasGroup)
                cachedCanvasGroup.interactable = interactable;

            UGUIEventListener[] eventListeners = GetComponentsInChildren<UGUIEventListener>(true);
            foreach(var current in eventListeners)
                current.Interactable = interactable;
        }
    }
}
