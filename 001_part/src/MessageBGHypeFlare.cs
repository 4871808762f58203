/*
 * A message with no payload, whose base takes "backgrounds". MenuCustomizeManager builds it when
 * its flare countdown ends.
 */
using System;

[Serializable]
public class MessageBGHypeFlare : Message
{

	public MessageBGHypeFlare() : base("backgrounds") {
	}

}
