/*
 * Drives a configurable menu button: a press shrinks it, and a release plays a sound and runs
 * Apply. Apply performs the flagged special actions, writes a preference, sends a message, then
 * either loads a scene or swaps to nextButton. showSelf and hideSelf write the PlayerPrefs keys
 * that Start later reads to decide visibility. Dragging beyond 100 pixels cancels a press, and
 * animatePressed blocks further clicks.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MenuButton : MonoBehaviour
{
	public string levelToLoad;
	public GameObject nextButton;
	
	public string prefName;
	public float prefValue;
	
	public string prefOnPressName;
	public float prefOnPressValue;


	public string myMessage;
	public GameObject messageTarget;
	
	public string prefBoolName;
	public int prefBoolInt;
	
	public bool clickAborted;
	public Vector3 firstMousePosition;
	private bool paused;
	
	public string prefNewTagName;
	public bool selectSound;
	
	public bool noSound;
	
	public bool showLeaderboards;
	public bool takeScreenshot;	
	public bool showTutorialMovie1;	
	public bool showGameplayMovie1;	
	public bool showShibuyaSite;	
	public bool showEveryPlay;	
	public bool uploadEveryPlay;	
	
	public bool buyEverything;
	public bool restorePurchases;
	
	public bool previewSong;
	public bool buySong;
	public bool canAutoApply;

		
	//animation based opperations
	private float originScaleX;
	private float originScaleY;
	private bool buttonIsDown;

	public void Start () 
	{
		// Visibility is decided only when prefName is set, because the else branches belong to the
		// inner check. The button hides when the stored float differs from prefValue (a missing
		// key reads as 0) or when prefBoolName is set and not 1. Otherwise showSelf rewrites both
		// keys.
		if( !String.IsNullOrEmpty(prefName ))
			if( prefValue != PlayerPrefs.GetFloat( prefName ) )
			{
				print("player prefs "+prefName+" is: " + PlayerPrefs.GetFloat( prefName ) );
					
				hideSelf();
			}
			else if( !String.IsNullOrEmpty(prefBoolName) && PlayerPrefs.GetInt(prefBoolName) != 1)
				hideSelf();
			else
				showSelf();

		// Taken after the visibility check, so SetUpState restores this resting scale.
		originScaleX =  transform.localScale.x;
		originScaleY =  transform.localScale.y;
	}
	
	public bool IsButtonDown()
	{
		return buttonIsDown;
	}
	
	public void OnMouseDrag()
	{
		if (paused)
			return;		

		// Distance in screen pixels from the position saved in OnClickDown; beyond 100, the click
		// is aborted and the button restored.
		if ((Input.mousePosition-firstMousePosition).magnitude <=100)
		{
		}
		else
		{
			clickAborted = true;
			SetUpState();
		}
		
	}
	
	public void SetDownState()
	{
		buttonIsDown = true;
		
		StopExternalAnimations();
		
		// Both axes shrink to 96%, so a scale of 1.0 becomes 0.96, and any ScaleBounce is stopped
		// during the press.
		float scalar = 0.96f ;
		transform.localScale = new Vector3(transform.localScale.x * scalar, transform.localScale.y, transform.localScale.z) ;
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * scalar, transform.localScale.z) ;
	}
	
	public void SetUpState()
	{
		buttonIsDown = false;
		
		transform.localScale = new Vector3(originScaleX, transform.localScale.y, transform.localScale.z) ;
		transform.localScale = new Vector3(transform.localScale.x, originScaleY, transform.localScale.z) ;
		
		ResumeExternalAnimations();
	}
	
	public void OnClickDown() 
	{
		if (paused)
			return;		

		SetDownState();
		
		clickAborted = false;
		firstMousePosition = Input.mousePosition;
	}
	
	
	public void OnClickUp() 
	{

		// Restored before the paused and aborted checks, so the button never stays shrunk.
		SetUpState();

		if (paused)
			return;		
		

		if (clickAborted)
			return;
		
		print("MENU BUTTON CLICK UP");
		if(FindObjectOfType(typeof(SoundManager))){
			// Sound plays only if a SoundManager exists; selectSound takes priority over noSound.
			if (selectSound)
				new MessagePlaySound("sfx_select");
			else if (!noSound)
				new MessagePlaySound("sfx_button");		
		}
		
		Apply();
	}	
    
    
    /// <summary>
    /// Simulates a press from code: shrinks for 0.05 seconds, then applies, with no sound and no
    /// paused check.
    /// </summary>
    public IEnumerator ExternalPress () {
        SetDownState();
        yield return new WaitForSeconds (0.05f);
        SetUpState();
        Apply();
    }
    
    public void SwipeTileApply(){
    		// Unlike OnClickUp, this does not check for a SoundManager first.
    		if (!selectSound)
				new MessagePlaySound("sfx_button");
			else
				new MessagePlaySound("sfx_select");
        
        Apply();
    }
    
	
	public void Apply()
	{
		// Flagged special actions run first, in this fixed order, before the preference write, the
		// message and the scene change.
		if( showShibuyaSite )
        	SpecialFunctionLoadShibuyaSite();

		if( showLeaderboards )
        	specialFunctionLeaderboards();
        	
       	if( takeScreenshot )
       		specialFunctionTakeScreenshot();
       		
       	if( showTutorialMovie1 )
       		SpecialFunctionShowTutorialMovie1();
       		
       	if( showGameplayMovie1 )
       		SpecialFunctionShowGameplayMovie1();
       	
       	if( buyEverything )
       		SpecialFunctionBuyEverything();
        	
       	if( restorePurchases )
       		SpecialFunctionRestorePurchases();

       	if( previewSong )
       		SpecialFunctionPreviewSong();

       	if( buySong )
       		SpecialFunctionBuySong();



		if( !String.IsNullOrEmpty(prefOnPressName ))
		{
			PlayerPrefs.SetFloat(prefOnPressName, prefOnPressValue);
		}
		

		if (myMessage != String.Empty && messageTarget != null)
			messageTarget.SendMessage(myMessage);	

		// A scene load takes precedence; nextButton is used only when levelToLoad is empty.
		if( !String.IsNullOrEmpty(levelToLoad))
		{
			// Resets the named new-content tag to 0 whenever this button leads to a scene.
			if( prefNewTagName != String.Empty)
				PlayerPrefs.SetInt(prefNewTagName, 0 );
				
			Application.LoadLevel(levelToLoad);
		}

		else if (nextButton)
		{
			// Hides this button and shows nextButton, whose showSelf writes its keys so the swap
			// can persist through Start.
			hideSelf();
			((MenuButton)nextButton.GetComponent(typeof(MenuButton))).showSelf();
		}
	}
	
	public void hideSelf()
	{
		gameObject.active = false;
		
		// Set to 0 so that a later Start check on prefBoolName hides the button again.
		if( !String.IsNullOrEmpty(prefBoolName) )
		PlayerPrefs.SetInt(prefBoolName, 0 );
	}
	
	public void showSelf()
	{
		gameObject.active = true;
		
		if( !String.IsNullOrEmpty(prefName) )
		PlayerPrefs.SetFloat(prefName, prefValue );

		if( !String.IsNullOrEmpty(prefBoolName) )
		PlayerPrefs.SetInt(prefBoolName, 1 );
	}
	
	public void animatePressed()
	{
		// Afterwards, clicks and drags are ignored, though OnClickUp still restores the scale.
		paused = true;
	}

	public void onLevelAnimateDone()
	{
		Application.LoadLevel(levelToLoad);	
	}
	
	public void StopExternalAnimations()
	{
		// ScaleBounce is optional; buttons without it skip this.
		ScaleBounce anim = (ScaleBounce)gameObject.GetComponent(typeof(ScaleBounce));
		
		if( anim != null )
			anim.StopBouncing();
	}
		
	public void ResumeExternalAnimations()
	{
		ScaleBounce anim = (ScaleBounce)gameObject.GetComponent(typeof(ScaleBounce));

		if( anim != null )
			anim.StartBouncing();
	}

	public void specialFunctionLeaderboards()
    {
    	GoogleManagerJS googleManager = (GoogleManagerJS)FindObjectOfType(typeof(GoogleManagerJS));
    	googleManager.gameObject.SendMessage("ShowLeaderboards");
    }
    
    public void specialFunctionTakeScreenshot()
    {
    	// Only logs; no capture happens.
    	Debug.Log("take screenshot");
    }
    
    public void SpecialFunctionShowTutorialMovie1()
    {
        // Plays full screen over black, with full playback controls.
        Handheld.PlayFullScreenMovie ("Shibuya Help E 720.mov", Color.black, FullScreenMovieControlMode.Full);   
    }
    
    public void SpecialFunctionShowGameplayMovie1()
    {
        Handheld.PlayFullScreenMovie ("shibuya gameplay video.mov", Color.black, FullScreenMovieControlMode.Full);   
    }
    
    public void SpecialFunctionLoadShibuyaSite()
    {
	   Application.OpenURL("http://studio.example/shibuyahd");
	}
	
	public void SpecialFunctionBuyEverything()
	{
    	PurchaseManager purchaseManager = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
    	purchaseManager.ManageBuyEverything();
	}
	
	public void SpecialFunctionRestorePurchases()
	{
    	PurchaseManager purchaseManager = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
    	purchaseManager.ManageRestorePurchases();
	}
	
	public void SpecialFunctionBuySong()
	{
    	PurchaseManager purchaseManager = (PurchaseManager)FindObjectOfType(typeof(PurchaseManager));
    	// Does nothing when no PurchaseManager is in the scene.
    	if( purchaseManager )
    		purchaseManager.ManageBuySongWithID("music_eight_2_eight");
	}		

	public void SpecialFunctionPreviewSong()
	{
    	SoundManager soundManager = (SoundManager)FindObjectOfType(typeof(SoundManager));
    	if( soundManager )
	    	soundManager.PreviewSong("music_eight_2_eight");
	}
}
