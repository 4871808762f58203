/*
 * Axis choice, horizontal or vertical, that ThumbChooser reads when laying out thumbs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public enum LayoutDirectionThumbChooser
{
	Horizontal,
	Vertical
}
