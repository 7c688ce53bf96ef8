// The game and the engine stand-in keep their state in statics: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
