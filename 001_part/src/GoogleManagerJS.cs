using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GoogleManagerJS : MonoBehaviour
{
	public virtual void Start ()
	{
    }

	public virtual void Update ()
	{
	
	}
	
	public virtual void ManageShowLeaderboards ()
	{
		// Sends an empty method name; no receiver handles this as written.
		this.gameObject.SendMessage(string.Empty);
	}

	public virtual void BuyAndroidEverything ()
	{
		if (GoogleBilling.Purchase("iapEverything"))
			((PurchaseManager)FindObjectOfType(typeof(PurchaseManager))).ManageEverythingPurchased();
	}

	public virtual void BuyAndroidBackgroundWithID (string bgID)
	{
		if (GoogleBilling.Purchase(bgID))
			((PurchaseManager)FindObjectOfType(typeof(PurchaseManager))).ManageBackgroundPurchased(bgID);
	}

	public virtual void BuyAndroidSongWithID (string songID)
	{
		if (GoogleBilling.Purchase(songID))
			((PurchaseManager)FindObjectOfType(typeof(PurchaseManager))).ManageSongPurchased(songID);
	}
}
