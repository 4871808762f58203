/*
 * Fades the exSprite and exSpriteFont components under this object by writing one alpha into their
 * colours. Awake collects them into two lists, SetAlpha sets an alpha at once, and StartAnimating
 * begins a linear fade that Update drives over fadeTime seconds, toward 1 when fadingIn is true
 * and toward 0 otherwise.
 */
using UnityEngine;

[System.Serializable]
public class SpriteEffects : MonoBehaviour {
	public UnityScript.Lang.Array spriteList = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array spriteFontList = new UnityScript.Lang.Array();
	
	// faders
	public float currentAlpha;
	public float fadeTime = 0.5f;
	public float timeElapsed;
	public bool animating = false;
	public bool fadingIn = true;
	private float originAlpha = 1; // normal opacity, set via code.
	private float targetAlpha; // apply current state to this alpha level

	public void Awake () {
	
		applyAlpha();
	
		// GetComponentsInChildren also returns components on this object itself, not only on its
		// children.
		Component[] tempSprites = gameObject.GetComponentsInChildren(typeof(exSprite));
		int i = 0;
		for( i = 0; i < tempSprites.Length; i++){
			exSprite esp = tempSprites[i] as exSprite;
			spriteList.Add(esp);
		}
		
		Component[] tempSpriteFonts = gameObject.GetComponentsInChildren(typeof(exSpriteFont));
		i = 0;
		for( i = 0; i < tempSpriteFonts.Length; i++){
			exSpriteFont esf = tempSpriteFonts[i] as exSpriteFont;
			spriteFontList.Add(esf);
		}
			
	}
	
	public void Start(){	
			
	}
	
	public void SetAlpha (float f){
		originAlpha = f;
		currentAlpha = f;
		applyAlpha();
	}
	
	public void Update () {
		
		if(animating){
			timeElapsed+=Time.deltaTime;
			// On reaching fadeTime the alpha snaps to exactly 1 or 0 and animating stops, so later
			// frames leave the colours alone.
			if(timeElapsed>=fadeTime){
				if(fadingIn) currentAlpha = 1;
				else currentAlpha = 0;
				applyAlpha();
				animating = false;
			}else{
				// The alpha is linear over fadeTime, e.g. 0.25 s into a 0.5 s fade-in gives 0.5.
				if(fadingIn) currentAlpha = timeElapsed/fadeTime;
				else currentAlpha = 1-(timeElapsed/fadeTime);
				applyAlpha();
			}
		}		
	}
	
	public void StartAnimating(){
		// Resetting timeElapsed restarts the fade from 0 or 1, not from the current alpha; set
		// fadingIn before calling to pick the direction.
		timeElapsed = 0;
		animating = true;
	}
	
	public void updateAlpha (){
		
	}
	
	/// <summary>
	/// Only the alpha channel changes, and each exSpriteFont gets the same alpha on both its top
	/// and bottom colours.
	/// </summary>
	public void applyAlpha(){
		foreach(exSprite sprite in spriteList){
			Color spriteColor = sprite.color;
			spriteColor.a = currentAlpha;
			sprite.color = spriteColor;
		}
		
		foreach(exSpriteFont sprite2 in spriteFontList){
			Color topColor = sprite2.topColor;
			topColor.a = currentAlpha;
			sprite2.topColor = topColor;
			Color botColor = sprite2.botColor;
			botColor.a = currentAlpha;
			sprite2.botColor = botColor;
		}
	}	
}
