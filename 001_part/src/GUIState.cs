/*
 * Two serializable interface states: loading, and the main user interface.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum GUIState
{
	Loading,
	MainUI
}
