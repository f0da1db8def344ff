/*
 * Parses a read-input-register response frame. The byte count at frame index 2 fixes how many data
 * bytes follow, and those bytes may be passed through ByteUtility.ReverseBytesRegisterWise. The
 * frame is then handed to SetFrame and read back from its DataStream both as 16-bit register
 * values and as raw bytes. The swap must run before SetFrame, because SetFrame copies the frame
 * into the stream.
 */
using System;

namespace com.dalrodor.modbus
{
    /// <summary>
    /// Represents Modbus Read Register Response Frame
    /// </summary>
    public class ReadInputRegisterResponse : ModbusResponse
    {
        private int iByteCount;
        private int[] iArrRegisterValue;
        private byte[] byteArrByteValue;
        private float[] fArrValue;

        /// <summary>
        /// Reverses the register value i.e 16 bits of the response
        /// </summary>
        /// <param name="byteArrResponseFrame"></param>
        /// <returns></returns>
        private byte[] ReverseRegisterResponse(byte[] byteArrResponseFrame)
        {
            // Relies on iByteCount, so the constructor must set it from frame[2] before calling
            // here. The data starts at index 3, after address, function code and byte count; a
            // count of 4 covers indices 3 to 6.
            int iLength = this.iByteCount;

            // register data starts after the byte count
            byte[] byteArrData = new byte[iLength];
            Array.Copy(byteArrResponseFrame, 3, byteArrData, 0, iLength);

            byteArrData = com.dalrodor.util.ByteUtility.ReverseBytesRegisterWise(byteArrData);
            // Writes the result back into the caller's array, so the frame is changed in place and
            // the same array is returned.
            Array.Copy(byteArrData, 0, byteArrResponseFrame, 3, byteArrData.Length);

            return byteArrResponseFrame;
        }

        private int iRegisterAddress = 0;
        private int iNoOfRegisters = 0;

        public ReadInputRegisterResponse(byte[] byteArrResponseFrame, bool isRegisterSwap)
        {
            // Get the byte Count
            this.iByteCount = byteArrResponseFrame[2];

            if (ModbusConstants.bBigEndian & isRegisterSwap)
                byteArrResponseFrame = ReverseRegisterResponse(byteArrResponseFrame);

            this.SetFrame(byteArrResponseFrame);

            // Read the byte count from the data stream
            this.iByteCount = objDataStream.ReadByte();

            // Create register value array
            this.iArrRegisterValue = new int[iByteCount / 2];

            // Loop here for the number of registers. Each register is of 2 bytes
            for (int i = 0; i < iArrRegisterValue.Length; i++)
            {
                // Each register takes two bytes, so an odd byte count leaves its last byte out of
                // the register array but still in byteArrByteValue.
                iArrRegisterValue[i] = this.objDataStream.ReadShort();
            }

            // Rewinds to just after the byte count so the raw bytes cover the same data the
            // register loop read. For example, frame 01 04 04 00 0A 00 0B gives data 04 00 0A 00
            // 0B, two registers, and byte values 00 0A 00 0B.
            this.objDataStream.Position = 1;

            this.byteArrByteValue = new byte[this.iByteCount];
            for (int i = 0; i < this.byteArrByteValue.Length; i++)
            {
                this.byteArrByteValue[i] = this.objDataStream.ReadByteA();
            }
        }

        public int GetByteCount()
        {
            return this.iByteCount;
        }

        public int[] GetRegisterValues()
        {
            return this.iArrRegisterValue;
        }

        public byte[] GetByteValues()
        {
            return this.byteArrByteValue;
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
