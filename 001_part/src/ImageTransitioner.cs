/*
 * Animates sprite alpha in one of three modes. FadeOscillate pulses the second sprite's alpha.
 * SimpleAnimation splits spriteTime evenly across sprites. ComplexAnimation steps through sprites
 * using the durations in spriteTimeSequence, wrapping round. Start sums those durations and starts
 * the clock at timeOffset.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ImageTransitioner : MonoBehaviour
{
	public ImageTransitionerType animationType = ImageTransitionerType.FadeOscillate;
	public SpriteRenderer[] sprites;
	public float spriteTime = 4;
	public float[] spriteTimeSequence;
	public float fadeOscillateScaler = 1;
	public float timeOffset;
	private float timeTracker;
	private float totalComplexTime;
	
	public virtual void Start ()
	{
		for (int i = 0; i < (spriteTimeSequence).Length; i++){
			totalComplexTime += spriteTimeSequence[i];
		}
		Debug.Log(string.Empty + "total complex time " + totalComplexTime);
		// defaults to 0
		timeTracker = timeOffset;
	}
	
	public virtual void Update ()
	{
		timeTracker += Time.deltaTime;
		
		int i = 0;
		int numSprites = (sprites).Length;
		
		if (animationType == ImageTransitionerType.FadeOscillate){
			while (timeTracker > spriteTime)
				timeTracker -= spriteTime;
			
			// The cosine starts at full alpha. With a scaler of 1, a quarter period gives 0.5. A
			// scaler above 1 overshoots 0 to 1, so the clamp holds the sprite fully opaque or
			// fully clear for part of each cycle.
			float sinus = timeTracker/spriteTime;
			sinus = Mathf.Cos(sinus*Mathf.PI*2);
			sinus *= fadeOscillateScaler;
			sinus *= 0.5f;
			sinus += 0.5f;
			
			sinus = Mathf.Clamp(sinus, 0, 1);
			
			// Only the second sprite changes; the first stays as authored beneath it.
			if ((sprites).Length > 1 && sprites[1] != null){
				sprites[1].material.color = new Color(1, 1, 1, sinus);
			}
		} else if (animationType == ImageTransitionerType.SimpleAnimation){
			
			while (timeTracker > spriteTime)
				timeTracker -= spriteTime;
			
			// With 4 sprites and spriteTime 4, a time of 2.5 selects index (int)(0.625 × 4) = 2.
			int curSprite = (int)((timeTracker/spriteTime)*numSprites);
			if (curSprite >= numSprites)
				curSprite = numSprites - 1;
			for (i = 0; i < numSprites; i++){
				if (i == curSprite){
					sprites[i].material.color = new Color(1, 1, 1, 1);
				} else {
					sprites[i].material.color = new Color(1, 1, 1, 0);
				}
			}
		} else if (animationType == ImageTransitionerType.ComplexAnimation){
			
			if ((spriteTimeSequence).Length > 0){
			
				while (timeTracker > totalComplexTime)
					timeTracker -= totalComplexTime;
				
				int curSprite = 0;
				float timeSum = 0;
				// The sprite index steps once for each duration already passed. For sequence [1,
				// 2] and time 1.5, the first sum of 1 is short, so index 1 is chosen when the sum
				// reaches 3. More durations than sprites wrap back to sprite 0.
				for (i = 0; i < (spriteTimeSequence).Length; i++){
					timeSum += spriteTimeSequence[i];
					if (timeSum >= timeTracker){
						break;
					} else {
						curSprite = (curSprite + 1) % (sprites).Length;
					}
				}
				
				for (i = 0; i < numSprites; i++){
					if (i == curSprite){
						sprites[i].material.color = new Color(1, 1, 1, 1);
					} else {
						sprites[i].material.color = new Color(1, 1, 1, 0);
					}
				}
			}
		}
	}
}
