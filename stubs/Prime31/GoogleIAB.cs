// Stand-in for the Prime31 Google Play billing plug-in. Billing is supported, the inventory is
// empty, and a purchase is answered UNPAID (purchaseFailedEvent) unless a test has called
// payNextPurchase(). Results arrive at the start of the next frame, as the plug-in calls back.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		// Google Play billing response code for a purchase the user did not complete (canceled).
		const int RESPONSE_USER_CANCELED = 1;

		// Products bought and not yet consumed.
		static Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

		// Set only by payNextPurchase(): the next purchaseProduct is paid.
		static bool nextPurchasePaid;

		public static void init(string publicKey)
		{
			Host.Print("billing init");
			Host.NextFrame(GoogleIABManager.RaiseBillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			Host.Print("billing query " + string.Join(" ", skus ?? new string[0]));
			Host.NextFrame(() => GoogleIABManager.RaiseQueryInventorySucceeded(
				new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
		}

		public static void purchaseProduct(string sku)
		{
			Host.Print("billing purchase " + sku);
			if (nextPurchasePaid)
			{
				nextPurchasePaid = false;
				Host.NextFrame(() =>
				{
					var purchase = new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased);
					owned[sku] = purchase;
					GoogleIABManager.RaisePurchaseSucceeded(purchase);
				});
			}
			else
			{
				Host.NextFrame(() => GoogleIABManager.RaisePurchaseFailed(
					"purchase of " + sku + " was not paid", RESPONSE_USER_CANCELED));
			}
		}

		public static void consumeProduct(string sku)
		{
			Host.Print("billing consume " + sku);
			Host.NextFrame(() =>
			{
				GooglePurchase purchase;
				if (sku != null && owned.TryGetValue(sku, out purchase))
				{
					owned.Remove(sku);
					GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
				}
				else GoogleIABManager.RaiseConsumePurchaseFailed(sku + " is not owned");
			});
		}

		// Host-side, TEST-ONLY (not part of the plug-in, and nothing in the game or the example
		// calls it): the next purchaseProduct is paid and answers purchaseSucceededEvent with a
		// GooglePurchase of that product in state Purchased. Nothing else makes a purchase succeed.
		public static void payNextPurchase()
		{
			nextPurchasePaid = true;
		}
	}
}
