/*
 * Keeps a single instance alive across scene loads and subscribes it to "scores" messages through
 * Messenger. Start asks for friends' all-time scores, and Update calls DoAllQueue every frame
 * while doingAllQueue is set. The world, friend, today and context flags hold state for the
 * leaderboard requests.
 */
using UnityEngine;

[System.Serializable]
public class GameCenterGlobalManager : MonoBehaviour {

	/// <summary>
	/// Eleven board IDs, indexed in order by retrieveAllScores.
	/// </summary>
	public string[] leaderboards = new string[] {"hs_main", "hs_arcade1", "hs_arcade2", "hs_arcade3", "hs_arcade4", "hs_arcade5", "hs_arcade6", "hs_arcade7", "hs_puzzle1", "hs_puzzle2", "hs_puzzle3" };
	public int pending;
	public bool doingAllQueue;
	
	public bool doingWorldAllTime;
	public bool doingWorldToday;
	public bool doingFriendAllTime;
	public bool doingFriendToday;
	
	public bool contextAllTime;
	public bool contextFriend;
	
	public virtual void Awake() {
		// The count includes this object, so a second manager destroys itself before
		// DontDestroyOnLoad runs and before it subscribes, and the first manager keeps the only
		// subscription.
		if( FindObjectsOfType(typeof(GameCenterGlobalManager)).Length > 1 ) {
			Destroy( this.gameObject );
			return;
		}
		DontDestroyOnLoad( this.gameObject );
		
        Messenger.instance.Listen("scores", this);	
	}

	public virtual void Start () {
		retrieveFriendsAllTime();
	}

	public virtual void Update () {
		if( doingAllQueue )
			DoAllQueue();					
	}
	
	public virtual void DoAllQueue () {

	}

	public virtual void retrieveFriendsAllTime() {
		
	}
	
	public virtual void retrieveAllScores () {
		for( int i=0; i< leaderboards.Length; i++ ) {
		
		}
	}
	
	public virtual void OpenGCLeaderboards() {

	}
	
	public virtual void _UpdateScores( MessageUpdateScores msg ) {

	}
	
	public virtual void retrieveScoresFailed( string s ) {

	}
	
	public virtual void scoresLoaded( ) {
	
		
	}

}
