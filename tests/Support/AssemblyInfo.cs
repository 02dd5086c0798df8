using Xunit;

// WinForms under Mono has one UI driver: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
