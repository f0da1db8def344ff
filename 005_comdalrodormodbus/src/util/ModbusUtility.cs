namespace com.dalrodor.modbus.util
{
    /// <summary>
    /// Frame checks of Modbus ASCII (LRC) and Modbus RTU (CRC-16).
    /// </summary>
    public static class ModbusUtility
    {
        /// <summary>
        /// Modbus LRC: two's complement of the 8-bit sum of the bytes.
        /// </summary>
        public static byte CalculateLrc(byte[] byteArrData)
        {
            byte byteLrc = 0;
            foreach (byte byteValue in byteArrData)
                byteLrc += byteValue;
            return (byte)(-byteLrc);
        }

        /// <summary>
        /// Modbus CRC-16 (initial 0xFFFF, polynomial 0xA001). The senders write the high byte of the
        /// result first, so the result holds the CRC with its bytes swapped: written that way the
        /// low byte of the CRC goes first on the wire, as Modbus RTU sends it.
        /// </summary>
        public static int GetCrc16(byte[] byteArrData)
        {
            int iCrc = 0xFFFF;
            foreach (byte byteValue in byteArrData)
            {
                iCrc ^= byteValue;
                for (int i = 0; i < 8; i++)
                {
                    if ((iCrc & 0x0001) != 0)
                        iCrc = (iCrc >> 1) ^ 0xA001;
                    else
                        iCrc >>= 1;
                }
            }
            return ((iCrc & 0xFF) << 8) | (iCrc >> 8);
        }
    }
}
