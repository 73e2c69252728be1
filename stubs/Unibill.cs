// Stand-in for Unibill, the billing plug-in. No store is reachable here: it prices a small
// inventory and refuses every purchase as unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id, localizedPriceString;
}

public static class Unibiller
{
	static readonly Dictionary<string, string> prices = new Dictionary<string, string>
	{
		["com.belralio.clicker.time1"] = "$0.99",
		["com.belralio.clicker.time2"] = "$1.99",
		["com.belralio.clicker.donation"] = "$4.99"
	};

	public static bool Initialised { get; private set; }
	public static event Action<UnibillState> onBillerReady;

	public static void Initialise()
	{
		Initialised = true;
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id) =>
		prices.TryGetValue(id, out string price) ? new PurchasableItem { Id = id, localizedPriceString = price } : null;

	public static void initiatePurchase(string id, string developerPayload) => Debug.Log("Purchase of " + id + " refused: unpaid");
}
