/*
 * Connects to a TCP endpoint with blocking socket calls and serves it either as a pair of
 * NetworkStreams or through WriteData, which sends one request and reads one reply. Connect always
 * starts by disposing any previous socket and streams, so every reconnect begins from nothing, and
 * it reports failure by returning false rather than throwing. GetOutputStream decides from the
 * held stream, the keep-alive flag and Socket.Connected whether to reconnect. The release methods
 * close and null the streams and socket so that the next GetOutputStream connects again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using log4net;

namespace com.dalrodor.comm
{
    public class TcpIpTransportSync : ConnectionInfo
    {
        private static ILog tcpIpTransportSyncLogger = LogManager.GetLogger("TcpIpTransportSyncLogger");

        private string strIpAddress;
        private int iPortNumber;
        private Socket objSocketSyn = null;
        private byte[] byteArrSocketSyn = new byte[2048];
        private byte[] byteArrSocketSynReceived = null;
        /// <summary>
        /// Replaced by the constructor and applied to the socket only after it connects; they are
        /// milliseconds, where 0 means wait without limit.
        /// </summary>
        private int uReadTimeout = 500;
        private int uWriteTimeout = 500;

        private bool bConnected = false;

        public TcpIpTransportSync(enumCommunicationType objEnumCommunicationType, string strIpAddress, int iPortNumber, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
            : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive, strIpAddress)
        {
            tcpIpTransportSyncLogger.Info($"@TcpIpTransportSync, ctor initializing..., IpAddress: {strIpAddress}, Port: {iPortNumber}");

            this.strIpAddress = strIpAddress;
            this.iPortNumber = iPortNumber;
            this.uReadTimeout = iReadTimeout;
            this.uWriteTimeout = iWriteTimeout;

            tcpIpTransportSyncLogger.Info($"@TcpIpTransportSync, ctor initialized, IpAddress: {strIpAddress}, Port: {iPortNumber}");
        }

        #region Implements of ConnectionInfo
        public override bool Connect()
        {
            try
            {
                #region Release objects if any

                // Failures while disposing are only logged, so a broken previous connection never
                // stops a new attempt.
                try
                {
                    // To release objects
                    this.objInputStream?.Dispose();
                    this.objInputStream = null;

                    this.objOutputStream?.Dispose();
                    this.objOutputStream = null;

                    this.objSocketSyn?.Dispose();
                    this.objSocketSyn = null;

                    this.bConnected = false;
                }
                catch (Exception ex)
                {
                    tcpIpTransportSyncLogger.Error($"@Connect, objects dispose, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
                }

                #endregion

                IPAddress ipAddress;
                if (!IPAddress.TryParse(this.strIpAddress, out ipAddress))
                {
                    // Is not a valid IP. Assume it's a DNS name and resolve it
                    var hostEntry = Dns.GetHostEntry(this.strIpAddress);
                    this.strIpAddress = hostEntry.AddressList[0].ToString();
                }

                IPEndPoint objIpEndPoint = new IPEndPoint(IPAddress.Parse(this.strIpAddress), this.iPortNumber);

                objSocketSyn = new Socket(IPAddress.Parse(this.strIpAddress).AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                var timeout = 5000;
                var result = objSocketSyn.BeginConnect(objIpEndPoint, null, null);
                // Waits at most 5000 ms for the connect, regardless of the configured timeouts,
                // which only take effect after connecting.
                var success = result.AsyncWaitHandle.WaitOne(timeout, true);

                if (success)
                {
                    // EndConnect throws when the connect failed, for example when the port refuses
                    // it; that lands in the outer catch and gives false.
                    objSocketSyn.EndConnect(result);
                }
                else
                {
                    objSocketSyn.Dispose();
                    objSocketSyn = null;

                    bConnected = false;
                    tcpIpTransportSyncLogger.Error($"@Connect, throw new Exception = Socket connection timeout({timeout} milliseconds) on IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}");
                    // This exception is caught by the outer catch of this method, so callers see
                    // only a false result and the log entry.
                    throw new Exception($"@Comm.dll, @TcpIpTransportSync, @Connect, Socket connection timeout({timeout} milliseconds) on IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}");
                }

                objSocketSyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, this.uWriteTimeout);
                objSocketSyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.uReadTimeout);
                // SO_DEBUG needs CAP_NET_ADMIN on Linux; without it the option is skipped.
                try { objSocketSyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, 1); } catch (SocketException) { }
                objSocketSyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

                // With linger on and set to 10 seconds, Close blocks up to 10 s while unsent data
                // is still being delivered.
                objSocketSyn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, 10));

                bConnected = true;
                objInputStream = new NetworkStream(objSocketSyn);
                // Neither stream owns the socket, so closing them leaves it open; the release
                // methods close the socket separately.
                objOutputStream = new NetworkStream(objSocketSyn);
            }
            catch (Exception ex)
            {
                bConnected = false;
                tcpIpTransportSyncLogger.Error($"@Connect, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
            }

            return bConnected;
        }

        public override bool GetConnectionStatus()
        {
            return this.bConnected;
        }

        /// <summary>
        /// Makes one Send and one Receive. Receive returns whatever has arrived, up to 2048 bytes,
        /// and throws after the receive timeout, e.g. 500 ms, when nothing comes.
        /// </summary>
        public byte[] WriteData(byte[] byteArrDataToWrite)
        {
            try
            {
                if (this.objSocketSyn.Connected)
                {
                    this.objSocketSyn.Send(byteArrDataToWrite, 0, byteArrDataToWrite.Length, SocketFlags.None);
                    int iReceivedBytes = this.objSocketSyn.Receive(this.byteArrSocketSyn, 0, this.byteArrSocketSyn.Length, SocketFlags.None);
                    // The reply field is not cleared before a call, so when the socket is missing
                    // or a call throws, the reply of the previous WriteData, or null, is returned.
                    this.byteArrSocketSynReceived = com.dalrodor.util.ByteUtility.GetTruncatedBytes(this.byteArrSocketSyn, iReceivedBytes);
                }
            }
            catch (Exception ex)
            {
                tcpIpTransportSyncLogger.Error($"@WriteData, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
            }

            return this.byteArrSocketSynReceived;
        }

        /// <summary>
        /// Closes but keeps the references; afterwards Socket.Connected is false, so a keep-alive
        /// GetOutputStream reconnects.
        /// </summary>
        public override void DisConnect()
        {
            try
            {
                this.objInputStream?.Flush();
                this.objInputStream?.Close();

                this.objOutputStream?.Flush();
                this.objOutputStream?.Close();

                this.objSocketSyn?.Close();
            }
            catch (Exception ex)
            {
                tcpIpTransportSyncLogger.Error($"@DisConnect, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
            }
            this.bConnected = false;
        }

        public override Stream GetInputStream()
        {
            return objInputStream;
        }

        /// <summary>
        /// Connect nulls the streams before trying and sets them only on success, so every branch
        /// returns null when connecting fails.
        /// </summary>
        public override Stream GetOutputStream()
        {
            if (this.objOutputStream == null)
            {
                this.bConnected = Connect();
                tcpIpTransportSyncLogger.Info($"@GetOutputStream, if (this.objOutputStream == null), IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Connected1: {bConnected}");
                return this.objOutputStream;
            }
            else if (this.GetKeepAlive() == false)
            {
                // With keep-alive off every call reconnects, even when the socket is still
                // connected.
                this.bConnected = Connect();
                tcpIpTransportSyncLogger.Info($"@GetOutputStream, if (this.GetKeepAlive() == false), IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Connected2: {bConnected}");
                return this.objOutputStream;
            }
            else
            {
                // Socket.Connected reflects the last send or receive, so a peer that dropped with
                // no I/O since then still looks connected here.
                if (this.objSocketSyn == null || this.objSocketSyn.Connected == false)
                {
                    this.bConnected = Connect();
                    tcpIpTransportSyncLogger.Info($"@GetOutputStream, if (!this.objSocketSyn.Connected), IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Connected3: {bConnected}");
                    return this.objOutputStream;
                }
                else
                {
                    tcpIpTransportSyncLogger.Info($"@GetOutputStream, Already Connected, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}");
                    return this.objOutputStream;
                }
            }
        }

        /// <summary>
        /// Does the same closing as ReleaseConnection, but only with keep-alive off; with it on,
        /// the connection stays for the next GetOutputStream.
        /// </summary>
        public override void ReleaseOutputStream()
        {
            try
            {
                if (this.GetKeepAlive() == false)
                {
                    this.bConnected = false;

                    this.objOutputStream?.Close();
                    this.objOutputStream = null;

                    this.objInputStream?.Close();
                    this.objInputStream = null;

                    this.objSocketSyn?.Close();
                    this.objSocketSyn = null;

                    tcpIpTransportSyncLogger.Info($"@ReleaseOutputStream = ReleaseOutputStream(inside if keepalive==false), IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}");
                }
            }
            catch (Exception ex)
            {
                tcpIpTransportSyncLogger.Error($"@ReleaseOutputStream = ReleaseOutputStream(Exception), IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
            }
        }

        public override void ReleaseConnection()
        {
            try
            {
                this.bConnected = false;

                this.objOutputStream?.Close();
                this.objOutputStream = null;

                this.objInputStream?.Close();
                this.objInputStream = null;

                this.objSocketSyn?.Close();
                this.objSocketSyn = null;

                tcpIpTransportSyncLogger.Info($"@ReleaseConnection = ReleaseConnection End, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}");
            }
            catch (Exception ex)
            {
                tcpIpTransportSyncLogger.Error($"@ReleaseConnection = ReleaseConnection, IpAddress: {this.strIpAddress}, Port: {this.iPortNumber}, Exception: {ex.ToString()}");
            }
        }

        /// <summary>
        /// Returns the host name as given until Connect resolves it, then the numeric address.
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
