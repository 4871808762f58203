/*
 * Routes scene changes so that the very first one passes through a new-content scene and every
 * fifth one through an interstitial scene. Both detours store the real destination for
 * LoadPostInterstitialScene, and the counter persists in PlayerPrefs across sessions.
 */
using System;
using UnityEngine;

[Serializable]
public class InterSceneCommunicator : MonoBehaviour
{
	
	private string postInterstitialScene = "Menu Main";
	private int interstitialCounter;
	private int interstitialFrequency = 5;
	
	public void Awake()
	{
		// When another instance already exists, this one destroys its own object.
		if (FindObjectsOfType(typeof(InterSceneCommunicator)).Length > 1)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void Start()
	{
		// A first run starts the counter at 3, so the second call of LoadInterstitialSceneOr
		// reaches 5 and shows the interstitial.
		interstitialCounter = PlayerPrefs.GetInt("interstitialCounter",interstitialFrequency-2);
	}

	public void Update()
	{
	}
	
	public void LoadPostInterstitialScene()
	{
		Application.LoadLevel(postInterstitialScene);
	}
	
	public bool LoadInterstitialSceneOr(string sceneToLoadNext)
	{
		// Until this flag is set, the new-content scene is shown once and the counter is left
		// untouched.
		if( PlayerPrefs.GetInt("AlertNewContentvAlpha2", 0 ) !=1 )
		{
			PlayerPrefs.SetInt("AlertNewContentvAlpha2", 1 );
			postInterstitialScene = sceneToLoadNext;
			Application.LoadLevel("Menu New Content");
			return true;
		}
		
		interstitialCounter ++;
		if (interstitialCounter >= interstitialFrequency)
		{
			interstitialCounter = 0;
							
			//save it into player prefs, too, just in case they quit during the game		
			PlayerPrefs.SetInt("interstitialCounter",interstitialCounter);

			postInterstitialScene = sceneToLoadNext;
			Application.LoadLevel("Menu Interstitial");
			return true;
		}
		else
		{
			//save it into player prefs, too, just in case they quit during the game		
			PlayerPrefs.SetInt("interstitialCounter",interstitialCounter);
			Application.LoadLevel(sceneToLoadNext);
			return false;
		}
		
	}
	
	public void DevForceLoadInterstitialScene(string sceneToLoadNext)
	{
			postInterstitialScene = sceneToLoadNext;
			Application.LoadLevel("Menu Interstitial");		
	}
}
