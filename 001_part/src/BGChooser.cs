/*
 * Tells the scene's BGManager to reapply the saved background each time BGChanged is called.
 */
using UnityEngine;

[System.Serializable]
public class BGChooser : MonoBehaviour
{
	public BGManager bgm;
	
	
	// Use this for initialization
	public virtual void Start             ()
	{
		bgm = (BGManager)FindObjectOfType(typeof(BGManager));
	}
	
	public virtual void BGChanged             (){
		
		Debug.Log ("BG CHANGED");
		
		// Looks again in case BGChanged runs before Start or the manager appeared later.
		if(bgm == null)
			bgm = (BGManager)FindObjectOfType(typeof(BGManager));
		
		if(bgm != null)
			bgm.SetBackgroundFromPrefs();
	}
}
