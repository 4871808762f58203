/*
 * Each frame, keeps the sprite 10 units left of a TextMesh, following changes in the text's width.
 */
using UnityEngine;

public class PositionImageToText : MonoBehaviour 
{
	public TextMesh relativeToText;
	
	int pixelsToLeft = 10;
	
	SpriteRenderer myImage;
	
	public virtual void Start()
	{
		myImage = (SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
	}
	
	public virtual void Update()
	{
		if (myImage != null)
		{
			float leftPos = relativeToText.renderer.bounds.min.x;
			float rightPos = myImage.renderer.bounds.max.x;
			float renderDiff = leftPos - rightPos;
			
			
			
			//if the text changed
			if (renderDiff != pixelsToLeft)
			{	
				
				// Moves by the gap error; a gap of 14 shifts the image right by 4.
				float px = myImage.transform.position.x + (renderDiff - pixelsToLeft);
				Vector3 p = myImage.transform.position;
				p.x = px;
				myImage.transform.position = p;
			}
			
		}
		 
	}
}
