// Stand-in for Unibill: the store's items, one per id, and a billing service that is never paid,
// so a purchase never goes through and nothing is owned unless a test says so.
using System.Collections.Generic;

public class PurchasableItem
{
	internal int purchaseCount;

	internal PurchasableItem(string id) { Id = id; name = id; description = ""; localizedPriceString = ""; }

	public string Id { get; }
	public string name { get; }
	public string description { get; }
	public string localizedPriceString { get; }
}

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (!items.TryGetValue(id, out PurchasableItem item)) items[id] = item = new PurchasableItem(id);
		return item;
	}

	public static int GetPurchaseCount(PurchasableItem item) { return item.purchaseCount; }
}

/// <summary>Test-only (not Unibill API): the one way anything becomes owned.</summary>
public static class BillingTestHost
{
	public static void SetPurchaseCount(string id, int count) { Unibiller.GetPurchasableItemById(id).purchaseCount = count; }
}
