/*
 * Slides the four assigned edge pieces into place with iTween, once, on the first LateUpdate after
 * Start.
 */
using System;
using UnityEngine;

[Serializable]
public class IntroManager : MonoBehaviour
{
	public Transform top;
	public Transform bottom;
	public Transform left;
	public Transform right;
	
	private bool hasFired;
	
	public void Start()
	{
		hasFired = false;
	}
	
	public void Awake()
	{
	}
	
	public void OnEnable()
	{
	}
	
	public void LateUpdate()
	{
		// hasFired is reset only in Start, so re-enabling the object does not replay the slide.
		if (!hasFired)
		{
			FireAnimation();
			hasFired= true;
		}
	}
	
	public void FireAnimation()
	{
			if (!gameObject.active)
				return;
			// Each piece starts offset off its edge (top 300 up, bottom 900 down, sides 800 out)
			// and returns to its current position over 0.66 seconds.
			float duration = 0.66f;
			
		    if (top != null)
	    	iTween.MoveFrom(top.gameObject, new Vector3(top.position.x, top.position.y+300, top.position.z), duration);

		    if (bottom != null)
	    	iTween.MoveFrom(bottom.gameObject, new Vector3(bottom.position.x, bottom.position.y-900, bottom.position.z), duration);

		    if (left != null)
	    	iTween.MoveFrom(left.gameObject, new Vector3(left.position.x-800, left.position.y, left.position.z), duration);

		    if (right != null)
	    	iTween.MoveFrom(right.gameObject, new Vector3(right.position.x+800, right.position.y, right.position.z), duration);
	}
}
