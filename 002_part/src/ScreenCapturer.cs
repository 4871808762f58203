/*
 * Grabs a screen-wide square of the rendered frame and passes it, with a fixed caption, to a
 * Facebook or Twitter share; each Share method runs its own capture coroutine.
 */
using UnityEngine;
using System.Collections;

public class ScreenCapturer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShareFacebook() {
		StartCoroutine(CaptureScreenFacebook());
	}

	public void ShareTwitter() {
		StartCoroutine (CaptureScreenTwitter());
	}
	
	public IEnumerator CaptureScreenFacebook() {
		// Waiting for the end of the frame keeps ReadPixels from capturing a half-rendered image.
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(Screen.width, Screen.width, TextureFormat.RGB24, false);
		// The square covers rows Screen.height-Screen.width up to the top edge; on a 1080x1920
		// screen that is y 840 to 1920.
		tex.ReadPixels(new Rect(0, Screen.height-Screen.width, Screen.width, Screen.width), 0, 0, false);
		tex.Apply();
		
		SPShareUtility.FacebookShare ("My latest stats in #ShibuyaGrandmaster", tex);
	}

	public IEnumerator CaptureScreenTwitter() {
		yield return new WaitForEndOfFrame();
		Debug.Log ("ShareTwitter, screen coords are: " + Screen.width + ", " + Screen.height);
		Texture2D tex = new Texture2D(Screen.width, Screen.width, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, Screen.height-Screen.width, Screen.width, Screen.width), 0, 0, false);
		tex.Apply();
			
		string message = "My latest stats in #ShibuyaGrandmaster @stats_game_example";
		SPShareUtility.TwitterShare (message, tex);
	}
}
