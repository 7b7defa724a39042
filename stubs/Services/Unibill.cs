// Stand-in for Unibill, the billing plug-in: Initialise reads the inventory in
// src/Resources/unibillInventory.json; every purchase answers unpaid (onPurchaseFailed). Only a
// test's own call may complete one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Unibill;
using UnityEngine;

namespace Unibill
{
    public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
}

public class PurchasableItem
{
    public string Id, name, localizedPriceString;
}

public class PurchaseEvent
{
    public PurchasableItem PurchasedItem;
    public string Receipt;
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled, onPurchaseFailed, onPurchaseDeferred;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static PurchasableItem[] AllPurchasableItems;
    public static bool Initialised;
    static Dictionary<string, int> purchases = new Dictionary<string, int>();

    /// <summary>
    /// The argument is ignored and no store is contacted: the items come from the inventory file,
    /// and SUCCESS is reported at once.
    /// </summary>
    public static void Initialise(object runtimeProducts)
    {
        if (Initialised) return;
        var inventory = JsonDocument.Parse(Resources.Load<TextAsset>("unibillInventory.json").text);
        AllPurchasableItems = inventory.RootElement.GetProperty("items").EnumerateArray().Select(i => new PurchasableItem
        {
            Id = i.GetProperty("id").GetString(),
            name = i.GetProperty("name").GetString(),
            localizedPriceString = i.GetProperty("localizedPrice").GetString()
        }).ToArray();
        Initialised = true;
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    /// <summary>
    /// Never opens a store: each purchase is logged and reported failed, and only CompletePurchase
    /// counts one.
    /// </summary>
    public static void initiatePurchase(PurchasableItem item, string developerPayload)
    {
        Debug.Log("billing: " + item.Id + " for " + item.localizedPriceString + " not paid");
        if (onPurchaseFailed != null) onPurchaseFailed(item);
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        return purchases.TryGetValue(item.Id, out count) ? count : 0;
    }

    /// <summary>For tests only: the store reports a paid purchase.</summary>
    internal static void CompletePurchase(PurchasableItem item)
    {
        purchases[item.Id] = GetPurchaseCount(item) + 1;
        onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = item, Receipt = "test receipt" });
    }
}
