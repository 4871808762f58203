/*
 * Base message that derives its handler name from its own type and hands itself to the Messenger
 * when constructed.
 */
using System;
using UnityEngine;

[Serializable]
public class Message
{
	public string listenerType;
	
	public string functionName;
	
	public Message(string type)
	{
		listenerType = type;
		// Drops the first seven characters, so MessagePlaySound becomes "_PlaySound".
		functionName = "_" + GetType().ToString().Substring(7);
		Messenger messenger = Messenger.instance;
		if(!!messenger)
		{
			messenger.Send(this);
		}
		else
		{
			Debug.Log("Message: could not find messenger");
		}
	}
}
