/*
 * Connects to a TCP endpoint with the socket's callback-based API and exchanges one request and
 * reply at a time. Connect only starts the connection; OnConnectCompleted later runs on another
 * thread, sets bConnected and creates the streams, which is why GetOutputStream sleeps three
 * seconds after calling it. WriteData starts a send and a receive, then polls a volatile flag that
 * OnDataReceive sets, with the reply handed over through a shared field. The buffers and the flag
 * are per instance, so overlapping WriteData calls on one transport share them.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace com.dalrodor.comm
{
    public class TcpIpTransportAsync : ConnectionInfo
    {
        private string strIpAddress;
        private int iPortNumber;
        private Socket objSocketAsyn = null;
        /// <summary>
        /// A single receive fills at most these 2048 bytes, so a longer reply comes back only in
        /// part.
        /// </summary>
        private byte[] byteArrSocketAsyn = new byte[2048];
        private byte[] byteArrSocketAsynReceived = null;

        /// <summary>
        /// Volatile because OnDataReceive writes it on a callback thread while WriteData polls it
        /// on the caller's thread.
        /// </summary>
        private volatile bool bDataReceived = false;
        private bool bConnected = false;

        /// <summary>
        /// Replaced by the constructor. Convert.ToUInt16 throws OverflowException for any timeout
        /// outside 0 to 65535, for example 70000, so such values fail construction.
        /// </summary>
        private ushort uReadTimeout = 15000;
        private ushort uWriteTimeout = 15000;

        public TcpIpTransportAsync(enumCommunicationType objEnumCommunicationType, string strIpAddress, int iPortNumber, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
            : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive)
        {
            this.strIpAddress = strIpAddress;
            this.iPortNumber = iPortNumber;
            this.uReadTimeout = Convert.ToUInt16(iReadTimeout);
            this.uWriteTimeout = Convert.ToUInt16(iWriteTimeout);
        }

        #region Implements of ConnectionInfo
        /// <summary>
        /// Returns bConnected as it stands when BeginConnect returns, which is false on a first
        /// call unless the callback has already run; errors are only logged.
        /// </summary>
        public override bool Connect()
        {

            try
            {
                TraceService(" Connect function is called....");

                IPAddress ipAddress;
                if (!IPAddress.TryParse(this.strIpAddress, out ipAddress))
                {
                    // Is not a valid IP. Assume it's a DNS name and resolve it

                    var hostEntry = Dns.GetHostEntry(this.strIpAddress);
                    // Takes the first resolved address and overwrites the host name, so later
                    // Connect calls skip the lookup and GetIPAddress returns the address.
                    this.strIpAddress = hostEntry.AddressList[0].ToString();
                }

                IPEndPoint objIpEndPoint = new IPEndPoint(IPAddress.Parse(this.strIpAddress), this.iPortNumber);

                objSocketAsyn = new Socket(IPAddress.Parse(this.strIpAddress).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // Timeouts are in milliseconds and 0 means no limit. They apply to blocking calls
                // such as reads on the NetworkStreams, not to BeginReceive.
                objSocketAsyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, uWriteTimeout);
                objSocketAsyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, uReadTimeout);
                objSocketAsyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1);
                objSocketAsyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

                AsyncCallback objAsyncCallBack = new AsyncCallback(OnConnectCompleted);
                objSocketAsyn.BeginConnect(objIpEndPoint, objAsyncCallBack, objSocketAsyn);
            }
            catch (Exception ex)
            {
                TraceService(this.strIpAddress + " Connect => Exception : " + ex.ToString());
            }

            return bConnected;
        }

        public void OnConnectCompleted(IAsyncResult objIAsyncResult)
        {
            try
            {
                Socket objSocketAsyn = (Socket)objIAsyncResult.AsyncState;

                TraceService(" Connect completed  ");
                if (objSocketAsyn.Connected)
                {
                    TraceService(" conenct status : " + bConnected.ToString());
                    bConnected = true;
                    TraceService("Connected with a " + this.strIpAddress);
                    {
                        // The output stream owns the socket, so closing it, as both release
                        // methods do, also closes the socket; the input stream does not own it.
                        objInputStream = new NetworkStream(objSocketAsyn);
                        objOutputStream = new NetworkStream(objSocketAsyn, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceService(this.strIpAddress + " OnConnectCompleted => Exception : " + ex.ToString());
            }
        }

        public override bool GetConnectionStatus()
        {
            return this.bConnected;
        }

        public byte[] WriteData(byte[] byteArrDataToWrite)
        {
            try
            {
                if (objSocketAsyn.Connected)
                {
                    AsyncCallback objAsyncCallBackSend = new AsyncCallback(OnDataSend);
                    objSocketAsyn.BeginSend(byteArrDataToWrite, 0, byteArrDataToWrite.Length, SocketFlags.None, objAsyncCallBackSend, objSocketAsyn);

                    AsyncCallback objAsyncCallBackReceive = new AsyncCallback(OnDataReceive);
                    // Cleared before the receive starts so a reply from an earlier call cannot be
                    // returned for this one.
                    this.byteArrSocketAsynReceived = null;
                    objSocketAsyn.BeginReceive(byteArrSocketAsyn, 0, byteArrSocketAsyn.Length, SocketFlags.None, objAsyncCallBackReceive, null);

                    // Waits up to the read timeout, or without limit when it is zero, for
                    // OnDataReceive to set the flag.
                    DateTime dtDeadline = DateTime.Now.AddMilliseconds(uReadTimeout);
                    // With uReadTimeout at 15000 the deadline is 15 s after the start, checked
                    // every 10 ms, so at most about 1500 sleeps.
                    while (!bDataReceived && (uReadTimeout == 0 || DateTime.Now < dtDeadline))
                    {
                        //just wait for data
                        Thread.Sleep(10);
                    }

                    bDataReceived = false;
                }
            }
            catch (Exception ex)
            {
                TraceService(this.strIpAddress + " WriteAsyncData => Exception : " + ex.ToString());
            }

            // Returns the bytes of the reply, or null if none arrived before the wait ended.
            return this.byteArrSocketAsynReceived;
        }

        /// <summary>
        /// Completion callback for BeginSend; its try block is empty, so nothing observes the send.
        /// </summary>
        public void OnDataSend(IAsyncResult objIAsyncResult)
        {
            try
            {
            }
            catch (Exception ex)
            {
                TraceService(this.strIpAddress + " OnDataSend => Exception :" + ex.ToString());
            }
        }

        /// <summary>
        /// Copies only the bytes received: 12 bytes received give a 12-byte array. A peer that
        /// closed gives 0 bytes and an empty array, which still sets the flag.
        /// </summary>
        public void OnDataReceive(IAsyncResult objIAsyncResult)
        {
            try
            {
                TraceService(" Socket Connection Status : " + objSocketAsyn.Connected.ToString());

                if (objSocketAsyn.Connected)
                {
                    int iReceivedBytes = 0;
                    iReceivedBytes = objSocketAsyn.EndReceive(objIAsyncResult);
                    byte[] byteArrReceived = new byte[iReceivedBytes];
                    Array.Copy(byteArrSocketAsyn, byteArrReceived, iReceivedBytes);
                    this.byteArrSocketAsynReceived = byteArrReceived;

                    bDataReceived = true;
                }
                else
                {
                    // Setting the flag here releases WriteData, which then returns null.
                    this.byteArrSocketAsynReceived = null;
                    bConnected = false;
                    bDataReceived = true;
                }
            }
            catch (Exception ex)
            {
                TraceService(this.strIpAddress + " OnDataReceive => Exception : " + ex.ToString());
                // Sets the flag on failure too, so WriteData stops waiting at once and returns the
                // null set before the receive began.
                bDataReceived = true;
            }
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

        public override void DisConnect()
        {
            try
            {
                objSocketAsyn.Close();
            }
            catch (Exception ex)
            {
                TraceService("Error in disconnect : " + ex.ToString());
            }
            bConnected = false;
        }

        public override Stream GetInputStream()
        {
            return objInputStream;
        }

        public override Stream GetOutputStream()
        {
            if (this.objOutputStream == null)
            {
                this.bConnected = Connect();
                // Gives OnConnectCompleted up to three seconds to run; if it has not finished by
                // then, the stream returned on a first connect is null.
                Thread.Sleep(3000);
                return this.objOutputStream;
            }
            else if (this.GetKeepAlive() == false)
            {
                // With keep-alive off, every call opens a new socket and waits again, and the
                // fields are replaced once the callback runs.
                this.bConnected = Connect();
                Thread.Sleep(3000);
                return this.objOutputStream;
            }
            else
            {
                TraceService("hello outputstream");
                return this.objOutputStream;
            }
        }

        public override void ReleaseOutputStream()
        {
            if (this.GetKeepAlive() == false)
            {
                objOutputStream.Close();
            }
        }

        public override void ReleaseConnection()
        {
            objOutputStream.Close();
        }

        /// <summary>
        /// Returns the host name as given until Connect has resolved it, and the numeric address
        /// afterwards.
        /// </summary>
        public string GetIPAddress()
        {
            return this.strIpAddress;
        }

        public override uPLibrary.Networking.M2Mqtt.MqttClient GetMqttClient()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
