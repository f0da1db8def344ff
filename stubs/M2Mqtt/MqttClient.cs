// Stands in for the M2Mqtt library (uPLibrary.Networking.M2Mqtt.MqttClient, MqttSslProtocols),
// which is not served for net48. A small MQTT 3.1.1 client of its own with the members
// com.dalrodor.comm's MqttTransport calls: CONNECT/CONNACK, PINGREQ keep-alive, DISCONNECT and
// the ConnectionClosed event, over TcpClient or SslStream.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// SSL/TLS protocol used on a secure connection.
    /// </summary>
    public enum MqttSslProtocols
    {
        None,
        SSLv3,
        TLSv1_0,
        TLSv1_1,
        TLSv1_2
    }

    /// <summary>
    /// MQTT 3.1.1 client: connects with a clean session, keeps the link alive with PINGREQ and
    /// raises ConnectionClosed once when the link ends.
    /// </summary>
    public class MqttClient
    {
        public delegate void ConnectionClosedEventHandler(object sender, EventArgs e);

        /// <summary>Raised once when the connection ends (Disconnect, broker close or error).</summary>
        public event ConnectionClosedEventHandler ConnectionClosed;

        /// <summary>
        /// In this stub the keep-alive period is fixed at 60 seconds and CONNECT always asks for a
        /// clean session with no user name, password or will. The M2Mqtt library's MqttClient also
        /// has Connect overloads that take credentials, a will message, the clean-session flag and
        /// the keep-alive period.
        /// </summary>
        private const ushort KeepAlivePeriod = 60;
        private const int ConnAckTimeout = 30000;

        private readonly string brokerHostName;
        private readonly int brokerPort;
        private readonly bool secure;
        private readonly X509Certificate caCert;
        private readonly X509Certificate clientCert;
        private readonly MqttSslProtocols sslProtocol;

        private readonly object writeLock = new object();
        private readonly object closeLock = new object();
        private TcpClient tcpClient;
        private Stream stream;
        private Thread receiveThread;
        private Timer keepAliveTimer;
        private volatile bool isConnected;

        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            this.brokerHostName = brokerHostName;
            this.brokerPort = brokerPort;
            this.secure = secure;
            this.caCert = caCert;
            this.clientCert = clientCert;
            this.sslProtocol = sslProtocol;
        }

        public bool IsConnected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// Opens the link, sends CONNECT and returns the CONNACK return code (0 = accepted).
        /// Network errors are thrown to the caller.
        /// </summary>
        public byte Connect(string clientId)
        {
            tcpClient = new TcpClient();
            tcpClient.NoDelay = true;
            tcpClient.Connect(brokerHostName, brokerPort);
            stream = tcpClient.GetStream();
            if (secure)
                stream = OpenSslStream(stream);

            byte[] clientIdBytes = Encoding.UTF8.GetBytes(clientId);
            MemoryStream body = new MemoryStream();
            WriteString(body, Encoding.ASCII.GetBytes("MQTT"));
            body.WriteByte(0x04);                       // protocol level 3.1.1
            body.WriteByte(0x02);                       // clean session
            body.WriteByte(KeepAlivePeriod >> 8);
            body.WriteByte(KeepAlivePeriod & 0xFF);
            WriteString(body, clientIdBytes);
            WritePacket(0x10, body.ToArray());

            tcpClient.ReceiveTimeout = ConnAckTimeout;
            byte[] connAck = ReadPacket(out byte type);
            tcpClient.ReceiveTimeout = 0;
            if (type != 0x20 || connAck.Length != 2)
            {
                Close();
                throw new IOException("MQTT: CONNACK expected");
            }

            byte returnCode = connAck[1];
            if (returnCode != 0)
            {
                Close();
                return returnCode;
            }

            isConnected = true;
            receiveThread = new Thread(ReceiveThread) { IsBackground = true, Name = "MqttReceiveThread" };
            receiveThread.Start();
            // This timer sends PINGREQ every 60 seconds whether or not other packets went out, and
            // nothing waits for PINGRESP. The library pings only after the link has been idle, and
            // it closes the connection when no PINGRESP arrives in time.
            keepAliveTimer = new Timer(SendPing, null, KeepAlivePeriod * 1000, KeepAlivePeriod * 1000);
            return returnCode;
        }

        /// <summary>
        /// Sends DISCONNECT and closes the link.
        /// </summary>
        public void Disconnect()
        {
            bool wasConnected = MarkClosed();
            try
            {
                WritePacket(0xE0, new byte[0]);
            }
            catch (Exception)
            {
            }
            CloseLink(wasConnected);
        }

        private Stream OpenSslStream(Stream inner)
        {
            SslStream sslStream = new SslStream(inner, false, ValidateServerCertificate);
            X509CertificateCollection clientCerts = new X509CertificateCollection();
            if (clientCert != null)
                clientCerts.Add(clientCert);
            sslStream.AuthenticateAsClient(brokerHostName, clientCerts, ToSslProtocols(sslProtocol), false);
            return sslStream;
        }

        private static SslProtocols ToSslProtocols(MqttSslProtocols protocol)
        {
            switch (protocol)
            {
                case MqttSslProtocols.SSLv3: return SslProtocols.Ssl3;
                case MqttSslProtocols.TLSv1_0: return SslProtocols.Tls;
                case MqttSslProtocols.TLSv1_1: return SslProtocols.Tls11;
                case MqttSslProtocols.TLSv1_2: return SslProtocols.Tls12;
                default: return SslProtocols.None;
            }
        }

        /// <summary>
        /// Without a CA certificate the system's check decides; with one, the broker's chain must
        /// end in that certificate.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            if (caCert == null)
                return errors == SslPolicyErrors.None;
            if ((errors & ~SslPolicyErrors.RemoteCertificateChainErrors) != SslPolicyErrors.None)
                return false;
            X509Certificate2 ca = new X509Certificate2(caCert);
            X509Chain caChain = new X509Chain();
            caChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            caChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
            caChain.ChainPolicy.ExtraStore.Add(ca);
            if (!caChain.Build(new X509Certificate2(certificate)))
                return false;
            X509ChainElement root = caChain.ChainElements[caChain.ChainElements.Count - 1];
            return root.Certificate.Thumbprint == ca.Thumbprint;
        }

        private void SendPing(object state)
        {
            try
            {
                WritePacket(0xC0, new byte[0]);
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// Reads packets until the link ends; PINGRESP and anything else unsubscribed is dropped.
        /// </summary>
        private void ReceiveThread()
        {
            try
            {
                // After CONNACK, every packet read here is discarded, PUBLISH and SUBACK included.
                // The stub has no Subscribe, Publish or MqttMsgPublishReceived. The library's
                // client parses incoming packets and raises events for them.
                while (isConnected)
                    ReadPacket(out byte type);
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void Close()
        {
            CloseLink(MarkClosed());
        }

        /// <summary>Clears the connected flag; true only for the first caller.</summary>
        private bool MarkClosed()
        {
            lock (closeLock)
            {
                bool wasConnected = isConnected;
                isConnected = false;
                return wasConnected;
            }
        }

        private void CloseLink(bool raiseClosed)
        {
            keepAliveTimer?.Dispose();
            keepAliveTimer = null;
            try
            {
                stream?.Close();
                tcpClient?.Close();
            }
            catch (Exception)
            {
            }
            if (raiseClosed)
                ConnectionClosed?.Invoke(this, EventArgs.Empty);
        }

        private static void WriteString(Stream target, byte[] text)
        {
            target.WriteByte((byte)(text.Length >> 8));
            target.WriteByte((byte)(text.Length & 0xFF));
            target.Write(text, 0, text.Length);
        }

        private void WritePacket(byte header, byte[] body)
        {
            MemoryStream packet = new MemoryStream();
            packet.WriteByte(header);
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                if (length > 0)
                    digit |= 0x80;
                packet.WriteByte(digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            lock (writeLock)
            {
                stream.Write(packet.ToArray(), 0, (int)packet.Length);
                stream.Flush();
            }
        }

        private byte[] ReadPacket(out byte type)
        {
            type = (byte)(ReadByte() & 0xF0);
            int length = 0, multiplier = 1, digit;
            do
            {
                digit = ReadByte();
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            byte[] body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0)
                    throw new IOException("MQTT: connection closed");
                read += n;
            }
            return body;
        }

        private int ReadByte()
        {
            int value = stream.ReadByte();
            if (value < 0)
                throw new IOException("MQTT: connection closed");
            return value;
        }
    }
}
