namespace LMView.Class
{
    /// <summary>
    /// Holds everything kept for one connected device. DevicePath doubles as its key in
    /// DeviceManager.Devices.
    /// </summary>
    public class DeviceContext
    {
        public string DevicePath { get; set; }      // device path (key in Devices dictionary)
        public string SerialNumber { get; set; }    
        public string ProductCode { get; set; }     // Product code / Model
        public modbus Modbus { get; set; }          // Handles modbus communication object
        public LittleMasterMain LittleMasterMain { get; set; }  // Device communication object
        public LittleMasterDevice LittleMasterDevice { get; set; }      // Device data object
    }
}
