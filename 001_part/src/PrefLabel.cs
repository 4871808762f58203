/*
 * Shows one int pref between a prefix and a suffix, read once at Start. A missing key shows 0.
 */
using UnityEngine;

[System.Serializable]
public class PrefLabel : MonoBehaviour
{
	public exSpriteFont spriteText;
	public string prefName;
	public string prefix = string.Empty;
	public string suffix = string.Empty;



	public virtual void Start()
	{
		spriteText.text = prefix+PlayerPrefs.GetInt(prefName)+suffix;
	}


	public virtual void Update()
	{
		
	}
}
