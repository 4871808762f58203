/*
 * Deactivates its object once a FeatManager is found whose current level is below myFeatLevel. It
 * polls every frame until that manager appears, then checks only once.
 */
using UnityEngine;

public class RankImageOnOff : MonoBehaviour {

	public int myFeatLevel=1;
	private FeatManager featManager;
	public new void Start (){
		UpdateIfNeeded();
	}
	
	public new void Update (){
		UpdateIfNeeded();
	}
	
	public new void UpdateIfNeeded (){
		
		if(featManager==null)
		{
			featManager= (FeatManager)FindObjectOfType(typeof(FeatManager));
			if(featManager!=null)
			{
				int level=featManager.GetCurrentFeatLevel();
				if(level < myFeatLevel)
					gameObject.SetActive(false);
			}
		}
		
	}
	
	public  new void Main (){}
}
