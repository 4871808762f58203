/*
 * A "blocks" message that describes a group of exploded blocks: their count, their color, whether
 * they were at ground level, and their vertical span.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageBlocksExploded : Message
{
	public MessageBlocksExploded(int groupCount, int groupColor, bool groundLevel, float minY, float maxY) : base("blocks") {
		this.groupCount = groupCount;
		this.groupColor = groupColor;
		this.groundLevel = groundLevel;
		this.minY = minY;
		this.maxY = maxY;
		// centerY is the midpoint of the span. With minY 2 and maxY 6 it is 2 + 4 / 2 = 4. If minY
		// is larger than maxY, the result is still their midpoint.
		centerY = minY + (maxY - minY) / 2f;
	}

	public int groupCount;

	public int groupColor;

	public bool groundLevel;

	public float minY;

	public float maxY;

	public float centerY;

}
