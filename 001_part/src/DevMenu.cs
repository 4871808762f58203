/*
 * Debug actions, each meant to be called from a button. They look up the managers they need with
 * FindObjectOfType, and most of them change PlayerPrefs keys and then queue and fire an alert so
 * the change is visible.
 */
using UnityEngine;

[System.Serializable]
public class DevMenu : MonoBehaviour{
	private AlertManager alertManager;
	private FeatManager featManager;
	/// <summary>
	/// Start assumes a FeatManager exists. ResetFeatLevel and NextFeatLevel use the cached manager,
	/// and NextFeatLevel also uses the cached alertManager.
	/// </summary>
	public virtual void Start(){
		alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
		featManager.UpdateFeatLevel();
	}

	public virtual void Update(){

	}

	/// <summary>
	/// Deactivates this menu's own GameObject, which also stops its Update.
	/// </summary>
	public virtual void BGOnly(){
		gameObject.SetActive(false);
	}
	
	public virtual void PreviewSong(){
		SoundManager soundManager = (SoundManager) FindObjectOfType(typeof(SoundManager));
		if(soundManager) soundManager.PreviewSong("music_eight_2_eight");
	}
	
	public virtual void BuySong(){
		PurchaseManager purchaseManager = (PurchaseManager) FindObjectOfType(typeof(PurchaseManager));
		if(purchaseManager) purchaseManager.ManageBuySongWithID("music_eight_2_eight");
	}
	
	/// <summary>
	/// Deleting the key makes that song read as unbought; the sound manager then rebuilds its
	/// active song list.
	/// </summary>
	public virtual void ResetSong(){
		PlayerPrefs.DeleteKey("music_eight_2_eight");
		SoundManager soundManager = (SoundManager) FindObjectOfType(typeof(SoundManager));
		if(soundManager) soundManager.UpdateActiveSongList();
	}
	
	public virtual void ResetSpeedUnlocks(){
		Debug.Log("ResetSpeedUnlocks");
		// The reset clears indexes 0 to 10 for both key families, while UnlockAllSpeeds sets only
		// 0 to 7.
		for(int i = 0 ; i <= 10 ; i++){
			PlayerPrefs.DeleteKey("unlock_speed_" + i);
			PlayerPrefs.DeleteKey("unlock_bg_speed_" + i);
		}
	}
	public virtual void UnlockAllSpeeds(){
		Debug.Log("UnlockAllSpeeds");
		for(int i = 0 ; i <= 7 ; i++){
			PlayerPrefs.SetInt("unlock_speed_" + i , 1);
			PlayerPrefs.SetInt("unlock_bg_speed_" + i , 1);
		}
		alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		// Alerts are queued first and only shown by FireAlerts, so the two calls stay in that
		// order.
		if(alertManager) alertManager.QueueSpeedAlert("New Speed Unlocked!" , "Gentle Rain" + " is now available!");
		if(alertManager) alertManager.FireAlerts();
	}
	
	public virtual void HideInterface(){
		// Only stores the flag; code that reads dev_hide_interface must act on it.
		PlayerPrefs.SetInt("dev_hide_interface" , 1);
	}
	
	public virtual void RestoreInterface(){
		PlayerPrefs.SetInt("dev_hide_interface" , 0);
	}
	
	public virtual void ResetFeatLevel(){
		featManager.DevResetFeats();
	}
	
	public virtual void NextFeatLevel(){
		featManager.DevNextFeatLevel();
		if(alertManager) alertManager.FireAlerts();
	}
	
	/// <summary>
	/// Besides the background purchases this also resets the song purchase through ResetSong. The
	/// alert manager here is a fresh local lookup, not the cached field.
	/// </summary>
	public virtual void ResetPurchases(){
		Debug.Log("Dev Reset Purchases");
		BGManager bgManager = (BGManager) FindObjectOfType(typeof(BGManager));
		if(bgManager) bgManager.DevResetPurchases();
		ResetSong();
		AlertManager alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		if(alertManager) alertManager.QueueAlert("Purchases Reset" , "Purchases have been reset");
		if(alertManager) alertManager.FireAlerts();
	}
	public virtual void PurchaseEverything(){
		PlayerPrefs.SetInt("iapEverything" , 1);
		AlertManager alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		if(alertManager) alertManager.QueueAlert("Everything" , "Everything 'Purchased'");
		if(alertManager) alertManager.FireAlerts();
	}
	public virtual void ResetBGUnlocks(){
		Debug.Log("Dev Reset Unlocks");
		BGManager bgManager = (BGManager) FindObjectOfType(typeof(BGManager));
		if(bgManager) bgManager.DevResetBGUnlocks();
		AlertManager alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		if(alertManager) alertManager.QueueAlert("Backgrounds Reset" , "BG unlocks have been reset");
		if(alertManager) alertManager.FireAlerts();
	}

	public virtual void UnlockBGs(){
		BGManager bgManager = (BGManager) FindObjectOfType(typeof(BGManager));
		if(bgManager) bgManager.DevUnlockBGs();
		AlertManager alertManager = (AlertManager) FindObjectOfType(typeof(AlertManager));
		if(alertManager) alertManager.QueueAlert("Backgrounds Unlocked" , "Unlockable BGs have been unlocked");
		if(alertManager) alertManager.FireAlerts();
	}
	
	/// <summary>
	/// Each HypeLevel method only constructs a MessageBGHypeLevel with its fixed level from 0 to 3.
	/// </summary>
	public virtual void HypeLevel0(){
		new MessageBGHypeLevel(0);
	}
	public virtual void HypeLevel1(){
		new MessageBGHypeLevel(1);
	}
	public virtual void HypeLevel2(){
		new MessageBGHypeLevel(2);
	}
	public virtual void HypeLevel3(){
		new MessageBGHypeLevel(3);
	}
	
	
	public virtual void HypeFlare(){
		Debug.Log("Sending hype flare message");
		new MessageBGHypeFlare();
	}

	public virtual void ShowInterstitial(){
		InterSceneCommunicator flinter = (InterSceneCommunicator) FindObjectOfType(typeof(InterSceneCommunicator));
		// Passes "Menu Dev" as the scene name to the communicator.
		if(flinter) flinter.DevForceLoadInterstitialScene("Menu Dev");
	}
	public virtual void ShowNewContentPage(){
		// Loads the scene by name with Application.LoadLevel.
		Application.LoadLevel("Menu New Content");
	}
	
}
