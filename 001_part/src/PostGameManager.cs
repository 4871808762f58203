/*
 * Drives the results screen. Start counts the finished game and fills the text meshes from the
 * PostGame prefs. Each Update then counts the shown score up, plays the stars, reveals the feat
 * holders one at a time, fires alerts and finally shows the buttons. The stages are linked by
 * flags rather than coroutines: animating gates the count-up, stars.animFinished leads to
 * OnStarsFinished, featsAnimating gates the reveal, and doingAlerts makes Update poll the alert
 * manager. SkipAnim jumps straight to the end of the count-up.
 */
using UnityEngine;

[System.Serializable]
public class PostGameManager : MonoBehaviour
{
	public TextMesh statsText;
	public TextMesh scoringText;

	public TextMesh featsText;
	public GameObject buttonsHolder;
	public GameObject featCountHolder;

	/// <summary>
	/// Value shown during the count-up, moved toward score each frame.
	/// </summary>
	private int scoreAnim = -1;
	private int score;
	public TextMesh scoreText;
	public StarScore stars;
	public GameObject skipIntroButton;
	public GameObject holderSM;
	public GameObject holderM;
	public GameObject holderAC;
	public GameObject holder5X;
	public GameObject holder4X;

	public TextMesh labelSM;
	public TextMesh labelM;
	public TextMesh labelAC;
	public TextMesh label5X;
	public TextMesh label4x;
	public TextMesh labelSpeedClass;
	private bool animating = true;
	private bool featsAnimating = false;
	/// <summary>
	/// Seconds between revealing one feat holder and the next.
	/// </summary>
	private float featAnimLength = 0.05f;
	private float featAnimTimer;

	private bool starsFinished;

	private float tickSoundTimer = 0;
	/// <summary>
	/// Minimum gap between tick sounds, so a tick plays about every 0.07 s rather than every frame.
	/// </summary>
	private float tickSoundSpacingSeconds = 0.07f;

	private bool doingAlerts;
	private AlertManager alertManager;

	private FeatManager featManager;



	// init non-constant member
	public PostGameManager()
	{
		// C# field initializers cannot read another instance field, so the timer is given one full
		// reveal interval here.
		featAnimTimer = featAnimLength;
	}



	public virtual void Awake()
	{
		// The buttons stay hidden until OnFeatsFinished turns them on.
		buttonsHolder.SetActive(false);
		scoreText.text = string.Empty;
	}

	public virtual void Start()
	{
		// Stored count of finished games, raised by one each time this screen starts.
		int val = (int)PlayerPrefs.GetInt("totalGamesPlayedCount",0);
		val++;
		PlayerPrefs.SetInt("totalGamesPlayedCount",(int)val);



		UpdateFromPrefs();

		// Update polls this reference, while OnFeatsFinished does its own lookup.
		alertManager = Object.FindObjectOfType(typeof(AlertManager)) as AlertManager;
		featManager = Object.FindObjectOfType(typeof(FeatManager)) as FeatManager;
		if(featManager)
			featManager.UpdateFeatLevel();

		new MessageBGHypeLevel(0);

	}



	public virtual void RetryPressed()
	{
		InterSceneCommunicator isc = Object.FindObjectOfType(typeof(InterSceneCommunicator)) as InterSceneCommunicator;
		// Uses the communicator's interstitial path when one exists, and otherwise loads the scene
		// by name.
		if(isc != null)
			isc.LoadInterstitialSceneOr("Game");
		else
			Application.LoadLevel("Game");
	}

	public virtual void ExitPressed()
	{
		InterSceneCommunicator isc = Object.FindObjectOfType(typeof(InterSceneCommunicator)) as InterSceneCommunicator;
		if(isc != null)
			isc.LoadInterstitialSceneOr("Menu Main");
		else
			Application.LoadLevel("Menu Main");
	}

