using UnityEngine;

[System.Serializable]
public class SoundListener : MonoBehaviour {
	
	public bool initialized = false;

	public void Awake (){
		// only allow one sound listener at any time.
		if (FindObjectsOfType(typeof(SoundListener)).Length>1)
		Destroy(gameObject);
	}
	
	public void Update (){
		// Initialization waits until the first Update, so it runs after every object's Awake and
		// Start.
		if(!initialized){
			initialized = true;
			Initialize();
		}
	}
	
	public void Initialize (){

	}
	
}
