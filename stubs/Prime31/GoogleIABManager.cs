// Stand-in for Prime31's GoogleIABManager (Google Play billing plug-in): the events through which
// the billing stand-in answers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIABManager
	{
		/// <summary>
		/// Only three of these seven events have a raiser below, so the other four never fire here,
		/// while the Prime31 plug-in raises them from the store's answers.
		/// </summary>
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		static GoogleIABManager()
		{
			Engine.resetting += () =>
			{
				billingSupportedEvent = null;
				billingNotSupportedEvent = null;
				queryInventorySucceededEvent = null;
				queryInventoryFailedEvent = null;
				purchaseCompleteAwaitingVerificationEvent = null;
				purchaseSucceededEvent = null;
				purchaseFailedEvent = null;
			};
		}

		internal static void RaiseBillingSupported()
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
		}
	}
}
