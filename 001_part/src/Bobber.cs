/*
 * Moves the object's local x and y back and forth around the position saved in Start, each axis on
 * its own cosine cycle with optional holds at the two extremes. Update offsets from those saved
 * values, and it skips an axis whose distance or cycle length is not positive.
 */
using UnityEngine;

public class Bobber : MonoBehaviour {
	
	public float xShuffleDistance = 30.0f;
	public float xCycleSeconds = 1.0f;
	public float xEndsPause = 0.0f;
	
	public float yShuffleDistance = 0f;
	public float yCycleSeconds = 0f;
	public float yEndsPause = 0f;
	
	/// <summary>
	/// Added to the clock for both axes, so it shifts the phase of x and y together.
	/// </summary>
	public float timeOffset = 0f;
	
	float originalX, originalY;

	// Use this for initialization
	public virtual void Start () {
		originalX = gameObject.transform.localPosition.x;
		originalY = gameObject.transform.localPosition.y;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (xCycleSeconds > 0 && xShuffleDistance > 0) {
			float t = Mathf.Repeat (Time.time + timeOffset, xCycleSeconds + 2 * xEndsPause);
			if (xEndsPause > 0) {
				// The leading pause clamps the phase to 0, holding at +distance. For example, with
				// cycle 1 and pause 0.5, the period is 2, and t 0.3 gives phase 0.
				if (t < xEndsPause + xCycleSeconds / 2.0f) {
					t = Mathf.Clamp (t - xEndsPause, 0, xCycleSeconds / 2.0f);
				} else {
					// The middle pause holds at phase cycle/2, which is -distance. For example, t
					// 1.2 gives 0.2, which is clamped up to 0.5.
					t = Mathf.Clamp (t - 2 * xEndsPause, xCycleSeconds / 2.0f, xCycleSeconds);
				}
			}
			float x = t / xCycleSeconds * Mathf.PI * 2;
			
			float newX = originalX + Mathf.Cos(x) * xShuffleDistance;
			
			// Only x is replaced, so the y motion and z are kept.
			Vector3 pos = gameObject.transform.localPosition;
			pos.x = newX;
			gameObject.transform.localPosition = pos;
		}
		
		if (yCycleSeconds > 0 && yShuffleDistance > 0) {
			float t = Mathf.Repeat (Time.time + timeOffset, yCycleSeconds + 2 * yEndsPause);
			if (yEndsPause > 0) {
				if (t < yEndsPause + yCycleSeconds / 2.0f) {
					t = Mathf.Clamp (t - yEndsPause, 0, yCycleSeconds / 2.0f);
				} else {
					t = Mathf.Clamp (t - 2 * yEndsPause, yCycleSeconds / 2.0f, yCycleSeconds);
				}
			}
			float y = t / yCycleSeconds * Mathf.PI * 2;
			
			float newY = originalY + Mathf.Cos(y) * yShuffleDistance;
			
			Vector3 pos = gameObject.transform.localPosition;
			pos.y = newY;
			gameObject.transform.localPosition = pos;
		}
	}
}
