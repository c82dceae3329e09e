using Xunit;

// The engine stand-in is one static world (scene, events, tweens), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
