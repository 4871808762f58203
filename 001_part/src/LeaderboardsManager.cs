/*
 * Shows all-time arcade totals from PlayerPrefs in one multi-line label, refreshed each time the
 * object is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class LeaderboardsManager : MonoBehaviour
{
	public exSpriteFont statsLabel;

	// Use this for initialization
	public void Start () 
	{
	}
	
    public void OnEnable () 
    {
      Debug.Log("featManager ONENABLE");
    	UpdateStatsDisplay();
    }
	
	public void UpdateStatsDisplay()
	{
	  	Debug.Log("Updating Stats DISPLAY");		
		// Missing keys read as 0, so a fresh install shows six zero lines; All Clears is read
		// second but listed last in the label.
		int arcadeScore = PlayerPrefs.GetInt("BestArcadeScoreTotal",0);
		int arcadeAllClears = PlayerPrefs.GetInt("BestArcadeTotalAC",0);
		int arcadeM = PlayerPrefs.GetInt("BestArcadeTotalM",0);
		int arcadeSM = PlayerPrefs.GetInt("BestArcadeTotalSM",0);
		int arcadeCombo4 = PlayerPrefs.GetInt("BestArcadeTotal4x",0);
		int arcadeCombo5 = PlayerPrefs.GetInt("BestArcadeTotal5x",0);
		
		statsLabel.text = "All-time score: " + arcadeScore + "\nAll-time Massives(M): " + arcadeM + "\nAll-time SuperMassives(SM): " + arcadeSM + "\nAll-time 4x Combos: " + arcadeCombo4 + "\nAll-time 5x Combos: " + arcadeCombo5 + "\nAll-time All Clears: " + arcadeAllClears;
	}			
}
