/*
 * Runs a scrolling presentation that starts after a 1.5 s intro card. A dolly moves left, stops
 * whenever the next target nears the screen, fires that target's animation, and waits for its
 * TargetAnimFinished callback before moving on. Speed builds while moving. After the last target
 * settles at world x 0, the scene waits and loads the main menu; the skip button loads it at once.
 */
using UnityEngine;
using System.Collections;

public class PAManager : MonoBehaviour 
{
	public Transform dolly;
	public GameObject fenveniaPresents;
	public GameObject finalText;
	public GameObject logo;
	public GameObject[] targets;
	public GameObject dollyLine;
	public GameObject grandmasterGraphic;
	public TextMesh rankName;
	
	float introTimer = 1.0f;
	int targetIndex = 0;
	
	float dollySpeed = 400;
	/// <summary>
	/// Dolly speed starts at 400 and grows by 220 units per second while moving, up to 10000; it
	/// keeps its value across pauses.
	/// </summary>
	float dollySpeedTarget = 10000;
	float dollySpeedStep = 220;
	
	float dollyScale = 1;
	float dollyScaleTarget = 1;
	
	bool animating = false;
	bool dollyMoving = true;
	bool finalTarget = false;
	
	Transform dollyTarget;
	
	
	public virtual void Start()
	{
		if (rankName != null)
		{
			rankName.text = string.Empty;
			rankName.gameObject.SetActive(false);
		}
		
		fenveniaPresents.SetActive(false);
		logo.SetActive(false);
		finalText.SetActive(false);
		
		
		for (int i=0; i<targets.Length; i++)
			targets[i].SetActive(false);
		
		StartCoroutine(ShowFenvenia());
	}
	
	public virtual IEnumerator ShowFenvenia()
	{
		fenveniaPresents.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		fenveniaPresents.SetActive(false);
		
		StartAnim ();
	}
	
	public virtual void StartAnim()
	{
		animating = true;
		dollyMoving = false;
		// The dolly stays still here because target 0 is fired immediately rather than scrolled
		// to.
		dollyTarget = targets[targetIndex].transform;
		FireNextAnim();
	}
	
	public virtual void Update()
	{
		
		if (!animating)
			return;
		
		if (dollyMoving)
		{		
			
			if (dollySpeed < dollySpeedTarget)
				dollySpeed += dollySpeedStep * Time.deltaTime;
			
			
			float px = dolly.localPosition.x - (dollySpeed * Time.deltaTime);
			Vector3 p = dolly.localPosition;
			p.x = px;
			dolly.localPosition = p;
			
			if (finalTarget)
			{
				// The final target is activated at x 150 while the scroll keeps going. On a later
				// frame past x 0, the dolly is pushed back by the overshoot and stopped, and the
				// menu load begins.
				if (dollyTarget.position.x <= 150 && !dollyTarget.gameObject.active)
				{
					dollyTarget.gameObject.SetActive(true);
					dollyTarget.gameObject.SendMessage("FireAnim");
				}
			
				else if (dollyTarget.position.x <= 0)
				{
					float pfx = dolly.localPosition.x + (-dollyTarget.position.x);
					Vector3 pf = dolly.localPosition;
					pf.x = pfx;
					dolly.localPosition = pf;
					
					dollyMoving = false;
					
					animating = false;
					StartCoroutine(EndDolly());
				}
			}
			else
			{
			   // Earlier targets fire once they reach world x 200, and the scroll pauses until the
			   // badge calls TargetAnimFinished.
			   if (dollyTarget.position.x <= 200)
			   {
				   dollyMoving = false;
		           FireNextAnim();
			   }
			}
		}
	}
	
	public virtual void TargetAnimFinished()
	{
		dollyMoving = true;
	}
	
	public virtual void FireNextAnim()
	{
		targets[targetIndex].SetActive(true);
		
		if (targetIndex < 1)
			targets[targetIndex].SendMessage("FireAnimSlow");
		else
			targets[targetIndex].SendMessage("FireAnim");
		
		// From index 3 on, the target two places back is hidden; firing target 4 hides target 2,
		// and target 0 is never hidden here.
		if (targetIndex - 2 > 0)
			targets[targetIndex -2].gameObject.SetActive(false);
		
		if (targetIndex == 5)
		{
			ShowFinalText();
		}
		
		targetIndex++;
		
		// With 7 targets, firing index 5 leaves targetIndex at 6. That marks the last target as
		// final, so Update's final branch handles it and it never comes through here.
		if (targetIndex >= targets.Length -1)
		{
			finalTarget = true;
		}
		
		
		dollyTarget = targets[targetIndex].transform;
		
	}
	
	public virtual IEnumerator EndDolly()
	{
		yield return new WaitForSeconds(0.4f);
		
		StartCoroutine(LoadMainMenu());
	}
	
	public virtual void ShowFinalText()
	{
		finalText.SetActive(true);
	}
	
	public virtual IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(2.2f);
		 
		//check if we have an intersceneCommunicator
		InterSceneCommunicator sceneCommunicator = (InterSceneCommunicator)FindObjectOfType(typeof(InterSceneCommunicator));
		// Scene loading goes through an InterSceneCommunicator when one exists, otherwise the
		// scene is loaded directly.
		if (sceneCommunicator)	
			 sceneCommunicator.LoadInterstitialSceneOr("Menu Main");
		else
			Application.LoadLevel("Menu Main");
	}
	
	public virtual void SkipAnimPressed()
	{
		InterSceneCommunicator sceneCommunicator = (InterSceneCommunicator)FindObjectOfType(typeof(InterSceneCommunicator));	
		if (sceneCommunicator)
			sceneCommunicator.LoadInterstitialSceneOr("Menu Main"); 
		else
			Application.LoadLevel("Menu Main");
	}
}
