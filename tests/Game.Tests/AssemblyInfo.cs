using Xunit;

// The engine stand-in, the packs, Lua and the game's managers are process-wide: no two test classes run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
