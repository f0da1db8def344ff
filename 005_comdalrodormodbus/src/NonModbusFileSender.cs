/*
 * Matches requests to replies held in a text stream. WriteData writes nothing to the given stream:
 * it stores the request as text from ByteUtility.ByteArrayToString and appends it, timestamped, to
 * Req_Res.log in the working directory. ReadData then scans the given stream from its start for a
 * CR LF line whose first comma field equals that stored text, and decodes the line's second field
 * with GetByteArrayFromHexString. WriteData must come before each ReadData, because the stored
 * request is cleared after every search.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.dalrodor.nonmodbus;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    class NonModbusFileSender : NonModbusSender
    {
        byte[] byteArrColon = new byte[] { 0x3a };
        byte[] byteArrNewLine = new byte[] { 0x0d, 0x0a };
        long lOffset = 0;
        String strRequest = "";
        StreamWriter objReqResStream = null;

        internal NonModbusFileSender(BlockingCollection<ModbusRequestConnectionResponseInfo> objRequestBlockingCollection) : base(objRequestBlockingCollection)
        {
        }

        internal override UInt16 GetTransactionIdentifier()
        {
            return 0;
        }

        internal override byte[] CreateBytes(DalrodorModbusPDU objDalrodorModbusPDU)
        {
            var byteArrData = objDalrodorModbusPDU.GetRequestFrame();
            return byteArrData;
        }

        internal override void WriteData(Stream objOutputStream, byte[] byteArrDataToWrite)
        {
            strRequest = ByteUtility.ByteArrayToString(byteArrDataToWrite);
            using (StreamWriter reqResStream = File.AppendText("Req_Res.log"))
            {
                reqResStream.WriteLine(DateTime.Now.ToString("dd-MM-yy HH:mm:ss")+" : "+strRequest);
            }
        }

        internal override byte[] ReadData(Stream objOutputStream)
        {
            string strResponse = GetResponse(objOutputStream);
            byte[] byteArrData = ByteUtility.GetByteArrayFromHexString(strResponse);
            return byteArrData;
        }

        internal string GetResponse(Stream objOutputStream)
        {
            List<byte> lstReadByte = new List<byte>();
            string strReadByte = "";
            try
            {
                // The offset is reset, so each call scans the stream from its start.
                lOffset = 0;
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
                        // Only a line whose first field equals the request text exactly is kept;
                        // other lines are cleared and skipped.
                        if (strReadByte.Split(',')[0] == strRequest)
                        {
                            break;
                        }
                        else
                        {
                            strReadByte = "";
                            lstReadByte.Clear();
                        }
                    }
                    iEndFlag = iChar;
                }
                // An empty result means no line matched. If the matched line has no comma,
                // Split(',')[1] throws, the catch below swallows it, and the whole line is
                // returned.
                if (strReadByte != "")
                    strReadByte = strReadByte.Split(',')[1];
            }
            catch (Exception)
            {

            }
            finally
            {
                // After this, a ReadData without a new WriteData can only match a line whose first
                // field is empty.
                strRequest = "";
            }
            return strReadByte;
        }
    }
}
