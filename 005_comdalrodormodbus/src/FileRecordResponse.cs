/*
 * Holds one sub-response of a file record read: a reference type, an int array of register values
 * and a byte array. Both arrays are stored and returned by reference exactly as passed to the
 * constructor, so changes made through a getter's result show in the instance.
 */
namespace com.dalrodor.modbus
{
    public class FileRecordResponse
    {
        private byte byteRefType;
        private int[] iArrRegisterValue;
        private byte[] byteArrByteValue;

        public FileRecordResponse(byte byteRefType, int[] iArrRegisterValue, byte[] byteArrByteValue)
        {
            this.byteRefType = byteRefType;
            this.iArrRegisterValue = iArrRegisterValue;
            this.byteArrByteValue = byteArrByteValue;
        }

        public byte GetRefType()
        {
            return this.byteRefType;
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
        /// Copies iNoOfRegisters values starting at iOffset. For example, offset 2 and count 3
        /// return elements 2, 3 and 4. Any index past the end throws IndexOutOfRangeException.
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
    }
}
