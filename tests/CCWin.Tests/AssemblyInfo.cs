using Xunit;

// Windows share one X display and the clipboard, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
