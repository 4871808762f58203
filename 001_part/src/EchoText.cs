/*
 * Copies another TextMesh's text into this object's TextMesh each time this object becomes
 * visible.
 */
using UnityEngine;

[System.Serializable]
public class EchoText : MonoBehaviour{

	private TextMesh myText;
	public TextMesh textToEcho;
	
	public virtual void Start(){
		myText = GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public virtual void OnBecameVisible () {
		myText.text = textToEcho.text;
	}

}
