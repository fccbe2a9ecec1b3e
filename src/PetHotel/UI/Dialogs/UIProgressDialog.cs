/*
 * Shows an icon and a progress bar that it fills every frame from a caller-supplied function,
 * optionally with a back button that runs a callback. Show stores these settings and calls
 * ShowInternal. Hide clears the progress function, so polling stops.
 */
namespace PetHotel.UI.Dialogs
{
    using System;
    using elbeRo;
    using elbeRo.Extensions;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class UIProgressDialog : AbstractDialog<UIProgressDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        private Image image;

        [SerializeField]
        [VerifyNotNull]
        private Image progressBar;

        /// <summary>
        /// Backs HideCurrentMenu. Show overwrites it each time, so a value set through the property
        /// lasts only until the next Show.
        /// </summary>
        private bool hideMenu;

        private Func<float> progressGetter;

        private Sprite currentIcon;

        private bool showBackButton;

        private Action backButtonCallback;

        public override bool HideCurrentMenu
        {
            get
            {
                return this.hideMenu;
            }
            set
            {
                this.hideMenu = value;
            }
        }

        #region AbstractDialog<UIDialog> Members

        protected override void Update()
        {
            base.Update();

            if (this.progressGetter != null)
            {
                // The getter's result becomes fillAmount, which Unity clamps to 0..1.
                this.progressBar.fillAmount = this.progressGetter();
            }
        }

        /// <summary>
        /// Overridden empty, so the dialog's default action does nothing here.
        /// </summary>
        protected override void PerformDefaultAction()
        {
        }

        public void Show(Sprite icon, Func<float> progressGetter, bool hideMenu = false, bool showBackButton = false, Action backButtonCallback = null)
        {
            this.progressGetter = progressGetter;
            this.currentIcon = icon;
            this.showBackButton = showBackButton;
            this.backButtonCallback = backButtonCallback;
            this.hideMenu = hideMenu;
            this.ShowInternal();
        }

        public override bool Hide(Action onComplete = null)
        {
            this.progressGetter = null;
            return base.Hide(onComplete);
        }

        protected override void UpdateDataInternal()
        {
            // A null icon converts to false, which hides the image.
            this.image.gameObject.SetActive(this.currentIcon);
            this.image.ApplySprite(this.currentIcon, true, false);
            // closeButton comes from the base dialog and appears only when Show asked for a back
            // button.
            this.closeButton.SetActive(this.showBackButton);

            if (this.progressGetter != null && this.progressBar)
            {
                this.progressBar.fillAmount = this.progressGetter();
            }
        }

        #endregion

        /// <summary>
        /// The base handler runs first, then the optional back-button callback.
        /// </summary>
        protected override void HandleCloseButtonClickedEvent(GameObject go)
        {
            base.HandleCloseButtonClickedEvent(go);
            if (this.backButtonCallback != null)
            {
                this.backButtonCallback();
            }
        }
    }
}
