/*
 * Frames requests for a USB link as fixed 65-byte writes: a zero byte, then a command byte chosen
 * from the frame length, then the Modbus frame from index 2. Replies are read at the same size and
 * their first two bytes are dropped. There is no transaction identifier, so
 * GetTransactionIdentifier always returns 0.
 */
using System;
using System.Net.Sockets;
using System.Collections.Concurrent;
using System.IO;
using com.dalrodor.modbus;
using com.dalrodor.comm;
using com.dalrodor.util;

namespace com.dalrodor.modbus {
   /// <summary>
   /// Send the Modbus over USB Request to the Slave/Server and return it's response Object
   /// </summary>

   class ModbusUsbSender : ModbusSender
   {

      //Constructor
      internal ModbusUsbSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
      {
      }

      internal override ushort GetTransactionIdentifier()
      {
         return 0;
      }

       internal override Byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU, ConnectionInfo objConnectionInfo)
       {
           Byte[] byteArrRequest = objDalrodorModbusPDU.GetRequestFrame();
           string s = ByteUtility.ByteArrayToString(byteArrRequest);
           Byte[] byteArrRequestUsb = null;
           byteArrRequestUsb = GetUsbRequest(byteArrRequest);
           return byteArrRequestUsb;
       }
       internal override void WriteData(Stream objOutputStream, byte[] byteArrData, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
         {
            objOutputStream.Write(byteArrData, 0, byteArrData.Length);
        }

      internal override byte[] ReadData(System.IO.Stream objOutputStream, ConnectionInfo objConnectionInfo, DalrodorModbusPDU objDalrodorModbusPDU)
      {
         // One Read into a 65-byte buffer. Bytes 2 to 63 become the first 62 bytes of a 64-byte
         // result, whose last two bytes stay zero, and recvBuf[64] is never copied.
         byte[] recvBuf = new byte[65];
         objOutputStream.Read(recvBuf, 0, recvBuf.Length);
         byte c = recvBuf[1];
         Byte[] result = new byte[64];
         System.Buffer.BlockCopy(recvBuf, 2, result, 0, result.Length - 2);
         return result;
      }

      internal byte[] GetUsbRequest(byte[] byteArrData)
      {
         // The frame must be at most 63 bytes, because it starts at index 2 of the 65-byte buffer;
         // a longer one runs past the end and throws IndexOutOfRangeException. Unused tail bytes
         // stay zero.
         byte[] outArray = new byte[65];
         outArray[0] = 0x00;
         outArray[1] = GetUsbCommand(byteArrData);
         for (int i = 0; i < byteArrData.Length; i++)
         {
            outArray[i + 2] = byteArrData[i];
         }
         return outArray;
      }

      internal byte GetUsbCommand(byte[] byteArrData)
      {
         // One command value per 64-byte band of frame length: 0 to 63 bytes give 0x81, 64 to 127
         // give 0x82, and so on up to 0x88 for 448 to 511, while longer frames fall back to 0x81.
         // Example: a 100-byte frame gives 0x82.
         byte cmd = (byte)0x81;
         if (byteArrData.Length > 63 && byteArrData.Length <= 127)
            cmd = (byte)0x82;
         else if (byteArrData.Length > 127 && byteArrData.Length <= 191)
            cmd = (byte)0x83;
         else if (byteArrData.Length > 191 && byteArrData.Length <= 255)
            cmd = (byte)0x84;
         else if (byteArrData.Length > 255 && byteArrData.Length <= 319)
            cmd = (byte)0x85;
         else if (byteArrData.Length > 319 && byteArrData.Length <= 383)
            cmd = (byte)0x86;
         else if (byteArrData.Length > 383 && byteArrData.Length <= 447)
            cmd = (byte)0x87;
         else if (byteArrData.Length > 447 && byteArrData.Length <= 511)
            cmd = (byte)0x88;
         return cmd;
      }

   }
}
