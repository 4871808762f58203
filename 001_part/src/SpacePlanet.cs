/*
 * Builds a field of twinkling stars at start, drifts it endlessly, and spins and fades a flare
 * graphic on each hype flare. Start fills allStars with the template at index 0 and numStars
 * clones after it, parenting the clones to starParent. Update moves every entry, the template
 * included, by the scroll speeds and wraps each axis at the bounds. SendHypeFlare picks a random
 * start angle and restarts the 1.4-second flare timer that Update counts down.
 */
using UnityEngine;

[System.Serializable]
public class SpacePlanet : MonoBehaviour
{
	// OBJECT REFERENCES ============
	public GameObject starTemplate;
	public GameObject starParent;
	public GameObject flareHolder;
	
	public SpriteRenderer flareGraphic;
	
	// STARS!  ======================
	public int numStars = 100;
	
	public float minStarX = -384;
	public float maxStarX = 384;
	
	public float minStarY = -512;
	public float maxStarY = 512;
	
	public float starScrollPerSecondX = 1;
	public float starScrollPerSecondY = 4;
	
	// SPIN / FLARE ======================
	private int flareStartRotation = 30;
	private int flareEndRotation = -15;
	/// <summary>
	/// SendHypeFlare sets the end angle to start plus this value, so each flare turns through -45
	/// degrees.
	/// </summary>
	private int flareRotationDiff = -45;
	
	private float flareTimer;
	private float flareLength = 1.4f;
	private float flareFadeTime = 0.35f;
	
	
	// internal
	GameObject[] allStars;
	
	public virtual void SendHypeFlare()
	{ 
		flareTimer = flareLength;
		
		flareStartRotation = (int)Random.Range(0.0f, 360.0f);
		flareEndRotation = flareStartRotation + flareRotationDiff;
	}
	
	
	public virtual void Update             ()
	{
		// handle flare spin
		if(flareTimer > 0)
		{
			float flareElapsed = (1 - flareTimer/flareLength);
			float rotation = flareStartRotation + flareElapsed * (flareEndRotation - flareStartRotation);
				
			// Alpha ramps in over the first half of the flare, and the last 0.35 seconds scale it
			// down: with 0.7 s left, elapsed is 0.5 and alpha is 1; with 0.175 s left, alpha is
			// 0.5.
			float alpha = Mathf.Clamp(flareElapsed* 2, 0, 1);
				
			if(flareTimer < flareFadeTime)
				alpha = alpha * (flareTimer/flareFadeTime);
				
			flareHolder.transform.rotation = Quaternion.AngleAxis(rotation, new Vector3(0, 0, 1));
			flareGraphic.color = new Color(1,1,1,alpha);
				
			flareTimer -= Time.deltaTime;
		}
		
		
		// space star scroll
		int i = 0;
		
		float scrollAmtX = Time.deltaTime * starScrollPerSecondX;
		float scrollAmtY = Time.deltaTime * starScrollPerSecondY;
		
		float yVal = 0;
		float xVal = 0;
		// The bound is numStars + 1 to match the array built in Start, which includes the
		// template.
		for(i = 0; i < numStars + 1; i+=1)
		{
			// Scroll right
			xVal = allStars[i].transform.localPosition.x;
			xVal += scrollAmtX;
			
			// A star that passes one edge reappears at the opposite edge, so x 384.5 becomes -384.
			if(xVal < minStarX)
				xVal = maxStarX;
			else if(xVal > maxStarX)
				xVal = minStarX;
			
			allStars[i].transform.localPosition = new Vector3(xVal, allStars[i].transform.localPosition.y, allStars[i].transform.localPosition.z);
			
			// Scroll down
			yVal = allStars[i].transform.localPosition.y;
			yVal += scrollAmtY;
			
			if(yVal < minStarY)
				yVal = maxStarY;
			else if(yVal > maxStarY)
				yVal = minStarY;
			
			allStars[i].transform.localPosition = new Vector3(allStars[i].transform.localPosition.x, yVal, allStars[i].transform.localPosition.z);
		}
	}
	
	// Use this for initialization
	public virtual void Start             ()
	{
		flareGraphic.color = new Color(1,1,1,0);

		int i = 0;
		
		// Make stars
		
		System.Array.Resize(ref allStars, numStars + 1);
		allStars[0] = starTemplate;
		
		for(i = 0; i < numStars; i++)
		{
			// The random point is a world position, while the wrap bounds in Update apply to
			// localPosition under starParent.
			GameObject starObj = (GameObject)GameObject.Instantiate(starTemplate.gameObject, 
				new Vector3(minStarX + (maxStarX - minStarX) * Random.value, minStarY + (maxStarY - minStarY) * Random.value, starTemplate.transform.localPosition.z), Quaternion.identity);
	
			allStars[i+1] = starObj;
			starObj.transform.parent = starParent.gameObject.transform;
			
			
			TwinkleStarOptimized starScript = (TwinkleStarOptimized)starObj.GetComponent(typeof(TwinkleStarOptimized));
			if(starScript != null)
			{
				// randomize twinkle amounts
				float randTwinkleTime = Random.Range(1.0f, 4.0f);
				float randTwinkleOffset = Random.Range(0.0f, 4.0f);
	
				float randBrightness = Random.Range(0, 1.0f);
				// About 7% of stars keep a brightness from 0.93 to 1, and the rest map into 0.5 to
				// about 0.69, so 0.5 becomes 0.6.
				if(randBrightness >= 0.93f)
				{ }
				else
					randBrightness = 0.5f + (0.2f * randBrightness);
	
				starScript.SetBrightnessAndTwinkle(randBrightness, randTwinkleTime, randTwinkleOffset, 0.25f);
			}
		}
	}
}
