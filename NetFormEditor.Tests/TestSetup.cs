using Xunit;

// The tests create forms and controls on the X display: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
