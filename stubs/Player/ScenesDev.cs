// The dev menu ("Menu Dev": DevMenu's actions as buttons, run by tests only: no menu leads there and
// the player cannot start there, since PurchaseEverything sets a purchase flag for free) and the
// share buttons that a results screen puts under its root.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] devActions = {
		"BGOnly", "PreviewSong", "BuySong", "ResetSong", "ResetSpeedUnlocks", "UnlockAllSpeeds", "HideInterface",
		"RestoreInterface", "ResetFeatLevel", "NextFeatLevel", "ResetPurchases", "PurchaseEverything", "ResetBGUnlocks",
		"UnlockBGs", "HypeLevel0", "HypeLevel1", "HypeLevel2", "HypeLevel3", "HypeFlare", "ShowInterstitial", "ShowNewContentPage" };

	static void RegisterDev() { Host.RegisterScene("Menu Dev", BuildDev); }

	/// <summary>Two columns of buttons under the DevMenu's object, each sending its action to it.</summary>
	static void BuildDev()
	{
		Camera0();
		GameObject menu = Obj("DevMenu");
		Add<DevMenu>(menu);
		for (int i = 0; i < devActions.Length; i++)
			Button(devActions[i], menu, i % 2 == 0 ? -150 : 150, 500 - i / 2 * 95, devActions[i], menu, "", 280, 80);
	}

	/// <summary>The ScreenCapturer and the Twitter and Facebook share buttons, under a results screen's root.</summary>
	public static void ShareButtons(GameObject parent)
	{
		GameObject capturer = Obj("ScreenCapturer", parent);
		Add<ScreenCapturer>(capturer);
		Button("Share Twitter", parent, -150, -540, "ShareTwitter", capturer);
		Button("Share Facebook", parent, 150, -540, "ShareFacebook", capturer);
	}
}
