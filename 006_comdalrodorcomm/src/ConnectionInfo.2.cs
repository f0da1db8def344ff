using System.CodeDom.Compiler;
using System.IO.Ports;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;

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
        TCPIPWIFI
    }
    /// <summary>
    /// Whether a connection is idle or in use.
    /// </summary>
    public enum enumState
    {
        FREE,
        BUSY
    }

}
