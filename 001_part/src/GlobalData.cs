/*
 * Holds one static background colour that any script can share; it starts as black.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GlobalData : MonoBehaviour
{
	[NonSerialized]
	public static Color WorldBGColor = Color.black;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
