// Stand-in for the EasyStoreKit plugin (Apple's App Store billing). It answers as a store where
// nothing is paid: a purchase fails, a restore completes with only what a test's own call marked
// bought (MarkBought, visible to the tests alone). Events are raised as the store answers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public delegate void ProductsLoadedEventHandler(StoreKitProduct[] products);
public delegate void TransactionPurchasedEventHandler(string productIdentifier);
public delegate void TransactionFailedEventHandler(string productIdentifier, string errorMessage);
public delegate void TransactionRestoredEventHandler(string productIdentifier);
public delegate void TransactionCancelledEventHandler(string productIdentifier);
public delegate void RestoreCompletedEventHandler();
public delegate void RestoreFailedEventHandler(string errorMessage);

public class StoreKitProduct
{
	public string identifier;
	public override string ToString() { return identifier; }
}

public static class EasyStoreKit
{
	public static ProductsLoadedEventHandler productsLoadedEvent;
	public static TransactionPurchasedEventHandler transactionPurchasedEvent;
	public static TransactionFailedEventHandler transactionFailedEvent;
	public static TransactionRestoredEventHandler transactionRestoredEvent;
	public static TransactionCancelledEventHandler transactionCancelledEvent;
	public static RestoreCompletedEventHandler restoreCompletedEvent;
	public static RestoreFailedEventHandler restoreFailedEvent;

	static string[] assigned = new string[0];
	static readonly HashSet<string> bought = new HashSet<string>();

	internal static void MarkBought(string identifier) { bought.Add(identifier); }
	internal static void Reset()
	{
		bought.Clear(); assigned = new string[0];
		productsLoadedEvent = null; transactionPurchasedEvent = null; transactionFailedEvent = null;
		transactionRestoredEvent = null; transactionCancelledEvent = null; restoreCompletedEvent = null; restoreFailedEvent = null;
	}

	public static void AssignIdentifiers(string[] identifiers) { assigned = identifiers ?? new string[0]; }
	/// <summary>
	/// This stub always reports true. StoreKit's own check reports false where the device restricts
	/// in-app purchases.
	/// </summary>
	public static bool CanMakePayments() { return true; }

	public static void LoadProducts()
	{
		if (productsLoadedEvent != null)
			productsLoadedEvent(assigned.Select(id => new StoreKitProduct { identifier = id }).ToArray());
	}

	public static bool BuyProductWithIdentifier(string identifier, int quantity)
	{
		if (!assigned.Contains(identifier)) return false;
		Debug.Log("[store] buy " + identifier + ": not paid");
		// The purchased or failed event fires inside this call, before it returns. With StoreKit,
		// a purchase is answered later, once the App Store finishes the transaction.
		if (bought.Contains(identifier)) { if (transactionPurchasedEvent != null) transactionPurchasedEvent(identifier); }
		else if (transactionFailedEvent != null) transactionFailedEvent(identifier, "Payment not completed");
		return true;
	}

	public static void RestoreProducts()
	{
		foreach (string id in bought.ToArray()) if (transactionRestoredEvent != null) transactionRestoredEvent(id);
		if (restoreCompletedEvent != null) restoreCompletedEvent();
	}
}
