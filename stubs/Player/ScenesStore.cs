// The store screens: "Menu Store Test" (JSSceneManager's OnGUI store buttons and JSUseExample's
// Connect button with the Play-services connection on its object), and "Menu Store" (StoreManager
// and its tiles, which toggle purchase flags for free: no menu leads there, only tests load it).
using System;
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] productIDs = { "iapEverything", "starry_mountain", "music_eight_2_eight" };

	static void RegisterStore()
	{
		Host.RegisterScene("Menu Store Test", BuildStoreTest);
		Host.RegisterScene("Menu Store", BuildStore);
	}

	static void BuildStoreTest()
	{
		Camera0();
		Obj<JSSceneManager>("StoreTest").productIdentifiers = productIDs;
		GameObject connect = Obj("PlayServices");
		Add<JSUseExample>(connect);
		Add<GooglePlayConnection>(connect);
		Button("Back", null, 0, -500, level: "Menu Main");
	}

	static void BuildStore()
	{
		Camera0();
		StoreManager manager = Obj<StoreManager>("StoreManager");
		GameObject row = Obj("StoreTiles", null, -300, 0);
		ThumbChooser chooser = Add<ThumbChooser>(row);
		chooser.selectionFunctionTarget = manager.gameObject;
		chooser.selectionFunctionName = "StoreTileChosen";
		chooser.thumbs = new GameObject[productIDs.Length];
		for (int i = 0; i < productIDs.Length; i++)
		{
			GameObject thumb = Sprite(Obj("Store " + productIDs[i], row), 180, 180).gameObject;
			StoreTile tile = Add<StoreTile>(thumb);
			tile.prefString = productIDs[i] == "iapEverything" || productIDs[i].StartsWith("music") ? productIDs[i] : "iap" + productIDs[i];
			tile.purchasedGraphic = Text("Purchased " + productIDs[i], thumb, 0, -60, "Purchased").gameObject;
			chooser.thumbs[i] = thumb;
		}
	}
}
