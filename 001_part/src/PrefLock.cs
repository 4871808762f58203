/*
 * Switches two sets of GameObjects by whether an int pref equals 1. Awake seeds the pref so that
 * Start reads a value.
 */
using UnityEngine;

[System.Serializable]
public class PrefLock : MonoBehaviour
{
	public string prefNameBool = string.Empty;
	public GameObject[] lockObjects;
	public GameObject[] unlockObjects;
	public int initUnlockedInt;



	public virtual void Awake()
	{
		// A read of 10, meaning the key is missing or holds 10, is treated as unset and replaced
		// with initUnlockedInt.
		if(prefNameBool != string.Empty && PlayerPrefs.GetInt(prefNameBool,10) == 10)
		{
			Debug.Log("setting pref lock "+prefNameBool+" to "+initUnlockedInt);
			PlayerPrefs.SetInt(prefNameBool,initUnlockedInt);
		}
	}

	public virtual void Start()
	{
		updateFromPref();
	}


	public virtual void updateFromPref()
	{
		// With no pref name, both sets are left as they are.
		if(prefNameBool != string.Empty)
		{
			// Only exactly 1 unlocks. 0, 10 or any other value shows the locked set.
			if(PlayerPrefs.GetInt(prefNameBool) == 1)
				updateToUnlocked();
			else
				updateToLocked();
		}
	}

	public virtual void updateToLocked()
	{
		foreach(GameObject go in lockObjects)
		{
			go.SetActive(true);
		}
		
		foreach(GameObject go in unlockObjects)
		{
			go.SetActive(false);
		}
	}

	public virtual void updateToUnlocked()
	{
		foreach(GameObject go in lockObjects)
		{
			go.SetActive(false);
		}
		
		foreach(GameObject go in unlockObjects)
		{
			go.SetActive(true);
		}
	}

	public virtual bool isUnlocked()
	{
		return prefNameBool != string.Empty && PlayerPrefs.GetInt(prefNameBool) == 1;
	}
}
