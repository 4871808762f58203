/*
 * Flickers a sprite like lightning: each flash sets its alpha to flashTime / 0.5 and fades it to
 * zero, so a normal flash starts at 0.1 to 0.2 alpha. When a flash ends, HandleNextFlash either
 * chains another flash (60% chance) or waits 8 to 15 seconds. A hype flare forces a brighter flash
 * plus one certain follow-up.
 */
using UnityEngine;

[System.Serializable]
public class BGRainfall : MonoBehaviour
{
	public SpriteRenderer flashGraphic;

	// Timing ==
	private float nextFlashTimer = 1;
	private float flashTime;
	private float maxFlashTime = 0.5f;
	private bool maxFlashFollowUp;


	public virtual void Awake()
	{
	}

	
	// Use this for initialization
	public virtual void Start             ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{	
		if(flashTime > 0)
		{
			flashTime -= Time.deltaTime; if(!(flashTime >= 0)){ flashTime = 0;};		
			float _flashPercentage = flashTime / maxFlashTime;
			flashGraphic.color = new Color(1, 1, 1, _flashPercentage);
		}
		else
		{
			if(nextFlashTimer > 0)
			{
				nextFlashTimer -= Time.deltaTime;
		
				if(nextFlashTimer <= 0)
				{
					Flash ();
				}
			}
		
			// This runs on the frame a wait runs out, right after Flash, and also after a flash
			// has faded while no new wait is set.
			if(nextFlashTimer <= 0)
			{
				HandleNextFlash ();
			}
		}
	}

	public virtual void SendHypeFlare()
	{
		Debug.Log("Rainall hype flare");
		MaxFlash();
	}
	
	public virtual void MaxFlash()
	{
		flashTime = 0.15f;
		maxFlashFollowUp = true;
		nextFlashTimer = 0;
	}
		
	public virtual void Flash()
	{
		flashTime = Random.Range(0.05f, 0.1f);
	}
	
	
	public virtual void HandleNextFlash()
	{
		if(maxFlashFollowUp || Random.Range (0.0f, 5) >= 2)
		{
			maxFlashFollowUp = false;
			Flash ();
		}
		else{
			nextFlashTimer = Random.Range(8.0f, 15.0f);
		}
	}
}
