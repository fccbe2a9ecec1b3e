/*
 * Lists the store's products as pooled buttons and rebuilds the list after each purchase attempt.
 * Show stores the single product to offer, or null for all, and the base class then shows the
 * dialog. UpdateDataInternal returns the old buttons to the pool and maps each new button to its
 * product. While the dialog is enabled, OnPurchaseFinished triggers a rebuild, so a product just
 * bought drops out.
 */
using elbeRo;
using elbeRo.Database;
using elbeRo.UI.UGUI;
using PetHotel.Platform.IAP;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace PetHotel.UI.Dialogs {
	/// <summary>
	/// The store: one button a product not yet purchased (or only the one product given), labelled with
	/// the store's title and price; a click asks the store for it.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: IAP Shop Dialog")]
	public sealed class UIIAPShopDialog : AbstractDialog<UIIAPShopDialog> {

		[SerializeField, VerifyNotNull]
		private GameObject itemPrefab;

		[SerializeField, VerifyNotNull]
		private LayoutGroup layoutGroup;

		private readonly Dictionary<GameObject, IAPItemSettings> itemInstances = new Dictionary<GameObject, IAPItemSettings>();

		private IAPItemSettings currentItem;

		protected override void OnAwake() {
			base.OnAwake();
			// The prefab serves as a hidden template; each copy is activated where it is made.
			itemPrefab.SetActive(false);
		}

		protected override void OnEnable() {
			base.OnEnable();
			IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;
		}

		private void OnDisable() {
			IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
		}

		/// <summary>
		/// A null item lists every product of the store.
		/// </summary>
		public void Show(IAPItemSettings item, Action onHide) {
			currentItem = item;
			base.ShowInternal(onHide);
		}

		protected override void UpdateDataInternal() {
			foreach (var instance in itemInstances.Keys) {
				GameObjectPool.ReturnToPool(instance);
			}
			// Without clearing, the next rebuild would return these same buttons to the pool a
			// second time.
			itemInstances.Clear();

			AbstractDatabase<IAPItemSettings> items;
			if (!Data.TryGetDatabase(out items)) {
				return;
			}
			foreach (var item in items) {
				string title, description, price;
				// A product is also skipped when the store has no title and price for its sku.
				if ((currentItem && item != currentItem) || item.IsPurchased || !IAPManager.Instance.TryGetIAPData(item.Sku, out title, out description, out price)) {
					continue;
				}
				var instance = GameObjectPool.Instantiate(itemPrefab, layoutGroup.transform);
				instance.SetActive(true);
				instance.GetComponentInChildren<Text>().text = title + " " + price;
				UGUIEventListener.Get(instance).onPointerClick += HandleItemClickEvent;
				itemInstances[instance] = item;
			}
		}

		private void HandleItemClickEvent(GameObject button) {
			IAPItemSettings item;
			if (itemInstances.TryGetValue(button, out item)) {
				item.Purchase();
			}
		}

		private void HandlePurchaseFinishedEvent(bool success, string sku, bool restored) {
			UpdateData();
		}
	}
}
