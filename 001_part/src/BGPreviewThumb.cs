/*
 * Shows a quarter-scale copy of BGManager's current background under this object, rebuilt on Start
 * and every time the object is enabled. UpdateBG destroys the previous thumbnailSprite and clones
 * bgManager.bgSprite. It scales the clone to 0.25 in x and y, lowers it 40 units, and keeps it as
 * thumbnailSprite so the next refresh replaces it. Without a BGManager nothing changes.
 */
using System;
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class BGPreviewThumb : MonoBehaviour
{

	public GameObject thumbnailSprite;
	
	private BGManager bgManager;
	
	public virtual void Start()
	{
		UpdateBG();
	}
	
	public virtual void OnEnable()
	{
		UpdateBG();
	}
	
	
	public virtual void CreateThumbnail()
	{
	
	}



	public virtual void UpdateBG()
	{
		Debug.Log("BGChooserButton ApplyBG");
		bgManager = (BGManager)FindObjectOfType(typeof(BGManager));
		if (bgManager == null) {
			Debug.Log("Could not find background manager");
			return;
		}
		
		Destroy (thumbnailSprite.gameObject);
		
		GameObject thumbSprite = Instantiate(bgManager.bgSprite) as GameObject;
		thumbSprite.transform.parent = transform;
		Vector3 ts = thumbSprite.transform.localScale;
		ts.x = 0.25f;  //dirty way to "Refresh"
		thumbSprite.transform.localScale = ts;
		ts.y = 0.25f;
		thumbSprite.transform.localScale = ts;
		
		Vector3 tp = thumbSprite.transform.localPosition;
		tp.y = -40;
		thumbSprite.transform.localPosition = tp;
		
		thumbnailSprite = thumbSprite;

	}
	
}//class
