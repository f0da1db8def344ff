/*
 * Builds RTU-style requests with a trailing CRC-16 and checks the CRC of replies. CreateBytes
 * appends two CRC bytes to the request frame, and WriteData writes the result in one call.
 * ReadData collects bytes until the stream ends or throws, then takes the last two as the CRC. It
 * throws ModbusResponseCheckException with RtuCRC16MissMatch if fewer than two bytes arrived or
 * the CRC differs, and otherwise returns the bytes before the CRC. GetResponse separately pulls
 * the fields of a line tagged RTU from a seekable text stream, resuming at lOffset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.dalrodor.comm;
using com.dalrodor.nonmodbus;
using com.dalrodor.modbus.util;
using com.dalrodor.util;
using log4net;

namespace com.dalrodor.modbus
{
    class NonModbusRtuSender : NonModbusSender
    {
        long lOffset = 0;
        internal NonModbusRtuSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
        {
        }

        internal override UInt16 GetTransactionIdentifier()
        {
            return 0;
        }

        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU)
        {
            var byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            string r = ByteUtility.ByteArrayToString(byteArrData);
            byte[] byteArrMessage = null;
            
            byteArrMessage = GetRtuRequest(byteArrData);
            
            return byteArrMessage;
        }

        internal override void WriteData(Stream objOutputStream, byte[] byteArrData)
        {            
            objOutputStream.Write(byteArrData, 0, byteArrData.Length);
        }

        internal override byte[] ReadData(Stream objOutputStream)
        {
            List<byte> lst = new List<byte>();

            // The read has no length limit: it stops only at end of stream or at any exception,
            // which is swallowed, and the bytes gathered so far are then checked.
            try
            {
                int ch;
                while ((ch = objOutputStream.ReadByte()) != -1)
                    lst.Add((byte)ch);
            }
            catch (Exception)
            {

            }
            byte[] byteArrTemp = lst.ToArray();
            if (byteArrTemp.Length < 2)
                throw new ModbusResponseCheckException(byteArrTemp, ModbusConstants.ExceptionCode.RtuCRC16MissMatch);
            
            byte[] byteArrData = new byte[byteArrTemp.Length - 2];
            System.Buffer.BlockCopy(byteArrTemp, 0, byteArrData, 0, byteArrData.Length);

            // The CRC is split high byte first and swapped unless bBigEndian is set, the same
            // order GetRtuRequest writes, so for a CRC of 0x1234 the default expects 34 12 at the
            // end.
            int iCRC16 = ModbusUtility.GetCrc16(byteArrData);
            byte[] byteArrCrc16 = new byte[2];
            byteArrCrc16[0] = (byte)(iCRC16 >> 8);
            byteArrCrc16[1] = (byte)iCRC16;
            if (ModbusConstants.bBigEndian == false)
            {
                byteArrCrc16 = ByteUtility.ReverseBytes(byteArrCrc16);
            }
            byte[] byteArrCheckSum = new byte[2];
            byteArrCheckSum[0] = byteArrTemp[byteArrTemp.Length - 2];
            byteArrCheckSum[1] = byteArrTemp[byteArrTemp.Length - 1];

            if (byteArrCrc16[0] != byteArrCheckSum[0] || byteArrCrc16[1] != byteArrCheckSum[1])
                throw new ModbusResponseCheckException(byteArrData, ModbusConstants.ExceptionCode.RtuCRC16MissMatch);
                
            // The returned data leaves out the two CRC bytes, so a two-byte reply with a matching
            // CRC gives an empty array.
            return byteArrData;
        }

        internal byte[] GetRtuRequest(byte[] byteArrData)
        {
            // The CRC covers the whole frame and is appended after it, so a 6-byte frame becomes 8
            // bytes.
            int iCrc16 = ModbusUtility.GetCrc16(byteArrData);
            byte[] byteArrCrc16 = new byte[2];
            byteArrCrc16[0] = (byte)(iCrc16 >> 8);
            byteArrCrc16[1] = (byte)iCrc16;
            if (ModbusConstants.bBigEndian == false)
            {
                byteArrCrc16 = ByteUtility.ReverseBytes(byteArrCrc16);
            }
            byte[] byteArrMessage = ByteUtility.Combine(byteArrData, byteArrCrc16);
            return byteArrMessage;
        }

        /// <summary>
        /// Starting at lOffset, reads CR LF terminated lines of a seekable stream and moves lOffset
        /// past each, until one has RTU as its first comma field. Fields 2, 3 and 4 of that line,
        /// field 4 still with its CR LF, are joined and passed to HexEncoding.GetBytes; a tagged
        /// line with fewer than five fields makes the indexes throw.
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
                    if (strReadByte.Split(',')[0] == "RTU")
                    {
                        break;
                    }
                    lstReadByte.Clear();
                }
                iEndFlag = iChar;
            }
            // No line tagged RTU: there is no response.
            if (strReadByte.Split(',')[0] != "RTU")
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
