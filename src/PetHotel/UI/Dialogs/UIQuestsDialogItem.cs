/*
 * Shows one quest row. UpdateData waits until the row's Animator is out of its intro state, not in
 * a transition and has no In or Out flag set. Only then does it show or hide the row and fill in
 * the title, progress, reward and finish button. Clicking finish fires the Out trigger, and if
 * FinishQuest succeeds the reward credits fly to the HUD coin display. The single waitCoroutine
 * field is shared: a new UpdateData or OnDisable cancels the pending wait, so only the latest
 * record is applied.
 */
using elbeRo;
using PetHotel.Events.Quests;
using PetHotel.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.UI.Menus;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using elbeRo.Serialization;
using elbeRo.Extensions;

namespace PetHotel.UI.Dialogs {
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Quests Dialog Item")]
	public sealed class UIQuestsDialogItem : CachedMonoBehaviour, ITransitionContainer {

		#region Serialized Fields

		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject finishQuestButton;

		[SerializeField, VerifyNotNull, Header("Texts")]
		private Text titleText;

		[SerializeField]
		private Text descriptionText;

		[SerializeField]
		private Image image;

		[SerializeField, VerifyNotNull]
		private Text valueText;

		[SerializeField, VerifyNotNull]
		private GameObject succeeded;

		[SerializeField, VerifyNotNull]
		private Text rewardCreditsText;
		
		[SerializeField, VerifyNotNull]
		private Image rewardImage;

		[SerializeField, VerifyNotNull, Header("Sound")]
		private AudioObject rewardAcceptSound;

		[SerializeField, VerifyNotNull]
		private AudioObject singleRewardSound;

		#endregion

		#region Properties

		public QuestRecord Quest { get; private set; }

		/// <summary>
		/// The list is built on first access, including inactive children, and then reused;
		/// children added later are not picked up.
		/// </summary>
		public AbstractTransition[] Transitions {
			get {
				if (transitions == null) {
					transitions = GetComponentsInChildren<AbstractTransition>(true);
				}
				return transitions;
			}
		}

		#endregion

		private AbstractTransition[] transitions;

		private Animator cachedAnimator;

		private Coroutine waitCoroutine;
		protected override void Awake() {
			base.Awake();
			cachedAnimator = GetComponent<Animator>();
		}

		/// <summary>
		/// Cancels any pending wait and forces Idle, so a re-enabled row neither applies an old
		/// record nor resumes an old animation.
		/// </summary>
		private void OnDisable() {
			if (waitCoroutine != null) {
				waitCoroutine.KillCoroutine();
				waitCoroutine = null;
			}
			cachedAnimator.Play("Idle");
		}

		public void UpdateData(QuestRecord questRecord) {
			// Killing the previous wait means a burst of quest events applies only the last
			// record.
			if (waitCoroutine != null) {
				waitCoroutine.KillCoroutine();
			}
			waitCoroutine = Coroutine.WaitWhile(() => cachedAnimator.GetCurrentAnimatorStateInfo(0).IsName("QuestItemIn") || cachedAnimator.IsInTransition(0) || cachedAnimator.GetBool("Out") || cachedAnimator.GetBool("In"),
												() => {
						waitCoroutine = null;
						// SetActive takes the record through its bool conversion: a record that
						// converts to false hides the row and skips filling it.
						gameObject.SetActive(questRecord);
						if (questRecord) {
							UpdateInternal(questRecord);
						}
					});
		}

		private void UpdateInternal(QuestRecord questRecord) {
			// Only the first display of a record plays the In trigger, because Visited is set to
			// true below; later refreshes jump straight to Idle.
			if (!questRecord.Visited) {
				cachedAnimator.SetTrigger("In");
			} else {
				cachedAnimator.Play("Idle");
			}
			// Removing before adding keeps exactly one subscription, however often the row is
			// refreshed.
			UGUIEventListener.Get(finishQuestButton).onPointerClick -= HandleFinishQuestButtonClickEvent;
			UGUIEventListener.Get(finishQuestButton).onPointerClick += HandleFinishQuestButtonClickEvent;

			questRecord.Visited = true;
			Quest = questRecord;

			titleText.text = questRecord.GetLocalizedName();
			if (image) {
				image.ApplySprite(questRecord.Settings.Image);
			}

			if (descriptionText) {
				descriptionText.text = questRecord.GetLocalizedDescription();
			}

			var goal = questRecord.Settings.GetGoal<AbstractQuestGoal>();
			QuestGoalRecord goalRecord;
			questRecord.TryGetGoalRecord(goal, out goalRecord);
			// With Progress 3 and Value 10 this shows "3/10".
			valueText.text = string.Format("{0}/{1}", goalRecord.Progress, goalRecord.Value);

			// The finish button and the succeeded marker are both shown only once the quest has
			// succeeded.
			var isSucceeded = Quest.GetIsSucceeded();
			finishQuestButton.SetActive(isSucceeded);
			succeeded.SetActive(isSucceeded);

			rewardCreditsText.text = Quest.Settings.RewardCredits.ToCredits();
		}

		private void HandleFinishQuestButtonClickEvent(GameObject button) {
			// Unsubscribing first makes a second click do nothing; the handler comes back only
			// through the next UpdateInternal.
			UGUIEventListener.Get(finishQuestButton).onPointerClick -= HandleFinishQuestButtonClickEvent;

			// Out is triggered whether or not FinishQuest succeeds; the reward animation and sound
			// need a true result.
			cachedAnimator.SetTrigger("Out");
			if (LocalPlayer.Instance.FinishQuest(Quest)) {
				var start = rewardImage.transform.position;
				var end = UIHUDMenu.Instance.CoinsDisplay.position;
				// The credits fly from the reward image to the coin display, and the callback
				// highlights the coin display in both the HUD and the minigame enclosure.
				var message = UICanvas.ShowItemsCollectMessage(rewardImage.sprite, Quest.Settings.RewardCredits, null, singleRewardSound, start, end, 0.1f, () => {
					UIHUDMenu.Instance.HighlightCoinDisplay();
					UIMinigameEnclosure.Instance.HighlightCoinDisplay();
				});
				Coroutine.Create(message, true);
				AudioManager.Play(rewardAcceptSound);
			}
		}

		/// <summary>
		/// Drops the click subscription and the quest reference, so a reused pooled row cannot
		/// finish the previous quest.
		/// </summary>
		private void OnReturnedToPool() {
			UGUIEventListener.Get(finishQuestButton).onPointerClick -= HandleFinishQuestButtonClickEvent;
			Quest = null;
		}
	}
}
