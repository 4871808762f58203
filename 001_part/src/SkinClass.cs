/*
 * Component whose Start and Update bodies are empty, adding no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class SkinClass : MonoBehaviour {
	public void Start (){
	
	}
	
	public void Update (){
		
	}
}
