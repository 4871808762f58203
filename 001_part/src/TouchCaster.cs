/*
 * Casts a ray from the main camera through every touch, up to 1000 units into 3D physics, and
 * sends OnClickDown to the hit object when a touch begins and OnClickUp when it ends.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TouchCaster : MonoBehaviour
{
	public virtual void Update()
	{
		UnityEngine.Touch[] touches = Input.touches;
		for (int i = 0; i < Extensions.get_length(touches); i++)
		{
			Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
			RaycastHit hitInfo = default(RaycastHit);
			if (Physics.Raycast(ray, out hitInfo, 1000f))
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					hitInfo.collider.gameObject.SendMessage("OnClickDown");
				}
				if (touches[i].phase == TouchPhase.Ended)
				{
					hitInfo.collider.gameObject.SendMessage("OnClickUp");
				}
			}
		}
	}
}
