/*
 * Passes score, achievement and purchase requests to GooglePlayGames and GoogleBilling. Each
 * report method sends its count to one fixed leaderboard name. PurchaseManager is looked up in the
 * scene only after GoogleBilling.Purchase returns true.
 */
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
		// The message also reaches this component's own ShowLeaderboards, so it has a receiver
		// whenever this component is enabled.
		this.gameObject.SendMessage("ShowLeaderboards");
	}
	
	public virtual void ReportHighScore (int score)
	{
		GooglePlayGames.SubmitScore("High Score", score);
	}
	
	public virtual void ReportHighScoreM (int count)
	{
		GooglePlayGames.SubmitScore("Massives", count);
	}
	
	public virtual void ReportHighScoreSM (int count)
	{
		GooglePlayGames.SubmitScore("Supermassives", count);
	}
	
	public virtual void ReportHighScoreAC (int count)
	{
		GooglePlayGames.SubmitScore("All Clears", count);
	}
	
	public virtual void ReportHighScore4x (int count)
	{
		GooglePlayGames.SubmitScore("4x Combos", count);
	}
	
	public virtual void ReportHighScore5x (int count)
	{
		GooglePlayGames.SubmitScore("5x Combos", count);
	}
	
	public virtual void ReportRankAchieved (int rank)
	{
		// The achievement id is built from the rank, so rank 3 unlocks "rank_3".
		GooglePlayGames.UnlockAchievement("rank_" + rank);
	}
	
	public virtual void ShowLeaderboards ()
	{
		GooglePlayGames.ShowLeaderboards();
	}

	public virtual void BuyAndroidEverything ()
	{
		// The same product id string is passed both to the store and to PurchaseManager.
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
