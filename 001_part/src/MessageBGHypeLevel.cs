/*
 * A "backgrounds" message that carries an integer hype level. MenuMainBManager sends level 0.
 */
using System;

[Serializable]
public class MessageBGHypeLevel : Message
{
	public MessageBGHypeLevel(int level) : base("backgrounds") {
		hypeLevel = level;
	}

	public int hypeLevel;

}
