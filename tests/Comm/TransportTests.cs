/*
 * Runs one Modbus read of two holding registers over each transport tested here: TCP, a file of
 * canned replies, a simulated USB HID path and RTU framing over a socket, plus a connect and
 * disconnect against an MQTT broker. Loopback plays the device and answers with the FC03 frame
 * from TwoRegisters, wrapped as each transport needs it: an MBAP header for TCP, a 65-byte report
 * for HID, a CRC for RTU. Ask builds a ModbusDevice and waits for the response, and in finally it
 * stops the sender thread and releases the connection, so no connection stays open for the next
 * test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

namespace LMView.Tests.Comm
{
    /// <summary>
    /// One job per transport, through ConnectionInfo.GetInstance + ModbusDevice + FutureResponse
    /// as LMView joins them.
    /// </summary>
    [Collection("Comm")]
    public class TransportTests
    {
        /// <summary>FC03 reply frame of two registers 10 and 20 (big-endian on the wire).</summary>
        internal static byte[] TwoRegisters(byte address)
        {
            // Address, function 3, byte count 4, then 10 and 20 as two big-endian words.
            return new byte[] { address, 0x03, 0x04, 0x00, 0x0A, 0x00, 0x14 };
        }

        internal static Response Ask(ConnectionInfo connection, byte address, Func<ModbusDevice, FutureResponse> request)
        {
            // Only the address and connection matter here; the other arguments are zero or empty.
            ModbusDevice device = new ModbusDevice(address, connection, 0, 0, "", 0);
            try
            {
                // Blocks until the reply arrives or the timeout passes.
                return request(device).GetModbusResponseWithTimeout(10000);
            }
            finally
            {
                device.ShutdownSenderThread();
                connection.ReleaseConnection();
            }
        }

        private static void AssertTenTwenty(Response response)
        {
            ReadMultipleRegisterResponse registers = Assert.IsType<ReadMultipleRegisterResponse>(response);
            Assert.Equal(new[] { 10, 20 }, registers.GetRegisterValues());
        }

        [Fact]
        public void TcpReadsHoldingRegistersFromModbusTcpPeer()
        {
            // The reader takes the six-byte MBAP header, whose last byte gives the length of the
            // rest; the answer copies the transaction id from bytes 0 and 1, sets length 7 for the
            // seven-byte frame and uses the unit id at byte 6 as the address.
            using (Loopback peer = new Loopback(
                s => { byte[] mbap = Loopback.ReadExactly(s, 6); return mbap.Concat(Loopback.ReadExactly(s, mbap[5])).ToArray(); },
                q => new byte[] { q[0], q[1], 0, 0, 0, 7 }.Concat(TwoRegisters(q[6])).ToArray()))
            {
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.TCPIP, "127.0.0.1", peer.Port, 1, 1000, 1000, true);
                AssertTenTwenty(Ask(connection, 1, d => d.ReadMultipleRegister(0x30, 2)));
                // The transaction id is skipped because the transport chooses it; the rest is
                // protocol 0, length 6, unit 1, then function 3 reading two registers from 0x30.
                Assert.Equal(new byte[] { 0, 0, 0, 6, 1, 0x03, 0x00, 0x30, 0x00, 0x02 }, peer.Requests[0].Skip(2).ToArray());
            }
        }

        /// <summary>
        /// With keep-alive off the file is released after each reply and opened again for the next
        /// request; either way ReleaseConnection after the replies closes it, and the next request
        /// opens it again.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FileReplaysTheReplyOfEachMatchingRequestLine(bool keepAlive)
        {
            string file = Path.GetTempFileName();
            ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.FILE, file, 1, 1000, 1000, keepAlive);
            ModbusDevice device = new ModbusDevice(0x60, connection, 0, 0, "", 0);
            try
            {
                // Each line holds a request and the reply to replay for it, separated by a comma.
                File.WriteAllText(file, "600600300001,60060030000F\r\n600300300002,60030401020304\r\n");
                // Four reads of the same registers; before the fourth, ReleaseConnection closes
                // the file so that read must open it again.
                for (int request = 0; request < 4; request++)
                {
                    if (request == 3)
                        connection.ReleaseConnection();
                    ReadMultipleRegisterResponse registers = Assert.IsType<ReadMultipleRegisterResponse>(
                        device.ReadMultipleRegister(0x30, 2).GetModbusResponseWithTimeout(10000));
                    // Every one of the four reads gets the same reply.
                    Assert.Equal(new[] { 258, 772 }, registers.GetRegisterValues());
                }
            }
            finally
            {
                device.ShutdownSenderThread();
                File.Delete(file);
            }
        }

        [Fact]
        public void UsbHidSimPathCarries65ByteReports()
        {
            // The peer reads one 65-byte report; the Modbus address sits at byte 2, after the
            // report id and the command byte.
            using (Loopback device = new Loopback(s => Loopback.ReadExactly(s, 65),
                q => Report(TwoRegisters(q[2]))))
            {
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.HID_DEVICE, 0x4F8, 0x3F, "sim://127.0.0.1:" + device.Port, 1, 1000, 1000, true);
                AssertTenTwenty(Ask(connection, 0x60, d => d.ReadMultipleRegister(0x30, 2)));
                // The request frame travels inside the report without a CRC; zero padding fills
                // the rest.
                Assert.Equal(Report(new byte[] { 0x60, 0x03, 0x00, 0x30, 0x00, 0x02 }), device.Requests[0]);
            }
        }

        /// <summary>A HID report: id 0, command 0x81, the frame, zero padding to 65 bytes.</summary>
        internal static byte[] Report(byte[] frame)
        {
            // A new array is all zeros, so byte 0 is report id 0 and everything after the frame is
            // padding.
            byte[] report = new byte[65];
            report[1] = 0x81;
            Array.Copy(frame, 0, report, 2, frame.Length);
            return report;
        }

        [Fact]
        public void UsbHidReopensTheDeviceAfterTheLinkBroke()
        {
            // CloseAfter = 1 drops the link after the first reply, so the second read succeeds
            // only if the transport reopens the device.
            using (Loopback device = new Loopback(s => Loopback.ReadExactly(s, 65), q => Report(TwoRegisters(q[2]))) { CloseAfter = 1 })
            {
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.HID_DEVICE, 0x4F8, 0x3F, "sim://127.0.0.1:" + device.Port, 2, 1000, 1000, true);
                ModbusDevice modbusDevice = new ModbusDevice(0x60, connection, 0, 0, "", 0);
                try
                {
                    AssertTenTwenty(modbusDevice.ReadMultipleRegister(0x30, 2).GetModbusResponseWithTimeout(10000));
                    AssertTenTwenty(modbusDevice.ReadMultipleRegister(0x30, 2).GetModbusResponseWithTimeout(10000));
                }
                finally
                {
                    modbusDevice.ShutdownSenderThread();
                    connection.ReleaseConnection();
                }
            }
        }

        /// <summary>
        /// RTU framing (CRC-16 appended and checked) over a loopback line. Mono 6.8's SerialPort
        /// cannot open a pty on this kernel (TIOCMGET gives ENOTTY), so the line is a TCP socket
        /// given to ConnectionInfo with the RTU type.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RtuFramingAddsAndChecksTheCrc(bool corrupt)
        {
            // An RTU request is 8 bytes: the six-byte frame plus two CRC bytes.
            using (Loopback line = new Loopback(s => Loopback.ReadExactly(s, 8), q =>
            {
                byte[] reply = Rtu(TwoRegisters(q[0]));
                // Flipping every bit of the last byte, the CRC's high byte, makes the reply fail
                // its check.
                if (corrupt) reply[reply.Length - 1] ^= 0xFF;
                return reply;
            }))
            {
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.RTU, "127.0.0.1", line.Port, 1, 1000, 1000, true);
                Response response = Ask(connection, 1, d => d.ReadMultipleRegister(0x30, 2));
                Assert.Equal(Rtu(new byte[] { 0x01, 0x03, 0x00, 0x30, 0x00, 0x02 }), line.Requests[0]);
                // A bad CRC comes back as an ExceptionResponse carrying the CRCError code, not as
                // a thrown exception.
                if (!corrupt)
                    AssertTenTwenty(response);
                else
                    Assert.Equal((byte)ModbusConstants.ExceptionCode.CRCError, Assert.IsType<ExceptionResponse>(response).GetExceptioncode());
            }
        }

        /// <summary>An RTU frame: the frame and its CRC-16, low byte first.</summary>
        internal static byte[] Rtu(byte[] frame)
        {
            // CRC-16/MODBUS: start at 0xFFFF, XOR in each byte, then for each bit shift right and
            // XOR with the reflected polynomial 0xA001 when the bit shifted out was 1.
            int crc = 0xFFFF;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            // Low byte first, as RTU sends it.
            return frame.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        [Fact]
        public void MqttConnectsToBrokerAndDisconnects()
        {
            // The broker must bind the port itself, so a free one is found first.
            int port = Loopback.FreePort();
            string conf = Path.GetTempFileName();
            // A minimal mosquitto config: listen on loopback only, accept clients without
            // credentials, keep nothing on disk.
            File.WriteAllText(conf, $"listener {port} 127.0.0.1\nallow_anonymous true\npersistence false\n");
            Process broker = Process.Start(new ProcessStartInfo("mosquitto", "-c " + conf) { UseShellExecute = false });
            try
            {
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.TCPIP, "127.0.0.1", port, false, null, null, MqttSslProtocols.None, 1, 1000, 1000, true, 0);
                bool connected = false;
                // The broker needs a moment to start, so connecting is retried up to 50 times 100
                // ms apart, about five seconds.
                for (int i = 0; i < 50 && !connected; i++)
                {
                    connected = connection.Connect();
                    if (!connected) Thread.Sleep(100);
                }
                Assert.True(connected);
                Assert.True(connection.GetMqttClient().IsConnected);

                // Cleared first so the assertion after DisConnect shows that the disconnect itself
                // set the flag.
                connection.IsConnectionReset = false;
                connection.DisConnect();
                Assert.False(connection.GetConnectionStatus());
                Assert.True(connection.IsConnectionReset);      // ConnectionClosed reached the transport
            }
            finally
            {
                // Waiting for exit frees the port and the config file before the file is deleted.
                broker.Kill();
                broker.WaitForExit();
                File.Delete(conf);
            }
        }
    }
}
