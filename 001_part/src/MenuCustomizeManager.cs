/*
 * Runs a customize menu where the player picks a background, picks a color set for it, and changes
 * sound settings. Awake finds the scene's SoundManager, BGManager and ColorManager, builds the
 * background and color thumbnail tiles through InitializeElements, and fills the sound button
 * labels. The first Update highlights the current background's thumb. The thumb handlers write the
 * choice to BGManager and swap between three interface objects through SetInterface. After a
 * purchase, both choosers are emptied and rebuilt. colorTiles is filled by InitializeElements and
 * read by UpdateColorChooserToBG, where its indexes line up with the color chooser's thumbs.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuCustomizeManager : MonoBehaviour
{

	/// <summary>
	/// flareTimer starts at 5, so the first MessageBGHypeFlare is built after about five seconds of
	/// Update calls.
	/// </summary>
	public MenuCustomizeManager() {
		canPurchaseItems = true;
		colorTiles = new UnityScript.Lang.Array();
		defaultToggleButtonText = string.Empty;
		firstUpdate = true;
		flareTimer = 5f;
		flareTime = 15f;
	}

	public ThumbChooser backgroundChooser;

	public BackgroundTile backgroundTilePrefab;

	public ColorTileDynamic miniColorPreview;

	public ThumbChooser colorChooser;

	public ColorTileDynamic colorTilePrefab;

	public string storeScene;

	private BGManager bgManager;

	private ColorManager colorManager;

	private SoundManager soundManager;

	public TextMesh toggleChooserButton;

	public TextMesh sfxButton;

	public TextMesh playbackButton;

	public TextMesh songButton;

	public bool canPurchaseItems;

	/// <summary>
	/// Holds the GameObjects of the color tiles in the order they are passed to
	/// colorChooser.LoadThumbs, so index i here is thumb index i for
	/// colorChooser.SetHighlighted(i).
	/// </summary>
	private UnityScript.Lang.Array colorTiles;

	public GameObject mainPage;

	public GameObject colorPage;

	public GameObject mainInterface;

	public GameObject buyInterface;

	public GameObject colorInterface;

	/// <summary>
	/// Taken from the inspector label in Awake, so that ToggleColorChooser can put it back after it
	/// shows "Done Editing Colors".
	/// </summary>
	private string defaultToggleButtonText;

	private bool firstUpdate;

	/// <summary>
	/// Seconds left before the next MessageBGHypeFlare. At zero or below the countdown is idle
	/// until BackgroundThumbChosen sets it to 2 again.
	/// </summary>
	private float flareTimer;

	private float flareTime;
	public virtual void Awake()
	{
		MenuCustomizeManager menuCustomizeManager = this;
		soundManager = (SoundManager) UnityEngine.Object.FindObjectOfType(typeof(SoundManager));
		bgManager = (BGManager) UnityEngine.Object.FindObjectOfType(typeof(BGManager));
		colorManager = (ColorManager) UnityEngine.Object.FindObjectOfType(typeof(ColorManager));
		// The label must be read here, before ToggleColorChooser has had any chance to change it.
		defaultToggleButtonText = toggleChooserButton.text;
		SetInterface(mainInterface);
		int totalBackgroundCount = bgManager.GetTotalBackgroundCount();
		// InitializeElements needs bgManager and colorManager from the lookups above. Afterwards
		// the color chooser is hidden and the background chooser is visible.
		InitializeElements();
		menuCustomizeManager.UpdateButtonsToState();
		colorChooser.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds the tiles in a fixed order. First come color-only tiles for the free-floating sets.
	/// Then come background tiles for the starting list, then lock-list backgrounds for which
	/// GetBGUnlockable is false, then purchasable backgrounds that are already owned. Each of these
	/// backgrounds also adds a tile for its default color set. Last come purchasable backgrounds
	/// that still need buying; these get a buy icon and no color tile. Example: with 2 free sets
	/// and 3 starting backgrounds, colorTiles holds 5 tiles and the background list holds 3 before
	/// the lock list is read.
	/// </summary>
	public virtual void InitializeElements()
	{
		// Both choosers are switched on while their tiles are built and loaded. The end of the
		// method leaves only the background chooser on.
		colorChooser.gameObject.SetActive(true);
		backgroundChooser.gameObject.SetActive(true);
		int _ = 0;
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		colorTiles.Clear();
		string text = string.Empty;
		BackgroundTile backgroundTile = null;
		ColorTileDynamic colorTileDynamic = null;
		SpriteRenderer x = null;
		Debug.Log("initializing elements");
		string[] freeFloatingSets = colorManager.GetFreeFloatingSets();
		string[] array2 = freeFloatingSets;
		int i = 0;
		int length = array2.Length;
		for (; i < length; i++)
		{
			colorTileDynamic = (ColorTileDynamic)UnityEngine.Object.Instantiate(colorTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			// setName carries the color-set ID that ColorThumbChosen and UpdateColorChooserToBG
			// read back.
			colorTileDynamic.setName = array2[i];
			colorTiles.Add(colorTileDynamic.gameObject);
		}
		UnityScript.Lang.Array array3 = bgManager.bgStartingList;
		_ = 0;
		for (; _ < array3.length; _++)
		{
			// UnityScript Array elements come back as object, so each ID is coerced to string when
			// it is not one already.
			object obj = array3[_];
			if (!(obj is string))
			{
				obj = RuntimeServices.Coerce(obj, typeof(string));
			}
			text = (string)obj;
			backgroundTile = (BackgroundTile)UnityEngine.Object.Instantiate(backgroundTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			backgroundTile.bgID = text;
			// When the prefab has no SpriteRenderer, the thumbnail step is skipped. When
			// Resources.Load finds nothing or finds a non-Sprite asset, the `as` cast gives null.
			x = (SpriteRenderer)backgroundTile.GetComponent(typeof(SpriteRenderer));
			if (x != null)
			{
				SpriteRenderer spriteRenderer = x;
				object obj2 = bgManager.GetBGThumbFile(text);
				if (!(obj2 is string))
				{
					obj2 = RuntimeServices.Coerce(obj2, typeof(string));
				}
				spriteRenderer.sprite = (Resources.Load((string)obj2, typeof(Sprite)) as Sprite);
			}
			array.Add(backgroundTile.gameObject);
			// Each owned background adds a tile for its default color set, so the color list grows
			// alongside the owned backgrounds.
			colorTileDynamic = (ColorTileDynamic)UnityEngine.Object.Instantiate(colorTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			colorTileDynamic.setName = bgManager.GetDefaultColorIDForBG(text);
			colorTiles.Add(colorTileDynamic.gameObject);
		}
		UnityScript.Lang.Array array4 = bgManager.bgLockIDs;
		_ = 0;
		for (; _ < array4.length; _++)
		{
			object obj3 = array4[_];
			if (!(obj3 is string))
			{
				obj3 = RuntimeServices.Coerce(obj3, typeof(string));
			}
			text = (string)obj3;
			if (!bgManager.GetBGUnlockable(text))
			{
				backgroundTile = (BackgroundTile)UnityEngine.Object.Instantiate(backgroundTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				backgroundTile.bgID = text;
				x = (SpriteRenderer)backgroundTile.GetComponent(typeof(SpriteRenderer));
				if (x != null)
				{
					SpriteRenderer spriteRenderer2 = x;
					object obj4 = bgManager.GetBGThumbFile(text);
					if (!(obj4 is string))
					{
						obj4 = RuntimeServices.Coerce(obj4, typeof(string));
					}
					spriteRenderer2.sprite = (Resources.Load((string) obj4, typeof(Sprite)) as Sprite);
				}
				array.Add(backgroundTile.gameObject);
				colorTileDynamic = (ColorTileDynamic)UnityEngine.Object.Instantiate(colorTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				colorTileDynamic.setName = bgManager.GetDefaultColorIDForBG(text);
				colorTiles.Add(colorTileDynamic.gameObject);
			}
		}
		array4 = bgManager.bgPurchaseableIDs;
		_ = 0;
		for (; _ < array4.length; _++)
		{
			object obj5 = array4[_];
			if (!(obj5 is string))
			{
				obj5 = RuntimeServices.Coerce(obj5, typeof(string));
			}
			text = (string)obj5;
			if (!bgManager.GetBGNeedsPurchase(text))
			{
				backgroundTile = (BackgroundTile)UnityEngine.Object.Instantiate(backgroundTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				backgroundTile.bgID = text;
				x = (SpriteRenderer)backgroundTile.GetComponent(typeof(SpriteRenderer));
				if (x != null)
				{
					SpriteRenderer spriteRenderer3 = x;
					object obj6 = bgManager.GetBGThumbFile(text);
					if (!(obj6 is string))
					{
						obj6 = RuntimeServices.Coerce(obj6, typeof(string));
					}
					spriteRenderer3.sprite = (Resources.Load((string)obj6, typeof(Sprite)) as Sprite);
				}
				array.Add(backgroundTile.gameObject);
				colorTileDynamic = (ColorTileDynamic)UnityEngine.Object.Instantiate(colorTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				colorTileDynamic.setName = bgManager.GetDefaultColorIDForBG(text);
				colorTiles.Add(colorTileDynamic.gameObject);
			}
		}
		// A second pass over the same purchasable list takes exactly the IDs the previous pass
		// skipped, so the backgrounds still to be bought come after all the owned ones.
		array4 = bgManager.bgPurchaseableIDs;
		_ = 0;
		for (; _ < array4.length; _++)
		{
			object obj7 = array4[_];
			if (!(obj7 is string))
			{
				obj7 = RuntimeServices.Coerce(obj7, typeof(string));
			}
			text = (string)obj7;
			if (!bgManager.GetBGNeedsPurchase(text))
			{
				continue;
			}
			backgroundTile = (BackgroundTile)UnityEngine.Object.Instantiate(backgroundTilePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			backgroundTile.bgID = text;
			x = (SpriteRenderer)backgroundTile.GetComponent(typeof(SpriteRenderer));
			if (x != null)
			{
				SpriteRenderer spriteRenderer4 = x;
				object obj8 = bgManager.GetBGThumbFile(text);
				if (!(obj8 is string))
				{
					obj8 = RuntimeServices.Coerce(obj8, typeof(string));
				}
				spriteRenderer4.sprite = (Resources.Load((string)obj8, typeof(Sprite)) as Sprite);
			}
			// These tiles add nothing to colorTiles, which is why the color thumbs and the
			// background thumbs do not share indexes.
			backgroundTile.SetBuyIconActive(which: true);
			array.Add(backgroundTile.gameObject);
		}
		// ToBuiltin turns the UnityScript lists into GameObject arrays. The order of each array is
		// the order in which each chooser receives its thumbs.
		backgroundChooser.LoadThumbs(array.ToBuiltin(typeof(GameObject)) as GameObject[]);
		colorChooser.LoadThumbs(colorTiles.ToBuiltin(typeof(GameObject)) as GameObject[]);
		colorChooser.gameObject.SetActive(false);
		backgroundChooser.gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		// Runs once, on the first frame, after Awake has built the thumbs.
		if (firstUpdate)
		{
			HighlightCurrentThumb();
		}
		firstUpdate = false;
		// The message is built only on the frame the timer crosses zero. Example: at 0.01 with
		// deltaTime 0.016 the timer reaches -0.006 and one flare is sent; later frames skip the
		// block.
		if (!(flareTimer <= 0f))
		{
			flareTimer -= Time.deltaTime;
			if (flareTimer <= 0f)
			{
				new MessageBGHypeFlare();
			}
		}
	}

	/// <summary>
	/// Finds the thumb whose bgID matches BGManager's current background; if several match, the
	/// last one wins. With no match, nothing changes. With a match, the thumb is highlighted and
	/// scrolled to, the mini preview is updated, and the buy interface or the main interface is
	/// shown depending on whether that background still needs buying.
	/// </summary>
	public virtual void HighlightCurrentThumb()
	{
		GameObject[] thumbs = backgroundChooser.GetThumbs();
		GameObject gameObject = null;
		object obj = null;
		GameObject[] array = thumbs;
		int i = 0;
		int length = array.Length;
		for (; i < length; i++)
		{
			BackgroundTile backgroundTile = (BackgroundTile)array[i].GetComponent(typeof(BackgroundTile));
			if ((bool)backgroundTile && backgroundTile.bgID == bgManager.GetCurrentBackground())
			{
				gameObject = array[i];
				obj = backgroundTile.bgID;
			}
		}
		if ((bool)gameObject)
		{
			backgroundChooser.SetHighlighted(gameObject);
			backgroundChooser.ScrollToHighlighted();
			UpdateMiniColorPreviewToBG();
			BGManager bGManager = bgManager;
			object obj2 = obj;
			if (!(obj is string))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(string));
			}
			if (bGManager.GetBGNeedsPurchase((string)obj2))
			{
				SetInterface(buyInterface);
			}
			else
			{
				SetInterface(mainInterface);
			}
		}
	}

	public virtual void UpdateColorChooserToBG()
	{
		string colorIDForBG = bgManager.GetColorIDForBG();
		string[] activeSets = colorManager.GetActiveSets();
		// Index 0 is the fallback highlight. Any later tile whose setName equals the background's
		// current color ID replaces it, and the last such tile wins.
		colorChooser.SetHighlighted(0);
		ColorTileDynamic colorTileDynamic = null;
		int i = 0;
		for (; i < colorTiles.length; i++)
		{
			colorTileDynamic = (ColorTileDynamic)(colorTiles[i] as GameObject).GetComponent(typeof(ColorTileDynamic));
			if (colorTileDynamic.setName == colorIDForBG)
			{
				colorChooser.SetHighlighted(i);
			}
		}
		// The default-set indicator goes on every tile that matches. Several backgrounds can share
		// a default set, so more than one tile may show it.
		string defaultColorIDForBG = bgManager.GetDefaultColorIDForBG();
		i = 0;
		for (; i < colorTiles.length; i++)
		{
			colorTileDynamic = (ColorTileDynamic)(colorTiles[i] as GameObject).GetComponent(typeof(ColorTileDynamic));
			if (colorTileDynamic.setName == defaultColorIDForBG)
			{
				colorTileDynamic.SetIndicatorActive(value: true);
			}
			else
			{
				colorTileDynamic.SetIndicatorActive(value: false);
			}
		}
	}

	public virtual void UpdateMiniColorPreviewToBG()
	{
		string colorIDForBG = bgManager.GetColorIDForBG();
		miniColorPreview.SetColorSet(colorIDForBG);
	}

	/// <summary>
	/// Without a SoundManager the labels keep whatever text they already have. op_Addition joins
	/// the prefix and the name, for example "Song: " followed by the current song name.
	/// </summary>
	private void UpdateButtonsToState()
	{
		if ((UnityEngine.Object)soundManager != (UnityEngine.Object)null)
		{
			Debug.Log("updating buttons from sound manager");
			if (soundManager.GetSFXEnabled())
			{
				sfxButton.text = "Sound Effects: On";
			}
			else
			{
				sfxButton.text = "Sound Effects: Off";
			}
			string a = "Song: ";
			a = (string)RuntimeServices.op_Addition(a, soundManager.GetBGMusicName());
			songButton.text = a;
			string a2 = "Music: ";
			a2 = (string)RuntimeServices.op_Addition(a2, soundManager.GetPlaybackName());
			playbackButton.text = a2;
		}
	}

	/// <summary>
	/// Each sound button changes SoundManager when it is present and then refreshes all three
	/// labels from its state.
	/// </summary>
	public virtual void SfxButtonPressed()
	{
		MenuCustomizeManager menuCustomizeManager = this;
		if ((UnityEngine.Object)soundManager != (UnityEngine.Object)null)
		{
			soundManager.SetSFXEnabled(!soundManager.GetSFXEnabled());
		}
		menuCustomizeManager.UpdateButtonsToState();
	}

	public virtual void MusicButtonPressed()
	{
		MenuCustomizeManager menuCustomizeManager = this;
		if ((UnityEngine.Object)soundManager != (UnityEngine.Object)null)
		{
			soundManager.IncrementMusic();
		}
		menuCustomizeManager.UpdateButtonsToState();
	}

	public virtual void PlaybackButtonPressed()
	{
		MenuCustomizeManager menuCustomizeManager = this;
		if ((UnityEngine.Object)soundManager != (UnityEngine.Object)null)
		{
			soundManager.CyclePlaybackType();
		}
		menuCustomizeManager.UpdateButtonsToState();
	}

	public virtual void SongButtonPressed()
	{
		MenuCustomizeManager menuCustomizeManager = this;
		if ((UnityEngine.Object)soundManager != (UnityEngine.Object)null)
		{
			soundManager.CycleSong();
		}
		menuCustomizeManager.UpdateButtonsToState();
	}

	/// <summary>
	/// PurchaseManager is looked up at press time. The background bought is BGManager's current
	/// one, which BackgroundThumbChosen set to the previewed locked background.
	/// </summary>
	public virtual void BuyThisPressed()
	{
		PurchaseManager purchaseManager = (PurchaseManager)UnityEngine.Object.FindObjectOfType(typeof(PurchaseManager));
		purchaseManager.ManageBuyBackgroundWithID(bgManager.GetCurrentBackground());
	}

	public virtual void ClosePurchaseSectionPressed()
	{
		// Puts back the background stored in prefs. Re-highlighting then picks the matching thumb
		// and interface again.
		bgManager.SetBackgroundFromPrefs();
		HighlightCurrentThumb();
	}

	public virtual void OnBackgroundPurchased(string bgID)
	{
		// Rebuilding moves the bought background from the buy group to the owned group and gives
		// it a color tile.
		bgManager.SetBackground(bgID, useInterstitialIndex: false);
		backgroundChooser.DeleteThumbs();
		colorChooser.DeleteThumbs();
		InitializeElements();
		HighlightCurrentThumb();
	}

	public virtual void OnSongPurchased(string songID)
	{
	}

	public virtual void BuyEverythingPressed()
	{
		PurchaseManager purchaseManager = (PurchaseManager)UnityEngine.Object.FindObjectOfType(typeof(PurchaseManager));
		purchaseManager.ManageBuyEverything();
	}

	/// <summary>
	/// Both choosers are cleared before the rebuild, so InitializeElements adds each thumb once.
	/// </summary>
	public virtual void OnEverythingPurchased()
	{
		Debug.Log("OnEverythingPurchased");
		// Re-applies the current background with useInterstitialIndex false before the choosers
		// are rebuilt.
		bgManager.SetBackground(bgManager.GetCurrentBackground(), useInterstitialIndex: false);
		backgroundChooser.DeleteThumbs();
		colorChooser.DeleteThumbs();
		InitializeElements();
		HighlightCurrentThumb();
	}

	public virtual void BackgroundThumbChosen(GameObject myThumb)
	{
		BackgroundTile backgroundTile = (BackgroundTile)myThumb.GetComponent(typeof(BackgroundTile));
		if ((UnityEngine.Object)backgroundTile != (UnityEngine.Object)null)
		{
			// A locked background is previewed with useInterstitialIndex true and opens the buy
			// interface. An owned one is applied normally with the main interface.
			if (bgManager.GetBGNeedsPurchase(backgroundTile.bgID))
			{
				bgManager.SetBackground(backgroundTile.bgID, useInterstitialIndex: true);
				backgroundChooser.SetHighlighted(myThumb);
				SetInterface(buyInterface);
			}
			else
			{
				bgManager.SetBackground(backgroundTile.bgID, useInterstitialIndex: false);
				backgroundChooser.SetHighlighted(myThumb);
				SetInterface(mainInterface);
			}
		}
		// Runs even when the thumb has no BackgroundTile. The flare is rearmed to go off about two
		// seconds after any choice.
		UpdateMiniColorPreviewToBG();
		flareTimer = 2f;
	}

	public virtual void ColorThumbChosen(GameObject myThumb)
	{
		ColorTileDynamic colorTileDynamic = (ColorTileDynamic)myThumb.GetComponent(typeof(ColorTileDynamic));
		// Thumbs without a ColorTileDynamic are ignored.
		if ((UnityEngine.Object)colorTileDynamic != (UnityEngine.Object)null)
		{
			bgManager.SetBGToColorSet(colorTileDynamic.setName);
			colorChooser.SetHighlighted(myThumb);
		}
	}

	public virtual void ColorResetToDefaultPressed()
	{
		bgManager.ResetBGToDefaultColorSet();
		UpdateColorChooserToBG();
	}

	/// <summary>
	/// The color chooser is switched on before it is highlighted and scrolled. HideColorChooser
	/// follows the same order for the background chooser.
	/// </summary>
	public virtual void ShowColorChooser()
	{
		colorChooser.gameObject.SetActive(true);
		UpdateColorChooserToBG();
		colorChooser.ScrollToHighlighted();
		backgroundChooser.gameObject.SetActive(false);
		SetInterface(colorInterface);
	}

	public virtual void HideColorChooser()
	{
		colorChooser.gameObject.SetActive(false);
		UpdateMiniColorPreviewToBG();
		backgroundChooser.gameObject.SetActive(true);
		backgroundChooser.ScrollToHighlighted();
		SetInterface(mainInterface);
	}

	/// <summary>
	/// Uses the color chooser's activeInHierarchy as the toggle state. Unlike Show and Hide, this
	/// method leaves the interface objects alone and only changes the button label.
	/// </summary>
	public virtual void ToggleColorChooser()
	{
		if (colorChooser.gameObject.activeInHierarchy)
		{
			colorChooser.gameObject.SetActive(false);
			backgroundChooser.gameObject.SetActive(true);
			UpdateMiniColorPreviewToBG();
			backgroundChooser.ScrollToHighlighted();
			toggleChooserButton.text = defaultToggleButtonText;
		}
		else
		{
			colorChooser.gameObject.SetActive(true);
			UpdateColorChooserToBG();
			colorChooser.ScrollToHighlighted();
			backgroundChooser.gameObject.SetActive(false);
			toggleChooserButton.text = "Done Editing Colors";
		}
	}

	/// <summary>
	/// All three interfaces are switched off first, so when go is one of them, it ends up as the
	/// only one active.
	/// </summary>
	public virtual void SetInterface(GameObject go)
	{
		colorInterface.SetActive(false);
		mainInterface.SetActive(false);
		buyInterface.SetActive(false);
		go.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
