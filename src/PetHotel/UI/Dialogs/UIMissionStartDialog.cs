/*
 * Presents a mission briefing with owner and animal portraits, and lets the player accept the
 * mission or, when its settings allow, skip it. Show stores the mission and a callback. The
 * callback receives true for accept and false for skip, after the dialog has been hidden. Both the
 * default action and escape act as a button click: skip when skipping is allowed, accept
 * otherwise.
 */
namespace PetHotel.UI.Dialogs
{
    using System;
    using GameLogic.Missions;
    using elbeRo;
    using elbeRo.Extensions;
    using UnityEngine;
    using UnityEngine.UI;
    using UGUI = elbeRo.UI.UGUI;

    [AddComponentMenu("PetHotel/UI/Dialogs/UI: MissionStart Dialog")]
    public sealed class UIMissionStartDialog : AbstractDialog<UIMissionStartDialog>
    {
        [Header("Dynamic Data")]
        [SerializeField]
        [VerifyNotNull]
        private Image animalPortrait;

        [SerializeField]
        [VerifyNotNull]
        private Text briefingTextLabel;

        [SerializeField]
        [VerifyNotNull]
        private Image ownerPortrait;

        [Header("Buttons")]
        [SerializeField]
        [VerifyNotNull]
        private GameObject acceptButton;

        [SerializeField]
        [VerifyNotNull]
        private GameObject skipButton;

        [SerializeField]
        [VerifyNotNull]
        [Header("Sound")]
        private AudioObject missionAcceptedSound;

        private MissionRecord currentMission;

        private Action<bool> onAccepted;

        #region AbstractDialog<UIDialog> Members
        protected override void OnAwake()
        {
            base.OnAwake();
            // Plain assignment rather than +=, so these handlers replace any earlier ones on the
            // listeners.
            UGUI.UGUIEventListener.Get(this.acceptButton).onPointerClick = this.HandleAcceptButtonClickEvent;
            UGUI.UGUIEventListener.Get(this.skipButton).onPointerClick = this.HandleSkipButtonClickEvent;
        }

        public void Show(MissionRecord missionRecord, Action<bool> onAccepted)
        {
            this.currentMission = missionRecord;
            this.onAccepted = onAccepted;
            this.ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            this.briefingTextLabel.text = this.currentMission.GetLocalizedBriefing();

            this.animalPortrait.ApplySprite(this.currentMission.Animals[0].Record.Settings.PortraitImage);
            this.ownerPortrait.ApplySprite(this.currentMission.Owner.Settings.Portrait);

            // The skip button shows only for missions that can be skipped.
            if (this.skipButton)
            {
                this.skipButton.SetActive(this.currentMission.Settings.CanBeSkipped);
            }
        }

        protected override void PerformDefaultAction()
        {
            // While the dialog is already hiding, the default action is ignored, so the choice is
            // not sent a second time this way.
            if (!this.IsHiding)
            {
                if (this.currentMission.Settings.CanBeSkipped)
                {
                    // Invokes the listener's click as if the button were pressed, passing no event
                    // data.
                    UGUI.UGUIEventListener.Get(this.skipButton).OnPointerClick(null);
                }
                else
                {
                    UGUI.UGUIEventListener.Get(this.acceptButton).OnPointerClick(null);
                }
            }
        }

        #endregion

        private void AcceptOrDenyMission(bool accept)
        {
            // The sound and the callback go to Hide as its completion action, so they run only
            // once hiding is done. The sound plays only for accept.
            this.Hide(() =>
                      {
                          if (accept)
                          {
                              AudioManager.Play(this.missionAcceptedSound);
                          }
                          
                          if ((this.onAccepted != null))
                          {
                              this.onAccepted(accept);
                          }
                      });
        }

        #region UGUIEventListener Callbacks
        private void HandleAcceptButtonClickEvent(GameObject go)
        {
            this.AcceptOrDenyMission(true);
        }

        private void HandleSkipButtonClickEvent(GameObject go)
        {
            this.AcceptOrDenyMission(false);
        }
        #endregion

        /// <summary>
        /// Escape follows the same skip-or-accept rule as the default action, but without the
        /// IsHiding check.
        /// </summary>
        protected override void HandleEscapeEvent()
        {
            if (this.currentMission.Settings.CanBeSkipped)
            {
                UGUI.UGUIEventListener.Get(this.skipButton).OnPointerClick(null);
            }
            else
            {
                UGUI.UGUIEventListener.Get(this.acceptButton).OnPointerClick(null);
            }
        }
    }
}
