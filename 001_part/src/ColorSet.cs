/*
 * Plain data holder for one palette: six block colors, a dead color, and a display name that the
 * constructor leaves null.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ColorSet {
	public Color32 c1;
	public Color32 c2;
	public Color32 c3;
	public Color32 c4;
	public Color32 c5;
	public Color32 c6;
	public Color32 cDead;
	public string displayName;

	public ColorSet (Color32 _c1,Color32 _c2,Color32 _c3,Color32 _c4,Color32 _c5,Color32 _c6,Color32 _cDead) {
		c1 = _c1;
		c2 = _c2;
		c3 = _c3;
		c4 = _c4;
		c5 = _c5;
		c6 = _c6;
		cDead = _cDead;
	}
	
	public virtual void Start () {
	}
	
}
