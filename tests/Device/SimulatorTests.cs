/*
 * Starts two simulator processes on free loopback ports and drives each one over Modbus. The
 * checks cover its identity objects, current-data registers, clock, batch block, batch stop and
 * logged-reading file. Simulator owns one process: it picks the port, waits for the process's
 * "listening" line and ends it by closing its stdin. DriveDevice opens its own connection for a
 * port and sends every request through Ask, so each request waits at most ten seconds. RtcBytes
 * and Rtc convert between DateTime and the device's 8-byte time layout, so a written clock can be
 * read back and compared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using com.dalrodor.util;
using Xunit;

namespace LMView.Tests.Device
{
    /// <summary>
    /// Two device stand-ins (stubs/LittleMasterSimulator) on free ports, driven through
    /// ConnectionInfo.GetInstance(HID_DEVICE, ..., "sim://...") + ModbusDevice as modbus.cs joins them.
    /// </summary>
    [Collection("Device")]
    public class SimulatorTests
    {
        /// <summary>
        /// The second device still shows the host's time after the first one's clock was set:
        /// each port is a device of its own.
        /// </summary>
        [Fact]
        public void TwoDevicesAnswerIdentityDataClockBatchStopAndLog()
        {
            // Both processes keep running through both DriveDevice calls. The using blocks dispose
            // the second simulator before the first.
            using (Simulator first = new Simulator("411040", "SIMA0001"))
            using (Simulator second = new Simulator("99962", "SIMB0002"))
            {
                // The first device's clock is set to 2029 before the second device is driven. The
                // second device's check against DateTime.Now can only pass if that write did not
                // reach it.
                DriveDevice(first.Port, "411040", "SIMA0001", true);
                DriveDevice(second.Port, "99962", "SIMB0002", false);
            }
        }

        /// <summary>
        /// humidity chooses the expectations: a relative humidity register above 4000 and non-zero
        /// logged humidity, or zero in both places.
        /// </summary>
        private static void DriveDevice(int port, string productCode, string serial, bool humidity)
        {
            ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.HID_DEVICE, 0x4F8, 0x3F, "sim://127.0.0.1:" + port, 1, 1000, 1000, true);
            ModbusDevice device = new ModbusDevice(0x60, connection, 0, 0, string.Empty, 0);
            // The finally block stops the sender thread and releases the connection whichever
            // assertion fails.
            try
            {
                // Identity (MEI 0x2B): company, product code, version; then serial, battery, ranges.
                var basic = Assert.IsType<ReadEncapsulatedInterfaceTransportResponse>(Ask(device.ReadEncapsulatedInterfaceTransport(0x0E, 0x01, 0x00))).GetAllMEIObject();
                Assert.Equal(productCode, Encoding.ASCII.GetString(basic[0x01].GetObjectValue()));
                Assert.Equal("V2.10", Encoding.ASCII.GetString(basic[0x02].GetObjectValue()));
                // The extended identity read starts at object 0x80. It must return exactly the
                // objects 0x80, 0x83 and 0x84, in that order.
                var extended = Assert.IsType<ReadEncapsulatedInterfaceTransportResponse>(Ask(device.ReadEncapsulatedInterfaceTransport(0x0E, 0x03, 0x80))).GetAllMEIObject();
                Assert.Equal(serial, Encoding.ASCII.GetString(extended[0x80].GetObjectValue()));
                // Object 0x83 is read as a two-byte BitConverter Int16 from offset 0.
                Assert.Equal(280, BitConverter.ToInt16(extended[0x83].GetObjectValue(), 0));
                Assert.Equal(new byte[] { 0x80, 0x83, 0x84 }, extended.Keys.ToArray());

                // Current data: temperature x100, RH x100 (0 without RH), battery 3.55 V.
                int[] current = Registers(device, 200, 4).GetRegisterValues();
                // With the ×100 scaling, the range 1800 to 2600 accepts 18.00 to 26.00.
                Assert.InRange(current[0], 1800, 2600);
                Assert.True(humidity ? current[1] > 4000 : current[1] == 0);
                Assert.Equal(355, current[2]);
                // Registers 208 to 211 hold the 8-byte clock. The one-minute window accepts a
                // clock that follows the host's time.
                Assert.InRange(Rtc(Registers(device, 208, 4).GetByteValues(), 0), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

                // Clock then batch block, as setUpBatchConfiguration writes them.
                DateTime clock = new DateTime(2029, 1, 2, 3, 4, 5);
                // The clock is eight bytes, so it is written as 4 registers. The next read allows
                // 30 seconds for the clock to run on after the write.
                Assert.IsType<WriteMultipleRegisterResponse>(Ask(device.WriteMultipleRegister(208, 4, RtcBytes(clock))));
                Assert.InRange(Rtc(Registers(device, 208, 4).GetByteValues(), 0), clock, clock.AddSeconds(30));
                // The block is 20 ASCII bytes, a start time (bytes 20 to 27), a stop time (28 to
                // 35), a 2-byte short, a 4-byte int and 4 bytes. That totals 46 bytes, or 23
                // registers.
                byte[] batch = Encoding.ASCII.GetBytes("BATCH00001OPERATOR01").Concat(RtcBytes(clock.AddMinutes(-10)))
                    .Concat(RtcBytes(clock.AddDays(1))).Concat(BitConverter.GetBytes((short)60)).Concat(BitConverter.GetBytes(1451))
                    .Concat(new byte[] { 0, 0, 47, 0xFF }).ToArray();
                Assert.IsType<WriteMultipleRegisterResponse>(Ask(device.WriteMultipleRegister(48, 23, batch)));
                Assert.Equal(batch, Registers(device, 48, 23).GetByteValues());
                // The input registers at the same address must match the holding registers read
                // back.
                Assert.Equal(Registers(device, 48, 23).GetRegisterValues(), Assert.IsType<ReadInputRegisterResponse>(Ask(device.ReadInputRegister(48, 23))).GetRegisterValues());

                // Stop batch: the stop time becomes the device's now.
                Assert.IsType<WriteSingleRegisterResponse>(Ask(device.WriteSingleRegister(184, new byte[] { 0, 0 })));
                // After the stop, the first 28 bytes (names and start time) are unchanged. Only
                // the stop time at offset 28 takes the device's current time, which is near the
                // clock written above.
                byte[] stopped = Registers(device, 48, 23).GetByteValues();
                Assert.Equal(batch.Take(28), stopped.Take(28));
                Assert.InRange(Rtc(stopped, 28), clock, clock.AddSeconds(30));

                // Logged readings from file 0, record 256 on, 16 registers a request, until exception 02.
                List<byte> log = new List<byte>();
                ExceptionResponse end = null;
                // Each request reads 16 registers, so record advances by 16. The 10000 bound ends
                // the loop if no exception response ever comes.
                for (int record = 256; end == null && record < 10000; record += 16)
                {
                    Response response = Ask(device.ReadFileRecord(0x06, 0, (ushort)record, 16));
                    end = response as ExceptionResponse;
                    if (end == null)
                        log.AddRange(Assert.IsType<ReadFileRecordResponse>(response).GetAllFileRecord()[0].GetByteValues());
                }
                // Exception code 0x02 marks the read that went past the last record.
                Assert.Equal(0x02, end.GetExceptioncode());
                // 11 readings (one a minute over ten minutes) of 4 registers; the last chunk is filled with 0x7777.
                Assert.Equal(48 * 2, log.Count);
                Assert.Equal(new byte[] { 0x77, 0x77 }, log.Skip(88).Take(2));
                // Each reading is 8 bytes, so offset 80 is the start of reading 10. Its first four
                // bytes must equal those of reading 0.
                Assert.Equal(new byte[] { 0x4E, 0x02, 0x01, 0x29 }, log.Take(4));
                Assert.Equal(new byte[] { 0x4E, 0x02, 0x01, 0x29 }, log.Skip(80).Take(4));
                // Offset 4 holds the first reading's temperature and offset 6 its humidity, each
                // as an Int16.
                Assert.InRange(BitConverter.ToInt16(log.ToArray(), 4), 1800, 2600);
                Assert.Equal(humidity, BitConverter.ToInt16(log.ToArray(), 6) != 0);
            }
            finally
            {
                device.ShutdownSenderThread();
                connection.ReleaseConnection();
            }
        }

        private static Response Ask(FutureResponse future)
        {
            return future.GetModbusResponseWithTimeout(10000);
        }

        private static ReadMultipleRegisterResponse Registers(ModbusDevice device, ushort address, ushort count)
        {
            return Assert.IsType<ReadMultipleRegisterResponse>(Ask(device.ReadMultipleRegister(address, count)));
        }

        /// <summary>Device time layout: day of week, then DD MM YY HH mm ss in BCD, day of week.</summary>
        private static byte[] RtcBytes(DateTime time)
        {
            // Take 2029-01-02 03:04:05. "ddMMyyHHmmss" gives "020129030405", and each digit pair
            // becomes one byte: 02 01 29 03 04 05. The result is then framed as 00 … 02, because
            // that date is a Tuesday (DayOfWeek 2).
            byte[] bcd = ByteUtility.GetByteArrayFromHexString(time.ToString("ddMMyyHHmmss", CultureInfo.InvariantCulture));
            return new byte[] { 0 }.Concat(bcd).Concat(new[] { (byte)time.DayOfWeek }).ToArray();
        }

        private static DateTime Rtc(byte[] bytes, int offset)
        {
            // This skips the leading byte and reads the six digit bytes back as "ddMMyyHHmmss".
            // The trailing day-of-week byte is ignored.
            return DateTime.ParseExact(ByteUtility.ByteArrayToString(bytes.Skip(offset + 1).Take(6).ToArray()), "ddMMyyHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>One stand-in process on a free loopback port; stopped by closing its stdin.</summary>
        private sealed class Simulator : IDisposable
        {
            private readonly Process process;
            public readonly int Port;

            public Simulator(string productCode, string serial)
            {
                // Binding port 0 lets the system pick a free loopback port. Stopping the listener
                // frees that port for the simulator to bind.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LittleMasterSimulator.exe");
                // The Mono.Runtime type exists only under Mono. There the executable is run
                // through the mono command, with its path as the first argument.
                bool mono = Type.GetType("Mono.Runtime") != null;
                process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + Port + " " + productCode + " " + serial)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
                // The constructor blocks on the first output line, so no connection is tried
                // before the process reports the port it listens on.
                string ready = process.StandardOutput.ReadLine();
                Assert.Contains("listening on 127.0.0.1:" + Port, ready);
            }

            public void Dispose()
            {
                process.StandardInput.Close();
                // The process gets five seconds to exit after its stdin closes, and is then
                // killed.
                if (!process.WaitForExit(5000))
                    process.Kill();
                process.Dispose();
            }
        }
    }
}
