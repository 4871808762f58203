/*
 * Cycles through itemList, showing one item at a time. Each item holds for frameTime seconds, then
 * flips. The flip squashes its y scale to 0 over half of flipTime, swaps in the next item
 * (wrapping to the first) and grows that item from 0 back to 1 over the other half. The state
 * field steps through hold (0), shrink (1) and grow (2).
 */
using System;
using UnityEngine;

[Serializable]
public class SwapFlip : MonoBehaviour
{
	public UnityEngine.GameObject[] itemList;
	public float frameTime;
	public float flipTime;
	public float initialDelay;
	private int currentItem;
	private float elapsedTime;
	private int state;

	public SwapFlip()
	{
		frameTime = (2);
		flipTime = (0.500000f);
	}

	public virtual void Start()
	{
		elapsedTime = 0;
		// A negative start lengthens the first hold to frameTime plus initialDelay.
		elapsedTime -= initialDelay;
		state = 0;

		int i;
		i = default(int);

		// Only the first item starts visible.
		if (((System.Array)itemList).Length > 0) itemList[0].SetActive(true);
		for (i = 1; i < ((System.Array)itemList).Length; i++) itemList[i].SetActive(false);		
	}

	public virtual void Update()
	{
		// With fewer than two items there is nothing to swap, so no animation runs.
		if (((System.Array)itemList).Length < 2) return;
		elapsedTime += UnityEngine.Time.deltaTime;
		// Each half of the flip lasts t seconds. For example, flipTime 0.5 gives t = 0.25.
		float t = flipTime / 2f;
		float progress = 0;
		if (state == 0)
		{
			if (elapsedTime > frameTime)
			{
				elapsedTime = 0;
				state = 1;
			}
		}
		else if (state == 1)
		{
			if (elapsedTime > t)
			{
				state = 2;
				UnityEngine.Vector3 oldScale = itemList[currentItem].transform.localScale;
				oldScale.y = 0;
				itemList[currentItem].transform.localScale = oldScale;
				itemList[currentItem].SetActive(false);
				// The index wraps, so with three items index 2 moves on to 0.
				currentItem = (currentItem + 1) % ((System.Array)itemList).Length;
				itemList[currentItem].SetActive(true);
				UnityEngine.Vector3 newScale = itemList[currentItem].transform.localScale;
				newScale.y = 0;
				itemList[currentItem].transform.localScale = newScale;
				elapsedTime = 0;
			}
			else
			{
				// With t = 0.25 and 0.1 seconds elapsed, progress is 0.4 and the y scale is 0.6.
				progress = elapsedTime / t;
				UnityEngine.Vector3 scale = itemList[currentItem].transform.localScale;
				scale.y = 1 - progress;
				itemList[currentItem].transform.localScale = scale;
			}
		}
		else if (state == 2)
		{
			if (elapsedTime > t)
			{
				elapsedTime = 0;
				state = 0;
				UnityEngine.Vector3 scale = itemList[currentItem].transform.localScale;
				// The y scale is set back to exactly 1, so it ends at unit height no matter its
				// earlier scale.
				scale.y = 1;
				itemList[currentItem].transform.localScale = scale;
			}
			else
			{
				progress = elapsedTime / t;
				UnityEngine.Vector3 scale = itemList[currentItem].transform.localScale;
				scale.y = progress;
				itemList[currentItem].transform.localScale = scale;
			}
		}
	}

	public virtual void Main()
	{
	}
}
