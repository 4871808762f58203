/*
 * Shows the four current colours of the ColorManager on four preview blocks. It refreshes them
 * when it starts, each time it is enabled, and from _ColorsUpdated after registering on the
 * "colors" channel with Messenger.
 */
using UnityEngine;

[System.Serializable]
public class ColorSetCurrentPreview : MonoBehaviour{
	public exSpriteFont label;
	public string prefName = string.Empty;
	public PreviewBlockClass c1,c2,c3,c4;
	private ColorManager colorManager;

	public virtual void Start () {
		Messenger.instance.Listen("colors" , this);
		UpdateColors();
	}

	public virtual void OnEnable () {
		UpdateColors();
	}

	public virtual void UpdateColors () {
		// The manager is looked up again on every refresh; if none exists, the blocks keep their
		// old colours.
		colorManager = (ColorManager) FindObjectOfType(typeof(ColorManager));
		if(colorManager == null) Debug.Log("Could not find color manager");
		else{
			c1.SetToColor32(colorManager.color1);
			c2.SetToColor32(colorManager.color2);
			c3.SetToColor32(colorManager.color3);
			c4.SetToColor32(colorManager.color4);
		}
	}
	
	public virtual void _ColorsUpdated(MessageColorsUpdated msg){
		UpdateColors();
		Debug.Log("MESSAGECOLORSUPDATED RECEIVED");
	}

}
