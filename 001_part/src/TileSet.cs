/*
 * Places the active transforms in startTiles in a horizontal row at a fixed pitch, then shifts the
 * row so the first and last tiles sit symmetrically about local x 0. FillTileList rebuilds
 * tileList on Start and whenever OnTileChanged is called; AddTile sets each tile's x from the
 * previous tile, and CenterTiles runs last.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TileSet : MonoBehaviour
{
	public bool horizontal = true;

	public bool autoSize;

	public int tileWidth = 100;

	public int tileSpacing = 20;

	public bool centerAlign = true;

	public bool includeAllLocked = true;

	public bool includeOneLocked;

	public bool includeInactive;

	public Transform[] startTiles = new Transform[20];

	private UnityScript.Lang.Array tileList = new UnityScript.Lang.Array();

	public virtual void Start()
	{
		FillTileList();
	}

	public virtual void OnTileChanged()
	{
		FillTileList();
	}

	public virtual void FillTileList()
	{
		tileList.Clear();
		foreach (Transform tile in startTiles)
		{
			if (tile == (UnityEngine.Object)null)
			{
				// The first empty slot ends the scan, so tiles after it are never placed.
				break;
			}
			bool include = true;
			if (!tile.gameObject.active)
			{
				include = false;
			}
			if (include)
			{
				AddTile(tile);
			}
		}
		CenterTiles();
	}

	public virtual void AddTile(Transform t)
	{
		int lastX = 0;
		if (tileList.Count > 0)
		{
			// Each tile sits one pitch past the previous one: with width 100 and spacing 20, the
			// tiles land at x 0, 120, 240.
			lastX = (int)(tileList[tileList.Count - 1] as Transform).localPosition.x;
			Vector3 position = t.localPosition;
			position.x = lastX + tileWidth + tileSpacing;
			t.localPosition = position;
		}
		else
		{
			Vector3 position = t.localPosition;
			position.x = 0f;
			t.localPosition = position;
		}
		tileList.Add(t);
	}

	public virtual void CenterTiles()
	{
		if (tileList.Count == 0)
		{
			return;
		}
		if (tileList.Count == 1)
		{
			Transform onlyTile = tileList[0] as Transform;
			Vector3 position = onlyTile.localPosition;
			position.x = 0f;
			onlyTile.localPosition = position;
			return;
		}
		Transform firstTile = tileList[0] as Transform;
		Transform lastTile = tileList[tileList.Count - 1] as Transform;
		// Example: tiles at 0, 120 and 240 give a center of 120 and an offset of -120, so they
		// move to -120, 0 and 120; the offset is truncated to an int.
		float center = firstTile.localPosition.x + 0.5f * (lastTile.localPosition.x - firstTile.localPosition.x);
		int offset = (int)(0f - center);
		foreach (object item in tileList)
		{
			Transform tile = (Transform)RuntimeServices.Coerce(item, typeof(Transform));
			Vector3 tilePosition = tile.localPosition;
			tilePosition.x = tile.localPosition.x + offset;
			tile.localPosition = tilePosition;
		}
	}
}
