/*
 * Logs a message and destroys its own game object when clicked.
 */
using UnityEngine;

[System.Serializable]
public class Clicktest : MonoBehaviour {
	
	public void Start () {
	
	}
	
	public void Update () {
	
	}
	
	public void OnMouseDown () {
		
		print("on click down");
		
		Destroy(gameObject);
	}
	
}
