/*
 * Deactivates its own object upTime seconds after Start and again after each enable, so it blocks
 * only briefly each time it is shown.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TouchShield : MonoBehaviour
{
	public float upTime = 0.66f;

	public virtual void Start()
	{
		Invoke("LowerShield", upTime);
	}

	public virtual void OnEnable()
	{
		Invoke("LowerShield", upTime);
	}

	public virtual void LowerShield()
	{
		gameObject.SetActive(false);
	}
}
