using System;
using UnityEngine;

/// <summary>
/// Restores App Store purchases through EasyStoreKit and hands each restored product to the
/// PurchaseManager. Product identifiers are the game's own keys: "iapEverything", a purchaseable
/// background ID, or a song's pref name.
/// </summary>
[Serializable]
public class AppleStoreKitManager : MonoBehaviour
{
	private bool eventsConfigured;

	public virtual void RestorePurchases()
	{
		if (!eventsConfigured)
		{
			EasyStoreKit.transactionRestoredEvent += new TransactionRestoredEventHandler(this.TransactionRestored);
			EasyStoreKit.restoreCompletedEvent += new RestoreCompletedEventHandler(this.RestoreCompleted);
			EasyStoreKit.restoreFailedEvent += new RestoreFailedEventHandler(this.RestoreFailed);
			eventsConfigured = true;
		}
		EasyStoreKit.RestoreProducts();
	}

	public virtual void TransactionRestored(string productIdentifier)
	{
		PurchaseManager pm = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
		BGManager bgManager = (BGManager)FindObjectOfType(typeof(BGManager));
		if (!pm)
		{
			return;
		}
		if (productIdentifier == "iapEverything")
		{
			pm.ManageEverythingRestored();
		}
		else
		{
			if (bgManager)
			{
				foreach (object bgID in bgManager.bgPurchaseableIDs)
				{
					if ((string)bgID == productIdentifier)
					{
						pm.ManageBackgroundRestored(productIdentifier);
						return;
					}
				}
			}
			pm.ManageSongRestored(productIdentifier);
		}
	}

	public virtual void RestoreCompleted()
	{
		PurchaseManager pm = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
		if (pm)
		{
			pm.ManageRestoresFinished();
		}
	}

	public virtual void RestoreFailed(string errorMessage)
	{
		Debug.Log("AppleStoreKitManager: restore failed " + errorMessage);
	}
}
