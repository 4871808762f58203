/*
 * Keeps this GameObject alive when later scenes load, from Start onward.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GlobalManager : MonoBehaviour
{
	public virtual void Start ()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Update ()
	{
	}
}
