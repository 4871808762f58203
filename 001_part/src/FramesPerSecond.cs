/*
 * Averages the frame rate over each updateInterval and writes it to myText with two decimals, then
 * clears the running totals.
 */
using UnityEngine;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour {

	public float updateInterval = 0.1f;
	private float accum = 0f;
	private int frames = 0;
	private float timeleft;
	
	public TextMesh myText;

	public virtual void Start() {
		timeleft = updateInterval;
	}

	public virtual void Update() {
		timeleft -= Time.deltaTime;
		// This adds one frame's rate, so with timeScale 1 and deltaTime 0.02 it adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		if( timeleft <= 0f ) {
			myText.text = "" + (accum/frames).ToString("f2");

			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
