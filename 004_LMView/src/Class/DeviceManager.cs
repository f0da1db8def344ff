using System.Collections.Generic;

namespace LMView.Class
{
    /// <summary>
    /// Device Manager class for accessing device lists
    /// </summary>
    public static class DeviceManager
    {
        /// <summary>
        /// List of devices dictionary used for communication, where
        /// key = device path and value = DeviceContext object
        /// </summary>
        public static Dictionary<string, DeviceContext> Devices = new Dictionary<string, DeviceContext>();

    }
}
