/*
 * Passes mouse press and release on this object on to its components as OnClickDown and OnClickUp.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class InputCombiner : MonoBehaviour
{		
	public virtual void Update ()
	{
	}
	
	public virtual void OnMouseDown ()
	{
		// Because of DontRequireReceiver, it is fine if no component handles the message.
		gameObject.SendMessage("OnClickDown", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnMouseUp ()
	{
		gameObject.SendMessage("OnClickUp", SendMessageOptions.DontRequireReceiver);
	}
}
