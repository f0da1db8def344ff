/*
 * Builds and exchanges Modbus ASCII frames over a stream, working with the base sender's request
 * queue. CreateBytes appends an LRC byte to the PDU's request frame. WriteData turns that frame
 * into ASCII text framed by a colon and CR LF, then writes it one byte at a time with configured
 * pauses. ReadData reads one line back, checks the leading colon and the LRC, and returns the
 * frame without the LRC. GetResponse scans a seekable stream of comma-separated lines and keeps in
 * lOffset how far it has read between calls.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;

using log4net;

using com.dalrodor.comm;
using com.dalrodor.util;
using com.dalrodor.modbus.util;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// This class is responsible for sending and receiving data using Modbus asynchronously (Non-Blocking)
    /// Application sends the request which is then queued.
    /// The class collects the request from the queue and takes it for processing.
    /// 
    /// Request is sent over the stream (can be a IP/Serial stream)
    /// Request is processed by panel
    /// Response is then posted back to the application
    /// </summary>
    internal class ModbusAsciiSender : ModbusSender
    {
        private static readonly ILog modbusAsciiSenderLogger = LogManager.GetLogger("ModbusAsciiSenderLogger");

        /// <summary>
        /// Milliseconds slept after each byte is written; iLineDelay below is slept once after the
        /// whole frame.
        /// </summary>
        private int iCharDelay = 0;
        private int iLineDelay = 0;

        private byte[] byteArrColon = { 0x3A }; // Colon Character
        private byte[] byteArrNewLine = { 0x0D, 0x0A }; // New Line

        /// <summary>
        /// Stream position where the next GetResponse call begins. It is advanced past every
        /// complete CR LF line read, so lines already consumed are not scanned again.
        /// </summary>
        private long lOffset = 0;

        internal ModbusAsciiSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection, int iCharDelay, int iLineDelay)
            : base(objRequestBlockingCollection)
        {
            this.iCharDelay = iCharDelay;
            this.iLineDelay = iLineDelay;
        }

        // Get the transaction IDentifier
        internal override ushort GetTransactionIdentifier()
        {
            // ASCII framing here carries no transaction identifier, so the value is always 0.
            return 0;
        }

        // Overriden : Create protocol specific request
        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            byte[] byteArrData = objDalrodorModbusPDU.GetRequestFrame();

            byte[] byteArrRequest = GetAsciiRequest(byteArrData);

            return byteArrRequest;
        }

        // Overriden : Protocol specific data writing
        internal override void WriteData(System.IO.Stream objOutputStream,
                                            byte[] byteArrDataToWrite,
                                            ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            byte[] byteArrAsciiData = ByteUtility.GetAsciiBytes(byteArrDataToWrite);

            byteArrAsciiData = ByteUtility.Combine(byteArrColon, byteArrAsciiData);

            byteArrDataToWrite = ByteUtility.Combine(byteArrAsciiData, byteArrNewLine);
            modbusAsciiSenderLogger.Info("@WriteData = ByteArrData To Write : " + ByteUtility.ByteArrayToString(byteArrDataToWrite));

            // write the data using the stream
            for (int idx = 0; idx < byteArrDataToWrite.Length; idx++)
            {
                // Writing a single byte per call is what lets iCharDelay space out the characters.
                // For example, 17 bytes with iCharDelay 2 sleep 34 ms in total before the final
                // iLineDelay.
                objOutputStream.Write(byteArrDataToWrite, idx, 1);
                System.Threading.Thread.Sleep(iCharDelay);
            }
            System.Threading.Thread.Sleep(iLineDelay);
        }

        // Overriden : protocol specific data reading
        internal override byte[] ReadData(System.IO.Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            string s = NonModbusAsciiSender.ReadLineFromStream(objOutputStream);
            // The first character is dropped before hex parsing and is checked for ':' only
            // afterwards.
            string strData = s.Substring(1);
            modbusAsciiSenderLogger.Info("@ReadData = Data Read(String) : " + strData);

            byte[] byteArrData = ByteUtility.GetByteArrayFromHexString(strData);

            if (s[0] != ':')
                throw new ModbusResponseCheckException(ByteUtility.GetByteArrayFromHexString(s), ModbusConstants.ExceptionCode.ASCII_FRAME_ERROR);

            if (byteArrData.Length < 1)
                throw new ModbusResponseCheckException(byteArrData, ModbusConstants.ExceptionCode.ASCII_FRAME_ERROR);

            // The last parsed byte is the received LRC. For example, three parsed bytes give a
            // two-byte frame, whose computed LRC must equal the third byte.
            byte[] byteArrDataWOLrc = new byte[byteArrData.Length - 1];
            System.Buffer.BlockCopy(byteArrData, 0, byteArrDataWOLrc, 0, byteArrDataWOLrc.Length);

            byte byteCalcLrc = ModbusUtility.CalculateLrc(byteArrDataWOLrc);

            if (byteCalcLrc != byteArrData[byteArrData.Length - 1])
                throw new ModbusResponseCheckException(byteArrDataWOLrc, ModbusConstants.ExceptionCode.ASCII_CHECKSUM_ERROR);

            return byteArrDataWOLrc;
        }

        /// <summary>
        /// Add the Checksum to the request
        /// </summary>
        /// <param name="byteArrRequest"></param>
        /// <returns></returns>
        internal byte[] GetAsciiRequest(byte[] byteArrRequest)
        {
            // The LRC is appended as one raw byte. Conversion to ASCII text and the colon and CR
            // LF framing happen later in WriteData.
            byte lrc = ModbusUtility.CalculateLrc(byteArrRequest);
            byte[] lrcBytes = new byte[1];
            lrcBytes[0] = lrc;

            byte[] byteArrAsciiRequestFrame = ByteUtility.Combine(byteArrRequest, lrcBytes);

            return byteArrAsciiRequestFrame;
        }

        internal string GetResponse(System.IO.Stream objOutputStream)
        {
            List<byte> lstBytes = new List<byte>();
            string strLine = "";

            // Seeking requires a seekable stream, and it resumes reading after the lines taken by
            // earlier calls.
            objOutputStream.Seek(lOffset, SeekOrigin.Begin);

            int iValue;
            int iValuePrev = 0;

            while ((iValue = objOutputStream.ReadByte()) != -1)
            {
                lstBytes.Add((byte)iValue);

                // A line ends at CR followed by LF. The collected bytes, and so strLine, include
                // that CR LF.
                if (iValuePrev == 13 && iValue == 10)
                {
                    byte[] byteArrRcvd = lstBytes.ToArray();
                    lOffset = lOffset + byteArrRcvd.Length;

                    strLine = System.Text.Encoding.UTF8.GetString(byteArrRcvd);

                    // Lines whose first field is not ASCII are discarded and collection restarts.
                    // Bytes after the last CR LF are not added to lOffset, so a partial line is
                    // read again on the next call.
                    if (strLine.Split(',')[0] == "ASCII")                       
                        break;
                    lstBytes.Clear();
                }

                iValuePrev = iValue;
            }

            // No line tagged ASCII: there is no response.
            if (strLine.Split(',')[0] != "ASCII")
                return null;

            // Fields 2, 3 and 4 are concatenated, and field 1 is ignored, so a tagged line needs
            // at least five comma fields. When field 4 is the last field, it keeps the line's
            // trailing CR LF.
            string slaveID = strLine.Split(',')[2];
            string functionCode = strLine.Split(',')[3];
            string messageData = strLine.Split(',')[4];

            strLine = slaveID + functionCode + messageData;
            return strLine;
        }
    }
}
