/*
 * Plays a timed hype flare over a city-silhouette scene in one of two ways chosen by flareType. It
 * either fades the sprites of every child RotatorAdvanced in and out, or multiplies the scroll
 * speed of two movers and eases it back. Start records the movers' speeds and hides the sprites,
 * SendHypeFlare arms the timer, and Update applies the effect while the timer runs down.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class CItySilhouettesMain : MonoBehaviour
{
	public CitySilhouettesFlareType flareType;

	public CitySilhouettesMover foregroundCity;

	public CitySilhouettesMover backgroundCity;

	private SpriteRenderer[] flareStars;

	private float flareTimer;

	private int flareTimerLength;

	private float foregroundBaseSpeed;

	private float backgroundBaseSpeed;

	private float flareSpeedMult;

	public CItySilhouettesMain()
	{
		flareType = CitySilhouettesFlareType.FlareFlares;
		flareSpeedMult = 30f;
	}

	public virtual void Start()
	{
		foregroundBaseSpeed = foregroundCity.xSpeed;
		backgroundBaseSpeed = backgroundCity.xSpeed;
		Component[] componentsInChildren = GetComponentsInChildren(typeof(RotatorAdvanced));
		if (componentsInChildren.Length > 0)
		{
			// Each sprite is taken from the same object as its RotatorAdvanced and starts fully
			// transparent. With no rotators, flareStars stays null and the sprite flare does
			// nothing.
			flareStars = new SpriteRenderer[componentsInChildren.Length];
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				RotatorAdvanced rotatorAdvanced = componentsInChildren[i] as RotatorAdvanced;
				flareStars[i] = (SpriteRenderer)((Component)rotatorAdvanced).gameObject.GetComponent(typeof(SpriteRenderer));
				Color color = flareStars[i].color;
				color.a = 0f;
				flareStars[i].color = color;
			}
		}
		else
		{
			flareStars = null;
		}
	}

	public virtual void Update()
	{
		if (flareTimer > 0f && flareType == CitySilhouettesFlareType.FlareFlares)
		{
			if (flareStars != null && flareStars.Length > 0)
			{
				flareTimer -= Time.deltaTime;
				if (flareTimer < 0f)
				{
					flareTimer = 0f;
				}
				// Alpha rises to 1 and falls back. With a 1 s flare, after 0.1 s it is 0.1,
				// doubled to 0.2 and doubled again to 0.4. From 0.25 s to 0.75 s it is clamped at
				// 1.
				float alpha = 1f - flareTimer / (float)flareTimerLength;
				if (alpha > 0.5f)
				{
					alpha = 1f - alpha;
				}
				alpha *= 2f;
				alpha = Mathf.Clamp(alpha * 2f, 0f, 1f);
				for (int i = 0; i < flareStars.Length; i++)
				{
					Color color = flareStars[i].color;
					color.a = alpha;
					flareStars[i].color = color;
				}
			}
		}
		else if (flareTimer > 0f && flareType == CitySilhouettesFlareType.FlareSpeed)
		{
			flareTimer -= Time.deltaTime;
			if (flareTimer < 0f)
			{
				flareTimer = 0f;
			}
			float remaining = flareTimer / (float)flareTimerLength;
			// Speed starts at 31 times the base and eases linearly back to the base, so halfway
			// through a 2 s timer it is 16 times the base.
			float speedScale = 1f + flareSpeedMult * remaining;
			foregroundCity.xSpeed = foregroundBaseSpeed * speedScale;
			backgroundCity.xSpeed = backgroundBaseSpeed * speedScale;
		}
	}

	public virtual void SendHypeFlare()
	{
		float flaresLength = 1.8f;
		float speedLength = 2.5f;
		if (flareType == CitySilhouettesFlareType.FlareFlares)
		{
			// flareTimerLength is an int, so the casts give 1 s for the flares effect and 2 s for
			// the speed effect.
			flareTimerLength = (int)flaresLength;
		}
		else
		{
			flareTimerLength = (int)speedLength;
		}
		flareTimer = flareTimerLength;
	}

	public virtual void SetHypeLevel(int hype)
	{
	}

	public virtual void SetMenuMode()
	{
	}

	public virtual void SetGameMode()
	{
	}
}
