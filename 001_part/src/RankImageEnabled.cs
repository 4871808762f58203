/*
 * Shows a small rank image for myFeatLevel, then swaps in the hidden image if FeatManager reports
 * a lower current level. Each step is retried every frame until it succeeds. The image waits for a
 * SpriteRenderer, and the level check waits for a FeatManager, which it then checks only once.
 */
using UnityEngine;

public class RankImageEnabled : MonoBehaviour {

	public int myFeatLevel=1;
	private FeatManager featManager;
	private bool didAssignImage=false;
	
	private string rankImageHidden="RankImages/hidden_rank_small";
	private string[] rankImages ={"RankImages/rank_1_small",
							"RankImages/rank_2_small",
							"RankImages/rank_3_small",
							"RankImages/rank_4_small",
							"RankImages/rank_5_small", 
							"RankImages/rank_6_small",
							"RankImages/rank_7_small",
							"RankImages/rank_8_small",
							"RankImages/rank_9_small",
							"RankImages/rank_10_small",
							"RankImages/rank_11_small",
							"RankImages/rank_12_small",
							"RankImages/rank_13_small",
							"RankImages/rank_14_small",
							"RankImages/rank_15_small",
							"RankImages/rank_16_small"};
	
	public new void Start (){
		UpdateIfNeeded();
	}
	
	public new void Update (){
		UpdateIfNeeded();
	}
	
	public new void UpdateIfNeeded (){
		
		if(!didAssignImage)
		{
			SpriteRenderer sr=(SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
			if(sr!=null)
			{
				// myFeatLevel must be 1 to 16, because level 1 maps to index 0 of the 16 paths.
				sr.sprite= (Sprite)Resources.Load(rankImages[myFeatLevel-1], typeof(Sprite)) as Sprite;
				didAssignImage=true;
			}
		}
		
		// This runs after the image assignment in the same call, so the hidden image overrides the
		// rank image.
		if(featManager==null)
		{
			featManager= (FeatManager)FindObjectOfType(typeof(FeatManager));
			if(featManager!=null)
			{
				int level=featManager.GetCurrentFeatLevel();
				SpriteRenderer sr=(SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
				// For example, myFeatLevel 5 with current level 3 shows the hidden image; at level
				// 5 or higher the rank image stays.
				if(sr!=null && myFeatLevel > level)
					{
						sr.sprite= (Sprite)Resources.Load(rankImageHidden, typeof(Sprite)) as Sprite;
						didAssignImage=true;
					}
			}
		}
		
	}
	
	public  new void Main (){}
}
