/*
 * Holds the settings and streams common to the transports, and the factory that builds them. The
 * GetInstance overloads choose the subclass purely by which parameters are passed; the
 * communication-type argument is only stored and returned by GetCommunicationType. For the stream
 * transports, GetOutputStream connects when needed and callers read and write the protected
 * streams. ReleaseOutputStream closes them only when keep-alive is off, while ReleaseConnection
 * closes them regardless. State, IsRegisterSwap, IsEventHandlerRegistered and IsConnectionReset
 * are plain storage that this class never reads itself.
 */
namespace com.dalrodor.comm
{
    public abstract class ConnectionInfo
    {
        private int iRetry = 0;
        private int iReadTimeout = 0;
        private int iWriteTimeout = 0;
        private bool bKeepAlive = false;
        private enumCommunicationType objEnumCommunicationType;

        private bool isRegisterSwap = true;

        /// <summary>
        /// Filled by a subclass's Connect and closed by its release methods. The file and
        /// synchronous TCP transports also set them back to null, which is what makes their next
        /// GetOutputStream connect again.
        /// </summary>
        protected System.IO.Stream objInputStream = null;
        protected System.IO.Stream objOutputStream = null;

        /// <summary>
        /// Only TcpIpTransportSync passes an address to the base constructor, so this stays empty
        /// for the file, serial, MQTT and asynchronous TCP transports. It keeps the text as given,
        /// even after the TCP transport resolves a host name into its own field.
        /// </summary>
        public string IpAddress { get; private set; } = "";
        public string DevicePath { get; set; } = "";

        private enumState enumStateValue;

        public ConnectionInfo(enumCommunicationType objEnumCommunicationType, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive, string strIpAdress="")
        {
            this.objEnumCommunicationType = objEnumCommunicationType;
            this.iRetry = iRetry;
            this.iReadTimeout = iReadTimeout;
            this.iWriteTimeout = iWriteTimeout;
            this.bKeepAlive = bKeepAlive;
            this.IpAddress = strIpAdress;
        }

        /// <summary>
        /// TCP requests always get the synchronous transport; no overload here creates
        /// TcpIpTransportAsync.
        /// </summary>
        public static ConnectionInfo GetInstance(enumCommunicationType objEnumCommunicationType, string strIpAddress, int iPortNumber, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
        {
            return new TcpIpTransportSync(objEnumCommunicationType, strIpAddress, iPortNumber, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive);
        }

        public static ConnectionInfo GetInstance(enumCommunicationType objEnumCommunicationType, string strCommPort, int iBaudRate, System.IO.Ports.Parity objParity, System.IO.Ports.Handshake objHandshake, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
        {
            return new SerialTransport(objEnumCommunicationType, strCommPort, iBaudRate, objParity, objHandshake, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive);
        }

        public static ConnectionInfo GetInstance(enumCommunicationType objEnumCommunicationType, int iVid, int iPid, string devicePath, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
        {
            return new UsbTransport(objEnumCommunicationType, iVid, iPid, devicePath, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive);
        }

        /// <summary>
        /// Told apart from the TCP overload only by having one int fewer, so adding a port argument
        /// to a call turns a file transport into a socket.
        /// </summary>
        public static ConnectionInfo GetInstance(enumCommunicationType objEnumCommunicationType, string strFileName, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive)
        {
            return new FileTransport(objEnumCommunicationType, strFileName, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive);
        }

        public static ConnectionInfo GetInstance(enumCommunicationType objEnumCommunicationType, string strIpAddress, int iPortNumber, bool isSecure, 
            System.Security.Cryptography.X509Certificates.X509Certificate caCertificate,
            System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate, uPLibrary.Networking.M2Mqtt.MqttSslProtocols protocol, int iRetry, int iReadTimeout, int iWriteTimeout, bool bKeepAlive, int iProtocolId)
        {
            return new MqttTransport(objEnumCommunicationType, strIpAddress, iPortNumber, isSecure, caCertificate,
            clientCertificate, protocol, iRetry, iReadTimeout, iWriteTimeout, bKeepAlive, iProtocolId);
        }


        public abstract System.IO.Stream GetOutputStream();

        public abstract System.IO.Stream GetInputStream();

        public abstract bool Connect();

        public abstract void ReleaseOutputStream();

        public abstract void ReleaseConnection();

        public abstract void DisConnect();

        public abstract bool GetConnectionStatus();

        public abstract uPLibrary.Networking.M2Mqtt.MqttClient GetMqttClient();

        public enumCommunicationType GetCommunicationType()
        {
            return this.objEnumCommunicationType;
        }

        public int GetRetry()
        {
            return this.iRetry;
        }

        public int GetReadTimeout()
        {
            return this.iReadTimeout;
        }

        public int GetWriteTimeout()
        {
            return this.iWriteTimeout;
        }

        public bool GetKeepAlive()
        {
            return this.bKeepAlive;
        }

        public enumState GetState()
        {
            return enumStateValue;
        }

        public void SetState(enumState enumStateValue)
        {
            this.enumStateValue = enumStateValue;
        }

        public bool IsRegisterSwap { get => isRegisterSwap; set => isRegisterSwap = value; }

        public bool IsEventHandlerRegistered { get; set; }

        /// <summary>
        /// MqttTransport sets this to true after each new connection and whenever its client
        /// reports the connection closed; nothing here clears it.
        /// </summary>
        public bool IsConnectionReset { get; set; }
    }
}
