using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's message hub. Scripts Listen on a channel; a Message sends itself when constructed,
/// and the Messenger delivers queued messages in its own Update, first in first out, so a message
/// reaches its listeners after the subclass constructor has set its fields. Each live listener on
/// the message's channel gets the method named by message.functionName, with the message.
/// </summary>
[Serializable]
public class Messenger : MonoBehaviour
{
	public static Messenger instance;

	private Dictionary<string, List<MonoBehaviour>> listeners = new Dictionary<string, List<MonoBehaviour>>();
	private Queue<Message> queue = new Queue<Message>();

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void Listen(string channel, MonoBehaviour listener)
	{
		if (!listeners.ContainsKey(channel))
		{
			listeners[channel] = new List<MonoBehaviour>();
		}
		// GameManager runs Start again on a restart, so a listener is only added once.
		if (!listeners[channel].Contains(listener))
		{
			listeners[channel].Add(listener);
		}
	}

	public virtual void Send(Message message)
	{
		queue.Enqueue(message);
	}

	public virtual void Update()
	{
		while (queue.Count > 0)
		{
			Message message = queue.Dequeue();
			if (!listeners.ContainsKey(message.listenerType))
			{
				continue;
			}
			List<MonoBehaviour> channel = listeners[message.listenerType];
			// Listeners destroyed by a scene change are dropped.
			channel.RemoveAll(l => l == null);
			foreach (MonoBehaviour listener in channel.ToArray())
			{
				MethodInfo method = listener.GetType().GetMethod(message.functionName, new Type[] { message.GetType() });
				if (method != null)
				{
					method.Invoke(listener, new object[] { message });
				}
			}
		}
	}
}
