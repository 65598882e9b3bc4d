using Xunit;

// The tests share the stand-in head, its pty links and the settings folder: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
