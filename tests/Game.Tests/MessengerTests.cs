/*
 * Checks that a tapped button logs its sound effect and that a constructed message reaches the
 * handler that logs it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MessengerTests : PlayerTest
{
	[Fact]
	public void AMessageReachesItsHandlerWithTheFieldsItsSubclassSet()
	{
		Launch();
		Scenes.Button("Sound Button", null, 0, 0);
		Wait(0.1f);
		Tap("Sound Button");
		Assert.Contains("[audio] sfx sfx_button", log);

		new MessageBGHypeLevel(4);
		// Constructing the message logs nothing until time runs.
		Assert.DoesNotContain("BGManager: BGHypeLevel 4", log);
		Wait(0.1f);
		Assert.Contains("BGManager: BGHypeLevel 4", log);
		Assert.Empty(Host.errors);
	}
}