	public virtual void UpdateFromPrefs()
	{
		// A missing key reads as 0, so the count-up then ends at 0.
		score = (int)PlayerPrefs.GetInt("PostGameScore");

		labelSM.text = string.Empty + PlayerPrefs.GetInt("PostGameSM");
		labelM.text = string.Empty + PlayerPrefs.GetInt("PostGameM");
		labelAC.text = string.Empty + PlayerPrefs.GetInt("PostGameAC");
		label5X.text = string.Empty + PlayerPrefs.GetInt("PostGame5x");
		label4x.text = string.Empty + PlayerPrefs.GetInt("PostGame4x");

		labelSpeedClass.text = PlayerPrefs.GetString("PostGameSpeedClass","Results");

		featsText.text = string.Empty;
		featsText.text += "4x Combos (4x): " + PlayerPrefs.GetInt("PostGame4x",0);
		featsText.text += "\n5x Combos (5x): " + PlayerPrefs.GetInt("PostGame5x",0);
		featsText.text += "\nMassives (M): " + PlayerPrefs.GetInt("PostGameM",0);
		featsText.text += "\nSupermassives (SM): " + PlayerPrefs.GetInt("PostGameSM",0);
		featsText.text += "\nAll Clears (AC): " + PlayerPrefs.GetInt("PostGameAC",0);

		// The time is capped at two minutes before formatting: 95 s shows "1:35" and 130 s shows
		// "2:00".
		int gameTime = PlayerPrefs.GetInt("PostGameTotalSeconds",0);
		if(gameTime >120)
			gameTime = 120;


		string minsString = (gameTime/60).ToString() + ":";
		string secondsString = (gameTime % 60).ToString("00");
		string timeString = string.Empty + minsString + secondsString;
		statsText.text = string.Empty;
		statsText.text += "Game Time: " + timeString ;
		statsText.text += "\nTotal Blocks: " + PlayerPrefs.GetInt("PostGameTotalBlocks",0);
		statsText.text += "\nPoints Per Block: " + PlayerPrefs.GetFloat("PostGamePointsPerBlock",0).ToString("F0")+"pts";
		statsText.text += "\nTotal Taps: " + PlayerPrefs.GetInt("PostGameTotalTaps",0);
		statsText.text += "\nTaps Per Second: " + PlayerPrefs.GetFloat("PostGameTapsPerSecond",0).ToString("F2");
		statsText.text += "\nTotal Combos: " + PlayerPrefs.GetInt("PostGameTotalCombos",0);
		statsText.text += "\nAvg Combo: " + PlayerPrefs.GetInt("PostGamePointsPerCombo",0)+"pts";
		statsText.text += "\nBest Combo: " + PlayerPrefs.GetInt("PostGameBestCombo",0)+"pts";
		statsText.text += "\n";

		string scoringString = string.Empty;
		// Each row is the per-block points times the count. For example, 12 blocks at 3X gives
		// "3X: 30pts x 12 = 360pts". These totals are worked out from the counts, not from
		// PostGameScore.
		scoringString += "1X: 10pts x "+(PlayerPrefs.GetInt("PostGameBlocksAt1x",0))+" = "+(PlayerPrefs.GetInt("PostGameBlocksAt1x",0)*10)+"pts";
		scoringString += "\n2X: 20pts x "+(PlayerPrefs.GetInt("PostGameBlocksAt2x",0))+" = "+(PlayerPrefs.GetInt("PostGameBlocksAt2x",0)*20)+"pts";
		scoringString += "\n3X: 30pts x "+(PlayerPrefs.GetInt("PostGameBlocksAt3x",0))+" = "+(PlayerPrefs.GetInt("PostGameBlocksAt3x",0)*30)+"pts";
		scoringString += "\n4X: 40pts x "+(PlayerPrefs.GetInt("PostGameBlocksAt4x",0))+" = "+(PlayerPrefs.GetInt("PostGameBlocksAt4x",0)*40)+"pts";
		scoringString += "\n5X: 50pts x "+(PlayerPrefs.GetInt("PostGameBlocksAt5x",0))+" = "+(PlayerPrefs.GetInt("PostGameBlocksAt5x",0)*50)+"pts";
		scoringString += "\nAC: 50pts x "+(PlayerPrefs.GetInt("PostGameAC",0))+" = "+(PlayerPrefs.GetInt("PostGameAC",0)*50)+"pts";
		scoringString += "\nM: 50pts x "+(PlayerPrefs.GetInt("PostGameM",0))+" = "+(PlayerPrefs.GetInt("PostGameM",0)*50)+"pts";
		scoringString += "\nSM: 100pts x "+(PlayerPrefs.GetInt("PostGameSM",0))+" = "+(PlayerPrefs.GetInt("PostGameSM",0)*100)+"pts";


		// scoringText may be left unset, but the other text meshes have no null check.
		if(scoringText != null)
			scoringText.text = scoringString;
	}

