/*
 * A hype flare replaces the rotator's rotateZCycleSecs with the recorded value divided by -25 (10
 * becomes -0.4) for 0.75 s. Update restores the recorded value when the timer expires.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class CloudRaysManager : MonoBehaviour
{
	public RotatorAdvanced cloudRotator;

	private float flareTimer;

	private float flareLength;

	private float initialRotation;

	public CloudRaysManager()
	{
		flareLength = 0.75f;
	}

	public virtual void Start()
	{
		initialRotation = cloudRotator.rotateZCycleSecs;
	}

	public virtual void Update()
	{
		if (flareTimer > 0f)
		{
			flareTimer -= Time.deltaTime;
			if (flareTimer <= 0f)
			{
				cloudRotator.rotateZCycleSecs = initialRotation;
			}
		}
	}

	public virtual void SendHypeFlare()
	{
		flareTimer = flareLength;
		cloudRotator.rotateZCycleSecs = initialRotation / -25f;
	}
}
