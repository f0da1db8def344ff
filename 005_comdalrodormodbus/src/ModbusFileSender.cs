using System;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;

using log4net;

using com.dalrodor.comm;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// This class is responsible for sending and receiving data using Modbus asynchronously (Non-Blocking)
    /// Application sends the request which is then queued.
    /// The class collects the request from the queue and takes it for processing.
    /// 
    /// Request is written to a log file
    /// Response is read from the stream
    /// Response is then posted back to the application
    /// </summary>
    internal class ModbusFileSender : ModbusSender
    {
        private byte[] byteArrColon = { 0x3A }; // Colon Character
        private byte[] byteArrNewLine = { 0x0D, 0x0A }; // New Line

        private long lOffset = 0;
        /// <summary>
        /// Hex text of the last request written; GetResponse matches lines against it and always
        /// clears it afterwards.
        /// </summary>
        private string strRequest = "";

        private System.IO.StreamWriter objReqResStream = null;

        internal ModbusFileSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection)
            : base(objRequestBlockingCollection) {}

        // Get the transaction IDentifier
        internal override ushort GetTransactionIdentifier()
        {
            return 0;
        }

        // Overriden : Create protocol specific request
        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            // No checksum is appended, so the logged text and the matched text are the plain
            // request frame.
            byte[] byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            return byteArrData;
        }

        // Overriden : Protocol specific data writing
        internal override void WriteData(System.IO.Stream objOutputStream,
                                          byte[] byteArrDataToWrite,
                                          ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            this.strRequest = ByteUtility.ByteArrayToString(byteArrDataToWrite);

            // Appends a timestamped line to Req_Res.log in the working directory; the stream
            // argument is not written to.
            using (StreamWriter w = File.AppendText("Req_Res.log"))
            {
                w.WriteLine(DateTime.Now.ToString("dd-MM-yy HH:mm:ss") + " : " + this.strRequest);
            }
        }

        // Overriden : protocol specific data reading
        internal override byte[] ReadData(System.IO.Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            string strLine = GetResponse(objOutputStream);
            byte[] byteArrData = ByteUtility.GetByteArrayFromHexString(strLine);

            return byteArrData;
        }

        // Finds the line whose first field is the last request and returns its second field
        internal string GetResponse(System.IO.Stream objOutputStream)
        {
            List<byte> lstBytes = new List<byte>();
            string strLine = "";

            try
            {
                // The offset is reset on every call, so the whole stream is scanned from the start
                // each time.
                lOffset = 0;
                objOutputStream.Seek(lOffset, SeekOrigin.Begin);

                int iValue;
                int iValuePrev = 0;

                while ((iValue = objOutputStream.ReadByte()) != -1)
                {
                    lstBytes.Add((byte)iValue);

                    if (iValuePrev == 13 && iValue == 10)
                    {
                        byte[] byteArrRcvd = lstBytes.ToArray();
                        lOffset = lOffset + byteArrRcvd.Length;

                        strLine = System.Text.Encoding.UTF8.GetString(byteArrRcvd);  

                        // Exact text comparison, so the first field must use the same format as
                        // ByteArrayToString; the first matching line wins.
                        if (strLine.Split(',')[0] == this.strRequest)
                            break;
                        else
                            strLine = "";

                        lstBytes.Clear();
                    }
                    iValuePrev = iValue;
                }

                // Returns field 1 of the matched line; with no match the result stays empty.
                if (strLine != "")
                    strLine = strLine.Split(',')[1];
            }
            catch (Exception) { }
            finally
            {
                // Cleared even after an exception so a stale request cannot match a later read.
                this.strRequest = "";
            }
            return strLine;
        }
    }
}
