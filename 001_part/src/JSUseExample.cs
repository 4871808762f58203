/*
 * Draws a Connect button that sends ConnectToPlaySertivce to this object's components, and logs
 * the player connect and disconnect events it receives.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class JSUseExample : MonoBehaviour
{
	public JSUseExample()
	{
	}

	public virtual void OnGUI()
	{
		if (
			GUI.Button(new Rect(10f, 70f, 200f, 70f), "Connect"))
		{
			base.gameObject.SendMessage("ConnectToPlaySertivce");
		}
	}

	public virtual void PlayerConnectd()
	{
		Debug.Log("Player Connected Event received");
	}

	public virtual void PlayerDisconected()
	{
		Debug.Log("Player Disconected Event received");
	}
}
