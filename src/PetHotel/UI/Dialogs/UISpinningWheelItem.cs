/*
 * One wheel slice: UpdateData stores the prize and its colour, shows the item image, tints the
 * slice and writes the count. Coin items show the count as credits, other items as "x" and the
 * count. The wheel reads Item from the winning slice when it stops, and returning the slice to the
 * pool clears it.
 */
using elbeRo;
using PetHotel.GameLogic.Items;
using UnityEngine;
using UnityEngine.UI;
using PetHotel.Extensions;
using elbeRo.Extensions;

namespace PetHotel.UI.Dialogs {

	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Spinning Wheel Item")]
	public sealed class UISpinningWheelItem : CachedMonoBehaviour {

		#region Serialized Fields

		[SerializeField, VerifyNotNull]
		private Image image;

		[SerializeField, VerifyNotNull]

		private Image slice;

		[SerializeField, VerifyNotNull]
		private Text countText;

		#endregion

		#region Properties

		public ItemSettings Item { get; private set; }

		public Color32 Color { get; private set; }

		#endregion

		public void UpdateData(ItemSettings item, Color32 color) {
			Color = color;
			Item = item;
			image.ApplySprite(item.Image);
			slice.color = color;
			if (item.GetComponent<CoinComponent>()) {
				countText.text = item.Count.ToCredits();
			} else {
				// An item with Count 3 shows "x3".
				countText.text = "x" + item.Count;
			}
		}

		/// <summary>
		/// Clearing Item keeps a pooled slice from reporting its old prize after reuse.
		/// </summary>
		private void OnReturnedToPool() {
			Item = null;
		}
	}
}
