/*
 * Applies a colour scheme through the scene's ColorManager, using either a named preset or the
 * seven colours set on the button.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuColorButton : MonoBehaviour
{
	public string colorName = String.Empty;
	public Color color1 = Color.black; 	
	public Color color2 = Color.black; 	
	public Color color3 = Color.black; 	
	public Color color4 = Color.black; 	
	public Color color5 = Color.black; 	
	public Color color6 = Color.black; 	
	public Color colorDead = Color.grey;
	
	public ColorManager colorManager;
	
	public void Start () 
	{
		colorManager = (ColorManager)FindObjectOfType(typeof(ColorManager));
	}
	
	public void Apply()
	{
		// Nothing happens if Start found no ColorManager; a non-empty colorName overrides the
		// explicit colours.
		if( colorManager == null )
			return;
		
		if( colorName != String.Empty )
			colorManager.SetColorsByName(colorName);
		else
			colorManager.SetColors(color1,color2,color3,color4,color5,color6,colorDead);
	}
}
