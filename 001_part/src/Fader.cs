/*
 * Fades the alpha of this object's sprite or text mesh linearly from startAlpha to endAlpha over
 * time seconds, after an optional delay. StartFade sets everything up and Update advances the fade
 * each frame until it ends on endAlpha exactly.
 */
using UnityEngine;

[System.Serializable]
public class Fader : MonoBehaviour{
	private float delay;
	private float timer;
	public float time = 1.0f;
	public float startAlpha;
	public float endAlpha = 1.0f;
	public bool startImmediately;
	private bool fading;
	private SpriteRenderer spriteRenderer;
	private TextMesh textMesh;
	
	public virtual void Start () {
		// delay is private and starts at 0, so a fade started here has no delay.
		if(startImmediately) StartFade(time,delay,startAlpha,endAlpha);
	}
	
	public virtual void Update () {
		if(fading){
			if(spriteRenderer != null || textMesh != null){
				if(delay > 0.0f){
					delay -= Time.deltaTime;
				}else{
					timer += Time.deltaTime;
					if(timer >= time){
						fading = false;
						if(spriteRenderer != null) spriteRenderer.color = new Color(1.0f,1.0f,1.0f,endAlpha);
						if(textMesh != null) textMesh.color = new Color(1.0f,1.0f,1.0f,endAlpha);
					}else{
						// With time 1, startAlpha 0 and endAlpha 1, an elapsed time of 0.25 gives
						// alpha 0.25.
						float val = timer/time;
						if(spriteRenderer != null) spriteRenderer.color = new Color(1.0f,1.0f,1.0f,startAlpha + val*(endAlpha-startAlpha));
						if(textMesh != null) textMesh.color = new Color(1.0f,1.0f,1.0f,startAlpha + val*(endAlpha-startAlpha));
					}
				}
			}
		}
	}
	
	public virtual void StartFade(){
		StartFade(time,delay,startAlpha,endAlpha);
	}
	
	/// <summary>
	/// Components are looked up only on this object, not its children, and if there are none the
	/// call does nothing. The arguments overwrite the public fields, so a later StartFade() repeats
	/// the last fade. RGB is always reset to white.
	/// </summary>
	public virtual void StartFade(float _time , float _delay , float _startAlpha , float _endAlpha){
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		textMesh = GetComponent(typeof(TextMesh)) as TextMesh;
		if(spriteRenderer == null && textMesh == null) return;
		delay = _delay;
		time = _time;
		timer = 0;
		startAlpha = _startAlpha;
		endAlpha = _endAlpha;
		if(spriteRenderer != null) spriteRenderer.color = new Color(1.0f,1.0f,1.0f,startAlpha);
		if(textMesh != null) textMesh.color = new Color(1.0f,1.0f,1.0f,startAlpha);
		fading = true;
	}

}
