namespace LMView
{
    /// <summary>
    /// App-wide static references shared between forms.
    /// </summary>
    public class refObject
    {
        public static LMView lmView;
        public static LittleMasterDevice objLittleMasterDevice;
        public static LittleMasterMain objLittleMasterMain;
        public static BatchConfiguration objBatchConfiguration;
        public static modbus objModbus;

        // Path of the LM HID device the app is currently working against.
        public static string SelectedDevicePath;
        public static string SelectedDeviceDisplayName;

        public static void setObject()
        {
            objBatchConfiguration = new BatchConfiguration();
            // Call setActiveDevice first. A null path makes modbus auto-pick the device.
            objModbus = new modbus(SelectedDevicePath);
        }

        // Stash the device the user picked in the device picker. Later calls to
        // setObject() recreate objModbus bound to this device.
        public static void setActiveDevice(string devicePath, string displayName)
        {
            SelectedDevicePath = devicePath;
            SelectedDeviceDisplayName = displayName;
        }
    }
}
