/*
 * Cycles through images, showing one at a time for timePerImage seconds. Each image fades in while
 * moving down into place, slides down steadily by travelDistanceDisplayed, then fades out while
 * moving further down. Start must record the initial positions before UpdatePosition offsets from
 * them. Update advances the index and refreshes which object is active.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ImageAlternator : MonoBehaviour
{
	public SpriteRenderer[] images;
	public float timePerImage = 6;
	public float travelDistanceDisplayed = 80;
	public float travelDistanceFading = 40;
	public float fadingTime = 0.5f;
	private float timeElapsed;
	private int currentImageIndex;
	private Vector3[] imagesInitialPositions;
	
	public virtual void Start ()
	{
		currentImageIndex = 0;
		// Every offset is measured from these saved positions, so images never drift over repeated
		// cycles.
		System.Array.Resize<Vector3>(ref imagesInitialPositions, (images).Length);
		for (int i = 0; i < (images).Length; i++){
			imagesInitialPositions[i] = images[i].transform.localPosition;
		}
		UpdateVisibility();
	}
	
	public virtual void Update ()
	{
		timeElapsed += Time.deltaTime;
		
		if (timeElapsed > timePerImage){
			// The leftover time carries into the next image, but however long the frame was, the
			// index advances by only one.
			while(timeElapsed > timePerImage){
				timeElapsed -= timePerImage;
			}
			currentImageIndex = (currentImageIndex + 1) % (images).Length;
			UpdateVisibility();
		}
		
		UpdatePosition();
	}
	
	public virtual void UpdatePosition ()
	{
		// Display time excludes both fades. With the defaults, 80/(6 - 1) = 16 units per second.
		float travelSpeed = travelDistanceDisplayed/(this.timePerImage - 2*fadingTime);
		
		if (timeElapsed < fadingTime){ 
			// fading in
			float colorAlpha = timeElapsed/fadingTime;
			Color tempColor = images[currentImageIndex].color;
			tempColor.a = colorAlpha;
			images[currentImageIndex].color = tempColor;
			// With the defaults, the image starts 40 + 40 = 80 above its base and reaches 40 above
			// when fully opaque.
			images[currentImageIndex].transform.localPosition = imagesInitialPositions[currentImageIndex] + new Vector3(0, travelDistanceDisplayed/2 + (1 - colorAlpha)*travelDistanceFading, 0);
		} else if (timeElapsed > timePerImage - fadingTime){
			// fading out
			float colorAlpha = (timePerImage - timeElapsed)/fadingTime;
			Color tempColor = images[currentImageIndex].color;
			tempColor.a = colorAlpha;
			images[currentImageIndex].color = tempColor;
			// This mirrors the fade-in: the image goes from 40 below its base to 80 below as alpha
			// falls to 0.
			images[currentImageIndex].transform.localPosition = imagesInitialPositions[currentImageIndex] + new Vector3(0, -travelDistanceDisplayed/2 - (1 - colorAlpha)*travelDistanceFading, 0);
		} else {
			// main display
			Color tempColor = images[currentImageIndex].color;
			tempColor.a = 1;
			images[currentImageIndex].color = tempColor;
			float displayElapsedTime = timeElapsed - fadingTime;
			// Runs from +40 at the end of the fade-in to -40 at the start of the fade-out, so the
			// motion has no jumps.
			images[currentImageIndex].transform.localPosition = imagesInitialPositions[currentImageIndex] + new Vector3(0, travelDistanceDisplayed/2 - displayElapsedTime*travelSpeed, 0);
		}
	}
	
	public virtual void UpdateVisibility ()
	{
		for (int i = 0; i < (images).Length; i++){
			SpriteRenderer curImage = images[i];
			// Null entries are skipped, so an empty slot in the array does not stop the others
			// from being toggled.
			if (curImage == null)
				continue;
			if (i == currentImageIndex){
				curImage.gameObject.SetActive(true);
			} else {
				curImage.gameObject.SetActive(false);
			}
		}
	}
}
