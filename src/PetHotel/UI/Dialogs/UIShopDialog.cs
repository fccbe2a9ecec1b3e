/*
 * Shop dialog for one item: it shows price, name, description and icons, and greys the buy
 * button's background when the player cannot afford the item. A buy click checks affordability,
 * removes the credits, adds one item, plays the purchase sound and collect animation, then
 * refreshes. The dialog stays open after a purchase, so the player can buy again while credits
 * last.
 */
using elbeRo;
using PetHotel.Extensions;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;

namespace PetHotel.UI.Dialogs {
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Shop Dialog")]
	public sealed class UIShopDialog : AbstractDialog<UIShopDialog> {

		#region Serialized Fields

		[SerializeField, VerifyNotNull]
		private Image image;

		[SerializeField, VerifyNotNull]
		private Image icon;

		[SerializeField, VerifyNotNull]
		private GameObject buyButton;

		[SerializeField, VerifyNotNull]
		private GameObject tile;

		[SerializeField, VerifyNotNull]
		private Text titleText;

		[SerializeField, VerifyNotNull]
		private Text descriptionText;

		[SerializeField, VerifyNotNull]
		private Text priceText;

		[SerializeField, VerifyNotNull, Header("Sound")]
		private AudioObject purchaseSound;

		[SerializeField, VerifyNotNull, Header("Buy Button State")]
		private Sprite defaultBackground;

		[SerializeField, VerifyNotNull]
		private Sprite disabledBackground;

		#endregion

		private ItemSettings currentItem;
		protected override void OnAwake() {
			base.OnAwake();
			// Subscribed once; the handler always works on the currently shown item.
			UGUIEventListener.Get(buyButton).onPointerClick += HandleBuyButtonClickEvent;
		}

		public void Show(ItemSettings item) {
			currentItem = item;
			base.ShowInternal();
		}

		protected override void UpdateDataInternal() {
			priceText.text = currentItem.Price.ToCredits();
			titleText.text = Localizer.Get(currentItem.Name);
			descriptionText.text = Localizer.Get(currentItem.Description);
			image.ApplySprite(currentItem.TypeIcon);
			icon.ApplySprite(currentItem.Image);
			// The background swap is only visual; the click handler checks affordability again.
			buyButton.GetComponent<Image>().ApplySprite(!LocalPlayer.Instance.CanAfford(currentItem.Price) ? disabledBackground : defaultBackground);
		}

		private void HandleBuyButtonClickEvent(GameObject button) {
			// Both checks must pass; if RemoveCredits returns false, no item is added and nothing
			// is shown.
			if (LocalPlayer.Instance.CanAfford(currentItem.Price)) {
				
				if (LocalPlayer.Instance.RemoveCredits(currentItem.Price)) {
					LocalPlayer.Instance.AddItem(new ItemRecord(currentItem));
					AudioManager.Play(purchaseSound);
					var end = UICanvas.GetTargetPosition(currentItem);
					UICanvas.ShowItemCollectMessage(currentItem.Image, null, currentItem.PickSound, currentItem.RewardSound, icon.transform.position, end);
					// The refresh updates the button after the purchase: with price 100 and 150
					// credits, 50 remain and the background switches to disabledBackground.
					UpdateData();
				}
			}
		}
	}
}
