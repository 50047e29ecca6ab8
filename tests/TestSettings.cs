// The parts keep their database path and settings in statics (DBModule.DBPath, GlobalFunction,
// GlobalState), so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
