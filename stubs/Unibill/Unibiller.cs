// Stand-in for the Unibill billing package: Initialise reads the consumable packs shipped with the game
// (Resources/UnibillInventory.txt, "id | description key | price in USD" a line) and reports ready.
// There is no store behind it: every purchase ends in onPurchaseFailed, unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public enum UnibillState { SUCCESS }

public enum UnibillError { SKU_IS_UNAVAILABLE, DELETE_FAIL_ITEM_UNAVAILABLE, PURCHASE_FAILED_ITEM_ALREADY_OWNED }

public class PurchasableItem
{
	internal string id, descriptionKey;
	internal decimal price;
	public string name { get { return id; } }
	public string description { get { return descriptionKey; } }
	/// <summary>
	/// Currency and price text are fixed here, USD with a dollar sign, and built from the inventory
	/// file's price; in Unibill they come from the store's product details.
	/// </summary>
	public string isoCurrencySymbol { get { return "USD"; } }
	public decimal priceInLocalCurrency { get { return price; } }
	public string localizedPriceString { get { return "$" + price.ToString("0.00", CultureInfo.InvariantCulture); } }
}

public static class Unibiller
{
	static PurchasableItem[] items = new PurchasableItem[0];
	static readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;

	public static bool Initialised { get; private set; }
	/// <summary>
	/// Always empty in this stub; Unibill lists here the problems it found at initialisation.
	/// </summary>
	public static UnibillError[] Errors { get { return new UnibillError[0]; } }
	public static PurchasableItem[] AllConsumablePurchasableItems { get { return items; } }

	public static void Initialise(List<PurchasableItem> extraItems)
	{
		TextAsset inventory = Resources.Load("UnibillInventory") as TextAsset;
		items = inventory.text.Split('\n').Where(l => !l.StartsWith("#")).Select(l => l.Split('|')).Where(p => p.Length == 3)
			.Select(p => new PurchasableItem { id = p[0].Trim(), descriptionKey = p[1].Trim(), price = decimal.Parse(p[2].Trim(), CultureInfo.InvariantCulture) })
			.Concat(extraItems ?? new List<PurchasableItem>()).ToArray();
		Initialised = true;
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("Purchase of " + item.name + " not paid");
		if (onPurchaseFailed != null) onPurchaseFailed(new Unibill.PurchaseFailedEvent(item, "not paid"));
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		decimal balance;
		return balances.TryGetValue(currencyId, out balance) ? balance : 0;
	}

	public static void DebitBalance(string currencyId, decimal amount) { balances[currencyId] = GetCurrencyBalance(currencyId) - amount; }
}

namespace Unibill
{
	public class PurchaseFailedEvent
	{
		internal readonly PurchasableItem item;
		internal readonly string reason;
		internal PurchaseFailedEvent(PurchasableItem item, string reason) { this.item = item; this.reason = reason; }
	}
}
