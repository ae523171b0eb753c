using Xunit;

// The stand-in engine keeps static state (the scene, time, input), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
