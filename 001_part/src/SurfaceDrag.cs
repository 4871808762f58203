using UnityEngine;
using System; 

[Serializable]
public class SurfaceDrag : MonoBehaviour {

	public GameManager manager; 

	bool grabbed ;
	public Vector2 tPos;
	public Vector2 lastPos;
	public Vector2 momentum;

	public Vector2 origin;
	public Vector2 touchOrigin;

	public Touch activeTouch;
	bool touchIsActive;
	bool originInit = false;

	Vector3 touchOffset;
	Vector3 homePosition;

	float maxY = 400.0f;
	float minY = -200.0f;
	float maxX = 10.0f;
	float minX = -10.0f;

 	public virtual void Start () {
 		
	}
	
	public virtual void Update () {

		// On the first Update the current local position becomes both the drag origin and the home
		// point that keepInBounds measures limits from.
		if (!originInit)
			{
				setOrigin(transform.localPosition);
				homePosition = transform.localPosition;
				originInit = true;
			}

		if (Input.touches.Length == 0)
				touchIsActive = false;

		if (!grabbed)
			doMomentum();
	}

	//--------------------------// editor input


	public virtual void OnMouseDown() {
		Debug.Log("MOUSE DOWN");
		grabAt(Input.mousePosition);
	}

	public virtual void OnMouseDrag() {
		Debug.Log("MOUSE DRAG");
		dragTo(Input.mousePosition);
	}

	public virtual void OnMouseUp() {
		Debug.Log("MOUSE UP");
		unGrab();
	}

	public virtual void grabAt ( Vector2 v) {
		Debug.Log("GRABBED SURFACE");
		grabbed = true;
		tPos = v;
		lastPos = tPos;
		touchOrigin = v;
		// lastPos equals v here, so this zeroes momentum and a new grab stops any coasting.
		momentum = lastPos - v;
		setOrigin(transform.localPosition);
	}

	public virtual void doMomentum () {
		// Momentum shrinks 10% per frame, so a 10-unit y step coasts about 22 frames before
		// falling to 1 or below and stopping.
		momentum *= 0.9f;
		if (Mathf.Abs(momentum.y) > 1)
			dragTo(lastPos + momentum);
	}

	public virtual void dragTo (Vector2 v) {

		float yDiff = v.y - touchOrigin.y;
		Debug.Log("yDiff "+yDiff);

		// Only y moves: pointer at y 150 grabbed at 100 with origin.y 0 gives y 50.
		var newYPos  = origin.y + yDiff;

		Vector3 pos = transform.localPosition;
		pos.y = newYPos;
		transform.localPosition = pos;
	
		// The last drag step is kept as momentum, which Update replays once unGrab clears grabbed.
		momentum = v - lastPos;
		lastPos = v;

		keepInBounds();
	}

	public virtual void unGrab () {
		// Momentum is left as is, so the surface keeps coasting after release.
		grabbed = false;
	}

	public virtual void setOrigin (Vector3 v) {
		origin.x = v.x;
		origin.y = v.y;
	}

	public virtual void keepInBounds () {
		// Limits are home minus 200 to home plus 400 in y, and hitting either one zeroes momentum.
		if (transform.localPosition.y - homePosition.y > maxY) {
			Vector3 pos = transform.localPosition;
			pos.y = homePosition.y + maxY;
			transform.localPosition = pos;
			momentum *= 0;
		}
		if (transform.localPosition.y - homePosition.y < minY) {
			Vector3 pos = transform.localPosition;
			pos.y = homePosition.y + minY;
			transform.localPosition = pos;
			momentum *= 0;
		}
	}
}
