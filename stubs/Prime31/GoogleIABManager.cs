// Stand-in for the Prime31 Google Play billing plug-in's event manager: the billing results the
// game subscribes to.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		// The product's purchases and SKU details.
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		// An error message and the billing response code.
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		// An error message.
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void RaiseBillingSupported()
		{
			var handler = billingSupportedEvent;
			if (handler != null) handler();
		}

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			var handler = queryInventorySucceededEvent;
			if (handler != null) handler(purchases, skus);
		}

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			var handler = purchaseSucceededEvent;
			if (handler != null) handler(purchase);
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			var handler = purchaseFailedEvent;
			if (handler != null) handler(error, response);
		}

		internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
		{
			var handler = consumePurchaseSucceededEvent;
			if (handler != null) handler(purchase);
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			var handler = consumePurchaseFailedEvent;
			if (handler != null) handler(error);
		}
	}
}
