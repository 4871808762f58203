/*
 * Holds a store item's preference key, the extra keys set with it and the graphic shown once it is
 * purchased.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreTile : MonoBehaviour
{
	public string prefString;
	public string[] prefStringsOnPurchase;
	public UnityEngine.GameObject purchasedGraphic;
	public StoreTile()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
