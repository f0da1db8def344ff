namespace LMView.Class
{
    /// <summary>
    /// Log of the report engine; writes to the LMView log.
    /// </summary>
    internal static class ReportLogger
    {
        internal static void Write(string sMessage)
        {
            Logger.Log(sMessage);
        }
    }
}
