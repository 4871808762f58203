/*
 * Keeps this GameObject alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DoNotDestroy : MonoBehaviour{
	public virtual void Awake(){
		DontDestroyOnLoad(gameObject);
	}
}
