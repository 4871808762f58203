/*
 * Builds the colour-set picker. It reads ownership flags from PlayerPrefs, collects the default
 * sets plus any owned extra sets into setList, spawns one ColorSetButton per set, then lays the
 * buttons out in two-row columns and sets the swipe limits on swipeTile. Start runs these four
 * steps in that order, and each step reads what the previous one filled.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ColorSetChooser : MonoBehaviour{
	public GameObject swipeNote;
	public	ColorSetButton colorButtonPrefab;
	public MenuButton storeButton;
	public Transform buttonHolder;
	public SwipeTiles swipeTile;
	private ColorManager colorManager;
	public Array setList = new Array();
	public Array buttonList = new Array();
	public ColorSet[] cSetDefault = new ColorSet[2];
	public ColorSet[] cSet1 = new ColorSet[3];
	public ColorSet[] cSet2 = new ColorSet[3];
	public string cSet1Pref;
	public string cSet2Pref;
	public string everythingPref;
	private bool cSet1Bool;
	private bool cSet2Bool;
	private bool everythingBool;
	public virtual void Start(){
		UpdateFromPrefs();
		UpdateSetList();
		UpdateButtonList();
		ArrangeButtons();
	}

	/// <summary>
	/// A flag is true only when its stored int is exactly 1, and a missing key reads as 0, so no
	/// extra set counts as owned by default.
	/// </summary>
	public virtual void UpdateFromPrefs(){
		cSet1Bool = PlayerPrefs.GetInt(cSet1Pref , 0) == 1;
		cSet2Bool = PlayerPrefs.GetInt(cSet2Pref , 0) == 1;
		everythingBool = PlayerPrefs.GetInt(everythingPref , 0) == 1;
	}
	/// <summary>
	/// Each call appends to setList without clearing it. The everything flag unlocks both extra
	/// groups on its own.
	/// </summary>
	public virtual void UpdateSetList(){
		foreach(ColorSet w in cSetDefault){
			setList.Add(w);
		}

		if(cSet1Bool || everythingBool){
			foreach(ColorSet w in cSet1){
				setList.Add(w);
			}
		}
		
		if(cSet2Bool || everythingBool){
			foreach(ColorSet w in cSet2){
				setList.Add(w);
			}
		}
		if(storeButton != null){
			// The store button is hidden only when both extra groups, or everything, are owned.
			if((cSet1Bool && cSet2Bool) || everythingBool) storeButton.gameObject.SetActive(false);
			else storeButton.gameObject.SetActive(true);		
		}
		
		if(cSet1Bool || cSet2Bool || everythingBool) swipeNote.SetActive(true);
		else swipeNote.SetActive(false);
		
	}
	
	public virtual void UpdateButtonList(){
		for(int i = 0 ; i < setList.length ; i++){
			ColorSet thisSet = setList[i] as ColorSet;
			// Buttons spawn at the chooser's position; their place inside buttonHolder is set
			// later by ArrangeButtons.
			ColorSetButton thisButton = (ColorSetButton) Instantiate(colorButtonPrefab , transform.position , transform.rotation);
			thisButton.cSet = thisSet;
			thisButton.UpdateFromSet();
			thisButton.transform.parent = buttonHolder;
			buttonList.Add(thisButton);
		Debug.Log("added button");
		}
	}
	
	/// <summary>
	/// Even indexes fill the top row and odd indexes the row 160 below, then x steps 140 right, so
	/// numColumns ends as the last column's index. With 5 buttons the columns sit at x 0, 140 and
	/// 280, numColumns is 2, minimumX is -320, and offset is -160+30 = -130, which equals the clamp
	/// limit.
	/// </summary>
	public virtual void ArrangeButtons(){
		float xOffset = 140;
		float yOffset = -160;
		int numColumns = - 1;
		float xVal = 0;
		float yVal = 0;
		for(int i = 0 ; i < buttonList.length ; i++){
			if(yVal==0){
				numColumns++;
			}
			ColorSetButton thisButton = buttonList[i] as ColorSetButton;
			thisButton.transform.localPosition = new Vector3(xVal , yVal , thisButton.transform.localPosition.z);
			if(i % 2 == 0) yVal += yOffset;
			else{
				yVal = 0;
				xVal += xOffset;
			}
		}
		swipeTile.minimumX = 0;
		swipeTile.maximumX = 0;
		if(numColumns >1) swipeTile.minimumX = -160*numColumns;
		float offset = swipeTile.minimumX/2 + 30;
		float absoluteXOffsetMax = -130;
		if(offset< absoluteXOffsetMax) offset = absoluteXOffsetMax;
		// With two or fewer buttons the tile is not moved and maximumX stays 0. With 3 or 4
		// buttons minimumX stays 0 and offset becomes 30.
		if(!(buttonList.length <=2)){
			swipeTile.SetAtX(offset);
			swipeTile.maximumX = (int)offset;
		}
	}
}
