/*
 * Builds Modbus requests as fixed 65-byte USB reports and reads replies of the same size.
 * CreateBytes places a zero byte, then a command byte chosen from the frame length, then the frame
 * itself; WriteData writes it unchanged. ReadData takes one 65-byte read and returns the bytes
 * after the first two. There is no transaction identifier, so GetTransactionIdentifier returns 0,
 * and GetResponse instead reads replies from lines tagged USB in a seekable text stream, resuming
 * at lOffset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.dalrodor.comm;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    class ModbusUsbSender : ModbusSender
    {
        long lOffset = 0;
        internal ModbusUsbSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
        {
        }

        internal override UInt16 GetTransactionIdentifier()
        {
            return 0;
        }

        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
        {
            var byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            string r = ByteUtility.ByteArrayToString(byteArrData);

            byte[] byteArrMessage = null;

            byteArrMessage = GetUsbRequest(byteArrData);

            return byteArrMessage;
        }

        internal override void WriteData(Stream objOutputStream, byte[] byteArrData, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {            
            objOutputStream.Write(byteArrData, 0, byteArrData.Length);
        }

        internal override byte[] ReadData(Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
        {
            byte[] byteArrData = new byte[65];
            // Whatever this single Read call fills is used; the rest of the 65-byte buffer stays
            // 0.
            objOutputStream.Read(byteArrData, 0, byteArrData.Length);

            byte byteCommand = byteArrData[1];
            byte[] byteArrResPacket = new byte[64];
            // Only 63 bytes are copied, from index 2 on, so the last byte of the 64-byte result is
            // always 0.
            System.Buffer.BlockCopy(byteArrData, 2, byteArrResPacket, 0, byteArrResPacket.Length - 1);


            return byteArrResPacket;
        }

        internal byte[] GetUsbRequest(byte[] byteArrData)
        {
            // Byte 0 stays 0 and byte 1 holds the command, so the frame starts at index 2; a frame
            // of more than 63 bytes does not fit and the copy throws IndexOutOfRangeException.
            byte[] byteArrMessageDepending64Bytes = new byte[65];
            byteArrMessageDepending64Bytes[0] = 0;
            byteArrMessageDepending64Bytes[1] = GetUsbCommand(byteArrData);
            for (int i = 0; i < byteArrData.Length; i++)
            {
                byteArrMessageDepending64Bytes[i + 2] = byteArrData[i];
            }

            return byteArrMessageDepending64Bytes;
        }

        internal byte GetUsbCommand(byte[] byteArrData)
        {
            // 0x81 is used for frames up to 63 bytes and for any over 255; 64 to 127 bytes give
            // 0x82, 128 to 191 give 0x83 and 192 to 255 give 0x84, so a 100-byte frame gets 0x82.
            byte byteCom = 0x81;
            if (byteArrData.Length > 63 && byteArrData.Length <= 127)
                byteCom = 0x82;
            else if (byteArrData.Length > 127 && byteArrData.Length <= 191)
                byteCom = 0x83;
            else if (byteArrData.Length > 191 && byteArrData.Length <= 255)
                byteCom = 0x84;

            return byteCom;
        }
        /// <summary>
        /// Starting at lOffset, reads CR LF terminated lines of a seekable stream and moves lOffset
        /// past each, until one has USB as its first comma field. Fields 2, 3 and 4 of that line
        /// are joined and passed to HexEncoding.GetBytes, and a tagged line with fewer than five
        /// fields makes the indexes throw.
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
                if (iEndFlag == 13 && iChar == 10)
                {
                    var bytearr = lstReadByte.ToArray();
                    lOffset += bytearr.Length;
                    strReadByte = Encoding.UTF8.GetString(bytearr);
                    if (strReadByte.Split(',')[0] == "USB")
                    {
                        break;
                    }
                    lstReadByte.Clear();
                }
                iEndFlag = iChar;
            }
            // No line tagged USB: there is no response.
            if (strReadByte.Split(',')[0] != "USB")
                return null;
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
