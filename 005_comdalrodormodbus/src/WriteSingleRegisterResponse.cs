/*
 * Parses a write-single-register response. After an optional swap of all bytes following the
 * function code, SetFrame wraps the data in a stream, and two 16-bit reads give the register
 * address and the value written. The written value is kept in iNoOfRegisters, so GetNoOfRegisters
 * returns that value rather than a count.
 */
using System;

namespace com.dalrodor.modbus
{
    public class WriteSingleRegisterResponse : ModbusResponse
    {
        private int iByteCount;
        private int[] iArrRegisterValue;

        /// <summary>
        /// Reverses the register value i.e 16 bits of the response
        /// </summary>
        /// <param name="byteArrResponseFrame"></param>
        /// <returns></returns>
        private byte[] ReverseRegisterResponse(byte[] byteArrResponseFrame)
        {
            // Starts at index 2 because this frame has no byte count. The swapped bytes are
            // written back into the caller's array, which is also returned.
            int iLength = byteArrResponseFrame.Length - 2;

            byte[] byteArrData = new byte[iLength];
            Array.Copy(byteArrResponseFrame, 2, byteArrData, 0, iLength);

            byteArrData = com.dalrodor.util.ByteUtility.ReverseBytesRegisterWise(byteArrData);
            Array.Copy(byteArrData, 0, byteArrResponseFrame, 2, byteArrData.Length);

            return byteArrResponseFrame;
        }

        private int iRegisterAddress = 0;
        private int iNoOfRegisters = 0;
        public WriteSingleRegisterResponse(byte[] byteArrResponseFrame, bool isRegisterSwap)
        {
            if (ModbusConstants.bBigEndian & isRegisterSwap)
                byteArrResponseFrame = ReverseRegisterResponse(byteArrResponseFrame);

            // The stream begins at frame index 2, so the address comes from frame bytes 2 and 3
            // and the written value from bytes 4 and 5. A complete frame therefore needs 6 bytes.
            this.SetFrame(byteArrResponseFrame);

            // Read the register address
            iRegisterAddress = Convert.ToInt32(this.objDataStream.ReadShort());

            // Read the new value
            iNoOfRegisters = Convert.ToInt32(this.objDataStream.ReadShort());
        }

        public int GetByteCount()
        {
            return this.iByteCount;
        }

        public int[] GetRegisterValues()
        {
            return this.iArrRegisterValue;
        }

        public int[] GetRegisterValues(int iOffset, int iNoOfRegisters)
        {
            int[] iArrRegisterValues = new int[iNoOfRegisters];

            for (int i = 0; i < iArrRegisterValues.Length; i++)
                iArrRegisterValues[i] = this.iArrRegisterValue[iOffset + i];

            return iArrRegisterValues;
        }

        public int GetRegisterValue(int iOffset)
        {
            return this.iArrRegisterValue[iOffset];
        }

        public int GetRegisterAddress()
        {
            return this.iRegisterAddress;
        }

        public int GetNoOfRegisters()
        {
            return this.iNoOfRegisters;
        }
    }
}
