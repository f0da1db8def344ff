using com.dalrodor.util;

namespace LMView
{
    /// <summary>
    /// Program log: each line goes, time-stamped, to Log/LMView.log beside the program.
    /// </summary>
    public static class Logger
    {
        public static void Log(string message)
        {
            GeneralUtility.TraceService("LMView.log", message);
        }
    }
}
