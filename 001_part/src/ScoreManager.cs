/*
 * Keeps the player's and enemy's scores: a click-down adds one to the player's, and a string sets
 * the enemy's, each followed by updateScores.
 */
using UnityEngine;

[System.Serializable]
public class ScoreManager : MonoBehaviour{
	
	public exSpriteFont myScoreText;
	public exSpriteFont enemyScoreText;
		
	public int myScore=0;
	public int enemyScore=0;
	
	public void Start (){
		
	}
	
	public void OnClickDown (){
		myScore++;
		updateScores();
	}
	
	public void OnClickUp (){
		
	}
	
	public void SetEnemyScoreFromString (string s){
		// Int32.Parse throws on text that is not an integer, leaving enemyScore unchanged.
		var parsed = System.Int32.Parse(s);
		
		enemyScore = parsed;
		updateScores();
	}
	
	public void updateScores (){

	}

}
