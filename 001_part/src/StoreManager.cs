/*
 * Keeps store tiles in step with PlayerPrefs. On Start it shows or hides each tile's purchased
 * graphic from the flag stored under the tile's prefString. StoreTileChosen passes a chosen tile
 * object to PurchaseTile, which flips that flag and writes the same value to the tile's extra
 * keys.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreManager : MonoBehaviour
{
	
	public StoreManager()
	{
	}
	
	public virtual void Start()
	{
		StoreManager manager = this;
		manager.UpdateAllTilesForPurchased();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void StoreTileChosen(UnityEngine.GameObject myTile)
	{
		StoreManager manager = this;
		StoreTile tile;
		tile = (StoreTile)myTile.GetComponent(typeof(StoreTile));
		// Objects without a StoreTile component are ignored.
		if (tile != null) manager.PurchaseTile(tile);
	}
	
	private void UpdateAllTilesForPurchased()
	{
		StoreTile[] tiles;
		tiles = (StoreTile[])UnityEngine.Object.FindObjectsOfType(typeof(StoreTile));
		
		int purchased;
		int i = 0;
		StoreTile[] tileList = tiles;
		int count;
		for (count = ((System.Array)tileList).Length; i < count; i++)
		{
			purchased = UnityEngine.PlayerPrefs.GetInt(tileList[i].prefString, 0);
			// Tiles without a purchased graphic are skipped; otherwise any nonzero flag shows the
			// graphic.
			if (tileList[i].purchasedGraphic != null)
			if (purchased == 0) tileList[i].purchasedGraphic.gameObject.SetActive(false);
			else tileList[i].purchasedGraphic.gameObject.SetActive(true);
		}
	}
	
	private void PurchaseTile(StoreTile myTile)
	{
		string pref;
		pref = myTile.prefString;
		int currentVal;
		currentVal = UnityEngine.PlayerPrefs.GetInt(pref, 0);
		
		
		int val;
		val = 0;
		// Acts as a toggle: 0 becomes 1, and any nonzero value becomes 0, so choosing an owned
		// tile clears it.
		if (currentVal == 0) val = 1;
		
		
		
		UnityEngine.PlayerPrefs.SetInt(pref, val);
		
		int count;
		count = ((System.Array)myTile.prefStringsOnPurchase).Length;
		int i;
		i = default(int);
		
		i = 0;
		// Every key in prefStringsOnPurchase gets the same value as the tile's own flag, so linked
		// items are set or cleared together.
		for (; i < count; i++) UnityEngine.PlayerPrefs.SetInt(myTile.prefStringsOnPurchase[i], val);
		if (myTile.purchasedGraphic != null) if (val == 0) myTile.purchasedGraphic.gameObject.SetActive(false);
		else myTile.purchasedGraphic.gameObject.SetActive(true);
	}
	
	public virtual void Main()
	{
	}
}
