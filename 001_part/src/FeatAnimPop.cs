/*
 * Grows a sprite from scale 1 to 1.3 while fading it over 0.25 s, then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class FeatAnimPop : MonoBehaviour{
	private float timer;
	
	private float duration = 0.25f;
	[System.NonSerialized]
	public static float featAnimLength = 0.08f;
	private float startScale = 1.0f;
	private float endScale = 1.3f;
	private float scale = 1.0f;
	private bool animating;
	
	
	
	public virtual void Start () {
		StartAnim();
	}
	
	public virtual void StartAnim () {
		animating = true;
	}
	
	public virtual void Update () {
		if(animating){
			timer += Time.deltaTime;
			if(timer >= duration){
				animating = false;
				Destroy(gameObject,0.005f);
			}else{
				// At the midpoint val is 0.5, the scale is 1.15 and the alpha is 0.8. The alpha
				// starts at 1.3, so the sprite fades only in the later part. A SpriteRenderer must
				// be on this object; it is looked up every frame.
				float val = timer/duration;
				scale = startScale + val*(endScale-startScale);
				Vector3 newScale = transform.localScale;
				newScale.x = newScale.y = scale;
				transform.localScale = newScale;
				SpriteRenderer spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
				spriteRenderer.color = new Color(1.0f,1.0f,1.0f,1.3f-val);
			}
		}
	}
}
