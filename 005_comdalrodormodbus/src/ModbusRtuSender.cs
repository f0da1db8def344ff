using System;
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
    internal class ModbusRtuSender : ModbusSender
    {
        private long lOffset = 0;

        internal ModbusRtuSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection)
            : base(objRequestBlockingCollection)
        {
        }

        // Get the transactin IDentifier
        internal override ushort GetTransactionIdentifier()
        {
            return 0;
        }

        // Overriden : Create protocol specific request
        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            byte[] byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            string str = com.dalrodor.util.ByteUtility.ByteArrayToString(byteArrData);
            byte[] byteArrRequest = null;
            byteArrRequest = GetRtuRequest(byteArrData);
            return byteArrRequest;
        }

        // Overriden : Protocol specific data writing
        internal override void WriteData(System.IO.Stream objOutputStream, byte[] byteArrData, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            objOutputStream.Write(byteArrData, 0, byteArrData.Length);
        }

        // Overriden : protocol specific data reading
        internal override byte[] ReadData(System.IO.Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            List<byte> lstBytes = new List<byte>();
            try
            {
                int data;

                while ((data = objOutputStream.ReadByte()) != -1)
                    lstBytes.Add((byte)data);
            }
            catch (Exception) { }

            byte[] byteArrData = lstBytes.ToArray();

            if (byteArrData.Length < 2)
                throw new ModbusResponseCheckException(byteArrData, ModbusConstants.ExceptionCode.RTU_CHECKSUM_ERROR);

            // strip the 2 byte crc
            byte[] byteArrFrame = new byte[byteArrData.Length - 2];
            System.Buffer.BlockCopy(byteArrData, 0, byteArrFrame, 0, byteArrFrame.Length);

            int iCrc = ModbusUtility.GetCrc16(byteArrFrame); // calculate crc from the byte arr

            byte[] byteArrCalcCrc = new byte[2];
            byteArrCalcCrc[0] = (byte)(iCrc >> 8);
            byteArrCalcCrc[1] = (byte)(iCrc);
            if (!ModbusConstants.bBigEndian)
            {
                byteArrCalcCrc = ByteUtility.ReverseBytes(byteArrCalcCrc);
            }

            byte[] byteArrRecCrc = new byte[2];
            byteArrRecCrc[0] = byteArrData[byteArrData.Length - 2];
            byteArrRecCrc[1] = byteArrData[byteArrData.Length - 1];


            if (byteArrCalcCrc[0] != byteArrRecCrc[0] || byteArrCalcCrc[1] != byteArrRecCrc[1])
                throw new ModbusResponseCheckException(byteArrFrame, ModbusConstants.ExceptionCode.RTU_CHECKSUM_ERROR);

            return byteArrFrame;
        }

        /// <summary>
        /// Add the Checksum to the request
        /// </summary>
        /// <param name="byteArrData"></param>
        /// <returns></returns>
        internal byte[] GetRtuRequest(byte[] byteArrData)
        {
            int iCrc = ModbusUtility.GetCrc16(byteArrData); // calculate crc from the byte arr

            byte[] byteArrCalcCrc = new byte[2];
            byteArrCalcCrc[0] = (byte)(iCrc >> 8);
            byteArrCalcCrc[1] = (byte)(iCrc);
            if (!ModbusConstants.bBigEndian)
            {
                byteArrCalcCrc = ByteUtility.ReverseBytes(byteArrCalcCrc);
            }

            byte[] byteArrRequest = ByteUtility.Combine(byteArrData, byteArrCalcCrc);

            return byteArrRequest;
        }

        internal byte[] GetResponse(System.IO.Stream objOutputStream)
        {
            List<byte> lstBytes = new List<byte>();
            string strLine = "";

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

                    if (strLine.Split(',')[0] == "RTU")
                        break;
                    lstBytes.Clear();
                }
                iValuePrev = iValue;
            }

            // No line tagged RTU: there is no response.
            if (strLine.Split(',')[0] != "RTU")
                return null;

            string slaveID = strLine.Split(',')[2];
            string functionCode = strLine.Split(',')[3];
            string messageData = strLine.Split(',')[4];

            strLine = slaveID + functionCode + messageData;

            int pos = 0;
            byte[] byteArr = HexEncoding.GetBytes(strLine, out pos);
            return byteArr;
        }
    }
}
