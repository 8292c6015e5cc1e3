// Stand-in for Prime31's GoogleIAB (Google Play billing plug-in), a billing service: it answers
// a moment later through GoogleIABManager's events. Billing is supported; the inventory holds no
// purchases; every purchase fails, unpaid. Only a test's own call to RecordPurchase puts a
// purchase in the inventory.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		// How long the service takes to answer.
		const float answerDelay = 0.5f;

		static readonly List<string> purchased = new List<string>();

		static GoogleIAB() { Engine.resetting += () => purchased.Clear(); }

		/// <summary>
		/// For tests only: the store now holds a purchase of this product.
		/// </summary>
		public static void RecordPurchase(string sku) { purchased.Add(sku); }

		public static void init(string publicKey)
		{
			Engine.Schedule(answerDelay, GoogleIABManager.RaiseBillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				infos.Add(new GoogleSkuInfo { productId = sku });
				if (purchased.Contains(sku))
					purchases.Add(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			}
			Engine.Schedule(answerDelay, () => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
		}

		public static void purchaseProduct(string sku)
		{
			Engine.Schedule(answerDelay, () => GoogleIABManager.RaisePurchaseFailed("Payment declined: " + sku + " was not paid for", 6));
		}
	}
}
