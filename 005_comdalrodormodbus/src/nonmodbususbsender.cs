/*
 * USB counterpart of the TCP/IP non-Modbus sender. Requests go out as 65-byte writes holding a
 * zero byte, a length-based command byte and the frame from index 2, and replies come back as one
 * 65-byte read minus its first two bytes. The transaction identifier is always 0. GetResponse
 * scans a seekable stream of comma-separated lines for one tagged USB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Collections.Concurrent;
using System.IO;
using com.dalrodor.modbus;
using com.dalrodor.comm;
using com.dalrodor.util;
using com.dalrodor.nonmodbus;
using log4net;


namespace com.dalrodor.modbus {
   /// <summary>
   /// Send the Modbus over USB Request to the Slave/Server and return it's response Object
   /// </summary>

   class NonModbusUsbSender : NonModbusSender
   {
      /// <summary>
      /// Position where GetResponse resumes; it is advanced past each complete line read.
      /// </summary>
      private long lOffset = 0;

      //Constructor
      internal NonModbusUsbSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
      {
      }

      internal override ushort GetTransactionIdentifier()
      {
         return 0;
      }

      internal override Byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU)
      {
         Byte[] byteArrRequest = objDalrodorModbusPDU.GetRequestFrame();
         string s = ByteUtility.ByteArrayToString(byteArrRequest);
         Byte[] byteArrRequestUsb = null;
         byteArrRequestUsb = GetUsbRequest(byteArrRequest);
         return byteArrRequestUsb;
      }

      internal override void WriteData(Stream objOutputStream, byte[] byteArrData)
      {
         objOutputStream.Write(byteArrData, 0, byteArrData.Length);
      }

      internal override byte[] ReadData(System.IO.Stream objOutputStream)
      {
         // Bytes 2 to 63 of the read buffer become the first 62 bytes of a 64-byte result, whose
         // last two bytes stay zero.
         byte[] recvBuf = new byte[65];
         objOutputStream.Read(recvBuf, 0, recvBuf.Length);
         byte c = recvBuf[1];
         Byte[] result = new byte[64];
         System.Buffer.BlockCopy(recvBuf, 2, result, 0, result.Length - 2);
         return result;
      }

      internal byte[] GetUsbRequest(byte[] byteArrData)
      {
         // Frames longer than 63 bytes run past the 65-byte buffer and throw
         // IndexOutOfRangeException.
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
         // Command value by frame length: up to 63 bytes gives 0x81, 64 to 127 gives 0x82, 128 to
         // 191 gives 0x83 and 192 to 255 gives 0x84; anything longer falls back to 0x81.
         byte cmd = (byte)0x81;
         if (byteArrData.Length > 63 && byteArrData.Length <= 127)
            cmd = (byte)0x82;
         else if (byteArrData.Length > 127 && byteArrData.Length <= 191)
            cmd = (byte)0x83;
         else if (byteArrData.Length > 191 && byteArrData.Length <= 255)
            cmd = (byte)0x84;
         return cmd;
      }

      /// <summary>
      /// Lines end at CR LF, and each complete line read moves lOffset on whether it matches or
      /// not, so later calls skip it. Unlike the TCP/IP version, the tag is checked again after the
      /// loop. At that point strData holds the last complete line, or stays empty when none was
      /// read.
      /// </summary>
      internal byte[] GetResponse(Stream objOutputStream)
      {
         List<byte> liReceived = new List<byte>();
         string strData = "";
         objOutputStream.Seek(lOffset, SeekOrigin.Begin);
         int bufferData;
         int bufferData1 = 0;
         while ((bufferData = objOutputStream.ReadByte()) != -1)
         {
            liReceived.Add((byte)bufferData);
            if (bufferData1 == 13 && bufferData == 10)
            {
               byte[] byteArrResponse = liReceived.ToArray();
               lOffset += byteArrResponse.Length;
               strData = System.Text.Encoding.UTF8.GetString(byteArrResponse);
               if (strData.Split(',')[0] == "USB")
               {
                  break;
               }
               else
               {
                  liReceived.Clear();
               }
            }
            bufferData1 = bufferData;
         }
         // No line tagged USB: there is no response.
         if (strData.Split(',')[0] != "USB")
            return null;
         // Fields 2 to 4 are joined and hex-decoded, and a USB line with fewer than five fields
         // throws IndexOutOfRangeException.
         String strResponse = strData.Split(',')[2];
         String strLength = strData.Split(',')[3];
         String strRTC = strData.Split(',')[4];
         strData = strResponse + strLength + strRTC;
         int i;
         byte[] byteArrResponse1 = HexEncoding.GetBytes(strData, out i);
         return byteArrResponse1;
      }
   }
}
