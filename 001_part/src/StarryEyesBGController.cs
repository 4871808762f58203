/*
 * Makes a pair of eyelid sprites blink. Both start with zero height, and Update raises them to
 * full height for 0.4 seconds after each wait, then draws a new wait of 2 to 10 seconds. Heights
 * are only ever 0 or 1, never in between.
 */
using UnityEngine;

[System.Serializable]
public class StarryEyesBGController : MonoBehaviour
{
	// OBJECT REFERENCES ============
	public SpriteRenderer eyelidA;
	public SpriteRenderer eyelidB;

	private float blinkSpacingTimeMin = 2;
	private float blinkSpacingTimeMax = 10;
	private float blinkSpacingTime = 5; // currentish
	private float blinkTime = 0.4f;
	
	/// <summary>
	/// Starting at 3 against the first 5-second spacing, the first blink comes about 2 seconds in.
	/// </summary>
	private float blinkTimer = 3;	
	
	
	// Use this for initialization
	public virtual void Start             ()
	{
		// Set up eye objects
		eyelidA.gameObject.transform.localScale = new Vector3(eyelidA.gameObject.transform.localScale.x, 0, eyelidA.gameObject.transform.localScale.z);
		eyelidB.gameObject.transform.localScale = new Vector3(eyelidB.gameObject.transform.localScale.x, 0, eyelidB.gameObject.transform.localScale.z);		
	}	

	// Update is called once per frame
	public virtual void Update             ()
	{ 
		// Timing
		blinkTimer += Time.deltaTime;
		
		float eyeLidHeight = 0;
		// After the wrap the timer is 0, so the next blink starts once blinkSpacingTime seconds
		// have passed.
		if(blinkTimer > (blinkSpacingTime + blinkTime)) // finished, wrap around!
		{
			blinkTimer = 0;
			eyeLidHeight= 0;
			blinkSpacingTime = Random.Range(blinkSpacingTimeMin, blinkSpacingTimeMax);
		}
		else if(blinkTimer < blinkSpacingTime) // not yet blinky time
		{
			eyeLidHeight = 0;
		}
		else // Blink!
		{
			eyeLidHeight = 1.0f;
		}
		
		eyelidA.gameObject.transform.localScale = new Vector3(eyelidA.gameObject.transform.localScale.x, eyeLidHeight, eyelidA.gameObject.transform.localScale.z);
		eyelidB.gameObject.transform.localScale = new Vector3(eyelidB.gameObject.transform.localScale.x, eyeLidHeight, eyelidB.gameObject.transform.localScale.z);
	}
}
