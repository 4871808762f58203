/*
 * Fills this object with 1000 cube stars at random integer positions, random sizes and random grey
 * shades, then animates them from Update. Update runs two independent timers. One spawns a
 * short-lived shooting star through iTween at random intervals. The other makes one star at a time
 * blink by hiding it briefly, showing it again and then picking another star. Star 0 is made
 * larger than the rest and is the first to blink.
 */
using UnityEngine;

[System.Serializable]
public class BGStarField : MonoBehaviour
{
	private int starCount = 1000;
	private int xMin = -600;
	private int xMax = 600;
	private int yMin = -800;
	private int yMax = 800;
	private float speed = 800;
	private int gapSize = 10;
	private int tileX = 2000;
	private int tileY = 1500;
	private int floorY = -1500;
	private float holdTime;
	private float holdTimer;
	private bool cycling = true;
	public GameObject bgTile;
	private GameObject[] tiles;

	private GameObject twinkleStar;
	private float twinkleTime = 0.2f;
	private float twinkleTimer = 0.2f;
	private float twinkleWaitTime = 0.01f;
	private float twinkleWaitTimer = 0.01f;

	/// <summary>
	/// The first shooting star appears one second after start; after that, ShootStar picks each new
	/// delay.
	/// </summary>
	private float shootStarTimer = 1f;

	public void Awake()
	{
	}

	public void Start()
	{
		// The array length comes from starCount, and the twinkle code later picks stars by index
		// from it.
		tiles = new GameObject[starCount];
		for (int i = 0; i < tiles.Length; ++i)
		{
			float size = Random.Range(0.3f, 2f);
			// Star 0 gets a fixed size of 4 because it becomes the first twinkle star below.
			if (i == 0)
				size = 4;
			tiles[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
			tiles[i].transform.parent = transform;
			tiles[i].transform.localPosition = new Vector3(Random.Range(xMin, xMax), Random.Range(yMin, yMax), 0);
			tiles[i].transform.localScale = new Vector3(size, size, 0.1f);
			tiles[i].renderer.material = bgTile.renderer.material;
			float x = Random.Range(0.3f, 0.85f);
			tiles[i].renderer.material.color = new Color(x, x, x);
		}
		twinkleStar = tiles[0];
		twinkleTimer = twinkleTime;
	}

	public void Update()
	{
		shootStarTimer -= Time.deltaTime;
		if (shootStarTimer <= 0)
			ShootStar();

		// Blinking stops for good if the current twinkle star has been destroyed.
		if (!twinkleStar) return;
		// The two timers alternate. With the defaults, the wait timer runs out after 0.01 s and
		// hides the star. The 0.2 s twinkle timer then runs out, shows the star again, picks the
		// next one and restarts the wait.
		if (twinkleWaitTimer > 0)
		{
			twinkleWaitTimer -= Time.deltaTime;
		
			if (twinkleWaitTimer <= 0)
			{
				twinkleWaitTimer = 0;
				twinkleStar.SetActive(false);
				twinkleTimer = twinkleTime;
			}
		}
		else if (twinkleTimer > 0)
		{
			twinkleTimer -= Time.deltaTime;
			if (twinkleTimer <= 0)
			{
				twinkleStar.SetActive(true);
				twinkleStar = tiles[Random.Range(0, tiles.Length - 1)];
				twinkleTimer = 0;
				twinkleWaitTimer = twinkleWaitTime;
			}
		}
	}

	public void ShootStar()
	{
		int[] directions = new int[] { 1, -1 };
		GameObject star = GameObject.CreatePrimitive(PrimitiveType.Cube);
		star.transform.parent = transform;
		float size = Random.Range(0.5f, 2f);
		int xMin = Random.Range(this.xMin, this.xMax);
		int yMin = Random.Range(this.yMin, this.yMax);
		star.transform.localPosition = new Vector3(xMin, yMin, 0);
		star.transform.localScale = new Vector3(size, size, 0.1f);
		star.renderer.material = bgTile.renderer.material;
		float x = Random.Range(0.7f, 0.85f);
		star.renderer.material.color = new Color(x, x, x);

		float time = Random.Range(1.5f, 2f);

		// The x and y offsets always add up to 300 before signs are applied. For example, xDist
		// 120 gives yDist 180, and each sign is then flipped at random.
		int xDist = Random.Range(0, 300);
		int yDist = 300 - xDist;
		// Truncating a float in [0, 1.99] gives index 0 or 1, so each axis moves in the positive
		// or negative direction.
		xDist *= directions[(int)Random.Range(0f, 1.99f)];
		yDist *= directions[(int)Random.Range(0f, 1.99f)];

		iTween.MoveBy(star, new Vector3(xDist, yDist, 0), time);
		// The star is removed 0.5 to 1 s after launch, which is earlier than the end of its 1.5 to
		// 2 s move.
		Destroy(star, time - 1);
		// Setting the colour made the star its own material, which goes with it.
		Destroy(star.renderer.material, time - 1);

		// Resetting the timer here schedules the next shooting star 0.01 to 1 s later.
		shootStarTimer = Random.Range(0.01f, 1f);
	}
}
