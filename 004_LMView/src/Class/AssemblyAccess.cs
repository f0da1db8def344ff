using System.Runtime.CompilerServices;

// The report tests reach the engine's internal statistics.
[assembly: InternalsVisibleTo("LMView.Tests")]
