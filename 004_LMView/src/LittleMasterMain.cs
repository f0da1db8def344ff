/*
 * Manages one session with a LittleMaster device for the viewer. The constructors open a modbus
 * link, wrap it in a LittleMasterDevice, and leave the static Constants.OFFLINE flag set to true
 * if either step fails. setOffline moves the session online or offline. Internal and transit
 * devices go through a save-file prompt, with a configuration dialog on first use; other devices
 * get battery and batch-status reports instead. The download methods write device data to
 * FILE_NAME, which the save dialog sets. Two background loops, runCurrentDataThread and
 * lowBatteryFlasher, share the littleMasterDevice field and the OFFLINE flag, and setOffline
 * interrupts both before it changes state.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using AuditTrail;
using LMView.UI;

namespace LMView
{
    /// <summary>
    /// This class has all the methods required for operating in the LittleMaster device
    /// </summary>
    public class LittleMasterMain : refObject
    {
        /// <summary>
        /// Null when the device could not be opened, and set to null by setOffline(true); only
        /// closeCommPort checks it for null, so every other method needs an online session.
        /// </summary>
        public LittleMasterDevice littleMasterDevice;
        /// <summary>
        /// Assigned from littleMasterDevice.getBatchConfiguration() in the second constructor and
        /// in setOffline; downloadBatch and stopBatch compare the device clock with the start and
        /// stop times held here.
        /// </summary>
        private BatchConfiguration batchConfiguration;

        public BatchConfiguration BatchConfiguration
        {
            get { return batchConfiguration; }
            set { batchConfiguration = value; }
        }
        public CurrentDataPanel currentDataPanel;
        public DigitalDataPanel digitalDataPanel;
        /// <summary>
        /// Target path for the .lm download. setOffline sets it from the save dialog, and the
        /// download methods use whatever value it holds at the time.
        /// </summary>
        public String FILE_NAME;
        /// <summary>
        /// Static, so every instance shares it; each pass of the current-data loop holds it while
        /// it talks to the device.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Used to store name of the file downloaded.
        /// </summary>
        private String nameOfDownloadedFile;
        private LMView lmDisp;
        /// <summary>
        /// Set by setOffline; the flasher loop ends once this becomes true.
        /// </summary>
        public Boolean deviceOffline;
        private String serialNumberString;
        /// <summary>
        /// Label text and fonts that lowBatteryFlasher alternates with the serial-number text.
        /// </summary>
        String batteryLowString = "Battery Low";
        Font lowBatteryFont = new Font("Arial", 14, FontStyle.Regular);
        Font serialNumberFont = new Font("Arial", 8, FontStyle.Bold);
        /// <summary>
        /// setOffline interrupts these threads if they are alive; startFlasher creates the flasher
        /// thread.
        /// </summary>
        public Thread currentDataThread;
        public Thread lowBatteryLabelFlasher;
        public Boolean exitFlag = false;
        /// <summary>
        /// Initializes the device communication
        /// </summary>
        /// <param name="lmdisp">LittleMaster display</param>
        public LittleMasterMain(LMView lmdisp)
        {
            this.lmDisp = lmdisp;
            // OFFLINE is raised first and lowered only after both the modbus link and the device
            // wrapper exist, so a failed open leaves the application offline.
            Constants.OFFLINE = true;
            refObject.lmView = lmdisp;
            setObject();
            try 
            {
                // Opens the path stored in refObject.SelectedDevicePath; any exception is logged
                // and swallowed, which leaves littleMasterDevice null.
                modbus device = new modbus(refObject.SelectedDevicePath);
                this.littleMasterDevice = new LittleMasterDevice(device);
                Constants.OFFLINE = false;
            }
            catch (Exception e)
            {
                Logger.Log("Error on Init LittleMasterMain : " + e.Message);
            }
        }

        /// <summary>
        /// Opens the given path and, unlike the first constructor, also publishes the link, this
        /// object and the batch configuration through refObject. On failure it resets OFFLINE and
        /// clears the device reference.
        /// </summary>
        public LittleMasterMain(LMView lmdisp,String devicePath)
        {
            this.lmDisp = lmdisp;
            Constants.OFFLINE = true;
            refObject.lmView = lmdisp;
            try
            {
                modbus device = new modbus(devicePath);
                this.littleMasterDevice = new LittleMasterDevice(device);
                // Published for the ramp-test and job-card forms, which reach the device through
                // refObject.
                objModbus = device;
                objLittleMasterMain = this;
                objLittleMasterDevice = this.littleMasterDevice;
                // Reading the configuration can also throw; that lands in the catch below and
                // drops the device even though the link itself opened.
                this.BatchConfiguration = this.littleMasterDevice.getBatchConfiguration();
                refObject.objBatchConfiguration = this.BatchConfiguration;
                Constants.OFFLINE = false;
            }
            catch (Exception e)
            {
                Logger.Log("Error on Init LittleMasterMain(devicePath) : " + e.Message);
                Constants.OFFLINE = true;
                this.littleMasterDevice = null;
            }

        }

        /// <summary>
        /// Method to begin the download of the batch from the LM device
        /// </summary>
        public void downloadBatchFromLM()
        {
            // Refreshes the configuration on the device before downloadBatch compares times. A
            // failure in either step calls setOffline(true) and is then rethrown to the caller.
            try
            {
                littleMasterDevice.readBatchConfiguration();

                downloadBatch();
            }
            catch (Exception )
            {
                setOffline(true);
                throw;
            }
        }

        /// <summary>
        /// Method to begin the download of the batch from the LM device
        /// </summary>
        public void downloadBatch()
        {
            String path = FILE_NAME;
            DateTime RTC = littleMasterDevice.getDeviceRTC();
            // Times are compared in ticks with the device clock. Example: if the batch starts
            // tomorrow, only a log line is written; there is no exception and no download.
            if (batchConfiguration.getStartTime() > RTC.Ticks)
            {
                Logger.Log("Batch has not started yet : " + batchConfiguration.getBatchName());
            }
            else {
                try
                {
                    String batchName = batchConfiguration.getBatchName();
                    Int64 batchStartTime = batchConfiguration.getStartTime();
                    littleMasterDevice.downloadDataFromLittleMaster(path);
                    // The name is recorded before the file is checked. A missing or zero-length
                    // file is logged and the method returns normally, so the caller sees no error.
                    nameOfDownloadedFile = Path.GetFileName(path);
                    if (!File.Exists(path))
                    {
                        Logger.Log("Download file not created : " + path);
                        return;
                    }
                    if (File.ReadAllBytes(path).Length < 1)
                    {
                        Logger.Log("Downloaded file empty : " + path);
                        return;
                    }
                    Logger.Log("Download Successful : " + path);
                }
                catch (Exception e)
                {
                    Logger.Log("Download Error : " + e.ToString());
                    // On a transfer error the device is disconnected before the exception is
                    // rethrown.
                    littleMasterDevice.disconnectDevice();
                    throw;
                }
            }
        }

        public void download()
        {
            // Repaints the view before the blocking transfer starts.
            lmDisp.Refresh();
            String path = FILE_NAME;
            
                    try
                    {
                        littleMasterDevice.downloadDataFromLittleMaster(path);
                        // If path is null the error box is shown, and the thrown exception reaches
                        // the catch below, which shows its own message and rethrows.
                        if (path != null)
                        {
                            MyMessageBox.ShowBox("Download Successful", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

                            lmDisp.downloadedBatches();
                        }
                        else
                        {
                            MyMessageBox.ShowBox("Error in Downloading", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            throw new Exception("Error in Downloading");
                        }
                    }

                    catch (Exception e)
                    {
                        Logger.Log(e.Message);
                        MyMessageBox.ShowBox("Error in Downloading", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                        throw;
                    }
        }

        /// <summary>
        /// Method to set the device offline or online. If online, check if the LM device has never been
        /// configured with batch. In such case, show configuration dialog
        /// </summary>
        /// <param name="offline"></param>
        public void setOffline(Boolean offline)
        {
            // Both loops are interrupted first. Interrupt only takes effect when a thread blocks,
            // as in Thread.Sleep. In the current-data loop the inner catch handles it: it sets
            // OFFLINE, shows the communication warning and returns. In the flasher the catch
            // prints the message and the loop condition then ends it.
            if (currentDataThread != null && currentDataThread.IsAlive)
            {
                currentDataThread.Interrupt();
            }
            if (lowBatteryLabelFlasher != null && lowBatteryLabelFlasher.IsAlive) {
                lowBatteryLabelFlasher.Interrupt();
            }
            // Set before the view changes so the flasher loop sees the new state on its next
            // check.
            deviceOffline = offline;
            lmDisp.setVisibleProperty(offline);
            if (!offline) {
                // Internal devices and transit product codes take the save-file path; every other
                // device gets the battery and batch-status reports instead.
                if (Constants.LMDeviceType == Constants.LMType.LMInternal || Constants.IsTransitDevice(littleMasterDevice.getProductCode()))
                {
                    lmDisp.setLMDispoVisibleProperty();
                    batchConfiguration = littleMasterDevice.getBatchConfiguration();
                    
                    SaveFileDialog sf = new SaveFileDialog();
                    sf.RestoreDirectory = true;
                    sf.Title = "Save LM File";
                    sf.FileName = "";
                    sf.Filter = "LM File|*.lm";
                    // If the dialog is cancelled or the name is empty, the first-use check is
                    // skipped and control falls through to showCurrentData.
                    if ((sf.ShowDialog() == DialogResult.OK))
                    {
                        if (sf.FileName != "")
                        {
                            FILE_NAME = sf.FileName;
                            lmDisp.Refresh();
                            // Only a device reporting first use gets the configuration dialog.
                            // After OK the batch is downloaded at once and the method returns
                            // without showCurrentData; a failed download sends the view offline
                            // instead of propagating.
                            if (littleMasterDevice.isFirstUse())
                            {
                                ConfigurationBatchOnLM confLMDialog = new ConfigurationBatchOnLM(this, littleMasterDevice);
                                confLMDialog.StartPosition = FormStartPosition.CenterParent;
                                if (confLMDialog.ShowDialog() == DialogResult.OK)
                                {
                                    try
                                    {
                                        download();
                                    }
                                    catch (Exception )
                                    {
                                        lmDisp.goOffline();
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    lmDisp.showCurrentData();
                }
                else {

                    Logger.Log("Battery status :::::: Max voltage is " + littleMasterDevice.getMaxBatteryVoltage().ToString());
                    Logger.Log("  Low warning level : " + Constants.LOW_BATTERY_LEVEL.ToString());
                    Logger.Log("  Current level     : " + littleMasterDevice.getCurrentBatteryVoltage().ToString());

                    // Unlike runCurrentDataThread, this path starts the flasher without checking
                    // whether one is already running.
                    if (littleMasterDevice.batteryLow())
                    {
                        startFlasher(true);
                    }
                    batchConfiguration = littleMasterDevice.getBatchConfiguration();

                    DateTime RTC = littleMasterDevice.getDeviceRTC();

                    serialNumberString = "LM Sr. No. : " + littleMasterDevice.getSerialNumber();

                    // These checks use refObject.objBatchConfiguration, which the second
                    // constructor publishes, not the value just read into batchConfiguration.
                    // Example: an RTC before the start time means not running and shows the start
                    // time; an RTC strictly between start and stop means running. At exactly the
                    // start time, or at or after the stop time, neither box is shown and
                    // IsBatchRunning keeps its earlier value.
                    if (RTC.Ticks < refObject.objBatchConfiguration.getStartTime())
                    {
                        littleMasterDevice.IsBatchRunning = false;
                        MyMessageBox.ShowBox("Batch is configured to start at " + new DateTime(refObject.objBatchConfiguration.getStartTime()).ToString("dd-MMM-yyyy  HH:mm:ss"), "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }

                    if ((refObject.objBatchConfiguration.getStartTime() < RTC.Ticks) && (RTC.Ticks < refObject.objBatchConfiguration.getStopTime()))
                    {
                        littleMasterDevice.IsBatchRunning = true;
                        MyMessageBox.ShowBox("Batch " + refObject.objBatchConfiguration.getBatchName() + " is Running" + "\nStop time of the batch is " + new DateTime(refObject.objBatchConfiguration.getStopTime()).ToString("dd-MMM-yyyy  HH:mm:ss"), "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }

                    // A configuration with zero readings is reported as already stored; this check
                    // runs regardless of the time checks above.
                    if (refObject.objBatchConfiguration.getNumberOfReadings() == 0)
                    {
                        MyMessageBox.ShowBox(refObject.objBatchConfiguration.getBatchName() + " is Already Stored", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                }
            }
            else {
                // Going offline only drops the reference; disconnecting the link is done in
                // closeCommPort.
                littleMasterDevice = null;
                if (offline) {
                    Logger.Log("");
                    Logger.Log("**********************************************************************");
                }
            }


        }
        /// <summary>
        /// Starts a thread to fetch current readings from LM device.
        /// </summary>
        public void runCurrentDataThread()
        {
            try
            {
                // Runs until an exception ends it. Each pass holds _locker for the battery check,
                // the read and the 500 ms sleep.
                while (true)
                {
                    lock (_locker)
                    {
                        Logger.Log("-------> Current Battery Voltage = " + littleMasterDevice.getCurrentBatteryVoltage().ToString() + " 80% is " + Constants.EIGHTY_PERCENT_BATTERY_LEVEL.ToString());
                        // A new flasher starts only when none is alive, so repeated passes do not
                        // stack flasher threads.
                        if (littleMasterDevice.batteryLow() && (lowBatteryLabelFlasher == null || !lowBatteryLabelFlasher.IsAlive))
                        {
                            startFlasher(true);
                        }
                        try
                        {

                            // While OFFLINE is set, the loop sleeps 500 ms and retries without
                            // reading; continue leaves the lock block, which releases _locker.
                            if (Constants.OFFLINE)
                            {
                                System.Threading.Thread.Sleep(500);
                                continue;
                            }
                            double[] currentValues = littleMasterDevice.getCurrentData();
                            // External devices feed digitalDataPanel and all others feed
                            // currentDataPanel. The matching panel must already have been created
                            // by getCurrentDataPanel.
                            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                            {
                                digitalDataPanel.setCurrentValues(currentValues);
                            }
                            else {
                                currentDataPanel.setCurrentValues(currentValues);
                                currentDataPanel.setUnit();
                            }

                            Constants.TODAY = DateTime.Now;

                            // Logs the first two readings, so getCurrentData has to return at
                            // least two values.
                            Logger.Log( Constants.TODAY.ToString("dd-MMM-yyyy  HH:mm:ss") + "\t\t" +  currentValues[0].ToString() + "\t\t" + currentValues[1].ToString());
                            System.Threading.Thread.Sleep(500);
                        }
                        catch (Exception )
                        {
                            // Any failure in the read, the panel update or the sleep marks the
                            // application offline, warns the user and ends the thread.
                            Constants.OFFLINE = true;
                            MyMessageBox.ShowBox("Error Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                            return;
                        }
                    }
                }
            }
            catch (Exception ) { }
        }

        public void startFlasher(Boolean isBatteryLow)
        {
            // The argument only controls the warning box; a new background thread is started
            // either way, and being a background thread it does not keep the process alive at
            // exit.
            if(isBatteryLow)
                MyMessageBox.ShowBox("Battery Low....Please replace the battery", "Low Battery Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);

            lowBatteryLabelFlasher = new Thread(new ThreadStart(lowBatteryFlasher));
            lowBatteryLabelFlasher.IsBackground = true;
            lowBatteryLabelFlasher.Start();
            
        }

        public void lowBatteryFlasher()
        {
            
            // While online with a low battery, alternates every 3 seconds between the red 14-point
            // battery text and the 8-point bold serial number; batteryLow is queried twice per
            // cycle.
            while (!deviceOffline && littleMasterDevice.batteryLow())
            {
                if (littleMasterDevice.batteryLow())
                {
                    lmDisp.setMessageLabel(batteryLowString, Color.Red,lowBatteryFont);
                    try
                    {
                        // An interrupt from setOffline lands here. The loop then ends at the next
                        // condition check because deviceOffline has already been set.
                        Thread.Sleep(3000);
                    }
                    catch (Exception e)
                    {
                        Console.Write(e.Message);
                    }
                    lmDisp.setMessageLabel(serialNumberString, Color.Black,serialNumberFont);
                    
                    try
                    {
                        Thread.Sleep(3000);
                    }
                    catch (Exception e)
                    {
                        Console.Write(e.Message);
                    }
                }
            }
        }
        

        /// <summary>
        /// Stops the current running batch
        /// </summary>
        /// <returns>Returns false if the batch was not stopped</returns>
        public bool stopBatch()
        {
            //read modbus input registers 
            littleMasterDevice.readBatchConfiguration();

            // Compared with the cached batchConfiguration. A clock after the stop time or before
            // the start time means no batch is running, and the method returns false without
            // stopping anything.
            DateTime RTC = littleMasterDevice.getDeviceRTC();

            if (RTC.Ticks > batchConfiguration.getStopTime() || RTC.Ticks < batchConfiguration.getStartTime())
            {
                littleMasterDevice.IsBatchRunning = false;
                MyMessageBox.ShowBox("Batch Is Not Running", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            DialogResult dr = MyMessageBox.ShowBox("Sure You Want to Stop the batch?", "Confirm Stop", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Question);
            // Only an explicit No cancels; any other dialog result goes ahead with the stop.
            switch (dr)
            {
                case DialogResult.No :
                    return false;
                default :
                    break;
            }
            Logger.Log(">>> Stop batch.....");
            try
            {
                Debug.Print("##########    before - Current Time : " + DateTime.Now.ToString());
                littleMasterDevice.stopBatch();
                Debug.Print("##########    After - Current Time : " + littleMasterDevice.getDeviceRTC().ToString());
                //read modbus input registers 
                littleMasterDevice.readBatchConfiguration();
                littleMasterDevice.IsBatchRunning = false;
                // Writes an audit entry with activity code 9 listing operator, batch, start, stop
                // and interval. When no user is logged in, the entry is attributed to a fixed
                // account looked up by login ID.
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 9, "< OperatorName : " + littleMasterDevice.getBatchConfiguration().getOperatorName() +
                   "; BatchName : " + littleMasterDevice.getBatchConfiguration().getBatchName() + "; StartTime : " + new DateTime(littleMasterDevice.getBatchConfiguration().getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(littleMasterDevice.getBatchConfiguration().getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) +
                   "; StoreInterval : " + littleMasterDevice.getBatchConfiguration().getInterval() + " > stopped by " + ApplicationSystem.getCurrentStatus().getLoggedInUser().getLoginID(), "", "");
                }
                else
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, UserADO.getInstance().getUser("aqwire").getUid(), 9, "< OperatorName : " + littleMasterDevice.getBatchConfiguration().getOperatorName() +
                     "; BatchName : " + littleMasterDevice.getBatchConfiguration().getBatchName() + "; StartTime : " + new DateTime(littleMasterDevice.getBatchConfiguration().getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(littleMasterDevice.getBatchConfiguration().getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) +
                     "; StoreInterval : " + littleMasterDevice.getBatchConfiguration().getInterval() + " > stopped by " + UserADO.getInstance().getUser("aqwire").getLoginID(), "", "");
                }
            }
            catch (Exception )
            {
                // On any failure the application goes offline, the link is disconnected, and
                // setOffline(true) clears the device reference; the method returns false.
                Constants.OFFLINE = true;
                MyMessageBox.ShowBox("Error : C0008\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                littleMasterDevice.disconnectDevice();
                setOffline(true);
                return false;
            }
            // True only after the device stop and the audit entry both succeeded.
            return true;
        }
        /// <summary>
        /// Returns a meipanel
        /// </summary>
        /// <returns>Panel</returns>
        public Panel getMEIPanel(SplitContainer sc)
        {
            // The panel receives the OFFLINE flag as it stands at creation time.
            MEIPanel panel = new MEIPanel(sc,littleMasterDevice,Constants.OFFLINE);
            return panel;
        }

        public Panel getOfflinePanel(SplitContainer sc, LMView lmView, LittleMasterFileData littleMasterFileData)
        {
            OfflinePanel panel = new OfflinePanel(sc, lmView, littleMasterFileData);
            return panel;
        }
        /// <summary>
        /// Returns a panel containing live values from the device
        /// </summary>
        /// <returns></returns>
        public SplitContainer getCurrentDataPanel(SplitContainer sc)
        {
            // Stores the new panel in the field the current-data loop writes to; each call
            // replaces the previous panel.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                this.digitalDataPanel = new DigitalDataPanel(littleMasterDevice);
                return digitalDataPanel.getCurrentDataPanel(sc);
            }
            else {
                this.currentDataPanel = new CurrentDataPanel(littleMasterDevice, this.batchConfiguration);
                return currentDataPanel.getCurrentDataPanel(sc);
            }
        }
        /// <summary>
        /// Close the comm port.
        /// </summary>
        public void closeCommPort() {
            Logger.Log("Closing Communication Port");
            try
            {
                // A null device means there is nothing to close. A failed disconnect is shown in a
                // message box rather than thrown.
                if (littleMasterDevice != null)
                {
                    littleMasterDevice.disconnectDevice();
                }
            }
            catch (Exception )
            {
                MyMessageBox.ShowBox("Problem closing Comport. \nRestart application if not connect with LM.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
        }

       
    }
}
