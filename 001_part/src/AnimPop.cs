/*
 * Gives the object a short pop: FireAnimPop sets x and y scale to 1.1, and Update then shrinks
 * both linearly to 1 over 0.2 seconds, leaving z alone.
 */
using UnityEngine;

[System.Serializable]
public class AnimPop : MonoBehaviour
{
	// INIT ======		
	float timer;
	float duration = 0.2f;
	
	float startScale = 1.1f;
	float endScale = 1;
	float scale = 1.1f;
	
	bool animating;

	// Use this for initialization
	public virtual void Start             ()
	{
	}
	
	
	/// <summary>
	/// This only restarts the timer, so without FireAnimPop first the next frame jumps straight to
	/// the tweened scale.
	/// </summary>
	public virtual void StartAnim             ()
	{
		timer = 0;
		animating = true;
	}
	
	public virtual void FireAnimPop             ()
	{
		transform.localScale = new Vector3(startScale, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, startScale, transform.localScale.z);
	
		StartAnim();
	}
	
	
	// Update is called once per frame
	public virtual void Update             ()
	{
		if(!animating)
			return;
		
		timer += Time.deltaTime;
		
		// Ends at exactly endScale.
		if(timer >= duration)
		{
			animating = false;
			transform.localScale = new Vector3(endScale, endScale, transform.localScale.z);
			return;
		}
		
	
		// At timer 0.1, percent is 0.5 and scale is 1.1 + 0.5 × -0.1 = 1.05.
		float percent = timer/duration;
		scale = startScale + percent * (endScale - startScale);
		
      	transform.localScale = new Vector3(scale, transform.localScale.y, transform.localScale.z);
		transform.localScale = new Vector3(transform.localScale.x, scale, transform.localScale.z);
	}
}
