// Stand-in for Prime31's Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Answers come a frame later, as from the store. The store's catalogue is the short list
// below. No payment is ever taken: a purchase fails as unpaid, unless a test itself sets paymentsAccepted.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public string description;
	public string type = "inapp";
}

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string purchaseToken;
	public int purchaseState;
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	internal static Queue<Action> s_pending = new Queue<Action>();

	void Update()
	{
		while (s_pending.Count > 0) s_pending.Dequeue()();
	}

	internal static void Later(Action a)
	{
		if (GameObject.FindObjectOfType(typeof(GoogleIABManager)) == null) new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
		s_pending.Enqueue(a);
	}

	internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string e, int code) { if (purchaseFailedEvent != null) purchaseFailedEvent(e, code); }
}

public static class GoogleIAB
{
	// The products as the store lists them (its console data): id, title, price.
	static readonly Dictionary<string, string[]> s_catalogue = new Dictionary<string, string[]>
	{
		{ "coins_10", new[] { "10 Prineren Coins", "0,99 €" } },
		{ "coins_50", new[] { "50 Prineren Coins", "3,99 €" } },
		{ "coins_150", new[] { "150 Prineren Coins", "9,99 €" } },
	};
	// Only a test sets this; the store stand-in takes no payment otherwise.
	public static bool paymentsAccepted;
	static List<GooglePurchase> s_owned = new List<GooglePurchase>();
	static int s_orders;

	public static void init(string publicKey) { }

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> found = skus.Where(s_catalogue.ContainsKey)
			.Select(s => new GoogleSkuInfo { productId = s, title = s_catalogue[s][0], price = s_catalogue[s][1], description = s_catalogue[s][0] }).ToList();
		List<GooglePurchase> owned = s_owned.ToList();
		GoogleIABManager.Later(() => GoogleIABManager.InventorySucceeded(owned, found));
	}

	public static void purchaseProduct(string sku) { purchaseProduct(sku, ""); }
	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!s_catalogue.ContainsKey(sku)) { GoogleIABManager.Later(() => GoogleIABManager.PurchaseFailed("Item unavailable", 4)); return; }
		if (!paymentsAccepted) { GoogleIABManager.Later(() => GoogleIABManager.PurchaseFailed("Payment declined: unpaid", 1)); return; }
		GooglePurchase p = new GooglePurchase { productId = sku, orderId = "GPA.standin." + (++s_orders), purchaseToken = Guid.NewGuid().ToString(), purchaseState = 0 };
		s_owned.Add(p);
		GoogleIABManager.Later(() => GoogleIABManager.PurchaseSucceeded(p));
	}

	public static void consumeProduct(string sku)
	{
		s_owned.RemoveAll(x => x.productId == sku);
	}
}
