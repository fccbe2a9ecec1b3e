/*
 * Presents one won item, which the player can accept or double by watching a rewarded video.
 * Accepting adds the item count times bonus to the player's record, plays the collect animation
 * and hides the dialog when that animation ends. The reward button plays a video through
 * SupersonicManager; if the video was shown, bonus becomes 2, and after one second the dialog
 * accepts by itself. Show resets bonus to 1 for each new item, and while enabled the reward
 * button's visibility follows video availability.
 */
using elbeRo;
using PetHotel.Extensions;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.Platform;
using PetHotel.Platform.Ads;
using PetHotel.UI.Menus;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;

namespace PetHotel.UI.Dialogs {
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Reward Dialog")]
	public sealed class UIRewardDialog : AbstractDialog<UIRewardDialog> {

		#region Serialized Fields

		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject rewardButton;

		[SerializeField, VerifyNotNull]
		private GameObject acceptButton;

		[SerializeField, VerifyNotNull, Header("Text and Images")]
		private Image image;

		[SerializeField, VerifyNotNull]
		private Text rewardText;

		[SerializeField, VerifyNotNull]
		private Text nameText;

		[SerializeField, VerifyNotNull, Header("Sound")]
		private AudioObject purchaseSound;

		#endregion

		private ItemSettings currentItem;
		/// <summary>
		/// Reward multiplier: 1 normally, 2 after a rewarded video was shown.
		/// </summary>
		private int bonus = 1;
		protected override void OnAwake() {
			base.OnAwake();
			// The buttons are subscribed once here and never removed; the same handlers serve
			// every Show.
			UGUIEventListener.Get(acceptButton).onPointerClick += HandleAcceptButtonClickEvent;
			UGUIEventListener.Get(rewardButton).onPointerClick += HandleRewardButtonClickEvent;
		}

		protected override void OnEnable() {
			base.OnEnable();
			// The manager instance is checked first, so a missing manager leaves the dialog
			// working without the availability callback.
			if (SupersonicManager.Instance) {
				SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged += HandleRewardedVideoAvailableChangedEvent;
			}
		}

		private void OnDisable() {
			if (SupersonicManager.Instance) {
				SupersonicManager.Instance.OnRewardedVideoAvailabilityChanged -= HandleRewardedVideoAvailableChangedEvent;
			}
		}

		public void Show(ItemSettings item) {
			bonus = 1;
			this.currentItem = item;
			base.ShowInternal();
		}

		protected override void UpdateDataInternal() {
			rewardButton.SetActive(SupersonicManager.Instance.RewardedVideoAvailable);
			// With Count 5 and bonus 1 this reads "x5".
			rewardText.text = "x" + (bonus * currentItem.Count);
			image.ApplySprite(currentItem.Image);
			nameText.text = Localizer.Get(currentItem.Name);
		}

		private void HandleAcceptButtonClickEvent(GameObject button) {
			// Interaction is switched off before the grant; the dialog then leaves only through
			// the Hide callback at the end of the collect animation.
			SetInteractable(false);
			var itemRecord = new ItemRecord(currentItem);
			// The granted record carries the multiplied count, e.g. Count 5 with bonus 2 gives 10.
			itemRecord.Count *= bonus;
			// The item is added only if the player is initialized; the animation, sound and
			// tracking below run either way.
			if (LocalPlayer.Instance.IsInitialized) {
				LocalPlayer.Instance.Record.AddItem(itemRecord);
				LocalPlayer.Instance.OnDailySpin();
			}
			

			var end = UICanvas.GetTargetPosition(currentItem);

			var count = bonus * currentItem.Count;
			var message = "x" + count + " " + Localizer.Get(currentItem.Name);
			UICanvas.ShowItemCollectMessage(null, message, currentItem.PickSound, null, image.transform.position, end);
			// The second callback hides the dialog once the flying items have arrived.
			Coroutine.Create(UICanvas.ShowItemsCollectMessage(currentItem.SmallIcon, count, null, currentItem.RewardSound, image.transform.position, end, 0.1f, () => {
				UIHUDMenu.Instance.HighlightCollect(itemRecord);
				UIMinigameEnclosure.Instance.HighlightCollect(itemRecord);
				}, () => {
						Hide();
				}), true);
			AudioManager.Play(purchaseSound);
			// The last argument is true only when the video doubled the reward.
			Tracking.LogDailySpin(currentItem, bonus > 1);
			
		}

		private void HandleRewardButtonClickEvent(GameObject button) {
			// Hiding the button and turning off interaction keep a second video or an early accept
			// from starting while the video plays.
			rewardButton.SetActive(false);
			SetInteractable(false);
			SupersonicManager.Instance.ShowRewardedVideo("DefaultRewardedVideo", videoShown => {
				// If the video was not shown, bonus stays 1 and the item is still granted at its
				// base count.
				bonus = videoShown ? 2 : 1;
				rewardText.text = "x" + (bonus * currentItem.Count);
				// The doubled count stays on screen for one second before the automatic accept.
				Coroutine.WaitForSeconds(1f, () => {
					HandleAcceptButtonClickEvent(acceptButton);
				});
			});
		}

		protected override void HandleEscapeEvent() {
			// Escape acts as an accept click, so closing with escape still grants the reward.
			UGUIEventListener.Get(acceptButton).OnPointerClick(null);
		}

		/// <summary>
		/// The passed flag is ignored; the manager's current property is read instead.
		/// </summary>
		private void HandleRewardedVideoAvailableChangedEvent(bool available) {
			rewardButton.SetActive(SupersonicManager.Instance.RewardedVideoAvailable);
		}
	}
}
