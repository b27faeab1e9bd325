using Xunit;

// The phone, the gallery and the databases are process-wide: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
