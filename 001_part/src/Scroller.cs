	// A component to allow the world to be scrolled when dragged (for example iPhone style "slide through a small view on a bigger window")

using UnityEngine;

[System.Serializable]
public class Scroller : MonoBehaviour {
	
	private Vector3 mousePosition;				// last mouse position
	
	public bool canScrollVert = false;				// can scroll in Y axia (up and down)
	public bool canScrollHoriz = true;				// can scroll in X axia (left and right)
	
	public int minX, maxX, minY, maxY;	// world bounds from inspector

	public Camera cameraForCoords;
	
	private Vector3 momentumXY = new Vector3(0,0,0);
	private Vector3 lastDragXY = new Vector3(0,0,0);
	private UnityScript.Lang.Array lastDragBufferXY = new UnityScript.Lang.Array();
	
	public float scrollMomentumDampen = 0.8f;
		
	public void Awake() { // make sure there is a camera for coordinates, otherwise screen to world won't work, use deafult main camera if necc.
		if(cameraForCoords == null) cameraForCoords = Camera.main;
		if(cameraForCoords == null) cameraForCoords = Camera.allCameras[0]; // emergency, we don't have an assigned camera, and can't find one
	}

	public void Update () { // scroll camera
		// apply momentum
		bool allowScroll = true;	
		if(lastDragXY.x != 0 || lastDragXY.y != 0) {
			// A drag that starts from rest takes the latest delta as momentum; otherwise momentum
			// becomes the average of the up to three buffered deltas.
			if(momentumXY == new Vector3(0,0,0)) momentumXY = lastDragXY;
			else if(lastDragBufferXY.length > 0) {
				momentumXY = (Vector3)lastDragBufferXY[0];
				int i;
				for(i = 1; i < lastDragBufferXY.length; i++) {
					Vector3 setter = (Vector3)lastDragBufferXY[i];
					momentumXY += setter;
				}
				// Dividing the summed deltas by the count gives their mean, e.g. x moves of 3, 6
				// and 9 give momentum 6.
				momentumXY *= (1f / lastDragBufferXY.length);
			}
			// else momentum is preserved
		}
		else if(Input.GetMouseButton(0) == allowScroll) {
			momentumXY = new Vector3(0,0,0);
		}
		
		// Momentum is applied only after release, since while dragging OnMouseDrag moves the
		// object directly.
		if(momentumXY.magnitude > 0 && !Input.GetMouseButton(0)) { // rigidbody momentum on scroller					
			Vector3 tempMomentum = momentumXY;
			transform.Translate(tempMomentum);
			EnsureInBounds();
			
			// Each frame keeps a fraction of the speed, e.g. 10 becomes 8, 6.4, 5.12 at 0.8, and
			// it is zeroed once below 2 so the glide ends.
			momentumXY *= scrollMomentumDampen;
			if(momentumXY.magnitude < 2) momentumXY = new Vector3(0,0,0);
		}
		
		// Drag data is reset each frame, so a nonzero lastDragXY means a drag happened since the
		// last Update.
		lastDragXY = new Vector3(0,0,0);
		lastDragBufferXY.Clear();			
	}
	
	public void OnMouseDown () {
		momentumXY = new Vector3(0,0,0); // clear momentum
		mousePosition = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
	}

	public void OnMouseDrag () { // scroll camera with drag			
		Vector3 newMouse = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
		Vector3 deltaMouse = newMouse - mousePosition;
				
		if(!canScrollHoriz) deltaMouse.x = 0;
		if(!canScrollVert) deltaMouse.y = 0;

		lastDragXY = deltaMouse;
		// Only the last three drag deltas are kept, so momentum reflects the most recent movement.
		lastDragBufferXY.Push(lastDragXY);
		while(lastDragBufferXY.length > 3) lastDragBufferXY.RemoveAt(0);
		
		transform.Translate(deltaMouse);		
		EnsureInBounds();
				
		// The position is resampled after the translate, so the next delta is measured against the
		// moved object's camera frame.
		mousePosition = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
	}
	
	public void ScrollToPoint(Vector3 myPoint) {
		if(canScrollHoriz) {			
			// translate horizontal
			float newXPos = -myPoint.x;
			Vector3 setter = transform.position;
			setter.x = newXPos;
			transform.position = setter;
			
			EnsureInBounds();
		}
	}

	/// <summary>
	/// This clamps the collider so its edges never leave the gap between min and max, and zeroes
	/// momentum on the clamped axis so the glide stops at the edge.
	/// </summary>
	public void EnsureInBounds () { 
		
		BoxCollider2D mysize = GetComponent<BoxCollider2D>();
		
		if(mysize != null && canScrollHoriz) { // ensure in bounds on horizontal
			if(mysize.bounds.extents.x > 0) { // skip while not ready yet
			
				// make sure far right is inside navigation boundary
				float diffMaxX = maxX - mysize.bounds.max.x;			
				// A positive value means the right edge has moved inside maxX, so the content is
				// shifted back right by that gap.
				if(diffMaxX > 0) {
					transform.Translate(new Vector3(diffMaxX, 0, 0));
					momentumXY.x = 0;
				}
				
				// make sure far left is inside navigation boundary 
				float diffMinX = mysize.bounds.min.x - minX;
				// A positive value means the left edge has moved past minX, so the content is
				// shifted back left.
				if(diffMinX > 0) {
					transform.Translate(new Vector3(-diffMinX, 0, 0));
					momentumXY.x = 0;
				}
			}
		}
		if(mysize != null && canScrollVert) { // ensure in bounds on vertical
			if(mysize.bounds.extents.y > 0) { // skip while not ready yet

				// make sure far bottom is inside navigation boundary 
				float diffMinY = mysize.bounds.min.y - minY;
				if(diffMinY > 0) {
					transform.Translate(new Vector3(0, -diffMinY, 0));
					momentumXY.y = 0;
				}
				
				// make sure far top is inside navigation boundary
				float diffMaxY = maxY - mysize.bounds.max.y;			
				if(diffMaxY > 0) {
					transform.Translate(new Vector3(0, diffMaxY, 0));
					momentumXY.y = 0;
				}
			}
		}		
	}
	
	public void OnMouseUp () {
	}
	
		
}
