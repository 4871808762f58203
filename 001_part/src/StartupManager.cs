/*
 * Runs at launch: it keeps a single instance, caps the frame rate and can wipe saved preferences.
 * It then picks the first scene. A first run goes straight into the game; later runs go to the
 * progress menu.
 */
using System;
using UnityEngine;

[Serializable]
public class StartupManager : MonoBehaviour
{
	private string tutPrefName;
	private float resetAllPrefsVersion;

	public StartupManager()
	{
		tutPrefName = "ShowFirstTimeTutTest16";
		resetAllPrefsVersion = (2);
	}

	public virtual void Awake()
	{
		// If another StartupManager already exists, this object is destroyed.
		if (((StartupManager[])(UnityEngine.Object[])UnityEngine.Object.FindObjectsOfType(typeof(StartupManager))).Length > 1) UnityEngine.Object.Destroy(gameObject);

		UnityEngine.Application.targetFrameRate = 60;

		// All preferences are wiped once whenever the stored version differs from
		// resetAllPrefsVersion. Storing the new value stops the wipe from repeating on later
		// launches.
		if (UnityEngine.PlayerPrefs.GetFloat("resetAllPrefsVersion", (0)) != resetAllPrefsVersion)
		{
			UnityEngine.PlayerPrefs.DeleteAll();
			UnityEngine.PlayerPrefs.SetFloat("resetAllPrefsVersion", resetAllPrefsVersion);
		}
	}

	public virtual void Start()
	{
		// A missing key reads as 0, so the first launch takes this branch. It sets the flag so
		// later launches go to the menu.
		if (UnityEngine.PlayerPrefs.GetInt(tutPrefName) == 0)
		{
			UnityEngine.PlayerPrefs.SetInt(tutPrefName, 1);
			UnityEngine.PlayerPrefs.SetFloat("GameNumber", 3);
			UnityEngine.Application.LoadLevel("Game");
		}
		else UnityEngine.Application.LoadLevel("Menu Progress Intro");
	}

	public virtual void Main()
	{
	}
}
