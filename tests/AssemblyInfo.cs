using Xunit;

// The device link keeps process-wide state (TeltaRex.Global, the data paths of the stores), so
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
