/*
 * A "blocks" message that carries the color index that was popped.
 */
using System;

[Serializable]
public class MessageBlocksNewColor : Message
{
	public MessageBlocksNewColor(int poppedColor) : base("blocks") {
		this.poppedColor = poppedColor;
	}

	public int poppedColor;

}
