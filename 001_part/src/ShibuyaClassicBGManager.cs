/*
 * Runs a heart particle burst for each hype flare: Start stops emission, and Update stops it again
 * 0.5 seconds after SendHypeFlare starts it.
 */
using UnityEngine;

[System.Serializable]
public class ShibuyaClassicBGManager : MonoBehaviour
{
	public ParticleSystem heartStreamer;
	
	// Timing ==
	private float flareTimer;
	private float flareLength = 0.5f;
	
	// Use this for initialization
	public virtual void Start             ()
	{
		heartStreamer.enableEmission = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(flareTimer > 0)
		{
			flareTimer -= Time.deltaTime;
		
			if(flareTimer <= 0)
			{
				heartStreamer.enableEmission = false;
			}
		}
	}
	
	/// <summary>
	/// Calling again mid-burst resets the timer to the full length.
	/// </summary>
	public virtual void SendHypeFlare()
	{
		flareTimer = flareLength;
		heartStreamer.enableEmission = true;
	}


}
