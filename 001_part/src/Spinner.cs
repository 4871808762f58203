/*
 * Fakes a spin by scaling one axis of the object with a sine of elapsed time, keeping the other
 * axes at the scale captured in Start.
 */
using UnityEngine;

[System.Serializable]
public class Spinner : MonoBehaviour {
	
	public bool horizontal = false;
	public float spinSpeed = 3.5f;
	
	private float timeElapsed;
	
	private float nativeScaleX = 1;
	private float nativeScaleY = 1;
	private float nativeScaleZ = 1;
	
	public void Start () {
		nativeScaleX = gameObject.transform.localScale.x;
		nativeScaleY = gameObject.transform.localScale.y;
		nativeScaleZ = gameObject.transform.localScale.z;
	}
	
	public void Update () {
		timeElapsed += Time.deltaTime;
		// rotMod runs from -1 to 1, so the scaled axis goes negative and mirrors the object; at
		// spinSpeed 3.5 one cycle takes about 1.8 s.
		float rotMod = Mathf.Sin(timeElapsed * spinSpeed);
		if(horizontal) gameObject.transform.localScale = new Vector3(rotMod * nativeScaleX, nativeScaleY,nativeScaleZ);
		else gameObject.transform.localScale = new Vector3(nativeScaleX, rotMod * nativeScaleY,nativeScaleZ);
	}
}
