using Xunit;

// The engine's state is one per process: the tests that run the game run one at a time.
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }
