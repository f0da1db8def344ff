/*
 * Appends text lines to log files in a Log folder under the application base directory, and adds a
 * quick liveness check for sockets.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace com.dalrodor.comm.util
{
    public class GeneralUtility
    {
        /// <summary>
        /// One static lock is shared by every caller and every file, so concurrent appends do not
        /// interleave.
        /// </summary>
        static readonly object locker = new object();
        public static void TraceService(string strFileName, string strContent)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            path = Path.Combine(path, strFileName);
            try
            {
                lock (locker)
                {       
                    FileStream objFileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
                    StreamWriter objStreamWriter = new StreamWriter((System.IO.Stream)objFileStream);
                    // OpenOrCreate keeps the existing content, so seeking to the end makes each
                    // call append instead of overwriting from the start.
                    objStreamWriter.BaseStream.Seek(0, SeekOrigin.End);
                    objStreamWriter.WriteLine(strContent);
                    objStreamWriter.Flush();
                    objStreamWriter.Close();
                }
            }
            catch(Exception e) { }
        }
    }

    public static class ExtensionMethods
    {
        public static bool IsConnected(this System.Net.Sockets.Socket objSocket)
        {
            try
            {
                // Poll reports a socket as readable when data is waiting or the peer has closed.
                // Readable with nothing available therefore means closed, and only that case
                // returns false, along with any exception.
                return !objSocket.Poll(1, SelectMode.SelectRead) || objSocket.Available != 0;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
