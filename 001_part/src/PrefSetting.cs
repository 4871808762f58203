/*
 * Writes an int, a float and a string player preference, each only when its key is set. Then it
 * can send a message to another object so that object can react to the new values.
 */
using UnityEngine;

public class PrefSetting : MonoBehaviour {

	public string prefIntName=string.Empty;
	public int prefInt;
	
	public string prefFloatName=string.Empty;
	public int prefFloat;
	
	public string prefStringName=string.Empty;
	public string prefString;
	
	public GameObject messageTarget;
	public string message;
	
	public new void ApplySetting (){
		if(prefIntName!=string.Empty)
		{
			PlayerPrefs.SetInt (prefIntName, prefInt);
			Debug.Log ("Setting pref int to "+prefInt);

		}
		
		if(prefFloatName!=string.Empty)
		{
			PlayerPrefs.SetFloat (prefFloatName, (float)prefFloat);
		}
		
		
		if(prefStringName!=string.Empty)
		{
			PlayerPrefs.SetString (prefStringName, prefString);
		}
		

		// The message is sent after all the writes, so a receiver that reads the prefs sees the
		// updated values.
		if(message!=string.Empty && messageTarget!=null)
			messageTarget.SendMessage(message);
		
	}
	
	public  new void Main (){}
}
