/*
 * Colors a block sprite in one of two ways: by a palette index looked up in the scene's
 * ColorManager, or by an explicit Color32, which then blocks palette updates. It registers with
 * Messenger for "colors", so _ColorsUpdated re-applies the index when the palette changes;
 * OnEnable does the same.
 */
using UnityEngine;


public class PreviewBlockClass : MonoBehaviour {

	public exSprite bSprite;
	public int myColor = 0;
	private ColorManager colorManager;
	private bool usePresetColor;
	

	public new void Start (){
		bSprite =(exSprite)gameObject.GetComponent(typeof(exSprite));
		colorManager=(ColorManager)FindObjectOfType(typeof(ColorManager));
		
		
		Messenger.instance.Listen("colors",this);
	}		
		
	/// <summary>
	/// Indexes 1 to 6 pick color1 to color6, and 0 or any other value falls back to colorDead. The
	/// index is stored only when both ColorManager and the sprite are present.
	/// </summary>
	public new void setColor (int newColor){
		if(colorManager == null) return;
		if(bSprite == null) return;
		
		myColor = newColor;
		
		if(newColor == 0)
		{
			bSprite.color = colorManager.colorDead;
		}else if(newColor == 1)
		{
			bSprite.color = colorManager.color1;
		}else if(newColor == 2)
		{
			bSprite.color = colorManager.color2;
		}else if(newColor == 3)
		{	
			bSprite.color = colorManager.color3;
		}else if(newColor == 4)
		{	
			bSprite.color = colorManager.color4;
		}else if(newColor == 5)
		{
			bSprite.color = colorManager.color5;
		}else if(newColor == 6)
		{
			bSprite.color = colorManager.color6;
		}else{
			bSprite.color = colorManager.colorDead;
		}
	}
	
	public new void SetToColor32 ( Color32 c){
		// This flag is set before the sprite check, so palette updates stay blocked even if no
		// sprite is found.
		usePresetColor = true;
		if(bSprite == null)
		{
			bSprite =(exSprite)gameObject.GetComponent(typeof(exSprite));
			if(bSprite == null) return;	
		}
		
		Debug.Log ("BLOCK SETTING COLOR");
		
		bSprite.color = c;	
		
		
		
			
	}
	
	public new int getColor (){
		return myColor;
	}
	
	
	public new void _ColorsUpdated (MessageColorsUpdated msg){
		if(usePresetColor) return;
		setColor(myColor);	
		Debug.Log ("MESSAGECOLORSUPDATED RECEIVED");
	}	
	
	/// <summary>
	/// On first activation Unity runs OnEnable before Start, while colorManager is still null, so
	/// setColor returns early; it only takes effect on later re-enables.
	/// </summary>
	public new void OnEnable (){
		if(usePresetColor) return;
		setColor(myColor);	
	}
	
	public  new void Main (){}
}
