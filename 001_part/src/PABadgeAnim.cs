/*
 * Plays a badge reveal as a timed sequence of phases: the badge pops, three check marks appear,
 * then the PAManager is told the sequence has finished. FireAnim or FireAnimSlow starts it, and
 * each Update advances one phase when phaseTimer runs out.
 */
using UnityEngine;

public class PABadgeAnim : MonoBehaviour 
{
	public GameObject check1;
	public GameObject check2;
	public GameObject check3;
	public GameObject badge;
	public PAManager manager;
	public TextMesh rankLabel;
	public string myRankName = string.Empty;
	public bool isGrandmaster = false;
	public bool isSlow = false;
	
	int phase = 0;
	float phaseTime = 0.1f;
	/// <summary>
	/// This small start value makes the first phase fire on the frame after the animation starts.
	/// </summary>
	float phaseTimer = 0.001f;
	bool animating;
	
	public virtual void Start()
	{
		// Starting at phase 3 makes the first step phase 4, so a grandmaster badge shows only the
		// third check mark before ending.
		if (isGrandmaster)
			phase = 3;
	
		badge.SetActive(true);
	}
	
	public virtual void FireAnim()
	{
		animating = true;
		
		if (rankLabel != null)
		{
			rankLabel.text = myRankName;
			rankLabel.gameObject.SetActive(true);
		
			if (isGrandmaster)
			{
			
				Fader f = (Fader)rankLabel.GetComponent(typeof(Fader));
				f.StartFade();
			}
		}
	}
	
	public virtual void FireAnimSlow()
	{
		animating = true;
		
		isSlow = true;
		if (rankLabel != null)
		{
			rankLabel.text = myRankName;
			rankLabel.gameObject.SetActive(true);
		}
	}
	
	public virtual void Update()
	{
		if (!animating)
			return;
		
		phaseTimer -= Time.deltaTime;
		if (phaseTimer > 0)
			return;
		else
		{
			phase++;
			
			switch (phase)
			{
			case 1: //badge pop-up
				if (badge)
				{
					badge.SetActive(true);
					badge.SendMessage("FireAnimPop");
				}
				// The pop phase waits 0.08 s before the first check, or 0.5 s in slow mode.
				phaseTimer = phaseTime * 0.8f;
				if (isSlow)
					phaseTimer = 0.5f;
				break;
			
			case 2:
				if (check1)
					check1.SetActive(true);
				phaseTimer = phaseTime;
				break;
			
			case 3:
				if (check2)
					check2.SetActive(true);
				phaseTimer = phaseTime;
				break;
			
			case 4:
				if (check3)
					check3.SetActive(true);
				phaseTimer = phaseTime;
				break;
			
			case 5:
				EndAnim();
				break;
			}
			
			
		}
		
		
		
	}
	
	public virtual void EndAnim()
	{
		animating = false;
		
		// Lets the manager resume scrolling toward its next target.
		manager.TargetAnimFinished();
	}
}
