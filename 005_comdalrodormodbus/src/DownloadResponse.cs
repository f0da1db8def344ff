/*
 * Turns a raw download reply into a response whose frame data holds the decoded payload, or marks
 * it FAILED. GetInsance renders the reply as text and cuts out the part between markers. On an
 * ASCII link that is the text between the first '<' and the first '>', which must come after it.
 * On a TCP/IP link it is the hex text between the first byte-aligned 3C and the last byte-aligned
 * 3E. On other links the whole text is kept. What remains must be non-empty, of even length and
 * decodable as hex for the state to become SUCCESSFULL. Two flags tell the caller whether text
 * came before the opening marker and whether the reply was the end marker.
 */
using System;
using log4net;
using com.dalrodor.comm;
using com.dalrodor.util;

namespace com.dalrodor.modbus
{
    public class DownloadResponse : Response
    {
        private byte[] byteArrResponseFrame;
        private int iDataLength;
        private enumResponseState enumResponseStateValue;
        protected bool newBatchDataStart=false;
        protected bool endOfDownload = false;

        public DownloadResponse()
        {
        }

        public static DownloadResponse GetInsance(DalrodorModbusPDU objDalrodorModbusPDU, byte[] byteArrResponseFrame, ConnectionInfo objConnectionInfo)
        {
            DownloadResponse objDownloadResponse = new DownloadResponse();
            if (byteArrResponseFrame != null && byteArrResponseFrame.Length > 0)
            {
                String strResponse = ByteUtility.ByteArrayToString(byteArrResponseFrame);
                if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.ASCII)
                {
                    // An exact "EOF" reply only sets endOfDownload and skips the cut; the text
                    // still reaches the checks below, where its odd length makes the state FAILED.
                    if (!strResponse.Equals("EOF"))
                    {
                        int iStartIndex = strResponse.IndexOf('<');
                        if (iStartIndex < 0)
                        {
                            objDownloadResponse.SetState(enumResponseState.FAILED);
                            return objDownloadResponse;
                        }
                        else
                        {
                            // Text before '<' means a new batch starts in this reply: in
                            // "ab<0103>" the marker is at index 2, so the flag is set, while
                            // "<0103>" leaves it false.
                            if (iStartIndex != 0)
                                objDownloadResponse.newBatchDataStart = true;
                        }

                        int iEndIndex = strResponse.IndexOf('>');
                        if (iEndIndex < 0 || (!(iEndIndex > iStartIndex)))
                        {
                            objDownloadResponse.SetState(enumResponseState.FAILED);
                            return objDownloadResponse;
                        }
                        // For "<0103>" the markers sit at 0 and 5, so Substring(1, 4) keeps
                        // "0103"; anything after the first '>' is dropped.
                        strResponse = strResponse.Substring(iStartIndex + 1, (iEndIndex - iStartIndex) - 1);
                    }
                    else
                    {
                        objDownloadResponse.endOfDownload = true;
                    }
                }
                else if (objConnectionInfo.GetCommunicationType() == enumCommunicationType.TCPIP)
                {
                    // The exact text 454F46 ends the download on this link; it skips the cut and,
                    // having even length, still decodes to three bytes and ends SUCCESSFULL with
                    // endOfDownload set.
                    if (!strResponse.Equals("454F46"))
                    {
                        int iStartIndex = strResponse.IndexOf("3C");
                        // A match at an odd index spans two bytes of the hex text, so the search
                        // moves on: in "A3C33C" the first "3C" is at 1, and the next one, at 4, is
                        // taken. Index 0 is accepted without the parity test.
                        while (iStartIndex > 0 && iStartIndex % 2 != 0)
                            iStartIndex = strResponse.IndexOf("3C", iStartIndex + 1);
                        if (iStartIndex < 0)
                        {
                            objDownloadResponse.SetState(enumResponseState.FAILED);
                            return objDownloadResponse;
                        }
                        else
                        {
                            if (iStartIndex !=0)
                                objDownloadResponse.newBatchDataStart = true;
                        }

                        // The last "3E" is used so a data byte 3E inside the frame does not cut it
                        // short. The search works on hex text, so only matches on a byte boundary are taken.
                        int iEndIndex = strResponse.LastIndexOf("3E");
                        while (iEndIndex > 0 && iEndIndex % 2 != 0)
                            iEndIndex = strResponse.LastIndexOf("3E", iEndIndex - 1);
                        if (iEndIndex < 0 || (!(iEndIndex > iStartIndex)))
                        {
                            objDownloadResponse.SetState(enumResponseState.FAILED);
                            return objDownloadResponse;
                        }

                        // Each marker is two hex characters: for "3C01033E" start 0 and end 6 give
                        // Substring(2, 4), which is "0103".
                        strResponse = strResponse.Substring(iStartIndex + 2, (iEndIndex - iStartIndex) - 2);
                    }
                    else
                    {
                        objDownloadResponse.endOfDownload = true;
                    }
                }
                try
                {
                    if (String.IsNullOrWhiteSpace(strResponse))
                    {
                        objDownloadResponse.SetState(enumResponseState.FAILED);
                        return objDownloadResponse;
                    }
                    // Two hex characters make one byte, so an odd count cannot be decoded whole.
                    if(strResponse.Length % 2 != 0)
                    {
                        objDownloadResponse.SetState(enumResponseState.FAILED);
                        return objDownloadResponse;
                    }
                    byteArrResponseFrame = ByteUtility.GetByteArrayFromHexString(strResponse);
                    if (byteArrResponseFrame == null || byteArrResponseFrame.Length == 0)
                    {
                        objDownloadResponse.SetState(enumResponseState.FAILED);
                        return objDownloadResponse;
                    }
                    // Only the inherited frame data is set on this route; the private frame and
                    // iDataLength stay unset, so GetDeviceAddress and GetFunction return 0 and
                    // GetData() is the accessor that returns the decoded payload.
                    objDownloadResponse.byteArrFrameData = byteArrResponseFrame;
                    objDownloadResponse.SetState(enumResponseState.SUCCESSFULL);
                    return objDownloadResponse;
                }
                catch
                {
                    // Any exception from the hex conversion ends as FAILED instead of leaving the
                    // call.
                    objDownloadResponse.SetState(enumResponseState.FAILED);
                    return objDownloadResponse;
                }
            }
            else
            {
                objDownloadResponse.SetState(enumResponseState.FAILED);
                return objDownloadResponse;
            }
        }

