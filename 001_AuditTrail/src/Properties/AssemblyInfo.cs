using System.Runtime.CompilerServices;

// The tests reach the report classes (TableReport, AuditTrailTableModel), which are internal.
[assembly: InternalsVisibleTo("LMView.Tests")]
