/*
 * Wraps the GoogleIAB plugin in a singleton that tracks billing support in one state field and
 * re-raises plugin results as its own static events. The constructor hooks private forwarders to
 * GoogleIABManager events, and the two support forwarders set billingSupport to Yes or No.
 * Purchase, Consume and QueryInventory start coroutines that wait while the state is Pending, then
 * either call the plugin or raise a failure event. Initialize has to run first: from Unknow it
 * starts the plugin, moves to Pending and queues an inventory query. Every public call returns at
 * once and results arrive only through the static events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Prime31;

namespace elbeRo.IAP
{
	/// <summary>	
	/// Google play billing manager.
	/// </summary>
	public class GoogleInAppBillingManager : Singleton<GoogleInAppBillingManager>, IInAppPurchaseManager
	{
		#region Fields

		/// <summary>
		/// Current billing support state.
		/// </summary>
		public BillingSupport billingSupport;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when initialization succeeded.
		/// </summary>
		public static event Action initializationSucceeded;
        
		/// <summary>
		/// Occurs when initialization failed.
        /// (string description)
		/// </summary>
		public static event Action<string> initializationFailed;

		/// <summary>
		/// Occurs when purchase succeeded.
        /// (GooglePurchase responseData)
		/// </summary>
		public static event Action<GooglePurchase> purchaseSucceeded;

		/// <summary>
		/// Occurs when purchase failed.
        /// (string errorDescription)
		/// </summary>
		public static event Action<string> purchaseFailed;

		/// <summary>
		/// Occurs when consume purchase succeeded.
        /// (GooglePurchase responseData)
		/// </summary>
        public static event Action<GooglePurchase> consumePurchaseSucceeded;

		/// <summary>
		/// Occurs when consume purchase failed.
        /// (string errorDescription)
		/// </summary>
        public static event Action<string> consumePurchaseFailed;

		/// <summary>
		/// Occurs when query inventory succeeded.
        /// (List&lt;GooglePurchase&gt; purchases, List&lt;GoogleSkuInfo&gt; skus)
		/// </summary>
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceeded;

		/// <summary>
		/// Occurs when query inventory failed.
        /// (string errorDescription)
		/// </summary>
		public static event Action<string> queryInventoryFailed;

		/// <summary>
		/// Occurs when on purchase is called.
		/// (string purchaseItemId)
		/// </summary>
		public static event Action<string> onPurchase;

		/// <summary>
		/// Occurs when on consume is called.
		/// (string purchaseItemId)
		/// </summary>
		public static event Action<string> onConsume;

		#endregion

		#region Public interface

		/// <summary>
		/// Initialize specified public key and item skus.
		/// </summary>
		/// <param name="key">Public key.</param>
		/// <param name="skus">Item sku array.</param>
		public void Initialize(string key, string[] skus)
		{
			// Repeated calls depend on state: Pending drops the new skus, No raises
			// initializationFailed again and queries (which then reports queryInventoryFailed),
			// and Yes raises initializationSucceeded again without querying.
			switch(this.billingSupport)
			{
				case BillingSupport.Unknow:
					GoogleIAB.init (key);
					GoogleIAB.setAutoVerifySignatures(true);
					// Set before QueryInventory so its coroutine waits for the plugin's support
					// event instead of failing at once.
					this.billingSupport = BillingSupport.Pending;
					this.QueryInventory(skus);
					break;
				case BillingSupport.Pending:
					break;
				case BillingSupport.No:
					this.billingNotSupportedEvent("billing not supported");
					this.QueryInventory(skus);
					break;
				case BillingSupport.Yes:
					// No inventory query here, so a caller that needs fresh inventory calls
					// QueryInventory itself.
					this.billingSupportedEvent();
					break;
			}
		}

		/// <summary>
		/// Consume specified item sku.
		/// </summary>
		/// <param name="sku">Item sku.</param>
		public void Consume(string sku)
		{
			// The consume happens later inside the coroutine, so outcomes come only through
			// consumePurchaseSucceeded or consumePurchaseFailed.
			Coroutine.Create(this.ConsumeInternal(sku));
		}

		/// <summary>
		/// Purchase specified item sku.
		/// </summary>
		/// <param name="sku">Item sku.</param>
		public void Purchase(string sku)
		{
			Coroutine.Create(this.PurchaseInternal(sku));
		}

		/// <summary>
		/// Query inventory by specifed item skus.
		/// </summary>
		/// <param name="skus">Item sku array.</param>
		public void QueryInventory(string[] skus)
		{
			Coroutine.Create(this.QueryInventoryInternal (skus));
		}

		#endregion

		#region Private methods

		private IEnumerator ConsumeInternal(string sku)
		{
			// Yields one frame per pass while Pending; Unknow is not waited on, so a call made
			// before Initialize falls through to the failure event.
			while (this.billingSupport == BillingSupport.Pending) 
			{
				yield return null;
			}

			if(this.billingSupport == BillingSupport.Yes)
			{
				// Raised before the plugin call, so listeners see the sku even if the consume
				// later fails.
				if(GoogleInAppBillingManager.onConsume != null)
					GoogleInAppBillingManager.onConsume(sku);

				GoogleIAB.consumeProduct (sku);
			}
			else if(GoogleInAppBillingManager.consumePurchaseFailed != null)
			{
				GoogleInAppBillingManager.consumePurchaseFailed("Purchase failed: billing not supported");
			}
		}
		
		private IEnumerator PurchaseInternal(string sku)
		{
			while (this.billingSupport == BillingSupport.Pending) 
			{
				yield return null;
			}
			
			// Any state but Yes, including Unknow, reports purchaseFailed without touching the
			// plugin.
			if(this.billingSupport == BillingSupport.Yes)
			{
				if(GoogleInAppBillingManager.onPurchase != null)
					GoogleInAppBillingManager.onPurchase(sku);

				GoogleIAB.purchaseProduct (sku);
			}
			else if(GoogleInAppBillingManager.purchaseFailed != null)
			{
				GoogleInAppBillingManager.purchaseFailed("Purchase failed: billing not supported");
			}
		}
	
		private IEnumerator QueryInventoryInternal(string[] skus)
		{
			// Unlike purchase and consume, this also waits on Unknow, so a query made before
			// Initialize waits until support is known.
			while (this.billingSupport ==  BillingSupport.Unknow || this.billingSupport == BillingSupport.Pending) 
			{
				yield return null;
			}
			
			if(this.billingSupport == BillingSupport.Yes)
			{
				GoogleIAB.setAutoVerifySignatures(true);
				GoogleIAB.queryInventory(skus);
			}
			else if(GoogleInAppBillingManager.queryInventoryFailed != null)
			{
				// Subscribers get this message through the same event as failures reported by the
				// plugin.
				GoogleInAppBillingManager.queryInventoryFailed("QueryInventory failed: billing not supported.");
			}
		}

		#endregion

		#region Event forwarders

        private void billingSupportedEvent()
        {
			// Waiting coroutines notice this on their next frame and go on to call the plugin.
			this.billingSupport = BillingSupport.Yes;

			Debug.Log("billingSupportedEvent");
			if(GoogleInAppBillingManager.initializationSucceeded != null)
				GoogleInAppBillingManager.initializationSucceeded();
        }

        private void billingNotSupportedEvent(string error)
        {
			// Waiting coroutines notice this on their next frame and raise their failure events.
			this.billingSupport = BillingSupport.No;
			
			Debug.Log("billingNotSupportedEvent: " + error);
			if(GoogleInAppBillingManager.initializationFailed != null)
				GoogleInAppBillingManager.initializationFailed(error);
        }

        private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            // Logs the counts, then passes both lists on unchanged.
            Debug.Log("queryInventorySucceededEvent, skuscount: " + skus.Count + ", purchases: " + purchases.Count);
            Utils.logObject(purchases);
            Utils.logObject(skus);

			if(GoogleInAppBillingManager.queryInventorySucceeded != null)
				GoogleInAppBillingManager.queryInventorySucceeded(purchases, skus);
        }

        private void queryInventoryFailedEvent(string error)
        {
            Debug.Log("queryInventoryFailedEvent: " + error);

			if(GoogleInAppBillingManager.queryInventoryFailed != null)
				GoogleInAppBillingManager.queryInventoryFailed(error);
        }

        /// <summary>
        /// Only logs; no public event is raised at this stage.
        /// </summary>
        private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {
            Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        }


        private void purchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);

			if(GoogleInAppBillingManager.purchaseSucceeded != null)
				GoogleInAppBillingManager.purchaseSucceeded(purchase);
        }

        /// <summary>
        /// The response code reaches the log only; subscribers get just the error text.
        /// </summary>
        private void purchaseFailedEvent(string error, int response)
        {
            Debug.Log("purchaseFailedEvent: (response " + response + ") " + error);

			if(GoogleInAppBillingManager.purchaseFailed != null)
				GoogleInAppBillingManager.purchaseFailed(error);
        }

        private void consumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
			
			if(GoogleInAppBillingManager.consumePurchaseSucceeded != null)
				GoogleInAppBillingManager.consumePurchaseSucceeded(purchase);
        }

        private void consumePurchaseFailedEvent(string error)
        {
            Debug.Log("consumePurchaseFailedEvent: " + error);

			if(GoogleInAppBillingManager.consumePurchaseFailed != null)
				GoogleInAppBillingManager.consumePurchaseFailed(error);
        }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="elbeRo.IAP.GoogleInAppBillingManager"/> class.
		/// </summary>
		public GoogleInAppBillingManager()
		{
			// Each constructed instance adds its own handlers, and none of them is removed here.
			GoogleIABManager.billingSupportedEvent += this.billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += this.billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += this.queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent	+= this.queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += this.purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += this.purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += this.purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += this.consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += this.consumePurchaseFailedEvent;
		}

		#endregion
	}
}
