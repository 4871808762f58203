/*
 * The same two-object checkbox as CheckBox, but over plain GameObjects. SetEnabled sends true to
 * SetFull and false to SetEmpty, and each turns one object on and the other off.
 */
using UnityEngine;

[System.Serializable]
public class CheckBoxB : MonoBehaviour {
	
	public GameObject emptySprite;
	public GameObject fullSprite;
	
	public void Start () {
	}
	
	public void SetEnabled (bool which) {
		if(which) SetFull();
		else SetEmpty();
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
