/*
 * Plays background music and sound effects for the whole game, keeping its settings in
 * PlayerPrefs. One instance survives scene loads. Start registers it with Messenger under "sound",
 * and Initialize builds the list of unlocked songs, reads the prefs and starts the chosen song.
 * Update then watches that song: when it ends, Update waits briefly and either replays it or moves
 * on, depending on the playback type. A song preview holds this off until the preview ends.
 * Effects are played by name through PlaySound, called directly or through _PlaySound with a
 * MessagePlaySound.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundManager : MonoBehaviour {
	
	// from inspector
	public bool initialized = false;
	
	/// <summary>
	/// bgMusicList and bgMusicListNames are read with the same index as bgMusicListPrefs, so they
	/// must share its order and be at least as long.
	/// </summary>
	public AudioSource[] bgMusicList;
	/// <summary>
	/// Holds the unlocked songs in their original order; songIndex indexes this list and
	/// bgActiveMusicListNames together.
	/// </summary>
	private List<AudioSource> bgActiveMusicList = new List<AudioSource>();
	
	public string[] bgMusicListNames;
	private List<string> bgActiveMusicListNames = new List<string>();
	
	public string[] bgMusicListPrefs;

	/// <summary>
	/// UpdateActiveSongList sets each of these pref keys to 1 every time it runs, so those songs
	/// always count as unlocked.
	/// </summary>
	public string[] bgMusicListAutoUnlocks;
	
	private AudioSource bgSong;
	private AudioSource previewSong;
	private bool previewingSong = false;
	/// <summary>
	/// Holds the seconds the current preview has played; Update stops a preview once this passes
	/// 60.
	/// </summary>
	private float previewSongTime = 0;
	
	public AudioClip sfx_select;
	public AudioClip sfx_button;
	public AudioClip sfx_explode;
	public AudioClip sfx_fuse;
	public AudioClip sfx_colorAssigned;
	public AudioClip sfx_feat;
	public AudioClip sfx_combo1;
	public AudioClip sfx_combo2;
	public AudioClip sfx_combo3;
	public AudioClip sfx_combo4;
	public AudioClip sfx_combo5;
	public AudioClip sfx_bonusMid;
	public AudioClip sfx_bonusHigh;
	public AudioClip sfx_4x;
	public AudioClip sfx_5x;
	public AudioClip sfx_M;
	public AudioClip sfx_SM;
	public AudioClip sfx_AC;
	public AudioClip sfx_gameStartToneMain;
	public AudioClip sfx_gameStartToneFinal;
	public AudioClip sfx_gameLost;
	public AudioClip sfx_gameWon;
	
	public AudioClip sfx_menuAlert;
	public AudioClip sfx_menuAlertRank;
	public AudioClip sfx_menuAlertGrandmaster;
	
	public AudioClip sfx_voiceReady;
	public AudioClip sfx_voiceSet;
	public AudioClip sfx_voiceGo;
	
	public AudioClip sfx_scoreTick;
	
	// application state
	private PlaybackType bgPlaybackType = PlaybackType.Repeat;
	/// <summary>
	/// Holds a position in bgActiveMusicList, not in bgMusicList, and is stored under songPref.
	/// </summary>
	private int songIndex;
	
	// prefs
	private string sfxPref = "PrefSFXEnabled";
	private string musicPref = "PrefMusicEnabled";
	private string playbackPref = "PrefMusicPlaybackType";
	private string songPref = "PrefMusicTrack";
	
	private bool sfxEnabled;
	/// <summary>
	/// GetMusicEnabled treats any positive stored value as enabled.
	/// </summary>
	private int musicEnabledInt = 1;
	
	private float postSongTimer;
	private bool postSongWaiting;
	private float postSongWaitLength = 5.0f;

	public void Awake (){
		// When another SoundManager already exists, this object is destroyed, so the first one,
		// kept by DontDestroyOnLoad, stays the only one.
		if (FindObjectsOfType(typeof(SoundManager)).Length>1) Destroy(gameObject);  // only one soundman
		
	}
	
	public void Start (){
		DontDestroyOnLoad(gameObject);
		
		Messenger.instance.Listen("sound", this);
		
		// initialized may already be true from the inspector, which skips Initialize and leaves
		// bgSong unset.
		if(!initialized)Initialize();
	}

	public void OnLevelWasLoaded (){ // stop song preview if it's going on
		StopSongPreview();
	}

	
	public void Update (){

		if(previewingSong){ // waiting on song preview
			previewSongTime+= Time.deltaTime;
			// Once the preview is stopped, the isPlaying check below ends preview mode and
			// restarts the background song from the start, unless playback is Off.
			if(previewSongTime > 60 ) previewSong.Stop();
			if(!previewSong.isPlaying) {
				previewingSong = false;
				if(bgPlaybackType!=PlaybackType.Off) bgSong.Play();
			}
		}else if(postSongWaiting){ // waiting so songs won't transition immediately
			postSongTimer-=Time.deltaTime;
			// If the song was restarted elsewhere during the wait, the wait is dropped.
			if(bgSong.isPlaying)postSongWaiting = false;
			else if(postSongTimer<=0){
				postSongWaiting=false;
				if(bgPlaybackType == PlaybackType.Repeat) bgSong.Play();
				else if(bgPlaybackType == PlaybackType.Cycle) CycleSong();
			}
		}else if(bgPlaybackType!=PlaybackType.Off&&!bgSong.isPlaying){ // in post wait
			// When the song has ended, a 0.5 s wait starts, after which Repeat replays it and
			// Cycle moves to the next song.
			postSongWaiting = true;
			postSongTimer = 0.5f;
		}
	}
	
	public void Initialize (){
		// read in bg song list
		SoundManager sm = this;
		
		// The active list must be built first, because UpdateFromPrefs indexes it with the stored
		// song index.
		UpdateActiveSongList();
		
		UpdateFromPrefs();
		sm.UpdateBGMusicToInt();
		
		initialized = true;
		
		if(bgPlaybackType!=PlaybackType.Off)bgSong.Play();
	}
	
	public void UpdateActiveSongList(){
	
		int i;
		for(i = 0; i < bgMusicListAutoUnlocks.Length; i++){ // enable all auto-unlock songs
			PlayerPrefs.SetInt(bgMusicListAutoUnlocks[i],1);
		}

		bgActiveMusicList.Clear();
		bgActiveMusicListNames.Clear();
		
		BGManager mb = GameObject.FindObjectOfType(typeof(BGManager)) as BGManager;
		bool everythingPurchased = GetEverythingPurchased();
		
		for(i = 0; i < bgMusicListPrefs.Length; i++){
			// A song is unlocked when its pref is 1 or the everything purchase is set; e.g. prefs
			// a=1, b=0, c=1 give active songs 0 and 2, so songIndex 1 means the third song.
			if(everythingPurchased || PlayerPrefs.GetInt(bgMusicListPrefs[i],0)==1) { // unlocked
				bgActiveMusicList.Add(bgMusicList[i]);
				bgActiveMusicListNames.Add(bgMusicListNames[i]);
			}
		}
	}
	
	public void UpdateFromPrefs(){	
		string initStatePref = "SoundManInitialized";
		int soundMInitialized = PlayerPrefs.GetInt(initStatePref);
		// GetInt returns 0 for a missing key, so on first run effects and music default to
		// enabled.
		if(soundMInitialized==0){ // init pref on first run
			PlayerPrefs.SetInt(sfxPref,1);
			PlayerPrefs.SetInt(musicPref,1);
			PlayerPrefs.SetInt(initStatePref,1);
		}
		
		sfxEnabled = PlayerPrefs.GetInt(sfxPref) == 1;
		musicEnabledInt = PlayerPrefs.GetInt(musicPref);
		// The stored int is cast straight to PlaybackType, and a missing key gives 1.
		bgPlaybackType = (PlaybackType)PlayerPrefs.GetInt(playbackPref,1);
		songIndex = PlayerPrefs.GetInt(songPref,0);
		// A stored index beyond the active list, e.g. when fewer songs are unlocked now, falls
		// back to the first song.
		if(songIndex>=bgActiveMusicList.Count)songIndex=0;
		// Needs at least one unlocked song, as indexing an empty list throws
		// ArgumentOutOfRangeException.
		bgSong = bgActiveMusicList[songIndex];
	}
	
	public bool GetSFXEnabled() { return (sfxEnabled); }
	
	public void SetSFXEnabled (bool which){
		sfxEnabled = which;
		PlayerPrefs.SetInt(sfxPref,which?1:0);
	}
	
	public void IncrementMusic(){ // depricated in favor of playback cycle/repeat
	}
	
	public void CyclePlaybackType(){ // Cycle - Repeat - Off 
		
		if( bgPlaybackType == PlaybackType.Cycle ){
			bgPlaybackType = PlaybackType.Repeat;
			if(!bgSong.isPlaying) bgSong.Play();
		}else if(bgPlaybackType == PlaybackType.Repeat){ 
			bgPlaybackType = PlaybackType.Off;
			// Only Off stops the song; moving to Cycle or Repeat starts it if it is silent.
			bgSong.Stop();
		}else if(bgPlaybackType == PlaybackType.Off){
			bgPlaybackType = PlaybackType.Cycle;
			if(!bgSong.isPlaying) bgSong.Play();
		}
				
		PlayerPrefs.SetInt(playbackPref,(int)bgPlaybackType);
	}
	
	public void CycleSong(){
		// Wraps after the last unlocked song; e.g. index 2 of 3 songs goes to 0.
		songIndex++;
		if(songIndex >= bgActiveMusicList.Count) songIndex = 0;
		
		bgSong.Stop();
		bgSong = bgActiveMusicList[songIndex];
		bgSong.Play();
		PlayerPrefs.SetInt(songPref,songIndex);
	}
	
	public void PreviewSong(string songID) {
		// The background song is stopped rather than paused, so it restarts from the beginning
		// once Update sees the preview end.
		if(bgSong) bgSong.Stop();
		bool found = false;
		int track = -1;
		// songID is matched against unlock pref keys across all songs, not just unlocked ones; if
		// keys repeat, the last match wins.
		for(int i = 0; i < bgMusicListPrefs.Length; i++){
			if(bgMusicListPrefs[i] == songID){
				found = true;
				track = i;
			}
		} 
		if(found){
			previewSong = bgMusicList[track];
			previewSong.Play();
			previewSongTime = 0;
			previewingSong = true;
		}
	}
	
	public void StopSongPreview(){		
		if(previewSong&&previewSong.isPlaying) previewSong.Stop();
	}
	
	private void UpdateBGMusicToInt(){
	}
	
	public bool GetMusicEnabled () { return(musicEnabledInt > 0); }
	
	public string GetBGMusicName () {
		// Because songIndex indexes the active list, this name matches the current bgSong.
		return bgActiveMusicListNames[songIndex];
	}
	
	public string GetPlaybackName() {
		switch(bgPlaybackType){
		case PlaybackType.Cycle:
			return "Cycle";
		case PlaybackType.Repeat:
			return "Repeat";
		case PlaybackType.Off:
			return "Off";
		}
		// Reached only for a value outside the three named cases.
		return null;
	}
	
	public void PlaySound (string s){
		// Unknown names match no case and play nothing; each effect plays as a one-shot on this
		// object's AudioSource, so effects can overlap.
		if(GetSFXEnabled()){
			string option = s;
			
			switch (option) {
				case "sfx_select": audio.PlayOneShot(sfx_select); break;
				case "sfx_button": audio.PlayOneShot(sfx_button); break;
				case "sfx_explode": audio.PlayOneShot(sfx_explode); break;
				case "sfx_fuse": audio.PlayOneShot(sfx_fuse); break;
				case "sfx_feat": audio.PlayOneShot(sfx_feat); break;
				
				// This effect alone plays at a 0.28 volume scale.
				case "sfx_colorAssigned": audio.PlayOneShot(sfx_colorAssigned,0.28f); break;
				
				case "sfx_combo1": audio.PlayOneShot(sfx_combo1); break;
				case "sfx_combo2": audio.PlayOneShot(sfx_combo2); break;
				case "sfx_combo3": audio.PlayOneShot(sfx_combo3); break;
				case "sfx_combo4": audio.PlayOneShot(sfx_combo4); break;
				case "sfx_combo5": audio.PlayOneShot(sfx_combo5); break;
				
				case "sfx_4x": audio.PlayOneShot(sfx_4x); break;
				case "sfx_5x": audio.PlayOneShot(sfx_5x); break;
				
				case "sfx_M": audio.PlayOneShot(sfx_M); break;
				case "sfx_SM": audio.PlayOneShot(sfx_SM); break;
				case "sfx_AC": audio.PlayOneShot(sfx_AC); break;
				
				case "sfx_gameStartToneMain": audio.PlayOneShot(sfx_gameStartToneMain); break;
				case "sfx_gameStartToneFinal": audio.PlayOneShot(sfx_gameStartToneFinal); break;
				
				case "sfx_gameWon": audio.PlayOneShot(sfx_gameWon); break;
				case "sfx_gameLost": audio.PlayOneShot(sfx_gameLost); break;
				
				case "sfx_menuAlert": audio.PlayOneShot(sfx_menuAlert); break;
				case "sfx_menuAlertRank": audio.PlayOneShot(sfx_menuAlertRank); break;
				case "sfx_menuAlertGrandmaster": audio.PlayOneShot(sfx_menuAlertGrandmaster); break;
				
				case "sfx_voiceReady": audio.PlayOneShot(sfx_voiceReady); break;
				case "sfx_voiceSet": audio.PlayOneShot(sfx_voiceSet); break;
				case "sfx_voiceGo": audio.PlayOneShot(sfx_voiceGo); break;
				
				
				case "sfx_scoreTick": audio.PlayOneShot(sfx_scoreTick); break;
				
			}
		}
	}
	
	public void _PlaySound(MessagePlaySound msg) {
		PlaySound(msg.soundName);
	}
	
	public void _SoundUpdated(MessageSoundUpdated msg){
		// Rereads the prefs and reselects bgSong from songIndex, without starting or stopping any
		// song.
		UpdateFromPrefs();
	}
	
	public bool GetEverythingPurchased () {
		return(PlayerPrefs.GetInt("iapEverything",0)==1);
	}
}
