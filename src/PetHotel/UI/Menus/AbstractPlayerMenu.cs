/*
 * Shared top bar for player menus: shows credits and days, keeps the new-quest and succeeded-quest
 * markers current, and plays effects and sounds on quest events. Event listeners are added in
 * OnEnable and each one is removed in OnDisable. The quest button is wired once in Awake. A
 * credits change counts up from the last displayed value to the record's value through
 * CurrentCredits. Derived menus can override HandlePlayerRecordEvent and SetInteractable.
 */
using UnityEngine;
using UnityEngine.UI;
using PetHotel.Events.Quests;
using PetHotel.Events.Player;
using PetHotel.Extensions;
using PetHotel.UI.Dialogs;
using PetHotel.UI.Menus;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.World.Buildings;
using elbeRo.Extensions;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;
using elbeRo;

namespace PetHotel.UI.Menus
{
    public abstract class AbstractPlayerMenu<T> : AbstractMenuSingleton<T> where T:Menu
    {
        [SerializeField, VerifyNotNull, Header("Quest Data")]
        GameObject questSucceededIndicator;
        [SerializeField, VerifyNotNull]
        GameObject newQuestIndicator;
        [SerializeField, VerifyNotNull]
        GameObject questButton;

        [SerializeField, VerifyNotNull, Header("Player Data")]
        Text daysText;
        [SerializeField, VerifyNotNull]
        Text creditsText;
        [SerializeField, VerifyNotNull]
        Text treatNumberText;
        [SerializeField, VerifyNotNull]
        Text foodNumberText;

        [SerializeField, VerifyNotNull, Header("Sounds")]
        AudioObject questChangedSound;
        [SerializeField, VerifyNotNull]
        AudioObject questSucceededSound;
        [SerializeField, VerifyNotNull]
        AudioObject questStartedSound;

        [SerializeField, VerifyNotNull, Header("Effects")]
        ParticleSystem questChangedEffect;
        [SerializeField, VerifyNotNull]
        ParticleSystem questSucceededEffect;
        [SerializeField, VerifyNotNull]
        ParticleSystem questStartedEffect;
        [SerializeField, VerifyNotNull]
        ParticleSystem creditsChangedEffect;

        [SerializeField, VerifyNotNull, Header("Images")]
        Image foodImage;
        [SerializeField, VerifyNotNull]
        Image treatImage;
        /// <summary>
        /// The setter stores the value even when the text is missing. The getter returns the last
        /// displayed number, which lags the record while a count-up runs.
        /// </summary>
        public int CurrentCredits
        {
            set
            {
                lastCredits = value;

                if(creditsText)
                    creditsText.text = value.ToCredits();
            }
            get
            {
                return lastCredits;
            }
        }

        /// <summary>
        /// Returns the RectTransform of the credits-changed effect object.
        /// </summary>
        public RectTransform CoinsDisplay
        {
            get
            {
                return creditsChangedEffect.GetComponent<RectTransform>();
            }
        }
        /// <summary>
        /// The setter replaces the serialized image reference, so ShowItemCollect in derived menus
        /// then draws into the new image.
        /// </summary>
        public Image TreatImage
        {
            set
            {
                treatImage = value;
            }
            get
            {
                return treatImage;
            }
        }
        public Image FoodImage
        {
			get
			{
				return foodImage;
			}
        }

        public Text TreatNumberText
        {
            get
            {
                return treatNumberText;
            }
        }

        public Text FoodNumberText
        {
            get
            {
                return foodNumberText;
            }
        }

        /// <summary>
        /// The value last shown in the credits text; each new count-up starts from here.
        /// </summary>
        int lastCredits;

        Coroutine countCreditsCoroutine;

        protected AbstractPlayerMenu()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            UGUIEventListener.Get(questButton).onPointerClick += HandleQuestButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            EventSystem.Instance.AddListener<PlayerRecordEvent>(HandlePlayerRecordEvent);
            
            EventSystem.Instance.AddListener<QuestStarted>(HandleQuestStartedEvent);
            EventSystem.Instance.AddListener<QuestChangedEvent>(HandleQuestChangedEvent);
            EventSystem.Instance.AddListener<QuestSucceeded>(HandleQuestSucceededEvent);

