/*
 * Pulses the alpha of a child sprite or text mesh up and down between minAlpha and maxAlpha once
 * per cycleLength, optionally stopping at minAlpha after maxCycles cycles; the RGB of the starting
 * colour is kept.
 */
using UnityEngine;

[System.Serializable]
public class FadeFlasher : MonoBehaviour{
	public float cycleLength = 1.0f;
	public int maxCycles;
	public float minAlpha;
	public float maxAlpha = 1.0f;
	public float timeOffset;
	private SpriteRenderer spriteRenderer;
	private TextMesh textMesh;
	private float timer;
	private Color myColor = new Color(1.0f,1.0f,1.0f,1.0f);
	private float halfCycleLength;
	private int myCycles;

	public virtual void Start (){
		spriteRenderer = GetComponentInChildren(typeof(SpriteRenderer)) as SpriteRenderer;
		textMesh = GetComponentInChildren(typeof(TextMesh)) as TextMesh;
		halfCycleLength = cycleLength/2.0f;
		myCycles = 0;
		// The sprite's colour wins when both a sprite and a text mesh are present.
		if(spriteRenderer != null) myColor = spriteRenderer.color;
		else if(textMesh != null) myColor = textMesh.color;
		timer = timeOffset;

	}

	public virtual void Update(){
		timer += Time.deltaTime;
		// A wrap is counted when timer passes cycleLength; a frame spanning several cycles still
		// counts only one.
		if(timer > cycleLength) myCycles++;
		timer = Mathf.Repeat(timer , cycleLength);
		float alpha = maxAlpha;
		// The wave is a triangle: with cycleLength 1, the alpha is minAlpha at 0, maxAlpha at 0.5,
		// and halfway between them at both 0.25 and 0.75.
		if(timer <= halfCycleLength){
			alpha = minAlpha + (timer/halfCycleLength)*(maxAlpha-minAlpha);
		}else{
			alpha = minAlpha + ((cycleLength-timer)/halfCycleLength)*(maxAlpha-minAlpha);
		}
		if(maxCycles > 0){
			if(myCycles >= maxCycles)alpha = minAlpha;
		} 
		alpha = Mathf.Clamp(alpha , 0.0f , 1.0f);
		myColor.a = alpha;
		if(spriteRenderer) spriteRenderer.color = myColor;
		if(textMesh) textMesh.color = myColor;
	}
}
