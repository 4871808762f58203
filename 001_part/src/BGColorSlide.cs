/*
 * Stacks three large cube tiles upward from this object and scrolls them down, recycling the
 * bottom tile to the end of the stack with a new random colour. Update alternates between a scroll
 * phase, while cycling is true, and a hold phase of holdTime seconds. A swap happens when tiles[0]
 * nears floorY, which the constructor sets to -tileY (-1500). At each swap the array rotates by
 * one, the tiles are snapped back to the stacked layout, and the hold timer restarts.
 */
using System;
using UnityEngine;


[System.Serializable]
public class BGColorSlide : MonoBehaviour
{
	private float speed = 1400;
	
	private int gapSize = 10;
	
	private int tileX = 2000;
	private int tileY = 1500;
	
	
	public GameObject bgTile;
	public GameObject[] tiles = new GameObject[3];
	
	private int floorY;
	
	private float holdTime = 4; // seconds
	private float holdTimer;
	
	
	
	private bool cycling = true;
	
	
	public BGColorSlide()
	{
		this.floorY = -this.tileY;
		this.holdTimer = this.holdTime;
	}
	
	public virtual void Awake()
	{
	}
	
	
	public virtual void Start()
	{	
		for (int i = 0; i < tiles.Length; i++)
		{
			
 			tiles[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
			tiles[i].transform.parent = transform;
			// Tile i sits at y = i * (tileY + gapSize), so the y values are 0, 1510 and 3020.
			tiles[i].transform.localPosition = new Vector3(0,tileY * i + gapSize * i,0);
			tiles[i].transform.localScale = new Vector3(tileX,tileY,0.1f);
						
			tiles[i].renderer.material = bgTile.renderer.material;
			
			float r = UnityEngine.Random.Range(0,0.7f);
			float g = UnityEngine.Random.Range(0,0.7f);
			float b = UnityEngine.Random.Range(0,0.7f);
			
			tiles[i].renderer.material.color = new Color (r,g,b);
						
		}
		
	}
	
	public virtual void Update()
	{
		// During a hold, the timer counts down and scrolling resumes in the same frame it expires.
		if (!cycling) { // check timer
			holdTimer -= Time.deltaTime;
			if (holdTimer <= 0) {
				holdTimer = 0;
				cycling = true;
			}
		}
		
		
		//scroll
		if (cycling) {	
			
			for (int i = 0; i < tiles.Length; i++)
			{
				Vector3 tilePosition = tiles[i].transform.localPosition;
				tilePosition.y = tilePosition.y - (speed * Time.deltaTime);
				tiles[i].transform.localPosition = tilePosition;
			}
			
			
			// With floorY at -1500, the swap fires once tiles[0] reaches y ≤ -1400, after it has
			// moved 1400 units, about one second at speed 1400.
			if (tiles[0].transform.localPosition.y <= floorY + 100) {
				GameObject spareTile = tiles[0];
				cycling = false; // start timer
				holdTimer = holdTime;
				//shuffle tiles to left
				for (int i = 0; i < (tiles.Length-1); i++)
				{
					tiles[i] = tiles[i+1];
				}
				
				//put in last tile
				tiles[tiles.Length-1] = spareTile;
				
				//re-position all of them to avoid drift
				for (int i = 0; i < (tiles.Length-1); i++)
				{
					tiles[i].transform.localPosition = new Vector3(0,tileY * i + gapSize * i,0);
				}
				
				// random color for last tile
				float r = UnityEngine.Random.Range(0,0.85f);
				float g = UnityEngine.Random.Range(0,0.85f);
				float b = UnityEngine.Random.Range(0,0.85f);
				
				spareTile.renderer.material.color = new Color (r,g,b);
				
			}
		}
		
	}
		
		
} //class
