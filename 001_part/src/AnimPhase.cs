/*
 * Names three animation phases: waiting, scaling in, and scaling back.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum AnimPhase
{
	phaseWaiting,
	phaseScalingIn,
	phaseScalingBack
}
