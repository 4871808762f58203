/*
 * A component whose Start and Update are both empty, so attaching it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class e : MonoBehaviour {
	
	public void Start () {
	
	}
	
	public void Update () {
		
	}
	
}
