// Stands in for Prime31's Google in-app billing plugin (not in the tree): GoogleIABManager, the component that receives
// the plugin's messages and raises them as static events. It makes itself on first use; each frame's Update raises the
// next message, and messages still queued when it is destroyed are lost.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleIABManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static GoogleIABManager instance;
		static readonly Queue<Action> messages = new Queue<Action>();

		internal static void Post(Action message)
		{
			if (!instance)
			{
				var go = new GameObject("prime[31]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GoogleIABManager>();
			}
			messages.Enqueue(message);
		}

		void Update()
		{
			if (messages.Count > 0)
				messages.Dequeue()();
		}

		void OnDestroy()
		{
			messages.Clear();
		}

		internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
		internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}
}
