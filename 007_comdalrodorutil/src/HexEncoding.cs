using System;
using System.Text;

namespace com.dalrodor.util
{
    /// <summary>
    /// Hex text to bytes and back.
    /// </summary>
    public static class HexEncoding
    {
        /// <summary>
        /// Bytes of a hex string: characters that are not hex digits are skipped and counted in
        /// discarded; an odd last digit is dropped (and counted).
        /// </summary>
        public static byte[] GetBytes(string hexString, out int discarded)
        {
            discarded = 0;
            StringBuilder digits = new StringBuilder(hexString.Length);
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    digits.Append(c);
                else
                    discarded++;
            }
            if (digits.Length % 2 != 0)
            {
                discarded++;
                digits.Length--;
            }
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(digits.ToString(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>Upper-case hex, no separators; "" for null.</summary>
        public static string ToString(byte[] bytes)
        {
            if (bytes == null)
                return "";
            StringBuilder text = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                text.Append(b.ToString("X2"));
            return text.ToString();
        }
    }
}
