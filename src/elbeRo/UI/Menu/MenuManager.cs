/*
 * Registers the Menu components found under this object by GameObject name and switches between
 * them one current menu at a time. ActivateMenu announces the switch with a MenuSwitchEvent, then
 * deactivates, hides or keeps the current menu; ActivateMenuInternal records the new menu in the
 * navigation history, activates it, plays its music and replays one queued request. Requests that
 * arrive while the current menu is changing state are queued and replayed one by one as
 * transitions finish. The immediate variants skip tweens, the event and the queue. Modal dialogs
 * are looked up by component type in a configured array, and history is cleared after each level
 * load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using elbeRo.UI.Transition;

namespace elbeRo.UI.Menu
{
    [AddComponentMenu("ELBERO/UI/MenuManager")]
    public class MenuManager : MonoBehaviourSingleton<MenuManager>
    {

        #region Member Varialbes

        [SerializeField, HideInInspector()]
        private string startMenu;

        [SerializeField, HideInInspector()]
        private string editorStartMenu;

        [SerializeField, HideInInspector()]
        private bool useEditorStartMenu;

        /// <summary>
        /// Each entry is switched on and off once in OnAwake and later searched by component type
        /// in array order.
        /// </summary>
        [SerializeField, ReorderableList(true,true,true,true), VerifyContiguous]
        private GameObject[] modalDialogs;

        /// <summary>
        /// Keyed by GameObject name; when names collide, the first menu found is kept and later
        /// ones are rejected.
        /// </summary>
        private Dictionary<string, Menu> Menus = new Dictionary<string, Menu>();

        /// <summary>
        /// The last node is the most recent menu. Both activation paths remove a menu before
        /// appending it, so each menu appears at most once.
        /// </summary>
        private LinkedList<Menu> navigationHistory = new LinkedList<Menu>();

        /// <summary>
        /// Holds ActivateMenu calls made while the current menu IsPending. One entry is replayed
        /// after each completed activation, or after a deactivation that has no target menu.
        /// </summary>
        private Queue<MenuActivationDelegate> activationQueue = new Queue<MenuActivationDelegate>();

        /// <summary>
        /// Result of the last crossfade, compared in PlayMusic so that the same music is not
        /// restarted.
        /// </summary>
        private AudioObjectComponent currentMusic;

        #endregion

        #region Properties

        [HideInInspector()]
        public Menu CurrentMenu { get; private set; }
        
        /// <summary>
        /// Set at the start of ActivateMenu and cleared once ActivateMenuInternal has started
        /// Activate, not when its callback runs. A queued request returns with the flag still set.
        /// </summary>
        public bool IsPendingTransition { get; private set; }
        #endregion

        #region Unity Interface

        protected override void OnAwake()
        {
            base.OnAwake();

            // Turning each dialog on and then off lets its components run Awake and OnEnable once
            // at startup, then leaves it inactive.
            foreach (GameObject obj in modalDialogs)
            {
                obj.SetActive(true);
                obj.SetActive(false);
            }
        


            SceneManager.OnFinishedLoadLevel += this.HandleFinishedLoadLevel;

            Menus.Clear();

            // Passing true includes inactive children, so menus that are already hidden are
            // registered too.
            var rawMenus = GetComponentsInChildren<Menu>(true);
            foreach (Menu rawMenu in rawMenus)
            {
                if (Menus.ContainsKey(rawMenu.name))
                {
                    Debug.LogError(string.Format("MenuManager already contains a menu with the name {0}", rawMenu.name), rawMenu);
                }
                else
                {
                    // Every registered menu starts inactive. Rejected duplicates keep their
                    // current active state.
                    rawMenu.gameObject.SetActive(false);
                    Menus.Add(rawMenu.name, rawMenu);
                }
            }


        }

        protected override void OnStart()
        {
            base.OnStart();
            // If the name is not registered, GetMenu returns null and ActivateMenu only clears the
            // flag, since there is no current menu yet.
            ActivateMenu(startMenu, null, MenuDeactivationType.Deactivate);

            
        }

		#endregion

		#region Public Interface

		public void ActivateMenu(string menuName, Action onCompleted = null, MenuDeactivationType deactivateCurrent = MenuDeactivationType.Deactivate)
        {
            Menu menu = GetMenu(menuName);
            ActivateMenu(menu, onCompleted, deactivateCurrent);
        }

        public void ActivateMenu(Menu menu, Action onCompleted = null, MenuDeactivationType deactivateCurrent = MenuDeactivationType.Deactivate)
        {
            IsPendingTransition = true;
            
            if (CurrentMenu)
            {
                // Asking for the menu that is already current completes at once, with no event, no
                // music change and no queue processing.
                if (menu == CurrentMenu)
                {
                    if (onCompleted != null)
                        onCompleted();

                    IsPendingTransition = false;
                    return;
                }

                if (CurrentMenu.IsPending)
                {
                    // The request is replayed with its original arguments after the current
                    // transition completes.
                    var activationDelegate = new MenuActivationDelegate(menu, onCompleted, deactivateCurrent);
                    activationQueue.Enqueue(activationDelegate);

                    return;
                }
                
                
            }

            // Sent before anything changes, so PreviousMenu is the outgoing menu, or null when
            // there is none.
            EventSystem.Instance.SendEvent(ObjectPoolManager.CreateObject<MenuSwitchEvent>((e) => { e.Menu = menu; e.PreviousMenu = CurrentMenu;}));

                

            if (CurrentMenu)
            {
                if (deactivateCurrent == MenuDeactivationType.Deactivate)
                {
                    // The new menu is only activated from the old menu's completion callback. With
                    // waitTweenOut set on the old menu, that is after its tween-out has finished.
                    CurrentMenu.Deactivate(() =>
                                                {

                                                    if (menu)
                                                    {
                                                        ActivateMenuInternal(menu, onCompleted);
                                                    }
                                                    else
                                                    {
                                                        // With no target, this path ends the switch itself,
                                                        // so it clears CurrentMenu and replays the next
                                                        // queued request.
                                                        CurrentMenu = null;
                                                        IsPendingTransition = false;

                                                        if (onCompleted != null)
                                                            onCompleted();

                                                        if (activationQueue.Count > 0)
                                                        {
                                                            var activationDelegate = activationQueue.Dequeue();
                                                            ActivateMenu(activationDelegate.Menu, activationDelegate.OnCompleted, activationDelegate.DeactivateCurrent);
                                                        }
                                                    }
                                                });
                }
                else
                {
                    // Hide only deactivates the GameObject and leaves the menu's State as Active.
                    // For any other value the old menu is left visible as it is.
                    var oldMenu = CurrentMenu;

                    if (deactivateCurrent == MenuDeactivationType.Hide)
                        oldMenu.Hide();

                    // With no target, this branch keeps CurrentMenu unchanged and does not touch
                    // the queue.
                    if (menu)
                    {
                        ActivateMenuInternal(menu, onCompleted);
                    }
                    else
                    {
                        IsPendingTransition = false;

                        if (onCompleted != null)
                            onCompleted();
                    }
                }
            }
            else
            {
                if (menu)
                {
                    ActivateMenuInternal(menu, onCompleted);
                }
                else
                {
                    IsPendingTransition = false;

                    if (onCompleted != null)
                        onCompleted();
                }

            }


        }

        private void ActivateMenuInternal(Menu menu, Action onCompleted = null)
        {
            // Moves the menu to the end of the history, e.g. [A, B, C] activating A becomes [B, C,
            // A].
            navigationHistory.Remove(menu);
            navigationHistory.AddLast(menu);

            CurrentMenu = menu;

            // A menu still Active after being hidden or left visible is not re-activated; it is
            // shown with skipped transitions, and OnActivate does not run.
            if (CurrentMenu.IsActiveOrPending == false)
            {
                // The order is the caller's callback, then music, then the next queued request.
                // When the menu's waitTweenIn is false, Menu.Activate invokes this before its
                // tween-in ends.
                CurrentMenu.Activate(() =>
                {
                    if (onCompleted != null)
                        onCompleted();

                    if (menu.Music != null)
                        PlayMusic(menu.Music);

                    if (activationQueue.Count > 0)
                    {
                        var activationDelegate = this.activationQueue.Dequeue();
                        this.ActivateMenu(activationDelegate.Menu, activationDelegate.OnCompleted, activationDelegate.DeactivateCurrent);
                    }
                });
            }
            else
            {
                CurrentMenu.Show(true);

                if (onCompleted != null)
                    onCompleted();

                if (menu.Music != null)
                    PlayMusic(menu.Music);

                if (activationQueue.Count > 0)
                {
                    var activationDelegate = activationQueue.Dequeue();
                    ActivateMenu(activationDelegate.Menu, activationDelegate.OnCompleted, activationDelegate.DeactivateCurrent);
                }
            }

            IsPendingTransition = false;
        }
        
        public void DeactivateMenu(string menuName, Action onCompleted = null)
        {
            DeactivateMenu(GetMenu(menuName), onCompleted);
        }

        public void NavigateBack(Action onComplete = null)
        {
            if (this.navigationHistory.Count > 1)
            {
                // The last entry is the current menu. For [A, B, C], C is dropped and B is
                // activated with the default Deactivate type, leaving [A, B]. With one entry or
                // none, nothing runs and onComplete is never called.
                Menu previous = this.navigationHistory.Last.Previous.Value;
                this.navigationHistory.RemoveLast();

                ActivateMenu(previous, () =>
                                            {
                                                if (onComplete != null)
                                                    onComplete();
                                            });
            }
        }

        public Menu GetPreviousMenu(Menu menu)
        {
            // The menu must be in the history, because Find returns null for menus it does not
            // contain.
            LinkedListNode<Menu> node = this.navigationHistory.Find(menu);

            return node.Previous == null ? null : node.Previous.Value;
        }

        public Menu GetNextMenu(Menu menu)
        {
            LinkedListNode<Menu> node = this.navigationHistory.Find(menu);

            return node.Next == null ? null : node.Next.Value;
        }

        public Menu GetMenu(string name)
        {
            Menu menu = null;

            if (Menus.TryGetValue(name, out menu))
            {
                return menu;
            }

            return null;
        }
        

        /// <summary>
        /// Called from Menu.OnDestroy. The instance check means a destroyed duplicate that was
        /// rejected does not remove the registered menu of the same name. History and CurrentMenu
        /// are left untouched.
        /// </summary>
        public void RemoveMenu(Menu menu)
        {
            if (this.Menus.ContainsValue(menu))
            {
                this.Menus.Remove(menu.name);
            }
        }

        public bool ActivateMenuImmediately(string menuName, Action onComplete = null)
        {
            return ActivateMenuImmediately(GetMenu(menuName), onComplete);
        }

        /// <summary>
        /// Bypasses the event, the queue and IsPendingTransition, and leaves the current menu
        /// active. It returns false for a null, active or pending menu.
        /// </summary>
        public bool ActivateMenuImmediately(Menu menu, Action onComplete = null)
        {
            if (menu && !menu.IsActiveOrPending)
            {
                navigationHistory.Remove(menu);
                navigationHistory.AddLast(menu);

                // onComplete runs inside this call, before CurrentMenu is updated, so the callback
                // still sees the previous current menu.
                menu.ActivateImmediately(onComplete);

                
                CurrentMenu = menu;

                if (menu.Music != null)
                    PlayMusic(menu.Music);

                return true;
            }

            return false;
        }

        public bool DeactivateMenuImmediately(string menuName, Action onCompleted = null)
        {
            return DeactivateMenuImmediately(GetMenu(menuName), onCompleted);
        }

        public bool DeactivateMenuImmediately(Menu menu, Action onCompleted = null)
        {
            if (menu && !menu.IsDeactivatedOrPending)
            {
                navigationHistory.Remove(menu);
                menu.DeactivateImmediately(onCompleted);

                // Falls back to the newest remaining history entry and shows it at once, e.g. [A,
                // B] with B current becomes [A] with A current. Music is not changed.
                if (menu == CurrentMenu)
                {
                    if (navigationHistory.Count > 0)
                        CurrentMenu = navigationHistory.Last.Value;
                    else
                        CurrentMenu = null;

                    if (CurrentMenu != null)
                        CurrentMenu.ActivateImmediately();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The history is left as it is, and CurrentMenu is cleared right away while the tween-out
        /// may still be running. Null, deactivated or pending menus return false after calling
        /// onCompleted at once.
        /// </summary>
        public bool DeactivateMenu(Menu menu, Action onCompleted = null)
        {
            IsPendingTransition = true;
            if (menu && !menu.IsDeactivatedOrPending)
            {
                menu.Deactivate(() =>
                                    {
                                        if (onCompleted != null)
                                        {
                                            onCompleted();
                                        }

                                        IsPendingTransition = false;
                                    });

                if (CurrentMenu == menu)
                {
                    CurrentMenu = null;
                }
                

                return true;
            }

            if (onCompleted != null)
                onCompleted();

            IsPendingTransition = false;
            
            return false;
        }

        public void ClearNavigationHistory()
        {
            navigationHistory.Clear();

            // Leaves the current menu as the only entry; with none, the history stays empty.
            if (CurrentMenu)
                navigationHistory.AddFirst(CurrentMenu);
        }

        public void RemoveMenuFromNavigation(Menu menu)
        {
            this.navigationHistory.Remove(menu);
        }
        #endregion

        #region Internals

        private void HandleFinishedLoadLevel(string sceneName)
        {
            ClearNavigationHistory();
        }


        /// <summary>
        /// Crossfades only when nothing is playing yet or the AudioObject differs, so repeated
        /// activations of menus sharing music do not restart it.
        /// </summary>
        private void PlayMusic(AudioObject newMusic)
        {
            if (currentMusic == null || currentMusic.CurrentAudioObject != newMusic)
                currentMusic = AudioManager.CrossFadeMusic(newMusic);
        }

        #endregion

        #region Modal Dialog Handling

        public T GetModalDialog<T>() where T: MonoBehaviour
        {
            // Finds the first dialog GameObject with a T anywhere beneath it, including inactive
            // children, and then returns that component.
            var dialog = GetModalDialog(typeof(T));

            return dialog != null ? dialog.GetComponentInChildren<T>(true) : null;
        }

        public GameObject GetModalDialog(Type type)
        {
            for (int i = 0; i < modalDialogs.Length; i++)
            {
                var c = modalDialogs[i].GetComponentInChildren(type, true);
                
                if (c != null)
                {
                    return modalDialogs[i];
                }
            }

            return null;
        }

            #region MenuActivationDelegate
            /// <summary>
            /// Stores the arguments of a deferred ActivateMenu call until it is replayed from the
            /// queue.
            /// </summary>
            public class MenuActivationDelegate
            {
                public MenuActivationDelegate(Menu menu, Action onCompleted, MenuDeactivationType deactivateCurrent)
                {
                    Menu = menu;
                    this.OnCompleted = onCompleted;
                    this.DeactivateCurrent = deactivateCurrent;
                }

                public Menu Menu { get; private set; }

                public Action OnCompleted { get; private set; }

                public MenuDeactivationType DeactivateCurrent { get; private set; }

            }
            #endregion

        public bool IsAnyDialogActive
        {
            get
            {
                for (int i = 0; i < modalDialogs.Length; i++)
                {
                    // Only the root object of each dialog is checked for IModalDialog. Entries
                    // without it log a warning on every read and are skipped, and the loop returns
                    // on the first active dialog.
                    var md = modalDialogs[i].GetComponent(typeof(IModalDialog)) as IModalDialog;

                    if (md == null)
                        Debug.LogWarning(modalDialogs[i].name + " - is not of type IModalDialog!");
                    else
                    {
                        if (md.IsActive)
                        {
                            return true;
                        }
                    }

                }

                return false;
            }
        }
        #endregion
        
    }
}
