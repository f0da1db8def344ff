/*
 * Sends requests as paced ASCII lines and reads back single text lines. CreateBytes appends an LRC
 * byte to the request frame. WriteData converts the result with ByteUtility.GetAsciiBytes, wraps
 * it in a colon and CR LF, and writes it one byte at a time with iCharDelay milliseconds after
 * each byte and iLineDelay after the line. ReadData reads one line and treats it either as
 * download data, decoded from hex with no check, or as a colon-framed reply whose last decoded
 * byte must equal the LRC of the others. GetResponse separately pulls the fields of a line tagged
 * ASCII from a seekable text stream, resuming at lOffset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using com.dalrodor.comm;
using com.dalrodor.nonmodbus;
using com.dalrodor.modbus.util;
using com.dalrodor.util;
using log4net;

namespace com.dalrodor.modbus
{
    class NonModbusAsciiSender : NonModbusSender
    {
        private static readonly ILog modbusAsciiSenderLogger = LogManager.GetLogger("ModbusAsciiSenderLogger");
        /// <summary>
        /// Millisecond pauses passed to Thread.Sleep in WriteData, one after each byte and one
        /// after the whole line.
        /// </summary>
        Int32 iCharDelay = 0;
        Int32 iLineDelay = 0;

        byte[] byteArrColon = new byte[] { 0x3a };
        byte[] byteArrNewLine = new byte[] { 0x0d, 0x0a };
        long lOffset = 0;

        internal NonModbusAsciiSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection, Int32 iCharDelay, Int32 iLineDelay) : base(objRequestBlockingCollection)
        {
            this.iCharDelay = iCharDelay;
            this.iLineDelay = iLineDelay;
        }

        internal override UInt16 GetTransactionIdentifier()
        {
            return 0;
        }

        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU)
        {
            var byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            var byteArrAsciiRequest = GetAsciiRequest(byteArrData);
            return byteArrAsciiRequest;
        }

        internal override void WriteData(Stream objOutputStream, byte[] byteArrDataToWrite)
        {
            byte[] byteArrAsciiData = ByteUtility.GetAsciiBytes(byteArrDataToWrite);
            byteArrAsciiData = ByteUtility.Combine(byteArrColon, byteArrAsciiData);
            byteArrDataToWrite = ByteUtility.Combine(byteArrAsciiData, byteArrNewLine);

            modbusAsciiSenderLogger.Info("@WriteData = ByteArrData To Write : " + ByteUtility.ByteArrayToString(byteArrDataToWrite));

            for (int i = 0; i < byteArrDataToWrite.Length; i++)
            {
                // Each byte is a separate Write followed by iCharDelay, so a 10-byte line with
                // iCharDelay 5 takes at least 50 ms plus iLineDelay.
                objOutputStream.Write(byteArrDataToWrite, i, 1);
                Thread.Sleep(iCharDelay);
            }
            Thread.Sleep(iLineDelay);
        }

        internal override byte[] ReadData(Stream objOutputStream)
        {
            // The line is read one byte at a time, so no bytes past it are taken from the stream.
            string strDataRead = ReadLineFromStream(objOutputStream);
            // Download lines carry no colon or LRC, so the whole line is decoded as it stands.
            if (CheckDownloadDataResponse(strDataRead))
            {
                var byteArrDataDownload = ByteUtility.GetByteArrayFromHexString(strDataRead);
                return byteArrDataDownload;
            }
            else
            {
                // The colon is stripped before decoding; if it is missing, the exception below
                // carries the whole line decoded instead.
                string substring = strDataRead.Substring(1);
                modbusAsciiSenderLogger.Info("@ReadData = Data Read(String) : " + substring);
                var byteArrDataFromLrcCom = ByteUtility.GetByteArrayFromHexString(substring);
                if (strDataRead[0] != ':')
                    throw new ModbusResponseCheckException(ByteUtility.GetByteArrayFromHexString(strDataRead), ModbusConstants.ExceptionCode.LRCColonMissMatch);

                // The last decoded byte is the received LRC and the rest is the data; only the
                // data is returned.
                byte[] byteArrData = new byte[byteArrDataFromLrcCom.Length - 1];
                System.Buffer.BlockCopy(byteArrDataFromLrcCom, 0, byteArrData, 0, byteArrData.Length);
                byte byteLrc = ModbusUtility.CalculateLrc(byteArrData);

                if (byteLrc != byteArrDataFromLrcCom[byteArrDataFromLrcCom.Length - 1])
                    throw new ModbusResponseCheckException(byteArrData, ModbusConstants.ExceptionCode.LRCMissMatch);

                return byteArrData;
            }

        }

        /// <summary>
        /// Returns the bytes before the next LF as UTF-8 with one trailing CR removed; an empty
        /// line gives an empty string, and null comes only when the stream ends before any byte.
        /// </summary>
        internal static string ReadLineFromStream(Stream objStream)
        {
            List<byte> lstLine = new List<byte>();
            int iByte;
            while ((iByte = objStream.ReadByte()) != -1 && iByte != 10)
                lstLine.Add((byte)iByte);
            if (iByte == -1 && lstLine.Count == 0)
                return null;
            if (lstLine.Count > 0 && lstLine[lstLine.Count - 1] == 13)
                lstLine.RemoveAt(lstLine.Count - 1);
            return Encoding.UTF8.GetString(lstLine.ToArray());
        }

        /// <summary>
        /// Treats as download data the exact line EOF, or a line ending in &gt; that starts with
        /// &lt; or has &lt; at index 3. The index check runs first, so any other line shorter than
        /// four characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        bool CheckDownloadDataResponse(string strResponse)
        {
            if (strResponse.Equals("EOF"))
                return true;
            if ((strResponse.Substring(3, 1).Equals("<") || strResponse.StartsWith("<")) && strResponse.EndsWith(">"))
                return true;
            return false;
        }

        internal byte[] GetAsciiRequest(byte[] byteArrRequest)
        {
            // The LRC is computed over the binary frame and appended as one more byte; the ASCII
            // conversion happens later in WriteData.
            byte byteLrc = ModbusUtility.CalculateLrc(byteArrRequest);
            byte[] byteArrLrc = new byte[1];
            byteArrLrc[0] = byteLrc;
            byte[] byteArrAsciiRequest = ByteUtility.Combine(byteArrRequest, byteArrLrc);
            return byteArrAsciiRequest;
        }

        /// <summary>
        /// Returns the joined fields 2, 3 and 4 as text and does not decode them. Returns null if no
        /// line starting with "ASCII" is found.
        /// </summary>
        internal string GetResponse(Stream objOutputStream)
        {
            List<byte> lstReadByte = new List<byte>();
            string strReadByte = "";
            objOutputStream.Seek(lOffset, SeekOrigin.Begin);
            int iChar;
            int iEndFlag = 0;
            while ((iChar = objOutputStream.ReadByte()) != -1)
            {
                lstReadByte.Add((byte)iChar);
                if (iEndFlag == 13 && iChar == 10)
                {
                    var bytearr = lstReadByte.ToArray();
                    lOffset += bytearr.Length;
                    strReadByte = Encoding.UTF8.GetString(bytearr);
                    if (strReadByte.Split(',')[0] == "ASCII")
                    {
                        break;
                    }
                    lstReadByte.Clear();
                    // Clearing here means that when no line is tagged the loop ends with an empty
                    // string, which the check below turns into null.
                    strReadByte = "";
                }
                iEndFlag = iChar;
            }
            // No line tagged ASCII: there is no response.
            if (strReadByte.Split(',')[0] != "ASCII")
                return null;
            // A tagged line needs at least five comma fields or these indexes throw; field 4 still
            // carries the line's CR LF.
            var Response = strReadByte.Split(',')[2];
            var ResponsePacket = strReadByte.Split(',')[3];
            var ResponseCheckSum = strReadByte.Split(',')[4];
            strReadByte = Response + ResponsePacket + ResponseCheckSum;
            return strReadByte;
        }
    }
}
