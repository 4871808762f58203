/*
 * Fills this object with twinkling stars once at start and spawns meteors at random while running.
 * Stars are clones of the template placed at random inside the star bounds and parented to this
 * object, and nothing here moves them after Start. Each frame rolls for a meteor, with much higher
 * odds for half a second after SendHypeFlare.
 */
using UnityEngine;

[System.Serializable]
public class StarryMountainDynamic : MonoBehaviour
{
	// OBJECT REFERENCES ============
	public GameObject starTemplate;
	public GameObject meteorTemplate;
	
	
	// STARS!  ======================
	public int numStars = 100;
	
	public float minStarX = -384;
	public float maxStarX = 384;
	
	public float minStarY = -512;
	public float maxStarY = 512;
	
	// METEORS =======================
	public float minMeteorStartX = -384;
	public float maxMeteorStartX;
	
	public float minMeteorStartY;
	public float maxMeteorStartY = 512;
	
	
	public float meteorChance = 200;
	
	private float meteorChanceFlare = 5;
	private float meteorFlareTimer;
	private float meteorFlareDuration = 0.5f;

	GameObject[] allStars; // internal
	
	// Use this for initialization
	public virtual void Start             ()
	{
		
		int i = 0;
		
		// Make stars
		
		System.Array.Resize(ref allStars, numStars + 1);
		allStars[0] = starTemplate;
		
		for(i = 0; i < numStars; i++)
		{
			GameObject starObj = (GameObject)GameObject.Instantiate(starTemplate.gameObject, 
				new Vector3(minStarX + (maxStarX - minStarX) * Random.value, minStarY + (maxStarY - minStarY) * Random.value, starTemplate.transform.localPosition.z), Quaternion.identity);
	
			allStars[i+1] = starObj;
			starObj.transform.parent = gameObject.transform;
			
			
			TwinkleStarOptimized starScript = (TwinkleStarOptimized)starObj.GetComponent(typeof(TwinkleStarOptimized));
			if(starScript != null)
			{
				// randomize twinkle amounts
				float randTwinkleTime = Random.Range(1.0f, 4.0f);
				float randTwinkleOffset = Random.Range(0.0f, 4.0f);
	
				// Squaring 0.3 to 1 gives brightness 0.09 to 1 and favours dimmer stars, so 0.5
				// becomes 0.25.
				float randBrightness = Random.Range(0.3f, 1.0f);
				randBrightness = Mathf.Pow (randBrightness, 2);
	
				starScript.SetBrightnessAndTwinkle(randBrightness, randTwinkleTime, randTwinkleOffset, 0.1f);
			}
		}
	}
	
	public virtual void SendHypeFlare()
	{ 
		meteorFlareTimer = meteorFlareDuration;
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{ 
		float mChance = meteorChance;
		
		if(meteorFlareTimer > 0)
		{
			mChance = meteorChanceFlare;
			meteorFlareTimer -= Time.deltaTime;
			
			if(meteorFlareTimer <= 0) // if complete, update to 0 now
				meteorFlareTimer = 0;
				
		}
		
		// The float roll truncates to 0 only when it is below 1, so the chance per frame is 1 in
		// mChance: 1 in 200 normally, about one meteor every 3.3 seconds at 60 fps, and 1 in 5
		// during a flare.
		int meteorRoll = (int)Random.Range(0, mChance);
		
		if(meteorRoll == 0)
		{
			GameObject meteorObj = (GameObject)GameObject.Instantiate(meteorTemplate.gameObject);
			
			StarryMountainMeteor meteorScript = (StarryMountainMeteor)meteorObj.GetComponent(typeof(StarryMountainMeteor));
			if(meteorScript != null)
			{
		   // Random start point
				float startX = Random.Range(minMeteorStartX, maxMeteorStartX);
		 
				float startY = Random.Range(minMeteorStartY, maxMeteorStartY);
		 
				float randStreakTime = Random.Range(1, 2.5f);
		 
				meteorScript.StreakFrom(startX, startY, randStreakTime);
			}
		}
	}
}
