/*
 * Loops a bounce on the object's scale: wait waitTime at the original scale, grow to targetScale
 * over half of scaleTime, shrink back over the other half, then repeat. SetPhase resets the phase
 * clock and target, Update advances them, and applyScale multiplies the scale captured in Awake by
 * currentScale.
 */
using UnityEngine;

public class ScaleBounce : MonoBehaviour {

	private Vector3 originScale;
	private float currentScale;
	private float targetScale=1.06f;
	
	private float scaleTime=0.2f;
	private float waitTime=0.6f;
	private float timeElapsed;
	private float phaseTargetTime;
	private float phaseCurrentTime;
	private bool animating;
	private AnimPhase phase;
	
	
	/// <summary>
	/// Captures the scale before any bounce changes it, so every phase scales from this base.
	/// </summary>
	public new void Awake (){
		
		originScale=transform.localScale;
		animating=true;
	}
	
	public new void Start (){

	}
	
	public new void SetPhase (AnimPhase p){
		phase=p;
		
		switch(phase)
		{
			// Entering the wait sets the scale to exactly 1 times the original, absorbing any
			// overshoot from the last shrinking frame.
			case AnimPhase.phaseWaiting:
				phaseCurrentTime=0;
				phaseTargetTime=waitTime;
				currentScale=1;
				applyScale();
				break;
			
			case	AnimPhase.phaseScalingIn:
				phaseCurrentTime=0;
				phaseTargetTime=scaleTime*0.5f;
				break;
				
			case	AnimPhase.phaseScalingBack:
				phaseCurrentTime=0;
				phaseTargetTime=scaleTime*0.5f;
				break;	
		}
	}
	
	public new void StopBouncing (){
		animating=false;
		// Entering the waiting phase snaps the object back to its original scale while animation
		// is off.
		SetPhase(AnimPhase.phaseWaiting);
	}
	public new void StartBouncing (){
		SetPhase(AnimPhase.phaseWaiting);
		animating=true;
	}
	
	public new void Update (){
		
		if(animating)
		{
			timeElapsed+= Time.deltaTime;
			phaseCurrentTime+= Time.deltaTime;

			switch(phase)
			{
				case AnimPhase.phaseWaiting:
					if(phaseCurrentTime < phaseTargetTime)
					{
					}else{
					     SetPhase(AnimPhase.phaseScalingIn);	
					}
					break;
				
				case	AnimPhase.phaseScalingIn:
					if(phaseCurrentTime < phaseTargetTime)
					{
						// With targetScale 1.06 and phaseTargetTime 0.1, the scale is 1.03 at 0.05
						// seconds.
						currentScale= 1 + ((targetScale-1)*(phaseCurrentTime/phaseTargetTime));
						applyScale();
					}else{
					     SetPhase(AnimPhase.phaseScalingBack);	
					}
					break;
					
				case	AnimPhase.phaseScalingBack:
					if(phaseCurrentTime < phaseTargetTime)
					{
						currentScale= targetScale + ((1-targetScale)*(phaseCurrentTime/phaseTargetTime));
						applyScale();
					}else{
					     SetPhase(AnimPhase.phaseWaiting);	
					}
					break;
			}
			
		}
	}
	
	public new void updateScale (){

	}
	
	public new void applyScale (){
		Vector3 localScale=transform.localScale;
		localScale.x=originScale.x*currentScale;
		localScale.y=originScale.y*currentScale;
		localScale.z=originScale.z*currentScale;
		transform.localScale=localScale;
	}
	
	public  new void Main (){}
}
