/*
 * Base class for parsed responses. GetInsance chooses the concrete response type from a raw frame.
 * SetFrame, which subclasses call from their constructors, stores the frame, copies everything
 * after its first two bytes into byteArrFrameData, and wraps that copy in the DataStream that
 * subclasses read fields from. The address, function and data getters need SetFrame to have run
 * first.
 */
using System;

namespace com.dalrodor.modbus
{
    public class Response
    {
        private byte[] byteArrResponseFrame;
        public byte[] byteArrFrameData;
        private int iDataLength;
        /// <summary>
        /// Positioned at frame index 2. Subclasses read their fields from it in order after
        /// SetFrame.
        /// </summary>
        protected DataStream objDataStream;

        private enumResponseState enumResponseStateValue;

        public Response()
        {
        }

        public static Response GetInsance(DalrodorModbusPDU objDalrodorModbusPDU, byte[] byteArrResponseFrame, com.dalrodor.comm.ConnectionInfo _objConnectionInfo)
        {
            // A null or empty frame is not parsed. A bare ModbusResponse with state FAILED is
            // returned instead.
            if (byteArrResponseFrame != null && byteArrResponseFrame.Length != 0)
            {
                if (IsDownloadDataResponse(byteArrResponseFrame, _objConnectionInfo))
                    return DownloadResponse.GetInsance(objDalrodorModbusPDU, byteArrResponseFrame, _objConnectionInfo);
                else
                    return ModbusResponse.GetInsance(objDalrodorModbusPDU, byteArrResponseFrame, _objConnectionInfo);
            }
            else
            {
                ModbusResponse objResponse = new ModbusResponse();
                objResponse.SetState(enumResponseState.FAILED);

                return objResponse;
            }
        }

        internal void SetFrame(byte[] byteArrResponseFrame)
        {
            this.byteArrResponseFrame = byteArrResponseFrame;

            // Data starts from the ADU's third byte
            this.iDataLength = byteArrResponseFrame.Length - 2;
            // A frame shorter than 2 bytes gives a negative length, and this allocation throws. A
            // 2-byte frame gives empty data.
            this.byteArrFrameData = new byte[iDataLength];
            Array.Copy(byteArrResponseFrame, 2,
                      this.byteArrFrameData, 0, this.iDataLength);

            // Create a stream
            this.objDataStream = new DataStream(this.byteArrFrameData);
        }

        //	Returns the Device Address
        public byte GetDeviceAddress()
        {
            // Index 0 holds the device address and index 1 the function code. Both getters fail if
            // SetFrame has not stored a frame.
            return byteArrResponseFrame[0];
        }

        public byte GetFunction()
        {
            return byteArrResponseFrame[1];
        }

        public byte[] GetData()
        {
            return byteArrFrameData;
        }

        public byte[] GetResponse()
        {
            return byteArrResponseFrame;
        }

        public byte[] GetData(int iOffset)
        {
            // iOffset must be below the data length. With 5 data bytes, offset 2 returns a new
            // 3-byte copy and offset 5 throws.
            if (iOffset > iDataLength - 1)
            {
                throw new Exception("OutofBounds");
            }

            byte[] byteArrData = new byte[iDataLength - iOffset];
            Array.Copy(this.byteArrFrameData, iOffset, byteArrData, 0, iDataLength - iOffset);

            return byteArrData;
        }

        public void Reset()
        {
            // Clears the frame, data and stream but leaves the response state as it was.
            this.byteArrResponseFrame = null;
            this.byteArrFrameData = null;
            this.iDataLength = 0;
            this.objDataStream = null;
        }

        public bool LogResponse()
        {
            return false;
        }

        public enumResponseState GetState()
        {
            return this.enumResponseStateValue;
        }

        public void SetState(enumResponseState enumResponseStateValue)
        {
            this.enumResponseStateValue = enumResponseStateValue;
        }

        // to determine if it is a data download response
        private static bool IsDownloadDataResponse(byte[] byteArrResponseFrame, com.dalrodor.comm.ConnectionInfo objConnectionInfo)
        {
            string strResponse = com.dalrodor.util.ByteUtility.ByteArrayToString(byteArrResponseFrame);

            if (objConnectionInfo.GetCommunicationType() == com.dalrodor.comm.enumCommunicationType.SERIAL) // serial port
            {
                if (strResponse.Equals("EOF"))
                    return true;

                // Substring runs before StartsWith, so a string shorter than 4 characters here (6
                // in the TCP branch) throws ArgumentOutOfRangeException rather than returning
                // false.
                if ((strResponse.Substring(3, 1).Equals("<") ||
                     strResponse.StartsWith("<")) &&
                    strResponse.EndsWith(">"))
                    return true;
            }
            else if (objConnectionInfo.GetCommunicationType() == com.dalrodor.comm.enumCommunicationType.TCP) // tcp
            {
                if (strResponse.Equals("454F46"))
                    return true;

                if ((strResponse.Substring(4, 2).Equals("3C") ||
                    strResponse.StartsWith("3C")) &&
                    strResponse.EndsWith("3E"))
                    return true;
            }

            // Reached for any communication type other than SERIAL or TCP, and whenever no pattern
            // in the matching branch applied.
            return false;
        }
    }
}
