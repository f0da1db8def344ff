using System;
using System.Collections.Generic;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// Parses a file record read: byte count, then sub-responses of length, reference type and
    /// data, where each length also counts the reference type byte.
    /// </summary>
    public class ReadFileRecordResponse : ModbusResponse
    {
        private int iByteCount;
        private List<FileRecordResponse> lstFileRecordResponse;

        /// <summary>
        /// Reverses the register value i.e 16 bits of the response
        /// </summary>
        /// <param name="byteArrResponseFrame"></param>
        /// <returns></returns>
        private byte[] ReverseRegisterResponse(byte[] byteArrResponseFrame)
        {
            // Builds a new array instead of changing the input; address, function and byte count
            // are copied unchanged.
            byte[] byteArrReverseResponseFrame = new byte[byteArrResponseFrame.Length];

            //Copy the Device address data and FC
            byteArrReverseResponseFrame[0] = byteArrResponseFrame[0];
            byteArrReverseResponseFrame[1] = byteArrResponseFrame[1];

            //Copy the byte count
            byteArrReverseResponseFrame[2] = byteArrResponseFrame[2];

            // Flip the byte pairs. In register based response each 2 bytes needs to be flipped because register is 2 bytes wide
            int iOffset = 0;
            // Example: byte count 8 with one sub-response of length 7 (reference type plus 6 data
            // bytes) leaves a total of 6 and an offset of 6, so the loop ends after one pass.
            int iTotalLength = byteArrResponseFrame[2];
            int iIdx = 3;

            do
            {
                int iLength = byteArrResponseFrame[iIdx];

                byteArrReverseResponseFrame[iIdx] = byteArrResponseFrame[iIdx];  // Current Sub response length
                iIdx++;

                byte byteReferenceType = byteArrResponseFrame[iIdx];
                byteArrReverseResponseFrame[iIdx] = byteArrResponseFrame[iIdx];// Ref Type
                iIdx++;

                // The length includes the reference type byte, hence minus 1; the 2 taken off the
                // total are the length and reference type bytes.
                iLength = iLength - 1;
                iTotalLength = iTotalLength - 2;

                // flip the data pairs in case of big endian architecture
                for (int i = 0; i < iLength; i = i + 2)
                {
                    // Swaps each pair of data bytes, e.g. 12 34 becomes 34 12.
                    byteArrReverseResponseFrame[iIdx] = byteArrResponseFrame[iIdx + 1];
                    byteArrReverseResponseFrame[iIdx + 1] = byteArrResponseFrame[iIdx];

                    iIdx = iIdx + 2;
                }

                iOffset = iOffset + iLength;
            } while (iTotalLength - iOffset > 0);

            return byteArrReverseResponseFrame;
        }
        public ReadFileRecordResponse(byte[] byteArrResponseFrame)
        {
            // The swap has to happen before SetFrame, which builds the data stream from the array
            // passed to it.
            if (ModbusConstants.bBigEndian)
                byteArrResponseFrame = ReverseRegisterResponse(byteArrResponseFrame);

            this.SetFrame(byteArrResponseFrame);

            // read the byte count
            this.iByteCount = objDataStream.ReadByte();

            PopulateFileRecords();
        }

        private void PopulateFileRecords()
        {
            this.lstFileRecordResponse = new List<FileRecordResponse>();

            int offset = 0;
            int total = iByteCount;

            // A do-while, so at least one sub-response is always read, even when the byte count is
            // 0.
            do
            {
                // Get the sub Response Length
                int iSubRespLength = objDataStream.ReadByte();
                byte byteSubRespRefType = objDataStream.ReadByteA();

                iSubRespLength = iSubRespLength - 1;
                total = total - 2;

                // Integer division: 5 data bytes give 2 registers, while all 5 still appear in the
                // byte values.
                int[] iArrRegisterValue = new int[iSubRespLength / 2];

                // Loop here for the number of registers. Each register is of 2 bytes
                for (int i = 0; i < iArrRegisterValue.Length; i++)
                {
                    iArrRegisterValue[i] = objDataStream.ReadShort();
                }

                // Rewinds to the start of this sub-response's data so the same bytes are read
                // again as raw bytes.
                objDataStream.Position = objDataStream.Position - iSubRespLength;

                byte[] byteArrByteValue = new byte[iSubRespLength];
                for (int j = 0; j < byteArrByteValue.Length; j++)
                {
                    byteArrByteValue[j] = objDataStream.ReadByteA();
                }

                FileRecordResponse objFileRecordResponse = new FileRecordResponse(byteSubRespRefType, iArrRegisterValue, byteArrByteValue);
                lstFileRecordResponse.Add(objFileRecordResponse);

                byte[] bData = objFileRecordResponse.GetByteValues();

                // Same arithmetic as ReverseRegisterResponse; both loops must stay in step for a
                // swapped frame to parse.
                offset = offset + iSubRespLength;
            } // keep reading the records till data is available
            while ((total - offset) > 0);
        }

        public int GetByteCount()
        {
            return this.iByteCount;
        }

        public List<FileRecordResponse> GetAllFileRecord()
        {
            return this.lstFileRecordResponse;
        }
    }
}
