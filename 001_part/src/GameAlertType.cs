/*
 * Eight alert kinds that share FeatMeterFeat's names in reverse order, so their integer values
 * differ.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum GameAlertType
{
	AllClear,
	Massive,
	SuperMassive,
	Combo1X,
	Combo2X,
	Combo3X,
	Combo4X,
	Combo5X
}
