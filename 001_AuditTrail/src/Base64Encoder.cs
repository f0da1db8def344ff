using System;

namespace AuditTrail
{
    /// <summary>
    /// Standard Base64 text of a byte array (used for the stored password digests).
    /// </summary>
    public class Base64Encoder
    {
        private readonly byte[] source;

        public Base64Encoder(byte[] source)
        {
            this.source = source;
        }

        public string GetEncoded()
        {
            return Convert.ToBase64String(source);
        }
    }
}
