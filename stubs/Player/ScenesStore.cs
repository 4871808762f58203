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

	/// <summary>A thumb the ThumbChooser can measure: a sprite of the given size.</summary>
	public static GameObject Thumb(string name, GameObject parent, float w, float h)
	{
		SpriteRenderer r = Obj<SpriteRenderer>(name, parent);
		r.sprite = new Sprite { size = new Vector2(w, h) };
		return r.gameObject;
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
			GameObject thumb = Thumb("Store " + productIDs[i], row, 180, 180);
			StoreTile tile = Add<StoreTile>(thumb);
			tile.prefString = productIDs[i] == "iapEverything" || productIDs[i].StartsWith("music") ? productIDs[i] : "iap" + productIDs[i];
			tile.purchasedGraphic = Text("Purchased " + productIDs[i], thumb, 0, -60, "Purchased").gameObject;
			chooser.thumbs[i] = thumb;
		}
	}
}
