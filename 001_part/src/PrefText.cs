/*
 * On start, fills the text of an exSpriteFont, a TextMesh or both on the same object from player
 * preferences, wrapping the value in prefix and suffix. Each branch whose key is set overwrites
 * the text written by the one before it. Of score ID, string, int and float, the last one that is
 * set wins.
 */
using UnityEngine;

public class PrefText : MonoBehaviour {

	public string prefNameInt=string.Empty;
	public string prefNameFloat=string.Empty;
	public string prefNameString=string.Empty;
	public string prefGameCenterWorldRank=string.Empty;
	public string prefGameCenterFriendRank=string.Empty;
	public string prefGameCenterTodayRank=string.Empty;
	public string prefScoreID=string.Empty;
	public string prefix=string.Empty;
	public string suffix=string.Empty;

	public new void Awake (){
		
	}

	public new void Start (){
		exSpriteFont fontsprite = (exSpriteFont)gameObject.GetComponent(typeof(exSpriteFont));
		TextMesh textmesh=(TextMesh)gameObject.GetComponent(typeof(TextMesh));
		if(!fontsprite && !textmesh) return;

		// The score ID string is shown raw, without prefix or suffix.
		if(prefScoreID!=string.Empty)
		{
			if (fontsprite)
				fontsprite.text=PlayerPrefs.GetString(prefScoreID);
			if (textmesh)
				textmesh.text=PlayerPrefs.GetString(prefScoreID);
		}

		if(prefNameString!=string.Empty)
		{
			if (fontsprite)
				fontsprite.text=prefix+PlayerPrefs.GetString(prefNameString)+suffix;
			if (textmesh)
				textmesh.text=prefix+PlayerPrefs.GetString(prefNameString)+suffix;
		}
		
		// A missing key gives the PlayerPrefs default. For example, prefix "x" and suffix "" with
		// no stored int show "x0".
		if(prefNameInt!=string.Empty)
		{
			if (fontsprite)
				fontsprite.text=prefix+PlayerPrefs.GetInt(prefNameInt)+suffix;
			if (textmesh)
				textmesh.text=prefix+PlayerPrefs.GetInt(prefNameInt)+suffix;
		}
		
		if(prefNameFloat!=string.Empty)
		{
			if (fontsprite)
				fontsprite.text=prefix+PlayerPrefs.GetFloat(prefNameFloat)+suffix;
			if (textmesh)
				textmesh.text=prefix+PlayerPrefs.GetFloat(prefNameFloat)+suffix;
		}
		
	}



	public  new void Main (){}
}
