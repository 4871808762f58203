/*
 * A feat whose unlocked and achieved state lives in PlayerPrefs under prefName plus "Unlocked" or
 * "Achieved"; missing keys read as 0, so a new feat starts locked and not achieved.
 */
using UnityEngine;

[System.Serializable]
public class Feat {
	public string description = string.Empty;
	public string prefName = string.Empty;
	public string type = "Arcade"; //Arcade for Arcade Mode (default)
	public int level;
	public Feat( string p , string d , int l){
		prefName = p;
		description = d;
		level = l;
	}
	public virtual bool IsAchieved(){
		return PlayerPrefs.GetInt(prefName + "Achieved") == 1;
	}
	
	public virtual bool IsUnlocked(){
		return PlayerPrefs.GetInt(prefName + "Unlocked") == 1;
	}
	
	/// <summary>
	/// True only when the feat is unlocked and not yet achieved.
	/// </summary>
	public virtual bool IsAchievable(){
		bool b = IsUnlocked();
		if(b){
			b = !IsAchieved();
		}
		return b;
	}
	
	public virtual void Achieve(){
		Feat current= this;
		current.SetAchieved();
	}
	
	private void SetAchieved(){
		PlayerPrefs.SetInt(prefName + "Achieved" , 1);
	}
	public virtual void SetUnlocked(){
		PlayerPrefs.SetInt(prefName + "Unlocked" , 1);
	}
	public virtual void SetLocked(){
		PlayerPrefs.SetInt(prefName + "Unlocked" , 0);
	}
	public virtual void SetUnAchieved(){
		PlayerPrefs.SetInt(prefName + "Achieved" , 0);
	}
}
