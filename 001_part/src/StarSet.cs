/*
 * Sets three Star components to show a whole-number rating, filling stars from the first onward.
 */
using System;
using UnityEngine;

[Serializable]
public class StarSet : MonoBehaviour
{
	public Star star1;
	public Star star2;
	public Star star3;
	public float startAmount;

	public StarSet()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void SetAmount(float n)
	{
		UnityEngine.Debug.Log(("StarSet set amount " + n));
		// Clearing all three first means lowering the amount also empties stars. For example, 2.5
		// leaves star1 and star2 full and star3 empty.
		star1.SetEmpty();
		star2.SetEmpty();
		star3.SetEmpty();

		if (n >= 3) star3.SetFull();
		if (n >= 2) star2.SetFull();
		if (n >= 1) star1.SetFull();
	}

	public virtual void Main()
	{
	}
}
