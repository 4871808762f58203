/*
 * Drives a hype flare on a particle system. Each SendHypeFlare call restarts two timers that
 * Update runs down. The shorter one makes the emission rate rise from zero to the rate recorded in
 * Start, fall back, and then turns emission off. The longer one slows playback speed and then
 * restores it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class BlossomsBGManager : MonoBehaviour
{
	public ParticleSystem flareParticles;

	private float flareLength;

	private float flareTimer;

	private float flareDefaultEmission;

	private float flareDampenLength;

	private float flareDampenTimer;

	private bool flareDidScatter;

	public BlossomsBGManager()
	{
		flareLength = 1f;
		flareDampenLength = 2.7f;
	}

	public virtual void Start()
	{
		flareParticles.enableEmission = false;
		flareDefaultEmission = flareParticles.emissionRate;
		flareParticles.emissionRate = 0f;
		Camera camera = (Camera)UnityEngine.Object.FindObjectOfType(typeof(Camera));
		if (camera != null)
		{
			// Negating the world x of the screen's bottom-left corner mirrors that edge, so a left
			// edge at -5 puts the particles at x = 5.
			float edgeX = 0f - camera.ScreenToWorldPoint(new Vector3(0f, 0f, camera.nearClipPlane)).x;
			Vector3 position = flareParticles.transform.position;
			position.x = edgeX;
			flareParticles.transform.position = position;
		}
	}

	public virtual void Update()
	{
		bool emissionOn = true;
		if (flareTimer > 0f)
		{
			// Folding the timer around the middle and doubling it gives a triangle from 0 up to 1
			// and back. With 0.75 s left of 1 s, 0.75 folds to 0.25 and doubles to 0.5, and the
			// 0.7 power lifts that to about 0.62 of the default rate.
			float progress = flareTimer / flareLength;
			if (progress > 0.5f)
			{
				progress = 1f - progress;
			}
			progress *= 2f;
			progress = Mathf.Pow(progress, 0.7f);
			flareParticles.emissionRate = flareDefaultEmission * progress;
			flareTimer -= Time.deltaTime;
		}
		// This runs once per flare, because after it emission is disabled and the test fails until
		// the next SendHypeFlare.
		if (flareTimer <= 0f && flareParticles.enableEmission == emissionOn)
		{
			flareParticles.emissionRate = 0f;
			flareParticles.enableEmission = false;
		}
		if (flareDampenTimer > 0f)
		{
			float progress = 1f - flareDampenTimer / flareDampenLength;
			if (progress > 0.5f)
			{
				progress = 1f - progress;
			}
			progress *= 2f;
			// Stays at 0 until progress is about 0.22; speed drops from 1 toward 0.14 while the
			// ramp rises and recovers to 1 as it falls.
			progress = Mathf.Clamp(progress * 1.8f - 0.4f, 0f, 1f);
			flareParticles.playbackSpeed = 0.14f + 0.86f * (1f - progress);
			flareDampenTimer -= Time.deltaTime;
		}
	}

	public virtual void SendHypeFlare()
	{
		flareParticles.enableEmission = true;
		flareParticles.emissionRate = 0f;
		flareParticles.playbackSpeed = 1f;
		flareTimer = flareLength;
		flareDampenTimer = flareDampenLength;
		flareDidScatter = false;
	}
}
