/*
 * Shows a localized headline and message with an accept button, a decline button or both, chosen
 * by a flag value. Show stores the ids, the flags and two optional actions, then calls
 * ShowInternal; UpdateDataInternal fills the texts and toggles the buttons. Each button hides the
 * dialog and then runs its own action. The default action prefers decline over accept when both
 * are offered.
 */
namespace PetHotel.UI.Dialogs
{
    using System;
    using elbeRo;
    using UnityEngine;
    using UnityEngine.UI;
    using UGUI = elbeRo.UI.UGUI;

    [AddComponentMenu("PetHotel/UI/Dialogs/UI: MessageBox YesNo Dialog")]
    public class UIMessageBoxYesNoDialog : AbstractDialog<UIMessageBoxYesNoDialog>
    {
        [Header("Dynamic Data")]
        [SerializeField]
        [VerifyNotNull]
        private Text messageText;

        [SerializeField]
        [VerifyNotNull]
        private Text headlineText;

        // accept & decline button
        [Header("Buttons")]
        [SerializeField]
        [VerifyNotNull]
        private GameObject acceptButton;

        [SerializeField]
        [VerifyNotNull]
        private GameObject declineButton;

        private string currentLocaId;

        private string currentHeadlineLocaId;

        private MessageBoxButtons currentButtons;

        private Action currentAccept;

        private Action currentDecline;

        #region AbstractDialog<UIMessageBoxYesNoDialog> Members

        protected override void OnAwake()
        {
            base.OnAwake();
            // Handlers are attached once here; each Show only swaps the stored actions they read.
            UGUI.UGUIEventListener.Get(this.acceptButton).onPointerClick += this.HandleAcceptButtonClickEvent;
            UGUI.UGUIEventListener.Get(this.declineButton).onPointerClick += this.HandleDeclineButtonClickEvent;
        }

        public void Show(string headlineLocaId, string locaId, MessageBoxButtons buttons = MessageBoxButtons.Yes, Action accept = null, Action decline = null)
        {
            this.currentLocaId = locaId;
            this.currentHeadlineLocaId = headlineLocaId;
            this.currentDecline = decline;
            this.currentAccept = accept;
            this.currentButtons = buttons;
            this.ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            // A null or empty id clears the label instead of asking the localizer for it.
            this.messageText.text = !string.IsNullOrEmpty(this.currentLocaId) ? Localizer.Get(this.currentLocaId) : null;
            this.headlineText.text = !string.IsNullOrEmpty(this.currentHeadlineLocaId) ? Localizer.Get(this.currentHeadlineLocaId) : null;

            // Flag test: with Yes | No (value 3) both buttons show; with Yes alone (1) only accept
            // shows.
            this.acceptButton.SetActive((this.currentButtons & MessageBoxButtons.Yes) != 0);
            this.declineButton.SetActive((this.currentButtons & MessageBoxButtons.No) != 0);
        }

        /// <summary>
        /// With Yes | No it declines, with Yes alone it accepts, and with no flag set it falls back
        /// to the base behavior.
        /// </summary>
        protected override void PerformDefaultAction()
        {
            if ((this.currentButtons & MessageBoxButtons.No) != 0)
            {
                this.HandleDeclineButtonClickEvent(this.declineButton);
            }
            else if ((this.currentButtons & MessageBoxButtons.Yes) != 0)
            {
                this.HandleAcceptButtonClickEvent(this.acceptButton);
            }
            else
            {
                base.PerformDefaultAction();
            }
        }
        #endregion

        private void HandleAcceptButtonClickEvent(GameObject go)
        {
            // The callback runs after Hide, so it may show this dialog again.
            Action accept = this.currentAccept;
            this.Hide();

            if (accept != null)
            {
                accept();
            }
        }

        private void HandleDeclineButtonClickEvent(GameObject go)
        {
            // The action is read before Hide, so the one used is the action stored by the Show
            // that opened this dialog.
            Action decline = this.currentDecline;
            this.Hide();

            if (decline != null)
            {
                decline();
            }
        }

        #region Nested type: MessageBoxButtons
        /// <summary>
        /// Bit values allow both buttons to be requested at once as Yes | No.
        /// </summary>
        [Flags]
        public enum MessageBoxButtons
        {
            Yes = 1 << 0,
            No = 1 << 1
        }
        #endregion
    }
}
