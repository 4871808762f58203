/*
 * Three serializable meter states: Off, On, and Ready.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum FeatMeterState
{
	Off,
	On,
	Ready
}
