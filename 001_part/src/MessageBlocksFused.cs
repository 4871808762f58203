/*
 * A "blocks" message that carries the color index of fused blocks.
 */
using System;

[Serializable]
public class MessageBlocksFused : Message
{
	public MessageBlocksFused(int fusedColor) : base("blocks") {
		this.fusedColor = fusedColor;
	}

	public int fusedColor;

}
