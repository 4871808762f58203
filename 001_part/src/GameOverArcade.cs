/*
 * Shows the score saved under scorePref and, when highScorePref is set, the stored high score,
 * first replacing the stored high score with the current one if the current one is higher.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GameOverArcade : MonoBehaviour
{
	public TextMesh scoreText;
	public string scorePref;
	public TextMesh highScoreText;
	public string highScorePref;
	
	public virtual void Start ()
	{
		if (!String.IsNullOrEmpty(scorePref)){
			float currentScore = PlayerPrefs.GetFloat(scorePref);
			scoreText.text = string.Empty + currentScore;
			
			if (!String.IsNullOrEmpty(highScorePref)){
				float highScore = PlayerPrefs.GetFloat(highScorePref);
				// Only a strictly higher score is saved, so a tie leaves the stored value as it
				// was.
				if (currentScore > highScore){
					highScore = currentScore;
					PlayerPrefs.SetFloat(highScorePref, highScore);
				}
				highScoreText.text = "HIGH SCORE: " + highScore;
			}
		}
	}
	
	public virtual void Update ()
	{
	
	}
}
