/*
 * Pulses the size of every Bobber child when a hype flare is sent. Start records each child's x
 * scale. During the 1.3-second flare, Update multiplies those stored values by a factor that rises
 * from 1 to 1.4 over the first 10% of the flare and falls back to 1 over the rest. Stored scales
 * are matched to children by index, so the set and order of Bobber children must match what Start
 * saw.
 */
using UnityEngine;

[System.Serializable]
public class BokehBG : MonoBehaviour
{
	// Flare Scale
	private float flareScale = 1.4f;
	private float flareTimer;
	private float flareLength = 1.3f;
	
	// Hold previous scales
	float[] allObjectScales = new float[10];
		
	// Use this for initialization
	public virtual void Start             ()
	{
		// save all the scales
		Object[] objectsInBG = GetComponentsInChildren(typeof(Bobber));
		allObjectScales = new float[objectsInBG.Length];
		
		for(int bobberCounter = 0; bobberCounter < objectsInBG.Length; bobberCounter++)
		{
			Bobber thisBobber = objectsInBG[bobberCounter] as Bobber;
			allObjectScales[bobberCounter] = thisBobber.gameObject.transform.localScale.x;
		}
	}
	
	// Update is called once per frame
	public virtual void Update              (){
		
		if(flareTimer > 0)
		{
			flareTimer = Mathf.Clamp(flareTimer-Time.deltaTime, 0, flareLength); // recover the next length of flaretime
			
			float scalePercent = (1 - flareTimer/flareLength);
			float snapPercent = 0.1f;
			
			// for the first %, lerp a -> b, then b->a for a quick snap.
			if(scalePercent < snapPercent)
				scalePercent = scalePercent / snapPercent;
			else
				scalePercent = 1- ((scalePercent-snapPercent)/(1-snapPercent));
				
			if(flareTimer <= 0)
				scalePercent = 0;
			
			
			// For example, flareTimer 1.235 gives scalePercent 0.05, rescaled to 0.5, so the
			// factor is 1.2; at zero the factor is exactly 1.
			float thisScale = 1 + scalePercent * (flareScale -1);
			
				
			Object[] objectsInBG = GetComponentsInChildren(typeof(Bobber));
			
			for(int bobberCounter = 0; bobberCounter < objectsInBG.Length; bobberCounter++)
			{
				Bobber thisBobber = objectsInBG[bobberCounter] as Bobber;
				
				// Both x and y are set from the stored x scale.
				float myScale = thisScale * allObjectScales[bobberCounter];
				
				thisBobber.gameObject.transform.localScale = new Vector3(myScale, thisBobber.gameObject.transform.localScale.y, thisBobber.gameObject.transform.localScale.z);
				
				myScale = thisScale * allObjectScales[bobberCounter];
				
				thisBobber.gameObject.transform.localScale = new Vector3(thisBobber.gameObject.transform.localScale.x, myScale, thisBobber.gameObject.transform.localScale.z);
				
			}
			
			
		}
		
	}
	
	public virtual void SendHypeFlare()
	{
		flareTimer = flareLength;
	}
}