            EventSystem.Instance.AddListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
            
            // Record is tested before use because the player may not be loaded when the menu is
            // enabled.
            newQuestIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasNewQuests());
            questSucceededIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasSucceededQuests());

            UpdateAllProperties();
        }

        protected virtual void OnDisable()
        {
            EventSystem.Instance.RemoveListener<QuestSucceeded>(HandleQuestSucceededEvent);
            EventSystem.Instance.RemoveListener<QuestStarted>(HandleQuestStartedEvent);
            EventSystem.Instance.RemoveListener<QuestChangedEvent>(HandleQuestChangedEvent);

            EventSystem.Instance.RemoveListener<PlayerRecordEvent>(HandlePlayerRecordEvent);

            EventSystem.Instance.RemoveListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
        }

        protected void UpdateAllProperties()
        {
            // Before initialization nothing is written, so the texts keep their last values.
            if(LocalPlayer.Instance.IsInitialized)
            {
                CurrentCredits = LocalPlayer.Instance.Record.Credits;
                daysText.text = LocalPlayer.Instance.Record.Days.ToString();
            }
        }

        void OnLocalize(Localizer localizer)
        {
            UpdateAllProperties();
        }

        protected virtual void HandlePlayerRecordEvent(PlayerRecordEvent @event)
        {
            if(@event.Player == LocalPlayer.Instance)
            {
                // Type is a flag set, so one event can update both credits and days.
                if((@event.Type & PlayerRecordEvent.RecordChangeType.Credits) == PlayerRecordEvent.RecordChangeType.Credits)
                {
                    // A running count is stopped so that two counters never write CurrentCredits
                    // at once. Example: the display is at 120 on the way to 150 when the credits
                    // become 200; the new count runs from 120 to 200.
                    if(countCreditsCoroutine != null)
                    {
                        countCreditsCoroutine.KillCoroutine();
                        countCreditsCoroutine = null;
                    }
                    countCreditsCoroutine = CounterTools.StartCountUpTime(lastCredits, @event.Player.Record.Credits, 2f, 0f, i => {
                        CurrentCredits = i;
                    });
                }
                if((@event.Type & PlayerRecordEvent.RecordChangeType.Days) == PlayerRecordEvent.RecordChangeType.Days)
                    daysText.text = @event.Player.Record.Days.ToString();
            }
        }

        /// <summary>
        /// Once the player is initialized, both quest markers are re-read along with credits and
        /// days.
        /// </summary>
        void HandlePlayerInitializedEvent(PlayerInitializedEvent @event)
        {
            UpdateAllProperties();
            newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());
            questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
        }

        void HandleQuestButtonClickEvent(GameObject button)
        {
            UIQuestsDialog.Instance.Show();
        }

        void HandleQuestStartedEvent(QuestStarted @event)
        {
            newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());

            // Emits a single particle on the started-quest effect.
            questStartedEffect.Emit(1);

            AudioManager.Play(questStartedSound);
        }

        void HandleQuestSucceededEvent(QuestSucceeded @event)
        {
            questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());

            questSucceededEffect.Emit(1);

            AudioManager.Play(questSucceededSound);
        }

        /// <summary>
        /// A changed quest can affect both markers, so both are re-read.
        /// </summary>
        void HandleQuestChangedEvent(QuestChangedEvent @event)
        {
            questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
            newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());

            questChangedEffect.PlayOneShot(true);

            AudioManager.Play(questChangedSound);
        }

        public void HighlightCollect(ItemRecord itemRecord)
        {

            // Only items whose settings carry a CoinComponent highlight the coin display; any
            // other item does nothing.
            if(itemRecord.ItemSettings.GetComponent<CoinComponent>())
            {
                HighlightCoinDisplay();
            }

        }

        public void HighlightCoinDisplay()
        {
            creditsChangedEffect.Emit(1);
        }

        void HandleCountingCreditsPerFrame(int i)
        {
            CurrentCredits = i;
        }
	}
}
