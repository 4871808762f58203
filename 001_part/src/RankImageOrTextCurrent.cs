/*
 * Displays a rank on the same object as a big or small sprite, as upper-cased name text from
 * FeatManager, or both. UpdateIfNeeded shows the current feat level; it polls every frame until it
 * finds a FeatManager, and after that it does nothing more. ForceRank shows a given rank instead.
 * Once the manager is cached, UpdateIfNeeded never overwrites a forced rank.
 */
using UnityEngine;

public class RankImageOrTextCurrent : MonoBehaviour {

	public bool useSmallImages;
	private FeatManager featManager;
	private string[] rankImagesBig ={"RankImages/rank_1_big",
								"RankImages/rank_2_big",
								"RankImages/rank_3_big",
								"RankImages/rank_4_big",
								"RankImages/rank_5_big", 
								"RankImages/rank_6_big",
								"RankImages/rank_7_big",
								"RankImages/rank_8_big",
								"RankImages/rank_9_big",
								"RankImages/rank_10_big",
								"RankImages/rank_11_big",
								"RankImages/rank_12_big",
								"RankImages/rank_13_big",
								"RankImages/rank_14_big",
								"RankImages/rank_15_big",
								"RankImages/rank_16_big"};
	
	private string[] rankImagesSmall ={"RankImages/rank_1_small",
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
	
	/// <summary>
	/// forcedRank must be 1 to 16, the length of both path arrays; rank 1 maps to index 0.
	/// </summary>
	public new void ForceRank (int forcedRank){
		
		// Caching the manager here also stops UpdateIfNeeded from later replacing the forced rank.
		if(featManager==null)
			featManager= (FeatManager)FindObjectOfType(typeof(FeatManager));
		
		if(featManager!=null)
		{
			SpriteRenderer sr=(SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
			
			if(sr!=null)
			{
				if(useSmallImages)
				{
					sr.sprite= (Sprite)Resources.Load(rankImagesSmall[forcedRank-1], typeof(Sprite)) as Sprite;
				}else{
					sr.sprite= (Sprite)Resources.Load(rankImagesBig[forcedRank-1], typeof(Sprite)) as Sprite;
				}
			}
			
			
			TextMesh tm=(TextMesh)gameObject.GetComponent(typeof(TextMesh));
			if(tm!=null)
			{
				string featName=featManager.NameForFeatLevel(forcedRank);
				tm.text=featName.ToUpper();
			}	
		}
		
		
	}
	
	public new void UpdateIfNeeded (){
		
		// The cached manager is the only guard, so the display is set once, on the first frame a
		// FeatManager exists.
		if(featManager==null)
		{
			featManager= (FeatManager)FindObjectOfType(typeof(FeatManager));
			if(featManager!=null)
			{
				int level=featManager.GetCurrentFeatLevel();
					
				SpriteRenderer sr=(SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
				
				if(sr!=null)
				{
					if(useSmallImages)
					{
						// For example, current level 3 loads "RankImages/rank_3_small" here, or
						// the _big path when useSmallImages is false.
						sr.sprite= (Sprite)Resources.Load(rankImagesSmall[level-1], typeof(Sprite)) as Sprite;
					}else{
						sr.sprite= (Sprite)Resources.Load(rankImagesBig[level-1], typeof(Sprite)) as Sprite;
					}
				}
				
				
				TextMesh tm=(TextMesh)gameObject.GetComponent(typeof(TextMesh));
				if(tm!=null)
				{
					string featName=featManager.NameForFeatLevel(level);
					tm.text=featName.ToUpper();
				}
			}
		}
		
	}
	
	public  new void Main (){}
}
