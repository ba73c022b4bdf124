using Xunit;

// The model keeps one global element index (ElementIndex.Instance): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
