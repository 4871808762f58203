/*
 * Passes twinkle timing to sibling ImageRotator and ImageTransitioner components when they exist,
 * and sets the star's scale and the alpha of its two sprites from one size value.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TwinkleStar : MonoBehaviour
{
	public SpriteRenderer onSprite;

	public SpriteRenderer offSprite;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void SetTwinkleTime(float seconds, float offset)
	{
		ImageRotator imageRotator = (ImageRotator)gameObject.GetComponent(typeof(ImageRotator));
		if (imageRotator != (UnityEngine.Object)null)
		{
			imageRotator.rotateTime = seconds;
		}
		ImageTransitioner imageTransitioner = (ImageTransitioner)gameObject.GetComponent(typeof(ImageTransitioner));
		if (imageTransitioner != (UnityEngine.Object)null)
		{
			imageTransitioner.spriteTime = seconds;
			imageTransitioner.timeOffset = offset;
		}
	}

	public virtual void SetStarSizeAndBrightness(float size)
	{
		// Only x and y are scaled; z stays 1.
		gameObject.transform.localScale = new Vector3(size, size, 1f);
		float brightness = size;
		// A size of 0.64 gives an alpha of 0.64^1.5 = 0.512. Any size above 0.9 gives 1, so alpha
		// jumps from about 0.854 to 1 at that point.
		if (brightness <= 0.9f)
		{
			brightness = Mathf.Pow(brightness, 1.5f);
		}
		else
		{
			brightness = 1f;
		}
		if (onSprite != (UnityEngine.Object)null)
		{
			Color onColor = onSprite.color;
			onColor.a = brightness;
			onSprite.color = onColor;
		}
		if (offSprite != (UnityEngine.Object)null)
		{
			Color offColor = offSprite.color;
			offColor.a = brightness;
			offSprite.color = offColor;
		}
	}
}
