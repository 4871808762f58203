/*
 * Shows a three-star rating, read from PlayerPrefs under prefIDString or defaulting to 0. For each
 * slot it picks either a full or an empty star object. Awake builds the slot arrays and calls
 * Initialize, which sets the amount and lets UpdateStars choose the star objects. Without
 * animateStarIntro the chosen stars show at once. With it they stay hidden until StartAnim runs.
 * UpdateAnim then pops the stars in one by one, each shrinking from popScale down to 1, and sets
 * animFinished after the third.
 */
using System;
using UnityEngine;

[Serializable]
public class StarScore : MonoBehaviour
{
	public UnityEngine.GameObject emptyStar0;
	public UnityEngine.GameObject fullStar0;
	public UnityEngine.GameObject emptyStar1;
	public UnityEngine.GameObject fullStar1;
	public UnityEngine.GameObject emptyStar2;
	public UnityEngine.GameObject fullStar2;
	public string prefIDString;
	public bool animateStarIntro;
	private bool animating;
	private UnityEngine.GameObject star0;
	private UnityEngine.GameObject star1;
	private UnityEngine.GameObject star2;
	/// <summary>
	/// Slot count for the arrays built in Awake; the fixed indices 0 to 2 there assume it is 3.
	/// </summary>
	private int numStars;
	private UnityEngine.GameObject[] fullStarArray;
	private UnityEngine.GameObject[] emptyStarArray;
	private UnityEngine.GameObject[] animStars;
	private UnityEngine.GameObject animStar;
	private float starAmount;
	/// <summary>
	/// Seconds each star takes to shrink back to normal size.
	/// </summary>
	private float popAnimTime;
	private float popTimer;
	private float introTimer;
	private float popScale;
	public bool animFinished;

	public StarScore()
	{
		prefIDString = string.Empty;
		numStars = 3;
		popAnimTime = (0.200000f);
		introTimer = (2.000000f);
		popScale = (1.500000f);
	}

	public virtual void Awake()
	{
		// Builds a GameObject array of numStars empty slots.
		fullStarArray = (UnityEngine.GameObject[])new UnityScript.Lang.Array(numStars).ToBuiltin(typeof(UnityEngine.GameObject));
		emptyStarArray = (UnityEngine.GameObject[])new UnityScript.Lang.Array(numStars).ToBuiltin(typeof(UnityEngine.GameObject));
		animStars = (UnityEngine.GameObject[])new UnityScript.Lang.Array(numStars).ToBuiltin(typeof(UnityEngine.GameObject));

		fullStarArray[0] = fullStar0;
		fullStarArray[1] = fullStar1;
		fullStarArray[2] = fullStar2;

		emptyStarArray[0] = emptyStar0;
		emptyStarArray[1] = emptyStar1;
		emptyStarArray[2] = emptyStar2;

		Initialize();
	}

	public virtual void Initialize()
	{		
		// An empty prefIDString skips the PlayerPrefs lookup and shows zero stars.
		if (prefIDString != string.Empty) SetStarAmount(UnityEngine.PlayerPrefs.GetFloat(prefIDString, (0)));
		else SetStarAmount((0));
	}	

	public virtual void Start()
	{
	}

	public virtual void SetStarAmount(float amt)
	{
		starAmount = amt;
		UpdateStars();
	}
	
	public virtual void Update()
	{
		// Only the intro mode drives the pop animation; otherwise the stars were already shown by
		// UpdateStars.
		if (!animateStarIntro) return;
		UpdateAnim();
	}

	/// <summary>
	/// Needs UpdateStars to have chosen star0, star1 and star2 first, which Awake ensures.
	/// Activates the first star at popScale size.
	/// </summary>
	public virtual void StartAnim()
	{
		animating = true;
		animStar = star0;
		animStar.SetActive(true);
		{
			UnityEngine.Vector3 scale = animStar.transform.localScale;
			scale.x = popScale;
			animStar.transform.localScale = scale;
		}
		{
			UnityEngine.Vector3 scale = animStar.transform.localScale;
			scale.y = popScale;
			animStar.transform.localScale = scale;
		}
		popTimer = 0;
	}

	public virtual void UpdateAnim()
	{
		if (!animating)
		{
			return;
		}
		popTimer += UnityEngine.Time.deltaTime;
		// p is the fraction of the current star's pop that has elapsed; at 1 or more that star is
		// done.
		float p = popTimer / popAnimTime;
		if (p >= 1)
		{
			UnityEngine.Vector3 scaleX = animStar.transform.localScale;
			scaleX.x = 1;
			animStar.transform.localScale = scaleX;
			UnityEngine.Vector3 scaleY = animStar.transform.localScale;
			scaleY.y = 1;
			animStar.transform.localScale = scaleY;
			// Moves through star0, star1 and star2 in turn, resetting popTimer for each new star.
			// After star2 the sequence ends.
			if (animStar == star0)
			{
				animStar = star1;
				animStar.SetActive(true);
				{
					UnityEngine.Vector3 scale = animStar.transform.localScale;
					scale.x = popScale;
					animStar.transform.localScale = scale;
				}
				{
					UnityEngine.Vector3 scale = animStar.transform.localScale;
					scale.y = popScale;
					animStar.transform.localScale = scale;
				}
				popTimer = 0;
			}
			else if (animStar == star1)
			{
				animStar = star2;
				animStar.SetActive(true);
				{
					UnityEngine.Vector3 scale = animStar.transform.localScale;
					scale.x = popScale;
					animStar.transform.localScale = scale;
				}
				{
					UnityEngine.Vector3 scale = animStar.transform.localScale;
					scale.y = popScale;
					animStar.transform.localScale = scale;
				}
				popTimer = 0;
			}
			else if (animStar == star2)
			{
				animating = false;
				OnAnimFinish();
			}
		}
		else
		{
			UnityEngine.Debug.Log("p < 1");
			// Linear shrink from popScale to 1: with popScale 1.5 and p 0.5, s = 1.5 + 0.5 × (1 −
			// 1.5) = 1.25.
			float s = popScale + p * (1 - popScale);
			UnityEngine.Vector3 scaleX = animStar.transform.localScale;
			scaleX.x = s;
			animStar.transform.localScale = scaleX;
			UnityEngine.Vector3 scaleY = animStar.transform.localScale;
			scaleY.y = s;
			animStar.transform.localScale = scaleY;
		}
	}

	public virtual void OnAnimFinish()
	{
		animFinished = true;
	}

	public virtual void UpdateStars()
	{
		// Hides all six objects first so only the chosen ones can appear.
		for (int i = 0; i < numStars; i++)
		{
			fullStarArray[i].SetActive(false);
			emptyStarArray[i].SetActive(false);
		}
		// Each slot is full when the amount reaches its threshold. For example, 2.5 gives full,
		// full, empty.
		if (starAmount >= 1) star0 = fullStarArray[0];
		else star0 = emptyStarArray[0];

		if (starAmount >= 2) star1 = fullStarArray[1];
		else star1 = emptyStarArray[1];

		if (starAmount >= 3) star2 = fullStarArray[2];
		else star2 = emptyStarArray[2];

		if (animateStarIntro)
		{
			// In intro mode the chosen stars stay inactive; the pop animation activates them one
			// at a time.
			animStars[0] = star0;
			animStars[1] = star1;
			animStars[2] = star2;
		}
		else
		{
			star0.SetActive(true);
			star1.SetActive(true);
			star2.SetActive(true);
		}
	}	

	public virtual void Main()
	{
	}
}
