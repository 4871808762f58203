/*
 * Lays thumb objects out in a row or column, wraps them in one BoxCollider2D, and turns mouse
 * presses on that collider into thumb selections. Awake picks a camera, hides the highlight and
 * calls RepositionElements; LoadThumbs reparents a new thumb array and lays it out again.
 * OnMouseDown uses GetBounds to find the thumb under the pointer and shrinks it, OnMouseDrag
 * cancels that press once the pointer moves 35 units, and OnMouseUp sends the selection message if
 * a thumb is still pressed. downThumb and downThumbOrigScale carry the press state between these
 * three handlers.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ThumbChooser : MonoBehaviour
{
	public LayoutDirectionThumbChooser layoutDirection;

	private BoxCollider2D myCollider;

	public GameObject[] thumbs;

	public SpriteRenderer highlightGraphic;

	public bool autoHighlight;

	/// <summary>
	/// Gap added between consecutive thumbs along the layout axis; positions are truncated to whole
	/// units.
	/// </summary>
	public int thumbSpacing = 10;

	/// <summary>
	/// Padding that enlarges only the first thumb's measured bounds: to the left in a row, above in
	/// a column; postHeaderExtraSpace pads the opposite side.
	/// </summary>
	public int preHeaderExtraSpace;

	public int postHeaderExtraSpace;

	public int trailingExtraSpace;

	public GameObject selectionFunctionTarget;

	/// <summary>
	/// Both this name and selectionFunctionTarget must be set, or a selection sends no message.
	/// </summary>
	public string selectionFunctionName = string.Empty;

	private Camera cameraForCoords;

	private Vector3 mouseDownPoint;

	private GameObject downThumb;

	/// <summary>
	/// Scale the pressed thumb had before shrinking; it is restored on drag-cancel, release, or a
	/// new press.
	/// </summary>
	private Vector3 downThumbOrigScale = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Multiplies the pressed thumb's scale, so a scale of 1 becomes 0.96.
	/// </summary>
	public float thumbPushScaleFactor = 0.96f;

	private GameObject highlightedThumb;

	public virtual void Awake()
	{
		// Falls back from the main camera to the first camera in Camera.allCameras.
		if (cameraForCoords == null)
		{
			cameraForCoords = Camera.main;
		}
		if (cameraForCoords == null)
		{
			cameraForCoords = Camera.allCameras[0];
		}
		if (highlightGraphic != null)
		{
			highlightGraphic.gameObject.SetActive(false);
		}
		// Layout runs here so the collider that receives the mouse events exists before any press.
		this.RepositionElements();
	}

	public virtual void ScrollToHighlighted()
	{
		Scroller scroller = (Scroller)gameObject.GetComponent(typeof(Scroller));
		if (scroller != null && highlightedThumb != null)
		{
			Bounds thumbBounds = GetBounds(highlightedThumb);
			// Scrolls to the thumb's local position, which is relative to this object.
			scroller.ScrollToPoint(highlightedThumb.transform.localPosition);
		}
	}

	public virtual void SetHighlighted(int index)
	{
		Debug.Log("ThumbChooser:SetHighlighted int " + index);
		// An out-of-range index or an empty slot clears the highlight instead of indexing past the
		// array.
		if (index < 0 || index >= Extensions.get_length(thumbs) || (UnityEngine.Object)thumbs[index] == (UnityEngine.Object)null)
		{
			SetHighlighted((GameObject)null);
			Debug.Log("couldn't set highlight");
		}
		else
		{
			SetHighlighted(thumbs[index]);
		}
	}

	public virtual void SetHighlighted(GameObject myThumb)
	{
		Debug.Log("ThumbChooser:SetHighlighted thumb");
		highlightedThumb = myThumb;
		if (myThumb == null)
		{
			Debug.Log("SetHighlighted in ThumbChooser, myThumb is null");
			highlightGraphic.gameObject.SetActive(false);
		}
		else
		{
			highlightGraphic.gameObject.SetActive(true);
			// The highlight is placed at the thumb's world position.
			highlightGraphic.transform.position = myThumb.transform.position;
			Debug.Log("set highlight to active");
		}
	}

	/// <summary>
	/// Returns the first thumb in array order whose bounds contain the point, so with overlapping
	/// thumbs the lower index wins; returns null if none match.
	/// </summary>
	public virtual GameObject GetObjectAtPoint(Vector3 convertedPoint)
	{
		for (int i = 0; i < Extensions.get_length(thumbs); i++)
		{
			GameObject thumb = thumbs[i];
			if (!(thumb == (UnityEngine.Object)null))
			{
				Bounds bounds = GetBounds(thumb);
				// The point takes the bounds' own z so that only x and y decide the hit; a
				// screen-to-world z would otherwise miss flat sprite bounds.
				convertedPoint.z = bounds.center.z;
				if (bounds.Contains(convertedPoint))
				{
					return thumb;
				}
			}
		}
		return null;
	}

	public virtual void OnMouseDrag()
	{
		Vector3 dragPoint = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
		float distance = Vector3.Distance(mouseDownPoint, dragPoint);
		// Restoring the scale and clearing downThumb cancels the press, so the following OnMouseUp
		// sends no selection.
		if (distance >= 35f && downThumb != null)
		{
			downThumb.transform.localScale = downThumbOrigScale;
			downThumb = null;
		}
	}

	public virtual void OnMouseDown()
	{
		Debug.Log("thumb chooser mouse down");
		mouseDownPoint = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
		GameObject objectAtPoint = GetObjectAtPoint(mouseDownPoint);
		if (objectAtPoint != null)
		{
			// An earlier press that was never released is restored first, so no thumb stays
			// shrunk.
			if (downThumb != null)
			{
				downThumb.transform.localScale = downThumbOrigScale;
				downThumb = null;
			}
			downThumb = objectAtPoint;
			// The scale is saved before shrinking so that release can put it back exactly.
			downThumbOrigScale = downThumb.transform.localScale;
			downThumb.transform.localScale = downThumb.transform.localScale * thumbPushScaleFactor;
		}
	}

	/// <summary>
	/// Builds the world-space union of the bounds of active child renderers, then adds all child
	/// BoxCollider2D bounds; if nothing is found it returns default Bounds, which has zero size at
	/// the origin.
	/// </summary>
	private Bounds GetBounds(GameObject myObject)
	{
		Bounds result = default(Bounds);
		bool found = false;
		Component[] renderers = myObject.GetComponentsInChildren(typeof(Renderer), false);
		if (!RuntimeServices.EqualityOperator(renderers, (object)null))
		{
			for (int i = 0; i < Extensions.get_length(renderers); i++)
			{
				Renderer childRenderer = renderers[i] as Renderer;
				if (!childRenderer.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (!found)
				{
					result = childRenderer.bounds;
					found = true;
				}
				else
				{
					// Encapsulating both corners grows the result to cover the whole child bounds.
					result.Encapsulate(childRenderer.bounds.min);
					result.Encapsulate(childRenderer.bounds.max);
				}
			}
		}
		Component[] colliders = myObject.GetComponentsInChildren(typeof(BoxCollider2D), false);
		if (!RuntimeServices.EqualityOperator(colliders, (object)null))
		{
			for (int j = 0; j < Extensions.get_length(colliders); j++)
			{
				BoxCollider2D boxCollider = colliders[j] as BoxCollider2D;
				if (!found)
				{
					result = ((Collider2D)boxCollider).bounds;
					found = true;
				}
				else
				{
					result.Encapsulate(((Collider2D)boxCollider).bounds.min);
					result.Encapsulate(((Collider2D)boxCollider).bounds.max);
				}
			}
		}
		return result;
	}

	public virtual void OnMouseUp()
	{
		Vector3 mouseUpPoint = cameraForCoords.ScreenToWorldPoint(Input.mousePosition);
		float distance = Vector3.Distance(mouseDownPoint, mouseUpPoint);
		if (downThumb != null)
		{
			// The pressed thumb must still be in the array, so a thumb replaced by LoadThumbs
			// mid-press sends nothing.
			for (int i = 0; i < Extensions.get_length(thumbs); i++)
			{
				if (thumbs[i] == (UnityEngine.Object)downThumb)
				{
					if (selectionFunctionTarget != (UnityEngine.Object)null && selectionFunctionName != string.Empty)
					{
						// The selected thumb GameObject is passed as the message argument.
						selectionFunctionTarget.SendMessage(selectionFunctionName, (object)thumbs[i]);
					}
					// This moves the highlight without setting highlightedThumb, so
					// ScrollToHighlighted does not follow auto-highlighted choices.
					if (highlightGraphic != null && autoHighlight)
					{
						highlightGraphic.transform.position = downThumb.transform.position;
						highlightGraphic.gameObject.SetActive(true);
					}
					break;
				}
			}
		}
		// Scale is restored on every release, whether or not a selection was sent.
		if (downThumb != null)
		{
			downThumb.transform.localScale = downThumbOrigScale;
			downThumb = null;
		}
	}

	/// <summary>
	/// Places thumbs in local space from a cursor starting at 0, moving right for a row or down for
	/// a column, then rebuilds the collider around the union of their bounds. Example: a row with
	/// widths 100 and 50 and spacing 10 puts the first center at x 50 and nextX at 110, then the
	/// second center at x 135 and nextX at 170.
	/// </summary>
	public virtual void RepositionElements()
	{
		Bounds totalBounds = default(Bounds);
		bool hasBounds = false;
		int nextX = 0;
		int nextY = 0;
		for (int i = 0; i < Extensions.get_length(thumbs); i++)
		{
			GameObject thumb = thumbs[i];
			if (thumb == (UnityEngine.Object)null)
			{
				continue;
			}
			Bounds thumbBounds = GetBounds(thumb);
			// Header padding applies to index 0 only, so it widens the first thumb's slot and
			// pushes every later thumb along; if that slot is empty, no padding is applied.
			if (i == 0)
			{
				if (layoutDirection == LayoutDirectionThumbChooser.Horizontal)
				{
					if (preHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.min - new Vector3(preHeaderExtraSpace, 0f, 0f));
					}
					if (postHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.max + new Vector3(postHeaderExtraSpace, 0f, 0f));
					}
				}
				else
				{
					if (preHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.max + new Vector3(0f, preHeaderExtraSpace, 0f));
					}
					if (postHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.min - new Vector3(0f, postHeaderExtraSpace, 0f));
					}
				}
			}
			float width = thumbBounds.size.x;
			float halfWidth = width / 2f;
			float height = thumbBounds.size.y;
			float halfHeight = height / 2f;
			if (layoutDirection == LayoutDirectionThumbChooser.Horizontal)
			{
				Vector3 position = thumb.transform.localPosition;
				// Assuming the pivot is at the bounds center, this puts the thumb's left edge at
				// nextX.
				position.x = nextX + halfWidth;
				position.y = nextY;
				thumb.transform.localPosition = position;
			}
			else
			{
				// Offset of the pivot from the visual center, so that the thumb's top edge lands
				// on nextY even when the pivot is off-center.
				float yDiff = thumb.transform.position.y - thumbBounds.center.y;
				Debug.Log("yDiff is " + yDiff);
				Vector3 position = thumb.transform.localPosition;
				position.x = nextX;
				position.y = nextY - halfHeight + yDiff;
				thumb.transform.localPosition = position;
			}
			// Measured again after the move because GetBounds returns world bounds, which the
			// collider union needs; the header padding is then reapplied.
			thumbBounds = GetBounds(thumb);
			if (i == 0)
			{
				if (layoutDirection == LayoutDirectionThumbChooser.Horizontal)
				{
					if (preHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.min - new Vector3(preHeaderExtraSpace, 0f, 0f));
					}
					if (postHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.max + new Vector3(postHeaderExtraSpace, 0f, 0f));
					}
				}
				else
				{
					if (preHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.max + new Vector3(0f, preHeaderExtraSpace, 0f));
					}
					if (postHeaderExtraSpace != 0)
					{
						thumbBounds.Encapsulate(thumbBounds.min - new Vector3(0f, postHeaderExtraSpace, 0f));
					}
				}
			}
			if (!hasBounds)
			{
				totalBounds = thumbBounds;
				hasBounds = true;
			}
			else
			{
				totalBounds.Encapsulate(thumbBounds.min);
				totalBounds.Encapsulate(thumbBounds.max);
			}
			if (layoutDirection == LayoutDirectionThumbChooser.Horizontal)
			{
				// A thumb with zero size does not advance the cursor and adds no spacing.
				if (!(thumbBounds.size.x <= 0f))
				{
					// The sum is truncated: a width of 100.6 with spacing 10 moves nextX from 0 to
					// 110.
					nextX = (int)(nextX + (width + thumbSpacing));
				}
			}
			else if (!(thumbBounds.size.y <= 0f))
			{
				// A column grows downward, so nextY becomes negative.
				nextY = (int)(nextY - (height + thumbSpacing));
			}
		}
		if (myCollider != null)
		{
			// Destroy takes effect later in the frame, so for a moment the old and new colliders
			// both exist.
			UnityEngine.Object.Destroy(myCollider);
			myCollider = null;
		}
		// Trailing space extends only the far end: right for a row, down for a column.
		if (trailingExtraSpace > 0)
		{
			if (layoutDirection == LayoutDirectionThumbChooser.Horizontal)
			{
				totalBounds.Encapsulate(totalBounds.max + new Vector3(trailingExtraSpace, 0f, 0f));
			}
			else
			{
				totalBounds.Encapsulate(totalBounds.min - new Vector3(0f, trailingExtraSpace, 0f));
			}
		}
		myCollider = (BoxCollider2D)gameObject.AddComponent(typeof(BoxCollider2D));
		// Converts the world-space union into an offset from this object's position; with no
		// thumbs this gives a zero-size box.
		myCollider.center = totalBounds.center - gameObject.transform.position;
		myCollider.size = totalBounds.size;
	}

	/// <summary>
	/// Destroys the thumb objects but keeps the array, whose entries then compare equal to null and
	/// are skipped by the null checks elsewhere.
	/// </summary>
	public virtual void DeleteThumbs()
	{
		if (thumbs != null && Extensions.get_length(thumbs) > 0)
		{
			foreach (GameObject thumb in thumbs)
			{
				UnityEngine.Object.Destroy(thumb);
			}
		}
	}

	/// <summary>
	/// Adopts the caller's array, parents each thumb under this object, and lays the thumbs out
	/// relative to it.
	/// </summary>
	public virtual void LoadThumbs(GameObject[] _thumbs)
	{
		thumbs = _thumbs;
		foreach (GameObject thumb in thumbs)
		{
			if (thumb != (UnityEngine.Object)null)
			{
				thumb.transform.parent = gameObject.transform;
			}
		}
		this.RepositionElements();
	}

	public virtual GameObject[] GetThumbs()
	{
		// Returns the field itself, so changes the caller makes to the array show up here.
		return thumbs;
	}

	public virtual void Update()
	{
	}
}