        internal void SetFrame(byte[] byteArrResponseFrame)
        {
            // The first two bytes are taken as device address and function code and the rest as
            // data: 01 03 AA BB CC gives iDataLength 3 and data AA BB CC, which the DataStream
            // then reads from the start.
            if (byteArrResponseFrame == null || byteArrResponseFrame.Length < 2)
            {
                throw new Exception("Invalid response frame.");
            }
            this.byteArrResponseFrame = byteArrResponseFrame;
            iDataLength = byteArrResponseFrame.Length - 2;
            byteArrFrameData = new byte[iDataLength];
            Array.Copy(byteArrResponseFrame, 2, byteArrFrameData, 0, iDataLength);
            objDataStream = new DataStream(byteArrFrameData);
        }

        public byte GetDeviceAddress()
        {
            if (byteArrResponseFrame == null || byteArrResponseFrame.Length==0)
            {
                return 0;
            }
            return byteArrResponseFrame[0];
        }

        public byte GetFunction()
        {
            if (byteArrResponseFrame == null || byteArrResponseFrame.Length < 2)
            {
                return 0;
            }
            return byteArrResponseFrame[1];
        }

        public byte[] GetData() {
            return byteArrFrameData;
        }

        public byte[] GetData(int iOffset)
        {
            // With iDataLength 3, offset 1 returns the last two data bytes and offset 3 throws; a
            // negative offset passes this test and fails in Array.Copy.
            if (iOffset > iDataLength-1)
            {
                throw new Exception("OutofBounds");
            }
            // The copy reads from the data, not from the whole frame, so offset 0 starts at the
            // first data byte.
            byte[] byteArrReturn = new byte[iDataLength - iOffset];
            Array.Copy(byteArrFrameData, iOffset, byteArrReturn, 0, iDataLength-iOffset);
            return byteArrReturn;
        }

        public bool IsNewBatchDataStart()
        {
            return newBatchDataStart;
        }

        public bool IsEndOfDownload()
        {
            return endOfDownload;
        }
    }
}
