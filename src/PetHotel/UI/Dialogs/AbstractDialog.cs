using UnityEngine;
using elbeRo;
using elbeRo.UI;
using elbeRo.UI.UGUI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// Base of the game's dialogs: a close button that hides the dialog, Escape handled through
	/// HandleEscapeEvent, and input locked through SetInteractable until the dialog is shown again.
	/// </summary>
	public abstract class AbstractDialog<T> : AbstractModalDialog<T> where T : MonoBehaviour, ISingleton, IModalDialog
	{
		[SerializeField]
		protected GameObject closeButton;

		#region Unity callbacks

		protected override void OnAwake()
		{
			base.OnAwake();
			if (closeButton)
				UGUIEventListener.Get(closeButton).onPointerClick += HandleCloseButtonClickedEvent;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetInteractable(true);
		}

		protected override void Update()
		{
			if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && UseBackButton)
				HandleEscapeEvent();
		}

		#endregion

		public sealed override void UpdateData()
		{
			UpdateDataInternal();
		}

		protected abstract void UpdateDataInternal();

		protected virtual void HandleCloseButtonClickedEvent(GameObject go)
		{
			Hide();
		}

		protected virtual void HandleEscapeEvent()
		{
			PerformDefaultAction();
		}

		/// <summary>
		/// Toggles the dialog's CanvasGroup and every UGUIEventListener below it, inactive ones included.
		/// </summary>
		protected void SetInteractable(bool interactable)
		{
			var canvasGroup = GetComponent<CanvasGroup>();
			if (canvasGroup)
				canvasGroup.interactable = interactable;

			foreach (var listener in GetComponentsInChildren<UGUIEventListener>(true))
				listener.Interactable = interactable;
		}
	}
}
