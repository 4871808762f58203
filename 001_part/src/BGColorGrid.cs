/*
 * Builds a grid of coloured tiles centred on this object when it starts, then recolours one
 * randomly chosen tile every frame. Start fills the tiles array in row order, either by
 * instantiating tilePrefab and tinting its SpriteRenderer or by creating flattened cubes that use
 * bgTile's material. UpdateRandomTileColor, called from Update, decides between those same two
 * branches by whether tilePrefab is set. All colours come from the per-channel min/max fields, and
 * Start must fill the array before Update first runs.
 */
using System;
using UnityEngine;


[System.Serializable]
public class BGColorGrid : MonoBehaviour
{
	private float speed = 500;
	
	public int gapSize = 100;
	
	public int tileX = 10;
	public int tileY = 10;
	
	public float colCount;
	public float rowCount;
	
	private GameObject[] tiles;
	
	private int floorY;
	
	private float holdTime; // seconds
	private float holdTimer;
	
	
	
	private bool cycling = true;
	
	
	private float colorMax = 0.5f;
	private float colorMin = 0.3f;
	
	public float colorMaxR;
	public float colorMinR;
	public float colorMaxG;
	public float colorMinG;
	public float colorMaxB;
	public float colorMinB;

	public GameObject bgTile;
	
	
	public GameObject tilePrefab;
	
	public BGColorGrid()
	{
		this.floorY = -this.tileY;
		this.holdTimer = this.holdTime;
	}
	
	public virtual void Awake()
	{
	}
	
	
	public virtual void Start()
	{
		// The product is truncated only after multiplying, so rowCount 3 and colCount 4 give 12
		// tiles.
		tiles = new GameObject[(int)(rowCount * colCount)];
		
		int tileSpacingX = tileX + gapSize;
		int tileSpacingY = tileY + gapSize;
		
		
		
		
		// This is the left edge of a grid centred on the local origin: with colCount 10, tileX 10
		// and gapSize 100, the spacing is 110 and startX is -550.
		float startX = colCount * tileSpacingX * 0.5f * -1;
		float startY = rowCount * tileSpacingY * 0.5f * -1;
		
		// Each tile's centre is offset half a spacing in from the edge, so the first column sits
		// at -495 and the tenth at 495, which keeps the grid symmetric.
		float nextTileStartX = startX + (0.5f * tileSpacingX);
		float nextTileStartY = startY + (0.5f * tileSpacingY);
		
		        
		int colIncrement = 0;
		int rowIncrement = 0;
		
		
		for (int i = 0; i < tiles.Length; i++)
		{
			float r = UnityEngine.Random.Range(colorMinR,colorMaxR);
			float g = UnityEngine.Random.Range(colorMinG,colorMaxG);
			float b = UnityEngine.Random.Range(colorMinB,colorMaxB);
			
			if (tilePrefab) {
				tiles[i] = GameObject.Instantiate(tilePrefab, this.gameObject.transform.position, this.gameObject.transform.rotation) as GameObject;
				tiles[i].transform.parent =transform;
				tiles[i].transform.localPosition = new Vector3(nextTileStartX,nextTileStartY,0);
				(tiles[i].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = new Color(r,g,b);
			} else {
				tiles[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
				tiles[i].transform.parent = transform;
				// A z scale of 0.1 flattens the cube into a thin tile.
				tiles[i].transform.localScale = new Vector3(tileX,tileY,0.1f);
				tiles[i].transform.localPosition = new Vector3(nextTileStartX,nextTileStartY,0);
				
				tiles[i].renderer.material = bgTile.renderer.material;
				// Reading renderer.material gives this renderer its own material instance, so this
				// colour applies to this tile only.
				tiles[i].renderer.material.color = new Color (r,g,b);	
			}			
			
						
			colIncrement++;
			
			
			
			// After colCount tiles, x goes back to the first column and y moves one spacing up, so
			// the tiles fill the grid row by row.
			if (colIncrement >= colCount) {
   				rowIncrement++;
				colIncrement = 0;
				
				nextTileStartX = startX + (0.5f * tileSpacingX);
				nextTileStartY += tileSpacingY;					
			} else {
				nextTileStartX += tileSpacingX;
			}
			
						
			
		}
		
	}
	
	public virtual void Update()
	{
		this.UpdateRandomTileColor();
	}
	
	/// <summary>
	/// Each call picks one index in 0..tiles.Length-1 and gives that tile a new colour from the
	/// same ranges Start used. The tilePrefab test has to match how Start built the tiles, because
	/// prefab tiles are read through SpriteRenderer and cubes through their material.
	/// </summary>
	public virtual void UpdateRandomTileColor()
	{
		
		// Integer Random.Range excludes its upper bound, so every tile in the array can be picked.
		int randomTileIndex = UnityEngine.Random.Range(0, tiles.Length);
		
		
		float r = UnityEngine.Random.Range(colorMinR,colorMaxR);
			float g = UnityEngine.Random.Range(colorMinG,colorMaxG);
			float b = UnityEngine.Random.Range(colorMinB,colorMaxB);
		
		if (tilePrefab) {
			(tiles[randomTileIndex].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = new Color(r,g,b);
		}else{
		tiles[randomTileIndex].renderer.material.color = new Color(r,g,b);
		}
		
	}
} //class
