/*
 * Cycles a set of stamp objects: it reveals them one at a time, hides them one at a time, then
 * pauses before repeating. Update runs at most one of three countdowns per frame, checking wait
 * first, then show, then hide. ShowNextStamp and HideNextStamp advance the shared stampIndex and
 * set the next timer. Each revealed stamp gets a random tint from the per-channel min/max ranges.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BGStamps : MonoBehaviour
{
	public GameObject[] stamps;
	
	public float timeBetweenStamps = 1.0f;
	public float timeBetweenSets = 3.0f;
	
	private float waitTimer;
	private float stampShowTimer;
	private float stampHideTimer;
	
	private int stampIndex;
	
	private Color32 stampColor;
	
	public float colorMaxR;
	public float colorMinR;
	public float colorMaxG;
	public float colorMinG;
	public float colorMaxB;
	public float colorMinB;
	
	public virtual void Awake()
	{
		
	}
	
	public virtual void Start()
	{
		HideAllStamps();
		SetNewColor();
		stampIndex = 0;
		stampShowTimer = timeBetweenStamps;
		
	}

	/// <summary>
	/// For example, with 3 stamps, timeBetweenStamps 1 and timeBetweenSets 3, the stamps appear at
	/// 1, 2 and 3 s and hide at 4, 4.5 and 5 s. The wait then ends at 8 s and the first stamp
	/// reappears at 9 s.
	/// </summary>
	public virtual void Update()
	{
		if (waitTimer > 0) {
			waitTimer -= Time.deltaTime;
			if (waitTimer <= 0) {
				waitTimer = 0;
			}
		
		} else if (stampShowTimer > 0) {
			stampShowTimer -= Time.deltaTime;
			if (stampShowTimer <= 0) {
				stampShowTimer = 0;
				ShowNextStamp();
			}
		} else if (stampHideTimer > 0 ) {
			
			stampHideTimer -= Time.deltaTime;
			if (stampHideTimer <= 0) {
				stampHideTimer = 0;
				HideNextStamp();
			}
		}
	
	}
	
	public virtual void SendHypeFlare()
	{
		
	
	}
	
	public virtual void ShowNextStamp()
	{
		SetNewColor();
		(stamps[stampIndex].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = stampColor;
		stamps[stampIndex].SetActive(true);
	
		stampIndex++;
		// After the last stamp is shown, the index wraps to 0 and the hide phase starts with a
		// full interval.
		if (stampIndex  >= stamps.Length) {
			Debug.Log("setting hide timer");
			stampShowTimer = 0;
			stampHideTimer = timeBetweenStamps;	
			stampIndex = 0;
		} else {
			stampShowTimer = timeBetweenStamps;
		}
	}
	
    public virtual void HideNextStamp()
    {
    	stamps[stampIndex].SetActive(false);
    	stampIndex++;
		if (stampIndex  >= stamps.Length) {
			stampHideTimer = 0;
			stampShowTimer = timeBetweenStamps;	
			stampIndex = 0;
			waitTimer = timeBetweenSets;
			SetNewColor();
		} else {
			// Hides after the first one come at half the show interval.
			stampHideTimer = timeBetweenStamps * 0.5f;
		}
    }
	
	public virtual void HideAllStamps()
	{
		for (int i = 0; i < stamps.Length; i++) {
			stamps[i].SetActive(false);
		}
		
	}
	
	public virtual void SetNewColor()
	{
		float r = UnityEngine.Random.Range(colorMinR,colorMaxR);
		float g = UnityEngine.Random.Range(colorMinG,colorMaxG);
		float b = UnityEngine.Random.Range(colorMinB,colorMaxB);
		stampColor =  new Color(r,g,b);
		
		
	}


}//class
