/*
 * Moves this object through local space at a constant speed per second on x and y, wrapping each
 * axis to the opposite limit once it passes either one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TravelRepeat : MonoBehaviour
{
	public float xDistancePerSecond;

	public float xMax = 400f;

	public float xMin = -400f;

	public float yDistancePerSecond;

	public float yMax = 400f;

	public float yMin = -400f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Scaling by deltaTime makes the speed independent of frame rate: 50 per second at 0.02
		// seconds per frame moves 1 unit per frame.
		float distance = xDistancePerSecond * Time.deltaTime;
		Vector3 position = gameObject.transform.localPosition;
		position.x = gameObject.transform.localPosition.x + distance;
		gameObject.transform.localPosition = position;
		// The wrap jumps straight to the other limit and drops the overshoot: with limits of -400
		// and 400, an x of 401 becomes -400.
		if (gameObject.transform.localPosition.x < xMin)
		{
			position = gameObject.transform.localPosition;
			position.x = xMax;
			gameObject.transform.localPosition = position;
		}
		else if (gameObject.transform.localPosition.x > xMax)
		{
			position = gameObject.transform.localPosition;
			position.x = xMin;
			gameObject.transform.localPosition = position;
		}
		// The y axis is moved and wrapped the same way, independently of x.
		distance = yDistancePerSecond * Time.deltaTime;
		position = gameObject.transform.localPosition;
		position.y = gameObject.transform.localPosition.y + distance;
		gameObject.transform.localPosition = position;
		if (gameObject.transform.localPosition.y < yMin)
		{
			position = gameObject.transform.localPosition;
			position.y = yMax;
			gameObject.transform.localPosition = position;
		}
		else if (gameObject.transform.localPosition.y > yMax)
		{
			position = gameObject.transform.localPosition;
			position.y = yMin;
			gameObject.transform.localPosition = position;
		}
	}
}
