using System;
using UnityEngine;
using elbeRo.Attributes;
using elbeRo.UI.Transition;

namespace elbeRo.UI
{
	public abstract class AbstractModalDialog<T> : MonoBehaviourSingleton<T>, ITransitionContainer, IModalDialog, elbeRo.UI.Menu.IWindow
		where T : MonoBehaviour, ISingleton, IModalDialog
	{
		/*  Determines whether this dialog should hide the menu that is being shown at this time. */
		[SerializeField]
		[Header("Settings")]
		private bool hideCurrentMenu;
		
		[SerializeField]
		[Header("Sound")]
		private AudioObject openAudio;
		
		[SerializeField]
		[PostSpace(32)]
		private AudioObject closeAudio;

		private AbstractTransition[] transitions;
		
		
		[SerializeField]
		private bool enableBackButton = true;

		protected bool isHiding = true;


		public event Action<elbeRo.UI.Menu.IWindow> OnActivationCompleted;

		public event Action<elbeRo.UI.Menu.IWindow> OnDeactivationCompleted;

		protected Action onHide;
		

		public abstract void UpdateData();	


		#region IModalDialog implementation
		
		public UnityEngine.Object Object
		{
			get { return gameObject; }
		}

		public virtual bool HideCurrentMenu
		{
			get
			{
				return hideCurrentMenu;
			}
			set
			{
				hideCurrentMenu = value;
			}
		}
		
		public virtual bool UseBackButton
		{
			get { return this.enableBackButton; }
		}

		public bool IsHiding
		{
			get { return this.isHiding; }
		}

		public bool IsPending { get; private set; }

		public virtual bool IsActive
		{
			get { return gameObject.activeInHierarchy; }
		}

		#endregion

		public AbstractTransition[] Transitions
		{
			get
			{
				if (transitions == null)
				{
					transitions = GetComponentsInChildren<AbstractTransition>(true);
				}

				return transitions;
			}
		}

		

		protected virtual void Update()
		{
			// Escape runs the default action, which hides the dialog unless overridden.
			if (Input.GetKeyDown(KeyCode.Escape) && UseBackButton)
			{
				PerformDefaultAction();
			}
		}
		
		protected virtual bool ShowInternal(Action onHide = null, Action onCompleted = null)
		{
			// Pending and onHide are set before the visibility check, so a rejected second show
			// still replaces the stored hide callback.
			this.IsPending = true;
			this.onHide = onHide;
			
			if (!this.isHiding)
			{
				Debug.LogWarning(string.Format("The dialog {0} is already visible.", name));
				return false;
			}
			
			this.isHiding = false;

			// first enable object before everything occurs, because ToggleTransitioning handles the activation deactivation itself
			cachedGameObject.SetActive(true);

			// soft update before tween starts
			UpdateData();
			
			if (openAudio)
				AudioManager.Play(openAudio);

			// hides the menu - defined by designer
			if (HideCurrentMenu)
			{
				lastMenu = elbeRo.UI.Menu.MenuManager.Instance.CurrentMenu;
				if (lastMenu != null)
				{
					lastMenu.TweenOut();
				}
			}
			
			TweenInInternal(() => 
			{
				// Pending is cleared and callbacks fire only after the in-transition completes.
				this.IsPending = false;
				
				// fire events after transition is completed
				if ( onCompleted != null )
					onCompleted();
				
				if (OnActivationCompleted != null)
					OnActivationCompleted(this);
			});

			return true;
		}

		/* Hides the dialog and optionally calls a callback once the transition has completed. */
		public virtual bool Hide(Action onComplete = null)
		{
			// isHiding is set at once, so a second Hide during the out-transition is rejected.
			if (isHiding)
			{
				Debug.LogWarning(string.Format("The dialog {0} is already hidden.", name));
				return false;
			}

			IsPending = true;
			isHiding = true;
			
			if (closeAudio)
				AudioManager.Play(closeAudio);

			TweenOutInternal(() =>
			{
				// The object is deactivated and callbacks run only after the out-transition: first
				// onComplete, then the onHide from Show, then the event.
				if (HideCurrentMenu && lastMenu)
				{
					lastMenu.TweenIn();
					lastMenu = null;
				}

				cachedGameObject.SetActive(false);

				// fire events after transition is completed
				IsPending = false;

				if (onComplete != null)
					onComplete();
				
				if (onHide != null)
					onHide();

				if (OnDeactivationCompleted != null)
					OnDeactivationCompleted(this);
			});
			
			return true;
		}
		
		protected virtual void TweenInInternal(Action onCompleted = null)
		{
			this.TweenIn(onCompleted);
		}

		protected virtual void TweenOutInternal(Action onCompleted = null)
		{
			this.TweenOut(onCompleted);
		}

		protected virtual void PerformDefaultAction()
		{
			Hide();
		}

		// method being called by localization plugin
		// also called to update the data on title and content

		protected virtual void OnLocalize(Localizer localizer)
		{
			// A language change refreshes the dialog contents through UpdateData.
			UpdateData(); 
		}

		#region private properties
		private elbeRo.UI.Menu.Menu lastMenu;
		
		#endregion
	}
}
