namespace AuditTrail
{
    /// <summary>
    /// Appends time-stamped lines to Log/fileName beside the program.
    /// </summary>
    public static class IxveLixLog
    {
        public static void WriteMsg(string fileName, string msg)
        {
            com.dalrodor.util.GeneralUtility.TraceService(fileName, msg);
        }
    }
}
