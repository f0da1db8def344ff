/*
 * Parses a response for a user-defined function code into register values and raw bytes, using
 * frame[2] as the byte count and applying no byte swapping. All parsing sits in one try block
 * whose catch discards the exception. A short or malformed frame therefore leaves the fields as
 * they were when the failure occurred; a 2-byte frame, for example, leaves both arrays null and
 * the count zero.
 */
using System;

namespace com.dalrodor.modbus
{
    public class UserDefinedFunctionResponse : ModbusResponse
    {
        private int iByteCount;
        private int[] iArrRegisterValue;
        private byte[] byteArrByteValue;
        private float[] fArrValue;
        private int iRegisterAddress = 0;
        private int iNoOfRegisters = 0;

        public UserDefinedFunctionResponse(byte[] byteArrResponseFrame)
        {
            try
            {
                // Get the byte Count
                this.iByteCount = byteArrResponseFrame[2];

                this.SetFrame(byteArrResponseFrame);

                // Create register value array
                this.iArrRegisterValue = new int[iByteCount / 2];

                // Loop here for the number of registers. Each register is of 2 bytes
                for (int i = 0; i < iArrRegisterValue.Length; i++)
                {
                    // Each register takes two bytes, so an odd byte count rounds down to whole
                    // registers.
                    iArrRegisterValue[i] = this.objDataStream.ReadShort();
                }

                // Position 1 skips the byte-count byte of the frame data, so the raw bytes are the
                // iByteCount bytes that follow it.
                this.objDataStream.Position = 1;

                this.byteArrByteValue = new byte[this.iByteCount];
                for (int i = 0; i < this.byteArrByteValue.Length; i++)
                {
                    this.byteArrByteValue[i] = this.objDataStream.ReadByteA();
                }
            }
            catch (Exception) { }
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

        /// <summary>
        /// Throws IndexOutOfRangeException when iOffset plus the count runs past the register
        /// array.
        /// </summary>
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
