namespace com.dalrodor.comm
{
    /// <summary>
    /// USB selects the HID transport in UsbTransport.
    /// </summary>
    public enum enumCommunicationType
    {
        TCPIP,
        ASCII,
        RTU,
        USB,
        FILE,
        TCPIPWIFI,
        /// <summary>
        /// TCP with the serial-number and CRC wrapper of ModbusTcpIpSender; its own value.
        /// </summary>
        NextGen,
        HID_DEVICE = USB,
        SERIAL = ASCII,
        TCP = TCPIP,
        File = FILE,
        MODBUS_IP = TCPIP
    }
    /// <summary>
    /// Whether a connection is idle or in use.
    /// </summary>
    public enum enumState
    {
        FREE,
        BUSY,
        AVAILABLE = FREE,
        IDEAL = FREE,
        CONNECTION_BUSY = BUSY
    }

}
