// Stand-in for Google Play in-app billing: a store where nothing is paid. A purchase is not
// completed unless a test's own call marked the product bought (MarkBought, visible to the tests
// alone).
using System.Collections.Generic;
using UnityEngine;

public static class GoogleBilling
{
	static readonly HashSet<string> bought = new HashSet<string>();

	internal static void MarkBought(string sku) { bought.Add(sku); }
	internal static void Reset() { bought.Clear(); }

	/// <summary>Asks the store to buy a product; true when the purchase completed.</summary>
	public static bool Purchase(string sku)
	{
		bool paid = bought.Contains(sku);
		Debug.Log("[billing] purchase " + sku + (paid ? ": completed" : ": not completed, unpaid"));
		return paid;
	}
}
