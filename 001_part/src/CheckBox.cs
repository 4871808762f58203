/*
 * Toggles a checkbox look by activating one of two sprite objects: SetEmpty shows the empty
 * sprite, SetFull shows the full one and logs.
 */
using UnityEngine;

[System.Serializable]
public class CheckBox : MonoBehaviour {
	
	public exSprite emptySprite;
	public exSprite fullSprite;
	
	public void Start () {
	}
	
	public void SetEmpty () {
		emptySprite.gameObject.SetActive(true);
		fullSprite.gameObject.SetActive(false);
	}
	
	public void SetFull () {
		print("enabled checkbox!");
		emptySprite.gameObject.SetActive(false);
		fullSprite.gameObject.SetActive(true);
	}
}
