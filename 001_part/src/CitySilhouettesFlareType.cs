/*
 * Two serializable options, FlareFlares and FlareSpeed, for choosing a flare kind.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum CitySilhouettesFlareType
{
	FlareFlares,
	FlareSpeed
}
