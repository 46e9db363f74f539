// Stand-in for Google in-app billing: billing is there, but it answers unpaid. Nothing is bought by a
// purchase call (it fails); only a test's own call to GoogleIAB.MarkBoughtForTest makes a product bought.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased
	}

	public string packageName;
	public string productId;
	public string purchaseToken;
	public GooglePurchaseState purchaseState;

	public GooglePurchase()
	{
	}

	public GooglePurchase(GooglePurchase other)
	{
		packageName = other.packageName;
		productId = other.productId;
		purchaseToken = other.purchaseToken;
		purchaseState = other.purchaseState;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public string price;
}

public static class GoogleIAB
{
	static readonly Dictionary<string, GooglePurchase> bought = new Dictionary<string, GooglePurchase>();
	static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

	/// <summary>Test use only: the price that the store answers for productId (else "0.00").</summary>
	public static void SetPriceForTest(string productId, string price)
	{
		prices[productId] = price;
	}

	/// <summary>Test use only: marks productId bought, so the store reports it in the inventory and as a
	/// purchase made by the next purchaseProduct of it.</summary>
	public static void MarkBoughtForTest(string productId)
	{
		GooglePurchase purchase = new GooglePurchase();
		purchase.packageName = "test";
		purchase.productId = productId;
		purchase.purchaseToken = "test-" + productId;
		purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
		bought[productId] = purchase;
	}

	/// <summary>Billing answers that it is supported.</summary>
	public static void init(string publicKey)
	{
		GoogleIABManager.Raise(() => GoogleIABManager.billingSupportedEvent?.Invoke());
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	/// <summary>Answers with the products asked for (at the price a test set, else 0.00) and the ones bought.</summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus ?? new string[0])
		{
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = sku;
			info.title = sku;
			info.description = string.Empty;
			info.price = prices.ContainsKey(sku) ? prices[sku] : "0.00";
			infos.Add(info);
			GooglePurchase purchase;
			if (bought.TryGetValue(sku, out purchase))
				purchases.Add(new GooglePurchase(purchase));
		}
		GoogleIABManager.Raise(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, infos));
	}

	/// <summary>Unpaid: fails unless a test marked the product bought.</summary>
	public static void purchaseProduct(string sku)
	{
		GooglePurchase purchase;
		if (bought.TryGetValue(sku, out purchase))
		{
			GooglePurchase copy = new GooglePurchase(purchase);
			GoogleIABManager.Raise(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(copy));
		}
		else
			GoogleIABManager.Raise(() => GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: " + sku + " was not bought"));
	}

	/// <summary>Consumes a bought product (by product id or purchase token); anything else fails.</summary>
	public static void consumeProduct(string sku)
	{
		foreach (GooglePurchase purchase in bought.Values)
		{
			if (purchase.productId == sku || purchase.purchaseToken == sku)
			{
				bought.Remove(purchase.productId);
				GoogleIABManager.Raise(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase));
				return;
			}
		}
		GoogleIABManager.Raise(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku));
	}
}

public class GoogleIABManager : PluginEventManager<GoogleIABManager>
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;

	internal static void Raise(Action answer)
	{
		Post(answer);
	}
}
