/*
 * Converts touches and mouse presses on this object's own collider into world-space y values for
 * the GameManager. Update raycasts each beginning or ending touch against this collider only and
 * calls ClickDownAtY or ClickUpAtY; OnMouseDown reports a mouse press the same way.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TouchSurface : MonoBehaviour
{
	public GameManager manager;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		UnityEngine.Touch[] touches = Input.touches;
		for (int i = 0; i < Extensions.get_length(touches); i++)
		{
			if (touches[i].phase == TouchPhase.Began || touches[i].phase == TouchPhase.Ended)
			{
				Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
				RaycastHit hitInfo = default(RaycastHit);
				if (collider.Raycast(ray, out hitInfo, 1000f))
				{
					if (touches[i].phase == TouchPhase.Began)
					{
						manager.ClickDownAtY(hitInfo.point.y);
					}
					if (touches[i].phase == TouchPhase.Ended)
					{
						manager.ClickUpAtY(hitInfo.point.y);
					}
				}
			}
		}
	}

	public virtual void OnMouseDown()
	{
		// Skipped while touches are present, so a touch is not reported a second time through
		// Unity's touch-to-mouse emulation.
		if (Input.touches.Length > 0)
		{
			return;
		}
		print("touch surface mouse down");
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo = default(RaycastHit);
		if (collider.Raycast(ray, out hitInfo, 1000f))
		{
			manager.ClickDownAtY(hitInfo.point.y);
		}
	}
}
