using System;
using System.Text;

namespace com.dalrodor.util
{
    /// <summary>
    /// Byte-array helpers of the Modbus libraries: hex text, joining, cutting and byte order.
    /// </summary>
    public static class ByteUtility
    {
        /// <summary>Upper-case hex, two characters a byte, no separators; "" for null.</summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            return HexEncoding.ToString(bytes);
        }

        /// <summary>Joins the parts in order; null parts are skipped.</summary>
        public static byte[] Combine(params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] part in parts)
                if (part != null)
                    length += part.Length;
            byte[] result = new byte[length];
            int offset = 0;
            foreach (byte[] part in parts)
            {
                if (part == null)
                    continue;
                Buffer.BlockCopy(part, 0, result, offset, part.Length);
                offset += part.Length;
            }
            return result;
        }

        /// <summary>The ASCII characters of the hex text of the bytes (Modbus ASCII body).</summary>
        public static byte[] GetAsciiBytes(byte[] bytes)
        {
            return Encoding.ASCII.GetBytes(ByteArrayToString(bytes));
        }

        /// <summary>Inverse of ByteArrayToString; characters that are not hex digits are skipped.</summary>
        public static byte[] GetByteArrayFromHexString(string hex)
        {
            int discarded;
            return HexEncoding.GetBytes(hex ?? "", out discarded);
        }

        /// <summary>The first count bytes.</summary>
        public static byte[] GetTruncatedBytes(byte[] bytes, int count)
        {
            return GetTruncatedBytesStartFrom(bytes, 0, count);
        }

        /// <summary>count bytes from start.</summary>
        public static byte[] GetTruncatedBytesStartFrom(byte[] bytes, int start, int count)
        {
            byte[] result = new byte[count];
            Buffer.BlockCopy(bytes, start, result, 0, count);
            return result;
        }

        /// <summary>A reversed copy.</summary>
        public static byte[] ReverseBytes(byte[] bytes)
        {
            byte[] result = (byte[])bytes.Clone();
            Array.Reverse(result);
            return result;
        }

        /// <summary>Swaps the two bytes of each 16-bit register; an odd last byte stays.</summary>
        public static byte[] ReverseBytesRegisterWise(byte[] bytes)
        {
            byte[] result = (byte[])bytes.Clone();
            for (int i = 0; i + 1 < result.Length; i += 2)
            {
                result[i] = bytes[i + 1];
                result[i + 1] = bytes[i];
            }
            return result;
        }
    }
}
