/*
 * Wraps one M2Mqtt client for a broker. The client is built with its TLS settings in the
 * constructor and connected lazily by Connect or GetMqttClient, under a lock shared by all
 * instances. A new connection and a dropped one both set IsConnectionReset on the base class. The
 * stream methods of the base class throw here, and ReleaseConnection only disconnects, keeping the
 * client for a later reconnect.
 */
using log4net;
using System;
using System.Security.Cryptography.X509Certificates;
using uPLibrary.Networking.M2Mqtt;

namespace com.dalrodor.comm
{
    public class MqttTransport : ConnectionInfo
    {
        /// <summary>
        /// Static, so Connect calls on different transports, even to different brokers, run one at
        /// a time.
        /// </summary>
        private static readonly object objConnectLock = new object();
        
        private MqttClient objMqttClient = null;
                
        private string strIpAddress = null;
        private int iPortNumber = 0;
        private bool isSecure = false;
        private X509Certificate caCertificate = null;
        private X509Certificate2 clientCertificate = null;
        private MqttSslProtocols protocol;

        private string clientId;
        private const string clientIdPrefix = "GTEKNETMQTT_";
        private static ILog MqttTransportLogger = LogManager.GetLogger("MqttTransportLogger");

        public MqttTransport(enumCommunicationType objEnumCommunicationType, string strIpAddress, int iPortNumber, bool isSecure, 
            X509Certificate caCertificate,
            X509Certificate2 clientCertificate, 
            MqttSslProtocols protocol,
            int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive, int iProtocolId) : base(objEnumCommunicationType, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive)
        {
            this.strIpAddress = strIpAddress;
            this.iPortNumber = iPortNumber;
            this.isSecure = isSecure;
            this.caCertificate = caCertificate;
            this.clientCertificate = clientCertificate;
            this.protocol = protocol;
                        
            this.objMqttClient = new MqttClient(this.strIpAddress, this.iPortNumber, this.isSecure, this.caCertificate, this.clientCertificate, this.protocol);

            this.objMqttClient.ConnectionClosed += ObjMqttClient_ConnectionClosed;

            // A new GUID per transport, with dashes removed and upper-cased, so 32 hex characters
            // follow the prefix; the same id is reused every time this instance reconnects.
            this.clientId = clientIdPrefix + Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            MqttTransportLogger.Info($"MqttTransport initialized, ClientId: {this.clientId}, IPAddress: {this.strIpAddress}, PortNo: {this.iPortNumber}, Secure: {this.isSecure}, Protocol: {this.protocol}");
        }

        private void ObjMqttClient_ConnectionClosed(object sender, EventArgs e)
        {
            this.IsConnectionReset = true;
            MqttTransportLogger.Info($"@ObjMqttClient_ConnectionClosed, IsConnectionReset: {this.IsConnectionReset}, IsConnected: {objMqttClient.IsConnected}, ClientId: {this.clientId}, IPAddress: {this.strIpAddress}, PortNo: {this.iPortNumber}, Secure: {this.isSecure}, Protocol: {this.protocol}");
        }

        /// <summary>
        /// Connects only when the client is not connected, then reports the client's IsConnected,
        /// so a call on a live connection returns true without touching it. Any exception, such as
        /// an unreachable broker, is logged and gives false.
        /// </summary>
        public override bool Connect()
        {
            lock (objConnectLock)
            {
                try
                {
                    if (this.objMqttClient.IsConnected == false)
                    {
                        byte byteConnect = objMqttClient.Connect(this.clientId);

                        // Set after every connect attempt that did not throw, as well as by the
                        // drop handler above; the log text ties the flag to subscribing all topics
                        // again.
                        this.IsConnectionReset = true;
                        MqttTransportLogger.Info($"@Connect(), byteConnect: {byteConnect}, IsConnected: {objMqttClient.IsConnected}, for subscribe all topic due to connect so set IsConnectionReset: {this.IsConnectionReset}, ClientId: {this.clientId}, IPAddress: {this.strIpAddress}, PortNo: {this.iPortNumber}, Secure: {this.isSecure}, Protocol: {this.protocol}");
                    }

                    return this.objMqttClient.IsConnected;
                }
                catch (Exception ex)
                {
                    MqttTransportLogger.Error($"@Connect(), ClientId: {this.clientId}, IPAddress: {this.strIpAddress}, PortNo: {this.iPortNumber}, Secure: {this.isSecure}, Protocol: {this.protocol}, Exception: {ex.ToString()}");
                    return false;
                }
            }
        }

        public override void DisConnect()
        {
            if (this.objMqttClient?.IsConnected ?? false) this.objMqttClient?.Disconnect();
        }

        public override bool GetConnectionStatus()
        {
            // ?? binds tighter than ?:, so this reads (IsConnected ?? false) ? true : false and
            // yields false when no client exists.
            return this.objMqttClient?.IsConnected ?? false ? true : false;
        }

        public override System.IO.Stream GetInputStream()
        {
            throw new NotImplementedException();
        }

        public override System.IO.Stream GetOutputStream()
        {
            throw new NotImplementedException();
        }

        public override void ReleaseConnection()
        {
            DisConnect();
        }

        public override void ReleaseOutputStream()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The result of Connect is ignored, so the client comes back even when connecting failed;
        /// check its IsConnected before use.
        /// </summary>
        public override MqttClient GetMqttClient()
        {
            Connect();
            return this.objMqttClient;
        }
    }
}
