/*
 * Wraps a byte array in a MemoryStream and reads fixed-width integers from the current position
 * through BitConverter, so byte order is the host's, not the wire's. ReadBytes drains whatever is
 * left, and ReadFloat works only on the array it is given and leaves the stream alone.
 */
using System;

namespace com.dalrodor.modbus
{
    public class DataStream : System.IO.MemoryStream
    {
        byte[] byteArrData;
        public DataStream(byte[] byteArrData) : base(byteArrData)
        {
            this.byteArrData = byteArrData;
        }
        public byte ReadByteA()
        {
            return (byte)base.ReadByte();
        }
        /// <summary>
        /// Reads two bytes and advances Position by two; on a little-endian host the bytes 0x01
        /// 0x00 give 1. ReadInt and ReadLong do the same with four and eight bytes.
        /// </summary>
        public Int16 ReadShort()
        {
            byte[] byteArr = new byte[2];
            base.Read(byteArr, 0, 2);
            return BitConverter.ToInt16(byteArr, 0);
        }
       public int ReadInt()
       {
           byte[] byteArr = new byte[4];
           base.Read(byteArr, 0, 4);
           return BitConverter.ToInt32(byteArr, 0);
       }
      public Int64 ReadLong()
      {
         byte[] byteArr = new byte[8];
         base.Read(byteArr, 0, 8);
         return BitConverter.ToInt64(byteArr, 0);
      }
      public float ReadFloat(byte[] byteArrFloat)
        {
            double tempvalue = BitConverter.ToDouble(byteArrFloat, 0);
            float f = (float)tempvalue;
            return f;
        }
        public byte[] ReadBytes()
        {
            int iSize = (int)(base.Length - base.Position);
            byte[] byteArr = new byte[iSize];
            for (int i = 0; i < iSize; i++)
            {
                byteArr[i] = ReadByteA();
            }
            return byteArr;
        }
    }
}
