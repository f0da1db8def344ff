using Xunit;

// WinForms under Mono (libgdiplus, cairo) is not safe to drive from several threads at once, and
// many tests share the one MariaDB: the collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
