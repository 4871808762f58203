/*
 * Lays out a grid of background tiles that flicker in random shades and jump to a fixed colour on
 * a hype flare. disco_tiles_engine builds the grid in Start, either from a prefab or from cubes
 * that get the single-colour tile component. Its SendHypeFlare messages every tile. Both tile
 * types run two timers: a short colour timer that picks a new random shade, and a hold timer that
 * keeps the flare colour and pauses the colour timer while it runs.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BGColorGridWanderTile : MonoBehaviour
{
    /// <summary>
    /// Random red levels are drawn between colorMin and colorMax, and the flare colour is pure red
    /// at colorMax.
    /// </summary>
    private float colorMax;

    private float colorMin;

    public bool useSprite;

    private float currentColorVal;

    private Color currentColor;

    private Color maxColor;

    private float maxTimer;

    private float colorTimer;

    public BGColorGridWanderTile()
    {
        colorMax = 0.75f;
        colorMin = 0.4f;
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        SetMaxColor();
        UpdateRandomTileColor();
    }

    public virtual void Update()
    {
        // The hold timer takes precedence, so the colour timer is paused during a flare. When the
        // hold ends, the tile goes back to the shade it had before the flare rather than drawing a
        // new one.
        if (maxTimer > 0f)
        {
            maxTimer -= Time.deltaTime;
            if (maxTimer <= 0f)
            {
                maxTimer = 0f;
                if (useSprite)
                {
                    ((SpriteRenderer)((Component)this).GetComponent(typeof(SpriteRenderer))).color = currentColor;
                }
                else
                {
                    ((Component)this).renderer.material.color = currentColor;
                }
            }
        }
        else if (colorTimer > 0f)
        {
            colorTimer -= Time.deltaTime;
            if (colorTimer <= 0f)
            {
                UpdateRandomTileColor();
            }
        }
    }

    public virtual void SetMaxColor()
    {
        maxColor = new Color(colorMax, 0f, 0f);
    }

    public virtual void UpdateRandomTileColor()
    {
        // Only red varies, between 0.4 and 0.75 by default, while green and blue stay near zero.
        // The colour timer restarts at 0.2 to 0.5 s, so tiles change at different moments.
        float r = UnityEngine.Random.Range(colorMin, colorMax);
        float green = 0.01f;
        float blue = 0.01f;
        currentColor = new Color(r, green, blue);
        if (useSprite)
        {
            ((SpriteRenderer)((Component)this).GetComponent(typeof(SpriteRenderer))).color = currentColor;
        }
        else
        {
            ((Component)this).renderer.material.color = currentColor;
        }
        colorTimer = UnityEngine.Random.Range(0.2f, 0.5f);
    }

    public virtual void ForceMaxColor()
    {
        if (useSprite)
        {
            ((SpriteRenderer)((Component)this).GetComponent(typeof(SpriteRenderer))).color = maxColor;
        }
        else
        {
            ((Component)this).renderer.material.color = maxColor;
        }
        // The flare colour applies at once and holds for 0.75 s. currentColor is left unchanged so
        // that Update can restore it.
        maxTimer = 0.75f;
    }
}

[Serializable]
public class BGColorGridWanderTileMulti : MonoBehaviour
{
    private float maxTimer;

    private float colorTimer;

    public Color baseColor;

    public float minColorScale;

    public BGColorGridWanderTileMulti()
    {
        baseColor = new Color(0f, 0f, 1f);
        minColorScale = 0.1f;
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        SetRandomColor();
    }

    public virtual void Update()
    {
        // Unlike the single-colour tile, the end of a hold draws a fresh random shade instead of
        // restoring the previous one.
        if (maxTimer > 0f)
        {
            maxTimer -= Time.deltaTime;
            if (maxTimer <= 0f)
            {
                SetRandomColor();
            }
        }
        else if (colorTimer > 0f)
        {
            colorTimer -= Time.deltaTime;
            if (colorTimer <= 0f)
            {
                SetRandomColor();
            }
        }
    }

    public virtual void SetColor(Color newColor)
    {
        ((SpriteRenderer)((Component)this).GetComponent(typeof(SpriteRenderer))).color = newColor;
    }

    public virtual void SetRandomColor()
    {
        // The base colour is scaled by one random factor between minColorScale and 1, which keeps
        // its hue. A blue base with a factor of 0.5 gives (0, 0, 0.5).
        float rVal = UnityEngine.Random.Range(minColorScale, 1f);
        Color newColor = new Color(baseColor.r * rVal, baseColor.g * rVal, baseColor.b * rVal);
        SetColor(newColor);
        colorTimer = UnityEngine.Random.Range(0.2f, 0.5f);
    }

    public virtual void SetFlareColor(Color newColor)
    {
        SetColor(newColor);
        // A flare holds for 0.66 s and SetMaxColor for 0.75 s. In both cases the next random draw
        // replaces the colour.
        maxTimer = 0.66f;
    }

    public virtual void SetMaxColor()
    {
        SetColor(baseColor);
        maxTimer = 0.75f;
    }
}

[Serializable]
public class disco_tiles_engine : MonoBehaviour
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

	public GameObject tilePrefab;

	private GameObject[] tiles;

	private ModeType mode;

	public disco_tiles_engine()
	{
		xMin = -300f;
		xMax = 300f;
		yMin = -300f;
		yMax = 300f;
		direction = new Vector3(0.8f, 0.6f, 0f);
		speed = 150f;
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
		// rowCount and colCount are floats, and the tile count truncates their product. Each cell
		// is the tile size plus the gap, and the grid is centred on gridHolder. With 3 columns of
		// 110, startX is -165 and the tile centres fall at -110, 0 and 110.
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
			if ((bool)(UnityEngine.Object)tilePrefab)
			{
				tiles[i] = (GameObject)UnityEngine.Object.Instantiate(tilePrefab, ((Component)this).gameObject.transform.position, ((Component)this).gameObject.transform.rotation);
				tiles[i].transform.parent = ((Component)gridHolder).transform;
				tiles[i].transform.localPosition = new Vector3(posX, posY, 0f);
			}
			else
			{
				// A primitive is parented first too, so its position is relative to gridHolder, and
				// the cube needs bgTile to have a renderer.
				tiles[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
				tiles[i].transform.parent = gridHolder;
				tiles[i].transform.localScale = new Vector3(tileX, tileY, 0.1f);
				tiles[i].transform.localPosition = new Vector3(posX, posY, 0f);
				tiles[i].renderer.material = bgTile.renderer.material;
				// AddComponent by name attaches the single-colour tile, which handles the
				// ForceMaxColor message.
				tiles[i].AddComponent("BGColorGridWanderTile");
			}
			// column counts the filled cells in the current row. When it reaches colCount, the
			// next tile starts a new row one cell height up, at the left edge.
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
		// Every level switches to game mode. Levels 0 to 3 also set speed to 150, while other
		// levels leave speed as it is.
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
			tiles[i].SendMessage("ForceMaxColor");
		}
	}

	public virtual void SetMenuMode()
	{
		// Menu mode recentres target and resets the zoom scale to 1. Game mode only sets the flag.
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
	}
}
