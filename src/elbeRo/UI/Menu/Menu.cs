using System;
using UnityEngine;
using elbeRo.UI.Transition;

namespace elbeRo.UI.Menu
{
    /// <summary>
    /// Entry point for a menu.
    /// </summary>
    [AddComponentMenu("ELBERO/UI/Menu")]
    public class Menu : CachedMonoBehaviour, IWindow, Transition.ITransitionContainer
    {
        #region Events

        /// <summary>
        /// This event is raised after the menu has completely been activated.
        /// </summary>
        public event Action<IWindow> OnActivationCompleted;

        /// <summary>
        /// This event is raised after the menu has completely been deactivated.
        /// </summary>
        public event Action<IWindow> OnDeactivationCompleted;

        #endregion

        #region Member Varialbes

        [SerializeField]
        private AudioObject music;

        /// <summary>
        /// If true the menu will wait for all transitons to be finished, before it's regarded as active.
        /// </summary>
        [SerializeField]
        private bool waitTweenIn = true;

        /// <summary>
        /// If true the menu will wait for all transitons to be finished, before it's regarded as deactivated.
        /// </summary>
        [SerializeField]
        private bool waitTweenOut = true;

        #endregion

        #region Properties

        
        public UnityEngine.Object Object
        {
            get { return gameObject; }
        }


        /// <summary>
        /// The <see cref="AudioObject"/> for this menu. Using this <see cref="AudioObject"/>, the background music can be changed.
        /// </summary>
        public AudioObject Music
        {
            get { return music; }
        }

        /// <summary>
        /// Lifecycle is Deactivated -&gt; PendingActivation -&gt; Active -&gt; PendingDeactivation
        /// -&gt; Deactivated; the Is* properties below only read this value.
        /// </summary>
        private MenuState State { get; set; }

        /// <summary>
        /// Wether the menu is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return State == MenuState.Active;
            }
        }

        /// <summary>
        /// Wether the menu is active or about to become active (pending).
        /// </summary>
        public bool IsActiveOrPending
        {
            get
            {
                return IsActive || State == MenuState.PendingActivation;
            }
        }

        /// <summary>
        /// Wether the menu has deactivated.
        /// </summary>
        public bool IsDeactivated
        {
            get
            {
                return State == MenuState.Deactivated;
            }
        }

        /// <summary>
        /// Wether the menu has deactivated or is about to become deactivated (pending deactivatation).
        /// </summary>
        public bool IsDeactivatedOrPending
        {
            get
            {
                return IsDeactivated || State == MenuState.PendingDeactivation;
            }
        }

        /// <summary>
        /// Wether the menu is about to change its state.
        /// </summary>
        public bool IsPending
        {
            get
            {
                return State == MenuState.PendingActivation || State == MenuState.PendingDeactivation;
            }
        }

		/// <summary>
		/// Filled on first read of Transitions and kept for the menu's lifetime, so transitions
		/// added as children later are not picked up.
		/// </summary>
		private Transition.AbstractTransition[] transitionsDoNotUseDirectly;

		#endregion

		#region Unity Interface

		/// <summary>
		/// Unregisters from the manager so its name lookup does not keep a destroyed menu; skipped
		/// during application shutdown, when the manager may already be gone.
		/// </summary>
		protected virtual void OnDestroy()
        {
            if (IsApplicationShuttingDown == false)
            {
                if (MenuManager.Instance)
                    MenuManager.Instance.RemoveMenu(this);
            }
        }
        #endregion

        #region Virtuals

        protected virtual void OnActivate()
        {

        }

        #endregion

        #region Public Interface

		public virtual Transition.AbstractTransition[] Transitions
		{
			get
			{
				if (transitionsDoNotUseDirectly == null)
				{
					// Passing true includes inactive children, needed because menus are set
					// inactive at startup before their transitions are looked up.
					transitionsDoNotUseDirectly = GetComponentsInChildren<Transition.AbstractTransition>(true);
				}

				return transitionsDoNotUseDirectly;
			}
		}

		/// <summary>
		/// Calling this on an already active menu still fires onComplete and OnActivationCompleted,
		/// so callers always get their callback exactly once.
		/// </summary>
		public virtual void Activate(Action onComplete = null)
        {
            if (State == MenuState.Active)
            {
                if (onComplete != null)
                    onComplete();

                if(OnActivationCompleted != null)
                    OnActivationCompleted(this);
                
                return;
            }

            State = MenuState.PendingActivation;

            // The game object must be active before tweening in, because transitions on an
            // inactive hierarchy would not run.
            Show(false);
            OnActivate();

            // With waitTweenIn, onComplete runs only after the tween finishes; otherwise it runs
            // right away while the state stays PendingActivation until the tween ends.
            if (waitTweenIn)
            {
                this.TweenIn(() =>
                                 {
                                     State = MenuState.Active;

                                     if (onComplete != null)
                                         onComplete();

                                     if (OnActivationCompleted != null)
                                         OnActivationCompleted(this);
                                 });
            }
            else
            {
                this.TweenIn(() =>
                {
                    State = MenuState.Active;

                    if (OnActivationCompleted != null)
                        OnActivationCompleted(this);
                });

                // Runs before the tween completes, so the caller may see IsActive still false
                // here.
                if (onComplete != null)
                    onComplete();
            }

        }

        /// <summary>
        /// Mirrors Activate: an already deactivated menu still invokes onComplete and
        /// OnDeactivationCompleted.
        /// </summary>
        public virtual void Deactivate(Action onComplete = null)
        {
            if (State == MenuState.Deactivated)
            {
                if (onComplete != null)
                    onComplete();

                if (OnDeactivationCompleted != null)
                    OnDeactivationCompleted(this);

                return;
            }

            State = MenuState.PendingDeactivation;

            if (waitTweenOut)
            {
                // DeactivateImmediately does the hide, the state change and the event, so they
                // happen only after the tween out has finished.
                this.TweenOut(() => DeactivateImmediately(() =>
                                                              {
                                                                  if (onComplete != null)
                                                                      onComplete();
                                                              }));
            }
            else
            {
                this.TweenOut(() =>
                                  {
                                    Hide();

                                    State = MenuState.Deactivated;

                                    if (OnDeactivationCompleted != null)
                                        OnDeactivationCompleted(this);
                                  });

                // Without waitTweenOut the caller continues while the menu is still visible and
                // PendingDeactivation.
                if (onComplete != null)
                    onComplete();
            }
        }

        public virtual void DeactivateImmediately(Action onCompleted = null)
        {
            Hide();
            
            State = MenuState.Deactivated;

            if (onCompleted != null)
                onCompleted();

            if (OnDeactivationCompleted != null)
                OnDeactivationCompleted(this);
        }

        public virtual void ActivateImmediately(Action onCompleted = null)
        {
            Show(true);
            
            State = MenuState.Active;

            if (onCompleted != null)
                onCompleted();

            if (OnActivationCompleted != null)
                OnActivationCompleted(this);
        }

        public virtual void Hide()
        {
            NGUITools.SetActive(gameObject, false);
        }

        public virtual void Show(bool skipTransitions = false)
        {
            NGUITools.SetActive(gameObject, true);

            // Jumps the transitions straight to their start position so the menu appears without
            // animation.
            if (skipTransitions)
                this.GoTo(0f);
        }

		#endregion
	}
    
}
