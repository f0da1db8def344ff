/*
 * Checks the Modbus rules the transports depend on, without real hardware. It covers CRC and LRC
 * values on known frames, how exception replies are decoded, how the transport service gets its
 * sender after a failed creation, and the swap of register bytes. AskHid plays a HID device with a
 * Loopback that reads 65-byte requests and answers each with the given frame, then sends one
 * request through TransportTests.Ask.
 */
using System.Linq;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using com.dalrodor.modbus.util;
using Xunit;

namespace LMView.Tests.Comm
{
    /// <summary>
    /// The rules the transports rest on: frame checks, exception replies, register byte order.
    /// </summary>
    [Collection("Comm")]
    public class RuleTests
    {
        [Fact]
        public void CrcComesOutLowByteFirstAndLrcIsTwosComplement()
        {
            // 01 03 00 00 00 0A is sent as ... C5 CD; the senders write (crc >> 8) first.
            int crc = ModbusUtility.GetCrc16(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A });
            // GetCrc16 returns the wire's first byte in its high half, so the high byte shifted
            // down must be C5 and the low byte CD.
            Assert.Equal(new byte[] { 0xC5, 0xCD }, new[] { (byte)(crc >> 8), (byte)crc });
            // LRC is the two's complement of the byte sum: 01+03+00+00+00+01 = 5 and -5 is 0xFB;
            // 80+80 = 0x100 has low byte 0, whose complement is 0.
            Assert.Equal(0xFB, ModbusUtility.CalculateLrc(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01 }));
            Assert.Equal(0x00, ModbusUtility.CalculateLrc(new byte[] { 0x80, 0x80 }));
        }

        /// <summary>
        /// keep hands the Loopback back to the caller, which reads its Requests after the using
        /// block has disposed it.
        /// </summary>
        private static Response AskHid(byte[] replyFrame, System.Func<ModbusDevice, FutureResponse> request, Loopback[] keep = null)
        {
            using (Loopback device = new Loopback(s => Loopback.ReadExactly(s, 65), q => TransportTests.Report(replyFrame)))
            {
                if (keep != null) keep[0] = device;
                ConnectionInfo connection = ConnectionInfo.GetInstance(enumCommunicationType.HID_DEVICE, 0x4F8, 0x3F, "sim://127.0.0.1:" + device.Port, 1, 1000, 1000, true);
                return TransportTests.Ask(connection, 0x60, request);
            }
        }

        [Fact]
        public void ExceptionRepliesKeepTheDeviceCodeAndMarkForeignAddresses()
        {
            // 0x94 is function 0x14 with the Modbus exception bit 0x80 set, so the reply decodes
            // as an exception carrying the device's code 02.
            ExceptionResponse endOfData = Assert.IsType<ExceptionResponse>(
                AskHid(new byte[] { 0x60, 0x94, 0x02 }, d => d.ReadFileRecord(0x06, 1, 0, 16)));
            Assert.Equal(0x02, endOfData.GetExceptioncode());

            // A reply from another address must not look like the device's own "end of data" (02).
            ExceptionResponse foreign = Assert.IsType<ExceptionResponse>(
                AskHid(new byte[] { 0x61, 0x14, 0x05, 0x04, 0x06, 0x00, 0x01 }, d => d.ReadFileRecord(0x06, 1, 0, 1)));
            // The 0x61 frame looks like a normal reply but comes from another address than the
            // other replies, so it becomes DeviceAddressMissMatch.
            Assert.Equal((byte)ModbusConstants.ExceptionCode.DeviceAddressMissMatch, foreign.GetExceptioncode());
            Assert.NotEqual(0x02, foreign.GetExceptioncode());

            ExceptionResponse wrongFunction = Assert.IsType<ExceptionResponse>(
                AskHid(new byte[] { 0x60, 0x04, 0x02, 0x00, 0x01 }, d => d.ReadMultipleRegister(0x30, 1)));
            // A reply with function code 04 does not match the request sent, so it is reported as
            // WrongFunctionCode.
            Assert.Equal((byte)ModbusConstants.ExceptionCode.WrongFunctionCode, wrongFunction.GetExceptioncode());
        }

        [Fact]
        public void TransportServiceStartsItsSenderAfterAFailedCreation()
        {
            // Clears any FILE instance left by earlier tests, so the calls below start with none
            // cached.
            ModbusTransportService.GetInstance(enumCommunicationType.FILE, 0, 0).FlushInstance();
            // No sender serves NextGen: the call fails, and the next one creates its sender.
            Assert.Throws<System.Exception>(() => ModbusTransportService.GetInstance(enumCommunicationType.NextGen, 0, 0));
            ModbusTransportService service = ModbusTransportService.GetInstance(enumCommunicationType.FILE, 0, 0);
            try
            {
                // objListSender is private, so it is read by reflection; its first entry must hold
                // a sender.
                Assert.NotNull(((System.Collections.IList)typeof(ModbusTransportService).GetField("objListSender",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(service))[0]);
            }
            finally
            {
                service.FlushInstance();
            }
        }

        [Fact]
        public void RegisterValuesAreSwappedBetweenAppOrderAndWire()
        {
            Loopback[] device = new Loopback[1];
            Assert.IsType<WriteMultipleRegisterResponse>(AskHid(new byte[] { 0x60, 0x10, 0x00, 0x30, 0x00, 0x02 },
                d => d.WriteMultipleRegister(0x30, 2, new byte[] { 0x0A, 0x00, 0x14, 0x00 }), device));
            // Skips the report's first two bytes, then the frame: address, function 0x10, start
            // 0x0030, count 2, byte count 4, and data with each register's bytes swapped, 0A 00
            // becoming 00 0A.
            Assert.Equal(new byte[] { 0x60, 0x10, 0x00, 0x30, 0x00, 0x02, 0x04, 0x00, 0x0A, 0x00, 0x14 },
                device[0].Requests[0].Skip(2).Take(11).ToArray());

            ReadMultipleRegisterResponse read = Assert.IsType<ReadMultipleRegisterResponse>(
                AskHid(TransportTests.TwoRegisters(0x60), d => d.ReadMultipleRegister(0x30, 2)));
            // The read comes back in app order, 0A 00 14 00, the same bytes the write above was
            // given.
            Assert.Equal(new byte[] { 0x0A, 0x00, 0x14, 0x00 }, read.GetByteValues());
        }
    }
}
