// Stands in for the "USB Generic HID Communication" library (Windows P/Invoke to setupapi/hid),
// with the members com.dalrodor.comm's UsbTransport calls. Real devices are opened through
// HidSharp; a device path "sim://HOST:PORT" opens a TCP socket to a device stand-in that carries
// the same 65-byte reports both ways (no length prefix, no handshake).
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using HidSharp;

namespace usbGenericHidCommunications
{
    /// <summary>
    /// One HID device chosen by vendor id, product id and device path (empty path: the first
    /// device with those ids, else the first entry of appSettings "SimulatedDevices").
    /// </summary>
    public class usbGenericHidCommunication
    {
        public const string SimulatedPrefix = "sim://";
        public const int ReportLength = 65;
        public const int ReadTimeout = 3000;

        private readonly int vid;
        private readonly int pid;
        private readonly string devicePath;
        private Stream deviceStream;

        public usbGenericHidCommunication(int vid, int pid, string devicePath)
        {
            this.vid = vid;
            this.pid = pid;
            this.devicePath = devicePath ?? "";
        }

        /// <summary>
        /// Opens the device (again, closing an earlier stream); throws IOException when it is not
        /// there.
        /// </summary>
        public bool findTargetDevice()
        {
            if (deviceStream != null)
            {
                deviceStream.Dispose();
                deviceStream = null;
            }

            string path = devicePath;
            HidDevice device = null;
            if (!path.StartsWith(SimulatedPrefix, StringComparison.OrdinalIgnoreCase))
            {
                device = FindHidDevice(path);
                if (device == null && path.Length == 0)
                    path = FirstSimulatedDevice();
            }

            if (device != null)
            {
                HidStream hidStream = device.Open();
                hidStream.ReadTimeout = ReadTimeout;
                deviceStream = hidStream;
            }
            else if (path.StartsWith(SimulatedPrefix, StringComparison.OrdinalIgnoreCase))
            {
                deviceStream = new SimulatedReportStream(path.Substring(SimulatedPrefix.Length));
            }
            else
            {
                throw new IOException("HID device " + vid.ToString("X4") + ":" + pid.ToString("X4") + " " + devicePath + " not found");
            }
            return true;
        }

        /// <summary>
        /// The stream of the opened device; the same object on every call.
        /// </summary>
        public Stream getFileStream()
        {
            return deviceStream;
        }

        private HidDevice FindHidDevice(string path)
        {
            try
            {
                return DeviceList.Local.GetHidDevices(vid, pid)
                    .FirstOrDefault(d => path.Length == 0 || d.DevicePath == path);
            }
            catch (Exception)
            {
                // No HID support on this machine (e.g. no libudev): no device.
                return null;
            }
        }

        private static string FirstSimulatedDevice()
        {
            // Read from the file, as LMView's device scan does: the setting may change while running.
            KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["SimulatedDevices"];
            string list = setting == null ? "" : setting.Value;
            return list.Split(',').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
        }

        /// <summary>
        /// 65-byte reports over TCP: Read returns one whole report or throws IOException after
        /// the read timeout or when the peer closes; Write sends the bytes as given.
        /// </summary>
        private class SimulatedReportStream : Stream
        {
            private readonly TcpClient client;
            private readonly NetworkStream network;

            internal SimulatedReportStream(string hostPort)
            {
                int colon = hostPort.LastIndexOf(':');
                if (colon < 0)
                    throw new IOException("sim:// path needs HOST:PORT: " + hostPort);
                client = new TcpClient();
                client.NoDelay = true;
                try
                {
                    client.Connect(hostPort.Substring(0, colon), int.Parse(hostPort.Substring(colon + 1).TrimEnd('/')));
                }
                catch (SocketException e)
                {
                    client.Close();
                    throw new IOException("Simulated device " + hostPort + " not reachable", e);
                }
                client.ReceiveTimeout = usbGenericHidCommunication.ReadTimeout;
                network = client.GetStream();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int length = Math.Min(count, ReportLength);
                int read = 0;
                while (read < length)
                {
                    int n = network.Read(buffer, offset + read, length - read);
                    if (n <= 0)
                        throw new IOException("Simulated device closed the connection");
                    read += n;
                }
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                network.Write(buffer, offset, count);
            }

            public override void Flush()
            {
                network.Flush();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    network.Dispose();
                    client.Close();
                }
                base.Dispose(disposing);
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
