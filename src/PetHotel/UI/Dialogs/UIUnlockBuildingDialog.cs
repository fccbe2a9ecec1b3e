/*
 * Offers to unlock the buildings of an animal type, either with in-game credits or through an
 * in-app purchase. Show stores the BuildingRecord, and UpdateDataInternal fills the images, the
 * texts, the credit price and the store price. It prefers the store's title and description when
 * that data can be fetched. The unlock button spends credits, unlocks the buildings for the animal
 * type and flags a matching IAP item as purchased. The buy button starts the store purchase, and
 * HandlePurchaseFinishedEvent closes the dialog when the store reports success for this building's
 * item.
 */
using PetHotel.Extensions;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World;
using PetHotel.Platform.IAP;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;
using elbeRo.UI;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using elbeRo.Statemachine;
using elbeRo.Database;

namespace PetHotel.UI.Dialogs
{
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: Unlock Building Dialog")]
    public sealed class UIUnlockBuildingDialog : AbstractDialog<UIUnlockBuildingDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        [Header("Buttons")]
        private GameObject unlockButton;

        [SerializeField]
        [VerifyNotNull]
        private GameObject iapBuyButton;

        [SerializeField]
        [VerifyNotNull]
        [Header("Images")]
        private Image image;

        [SerializeField]
        [VerifyNotNull]
        private Image icon;

        [SerializeField]
        [VerifyNotNull]
        [Header("Text")]
        private Text softCurrencyText;

        [SerializeField]
        [VerifyNotNull]
        private Text hardCurrencyText;

        [SerializeField]
        [VerifyNotNull]
        private Text titleText;

        [SerializeField]
        [VerifyNotNull]
        private Text descriptionText;

        [SerializeField]
        [VerifyNotNull]
        [Header("Sound")]
        private AudioObject purchaseSound;

        [SerializeField]
        [VerifyNotNull]
        [Header("Button State")]
        private Sprite defaultBackground;

        [SerializeField]
        [VerifyNotNull]
        private Sprite disabledBackground;

        [SerializeField]
        [VerifyNotNull]
        [Header("Effects")]
        private GameObject effect;

