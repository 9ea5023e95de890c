using Xunit;

// The programs' static state (licence state, current folder) is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
