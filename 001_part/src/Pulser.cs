/*
 * Scales the object's x and y each frame in one of two modes, leaving z as it is. Breath mode
 * rises linearly from 1 to pulseScale and back over breathLength. Heart mode waits pulsePerMin
 * seconds, jumps to pulseScale, then shrinks linearly to restScale over pulseLength.
 */
using UnityEngine;

public class Pulser : MonoBehaviour {

	private float breathTimer=0;
	private float pulsePerMin=0.4f;
	private float pulseLength=0.30f;
	private float breathLength=1.15f;
	private float pulseOffTimer;
	private float pulseOnTimer;
	private float restScale=1;
	public float pulseScale=1.25f;
	public PulseType pulseType=PulseType.PulseHeart;
	private bool pulseOn;

	public new void Start (){
		pulseOffTimer=pulsePerMin;
		pulseOnTimer=pulseLength;
	}
	
	public new void Update (){
		if(pulseType== PulseType.PulseBreath)
		{
			breathTimer+= Time.deltaTime;
			// Wraps the timer back into the cycle; with breathLength 1.15, a timer of 1.2 becomes
			// 0.05.
			if(breathTimer>breathLength)
				breathTimer%= breathLength;

			float scale=1;
			
			if(breathTimer<= breathLength/2)
				scale=1 + ((pulseScale-1)*breathTimer/(breathLength/2));
			else
				scale=1 + ((pulseScale-1)*(breathLength- breathTimer)/(breathLength/2));
			
			
			Vector3 localScale=transform.localScale;
			localScale.x=scale;
			localScale.y=scale;
			transform.localScale=localScale;
		}
		else if(pulseType== PulseType.PulseHeart)
		{
			float scale=1;

			if(!pulseOn)
			{
				pulseOffTimer-= Time.deltaTime;

				// When the wait ends, control falls through into the on phase in the same frame
				// instead of waiting a frame.
				if(pulseOffTimer<=0)
				{
					pulseOffTimer=0;
					pulseOn=true;
					pulseOnTimer=pulseLength;
				}else{
					return;
				}
			}
			
			if(pulseOn)
			{
				pulseOnTimer-= Time.deltaTime;

				if(pulseOnTimer<=0)
				{
					scale=restScale;
					Vector3 localScale=transform.localScale;
					localScale.x=scale;
					localScale.y=scale;
					transform.localScale=localScale;
					pulseOffTimer=pulsePerMin;
					pulseOn=false;
				}else{
					// factor runs from 1 down to 0. With pulseScale 1.25 and restScale 1, the
					// scale starts near 1.25 and is 1.125 halfway through pulseLength.
					float factor=pulseOnTimer/pulseLength;
					scale=restScale + (factor*(pulseScale-restScale));
					
					Vector3 localScale=transform.localScale;
					localScale.x=scale;
					localScale.y=scale;
					transform.localScale=localScale;
				}
			}
					
		}
	}
	
	public  new void Main (){}
}
