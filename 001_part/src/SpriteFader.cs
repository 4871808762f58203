/*
 * Fades every active child sprite and sprite font from transparent to fully opaque over fadeTime
 * seconds once the object wakes. Awake gathers the exSprite and exSpriteFont components into two
 * lists and starts the fade. Update then raises currentAlpha in step with elapsed time. Each step
 * pushes the new alpha through applyAlpha, which writes it into every listed colour. The fade runs
 * once and stops at exactly 1.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpriteFader : MonoBehaviour
{
	public UnityScript.Lang.Array spriteList;
	public UnityScript.Lang.Array spriteFontList;
	/// <summary>
	/// Alpha pushed to every listed sprite; it starts at 0, so the fade begins fully transparent.
	/// </summary>
	public float currentAlpha;

	public float fadeTime;
	public float timeElapsed;
	public bool animating;

	public SpriteFader()
	{
		spriteList = new UnityScript.Lang.Array();
		spriteFontList = new UnityScript.Lang.Array();
		fadeTime = 0.500000f;
	}

	public virtual void Awake()
	{
		applyAlpha();

		Component[] components;
		// Unity's GetComponentsInChildren without includeInactive returns only components on
		// active objects, including this object's own.
		components = gameObject.GetComponentsInChildren(typeof(exSprite));
		int index = 0;
		int count = 0;
		Component[] sprites = components;
		for (index = 0, count = ((System.Array)sprites).Length; index < count; index++) spriteList.Add((exSprite)sprites[index]);

		Component[] components2;
		components2 = gameObject.GetComponentsInChildren(typeof(exSpriteFont));
		int fontIndex = 0;
		int fontCount = 0;
		Component[] spriteFonts = components2;
		for (fontIndex = 0, fontCount = ((System.Array)spriteFonts).Length; fontIndex < fontCount; fontIndex++) spriteFontList.Add((exSpriteFont)spriteFonts[fontIndex]);

		// Arms the fade that Update advances each frame.
		animating = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (animating)
		{
			timeElapsed += UnityEngine.Time.deltaTime;

			// Clamping to exactly 1 and clearing animating ends the fade on a fully opaque frame,
			// even when the last deltaTime overshoots fadeTime.
			if (timeElapsed >= fadeTime)
			{
				currentAlpha = 1;
				applyAlpha();

				animating = false;
			}
			else
			{
				// Linear ramp: with fadeTime 0.5 and timeElapsed 0.2, alpha is 0.2 / 0.5 = 0.4.
				currentAlpha = timeElapsed / fadeTime;
				applyAlpha();
			}
		}
	}

	public virtual void updateAlpha()
	{
	}

	public virtual void applyAlpha()
	{
		exSprite sprite;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(spriteList);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			// Items held as untyped objects are converted to exSprite before the cast.
			if (!(item is exSprite)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(exSprite));
			sprite = (exSprite)item;
			float alpha = currentAlpha;
			// Color is a struct, so it is copied, changed and assigned back for the sprite to see
			// the new alpha.
			UnityEngine.Color spriteColor = sprite.color;
			spriteColor.a = alpha;
			sprite.color = spriteColor;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, sprite);
		}

		exSpriteFont spriteFont;
		System.Collections.IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(spriteFontList);
		while (enumerator2.MoveNext())
		{
			object fontItem = enumerator2.Current;
			if (!(fontItem is exSpriteFont)) fontItem = Boo.Lang.Runtime.RuntimeServices.Coerce(fontItem, typeof(exSpriteFont));
			spriteFont = (exSpriteFont)fontItem;
			// Sprite fonts carry a top and a bottom gradient colour, and both get the same alpha
			// so the text fades evenly.
			float topAlpha = currentAlpha;
			UnityEngine.Color topColor = spriteFont.topColor;
			topColor.a = topAlpha;
			spriteFont.topColor = topColor;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, spriteFont);
			float bottomAlpha = currentAlpha;
			UnityEngine.Color bottomColor = spriteFont.botColor;
			bottomColor.a = bottomAlpha;
			spriteFont.botColor = bottomColor;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, spriteFont);
		}
	}

	public virtual void Main()
	{
	}
}
