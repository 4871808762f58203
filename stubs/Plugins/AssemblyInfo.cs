// The plugin stand-ins' test-only switches (a product marked bought) are seen by the tests alone.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
