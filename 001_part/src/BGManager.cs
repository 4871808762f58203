using System;
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class BGManager : MonoBehaviour
{
	public GameObject bgSprite;

	public bool initialized = false;
	
	[System.NonSerialized]
	public static string const_current_bg_pref = "CurrentBackgroundID";
	[System.NonSerialized]
	public static string const_bg_color_pref_prefix = "ColorSetForBGID_";
	
	
	float timer = 8;
	float maxTime = 2;
	
	/// <summary>
	/// Changing this value makes the first Update after launch clear the stored background and
	/// every per-background colour choice.
	/// </summary>
	float bgPrefsVersion = 0.52f;
	
	
	
	/// <summary>
	/// bgIDs, bgThumbFiles, bgFiles and bgColorDefaults each hold 15 entries. An id's position in
	/// bgIDs selects its prefab path, thumbnail path and default colour set.
	/// </summary>
	UnityScript.Lang.Array bgIDs = new UnityScript.Lang.Array(new object[] { 
	"city_silhouettes_day", "city_silhouettes_night",
	"tree_bokeh", "cloud_rays", "starry_mountain", "rainfall",
	"blossoms","disco","space_planet", "sumo", "greenscreen",
	"robo_girl", "shibuya_classic", "starry_eyes", "cute_panda"
	});
	
	
	public UnityScript.Lang.Array bgStartingList = new UnityScript.Lang.Array(new object[] { 
	"city_silhouettes_day", "city_silhouettes_night"
	});
	
	
	public UnityScript.Lang.Array bgPurchaseableIDs = new UnityScript.Lang.Array(new object[] { 
	"starry_mountain","blossoms","space_planet", "cloud_rays",
	"tree_bokeh","sumo", "disco","rainfall"
	});
	
	
	/// <summary>
	/// Empty unless set in the inspector; UnlockBGForSpeed and GetBGUnlockable read it.
	/// </summary>
	public UnityScript.Lang.Array bgLockIDs = new UnityScript.Lang.Array();
	
	
	UnityScript.Lang.Array bgDisplayNames = new UnityScript.Lang.Array(new object[] { 
	"City Day", "City Night", "Tree Bokeh", "Cloud Rays", "Starry Mountain", "Rainfall", 
	"Shibuya Crossing", "Disco", "Space", "Sumo", "Greenscreen", "Robo Girl", "Shibuya Classic",
	"Starry Eyes", "Cute Panda"
	});
	
	
	
	UnityScript.Lang.Array bgThumbFiles = new UnityScript.Lang.Array(new object[] { 
	"UserBackgrounds/city_silhouettes/city_silhouettes_day_thumb", // city
	"UserBackgrounds/city_silhouettes/city_silhouettes_night_thumb",
	
	"UserBackgrounds/tree_bokeh/tree_bokeh_thumb",
	"UserBackgrounds/cloud_rays_day/cloud_rays_day_thumb",
	"UserBackgrounds/starry_mountain_dynamic/starry_mountain_dynamic_thumb",
	"UserBackgrounds/rainfall/rainfall_thumb",
	"UserBackgrounds/blossoms/blossoms_thumb",
	"UserBackgrounds/disco_tiles_blue/disco_tiles_blue_thumb",
	"UserBackgrounds/space_planet/space_planet_thumb",
	"UserBackgrounds/sumo_laugh/sumo_laugh_thumb",
	"UserBackgrounds/greenscreen/greenscreen_thumb",
	"UserBackgrounds/robo_girl/robo_girl_thumb",
	"UserBackgrounds/shibuya_classic/shibuya_classic_thumb",
	"UserBackgrounds/starry_eyes/starry_eyes_thumb",
	"UserBackgrounds/cute_panda/cute_panda_thumb"
	});
	
	UnityScript.Lang.Array bgFiles = new UnityScript.Lang.Array(new object[] { 
	"UserBackgrounds/city_silhouettes/city_silhouettes_day",
	"UserBackgrounds/city_silhouettes/city_silhouettes_night",
	
	
	"UserBackgrounds/tree_bokeh/tree_bokeh",
	"UserBackgrounds/cloud_rays_day/cloud_rays_day",
	"UserBackgrounds/starry_mountain_dynamic/starry_mountain_dynamic",
	"UserBackgrounds/rainfall/rainfall",
	"UserBackgrounds/blossoms/blossoms",
	"UserBackgrounds/disco_tiles_blue/disco_tiles_blue",
	"UserBackgrounds/space_planet/space_planet",
	"UserBackgrounds/sumo_laugh/sumo_laugh",
	"UserBackgrounds/greenscreen/greenscreen",
	"UserBackgrounds/robo_girl/robo_girl",
	"UserBackgrounds/shibuya_classic/shibuya_classic",
	"UserBackgrounds/starry_eyes/starry_eyes",
	"UserBackgrounds/cute_panda/cute_panda"
	});
	
	UnityScript.Lang.Array bgColorDefaults = new UnityScript.Lang.Array(new object[] { 
	"ShibuyaDay", "ShibuyaNight", "BokehGreen", "CloudRays", "StarryMountain", "Rainfall",
	"Blossoms","Disco","OuterSpace", "Sumo", "Greenscreen", "Disco", "Disco", "StarryEyes", "Blossoms"
	});
	
	
	object defaultBGID;
	object currentBGID;
	
	
	
	
	int currentBGIndex;
	
	public BGManager()
	{
		// Field initialisers run before the constructor body, so bgIDs is already filled here.
		defaultBGID = bgIDs[0];
		currentBGID = defaultBGID;
	}
	
	public virtual void Awake()
	{
	   	// FindObjectsOfType also counts this instance, so a count above one means another
	   	// BGManager exists, and this GameObject is destroyed.
	   	if (FindObjectsOfType(typeof(BGManager)).Length > 1 ) {
			Destroy(gameObject);
		}
	}
	
	public virtual void Start()
	{
		Messenger.instance.Listen("backgrounds",this);
		
	}
	
	
	
	public virtual void Update()
	{
		
		// Setup waits for the first Update and is guarded by initialized, so it runs once per
		// instance.
		if (!initialized) {
			initialized = true;
			
			if (PlayerPrefs.GetFloat("bgPrefsVersion",0) != bgPrefsVersion) {
				Debug.Log("RESETTING BG PREFS"); // otherwise error producing bg's will be left in 
				PlayerPrefs.DeleteKey(const_current_bg_pref);
				ResetAllBGColorsToDefaults();
				PlayerPrefs.SetFloat("bgPrefsVersion",bgPrefsVersion);
			}
			
			
			
			SetBackgroundFromPrefs();
			
		}
	}
	
	public virtual void OnLevelWasLoaded()
	{
		
		
		// The background is reloaded only when the saved id differs from the one shown. For
		// example, after SetBackground(id, true) saves nothing, the next scene load restores the
		// saved background.
		if (!object.Equals(PlayerPrefs.GetString(const_current_bg_pref), currentBGID)) { // newly loaded scene, has different bg than prefs
			SetBackgroundFromPrefs();
			
		}
	}
	
	public virtual void _BGHypeLevel(MessageBGHypeLevel msg)
	{
		Debug.Log("BGManager: BGHypeLevel "+msg.hypeLevel);
		// DontRequireReceiver lets backgrounds without a SetHypeLevel method ignore the message.
		bgSprite.SendMessage("SetHypeLevel",msg.hypeLevel,SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	public virtual void _BGHypeFlare(MessageBGHypeFlare msg)
	{
		Debug.Log("BGManager: BGHypeFlare message reveived!");
		bgSprite.SendMessage("SendHypeFlare",SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// An unknown id resolves to index 0 through GetBackgroundIndex. If the prefab fails to load,
	/// bgFiles[0] is tried next; if that also fails, the method returns with the old background,
	/// currentBGID and prefs unchanged.
	/// </summary>
	public virtual void SetBackground(string bgID, bool useInterstitialIndex)
	{
		
		object filePath = bgFiles[GetBackgroundIndex(bgID)];
		
		Debug.Log("setting bg to filename "+filePath);
		
		
		UnityEngine.Object newBGResource = Resources.Load((string)filePath, typeof(GameObject));
		
		if(newBGResource == null) { // failed to load, instead load first background
			newBGResource = Resources.Load((string)bgFiles[0], typeof(GameObject));
		}
		if(newBGResource == null) {
			return;
		}
		GameObject newBGPrefab = GameObject.Instantiate(newBGResource) as GameObject;
		
		
		// hide user bg and load new bg 
		if (bgSprite != null) {
			Destroy (bgSprite.gameObject);
		
		}
		
		//load new one
		
		bgSprite = newBGPrefab;
		bgSprite.transform.parent = gameObject.transform;
		
		DontDestroyOnLoad (bgSprite);
		
		
		
		
		// When true, the background is shown without being saved as the user's choice.
		if (!useInterstitialIndex) {
			PlayerPrefs.SetString(const_current_bg_pref,bgID);
		}
		
		currentBGID = bgID;
	
		// This call has to follow the currentBGID assignment because ApplyBGColorSet reads it.
		ApplyBGColorSet();
	
	
	}
	
	public virtual void SetBackgroundFromPrefs()
	{
		string bgFromPrefs = PlayerPrefs.GetString(const_current_bg_pref,String.Empty);
		
		
		// An empty value means nothing is saved, for example right after the version reset, so the
		// first id is used.
		if (bgFromPrefs != String.Empty) {
			SetBackground(bgFromPrefs,false);
		} else {
			SetBackground((string)bgIDs[0],false);
		}
	}
	
	public virtual int GetTotalBackgroundCount()
	{
		return bgIDs.length;
	}
	
	/// <summary>
	/// A linear search; an unknown id is logged and mapped to 0, so every lookup by an unknown id
	/// returns the first background's entries.
	/// </summary>
	public virtual int GetBackgroundIndex(string bgID)
	{
		for (int i = 0; i < bgIDs.length; i++) {
			if (object.Equals(bgIDs[i], bgID)) {
				return i;
			}
		}
		
		Debug.Log("failed to find backround id");
		return 0;
	}
	
	public virtual string GetCurrentBackground()
	{
		return (string)currentBGID;
		
	}
	
	public virtual string GetBackgroundIDFromIndex(int index)
	{
		return (string)bgIDs[index];
	}
	
	public virtual object GetBGFile(string bgID)
	{
		return bgFiles[GetBackgroundIndex(bgID)];
		
	}
	
	public virtual object GetBGThumbFile(string bgID)
	{
		return bgThumbFiles[GetBackgroundIndex(bgID)];
	}
	
	/// <summary>
	/// Returns true only when the everything purchase is absent, the id is in bgLockIDs, and its
	/// "bgUnlocked" flag is not 1.
	/// </summary>
	public virtual bool GetBGUnlockable(string bgID)
	{
		bool isLockBG = false;
		
		if (GetEverythingPurchased()) {
			return false;
		} else {
			for (int i = 0; i < bgLockIDs.length; i++) {
				if (object.Equals(bgID, bgLockIDs[i])) {
					isLockBG = true;
				}
			}
			
			if (!isLockBG) {
				return false;
			} else {
				if (GetBGUnlocked(bgID)) {
					return false;
				} else {
					return true;
				}
			}
		}
		
	}

	
	public virtual bool GetBGUnlocked(string bgID)
	{
		return (PlayerPrefs.GetInt("bgUnlocked"+bgID,0) == 1);
	}

	/// <summary>
	/// Returns true only when the everything purchase is absent, the id is in bgPurchaseableIDs,
	/// and its "iap" flag is not 1.
	/// </summary>
	public virtual bool GetBGNeedsPurchase(string bgID)
	{
		bool isUnlockBG = false;
		
		
		if (GetEverythingPurchased()) {
			return false;
		} else {
			for (int i = 0; i < bgPurchaseableIDs.length; i++) {
				if (object.Equals(bgID, bgPurchaseableIDs[i])) {
					isUnlockBG = true;
				}
			}
			
			
			if (!isUnlockBG) {
				return false;
			} else {
				if (GetBGPurchased(bgID)) {
					return false;
				} else {
					return true;
				}
			}
		}
	}
	
	public virtual bool GetBGPurchased(string bgID)
	{
	   return (PlayerPrefs.GetInt("iap"+bgID,0) == 1);
	}
	
	
	public virtual bool GetEverythingPurchased()
	{
		return (PlayerPrefs.GetInt("iapEverything",0) == 1);
	}
	
	
	public virtual void SetBGUnlocked(string bgID)
	{
		PlayerPrefs.SetInt("bgUnlocked"+bgID,1);
		
	}
	
	public virtual void UnlockBGForSpeed(int speed)
	{
		// The lock list maps to the top of a 0..7 speed range. With 3 lock ids, speeds 5, 6 and 7
		// unlock indices 0, 1 and 2, and any other speed does nothing.
		int index = speed - (8-bgLockIDs.length);
		if (index >=0 && index < bgLockIDs.length) {
			SetBGUnlocked((string)bgLockIDs[speed - (8-bgLockIDs.length)]);
		
			AlertManager _al = (AlertManager)FindObjectOfType(typeof(AlertManager));
			if (_al) {
				// The alert is shown only when an AlertManager exists in the scene.
				_al.QueueAlert("New Background!","A new background has been unlocked!");
			}
		}
	}
	
	
	public virtual void ApplyBGColorSet()
	{
		ColorManager cm = (ColorManager)FindObjectOfType(typeof(ColorManager));
		if (cm == null) {
			return; // bg chooser
		}
		Debug.Log("Setting bg color to id "+GetColorIDForBG((string)currentBGID));
		
		cm.SetColorsByName(GetColorIDForBG((string)currentBGID));
		
		Debug.Log("success!");
	
	}
	
	public virtual string GetColorIDForBG()
	{
		return GetColorIDForBG((string)currentBGID);
		
	}
	
	public virtual string GetDefaultColorIDForBG()
	{
		return GetDefaultColorIDForBG((string)currentBGID);
	}
	
		
	/// <summary>
	/// Returns the stored colour set for the id, or the default from bgColorDefaults when none has
	/// been stored.
	/// </summary>
	public virtual string GetColorIDForBG(string bgID)
	{
		string colorID = PlayerPrefs.GetString(const_bg_color_pref_prefix+bgID,String.Empty);
		
		if (colorID == String.Empty) {
			colorID = (string)bgColorDefaults[GetBackgroundIndex(bgID)];
		}
		
		return colorID;
		
		
	}
	
	public virtual string GetDefaultColorIDForBG(string bgID)
	{
		return (string)bgColorDefaults[GetBackgroundIndex(bgID)];
	}
	
	public virtual void SetBGToColorSet(string colorID)
	{
		
		ColorManager cm = (ColorManager)FindObjectOfType(typeof(ColorManager));
		if (cm == null) {
			return; // bg chooser
		}
		cm.SetColorsByName(colorID);
				
		// The choice is saved under currentBGID, so it belongs to whichever background was set
		// last.
		PlayerPrefs.SetString(const_bg_color_pref_prefix+currentBGID,colorID);
		
	}
	
	public virtual void ResetBGToDefaultColorSet()
	{
	
		ColorManager cm = (ColorManager)FindObjectOfType(typeof(ColorManager));
		if (cm == null) {
			return; // bg chooser
		}
		object defaultColorIDForBG = bgColorDefaults[GetBackgroundIndex((string)currentBGID)];
		
		
		cm.SetColorsByName((string)defaultColorIDForBG);
		
		PlayerPrefs.SetString(const_bg_color_pref_prefix+currentBGID,(string)defaultColorIDForBG);
		
	}
	
	/// <summary>
	/// Only keys for ids in bgIDs are removed.
	/// </summary>
	public virtual void ResetAllBGColorsToDefaults()
	{
		foreach (object bgID in bgIDs) {
			PlayerPrefs.DeleteKey(const_bg_color_pref_prefix+bgID);
			
		
		}
	}
	
	
	public virtual void DevResetBGUnlocks()
	{
		
		
		foreach (object bgID in bgIDs) {
				PlayerPrefs.DeleteKey("bgUnlocked"+bgID);
		}
		
	}
	
	public virtual void DevUnlockBGs()
	{
		// Only ids in bgLockIDs are marked unlocked.
		foreach (object bgID in bgLockIDs) {
				PlayerPrefs.SetInt("bgUnlocked"+bgID,1);
		}	
		
	}
	
	public virtual void DevResetPurchases()
	{
		// Clears each background's purchase flag, then the everything flag.
		foreach (object bgID in bgIDs) {
				PlayerPrefs.DeleteKey("iap"+bgID);
		}
		
		PlayerPrefs.DeleteKey("iapEverything");
		
	}
	

}//class
