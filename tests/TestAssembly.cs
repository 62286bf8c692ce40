using Xunit;

// Tests share the user's registry, the temp "Pdf" folder and store files, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
