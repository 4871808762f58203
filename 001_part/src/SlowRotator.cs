/*
 * Turns its object about its local X axis at two degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class SlowRotator : MonoBehaviour {
	
	public void Start (){
		
	}
		
	public void Update (){
	gameObject.transform.Rotate(Vector3.right * Time.deltaTime * 2);
	}
}
