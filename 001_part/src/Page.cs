/*
 * Shows one of three sprites, for an empty, half or full page.
 */
using UnityEngine;

public class Page : MonoBehaviour 
{
	public exSprite emptySprite;
	public exSprite halfSprite;
	public exSprite fullSprite;
	
	public virtual void Start()
	{
	}
	
	public virtual void SetEmpty()
	{
		emptySprite.enabled = true;
		halfSprite.enabled = false;
		fullSprite.enabled = false;
	}
	
	public virtual void SetFull()
	{
		emptySprite.enabled = false;
		halfSprite.enabled = false;
		fullSprite.enabled = true;
	}
	
	public virtual void SetHalf()
	{
		emptySprite.enabled = false;
		halfSprite.enabled = true;
		fullSprite.enabled = false;
	}
	
	public virtual void SetAmount( float f )
	{
		// The comparisons are exact: only 1 and 0.5 map to full and half, so a value like 0.75
		// shows empty.
		if (f == 1)
			SetFull();
		else if (f == 0.5f)
			SetHalf();
		else
			SetEmpty();
	}
}
