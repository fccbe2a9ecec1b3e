/*
 * Wraps the GoogleInAppBillingManager plugin in a generic singleton base that a game-specific
 * manager extends by supplying its SKU list and a purchase callback. Connect starts plugin
 * initialization, or in the Unity editor fills the item table with mock prices. The plugin's
 * static events then flow into the handlers below, which update the connection state, the
 * SKU-to-IAPData table and the purchased-items list before raising this class's own events.
 * RestoreTransactions queries the store inventory, and a successful answer rebuilds both the table
 * and the purchased list. Progress dialogs appear around these calls only when
 * ShowConnectingDialogs is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using elbeRo.IAP;
using Prime31;

namespace elbeRo.IAP
{
    /// <summary>
    /// Subclasses implement GetArrayOfItemSkus, which feeds both Connect and RestoreTransactions,
    /// and OnPurchased. OnPurchased runs after each new or restored purchase has already been added
    /// to purchasedItems.
    /// </summary>
    public abstract class AbstractIAPManager<T> : Singleton<T> where T : class, new()
    {
        /// <summary>
        /// Disconnected is the initial state and is set again when initialization fails. Connecting
        /// is set at the start of Connect. Connected is set on plugin success, or at once in the
        /// editor.
        /// </summary>
        public enum ConnectionState
        {
            Disconnected,
            Connecting,
            Connected
        }

        /// <summary>
        /// Event fired when the purchase finished and provides the success or failure state. Parameters order
        /// (<see cref="bool"/> successful, <see cref="string"/> productId, <see cref="bool"/> restored)
        /// </summary>
        public event Action<bool, string, bool> OnPurchaseFinished;
        /// <summary>
        /// Event fired when connecting to the in-app-billing service was successful
        /// </summary>
        public event Action OnInitSucceeded;
        /// <summary>
        /// Event fired when the connecting attempt failed. Parameter (<see cref="string"/> error)
        /// </summary>
        public event Action<string> OnInitFailed;
        /// <summary>
        /// These events are raised from the protected virtual On... methods, so an override that
        /// does not call the base method suppresses them.
        /// </summary>
        public event Action OnPurchaseCanceledEvent;
        public event Action<string> OnPurchaseRestoreFailedEvent;
        public event Action OnPurchaseRestoreFinishedEvent;
        public event Action OnConsumeSuccessfulEvent;
        public event Action<string> OnConsumeFailedEvent;

        /// <summary>
        /// When true, failures of initialization, inventory query, consume and purchase show a
        /// native alert carrying the raw error text.
        /// </summary>
        public bool showErrorDialog = false;
        /// <summary>
        /// Losing the network makes this false without changing connectionState, so PurchaseItem
        /// and RestoreTransactions return without doing anything until reachability returns.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return connectionState == ConnectionState.Connected && Application.internetReachability != NetworkReachability.NotReachable;
            }
        }
        public bool ShowConnectingDialogs { get; set; }

        /// <summary>
        /// Keyed by SKU (the store's productId). It is cleared and refilled on each successful
        /// inventory query, and holds mock entries in the editor.
        /// </summary>
        protected Dictionary<string, IAPData> itemDataTable = new Dictionary<string, IAPData>();
        /// <summary>
        /// AddItemToInventory keeps the SKUs here unique. The list is rebuilt from the store on
        /// inventory query, and a SKU is removed when consuming it succeeds.
        /// </summary>
        protected List<string> purchasedItems = new List<string>();
        protected List<string> unavailableSkus = new List<string>();

        /// <summary>
        /// The purchase-failure callback only carries an error string, so this SKU, remembered by
        /// PurchaseItem, is what OnPurchaseFinished reports as the failed product.
        /// </summary>
        protected string lastClickedSKU = String.Empty;
        /// <summary>
        /// Holds the orderId of the most recent successful (non-restored) purchase.
        /// </summary>
        protected string lastTransactionId = String.Empty;
        /// <summary>
        /// example: returns item SKUs as array
        /// </summary>
        /// <returns>string[] with item SKUs</returns>
        protected abstract string[] GetArrayOfItemSkus();
        /// <summary>
        /// restored is true only when called for purchases returned by an inventory query.
        /// </summary>
        protected abstract void OnPurchased(string sku, bool restored = false);

        private ConnectionState connectionState = ConnectionState.Disconnected;

        /// <summary>
        /// Every Handle... method below is reached only through these subscriptions to the plugin's
        /// static events.
        /// </summary>
        public AbstractIAPManager()
        {
            GoogleInAppBillingManager.initializationSucceeded += HandleGoogleInitSucceeded;
            GoogleInAppBillingManager.initializationFailed += HandleGoogleInitFailed;

            GoogleInAppBillingManager.queryInventorySucceeded += HandleGoogleQueryInventorySuccessful;
            GoogleInAppBillingManager.queryInventoryFailed += HandleGoogleQueryInventoryFailed;

            GoogleInAppBillingManager.purchaseSucceeded += HandleGooglePurchaseSuccessful;
            GoogleInAppBillingManager.purchaseFailed += HandleGooglePurchaseFailed;

            GoogleInAppBillingManager.consumePurchaseSucceeded += HandleGoogleConsumeSuccessful;
            GoogleInAppBillingManager.consumePurchaseFailed += HandleGoogleConsumeFailed;
        }

        /// <summary>
        /// Called by HandleGooglePurchaseFailed for any purchase failure; the error string is not
        /// passed on to the event.
        /// </summary>
        protected virtual void OnPurchaseCanceled(string error)
        {
            if(OnPurchaseCanceledEvent != null)
            {
                OnPurchaseCanceledEvent();
            }
        }

        protected virtual void OnConsumeFailed(string error)
        {
            if(OnConsumeFailedEvent != null)
            {
                OnConsumeFailedEvent(error);
            }
        }

        /// <summary>
        /// By the time this runs, the SKU has already been removed from purchasedItems.
        /// </summary>
        protected virtual void OnConsumeSuccessful(string sku)
        {
            Debug.Log("consume successful: " + sku);
            if(OnConsumeSuccessfulEvent != null)
            {
                OnConsumeSuccessfulEvent();
            }
        }

        protected virtual void OnRestoreTransactionsFailed(string error)
        {
            if(OnPurchaseRestoreFailedEvent != null)
            {
                OnPurchaseRestoreFailedEvent(error);
            }
        }

        protected virtual void OnRestoreTransactionsFinished()
        {
            if(OnPurchaseRestoreFinishedEvent != null)
            {
                OnPurchaseRestoreFinishedEvent();
            }
        }

        public void TryConnect()
        {
            // Only a Disconnected manager with network access starts a new attempt, so calls made
            // while an attempt is pending or after success are ignored.
            if(connectionState == ConnectionState.Disconnected && Application.internetReachability != NetworkReachability.NotReachable)
            {
                Connect();
            }
        }

        public void Connect()
        {

            // Set before anything else, so that TryConnect calls made during a pending
            // initialization do nothing.
            connectionState = ConnectionState.Connecting;

            Debug.Log("IAP: Connect");

            // ### skus 
            string[] skus = GetArrayOfItemSkus();

            // show progress...
            ShowProgress(Localizer.Get("IAP.Connecting"), String.Empty);
            // The editor has no billing plugin, so it counts as connected at once and gets mock
            // items. On a device, Initialize is given the googleLicenseKey setting (empty by
            // default), and the result arrives later through HandleGoogleInitSucceeded or
            // HandleGoogleInitFailed.
            if(Application.isEditor)
            {
                connectionState = ConnectionState.Connected;
                // The mock price is index plus 0.99, so the SKU at index 2 gets 2.99. That value
                // is formatted in the current culture's currency format and as plain float text.
                for(int i = 0, len = skus.Length; i < len; i++)
                {
                    // ### mock data
                    float price = i + 0.99f;
                    // The currency code comes from the UI culture's region, except in the macOS
                    // editor, where it is fixed to "EUR".
                    if(Application.platform != RuntimePlatform.OSXEditor)
                    {
                        RegionInfo region = new RegionInfo(System.Threading.Thread.CurrentThread.CurrentUICulture.LCID);
                        string currencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                        itemDataTable[skus[i]] = new IAPData(skus[i], skus[i], String.Format("{0:C}", price), price.ToString(), region.ISOCurrencySymbol);
                    }
                    else
                    {
                        itemDataTable[skus[i]] = new IAPData(skus[i], skus[i], String.Format("{0:C}", price), price.ToString(), "EUR");
                    }
                }
                // ### inform UI
                EventSystem.Instance.SendEvent(ObjectPoolManager.CreateObject<UpdateIAPItemsEvent>());
                // Unlike the device path, OnInitSucceeded is not raised here; listeners learn of
                // the items only through UpdateIAPItemsEvent.
                HideProgress();
            }
            else
            {
                // ### connect to google
                GoogleInAppBillingManager.Instance.Initialize(RuntimePlayerSettings.Get("googleLicenseKey", String.Empty), skus);
            }
        }

        /// <summary>
        /// Returns the store's formatted price string. It returns false with an empty string for a
        /// SKU that is not in the table, for example before any inventory query has succeeded.
        /// </summary>
        public bool GetPrice(string sku, out string price)
        {
            price = String.Empty;

            if(itemDataTable.ContainsKey(sku))
            {
                price = itemDataTable[sku].price;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the numeric price as text. On a device it is derived from priceAmountMicros in
        /// HandleGoogleQueryInventorySuccessful.
        /// </summary>
        public bool GetPriceValue(string sku, out string priceValue)
        {
            priceValue = String.Empty;

            if(itemDataTable.ContainsKey(sku))
            {
                priceValue = itemDataTable[sku].priceValue;
                return true;
            }
            return false;
        }

        public bool TryGetIAPData(string sku, out IAPData iapData)
        {
            return itemDataTable.TryGetValue(sku, out iapData);
        }

        /// <summary>
        /// A null or empty SKU returns false here rather than reaching the dictionary lookup.
        /// </summary>
        public bool TryGetIAPData(string sku, out string title, out string description, out string price)
        {
            Debug.Log("IAP: retrieve item data: " + sku);

            title = description = price = String.Empty;

            if(!String.IsNullOrEmpty(sku) && itemDataTable.ContainsKey(sku))
            {
                title = itemDataTable[sku].title;
                description = itemDataTable[sku].description;
                price = itemDataTable[sku].price;
                return true;
            }
           
            return false;
        }

        /// <summary>
        /// Does nothing and raises no event when not connected. Otherwise the outcome arrives
        /// through HandleGooglePurchaseSuccessful or HandleGooglePurchaseFailed.
        /// </summary>
        virtual public void PurchaseItem(string sku)
        {
            Debug.Log("IAP: PurchaseItem(): " + sku);

            if(!IsConnected)
            {
                return;
            }

            lastClickedSKU = sku;
            GoogleInAppBillingManager.Instance.Purchase(sku);
        }

        /// <summary>
        /// No connection check is made. On success the SKU leaves purchasedItems; on failure the
        /// error is only logged and optionally shown in an alert.
        /// </summary>
        virtual public void ConsumeItem(string sku)
        {
            Debug.Log("IAP: ConsumeItem(): " + sku);
            GoogleInAppBillingManager.Instance.Consume(sku);
        }

        /// <summary>
        /// Returns true only when the SKU was not already owned. The handlers call this and ignore
        /// the result.
        /// </summary>
        virtual public bool AddItemToInventory(string sku)
        {
            Debug.Log("AddItemToInventory: " + sku);
            if(!purchasedItems.Contains(sku))
            {
                purchasedItems.Add(sku);
                return true;
            }
            return false;
        }

        virtual public bool RemoveItemFromInventory(string sku)
        {
            if(purchasedItems.Contains(sku))
            {
                purchasedItems.Remove(sku);
                return true;
            }
            return false;
        }

        virtual public bool HasPurchased(string sku)
        {
            return purchasedItems.Contains(sku);
        }

        /// <summary>
        /// In the editor this only tells the UI to refresh. On a device the inventory query's
        /// answer lands in HandleGoogleQueryInventorySuccessful or
        /// HandleGoogleQueryInventoryFailed.
        /// </summary>
        public void RestoreTransactions()
        {
            Debug.Log("IAP: RestoreTransactions();");

            if(!IsConnected)
            {
                return;
            }

            if(Application.isEditor)
            {
                EventSystem.Instance.SendEvent(ObjectPoolManager.CreateObject<UpdateIAPItemsEvent>());
            }
            else
            {
                // ### show in/out progress...
                ShowProgress(Localizer.Get("IAP.Restoring"), string.Empty);

                // ### skus
                string[] skus = GetArrayOfItemSkus();

                // ### restore on google store
                GoogleInAppBillingManager.Instance.QueryInventory(skus);
            }
        }

        #region event handler

        /// <summary>
        /// Prices are not loaded here, so on a device itemDataTable stays empty until a
        /// RestoreTransactions query succeeds.
        /// </summary>
        private void HandleGoogleInitSucceeded()
        {
            connectionState = ConnectionState.Connected;
            HideProgress();

            if(OnInitSucceeded != null)
            {
                OnInitSucceeded();
            }
        }

        private void HandleGoogleInitFailed(string error)
        {
            // Going back to Disconnected lets a later TryConnect retry.
            connectionState = ConnectionState.Disconnected;

            Debug.LogError(error);
            HideProgress();

            if(showErrorDialog)
            {
                PlatformUtils.ShowAlert(Localizer.Get("IAP.Headline.Error"), error, Localizer.Get("IAP.Back"));
            }

            if(OnInitFailed != null)
            {
                OnInitFailed(error);
            }
        }

        /// <summary>
        /// On failure, itemDataTable and purchasedItems keep their previous contents.
        /// </summary>
        private void HandleGoogleQueryInventoryFailed(string error)
        {
            Debug.LogError(error);
            HideProgress();

            if(showErrorDialog)
            {
                PlatformUtils.ShowAlert(Localizer.Get("IAP.Headline.Error"), error, Localizer.Get("IAP.Back"));
            }
        }

        protected virtual void HandleGoogleQueryInventorySuccessful(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            Debug.Log("IAP: query inventory...");

            HideProgress();
            // The table is cleared first, so SKUs the store no longer returns disappear.
            itemDataTable.Clear();
            Debug.Log("HandleGoogleQueryInventorySuccessful: skus count: " + skus.Count);
            for(int i = 0; i < skus.Count; i++)
            {
                GoogleSkuInfo sku = skus[i];

                Debug.Log("IAP: item queried: " + sku.ToString());
                // priceAmountMicros is in millionths of the currency unit. For example, 1990000 /
                // 1000000 gives 1.99, which is stored as culture-formatted text.
                itemDataTable[sku.productId] = new IAPData(sku.title, sku.description, sku.price, (sku.priceAmountMicros / 1000000.0f).ToString(), sku.priceCurrencyCode);
            }

            // Owned items are rebuilt from scratch. Each returned purchase fires OnPurchased and
            // OnPurchaseFinished with restored set to true, and the UI update event comes after
            // all of them.
            purchasedItems.Clear();
            Debug.Log("HandleGoogleQueryInventorySuccessful: purchases count: " + purchases.Count);
            for(int i = 0; i < purchases.Count; i++)
            {
                HandleGooglePurchaseRestored(purchases[i]);
            }

            EventSystem.Instance.SendEvent(ObjectPoolManager.CreateObject<UpdateIAPItemsEvent>());
        }

        protected virtual void HandleGooglePurchaseRestored(GooglePurchase purchase)
        {
            // Null entries in the purchase list are skipped.
            if(purchase != null)
            {
                string sku = purchase.productId;
                Debug.Log("IAP: item restored: " + purchase.ToString());
                // add selected item to inventory
                AddItemToInventory(sku);
                OnPurchased(sku, true);

                if(OnPurchaseFinished != null)
                {
                    OnPurchaseFinished(true, sku, true);
                }
            }
        }

        private void HandleGoogleConsumeSuccessful(GooglePurchase purchase)
        {
            HideProgress();

            RemoveItemFromInventory(purchase.productId);

            OnConsumeSuccessful(purchase.productId);
        }

        private void HandleGoogleConsumeFailed(string error)
        {
            Debug.LogError(error);
            HideProgress();

            if(showErrorDialog)
            {
                PlatformUtils.ShowAlert(Localizer.Get("IAP.Headline.Error"), error, Localizer.Get("IAP.Back"));
            }
        }

        /// <summary>
        /// The item is added to inventory before OnPurchased and OnPurchaseFinished run, so
        /// HasPurchased already returns true inside the override and in listeners.
        /// </summary>
        protected virtual void HandleGooglePurchaseSuccessful(GooglePurchase purchase)
        {
            HideProgress();

            lastTransactionId = purchase.orderId;

            // add selected item to inventory
            AddItemToInventory(purchase.productId);
            OnPurchased(purchase.productId);

            if(OnPurchaseFinished != null)
            {
                OnPurchaseFinished(true, purchase.productId, false);
            }
        }

        /// <summary>
        /// The failure is reported twice: first through OnPurchaseCanceled, then through
        /// OnPurchaseFinished with successful and restored set to false.
        /// </summary>
        private void HandleGooglePurchaseFailed(string error)
        {
            Debug.LogError(error);
            HideProgress();

			if(showErrorDialog)
			{
	            PlatformUtils.ShowAlert(Localizer.Get("IAP.Headline.Error"), error, Localizer.Get("IAP.Back"));
			}

            OnPurchaseCanceled(error);

            if(OnPurchaseFinished != null)
            {
                OnPurchaseFinished(false, lastClickedSKU, false);
            }
        }

        #endregion event handler

        /// <summary>
        /// Both ShowProgress and HideProgress call the native dialog only while
        /// ShowConnectingDialogs is true, so the many HideProgress calls in the handlers do nothing
        /// when dialogs are off.
        /// </summary>
        protected virtual void ShowProgress(string title, string message)
        {
            if(ShowConnectingDialogs)
            {
                PlatformUtils.ShowProgressDialog(title, message);
            }
        }

        protected virtual void HideProgress()
        {
            if(ShowConnectingDialogs)
            {
                PlatformUtils.HideProgressDialog();
            }
        }
    }
}
