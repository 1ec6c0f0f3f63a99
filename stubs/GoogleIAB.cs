// Stand-in for the Google Play billing plug-in, a billing service that is not rebuilt: each call is
// logged, and it answers unpaid. Billing is supported, the inventory holds no purchases and every
// purchase fails. Only a test's own call to GoogleIABManager's Report methods reports a purchase, a
// refund or owned items; nothing in src/ or example/ calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;

	public override string ToString() { return productId + " " + purchaseState; }
}

public class GoogleSkuInfo
{
}

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init: " + publicKey);
		GoogleIABManager.BillingSupported();
	}

	public static void enableLogging(bool shouldEnable) { Debug.Log("GoogleIAB.enableLogging: " + shouldEnable); }

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
		GoogleIABManager.ReportInventory(new List<GooglePurchase>());
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct: " + sku);
		GoogleIABManager.PurchaseFailed(sku + " not bought: the billing stand-in takes no payment");
	}

	public static void consumeProduct(string sku) { Debug.Log("GoogleIAB.consumeProduct: " + sku); }
	public static void consumeProducts(string[] skus) { Debug.Log("GoogleIAB.consumeProducts: " + string.Join(", ", skus)); }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }

	// The store's answer to a purchase: completed, refunded or cancelled, as the purchase's state says.
	public static void ReportPurchase(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	public static void ReportInventory(List<GooglePurchase> purchases) { queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>()); }
}
