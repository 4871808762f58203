/*
 * Sets one star's scale and sprite alpha from a size value, then configures the fade cycle of a
 * FadeFlasher on the sprite's object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TwinkleStarOptimized : MonoBehaviour
{
	public SpriteRenderer mySprite;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void SetBrightnessAndTwinkle(float size, float seconds, float offset, float alphaScale)
	{
		gameObject.transform.localScale = new Vector3(size, size, 1f);
		float brightness = size;
		if (brightness <= 0.9f)
		{
			brightness = Mathf.Pow(brightness, 1.5f);
		}
		else
		{
			brightness = 1f;
		}
		if (mySprite != (UnityEngine.Object)null)
		{
			Color color = mySprite.color;
			// Takes the square root of brightness, so below 0.9 the alpha is size^0.75: a size of
			// 0.64 gives 0.512, then about 0.716.
			color.a = Mathf.Pow(brightness, 0.5f);
			mySprite.color = color;
		}
		// A missing sprite has no flasher to set up.
		FadeFlasher fadeFlasher = mySprite != (UnityEngine.Object)null ? (FadeFlasher)((Component)mySprite).gameObject.GetComponent(typeof(FadeFlasher)) : null;
		if (fadeFlasher != (UnityEngine.Object)null)
		{
			fadeFlasher.cycleLength = seconds;
			fadeFlasher.timeOffset = offset;
			// Uses the alpha just set above as the bright end of the flash.
			fadeFlasher.maxAlpha = mySprite.color.a;
			// The dim end is that alpha scaled: an alphaScale of 0.5 flashes between the full
			// alpha and half of it.
			fadeFlasher.minAlpha = mySprite.color.a * alphaScale;
		}
	}
}
