// Stand-in for the Unity engine: the player program, the plugin stand-ins and the tests drive the
// engine's host side (frames, scenes, input), which the game's own files never see.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
