/*
 * Hides a target until a delay elapses, then shows it at 1.1 scale and shrinks it linearly to 1.0
 * over 0.1 s. FireAnimPop starts the pop at once.
 */
using UnityEngine;

public class PopOnWithDelay : MonoBehaviour 
{
	public float delay;
	public GameObject target = null;
	
	float timer;
	float duration = 0.1f;
	
	float startScale = 1.1f;
	float endScale = 1.0f;
	float scale;
	bool animating;
	bool waiting = true;
	
	public virtual void Awake()
	{
		target.SetActive(false);
		timer = delay;
	}
	
	public virtual void Start()
	{
		scale = startScale;
	}
	
	public virtual void StartAnim()
	{
		animating = true;
		
		target.SetActive(true);
		float s = startScale;
		Vector3 x = target.transform.localScale;
		x.x = s;
		target.transform.localScale = x;
		s = startScale;
		Vector3 y = target.transform.localScale;
		y.y = s;
		target.transform.localScale = y;
	}
	
	public virtual void FireAnimPop()
	{
		// Calling this during the delay does not stop the countdown, so the pop runs again when
		// the countdown expires.
		StartAnim();
	}
	
	 
	
	public virtual void Update()
	{
		if (waiting)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				waiting = false;
				timer = 0;
				// The timer resets to 0 here and then counts up for the pop.
				StartAnim();
			}
		}
		
		else
		{
			if (!animating)
				return;
		
			timer += Time.deltaTime;
			// Ends at exactly the end scale.
			if (timer >= duration)
			{
				animating = false;
				target.transform.localScale = new Vector3(endScale, endScale, target.transform.localScale.z);
			}
			else
			{
				// The blend is linear: at timer 0.05, n is 0.5 and scale is 1.05.
				float n = timer / duration;
				scale = startScale + (n * (endScale - startScale));
					
				float sx = scale;
				Vector3 s = target.transform.localScale;
				s.x = sx;
				target.transform.localScale = s;
				sx = scale;
				Vector3 sy = target.transform.localScale;
				sy.y = sx;
				target.transform.localScale = sy;
			}
		}
	}
}
