/*
 * Serves a file as the stream of a transport: the file is opened read-only on demand, and the same
 * stream object stands in for both input and output. GetOutputStream opens it when no stream is
 * held, ReleaseConnection closes and forgets it, and keep-alive decides whether
 * ReleaseOutputStream does that too.
 */
using System;
using System.IO;
namespace com.dalrodor.comm
{
    public class FileTransport : ConnectionInfo
    {
        private string strFileName = "";
        bool bConnected = false;
        public FileTransport(enumCommunicationType objEnumCommunicationType, string strFileName, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
            : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive)
        {
            this.strFileName = strFileName;
        }

        #region Implements of ConnectionInfo

        /// <summary>
        /// File.OpenRead opens for reading only and throws if the file is missing or cannot be
        /// opened. The catch just rethrows, so the method either returns true or lets that
        /// exception reach the caller.
        /// </summary>
        public override bool Connect()
        {
            try
            {
                objInputStream = File.OpenRead(strFileName);
                // Input and output are one stream, so closing the output in ReleaseConnection
                // closes the input as well.
                objOutputStream = objInputStream;
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Holds nothing to tear down; ReleaseConnection calls it first and does the closing
        /// itself.
        /// </summary>
        public override void DisConnect()
        {
        }

        /// <summary>
        /// Null until GetOutputStream or Connect has opened the file, and null again after
        /// ReleaseConnection.
        /// </summary>
        public override System.IO.Stream GetInputStream()
        {
            return objInputStream;
        }

        /// <summary>
        /// Opens the file on first use and again after a release.
        /// </summary>
        public override System.IO.Stream GetOutputStream()
        {
            if (this.objOutputStream == null)
            {
                this.bConnected = Connect();
                return this.objOutputStream;
            }
            else
            {
                TraceService("hello outputstream");
                return this.objOutputStream;
            }
        }

        /// <summary>
        /// Only closes when keep-alive is off, and only a stream that is open; the next
        /// GetOutputStream opens the file again.
        /// </summary>
        public override void ReleaseOutputStream()
        {
            if (this.GetKeepAlive() == false)
            {
                com.dalrodor.comm.util.GeneralUtility.TraceService("Aq_Sender.txt", "Relese Output string 2");
                ReleaseConnection();
            }
        }

        /// <summary>
        /// Closes the stream if one is open; the next GetOutputStream opens the file again.
        /// </summary>
        public override void ReleaseConnection()
        {
            DisConnect();
            objOutputStream?.Close();
            objInputStream = objOutputStream = null;
        }
        
        private void TraceService(string content)
        {
            try
            {
                util.GeneralUtility.TraceService("MAINSTCPLOG.txt", content);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Error writing file : " + e.ToString());
            }
        }

        /// <summary>
        /// Set only by GetOutputStream when it opens the file, so it reads true from then on; no
        /// method here sets it back to false.
        /// </summary>
        public override bool GetConnectionStatus()
        {
            return this.bConnected;
        }

        public override uPLibrary.Networking.M2Mqtt.MqttClient GetMqttClient()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
