/*
 * A "sound" message naming the sound to play, such as "sfx_menuAlert".
 */
using System;

[Serializable]
public class MessagePlaySound : Message
{
	public MessagePlaySound(string s) : base("sound") {
		soundName = s;
	}

	public string soundName;

}
