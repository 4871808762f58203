/*
 * Turns its object in steps, not smoothly: every interval seconds it rotates degrees about the X
 * axis.
 */
using UnityEngine;

[System.Serializable]
public class ChunkyRotator : MonoBehaviour {
	public float interval = 1.0f;
	public int degrees = 5;
	
	private float timer;
	
	public ChunkyRotator () {
		timer = interval;
	}
	
	public void Start () {
		// Reset here so the countdown uses the interval set in the Inspector.
		timer = interval;
	}
	
	public void Update () {
		
		timer -= Time.deltaTime;
		
		if(timer <= 0){
			gameObject.transform.Rotate(Vector3.right * degrees);
			// Reset rather than carried over, so a long frame still gives at most one step.
			timer = interval;
		}
	}
}