        private BuildingRecord currentBuilding;

        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get(unlockButton).onPointerClick += HandleUnlockButtonClickEvent;
            UGUIEventListener.Get(iapBuyButton).onPointerClick += HandleIAPBuyButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The handler is subscribed only while the dialog is enabled, so purchases that finish
            // while it is closed are not handled here.
            Singleton<IAPManager>.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;
        }
        
        private void OnDisable()
        {
            Singleton<IAPManager>.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
        }

        public void Show(BuildingRecord building, System.Action onHide = null)
        {
            currentBuilding = building;

            AbstractDatabase<IAPItemSettings> iapItems;
            Data.TryGetDatabase(out iapItems);

            ShowInternal(onHide);
        }

        protected override void UpdateDataInternal()
        {
            bool isConnected = Singleton<IAPManager>.Instance.IsConnected;
            bool iapItemIsPurchased = currentBuilding.Settings.IAPItem && currentBuilding.Settings.IAPItem.IsPurchased;
            iapBuyButton.SetActive(currentBuilding.Settings.IAPItem && isConnected && !iapItemIsPurchased);

            icon.ApplySprite(currentBuilding.Settings.AnimalTypeIcon);
            image.ApplySprite(currentBuilding.Settings.Image);

            string title = Localizer.Get(currentBuilding.Settings.BuildingName);
            string description = Localizer.Get(currentBuilding.Settings.Description);

            descriptionText.text = description;
            titleText.text = title;
            // After this reset, the buy button ends up visible only when the building has an IAP
            // item and the store returns data for it. For example, a building with no IAP item
            // leaves the button hidden.
            iapBuyButton.gameObject.SetActive(false);

            if (currentBuilding.Settings.IAPItem)
            {
                string localizedPrice = string.Empty;
                // title and description are reused as out targets. On success the store's texts
                // replace the localized ones. On failure the localized texts stay on screen and an
                // error is logged.
                if (!Singleton<IAPManager>.Instance.TryGetIAPData(currentBuilding.Settings.IAPItem.Sku, out title, out description, out localizedPrice))
                {
                    Debug.LogError("UIIAPShopItem.UpdateData: Failed to retrieve IAP item data - sku: " + currentBuilding.Settings.IAPItem.Sku);
                }
                else
                {
                    titleText.text = title;
                    descriptionText.text = description;
                    hardCurrencyText.text = localizedPrice;

                    iapBuyButton.gameObject.SetActive(true);
                }
            }

            int price = currentBuilding.Settings.UnlockCosts;
            softCurrencyText.text = price.ToCredits(); 
            // The sprite only shows whether the player can afford the price. On click,
            // HandleUnlockButtonClickEvent relies on RemoveCredits to refuse an unlock the player
            // cannot pay for.
            unlockButton.GetComponent<Image>().ApplySprite(LocalPlayer.Instance.CanAfford(price) ? defaultBackground : disabledBackground);
        }

        private void HandleUnlockButtonClickEvent(GameObject button)
        {
            int cost = currentBuilding.Settings.UnlockCosts;

            // When RemoveCredits returns false, nothing else happens and the dialog stays open.
            if (LocalPlayer.Instance.RemoveCredits(cost))
            {
                AudioManager.Play(purchaseSound);
                GameObjectPool.Instantiate(effect, cachedTransform);

                LocalPlayer.Instance.UnlockBuildings(currentBuilding.Settings.AnimalType);

                AbstractDatabase<IAPItemSettings> iapItems;
                if (Data.TryGetDatabase(out iapItems))
                {
                    // Flags the first matching IAP item as purchased, which is the flag
                    // UpdateDataInternal reads as iapItemIsPurchased. An item with an
                    // AnimalComponent matches when its Type shares any bit with the building's
                    // animal type; for example, a Type of 1|2 matches a building type of 2.
                    var matchingIAPItem = iapItems.FindFirst(i =>
                    {
                        BuildingComponent building = i.GetComponent<BuildingComponent>();
                        // An item that has a BuildingComponent matches only when its settings are
                        // identical, and it never falls through to the animal check.
                        if (building)
                            return building.BuildingSettings == currentBuilding.Settings;
 
                        AnimalComponent animal = i.GetComponent<AnimalComponent>();
                        return animal && (animal.Type & currentBuilding.Settings.AnimalType) != 0;
                    });

                    if (matchingIAPItem)
                        matchingIAPItem.IsPurchased = true;
                }

                Hide();
            }
        }

        private void HandleIAPBuyButtonClickEvent(GameObject button)
        {
            IAPItemSettings iapItem = currentBuilding.Settings.IAPItem;

            if (iapItem)
            {
                // Uses the live record once the player is initialized and otherwise loads it. A
                // missing record logs 0 days.
                var record = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

                global::PetHotel.Platform.Tracking.LogIAPEvent(iapItem.name, "IAP Klick", record ? record.Days : 0);

                // The result arrives later through HandlePurchaseFinishedEvent.
                iapItem.Purchase();
            }
        }

        private void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
        {
            if (success)
            {
                IAPItemSettings itemSettings = IAPItemDatabase.GetIAPItemBySku(sku);

                // Only a success for this building's own item closes the dialog. Other SKUs and
                // failures are ignored, and the restored flag is not checked.
                if (itemSettings && currentBuilding.Settings.IAPItem && itemSettings == currentBuilding.Settings.IAPItem)
                {
                    AudioManager.Play(purchaseSound);
                    // The effect is spawned under the parent CanvasGroup's transform, at the
                    // dialog's position. The credit path instead parents the effect to the dialog
                    // itself.
                    GameObjectPool.Instantiate(effect, GetComponentInParent<CanvasGroup>().transform, cachedTransform.position);
                    Hide();
                }
            }
        }
    }
}
