/*
 * Shows a named colour set on four sprite blocks, with a buy icon and a default marker that are
 * both hidden on Awake. Start paints the blocks from setName, and SetColorSet swaps the name and
 * repaints them the same way.
 */
using UnityEngine;

[System.Serializable]
public class ColorTileDynamic : MonoBehaviour{
	public GameObject buyIcon;
	public string setName;
	public SpriteRenderer block1, block2,block3,block4;
	public GameObject defaultIndicator;

	public virtual void SetBuyIconActive( bool which ) {
		// buyIcon must be assigned, unlike defaultIndicator, which is null-checked below.
		buyIcon.SetActive(which);
	}
	
	public virtual void Awake(){
		SetBuyIconActive(false);
		SetIndicatorActive(false);
	}

	public virtual void Start(){
		// Without a ColorManager in the scene the blocks keep their current colours.
		ColorManager colorManager = FindObjectOfType(typeof(ColorManager)) as ColorManager;
		if(colorManager != null){
			ColorSet s = colorManager.GetColorsByName(setName);
			block1.color = s.c1;
			block2.color = s.c2;
			block3.color = s.c3;
			block4.color = s.c4;
		}
	}

	public virtual void SetColorSet(string newSet){
		setName = newSet;
		ColorManager colorManager = FindObjectOfType(typeof(ColorManager)) as ColorManager;
		if(colorManager != null){
			ColorSet s = colorManager.GetColorsByName(setName);
			block1.color = s.c1;
			block2.color = s.c2;
			block3.color = s.c3;
			block4.color = s.c4;
		}
	}
	
	public virtual void SetIndicatorActive( bool value ){
		if(defaultIndicator) defaultIndicator.SetActive(value);
	}

	public virtual void Update () {

	}
}
