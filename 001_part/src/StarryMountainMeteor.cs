/*
 * Animates one meteor after StreakFrom places it. The meteor travels 600 units per second along
 * its own rotated x axis, fades in over the first 30% of the streak and out over the last 30%, and
 * is destroyed one second after the streak ends. Update does nothing until StreakFrom has run.
 */
using UnityEngine;

[System.Serializable]
public class StarryMountainMeteor : MonoBehaviour
{
	// Meteor motion and animation is controlled directly thru transform, this is our local motion controller
	private bool animating;
	private float xChangePerSecond = 600;
	
	private float streakTime = 2.0f;
	
	private float timeCounter;
	private float fadeTime;
	
	private SpriteRenderer mySprite;
	
	public virtual void StreakFrom(float pX, float pY, float _streakTime)
	{
		mySprite = (SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
		gameObject.transform.localPosition = new Vector3(pX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, pY, gameObject.transform.localPosition.z);
		animating = true;
		streakTime = _streakTime;
		timeCounter = 0;
		
		// set to invisible
		fadeTime = streakTime*0.3f;
		
		if(mySprite != null)
		{	
			Color mySpriteColor = mySprite.color;
			int alpha = 0;
			mySpriteColor.a = alpha;
			mySprite.color = mySpriteColor;
		}
		
		
		// Both ends of the range are -45, so each meteor adds a fixed -45 degree turn to its
		// current rotation.
		transform.Rotate(0, 0, Random.Range(-45, -45));
	}


	// Use this for initialization
	public virtual void Start             ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{ 
		if(animating)
		{
			timeCounter += Time.deltaTime;
			if(timeCounter > streakTime)
			{
				animating = false;
				
				Object.Destroy(gameObject, 1.0f); // allow for "hang" residual visuals
			}
			else
			{
				transform.Translate(Vector3.right * xChangePerSecond * Time.deltaTime);
				
				if(mySprite != null)
				{	
					// With streakTime 2, fadeTime is 0.6: alpha is 0.5 at 0.3 s, 1 in the middle
					// and 0.5 again at 1.7 s.
					float alpha = 1;
					if(timeCounter < fadeTime)
						alpha = timeCounter/fadeTime;
					else if(timeCounter > streakTime - fadeTime)
						alpha = ((streakTime-timeCounter)/fadeTime);
					
					Color newColor = mySprite.color;
					
					newColor.a = alpha;
					mySprite.color = newColor;
				}
							
			}
		}
	}
}
