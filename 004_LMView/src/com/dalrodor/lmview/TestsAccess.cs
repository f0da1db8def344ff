using System.Runtime.CompilerServices;

// The tests drive the internal TestRecordADO as the job-card screens do.
[assembly: InternalsVisibleTo("LMView.Tests")]
