/*
 * Builds Modbus requests for TCP and reads and checks the replies. GetTcpIpRequest, called through
 * CreateBytes, takes a new transaction identifier from a counter shared by all instances. It puts
 * a six-byte header in front of the frame: identifier, protocol identifier 0 and length. In
 * NextGen mode it first wraps the frame in a byte count, a message identifier, an ASCII serial
 * number and a CRC, and keeps the serial number and identifier on the instance. ReadData reads a
 * header and payload with ReadFully, matches the transaction identifier and retries once through
 * ReadDataExtra on a mismatch; in NextGen mode it also checks length, serial number and CRC
 * against the values the last request kept. Because of that per-instance state, the request must
 * be built on the same instance before its reply is read, while GetResponse instead takes replies
 * from lines tagged TCPIP in a seekable text stream.
 */
using log4net;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using com.dalrodor.comm;
using com.dalrodor.modbus;
using com.dalrodor.modbus.util;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    class ModbusTcpIpSender: ModbusSender
    {
        private static readonly ILog modbusTcpIpSenderLogger = LogManager.GetLogger("ModbusTcpIpSenderLogger");

        /// <summary>
        /// Shared by every instance; each GetTcpIpRequest call increments it inside lock(this), so
        /// the first request gets 1, and in the default unchecked context it wraps from 65535 to 0.
        /// </summary>
        static ushort usTransactionIdentifier = 0;
        /// <summary>
        /// Identifier of this instance's most recent request; GetTransactionIdentifier returns it
        /// and ReadData and ReadDataExtra compare the reply's first two bytes against it.
        /// </summary>
        ushort usThisTransactionIdentifier = 0;
		/// <summary>
		/// Serial number and message identifier of the last NextGen request, set by GetTcpIpRequest
		/// and compared by ReadData with bytes 2 to 9 and byte 1 of the reply.
		/// </summary>
		string strSerialNumber = "";
		Int32 iIdentifier = 0;
        /// <summary>
        /// Stream position where GetResponse resumes; it grows by each complete line read and
        /// nothing in this class resets it.
        /// </summary>
        long lOffset = 0;
        /// <summary>
        /// Guard flags for the nested reads in ReadData: the first says a discard loop is running,
        /// the second tells that loop to read one more frame.
        /// </summary>
        bool bDiscardingFrame = false;
        bool bDiscardAnotherFrame = false;
        internal ModbusTcpIpSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
        {
            modbusTcpIpSenderLogger.Info("@ModbusTcpIpSender, instance created");
        }

        internal override UInt16 GetTransactionIdentifier()
        {
            return usThisTransactionIdentifier;
        }

        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            // Besides building bytes, this allocates a new transaction identifier and, for
            // NextGen, stores the serial number and identifier that ReadData checks.
            var byteArrData = GetTcpIpRequest(objDalrodorModbusPDU, objConnectionInfo);
            return byteArrData;
        }

        internal override void WriteData(Stream objOutputStream, byte[] byteArrData, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            modbusTcpIpSenderLogger.Info("@WriteData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", before Write, byteArrData: " + ByteUtility.ByteArrayToString(byteArrData));
            objOutputStream.Write(byteArrData, 0, byteArrData.Length);
            modbusTcpIpSenderLogger.Info("@WriteData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", after Write, byteArrData: " + ByteUtility.ByteArrayToString(byteArrData));
        }

        /// <summary>
        /// Returns null when the header or payload read is short or throws. Returns null when a NextGen
        /// check fails. Otherwise returns the bytes after the six-byte header, with the NextGen
        /// framing stripped.
        /// </summary>
        internal override byte[] ReadData(Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            //Read MBAP Header
            byte[] byteArrMbapHeader = new byte[6];
            try
            {
                // Reads are repeated until all six bytes arrive; a short header is rejected.
                int iMBAPHeaderLength = ReadFully(objOutputStream, byteArrMbapHeader);
                modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MBAP Read Length : " + iMBAPHeaderLength);
                if (iMBAPHeaderLength < byteArrMbapHeader.Length)
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                modbusTcpIpSenderLogger.Error("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(MBAPHeaderRead) : " + exc.ToString());
                return null;
            }

            // Bytes 4 and 5 of the header hold the length of what follows. BitConverter reads in
            // machine order, so on a little-endian machine the reversal under bBigEndian turns
            // header bytes 00 0C into 12.
            byte[] byteArrTemp = new byte[2];
            byteArrTemp[0] = byteArrMbapHeader[4];
            byteArrTemp[1] = byteArrMbapHeader[5];
            if (ModbusConstants.bBigEndian)
            {
                byteArrTemp = ByteUtility.ReverseBytes(byteArrTemp);
            }

            UInt16 iMessageLength = BitConverter.ToUInt16(byteArrTemp, 0);

            modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MBAP Header : " + ByteUtility.ByteArrayToString(byteArrMbapHeader));
            modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MessageLength : " + iMessageLength);

            // A length of 0 gives an empty buffer; ReadFully then returns 0 at once and the read
            // counts as complete.
            byte[] byteArrData = new byte[iMessageLength];

            try
            {
                // Reads are repeated until the buffer is full; a short or failed read gives null.
                if (ReadFully(objOutputStream, byteArrData) < byteArrData.Length)
                {
                    return null;
                }
                modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Read ByteArray : " + ByteUtility.ByteArrayToString(byteArrData));
            }
            catch (Exception exc)
            {
                modbusTcpIpSenderLogger.Error("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(DataRead) : " + exc.ToString());
                return null;
            }

            // The header is joined back to the payload so the identifier check can read bytes 0
            // and 1 and the payload can be cut from offset 6.
            byte[] byteArrResponse = ByteUtility.Combine(byteArrMbapHeader, byteArrData);

            var usThisTransactionIdentifier = GetTransactionIdentifier();
            // The expected identifier is encoded the same way GetTcpIpRequest encoded it, so on a
            // little-endian machine with bBigEndian set, identifier 1 is compared as 00 01.
            var byteTransaactionIdentifier = BitConverter.GetBytes(usThisTransactionIdentifier);
            if (ModbusConstants.bBigEndian)
            {
                byteTransaactionIdentifier = ByteUtility.ReverseBytes(byteTransaactionIdentifier);
            }

            var byteArrPacket = ByteUtility.GetTruncatedBytesStartFrom(byteArrResponse, 6, byteArrResponse.Length - 6);
            // On a mismatch this frame is dropped and exactly one more frame is read;
            // ReadDataExtra throws if that one also mismatches. A null or a non-NextGen reply from
            // it is returned as is, while a NextGen reply goes on to the checks below.
            if (byteTransaactionIdentifier[0] != byteArrResponse[0] || byteTransaactionIdentifier[1] != byteArrResponse[1])
            {
                byteArrPacket = ReadDataExtra(objOutputStream, objConnectionInfo, objDalrodorModbusPDU);
                if (byteArrPacket == null || objConnectionInfo.GetCommunicationType() != enumCommunicationType.NextGen)
                {
                    return byteArrPacket;
                }
            }
            { 
                if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.NextGen)
                {
                    // Twelve bytes is the smallest NextGen packet: count and identifier (2),
                    // serial number (8) and CRC (2) around an empty payload.
                    if (byteArrPacket.Length < 12)
                    {
                        modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Recived Data Length less then 12. Length : " + byteArrPacket.Length);
                        return null;
                    }

                    // Byte 0 is the total count of the packet; being one byte, it can only match
                    // packets of up to 255 bytes.
                    int iTotalLength = byteArrPacket[0];
                    if (iTotalLength != byteArrPacket.Length)
                    {
                        modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", No of Bytes not match with real byte count. No Of RF bytes : " + iTotalLength + ", ByteArr Length : " + byteArrPacket.Length);
                        return null;
                    }

                    int iIdentifier = byteArrPacket[1];
                    // A reply whose identifier equals the request's makes this call read and drop
                    // the frames that follow. Each nested ReadData that also sees the identifier
                    // sets bDiscardAnotherFrame, so the loop reads again; the loop ends at the
                    // first nested frame with another identifier or one that fails an earlier
                    // check. The finally block clears both flags even when a nested read throws,
                    // and this frame itself is still checked and returned below.
                    if (this.iIdentifier == iIdentifier)
                    {
                        if (bDiscardingFrame)
                        {
                            bDiscardAnotherFrame = true;
                        }
                        else
                        {
                            bDiscardingFrame = true;
                            try
                            {
                                do
                                {
                                    bDiscardAnotherFrame = false;
                                    ReadData(objOutputStream, objConnectionInfo, objDalrodorModbusPDU);
                                } while (bDiscardAnotherFrame);
                            }
                            finally
                            {
                                bDiscardingFrame = false;
                                bDiscardAnotherFrame = false;
                            }
                        }
                    }

                    // Bytes 2 to 9 are the serial number; eight ASCII bytes decode to eight
                    // characters, so only a stored serial number of exactly eight characters can
                    // match.
                    var byteArrSN = ByteUtility.GetTruncatedBytesStartFrom(byteArrPacket, 2, 8);
                    var strSN = System.Text.Encoding.ASCII.GetString(byteArrSN);


                    if (strSerialNumber != strSN)
                    {
                        modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Serial Number does not match. Device Serial Number : " + strSerialNumber + ", Response Serial Number : " + strSN);
                        return null;
                    }
                    // The last two bytes are the received CRC, compared with one computed over
                    // everything before them.
                    var byteArrCrc16 = ByteUtility.GetTruncatedBytesStartFrom(byteArrPacket, byteArrPacket.Length - 2, 2);
                    // The CRC is computed and ordered as CreateBytes does for the request.
                    byte[] byteArrCalcCrc16 = GetNextGenCrc16(ByteUtility.GetTruncatedBytes(byteArrPacket, byteArrPacket.Length - 2));
                    if (byteArrCalcCrc16[0] != byteArrCrc16[0] || byteArrCalcCrc16[1] != byteArrCrc16[1])
                    {
                        modbusTcpIpSenderLogger.Info("@ReadData, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", CRC does not match. Response CRC : " + ByteUtility.ByteArrayToString(byteArrCrc16));
                        return null;
                    }
                    // The payload lies between the serial number and the two-byte CRC.
                    var byteArrResPacket = ByteUtility.GetTruncatedBytesStartFrom(byteArrPacket, 10, byteArrPacket.Length -12);
                    return byteArrResPacket;
                }
                else
                    return byteArrPacket;
            }
        }

        /// <summary>
        /// The two CRC bytes of a NextGen packet: split high byte first, then swapped unless
        /// bBigEndian is set, so the CRC byte order is the opposite of the header byte order.
        /// </summary>
        private static byte[] GetNextGenCrc16(byte[] byteArrData)
        {
            int iCrc16 = ModbusUtility.GetCrc16(byteArrData);
            // For a CRC of 0x1234 this gives 12 34, reversed to 34 12 when bBigEndian is false.
            byte[] byteArrCrc16 = new byte[] { (byte)(iCrc16 >> 8), (byte)iCrc16 };
            if (ModbusConstants.bBigEndian == false)
            {
                byteArrCrc16 = ByteUtility.ReverseBytes(byteArrCrc16);
            }
            return byteArrCrc16;
        }

        /// <summary>
        /// Reads one more header and payload the same way ReadData does, but treats a transaction
        /// identifier mismatch as fatal, throwing ModbusResponseCheckException with
        /// TransactionIdentifierMissMatch and the payload. It returns null on a short or failed
        /// read, and otherwise the bytes after the six-byte header with no NextGen checks, which
        /// ReadData applies itself.
        /// </summary>
        internal byte[] ReadDataExtra(Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            //Read MBAP Header
            byte[] byteArrMbapHeader = new byte[6];
            try
            {
                int iMBAPHeaderLength = ReadFully(objOutputStream, byteArrMbapHeader);
                modbusTcpIpSenderLogger.Info("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MBAP Read Length : " + iMBAPHeaderLength);
                if (iMBAPHeaderLength < byteArrMbapHeader.Length)
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                modbusTcpIpSenderLogger.Error("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(MBAPHeaderRead) : " + exc.ToString());
                return null;
            }

            byte[] byteArrTemp = new byte[2];
            byteArrTemp[0] = byteArrMbapHeader[4];
            byteArrTemp[1] = byteArrMbapHeader[5];
            if (ModbusConstants.bBigEndian)
            {
                byteArrTemp = ByteUtility.ReverseBytes(byteArrTemp);
            }

            UInt16 iMessageLength = BitConverter.ToUInt16(byteArrTemp, 0);

            modbusTcpIpSenderLogger.Info("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MBAP Header : " + ByteUtility.ByteArrayToString(byteArrMbapHeader));
            modbusTcpIpSenderLogger.Info("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", MessageLength : " + iMessageLength);

            byte[] byteArrData = new byte[iMessageLength];

            try
            {
                if (ReadFully(objOutputStream, byteArrData) < byteArrData.Length)
                {
                    return null;
                }
                modbusTcpIpSenderLogger.Info("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Read ByteArray : " + ByteUtility.ByteArrayToString(byteArrData));
            }
            catch (Exception exc)
            {
                modbusTcpIpSenderLogger.Error("@ReadDataExtra, IpAddress: " + objConnectionInfo.IpAddress + ", DeviceAddress: " + objDalrodorModbusPDU.GetDeviceAddress() + ", Exception(DataRead) : " + exc.ToString());
                return null;
            }

            byte[] byteArrResponse = ByteUtility.Combine(byteArrMbapHeader, byteArrData);

            var usThisTransactionIdentifier = GetTransactionIdentifier();
            var byteTransaactionIdentifier = BitConverter.GetBytes(usThisTransactionIdentifier);
            if (ModbusConstants.bBigEndian)
            {
                byteTransaactionIdentifier = ByteUtility.ReverseBytes(byteTransaactionIdentifier);
            }

            var byteArrPacket = ByteUtility.GetTruncatedBytesStartFrom(byteArrResponse, 6, byteArrResponse.Length - 6);
            if (byteTransaactionIdentifier[0] != byteArrResponse[0] || byteTransaactionIdentifier[1] != byteArrResponse[1])
            {
                throw new ModbusResponseCheckException(byteArrPacket, ModbusConstants.ExceptionCode.TransactionIdentifierMissMatch);
            }

            return byteArrPacket;
        }

        /// <summary>
        /// Reads until the buffer is full from iTotal on, or the stream ends; returns the bytes now
        /// in the buffer.
        /// </summary>
        internal static int ReadFully(Stream objStream, byte[] byteArrBuffer, int iTotal = 0)
        {
            while (iTotal < byteArrBuffer.Length)
            {
                int iRead = objStream.Read(byteArrBuffer, iTotal, byteArrBuffer.Length - iTotal);
                // Stream.Read returns 0 at end of stream, so breaking here returns the short count
                // instead of looping forever; callers compare it with the buffer length.
                if (iRead <= 0)
                {
                    break;
                }
                iTotal += iRead;
            }
            return iTotal;
        }

        /// <summary>
        /// Builds the full TCP request: a six-byte header (transaction identifier, protocol
        /// identifier 0, length) followed by the request frame, or in NextGen mode by the wrapped
        /// NextGen message, whose length then goes into the header.
        /// </summary>
        internal byte[] GetTcpIpRequest(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            byte[] byteArrData = objDalrodorModbusPDU.GetRequestFrame();

            UInt16 iTransactionIdentifier = 0;
            // The shared counter is bumped and copied into this instance in one step, so ReadData
            // later expects the identifier that went into this request.
            lock (this)
            { 
                usTransactionIdentifier++;
                iTransactionIdentifier = usTransactionIdentifier;
                usThisTransactionIdentifier = iTransactionIdentifier;
            }


            UInt16 usProtocolIdentifier = 0;
            UInt16 usLength = Convert.ToUInt16(byteArrData.Length);
			byte[] byteArrMessage = null;
            if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.NextGen)
            {
                // Kept for ReadData, which rejects a reply with another serial number and drops
                // the frames after a reply that echoes this identifier.
                strSerialNumber = objDalrodorModbusPDU.GetSerialNumber();
                iIdentifier = objDalrodorModbusPDU.GetIdentifier();
                byte[] byteArrSerialNumber = Encoding.ASCII.GetBytes(objDalrodorModbusPDU.GetSerialNumber());
                byte[] byteArrByteCountAndMessageType = new byte[2];
                // The count covers itself and the identifier byte, the serial number, the frame
                // and the CRC; an 8-character serial number and a 6-byte frame give 2 + 8 + 6 + 2
                // = 18. The byte cast keeps only the low eight bits, so counts over 255 do not
                // fit.
                int iTotalPacketBCount = 2 + byteArrSerialNumber.Length + byteArrData.Length + 2;
                byteArrByteCountAndMessageType[0] = (byte)iTotalPacketBCount;
                byteArrByteCountAndMessageType[1] = (byte)objDalrodorModbusPDU.GetIdentifier();
                byte[] byteArrByteCountMessageTypeSerialNumberAndData = ByteUtility.Combine(byteArrByteCountAndMessageType, byteArrSerialNumber, byteArrData);
                // The CRC covers count, identifier, serial number and frame, the same span
                // ReadData checks on the reply.
                byte[] byteArrCrc16 = GetNextGenCrc16(byteArrByteCountMessageTypeSerialNumberAndData);

                byteArrMessage = ByteUtility.Combine(byteArrByteCountMessageTypeSerialNumberAndData, byteArrCrc16);
                usLength = Convert.ToUInt16(byteArrMessage.Length);
            }

            // BitConverter gives machine order; the reversal under bBigEndian mirrors the decoding
            // in ReadData, so on a little-endian machine identifier 1 becomes 00 01.
            byte[] byteArrTransactionIdentifier = BitConverter.GetBytes(iTransactionIdentifier);
			byte[] byteArrProtocolIdentifier = BitConverter.GetBytes(usProtocolIdentifier);
            byte[] byteArrMessageLength = BitConverter.GetBytes(usLength);
            if (ModbusConstants.bBigEndian)
            {
                byteArrTransactionIdentifier = ByteUtility.ReverseBytes(byteArrTransactionIdentifier);
                byteArrProtocolIdentifier = ByteUtility.ReverseBytes(byteArrProtocolIdentifier);
                byteArrMessageLength = ByteUtility.ReverseBytes(byteArrMessageLength);
            }
            
            byte[] byteArrTransactionIdentifierStart = ByteUtility.Combine(byteArrTransactionIdentifier, byteArrProtocolIdentifier, byteArrMessageLength);
            byte[] byteArrRequest = null;
            if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.NextGen)
            {
                byteArrRequest = ByteUtility.Combine(byteArrTransactionIdentifierStart, byteArrMessage);
            }
            else
            {
                byteArrRequest = ByteUtility.Combine(byteArrTransactionIdentifierStart, byteArrData);
            }

            return byteArrRequest;
        }
        /// <summary>
        /// Starting at lOffset, looks in a seekable text stream for the next CR LF terminated line
        /// whose first comma field is TCPIP. lOffset grows by every full line read, tagged or not,
        /// so the next call starts after the line just used; a trailing line without CR LF is not
        /// counted.
        /// </summary>
        internal byte[] GetResponse(Stream objOutputStream)
        {
            List<byte> lstReadByte = new List<byte>();
            string strReadByte = "";
            objOutputStream.Seek(lOffset, SeekOrigin.Begin);
            int iChar;
            int iEndFlag = 0;
            while ((iChar = objOutputStream.ReadByte()) != -1)
            {
                lstReadByte.Add((byte)iChar);
                // A line ends only on CR followed by LF; iEndFlag holds the previous byte.
                if (iEndFlag == 13 && iChar == 10)
                {
                    var bytearr = lstReadByte.ToArray();
                    lOffset += bytearr.Length;
                    strReadByte = Encoding.UTF8.GetString(bytearr);
                    if (strReadByte.Split(',')[0] == "TCPIP")
                    {
                        break;
                    }
                    lstReadByte.Clear();
                }
                iEndFlag = iChar;
            }
            // No line tagged TCPIP: there is no response.
            if (strReadByte.Split(',')[0] != "TCPIP")
                return null;
            // A tagged line needs at least five comma fields, or these indexes throw
            // IndexOutOfRangeException. Fields 2, 3 and 4 are joined and passed to
            // HexEncoding.GetBytes, and field 4 still carries the line's CR LF.
            var Response = strReadByte.Split(',')[2];
            var ResponsePacket = strReadByte.Split(',')[3];
            var ResponseCheckSum = strReadByte.Split(',')[4];
            strReadByte = Response + ResponsePacket + ResponseCheckSum;

            int iNoOfChars;
            byte[] buffer = HexEncoding.GetBytes(strReadByte, out iNoOfChars);
            return buffer;
        }
    }
}
