/*
 * Rocks a sprite on a sine wave that repeats every cycleSeconds. It rolls up to maxRotation
 * degrees and slides the opposite way up to maxTranslation. With the defaults, at 2.5 s the wave
 * is 1, giving 50 degrees and x = -140.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class PandaRoll : MonoBehaviour
{
	public SpriteRenderer myGraphic;

	private float timer;

	public float cycleSeconds;

	public float maxRotation;

	public float maxTranslation;

	public PandaRoll()
	{
		cycleSeconds = 10f;
		maxRotation = 50f;
		maxTranslation = 140f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		timer = Mathf.Repeat(timer + Time.deltaTime, cycleSeconds);
		float wave = timer / cycleSeconds;
		wave = Mathf.Sin(wave * (float)Math.PI * 2f);
		((Component)myGraphic).gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, wave * maxRotation);
		float offsetX = (0f - wave) * maxTranslation;
		Vector3 localPosition = ((Component)myGraphic).gameObject.transform.localPosition;
		localPosition.x = offsetX;
		((Component)myGraphic).gameObject.transform.localPosition = localPosition;
	}
}
