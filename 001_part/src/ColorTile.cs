/*
 * Paints six preview blocks from the colour set named by prefName, and ApplyColor makes that set
 * the active one.
 */
using UnityEngine;

[System.Serializable]
public class ColorTile : MonoBehaviour{
	public exSpriteFont label;
	public string prefName = string.Empty;
	public PreviewBlockClass c1,c2,c3,c4,c5,c6;
	private ColorManager colorManager;

	public virtual void Start(){
		colorManager = (ColorManager) FindObjectOfType(typeof(ColorManager));
		// When no manager is found here, the field stays null and ApplyColor later does nothing;
		// an empty prefName skips both the painting and the apply.
		if(colorManager == null) return;
		if(prefName == string.Empty) return;
		Debug.Log("Setting COLORS");
		ColorSet s = colorManager.GetColorsByName(prefName);
		c1.SetToColor32(s.c1);
		c2.SetToColor32(s.c2);
		c3.SetToColor32(s.c3);
		c4.SetToColor32(s.c4);
		c5.SetToColor32(s.c5);
		c6.SetToColor32(s.c6);
		
	}
	
	public virtual void ApplyColor(){
		if(colorManager == null) return;
		if(prefName != string.Empty) colorManager.SetColorsByName(prefName);
	}
}
