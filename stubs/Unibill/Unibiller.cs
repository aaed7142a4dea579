// Stand-in for the Unibill store library (not rebuilt): Unibiller with the events and calls the game's
// scripts use. It reaches no store and answers unpaid:
// - Initialise reads the catalogue from a JSON file (see InventoryPath and PurchasableItem.cs for the
//   format), then raises onBillerReady(SUCCESS); a missing or unreadable file gives CRITICAL_ERROR with
//   the reason in Errors and leaves the store uninitialised.
// - initiatePurchase ends in onPurchaseFailed, unless the host has called HostMarkPaid for that product:
//   then that one purchase completes with onPurchaseCompleteEvent and counts in GetPurchaseCount.
// - restoreTransactions restores nothing new: it raises onTransactionsRestored(true), and purchase
//   counts stay what the record holds.
// The record of completed purchases (a line "productId<tab>count" each) is kept in UnibillPurchases.txt
// under Application.persistentDataPath: Initialise reads it back, each completed purchase writes it,
// clearTransactions empties it. InventoryPath, HostMarkPaid and Reset are host-only (not Unibill's own
// surface): the example and the tests use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Unibiller
{
    /// <summary>The catalogue's file name, looked up next to the running program unless InventoryPath says otherwise.</summary>
    public const string DefaultInventoryFileName = "unibillInventory.json";

    /// <summary>Environment variable that, when set, gives the catalogue's path.</summary>
    public const string InventoryPathVariable = "UNIBILL_INVENTORY";

    static string inventoryPath;
    static PurchasableItem[] items = new PurchasableItem[0];
    static UnibillError[] errors = new UnibillError[0];
    static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
    static readonly HashSet<string> paidMarks = new HashSet<string>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;

    public static bool Initialised { get; private set; }

    static string RecordPath { get { return Path.Combine(Application.persistentDataPath, "UnibillPurchases.txt"); } }

    /// <summary>Errors of the last Initialise (empty after a clean one).</summary>
    public static UnibillError[] Errors { get { return errors; } }

    /// <summary>The catalogue's products (empty until Initialise has read it).</summary>
    public static PurchasableItem[] AllPurchasableItems { get { return items; } }

    /// <summary>
    /// Host-only: where Initialise reads the catalogue. Defaults to the path in the UNIBILL_INVENTORY
    /// environment variable, else unibillInventory.json next to the running program; null restores that.
    /// </summary>
    public static string InventoryPath
    {
        get
        {
            if (!string.IsNullOrEmpty(inventoryPath)) return inventoryPath;
            string fromEnvironment = Environment.GetEnvironmentVariable(InventoryPathVariable);
            if (!string.IsNullOrEmpty(fromEnvironment)) return fromEnvironment;
            return Path.Combine(AppContext.BaseDirectory, DefaultInventoryFileName);
        }
        set { inventoryPath = value; }
    }

    public static void Initialise()
    {
        string path = InventoryPath;
        UnibillState state;
        purchaseCounts.Clear();
        string recordPath = RecordPath;
        if (File.Exists(recordPath))
            foreach (string[] record in File.ReadAllLines(recordPath).Select(line => line.Split('\t')))
                purchaseCounts[record[0]] = int.Parse(record[1]);
        try
        {
            items = PurchasableItem.ReadCatalogue(File.ReadAllText(path));
            errors = new UnibillError[0];
            Initialised = true;
            state = UnibillState.SUCCESS;
            Debug.Log("Unibill: initialised with " + items.Length + " products from " + path);
        }
        catch (Exception e)
        {
            bool missing = e is FileNotFoundException || e is DirectoryNotFoundException;
            items = new PurchasableItem[0];
            errors = new[] { missing ? UnibillError.INVENTORY_NOT_FOUND : UnibillError.INVENTORY_INVALID };
            Initialised = false;
            state = UnibillState.CRITICAL_ERROR;
            Debug.Log("Unibill: cannot read the catalogue " + path + ": " + e.Message);
        }
        if (onBillerReady != null) onBillerReady(state);
    }

    public static void initiatePurchase(string productId, string developerPayload)
    {
        PurchasableItem item = Find(productId);
        if (item != null && paidMarks.Remove(productId))
        {
            int count;
            purchaseCounts.TryGetValue(productId, out count);
            purchaseCounts[productId] = item.consumable ? count + 1 : 1;
            WriteRecord();
            Debug.Log("Unibill: purchase of " + productId + " completed (marked paid by the host)");
            if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new Unibill.PurchaseEvent(item));
            return;
        }
        string reason = item == null ? "unknown product" : "no payment in the stand-in";
        Debug.Log("Unibill: purchase of " + productId + " failed: " + reason);
        if (onPurchaseFailed != null) onPurchaseFailed(new Unibill.PurchaseFailedEvent(item, productId, reason));
    }

    public static int GetPurchaseCount(PurchasableItem item) { return item == null ? 0 : GetPurchaseCount(item.Id); }

    public static int GetPurchaseCount(string productId)
    {
        int count;
        return productId != null && purchaseCounts.TryGetValue(productId, out count) ? count : 0;
    }

    public static void restoreTransactions()
    {
        Debug.Log("Unibill: restore transactions: nothing new to restore");
        if (onTransactionsRestored != null) onTransactionsRestored(true);
    }

    public static void clearTransactions()
    {
        purchaseCounts.Clear();
        WriteRecord();
        Debug.Log("Unibill: local transactions cleared");
    }

    /// <summary>Host-only: the next initiatePurchase of this product succeeds (once) and counts.</summary>
    public static void HostMarkPaid(string productId)
    {
        paidMarks.Add(productId);
    }

    /// <summary>Host-only: back to a fresh, uninitialised store, as a new process finds it: no products, marks, errors or subscribers, no purchases until Initialise reads the record back. InventoryPath is kept.</summary>
    public static void Reset()
    {
        items = new PurchasableItem[0];
        errors = new UnibillError[0];
        purchaseCounts.Clear();
        paidMarks.Clear();
        Initialised = false;
        onBillerReady = null;
        onPurchaseCompleteEvent = null;
        onPurchaseFailed = null;
        onTransactionsRestored = null;
    }

    static void WriteRecord()
    {
        File.WriteAllLines(RecordPath, purchaseCounts.Select(p => p.Key + "\t" + p.Value));
    }

    static PurchasableItem Find(string productId)
    {
        foreach (PurchasableItem item in items)
            if (item.Id == productId) return item;
        return null;
    }
}

/// <summary>The outcome of Unibiller.Initialise.</summary>
public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

/// <summary>Why Initialise failed (the stand-in's own two reasons).</summary>
public enum UnibillError { INVENTORY_NOT_FOUND, INVENTORY_INVALID }
