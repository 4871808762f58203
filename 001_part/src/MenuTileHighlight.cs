/*
 * An empty behaviour whose Start and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuTileHighlight : MonoBehaviour
{

	public MenuTileHighlight() {
	}
	public virtual void Start()
	{
	}
	public virtual void Main()
	{
	}
}
