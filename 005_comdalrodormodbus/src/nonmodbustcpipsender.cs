/*
 * Sends frames over TCP/IP behind a six-byte header whose transaction identifier comes from a
 * counter shared by all instances, and reads back one header-plus-body reply. A reply whose
 * identifier differs from the last one sent is set aside and one more reply is read in its place.
 * If that second reply also mismatches, ModbusResponseCheckException is thrown. GetResponse
 * separately scans a seekable stream of comma-separated text lines for one tagged TCPIP and
 * hex-decodes three of its fields.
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
/// Send the Modbus Request to the Slave/Server and return it's response Object
/// </summary>

class NonModbusTcpIpSender : NonModbusSender
{

   /// <summary>
   /// Shared by all instances and incremented for each request, so it runs 1, 2, and so on, and in
   /// an unchecked context it wraps from 65535 to 0.
   /// </summary>
   private static ushort usTransactionIdentifier = 0;
   /// <summary>
   /// Identifier of this instance's most recent request, checked against the first two bytes of
   /// each reply.
   /// </summary>
   private ushort usThisTransactionIdentifier = 0;
   private static readonly ILog modbusTcpIpSenderLogger = LogManager.GetLogger("ModbusTcpIpSenderLogger");
   /// <summary>
   /// Stream position where GetResponse resumes; it moves past each complete line that GetResponse
   /// consumes.
   /// </summary>
   private long lOffset = 0;

   //Constructor
   internal NonModbusTcpIpSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
   {
   }

   internal override ushort GetTransactionIdentifier()
   {
      return usThisTransactionIdentifier;
   }

   internal override Byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU)
   {
      Byte[] byteArrRequest = objDalrodorModbusPDU.GetRequestFrame();
      Byte[] byteArrRequestTcpIp = GetTcpIpRequest(byteArrRequest);
      return byteArrRequestTcpIp;
   }

   internal override void WriteData(Stream objOutputStream, byte[] byteArrData)
   {
      objOutputStream.Write(byteArrData, 0, byteArrData.Length);
   }

   internal override byte[] ReadData(System.IO.Stream objOutputStream)
   {
      // READ and return value from Stream.
      // variable declarations
      int iReadBytes;
      byte[] byteArrReceiveMBAP = new byte[6];
      byte[] byteArrReceiveMessageLength;
      ushort usReceiveMessageLength;
      byte[] byteArrReceiveData;
      byte[] byteArrReceiveResponse;
      byte[] byteArrReceiveMBPATransactionIdentifier;
      byte[] byteArrResponse;
      ushort usTransactionIdentifier;
      string strResponse;

      // read first 6 bytes i.e MBAP Header.
      try
      {
         // A single Read may deliver fewer than six bytes, so the rest of the header is read on;
         // zero or a negative count is treated as no reply.
         iReadBytes = objOutputStream.Read(byteArrReceiveMBAP, 0, byteArrReceiveMBAP.Length);
         modbusTcpIpSenderLogger.Info("@ReadData = MBAP Read Length : " + iReadBytes.ToString());
         if (iReadBytes <= 0)
         {
            return null;
         }
         if (ModbusTcpIpSender.ReadFully(objOutputStream, byteArrReceiveMBAP, iReadBytes) < byteArrReceiveMBAP.Length)
         {
            return null;
         }
      }
      catch (Exception ex)
      {
         modbusTcpIpSenderLogger.Error("@ReadData = Exception(MBAPHeaderRead) : " + ex.ToString());
         return null;
      }

      // Next two bytes i.e 5th byte and 6th byte indicates the Response message length.
      byteArrReceiveMessageLength = new byte[2];
      byteArrReceiveMessageLength[0] = byteArrReceiveMBAP[4];
      byteArrReceiveMessageLength[1] = byteArrReceiveMBAP[5];
      // The length field is copied out of header bytes 4 and 5 and reversed when bBigEndian is
      // set, because BitConverter reads in host order. Example: the bytes 00 06 with bBigEndian
      // true become 06 00, which a little-endian host reads as 6, so six body bytes follow.
      if (ModbusConstants.bBigEndian)
      {
         byteArrReceiveMessageLength = ByteUtility.ReverseBytes(byteArrReceiveMessageLength);
      }
      usReceiveMessageLength = BitConverter.ToUInt16(byteArrReceiveMessageLength, 0);

      modbusTcpIpSenderLogger.Info("@ReadData = MBAP Header : " + ByteUtility.ByteArrayToString(byteArrReceiveMBAP));

      modbusTcpIpSenderLogger.Info("@ReadData = MessageLength : " + usReceiveMessageLength.ToString());

      byteArrReceiveData = new byte[usReceiveMessageLength];

      // Read the message body of the announced length
      try
      {
         // Reads are repeated until the whole body has arrived; a stream that ends early gives no
         // reply.
         if (ModbusTcpIpSender.ReadFully(objOutputStream, byteArrReceiveData) < byteArrReceiveData.Length)
         {
            return null;
         }
         modbusTcpIpSenderLogger.Info("@ReadData = Read ByteArray : " + ByteUtility.ByteArrayToString(byteArrReceiveData));
      }
      catch (Exception ex)
      {
         // A failed body read is logged and no reply is returned.
         modbusTcpIpSenderLogger.Error("@ReadData = Exception(DataRead) : " + ex.ToString());
         return null;
      }

      // Response includes MBAP Header and message body.
      byteArrReceiveResponse = ByteUtility.Combine(byteArrReceiveMBAP, byteArrReceiveData);

      // The identifier stored by the last GetTcpIpRequest call on this instance is encoded the
      // same way as the request header was, so its two bytes compare directly with reply bytes 0
      // and 1.
      usTransactionIdentifier = GetTransactionIdentifier();

      byteArrReceiveMBPATransactionIdentifier = BitConverter.GetBytes(usTransactionIdentifier);
      if (ModbusConstants.bBigEndian)
      {
         byteArrReceiveMBPATransactionIdentifier = ByteUtility.ReverseBytes(byteArrReceiveMBPATransactionIdentifier);
      }
      // The part from offset 6 onward, byteArrReceiveResponse.Length - 6 bytes long, is what this
      // method returns.
      byteArrResponse = ByteUtility.GetTruncatedBytesStartFrom(byteArrReceiveResponse, 6, byteArrReceiveResponse.Length - 6);
      // A mismatch means the reply belongs to another request. ReadDataExtra reads exactly one
      // further reply in its place, and that result is returned without the download check below.
      if (byteArrReceiveMBPATransactionIdentifier[0] != byteArrReceiveResponse[0]
              || byteArrReceiveMBPATransactionIdentifier[1] != byteArrReceiveResponse[1])
      {
         return ReadDataExtra(objOutputStream);
      }
      strResponse = ByteUtility.ByteArrayToString(byteArrResponse);
      modbusTcpIpSenderLogger.Error("@ReadData = bytes before : " + HexEncoding.ToString(byteArrResponse));
      // The body is rendered as a hex string for CheckDownloadDataResponse; when that check
      // matches, the string is converted back to bytes and those bytes are returned instead.
      if (CheckDownloadDataResponse(strResponse))
      {
         byte[] byteArrResponseNew1 = ByteUtility.GetByteArrayFromHexString(strResponse);
         modbusTcpIpSenderLogger.Error("@ReadData = bytes after : " + HexEncoding.ToString(byteArrResponseNew1));
         return byteArrResponseNew1;
      }
      return byteArrResponse;
   }

   /// <summary>
   /// Repeats ReadData's header and body reads once. Unlike ReadData, a second identifier mismatch
   /// throws ModbusResponseCheckException carrying NoResponse and the body, which SendData turns
   /// into a FAILED state and an exception frame.
   /// </summary>
   internal byte[] ReadDataExtra(System.IO.Stream objOutputStream)
   {
      // READ and return value from Stream.
      // variable declarations
      int iReadBytes;
      byte[] byteArrReceiveMBAP = new byte[6];
      byte[] byteArrReceiveMessageLength;
      ushort usReceiveMessageLength;
      byte[] byteArrReceiveData;
      byte[] byteArrReceiveResponse;
      byte[] byteArrReceiveMBPATransactionIdentifier;
      byte[] byteArrResponse;
      ushort usTransactionIdentifier;

      // read first 6 bytes i.e MBAP Header.
      try
      {
         iReadBytes = objOutputStream.Read(byteArrReceiveMBAP, 0, byteArrReceiveMBAP.Length);
         modbusTcpIpSenderLogger.Info("@ReadDataExtra = MBAP Read Length : " + iReadBytes.ToString());
         if (iReadBytes <= 0)
         {
            return null;
         }
         if (ModbusTcpIpSender.ReadFully(objOutputStream, byteArrReceiveMBAP, iReadBytes) < byteArrReceiveMBAP.Length)
         {
            return null;
         }
      }
      catch (Exception ex)
      {
         modbusTcpIpSenderLogger.Error("@ReadDataExtra = Exception(MBAPHeaderRead) : " + ex.ToString());
         return null;
      }

      // Next two bytes i.e 5th byte and 6th byte indicates the Response message length.
      byteArrReceiveMessageLength = new byte[2];
      byteArrReceiveMessageLength[0] = byteArrReceiveMBAP[4];
      byteArrReceiveMessageLength[1] = byteArrReceiveMBAP[5];
      if (ModbusConstants.bBigEndian)
      {
         byteArrReceiveMessageLength = ByteUtility.ReverseBytes(byteArrReceiveMessageLength);
      }
      usReceiveMessageLength = BitConverter.ToUInt16(byteArrReceiveMessageLength, 0);

      modbusTcpIpSenderLogger.Info("@ReadDataExtra = MBAP Header : " + ByteUtility.ByteArrayToString(byteArrReceiveMBAP));

      modbusTcpIpSenderLogger.Info("@ReadDataExtra = MessageLength : " + usReceiveMessageLength.ToString());

      byteArrReceiveData = new byte[usReceiveMessageLength];

      // Read the message body of the announced length
      try
      {
         if (ModbusTcpIpSender.ReadFully(objOutputStream, byteArrReceiveData) < byteArrReceiveData.Length)
         {
            return null;
         }
         modbusTcpIpSenderLogger.Info("@ReadDataExtra = Read ByteArray : " + ByteUtility.ByteArrayToString(byteArrReceiveData));
      }
      catch (Exception ex)
      {
         modbusTcpIpSenderLogger.Error("@ReadDataExtra = Exception(DataRead) : " + ex.ToString());
         return null;
      }

      // Response includes MBAP Header and message body.
      byteArrReceiveResponse = ByteUtility.Combine(byteArrReceiveMBAP, byteArrReceiveData);

      usTransactionIdentifier = GetTransactionIdentifier();

      byteArrReceiveMBPATransactionIdentifier = BitConverter.GetBytes(usTransactionIdentifier);
      if (ModbusConstants.bBigEndian)
      {
         byteArrReceiveMBPATransactionIdentifier = ByteUtility.ReverseBytes(byteArrReceiveMBPATransactionIdentifier);
      }
      byteArrResponse = ByteUtility.GetTruncatedBytesStartFrom(byteArrReceiveResponse, 6, byteArrReceiveResponse.Length - 6);
      if (byteArrReceiveMBPATransactionIdentifier[0] != byteArrReceiveResponse[0]
              || byteArrReceiveMBPATransactionIdentifier[1] != byteArrReceiveResponse[1])
      {
         throw new ModbusResponseCheckException(byteArrResponse, ModbusConstants.ExceptionCode.NoResponse);
      }
      
      return byteArrResponse;
   }

   /// <summary>
   /// Builds the request as a transaction identifier, protocol identifier 0 and the frame length,
   /// each two bytes and reversed when bBigEndian is set, followed by the frame. Example: a 6-byte
   /// frame sent as identifier 1 with bBigEndian true on a little-endian host gives 00 01 00 00 00
   /// 06 and then the frame.
   /// </summary>
   internal byte[] GetTcpIpRequest(byte[] byteArrData)
   {
      ushort usTransactionIdentifier = 0;
      // The new value is also stored on this instance so that ReadData checks the reply against
      // the identifier just sent.
      lock (this)
      {
         NonModbusTcpIpSender.usTransactionIdentifier++;
         usTransactionIdentifier = NonModbusTcpIpSender.usTransactionIdentifier;
         this.usThisTransactionIdentifier = usTransactionIdentifier;
      }
      ushort usProtocolIdentifier = 0;
      // Convert.ToUInt16 throws OverflowException for frames longer than 65535 bytes.
      ushort usMessageLength = Convert.ToUInt16(byteArrData.Length);

      Byte[] byteArrTransactionIdentifier = BitConverter.GetBytes(usTransactionIdentifier);
      Byte[] byteArrProtocolIdentifier = BitConverter.GetBytes(usProtocolIdentifier);
      Byte[] byteArrMessageLength = BitConverter.GetBytes(usMessageLength);

      if (ModbusConstants.bBigEndian)
      {
         byteArrTransactionIdentifier = ByteUtility.ReverseBytes(byteArrTransactionIdentifier);
         byteArrProtocolIdentifier = ByteUtility.ReverseBytes(byteArrProtocolIdentifier);
         byteArrMessageLength = ByteUtility.ReverseBytes(byteArrMessageLength);
      }
      Byte[] byteArrMBAPHeader = ByteUtility.Combine(byteArrTransactionIdentifier, byteArrProtocolIdentifier, byteArrMessageLength);
      Byte[] outbuffer = ByteUtility.Combine(byteArrMBAPHeader, byteArrData);
      return outbuffer;
   }

   /// <summary>
   /// Reads one byte at a time from lOffset and cuts lines at CR LF (13, 10). Every complete line
   /// consumed advances lOffset whether it matches or not, while a trailing partial line does not,
   /// so the next call reads it again. The first line whose first comma field is TCPIP is used.
   /// </summary>
   internal byte[] GetResponse(Stream objOutputStream)
   {
      List<byte> liReceived = new List<byte>();
      string strData = "";
      objOutputStream.Seek(lOffset, SeekOrigin.Begin);
      int bufferData;
      int bufferData1 = 0;
      bool bFound = false;
      while ((bufferData = objOutputStream.ReadByte()) != -1)
      {
         liReceived.Add((byte)bufferData);
         if (bufferData1 == 13 && bufferData == 10)
         {
            byte[] byteArrResponse = liReceived.ToArray();
            lOffset += byteArrResponse.Length;
            strData = System.Text.Encoding.UTF8.GetString(byteArrResponse);
            if (strData.Split(',')[0] == "TCPIP")
            {
               bFound = true;
               break;
            }
            else
            {
               liReceived.Clear();
            }
         }
         bufferData1 = bufferData;
      }
      // If no TCPIP line is found, no response is returned; splitting a line with fewer than five
      // fields throws IndexOutOfRangeException.
      if (!bFound)
      {
         return null;
      }
      // Fields 2, 3 and 4 are joined and passed to HexEncoding.GetBytes; for example, the fields
      // AB, CD and EF give ABCDEF. When field 4 is the last one, it still ends with the line's CR
      // LF.
      String strResponse = strData.Split(',')[2];
      String strLength = strData.Split(',')[3];
      String strRTC = strData.Split(',')[4];
      strData = strResponse + strLength + strRTC;
      int i;
      byte[] byteArrResponse1 = HexEncoding.GetBytes(strData, out i);
      return byteArrResponse1;
   }

   /// <summary>
   /// True when the hex text is exactly 454F46, or when it ends with 3E and either starts with 3C
   /// or has 3C at characters 4 and 5. Any other string shorter than six characters makes Substring
   /// throw ArgumentOutOfRangeException, which ReadData passes on to its caller.
   /// </summary>
   protected bool CheckDownloadDataResponse(String strResponse)
   {
      if (strResponse.Equals("454F46"))
         return true;
      else if ((strResponse.Substring(4,2).Equals("3C") || (strResponse.StartsWith("3C"))) && strResponse.EndsWith("3E"))
         return true;
      else return false;
   }
}}
