// The published fakes are process-wide (FakeHearingSystems), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
