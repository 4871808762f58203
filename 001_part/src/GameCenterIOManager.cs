/*
 * Holds one exSpriteFont for each of the eleven boards named in
 * GameCenterGlobalManager.leaderboards: main, arcade1 to arcade7 and puzzle1 to puzzle3.
 */
using UnityEngine;

[System.Serializable]
public class GameCenterIOManager : MonoBehaviour {

	public exSpriteFont sf_main;
	public exSpriteFont sf_arcade1;	
	public exSpriteFont sf_arcade2;
	public exSpriteFont sf_arcade3;
	public exSpriteFont sf_arcade4;
	public exSpriteFont sf_arcade5;
	public exSpriteFont sf_arcade6;
	public exSpriteFont sf_arcade7;
	public exSpriteFont sf_puzzle1;	
	public exSpriteFont sf_puzzle2;	
	public exSpriteFont sf_puzzle3;
	

	public virtual void Awake () {

	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}	

	public virtual void OpenGCLeaderboards() {
		
	}
	
	/// <summary>
	/// Writes a fixed message to the log and does not use the text passed in as s.
	/// </summary>
	public virtual void retrieveScoresDidFail( string s) {
		Debug.Log("COULD NOT RETRIEVE SCORES");
	}
	
	public virtual void scoresLoaded( ) {
	
		
	}
	
}
