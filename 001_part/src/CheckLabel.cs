/*
 * Only holds a checkbox, a font label and a preference name.
 */
using UnityEngine;

[System.Serializable]
public class CheckLabel : MonoBehaviour {
	
	public CheckBox checkBox;
	public exSpriteFont label;
	
	public string prefName = "";
	
	public void Start () {
	}
}
