/*
 * Shows one of three sprites for a single rating star: empty, half or full. Each setter enables
 * exactly one of them and disables the other two.
 */
using System;
using UnityEngine;

[Serializable]
public class Star : MonoBehaviour
{
	public exSprite emptySprite;
	public exSprite halfSprite;
	public exSprite fullSprite;
	
	public Star()
	{
	}
	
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

	public virtual void SetAmount(float f)
	{
		// Exact float comparison: 1 gives full and 0.5 gives half, while any other value, such as
		// 0.75, gives empty.
		if (f == 1) SetFull();
		else if (f == 0.500000f) SetHalf();
		else SetEmpty();
	}

	public virtual void Main()
	{
	}
}
