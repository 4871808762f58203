/*
 * Drives the arcade mode chooser screen. The progress panel starts hidden, ToProgress shows it, OK
 * on it hides it again, and pressing a speed tile loads the Game scene. Panels switch at once with
 * SetActive, and the animation-completed callbacks only log.
 */
using UnityEngine;

[System.Serializable]
public class ArcadeChooserManager : MonoBehaviour
{
	// Game speed
	public GameObject speedContentHolder;
	
	// Progress
	public GameObject progressContentHolder;
	
	private float transitionTime = 0.3f;
	
	// Game speed
	private int speedChooserStageY = 1000;
	public exSpriteFont gameSpeedText;
	
	private int progressStageY;
	
	
	// Use this for initialization
	public virtual void Start             ()
	{
		// Set up initial settings
		SetInitialPosition();
	}
	
	public virtual void SetInitialPosition             ()
	{
		progressContentHolder.SetActive(false);
	}
	
	// Events
	public virtual void SpeedTilePressed             ()
	{
		// transition to game
		ToGame();
	}
	
	/// <summary>
	/// Hiding the progress panel is all ToSpeedChooser does, and speedContentHolder is never
	/// toggled, so the speed tiles stay as the scene set them.
	/// </summary>
	public virtual void ProgressOKPressed             ()
	{
		// transition to speed
		ToSpeedChooser();
	}
	
	
	
	// =================
	// = TRANSITIONING =
	// =================
	public virtual void ToGame             ()
	{
		// go to game
		Application.LoadLevel("Game");
	}
	
	public virtual void ToSpeedChooser             ()
	{
		Debug.Log ("ToSpeedChooser");
		
		progressContentHolder.SetActive(false);
	}
	
	public virtual void ToProgress             ()
	{
		Debug.Log ("ToProgress");
		
		progressContentHolder.SetActive(true);
	}
	
	public virtual void ProgressAnimationCompleted             (){
		Debug.Log ("Progress animation completed");
	}
	public virtual void SpeedChooserAnimationCompleted             (){}
	
}
