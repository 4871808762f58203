/*
 * Shows an int pref as On or Off through a text label, a pair of graphics or both, and flips the
 * pref when pressed.
 */
using UnityEngine;

[System.Serializable]
public class PrefOnOff : MonoBehaviour
{
	public exSpriteFont label;
	public string prefName;
	public string labelText = "Pref: ";
	public string messageUpdateType = string.Empty;
	public bool switchText = true;
	public bool switchGraphics = false;

	public GameObject onGraphic = null;
	public GameObject offGraphic = null;



	public virtual void Start()
	{
		UpdateFromPref();
	}


	public virtual void UpdateFromPref()
	{
		if(prefName == string.Empty)
			return;

		//on the first time a pref on-off is "updated", we force them to on
		string firstTimePrefName = prefName+"FirstTime";
		// A missing companion flag marks the first update. That update forces the pref to 1 and
		// sets the flag, so this happens once per pref name.
		if(PlayerPrefs.GetInt(firstTimePrefName)==0)
		{
			PlayerPrefs.SetInt(prefName,1);
			PlayerPrefs.SetInt(firstTimePrefName,1);
		}


		// Only 1 reads as On, and OnPressed turns any other value into 1.
		if(PlayerPrefs.GetInt(prefName) == 1)
		{

			if(switchText)
				label.text = labelText +" On";

			if(switchGraphics)
			{
				onGraphic.SetActive(true);
				offGraphic.SetActive(false);
			}
		}
		else
		{
			if(switchText)
				label.text = labelText +" Off";

			if(switchGraphics)
			{
				onGraphic.SetActive(false);
				offGraphic.SetActive(true);
			}
		}
	}

	public virtual void OnPressed()
	{
		if(prefName == string.Empty)
			return;


		if(PlayerPrefs.GetInt(prefName) == 1)
			PlayerPrefs.SetInt(prefName,0);
		else
			PlayerPrefs.SetInt(prefName,1);

		UpdateFromPref();

		// "sound" is the only update type that sends a message.
		if(messageUpdateType == "sound")
		{
			new MessageSoundUpdated();
		}
	}
}
