// The relay's connections are watched over time, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