	public virtual void Update()
	{
		UpdateAnim();

		if( doingAlerts)
		{
			// Alerts count as done when Start found no AlertManager, or when the one it found has
			// cleared doingAlerts.
			if(!alertManager || alertManager && !alertManager.doingAlerts)
				AlertsFinished();
		}
	}

	public virtual void UpdateAnim()
	{
		// Calls OnStarsFinished once, on the first frame the stars report done.
		if( !starsFinished && stars.animFinished)
		{
			starsFinished = true;
			OnStarsFinished();
		}

		if(featsAnimating)
		{
			UpdateFeatAnim();
		}
		else
		{
			if(!animating)
				return;

			// Counts at 2000 points per second, cut to an int each frame. For example, -1 plus a
			// 0.016 s frame gives 31.
			scoreAnim = (int)(scoreAnim + Time.deltaTime * 2000);

			// An overshoot is set back to the real score. Then the stars start, and the count-up
			// and the skip button stop.
			if(scoreAnim >= score)
			{
				scoreAnim = score;
				scoreText.text = string.Empty+score;
				stars.StartAnim();
				animating = false;
				skipIntroButton.SetActive(false);
			}
			// This also runs on the final frame, so the last text written is the capped score.
			if(scoreText != null)
			{
				scoreText.text = string.Empty+scoreAnim;

				tickSoundTimer += Time.deltaTime;
				if(tickSoundTimer > tickSoundSpacingSeconds)
				{
					new MessagePlaySound("sfx_scoreTick");
					tickSoundTimer = 0;
				}
			}
		}
	}

	public virtual void UpdateFeatAnim()
	{
		Debug.Log("UpdateFeatAnim "+featAnimTimer);
		// holderSM is turned on every frame before the timer check, so the first expiry moves on
		// to holderM.
		holderSM.SetActive(true);
		featAnimTimer -= Time.deltaTime;
		// Each expiry reveals the first inactive holder in the order SM, M, AC, 5X, 4X and
		// restarts the timer. Once all are active, OnFeatsFinished runs. At 0.05 s each, the whole
		// reveal takes about a quarter of a second.
		if(featAnimTimer <= 0)
		{
			if(!holderSM.active)
			{
				holderSM.SetActive(true);
				featAnimTimer = featAnimLength;
			}
			else
			{
				if(!holderM.active)
				{
					holderM.SetActive(true);
					featAnimTimer = featAnimLength;
				}
				else
				{
					if(!holderAC.active)
					{
						holderAC.SetActive(true);
						featAnimTimer = featAnimLength;
					}
					else
					{
						if(!holder5X.active)
						{
							holder5X.SetActive(true);
							featAnimTimer = featAnimLength;
						}
						else
						{
							if(!holder4X.active)
							{
								holder4X.SetActive(true);
								featAnimTimer = featAnimLength;
							}
							else
							{
								featsAnimating = false;
								OnFeatsFinished();
							}
						}

					}

				}

			}

		}
	}




	/// <summary>
	/// Sets the end state of the count-up. The stars then run as usual and lead on to the rest of
	/// the sequence.
	/// </summary>
	public virtual void SkipAnim()
	{
		Debug.Log("SkipAnim");
		skipIntroButton.SetActive(false);
		animating = false;
		scoreAnim = score;
		scoreText.text = string.Empty+score;
		stars.StartAnim();
	}




	public virtual void OnStarsFinished()
	{
		Debug.Log("OnStarsFinished");


		// The feat reveal begins on the next Update.
		featsAnimating = true;

	}


	public virtual void OnFeatsFinished()
	{    AlertManager alertManager = Object.FindObjectOfType(typeof(AlertManager)) as AlertManager;
			if(alertManager)
			{
				alertManager.FireAlerts();
				doingAlerts = true;
			}
			else
				AlertsFinished();


		featCountHolder.SetActive(true);
		buttonsHolder.SetActive(true);
	}


	public virtual void AlertsFinished()
	{
		doingAlerts = false;
		// SendMessage calls ShowRateUsIfTime on the components of this GameObject.
		SendMessage("ShowRateUsIfTime");

	}
}
