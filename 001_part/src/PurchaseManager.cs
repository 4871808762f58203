/*
 * Sends store requests and handles their results. Buy requests go by SendMessage to the scene's
 * GoogleManagerJS, and restore requests go to AppleStoreKitManager. The purchased and restored
 * handlers record ownership as a PlayerPrefs value of 1. Purchase handlers also queue and fire a
 * success alert and notify MenuCustomizeManager. Restore handlers only write the flag (and refresh
 * songs), leaving one summary alert to ManageRestoresFinished. Every method looks up its
 * collaborators with FindObjectOfType when it is called.
 */
using UnityEngine;


public class PurchaseManager : MonoBehaviour {


	public new void Start (){
		
	}
	
	public new void Update (){
		
	}
	
	public new void ManageBuyEverything (){
		// The lookup must find an instance, because gm is used with no null check. SendMessage
		// then calls the method with that name on the found object's components.
		GoogleManagerJS gm=(GoogleManagerJS)FindObjectOfType(typeof(GoogleManagerJS));
		gm.SendMessage("BuyAndroidEverything");
	}
	
	public new void ManageBuyBackgroundWithID (string bgID){
		GoogleManagerJS gm=(GoogleManagerJS)FindObjectOfType(typeof(GoogleManagerJS));
		gm.SendMessage("BuyAndroidBackgroundWithID", bgID);
	}
	
	public new void ManageBuySongWithID (string bgID){
		GoogleManagerJS gm=(GoogleManagerJS)FindObjectOfType(typeof(GoogleManagerJS));
		gm.SendMessage("BuyAndroidSongWithID", bgID);
	}
	
	public new void ManageRestorePurchases (){
		AppleStoreKitManager store=(AppleStoreKitManager)FindObjectOfType(typeof(AppleStoreKitManager));
		// As with the buy methods, an AppleStoreKitManager must exist in the scene, because store
		// is used unchecked.
		store.RestorePurchases();
	}	
	
	public new void ManageEverythingPurchased (){
		Debug.Log("NotifyEverythingPurchased");
		PlayerPrefs.SetInt("iapEverything", 1);
		
		AlertManager alertmanager=(AlertManager)FindObjectOfType(typeof(AlertManager));
		
		if(alertmanager)
		{
			alertmanager.QueueAlert("Purchase Successful", "You now have access to everything!");	
			alertmanager.FireAlerts();
		}
		
		MenuCustomizeManager mcm=(MenuCustomizeManager)FindObjectOfType(typeof(MenuCustomizeManager));
		
		if(mcm)
		{
			mcm.OnEverythingPurchased();
			
		}else{
			Debug.Log ("could not find customize manager");
		}

	}

	public new void ManageBackgroundPurchased (string bgID){
		Debug.Log("PurchaseMessenger: NotifyBackgroundPurchased "+bgID);
		// Backgrounds are keyed with an "iap" prefix; for example, bgID "3" is stored under
		// "iap3".
		PlayerPrefs.SetInt("iap"+bgID, 1);
		
		
		AlertManager alertmanager=(AlertManager)FindObjectOfType(typeof(AlertManager));
		
		if(alertmanager)
		{
			alertmanager.QueueAlert("Purchase Successful", "Your new background is now available!");	
			alertmanager.FireAlerts();
		}
		
		MenuCustomizeManager mcm=(MenuCustomizeManager)FindObjectOfType(typeof(MenuCustomizeManager));
		
		if(mcm)
		{
			mcm.OnBackgroundPurchased(bgID);
			
		}else{
			Debug.Log ("could not find customize manager");
		}	
	}
	
	public new void ManageSongPurchased (string songID){
		Debug.Log("PurchaseMessenger: NotifySongPurchased "+songID);
		// Songs use songID itself as the key, without the "iap" prefix used for backgrounds.
		PlayerPrefs.SetInt(songID, 1);
			
		AlertManager alertmanager=(AlertManager)FindObjectOfType(typeof(AlertManager));
		
		if(alertmanager)
		{
			alertmanager.QueueAlert("Purchase Successful", "Your new song is now available!");	
			alertmanager.FireAlerts();
		}

		SoundManager sm=(SoundManager)FindObjectOfType(typeof(SoundManager));
		// The flag is written first, and then the SoundManager, if one exists, rebuilds its active
		// song list.
		if(sm) sm.UpdateActiveSongList();
		
		MenuCustomizeManager mcm=(MenuCustomizeManager)FindObjectOfType(typeof(MenuCustomizeManager));
		
		if(mcm)
		{
			mcm.OnSongPurchased(songID);
			
		}else{
			Debug.Log ("could not find customize manager");
		}	
			
	}	
	
	
	public new void ManageEverythingRestored (){
		Debug.Log("NotifyEverythingPurchased");
		// Restores set the same flag as a purchase but show no alert for each item.
		PlayerPrefs.SetInt("iapEverything", 1);
		

	}

	public new void ManageBackgroundRestored (string bgID){
		Debug.Log("PurchaseMessenger: NotifyBackgroundPurchased "+bgID);
		PlayerPrefs.SetInt("iap"+bgID, 1);
	}
	
	public new void ManageSongRestored (string songID){
		Debug.Log("PurchaseMessenger: NotifySongPurchased "+songID);
		PlayerPrefs.SetInt(songID, 1);
		SoundManager sm=(SoundManager)FindObjectOfType(typeof(SoundManager));
		if(sm) sm.UpdateActiveSongList();

	}
	
	
	public new void ManageRestoresFinished (){
		AlertManager alertmanager=(AlertManager)FindObjectOfType(typeof(AlertManager));
		
		if(alertmanager)
		{
			alertmanager.QueueAlert("Restore Successful", "Your transactions have been restored.");	
			alertmanager.FireAlerts();
		}
	}
	
	
	public new void ManageRateUs (){
		

		
	}
	
	public  new void Main (){}
}
