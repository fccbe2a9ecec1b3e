/*
 * Lets the player set music and sound-effect volume, restore purchases on iPhone, sign out of the
 * achievements service and open a legal page chosen by language. OnAwake wires the sliders and
 * buttons once. Show decides whether the restore button appears before calling ShowInternal.
 * UpdateDataInternal reloads the volumes, the version text and the sign-out button on each
 * refresh.
 */
namespace PetHotel.UI.Dialogs
{
    using elbeRo;
    using Platform.IAP;
    using Platform.Social.Achievements;
    using UnityEngine;
    using UnityEngine.UI;
    using UGUI = elbeRo.UI.UGUI;

    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Options Dialog")]
    public sealed class UIOptionsDialog : AbstractDialog<UIOptionsDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        private Slider musicSlider;

        [SerializeField]
        [VerifyNotNull]
        private Slider sfxSlider;

        [SerializeField]
        [VerifyNotNull]
        private GameObject restoreButton;

        [SerializeField]
        [VerifyNotNull]
        private GameObject logOutButton;

        [SerializeField]
        [VerifyNotNull]
        private GameObject legalButton;

        [SerializeField]
        [VerifyNotNull]
        private GridLayoutGroup grid;

        [SerializeField]
        [VerifyNotNullOrEmpty]
        private string germanLegalLink;

        [SerializeField]
        [VerifyNotNullOrEmpty]
        private string englishLegalLink;

        [SerializeField]
        [VerifyNotNull]
        private Text versionText;

        #region AbstractDialog<UIOptionsDialog> Members

        protected override void OnAwake()
        {
            base.OnAwake();
            // The slider's value argument is ignored; the handlers read the slider itself.
            this.musicSlider.onValueChanged.AddListener(a =>
                                                        {
                                                            this.HandleMusicSliderChangedEvent();
                                                        });
            this.sfxSlider.onValueChanged.AddListener(a =>
                                                      {
                                                          this.HandleSfxSliderChangedEvent();
                                                      });
            UGUI.UGUIEventListener.Get(this.restoreButton).onPointerClick += this.HandleRestoreButtonClickEvent;
            UGUI.UGUIEventListener.Get(this.legalButton).onPointerClick += this.HandleLegalButtonClickEvent;
            UGUI.UGUIEventListener.Get(this.logOutButton).onPointerClick += this.HandleLogOutButtonClickEvent;

            // The version text and the legal button start hidden, although UpdateDataInternal
            // still fills the version text.
            this.versionText.gameObject.SetActive(false);
            this.legalButton.gameObject.SetActive(false);
        }

        public void Show()
        {
            // Restore is offered only when running on an iPhone.
            this.restoreButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
            this.ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            this.versionText.text = RuntimePlayerSettings.BundleVersion;

            // Setting a slider value may fire its listener, which then writes this same value back
            // to the audio manager.
            this.musicSlider.value = AudioManager.GetVolume(AudioManager.musicCategoryId);
            this.sfxSlider.value = AudioManager.GetVolume(AudioManager.sfxCategoryId);

            bool isLoggedIn = AchievementsManager.Instance.IsAuthenticated;
            // The sign-out button is visible only while the achievements service reports an
            // authenticated user.
            this.logOutButton.SetActive(isLoggedIn);
        }
        #endregion

        #region UGUIEventListener Callbacks

        private void HandleLogOutButtonClickEvent(GameObject button)
        {
            // Signs out of Play Games, stores a preference that turns automatic sign-in off, and
            // hides the button. Nothing happens if the user is no longer authenticated.
            if (AchievementsManager.Instance.IsAuthenticated)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                PlayerPrefsManager.SetBool("GooglePlay.LogInAutomatically", false);
                this.logOutButton.SetActive(false);
            }
        }

        private void HandleMusicSliderChangedEvent()
        {
            AudioManager.SetVolume(AudioManager.musicCategoryId, this.musicSlider.value);
        }

        private void HandleSfxSliderChangedEvent()
        {
            AudioManager.SetVolume(AudioManager.sfxCategoryId, this.sfxSlider.value);
        }

        private void HandleRestoreButtonClickEvent(GameObject button)
        {
            IAPManager.Instance.RestoreTransactions();
        }

        private void HandleLegalButtonClickEvent(GameObject button)
        {
            // Any language name containing German, in any letter case, opens the German page;
            // every other language opens the English one.
            if (AutoCreatedMonoBehaviourSingleton<Localizer>.Instance.CurrentLanguage.ContainsIgnoreCase("German"))
            {
                Application.OpenURL(this.germanLegalLink);
            }
            else
            {
                Application.OpenURL(this.englishLegalLink);
            }
        }

        #endregion
    }
}
