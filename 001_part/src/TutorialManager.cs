/*
 * Tracks a position among tutorial sets and their scripts, stored in the PlayerPrefs keys
 * doingTutorial, currentTutorialSet and currentTutorialScript. Awake loads that position only when
 * doingTutorial is 1; otherwise both indexes start at 0.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TutorialManager : MonoBehaviour
{
	public TutorialSet[] sets = new TutorialSet[10];

	private int currentSet;

	private int currentScript;

	public virtual void Awake()
	{
		if (PlayerPrefs.GetInt("doingTutorial") == 1)
		{
			Debug.Log("TutorialManager: doingTutorial is true, initializing");
			InitFromPrefs();
		}
	}

	public virtual void InitFromPrefs()
	{
		currentSet = PlayerPrefs.GetInt("currentTutorialSet");
		currentScript = PlayerPrefs.GetInt("currentTutorialScript");
		Debug.Log("Starting at Set " + currentSet + " and Script " + currentScript);
	}

	public virtual TutorialScript GetCurrentScript()
	{
		// Returns null when the set index or the script index is past the end of its array.
		if (!(currentSet < Extensions.get_length(sets)) || !(currentScript < Extensions.get_length(sets[currentSet].scripts)))
		{
			return null;
		}
		return sets[currentSet].scripts[currentScript];
	}

	public virtual bool HasNextScript()
	{
		// True when the current set has at least one more script after the current one.
		return Extensions.get_length(sets[currentSet].scripts) > currentScript + 1;
	}

	/// <summary>
	/// Writes only the prefs and leaves currentScript unchanged; the step takes effect when
	/// InitFromPrefs next runs, for example in the next Awake.
	/// </summary>
	public virtual void NextScript()
	{
		PlayerPrefs.SetInt("currentTutorialScript", currentScript + 1);
		PlayerPrefs.SetInt("currentTutorialSet", currentSet);
		PlayerPrefs.SetInt("doingTutorial", 1);
	}

	/// <summary>
	/// Changes the in-memory position only and saves nothing to the prefs.
	/// </summary>
	public virtual void GoToSet(int n)
	{
		currentSet = n;
		currentScript = 0;
	}

	public virtual void ResetScript()
	{
		PlayerPrefs.SetInt("currentTutorialScript", 0);
	}

	public virtual void EndSet()
	{
		PlayerPrefs.SetInt("doingTutorial", 0);
		PlayerPrefs.SetInt("currentTutorialSet", 0);
		PlayerPrefs.SetInt("currentTutorialScript", 0);
	}

	public virtual int GetSetNum()
	{
		return currentSet;
	}

	public virtual int GetScriptNum()
	{
		return currentScript;
	}
}
