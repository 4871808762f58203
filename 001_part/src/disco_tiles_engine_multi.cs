/*
 * Builds the same centred grid of tiles as the single-colour engine. Each prefab tile gets a base
 * colour picked at random from colorOptions, along with the engine's minColorScale. Update then
 * reassigns one random tile's base colour every frame, and SendHypeFlare sends every tile the
 * first colour option as its flare colour. colorOptions needs at least one entry, because
 * creation, Update and the flare all index into it.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class disco_tiles_engine_multi : MonoBehaviour
{
	public Transform target;

	public Transform zoomHolder;

	public Transform gridHolder;

	private float xMin;

	private float xMax;

	private float yMin;

	private float yMax;

	private Vector3 direction;

	private float speed;

	public float minColorScale;

	public Color[] colorOptions;

	public int gapSize;

	public int tileX;

	public int tileY;

	public float colCount;

	public float rowCount;

	private int floorY;

	private float holdTime;

	private float holdTimer;

	private bool cycling;

	public GameObject bgTile;

	public BGColorGridWanderTileMulti tilePrefab;

	private GameObject[] tiles;

	private ModeType mode;

	public disco_tiles_engine_multi()
	{
		xMin = -300f;
		xMax = 300f;
		yMin = -300f;
		yMax = 300f;
		direction = new Vector3(0.8f, 0.6f, 0f);
		speed = 150f;
		minColorScale = 0.1f;
		gapSize = 100;
		tileX = 10;
		tileY = 10;
		floorY = -tileY;
		holdTimer = holdTime;
		cycling = true;
		mode = ModeType.MenuMode;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		CreateGrid();
	}

	public virtual void CreateGrid()
	{
		// For example, 2 rows by 4 columns of 110-pixel cells gives 8 tiles. Their centres run
		// from -165 to 165 across, at -55 and 55 up.
		tiles = new GameObject[(int)(rowCount * colCount)];
		int cellWidth = tileX + gapSize;
		int cellHeight = tileY + gapSize;
		float startX = colCount * (float)cellWidth * 0.5f * -1f;
		float startY = rowCount * (float)cellHeight * 0.5f * -1f;
		float posX = startX + 0.5f * (float)cellWidth;
		float posY = startY + 0.5f * (float)cellHeight;
		float column = 0f;
		for (int i = 0; i < tiles.Length; i++)
		{
			// Random.Range on ints excludes its upper bound, so the index always stays within
			// colorOptions.
			Color color = colorOptions[UnityEngine.Random.Range(0, colorOptions.Length)];
			// The base colour and minColorScale are set on the tile's component before that
			// component's own Start runs, so its first random shade already uses them.
			if ((bool)(UnityEngine.Object)tilePrefab)
			{
				tiles[i] = (GameObject)UnityEngine.Object.Instantiate(((Component)tilePrefab).gameObject, ((Component)this).gameObject.transform.position, ((Component)this).gameObject.transform.rotation);
				tiles[i].transform.parent = ((Component)gridHolder).transform;
				tiles[i].transform.localPosition = new Vector3(posX, posY, 0f);
				((BGColorGridWanderTileMulti)tiles[i].GetComponent(typeof(BGColorGridWanderTileMulti))).baseColor = color;
				((BGColorGridWanderTileMulti)tiles[i].GetComponent(typeof(BGColorGridWanderTileMulti))).minColorScale = minColorScale;
			}
			else
			{
				// Primitive tiles get no tile component, so the flare message finds no receiver
				// on them and Update passes them over. Parenting comes first, so the position is
				// relative to gridHolder as in the prefab branch.
				tiles[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
				tiles[i].transform.parent = gridHolder;
				tiles[i].transform.localScale = new Vector3(tileX, tileY, 0.1f);
				tiles[i].transform.localPosition = new Vector3(posX, posY, 0f);
				tiles[i].renderer.material = bgTile.renderer.material;
			}
			column += 1f;
			if (column >= colCount)
			{
				column = 0f;
				posX = startX + 0.5f * (float)cellWidth;
				posY += cellHeight;
			}
			else
			{
				posX += cellWidth;
			}
		}
	}

	public virtual void SetHypeLevel(int hype)
	{
		Debug.Log(RuntimeServices.op_Addition("SetHypeLevel: ", hype));
		int level = hype;
		// Every level enters game mode, and only levels 0 to 3 reset speed to 150.
		switch (level)
		{
		case 0:
			SetGameMode();
			speed = 150f;
			break;
		case 1:
			SetGameMode();
			speed = 150f;
			break;
		case 2:
			SetGameMode();
			speed = 150f;
			break;
		case 3:
			SetGameMode();
			speed = 150f;
			break;
		default:
			SetGameMode();
			break;
		}
	}

	public virtual void SendHypeFlare()
	{
		Debug.Log("BGWander SendHypeFlare!");
		for (int i = 0; i < tiles.Length; i++)
		{
			// colorOptions[0] serves as the flare colour. Each tile holds it for 0.66 s and then
			// draws a new shade of its base colour.
			tiles[i].SendMessage("SetFlareColor", colorOptions[0]);
		}
	}

	public virtual void SetMenuMode()
	{
		// Menu mode recentres target and resets the zoom, while game mode only changes the flag.
		target.localPosition = new Vector3(0f, 0f, 0f);
		zoomHolder.localScale = new Vector3(1f, 1f, 1f);
		mode = ModeType.MenuMode;
	}

	public virtual void SetGameMode()
	{
		mode = ModeType.GameMode;
	}

	public virtual void Update()
	{
		// Every frame, one random tile takes on a new base colour, which appears at its next
		// colour change; a primitive tile has no tile component and is passed over.
		Color color = colorOptions[UnityEngine.Random.Range(0, colorOptions.Length)];
		BGColorGridWanderTileMulti tile = (BGColorGridWanderTileMulti)tiles[UnityEngine.Random.Range(0, tiles.Length)].GetComponent(typeof(BGColorGridWanderTileMulti));
		if ((bool)(UnityEngine.Object)tile)
		{
			tile.baseColor = color;
		}
	}
}
