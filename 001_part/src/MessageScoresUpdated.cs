/*
 * A "scores" message with no payload; it signals that scores were updated.
 */
using System;

[Serializable]
public class MessageScoresUpdated : Message
{
    public MessageScoresUpdated() : base("scores") {
  }
}
