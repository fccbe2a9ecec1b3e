// Stands in for Prime31's Google in-app billing plugin (not in the tree): GoogleIAB, the calls to the Play Store. No store
// is here and nothing is paid: billing answers supported, every purchase is refused as unpaid, and only a test's own
// call (AcceptPayment) lets the next purchase of a product go through. Answers arrive on the next frames through
// GoogleIABManager's events, as the plugin's messages would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		/// <summary>A test's own call: the player pays for sku, so its next purchase succeeds.</summary>
		public static void AcceptPayment(string sku)
		{
			paid.Add(sku);
		}

		public static void init(string publicKey)
		{
			GoogleIABManager.Post(GoogleIABManager.RaiseBillingSupported);
		}

		public static void setAutoVerifySignatures(bool shouldVerify) { }

		/// <summary>The store knows no prices here: each product asked for is listed by its sku alone.</summary>
		public static void queryInventory(string[] skus)
		{
			var purchases = owned.Where(p => skus.Contains(p.productId)).ToList();
			var infos = skus.Select(sku => new GoogleSkuInfo(sku)).ToList();
			GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
		}

		public static void purchaseProduct(string sku)
		{
			if (!paid.Remove(sku))
			{
				Debug.Log("Google billing stand-in: " + sku + " is not paid");
				GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("Purchase refused: " + sku + " was not paid", 6));
				return;
			}
			var purchase = new GooglePurchase(sku, "GPA.stand-in." + (owned.Count + 1));
			owned.Add(purchase);
			GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
		}

		public static void consumeProduct(string sku)
		{
			var purchase = owned.FirstOrDefault(p => p.productId == sku);
			if (purchase == null)
			{
				GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("Consume failed: " + sku + " is not owned"));
				return;
			}
			owned.Remove(purchase);
			GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
		}
	}
}
