/*
 * Drives buy and restore flows through PurchaseManager with EasyStoreKit and GoogleBilling, and
 * checks the unlock prefs and the alert header each flow leaves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : PlayerTest
{
	/// <summary>
	/// Returns the open alert's header text, or null when no ModalAlert is found.
	/// </summary>
	static string Alert() { return Find<ModalAlert>() ? Find<ModalAlert>().header.text : null; }

	[Fact]
	public void AnUnpaidBuyLeavesTheContentLocked()
	{
		Launch();
		// The second launch goes past the first-run tutorial, and after the wait the new-content
		// menu is showing.
		Launch();
		Wait(11);
		Assert.Equal("Menu New Content", Scene);
		Tap("Buy Everything");
		Assert.Contains("[billing] purchase iapEverything: not completed, unpaid", log);
		Assert.Equal(0, PlayerPrefs.GetInt("iapEverything"));
		Assert.Null(Alert());
	}

	[Fact]
	public void AProductTheTestMarksBoughtUnlocksAndAlerts()
	{
		Launch();
		// Marking the product bought before the buy call lets the purchase complete.
		GoogleBilling.MarkBought("starry_mountain");
		Find<PurchaseManager>().ManageBuyBackgroundWithID("starry_mountain");
		Assert.Equal(1, PlayerPrefs.GetInt("iapstarry_mountain"));
		Assert.Equal("Purchase Successful", Alert());
		Assert.Equal(0, PlayerPrefs.GetInt("iapEverything"));
	}

	[Fact]
	public void ARestoreEndsInRestoreSuccessfulAndUnlocksOnlyWhatWasBought()
	{
		Launch();
		Find<PurchaseManager>().ManageRestorePurchases();
		// With nothing bought, a restore still reports success and unlocks nothing.
		Assert.Equal("Restore Successful", Alert());
		Assert.Equal(0, PlayerPrefs.GetInt("iapEverything"));
		Assert.Equal(0, PlayerPrefs.GetInt("music_eight_2_eight"));

		EasyStoreKit.MarkBought("music_eight_2_eight");
		EasyStoreKit.MarkBought("blossoms");
		Find<PurchaseManager>().ManageRestorePurchases();
		Assert.Equal(1, PlayerPrefs.GetInt("music_eight_2_eight"));
		// Restored backgrounds use an iap-prefixed pref, while the music product's pref is its
		// bare ID.
		Assert.Equal(1, PlayerPrefs.GetInt("iapblossoms"));
		Assert.Equal(0, PlayerPrefs.GetInt("iapEverything"));
	}

	[Fact]
	public void TheStoreTestScreenListsTheAssignedProductsAndShowsTheFailedPurchase()
	{
		Launch();
		Load("Menu Store Test");
		// Unity screen positions count up from the bottom, so Screen.height minus an offset lies
		// that far below the top.
		Device.Tap(480, Screen.height - 50);
		Wait(0.1f);
		Assert.Contains(GUI.shown, g => g.Value == "[iapEverything]");
		Assert.Contains(GUI.shown, g => g.Value == "[music_eight_2_eight]");
		Device.Tap(320, Screen.height - 360);
		Wait(0.1f);
		Assert.Contains(GUI.shown, g => g.Value == "Transaction failed for : iapEverything :Payment not completed");
		Assert.Equal(0, PlayerPrefs.GetInt("iapEverything"));

		Device.Tap(100, Screen.height - 120);
		Assert.Contains("Player Connected Event received", log);
	}

	[Fact]
	public void AStoreTileTogglesItsFlag()
	{
		Launch();
		Load("Menu Store");
		Tap("StoreTiles");
		Assert.Equal(1, PlayerPrefs.GetInt("iapstarry_mountain"));
		Assert.True(Host.Find("Purchased starry_mountain"));
		// A second tap clears the flag again.
		Tap("StoreTiles");
		Assert.Equal(0, PlayerPrefs.GetInt("iapstarry_mountain"));
	}
}
