/*
 * Eight feat kinds, ordered from SuperMassive down through combos five to one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum FeatMeterFeat
{
	SuperMassive,
	Massive,
	AllClear,
	Combo5X,
	Combo4X,
	Combo3X,
	Combo2X,
	Combo1X
}
