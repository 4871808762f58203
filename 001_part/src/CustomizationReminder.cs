/*
 * Shows a reminder overlay on the first Awake and then on every sixth, using a counter kept in
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class CustomizationReminder : MonoBehaviour{
	private int reminderCountLimit = 5;
	public GameObject reminderOverlay;
	public virtual void Awake(){
		// A missing key defaults to the limit 5, so the first run shows the overlay and resets the
		// count. After that the count climbs 1 to 5 over five hidden Awakes before the overlay
		// shows again.
		int reminderCount = PlayerPrefs.GetInt("countShowCustomizationReminder" , reminderCountLimit);
		if(reminderCount >= reminderCountLimit){
			PlayerPrefs.SetInt("countShowCustomizationReminder" , 0);
			reminderOverlay.SetActive(true);
		}else{
			PlayerPrefs.SetInt("countShowCustomizationReminder" , reminderCount+1);
			reminderOverlay.SetActive(false);
		}
	}
	public virtual void SettingsPressed(){
		
	}
	public virtual void ContinuePressed(){
		
		reminderOverlay.SetActive(false);
	}
}
