using Xunit;

// The engine stand-in's player loop and the game's singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty engine and leaves one (TestGame.cs).
[assembly: Game.Tests.EmptyEngine]
