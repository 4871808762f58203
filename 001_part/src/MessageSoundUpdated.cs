/*
 * A "sound" message with no payload; it signals that sound settings changed.
 */
using System;

[Serializable]
public class MessageSoundUpdated : Message
{

	public MessageSoundUpdated() : base("sound") {
	}

}
