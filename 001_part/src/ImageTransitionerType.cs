/*
 * Three serializable modes: fade oscillation, simple animation, and complex animation.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum ImageTransitionerType
{
	FadeOscillate,
	SimpleAnimation,
	ComplexAnimation
}
