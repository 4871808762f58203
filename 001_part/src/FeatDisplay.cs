/*
 * Fills the feat panel for the player's current feat level each time the panel is enabled. It sets
 * the level and rank labels and shows one FeatLabel per feat of that level. The FeatManager is
 * found lazily on the first refresh, and without one the display is left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class FeatDisplay : MonoBehaviour{

	public FeatLabel[] featLabels = new FeatLabel[3];
	public FeatManager featManager;
	public exSpriteFont label;
	public exSpriteFont levelLabel;
	public exSpriteFont rankLabel;
	public virtual void Start(){

	}

	public virtual void OnEnable(){
		Debug.Log("featManager ONENABLE");
		UpdateFeatsDisplay();
	}

	public virtual void UpdateFeatsDisplay(){
		Debug.Log("Updating Feats DISPLAY");
		if(featManager == null) featManager = (FeatManager) FindObjectOfType(typeof(FeatManager));
		if(featManager == null) return; 
		
		int currentLevel = featManager.GetCurrentFeatLevel();
		// For level 3 the label reads "3 | " followed by that level's name. Each label is
		// optional, but every featLabels entry must be assigned.
		if(label != null) label.text = "" +currentLevel+ " | "+featManager.NameForFeatLevel(currentLevel);
		if(levelLabel != null) levelLabel.text = "Progress Rank " +currentLevel+ ":";
		if(rankLabel != null) rankLabel.text = featManager.NameForFeatLevel(currentLevel);
		// Slot i shows the feat at index i of the current level; a slot past the level's last
		// feat is hidden.
		for(int i = 0 ; i < featLabels.Length ; i++){
			Feat feat = featManager.GetFeatAtLevel(i , currentLevel);
			featLabels[i].gameObject.SetActive(feat != null);
			if(feat == null) continue;
			string prefName = feat.prefName;
			// The achieved state is only logged here; the label reads its own state from prefName
			// in UpdateFromPref.
			bool featAchieved = feat.IsAchieved();
			Debug.Log("Updating pref " + prefName + " to " + featAchieved);
			featLabels[i].prefName = feat.prefName;
			featLabels[i].UpdateFromPref();

		}
	}
}
