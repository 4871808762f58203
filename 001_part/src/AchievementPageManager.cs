/*
 * Fills two text labels on the achievements page from saved values when the scene starts: a
 * high-score list and a tally of feat records. Every value comes from PlayerPrefs, with 0 for any
 * key never saved, and the labels are not updated after Start.
 */
using UnityEngine;

[System.Serializable]
public class AchievementPageManager : MonoBehaviour
{
	
	// Scroller
	public ThumbChooser pageScroller;
	
	public GameObject rankImageHolder;
	public FeatDisplayB featObject;
	
	// High scores
	public TextMesh hiScoresLabel;
	
	// All promos
	public TextMesh featRecordsLabel;
	
	public AchievementPageManager() {}

	// Use this for initialization
	public virtual void Start             ()
	{
		FeatManager myFM = (FeatManager)FindObjectOfType(typeof(FeatManager));
		
		// Five best arcade totals are read, but only the first three are written into the label
		// below.
		int[] hiScores = new int[5];
		hiScores[0] = PlayerPrefs.GetInt("BestArcadeScoreTotal", 0);
		hiScores[1] = PlayerPrefs.GetInt("BestArcadeScoreTotal2", 0);
		hiScores[2] = PlayerPrefs.GetInt("BestArcadeScoreTotal3", 0);
		hiScores[3] = PlayerPrefs.GetInt("BestArcadeScoreTotal4", 0);
		hiScores[4] = PlayerPrefs.GetInt("BestArcadeScoreTotal5", 0);
		
		hiScoresLabel.text = "HIGH SCORES:\n" + hiScores[0] + "\n" + hiScores[1] + "\n" + hiScores[2];
		
		// all promos
		int pMatchAll = PlayerPrefs.GetInt("BestArcadeTotalAC", 0);
		int massC = PlayerPrefs.GetInt("BestArcadeTotalM", 0);
		int smassC = PlayerPrefs.GetInt("BestArcadeTotalSM", 0);
		int c4 = PlayerPrefs.GetInt("BestArcadeTotal4x", 0);
		int c5 = PlayerPrefs.GetInt("BestArcadeTotal5x", 0);
		
		// Each record gets its own line under the heading, so a fresh install shows lines such as
		// "All Clears: 0".
		featRecordsLabel.text = "FEAT RECORDS:" + "\nAll Clears: " + pMatchAll + "\nMassives: " + massC + "\nSupermassives: " + smassC 
			+ "\n4X Combos: " + c4 + "\n5X Combos: " + c5;
	}
	
	// Update is called once per frame
	public virtual void Update             ()
	{
		
	}
}
