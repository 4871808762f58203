/*
 * Runs a main menu with a speed chooser whose seven speed classes are numbered 0 to 6. Start
 * clears the pending choice to -1 and builds MessageBGHypeLevel(0). Play and Back each run an
 * animator state and then UpdateGraphicsToGameState. That method works out the speed from
 * PlayerPrefs, moves the indicator next to the matching button, saves the speed, writes GameNumber
 * and fills the seven high-score labels. SpeedClassChosen runs the same refresh before it loads
 * the "Game" scene, so GameNumber is stored first.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MenuMainBManager : MonoBehaviour
{

	public MenuMainBManager() {
	}

	public GameObject mainPage;

	public GameObject speedPage;

	public Animator transitionAnimator;

	public GameObject speedIndicator;

	public GameObject speedButtonSlow;

	public GameObject speedButtonNormal;

	public GameObject speedButtonAdept;

	public GameObject speedButtonFury;

	public GameObject speedButtonReflex;

	public GameObject speedButtonMachine;

	public GameObject speedButtonGentleRain;

	public StarScore starsSlow;

	public StarScore starsNormal;

	public StarScore starsAdept;

	public StarScore starsFury;

	public StarScore starsReflex;

	public StarScore starsMachine;

	public StarScore starsGentleRain;

	public TextMesh hiScoreSlow;

	public TextMesh hiScoreNormal;

	public TextMesh hiScoreAdept;

	public TextMesh hiScoreFury;

	public TextMesh hiScoreReflex;

	public TextMesh hiScoreMachine;

	public TextMesh hiScoreGentleRain;
	public virtual void Start()
	{
		// -1 means no pending speed choice. UpdateGraphicsToGameState falls back to LastSpeedUsedB
		// while the value is negative.
		PlayerPrefs.SetFloat("SpeedButtonPressedB", -1f);

		new MessageBGHypeLevel(0);
	}

	public virtual void Update()
	{

	}

	public virtual void MainPlayPressed()
	{
		transitionAnimator.Play("animate_speed_chooser_in");
		UpdateGraphicsToGameState();
	}

	public virtual void BackToMainPressed()
	{
		transitionAnimator.Play("animate_speed_chooser_out");
		UpdateGraphicsToGameState();
	}

	public virtual void UpdateGraphicsToGameState()
	{
		float @float = PlayerPrefs.GetFloat("SpeedButtonPressedB", -1f);
		Debug.Log((RuntimeServices.op_Addition("speedPressed ", @float)));
		// A negative pending value falls back to the last speed used, which defaults to 0.
		if (!(@float >= 0f))
		{
			@float = PlayerPrefs.GetFloat("LastSpeedUsedB", 0f);
			Debug.Log((RuntimeServices.op_Addition("lastSpeedUsedB ", @float)));
		}
		if (!(@float < 0f))
		{
			GameObject gameObject = null;
			// Maps 0 to 6 onto Slow, Normal, Adept, Fury, Reflex, Machine and GentleRain. Any
			// other non-negative value leaves the indicator where it is but is still saved as the
			// last speed.
			if (@float == 0f)
			{
				gameObject = speedButtonSlow;
			}
			if (@float == 1f)
			{
				gameObject = speedButtonNormal;
			}
			if (@float == 2f)
			{
				gameObject = speedButtonAdept;
			}
			if (@float == 3f)
			{
				gameObject = speedButtonFury;
			}
			if (@float == 4f)
			{
				gameObject = speedButtonReflex;
			}
			if (@float == 5f)
			{
				gameObject = speedButtonMachine;
			}
			if (@float == 6f)
			{
				gameObject = speedButtonGentleRain;
			}
			if ((UnityEngine.Object)gameObject != (UnityEngine.Object)null)
			{
				// The indicator is raised 3 units above the button. Its centre is set half its own
				// width left of the button's left edge, so its right edge touches the button.
				// Example: button min.x -2 and indicator extents.x 0.5 give x = -2.5.
				float num = gameObject.gameObject.transform.position.y + 3f;
				Vector3 vector = speedIndicator.gameObject.transform.position;
				vector.y = num;
				speedIndicator.gameObject.transform.position = vector;
				float x = gameObject.gameObject.renderer.bounds.min.x - speedIndicator.gameObject.renderer.bounds.extents.x;
				Vector3 vector2 = speedIndicator.gameObject.transform.position;
				vector2.x = x;
				speedIndicator.gameObject.transform.position = vector2;
			}
			PlayerPrefs.SetFloat("LastSpeedUsedB", @float);
		}
		PlayerPrefs.SetFloat("SpeedButtonPressedB", -1f);
		// Encodes the speed as 1 + (speed + 1) / 10. Speed 2 gives 1.3, and a value still at -1
		// gives 1.0.
		PlayerPrefs.SetFloat("GameNumber", 1f + (@float + 1f) / 10f);
		// Each label reads "HI " followed by the stored best score, or "HI 0" when the key is
		// missing.
		hiScoreSlow.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreSlow", 0)));
		hiScoreNormal.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreNormal", 0)));
		hiScoreAdept.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreAdept", 0)));
		hiScoreFury.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreFury", 0)));
		hiScoreReflex.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreReflex", 0)));
		hiScoreMachine.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreMachine", 0)));
		hiScoreGentleRain.text = (RuntimeServices.op_Addition("HI ", PlayerPrefs.GetInt("BestArcadeScoreGentleRain", 0)));
	}

	public virtual void SpeedClassChosen()
	{
		UpdateGraphicsToGameState();
		Application.LoadLevel("Game");
	}

	public virtual void Main()
	{
	}
}
