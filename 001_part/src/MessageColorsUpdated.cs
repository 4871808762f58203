/*
 * A "colors" message with no payload; it only signals that colors changed.
 */
using System;

[Serializable]
public class MessageColorsUpdated : Message
{

	public MessageColorsUpdated() : base("colors") {
	}

}
