using Xunit;

// The stand-in keeps one process-wide table of type ids and runtime classes; the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
