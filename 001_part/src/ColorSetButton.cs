/*
 * Shows a palette's first four colors and its name on a button; ApplyColor passes the palette to
 * the scene's ColorManager, which stores and saves it.
 */
using UnityEngine;

[System.Serializable]
public class ColorSetButton : MonoBehaviour {
	public exSpriteFont label;
	public string prefName = string.Empty;
	public PreviewBlockClass c1;
	public PreviewBlockClass c2;
	public PreviewBlockClass c3;
	public PreviewBlockClass c4;
	public ColorSet cSet; 
	private ColorManager colorManager;

	public virtual void Start () {
		// Without an assigned set, the previews and label keep whatever they already show.
		if (cSet == null) {
			return;
		}
		UpdateFromSet();	
	}
	
	public virtual void UpdateFromSet () {
		c1.SetToColor32(cSet.c1);
		c2.SetToColor32(cSet.c2);
		c3.SetToColor32(cSet.c3);
		c4.SetToColor32(cSet.c4);
		label.text = cSet.displayName;
	}
	
	public virtual void ApplyColor () {
		Debug.Log("ColorSetButton ApplyColor");
		colorManager = (ColorManager) FindObjectOfType(typeof(ColorManager));
		if (colorManager == null) {
			Debug.Log("Could not find color manager");
		} else if (cSet != null) {
			colorManager.SetColorsFromSet(cSet);
			Debug.Log(string.Empty + cSet.c1.r + " " + cSet.c1.g + " ");
		}
		return;
	}
	
}
