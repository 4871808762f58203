/*
 * A "scores" message with no payload; it asks for scores to be updated.
 */
using System;

[Serializable]
public class MessageUpdateScores : Message
{

	public MessageUpdateScores() : base("scores") {
	}

}
