/*
 * Spins the object about its local z axis, one full turn every rotateTime seconds, starting from
 * the rotation captured in Start.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ImageRotator : MonoBehaviour
{
	public float rotateTime = 4;
	private float timeTracker;
	private object origRotation = null;
	private Vector3 rotationVector = new Vector3(0, 0, 1);
	
	public virtual void Start ()
	{
		origRotation = transform.rotation;
	}
	
	public virtual void Update ()
	{
		timeTracker += Time.deltaTime;
		float remainder = Mathf.Repeat(timeTracker, rotateTime);
		// Resetting each frame makes the angle absolute; with rotateTime 4, one second in gives
		// π/2.
		transform.rotation = (Quaternion) origRotation;
		transform.RotateAroundLocal(rotationVector, 2*Mathf.PI*(remainder/rotateTime));
	}
}
