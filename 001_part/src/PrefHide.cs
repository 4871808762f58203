/*
 * Shows its GameObject only when at least one listed int pref is nonzero. A lone pref is first
 * seeded with initVal.
 */
using UnityEngine;

[System.Serializable]
public class PrefHide : MonoBehaviour
{
	public string[] prefNames;
	public int initVal;



	public virtual void Awake()
	{
		// A read of 10 is treated as unset.
		if(prefNames.Length == 1 && PlayerPrefs.GetInt(prefNames[0],10)  == 10)
		{
			PlayerPrefs.SetInt(prefNames[0],initVal);
		}
	}


	public virtual void Start()
	{
		gameObject.SetActive(false);
		foreach(string name in prefNames)
		{
			if(PlayerPrefs.GetInt(name) != 0)
				gameObject.SetActive(true);
		}
	}
}
