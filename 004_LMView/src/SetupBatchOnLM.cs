/*
 * Edits the batch recording settings for a connected device and writes them to it through
 * clsSetUpBatchOnLM. Load fills the controls from the values objSetUpBatchOnLM holds, builds the
 * time zone list and starts a one-second clock display. The interval spinners and the date-time
 * dialog write into the shared BatchConfiguration held in config, and calculateNumberOfReadings
 * derives the reading count from it. The form opens locked: Edit compares the device clock with
 * the stored batch window before unlocking, and Configure Batch validates the inputs and writes
 * them. In multi-device mode each successful write is followed by picking a remaining device,
 * reconnecting to it and rebuilding the per-device objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using System.IO;
namespace LMView
{
    public partial class SetupBatchOnLM : Form
    {
        /// <summary>
        /// Holds the values read from and written to the device; a new one is built for each device
        /// switched to in multi-device setup.
        /// </summary>
        clsSetUpBatchOnLM objSetUpBatchOnLM;
        LMView lmDisp;

        /// <summary>
        /// Connection, device and batch configuration of the active device; config is changed in
        /// place by the interval and time handlers and read by validation and the reading count.
        /// </summary>
        LittleMasterMain littleMasterMain;
        LittleMasterDevice littleMasterDevice;
        BatchConfiguration config;

        /// <summary>
        /// Controls of the date-time dialog that callSelectDateTime builds in code each time it is
        /// opened.
        /// </summary>
        DateTimePicker dateTimePicker;
        Button btnOK;
        Button btnCancel;

        /// <summary>
        /// Value picked in the dialog, or the default that a button handler seeds before opening
        /// it.
        /// </summary>
        DateTime selectedDateTime;
        /// <summary>
        /// Current time kept in PC local time; the timer advances it and it is converted into
        /// timeZone for display and for the start-time check.
        /// </summary>
        DateTime currentDateTime;
        /// <summary>
        /// The date-time dialog; any earlier one is closed before a new one is built.
        /// </summary>
        Form form;

        /// <summary>
        /// Zone of the batch, taken from the stored selection at load and replaced when the combo
        /// selection changes.
        /// </summary>
        TimeZoneInfo timeZone;

        /// <summary>
        /// Sensor type and maximum reading count of the device last switched to in multi-device
        /// setup, compared by validateDeviceForMultipleBatch.
        /// </summary>
        char cPrevDeviceSencerType = '\0';
        int iPrevDeviceMaxNoOfReadings = 0;

        private bool bIsMultipleDeviceSetup;
        /// <summary>
        /// True after load; cleared after the first successful multi-device pass, so later passes
        /// check only the name lengths.
        /// </summary>
        private bool bIsValidationRequired;

        List<ConnectedDeviceInfo> allDevices; // for Configure Now

        /// <summary>
        /// True while Load runs, so the time zone change handler, fired when the combo is bound and
        /// selected, updates timeZone without resetting the times.
        /// </summary>
        bool isPageload = false;

        /// <summary>
        /// Smallest store interval in seconds that validateInputData accepts; 5 unless Load lowers
        /// it to 3 for sensor types 'B' and 'H'.
        /// </summary>
        int iMinBatchIntervalInSecound = 5;

        /// <summary>
        /// Names the text box the dialog edits: "CurrentTime", "StartTime" or "StopTime"; read by
        /// form_Load and btnOK_Click.
        /// </summary>
        private string dateUpdate = null;

        /// <summary>
        /// Device paths whose batch was written in this session; multipleDeviceBatchConfig leaves
        /// them out of the remaining list.
        /// </summary>
        List<string> configuredDevicePaths = new List<string>();

        public SetupBatchOnLM(LMView lmdisp, bool bMultipleSetup, List<ConnectedDeviceInfo> devices)
        {
            // InitializeComponent runs first so every control exists before the handlers below
            // touch them.
            InitializeComponent();
            lmDisp = lmdisp;
            littleMasterMain = lmdisp.littleMasterMain;
            littleMasterDevice = littleMasterMain.littleMasterDevice;
            // The batch configuration object comes from the device object of the connection lmdisp
            // holds.
            config = littleMasterDevice.getBatchConfiguration();

            objSetUpBatchOnLM = new clsSetUpBatchOnLM(littleMasterMain);
            bIsMultipleDeviceSetup = bMultipleSetup;
            allDevices = devices; // injected
        }

        private void SetupBatchOnLM_Load(object sender, EventArgs e)
        {
            try
            {
                isPageload = true;

                // The stored selection is an index into Constants.enumTimeZone; its description is
                // the zone id passed to TZConvert.
                int TimeZoneIndex = objSetUpBatchOnLM.timeZoneSelection_;

                string TimeZoneId = Constants.GetEnumDescription((Constants.enumTimeZone)TimeZoneIndex);

                // Now we can use that TimeZoneid
                timeZone = TimeZoneConverter.TZConvert.GetTimeZoneInfo(TimeZoneId);

                // The reading count is display only; the white background keeps it readable while
                // disabled.
                txtBoxNumOfReadings.Enabled = false;
                txtBoxNumOfReadings.BackColor = Color.White;

                // Ticks every 1000 ms and calls currentTimeUpdate, which replaces the device clock
                // shown below from the next second on.
                System.Windows.Forms.Timer timerDateTimeUpdate = new System.Windows.Forms.Timer();
                timerDateTimeUpdate.Enabled = true;
                timerDateTimeUpdate.Interval = 1000;
                timerDateTimeUpdate.Tick += new EventHandler(currentTimeUpdate);

                txtBoxID.Text = objSetUpBatchOnLM.operatorNameField_;
                txtBoxBatchName.Text = objSetUpBatchOnLM.batchNameField_;

                DateTime deviceDateTime = littleMasterDevice.getDeviceRTC();

                txtBoxCurrentTime.Text = deviceDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
                txtBoxCurrentUTCTime.Text = deviceDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
                txtBoxStartTime.Text = objSetUpBatchOnLM.startDateField_.ToString("dd-MMM-yyyy  HH:mm:ss");
                txtBoxStopTime.Text = objSetUpBatchOnLM.stopDateField_.ToString("dd-MMM-yyyy  HH:mm:ss");
                // 'C' selects index 0, "Deg C"; any other unit character selects index 1, "Deg F".
                cmbTempUnit.SelectedIndex = (objSetUpBatchOnLM.tempUnit_ == 'C') ? 0 : 1;

                rbPermenantOn.Checked = objSetUpBatchOnLM.bDisplayPermenantOn;

                // Checking roll-over fires rbBatchTypeRollOver_CheckedChanged, which sets the stop
                // text and disables the stop picker.
                rbBatchTypeRollOver.Checked = objSetUpBatchOnLM.bBatchType;

                // V1 firmware is given stop-on-full with the choice hidden, so the roll-over value
                // read above is overridden.
                if (littleMasterDevice != null && littleMasterDevice.IsV1Firmware())
                {
                    rbBatchTypeStopOnFull.Checked = true;
                    groupBoxBatchType.Visible = false;
                }

                // The stored interval is in milliseconds and is split into its parts; for example
                // 3,725,000 ms gives 1 h, 2 min and 5 s.
                long intervalTempIn = objSetUpBatchOnLM.intervalField_;

                hourNumUpDown.Value = TimeSpan.FromMilliseconds(intervalTempIn).Hours;
                minNumUpDown.Value = TimeSpan.FromMilliseconds(intervalTempIn).Minutes;
                secNumUpDown.Value = TimeSpan.FromMilliseconds(intervalTempIn).Seconds;
                // The computed count is replaced on the next line by the count stored for the
                // batch.
                calculateNumberOfReadings();

                txtBoxNumOfReadings.Text = objSetUpBatchOnLM.numberOfReadingsField_.ToString();

                // Location DropDown
                Dictionary<int, string> availableTimeZones = new Dictionary<int, string>();

                // Iterate through all enum values
                foreach (var timeZone in Enum.GetValues(typeof(Constants.enumTimeZone)))
                {
                    // Each enum value is looked up as a zone id; ids TZConvert cannot resolve are
                    // skipped, so the list can be shorter than the enum.
                    string tzName = Constants.GetEnumDescription((Constants.enumTimeZone)(int)timeZone);

                    try
                    {
                        TimeZoneInfo tz = TimeZoneConverter.TZConvert.GetTimeZoneInfo(tzName);
                        availableTimeZones.Add((int)timeZone, tz.DisplayName);
                    }
                    catch (Exception)
                    {
                        // ignored: invalid or removed time zone
                    }
                }

                // Set ComboBox
                cmbTimeZone.DataSource = new BindingSource(availableTimeZones, null);
                cmbTimeZone.DisplayMember = "Value";   // Display Time zone Name
                // The stored zone is then selected with a KeyValuePair equal in both key and
                // display name, which matches the bound entry by value.
                cmbTimeZone.ValueMember = "Key";       // Access Time Zone Id

                // Convert int → TimeZoneId string
                string selectedTimeZoneId = Constants.GetEnumDescription((Constants.enumTimeZone)TimeZoneIndex);

                // Get TimeZoneInfo
                TimeZoneInfo selectedTz = TimeZoneConverter.TZConvert.GetTimeZoneInfo(selectedTimeZoneId);


                // Find the KeyValuePair that matches selectedTz.Id
                cmbTimeZone.SelectedItem = new KeyValuePair<int, string>(
                    TimeZoneIndex,
                    selectedTz.DisplayName
                );

                txtBoxNumOfReadings.Enabled = false;

                bIsValidationRequired = true;

                // The working interval handlers are attached only now, so setting the spinners
                // above did not run their wrap rules or write the interval into config.
                hourNumUpDown.ValueChanged += new EventHandler(hourNumUpDown_ValueChanged);
                minNumUpDown.ValueChanged += new EventHandler(minNumUpDown_ValueChanged);
                secNumUpDown.ValueChanged += new EventHandler(secNumUpDown_ValueChanged);
                // The device clock holds the batch zone's time; the form keeps the PC's local time.
                currentDateTime = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(objSetUpBatchOnLM.currentDateField_, DateTimeKind.Unspecified), timeZone, TimeZoneInfo.Local);
                // The form opens locked; Edit or a multi-device pass unlocks it.
                makeEnabled(false);

                // For these sensor types, an interval under 3 s with zero hours and minutes is
                // raised to 3 s, the floor that validation then checks.
                if (objSetUpBatchOnLM.SupportedSensors_ == 'B' || objSetUpBatchOnLM.SupportedSensors_ == 'H')
                {
                    if (hourNumUpDown.Value == 0 && minNumUpDown.Value == 0 && secNumUpDown.Value < 3)
                        secNumUpDown.Value = 3;
                    // Lowers the validation floor from 5 s to 3 s for these sensor types.
                    iMinBatchIntervalInSecound = 3;
                }

                isPageload = false;
            }
            catch (Exception e1)
            {
                // Any failure during loading is only shown; the controls keep whatever was filled
                // before it.
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Adds 10,000,000 ticks, one second, to the stored clock rather than reading the PC clock,
        /// so an offset set through the dialog is kept. The value has no kind, so ConvertTime and
        /// ToUniversalTime treat it as PC local time; it is shown converted into the batch zone and
        /// as UTC.
        /// </summary>
        private void currentTimeUpdate(object sender, EventArgs e)
        {
            currentDateTime = new DateTime(currentDateTime.Ticks + 10000000);
            txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Controls are locked before closing.
            makeEnabled(false);
            Close();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            reset();
        }

        /// <summary>
        /// Clears only the ID, name and reading count; interval, times and options keep their
        /// values.
        /// </summary>
        private void reset()
        {
            txtBoxID.Text = "";
            txtBoxBatchName.Text = "";
            txtBoxNumOfReadings.Text = "";
        }

        /// <summary>
        /// Single mode validates and writes. In multi-device mode the first pass validates, writes
        /// the current device and then moves to another; later passes check only the name lengths,
        /// since the rest of the settings carry over from the first device.
        /// </summary>
        private void cmdConfigureBatch_Click(object sender, EventArgs e)
        {

            if (!bIsMultipleDeviceSetup)
            {
                if (validateInputData())
                    singleDeviceBatchConfig();
            }
            else // multiple device Setup
            {
                if (bIsValidationRequired)
                {
                    if (validateInputData())
                    {
                        singleDeviceBatchConfig();    // configure current selected device
                        multipleDeviceBatchConfig();  // configure others
                        bIsValidationRequired = false;
                        makeEnableForMultiDevice();
                    }
                }
                else // successive batch configuration after first configuration successful
                {
                    // Only the length rule is applied here; blank names are not rejected on later
                    // passes.
                    if (txtBoxID.Text.TrimEnd().Length > 10 || txtBoxBatchName.Text.TrimEnd().Length > 10)
                    {
                        MyMessageBox.ShowBox("ID Number and Batch Name must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK,
                            MyMessageBox.MyMessageIcon.Information);
                        return;
                    }

                    // to configure current selected device
                    singleDeviceBatchConfig();

                    // after succesfull batch configuration of current device , call  multi device Setup
                    multipleDeviceBatchConfig();

                    makeEnableForMultiDevice();
                }

            }
        }

        /// <summary>
        /// Confirms overwriting a running batch and a permanently lit display, pushes the form
        /// values into objSetUpBatchOnLM and writes them to the device. Declining either prompt
        /// returns without writing.
        /// </summary>
        private void singleDeviceBatchConfig()
        {
            if (IsCurrentDeviceBatchRunning())
            {
                DialogResult result = MyMessageBox.ShowBox("Batch already running.\nDo you want to reconfigure the batch?",
                    "Batch Already Running",
                    MyMessageBox.MyMessageButtons.YesNo,
                    MyMessageBox.MyMessageIcon.Information);

                if (result != DialogResult.Yes)
                    return;
            }

            if (rbPermenantOn.Checked == true)
            {
                DialogResult result = MyMessageBox.ShowBox("Battery life will be significantly reduce. \nDo you want to continue with this configruation.", "Information",
                    MyMessageBox.MyMessageButtons.YesNo,
                    MyMessageBox.MyMessageIcon.Information);
                switch (result)
                {
                    case System.Windows.Forms.DialogResult.Yes: break;
                    // No re-enables the controls so the display choice can be changed; any other
                    // result continues as Yes.
                    case System.Windows.Forms.DialogResult.No: makeEnabled(true); return;
                }
            }
            // Pushes the current spinner values into config before the write.
            updateInterval();

            // Pads to exactly 10 characters: "AB" becomes "AB" followed by 8 spaces. Substring
            // throws for names over 10 characters, which both callers reject first.
            objSetUpBatchOnLM.operatorNameField = txtBoxID.Text.TrimEnd() + "          ".Substring(txtBoxID.Text.TrimEnd().Length);
            objSetUpBatchOnLM.batchNameField = txtBoxBatchName.Text.TrimEnd() + "          ".Substring(txtBoxBatchName.Text.TrimEnd().Length);

            // The times are parsed back from their text boxes with the current culture, so they
            // carry whole seconds only.
            objSetUpBatchOnLM.startDateField = DateTime.Parse(txtBoxStartTime.Text);

            objSetUpBatchOnLM.stopDateField = DateTime.Parse(txtBoxStopTime.Text);
            objSetUpBatchOnLM.currentDateField = DateTime.Parse(txtBoxCurrentTime.Text);
            objSetUpBatchOnLM.tempUnit = (cmbTempUnit.SelectedIndex == 0) ? 'C' : 'F';
            objSetUpBatchOnLM.bDisplayPermenantOn = rbPermenantOn.Checked;
            // SelectedValue is the dictionary key, the enum index of the zone.
            objSetUpBatchOnLM.timeZoneSelection = (int)cmbTimeZone.SelectedValue;
            objSetUpBatchOnLM.bBatchType = rbBatchTypeRollOver.Checked;
            try
            {
                // Only a successful write records the device path, so a failed device stays in the
                // remaining list.
                objSetUpBatchOnLM.configureBatch();
                if (bIsMultipleDeviceSetup)
                    configuredDevicePaths.Add(refObject.SelectedDevicePath);
                makeEnabled(false);
            }
            catch (Exception)
            {
                // On failure single mode closes the form; both modes refresh the main view.
                if (!bIsMultipleDeviceSetup) // multiDeviceConfig is handled seperately
                    Close();

                lmDisp.showSingleMEIData();

            }
        }

        /// <summary>
        /// Lists the devices not yet written; when none remain it reports success and closes.
        /// Otherwise the picked device is made active, the old port is closed and a new connection
        /// and its objects are built on the picked path. Cancelling the picker stays on the current
        /// device.
        /// </summary>
        private void multipleDeviceBatchConfig()
        {
            try
            {
                if (littleMasterDevice != null)
                {
                    // The current device is recorded only once its batch is written, so it is
                    // left out of the remaining list only when it was configured.

                    // remaining devices
                    List<ConnectedDeviceInfo> remainingDevices =
                        allDevices
                        .Where(x => !configuredDevicePaths.Contains(x.DevicePath))
                        .ToList();

                    // ALL DONE (no devices left)
                    if (remainingDevices.Count == 0)
                    {
                        MyMessageBox.ShowBox(
                            "All Devices Configured Successfully",
                            "Batch Configuration",
                            MyMessageBox.MyMessageButtons.OK,
                            MyMessageBox.MyMessageIcon.Information);

                        Close();
                        return;
                    }


                    var dlg = new global::LMView.UI.SelectDeviceForBatch(remainingDevices);

                    // After Cancel the form keeps the ID, name and Configure Batch enabled by the
                    // caller, so another pass can be run.
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // Use the result
                    ConnectedDeviceInfo selected = dlg.SelectedDevice;

                    // refObject receives the picked path, and the new connection below is opened
                    // on refObject.SelectedDevicePath.
                    refObject.setActiveDevice(selected.DevicePath,selected.ToString());

                    // The old connection is closed before a new LittleMasterMain is opened on the
                    // selected path. Every per-device object below is rebuilt from that new
                    // connection, but the alarms entered once go to each device.
                    List<AlarmConfiguration> lstTempAlarmConfig = objSetUpBatchOnLM.lstTempAlarmConfig;
                    List<AlarmConfiguration> lstRHAlarmConfig = objSetUpBatchOnLM.lstRHAlarmConfig;
                    littleMasterMain.closeCommPort();

                    littleMasterMain = new LittleMasterMain(this.lmDisp, refObject.SelectedDevicePath);
                    littleMasterDevice = littleMasterMain.littleMasterDevice;
                    objSetUpBatchOnLM = new clsSetUpBatchOnLM(littleMasterMain);
                    config = littleMasterDevice.getBatchConfiguration();

                    // Replaces the object built two lines above; the alarm lists saved before the
                    // switch are copied onto it.
                    objSetUpBatchOnLM = new clsSetUpBatchOnLM(littleMasterMain);
                    objSetUpBatchOnLM.lstTempAlarmConfig = lstTempAlarmConfig;
                    objSetUpBatchOnLM.lstRHAlarmConfig = lstRHAlarmConfig;

                    makeEnableForMultiDevice();

                    // Stored for validateDeviceForMultipleBatch, which compares another device
                    // against these two values.
                    cPrevDeviceSencerType = littleMasterDevice.getSupportedSensors();
                    iPrevDeviceMaxNoOfReadings = littleMasterDevice.getMaxNumberOfReadings();

                }
            }
            catch (Exception)
            {
                // After the message the method calls itself, showing the picker again over the
                // same remaining list; cancelling it ends the retries.
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....",
                    "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                multipleDeviceBatchConfig();
            }
        }

        /// <summary>
        /// Reads the batch window and clock fresh from the device. A batch counts as running only
        /// when start &lt; RTC &lt; stop, both strict; any exception is treated as not running, so
        /// no prompt is shown.
        /// </summary>
        bool IsCurrentDeviceBatchRunning()
        {
            try
            {
                // Read batch configuration from device
                littleMasterDevice.readBatchConfiguration();
                BatchConfiguration cfg = littleMasterDevice.getBatchConfiguration();

                // Get device RTC
                DateTime deviceTime = littleMasterDevice.getDeviceRTC();

                // Batch is RUNNING if current time is between start and stop
                return cfg.getStartTime() < deviceTime.Ticks &&
                       deviceTime.Ticks < cfg.getStopTime();
            }
            catch
            {
                // If anything goes wrong, safely assume NO BATCH RUNNING
                return false;
            }
        }

        /// <summary>
        /// False when the device's sensor type or maximum reading count differs from the values
        /// stored after the last switch.
        /// </summary>
        private bool validateDeviceForMultipleBatch(LittleMasterDevice objLittleMasterDevice)
        {
            if (cPrevDeviceSencerType != objLittleMasterDevice.getSupportedSensors())
                return false;
            if (iPrevDeviceMaxNoOfReadings != objLittleMasterDevice.getMaxNumberOfReadings())
                return false;

            return true;
        }

        /// <summary>
        /// Checks run in order: name lengths, numeric spinners, interval range, blank names, start
        /// against current time and reading count. The first failure shows its message and returns
        /// false.
        /// </summary>
        private bool validateInputData()
        {
            if (txtBoxID.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("ID Number must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            if (txtBoxBatchName.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("Batch Name must be less then or equal to 10 \ncharacters", "Information", MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information);
                return false;
            }

            if (!Constants.IsNumeric(hourNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Hour must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            if (!Constants.IsNumeric(minNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Minute must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            if (!Constants.IsNumeric(secNumUpDown.Value.ToString()))
            {
                MyMessageBox.ShowBox("Seconds must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            // intMin is total minutes and intSec total seconds; for 1 h 2 min 5 s, intMin is 62
            // and intSec 3,725.
            int intHour = (int)hourNumUpDown.Value;
            int intMin = intHour * 60 + (int)minNumUpDown.Value;
            int intSec = intMin * 60 + (int)secNumUpDown.Value;

            // 0:0:0 gets the same message as an interval under the floor.
            if (intHour == 0 && intMin == 0 && intSec == 0)
            {
                MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again.", "Error", MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            else if (intHour == 0 && intMin == 0 && intSec < iMinBatchIntervalInSecound)
            {
                MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again.", "Error", MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            else if ((intHour >= 18 && intMin > 0) || (intHour >= 18 && intSec < iMinBatchIntervalInSecound))
            {
                MyMessageBox.ShowBox("Store Interval must be less than 18 hours \nPlease Enter Again", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            // The blank tests use the untrimmed text, so a name of only spaces passes them.
            if (txtBoxID.Text.Length == 0)
            {
                MyMessageBox.ShowBox("ID Number can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            if (txtBoxBatchName.Text.Length == 0)
            {
                MyMessageBox.ShowBox("Batch Name can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            // The local clock is converted into the batch zone, as the start time is, and compared
            // in ticks; a start earlier than now is rejected.
            long longTempCurrentTime = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).Ticks;

            if (config.getStartTime() < longTempCurrentTime)
            {
                MyMessageBox.ShowBox("Start time can not be earlier than current time", "Input Error Message", MyMessageBox.MyMessageButtons.OK,
                        MyMessageBox.MyMessageIcon.Error);
                return false;
            }

            if (!calculateNumberOfReadings())
                return false;

            return true;
        }

        /// <summary>
        /// Setting Value inside the handler raises ValueChanged again. Stepping 59 up to 60 with
        /// zero hours and minutes wraps to 0; the nested call sees 0:0:0 and sets 1 s. Seconds wrap
        /// without carrying into the minutes. Each call rewrites the interval and recounts.
        /// </summary>
        private void secNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (secNumUpDown.Value < 0)
            {
                secNumUpDown.Value = secNumUpDown.Maximum - 1;
            }
            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                secNumUpDown.Value = 1;
            }
            if (secNumUpDown.Value == secNumUpDown.Maximum)
            {
                secNumUpDown.Value = 0;
            }

            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// At 60 the minutes carry into the hours: 0:59 stepped up becomes 1:00, and the hour
        /// change runs the hour handler first.
        /// </summary>
        private void minNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (minNumUpDown.Value < 0)
            {
                minNumUpDown.Value = minNumUpDown.Maximum - 1;
            }
            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                minNumUpDown.Value = 1;
            }
            if (minNumUpDown.Value == minNumUpDown.Maximum)
            {
                hourNumUpDown.Value = hourNumUpDown.Value + 1;
                minNumUpDown.Value = 0;
            }

            updateInterval();
            calculateNumberOfReadings();

        }

        /// <summary>
        /// Hours wrap from 24, the spinner maximum, to 0; if that makes the interval 0:0:0 the
        /// nested call sets 1 h.
        /// </summary>
        private void hourNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (hourNumUpDown.Value < 0)
                hourNumUpDown.Value = hourNumUpDown.Maximum - 1;
            if (secNumUpDown.Value == 0 && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
                hourNumUpDown.Value = 1;

            if (hourNumUpDown.Value == 24)
                hourNumUpDown.Value = 0;

            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Toggles every editing control together; the reading count stays disabled either way. The
        /// stop picker and Edit are not touched. Enabling moves focus to the ID with its text
        /// selected.
        /// </summary>
        private void makeEnabled(bool value)
        {
            txtBoxID.Enabled = value;
            txtBoxBatchName.Enabled = value;
            hourNumUpDown.Enabled = value;
            minNumUpDown.Enabled = value;
            secNumUpDown.Enabled = value;
            txtBoxNumOfReadings.Enabled = value;
            btnCurrentDateTime.Enabled = value;
            btnStartDateTime.Enabled = value;
            btnClockDateTime.Enabled = value;
            cmbTempUnit.Enabled = value;
            cmbTimeZone.Enabled = value;
            groupBoxDisplay.Enabled = value;
            groupBoxBatchType.Enabled = value;

            txtBoxNumOfReadings.Enabled = false;

            btnReset.Enabled = value;
            cmdConfigureBatch.Enabled = value;

            if (value)
            {
                txtBoxID.SelectAll();
                txtBoxID.Focus();
            }
        }

        /// <summary>
        /// Later multi-device passes allow only the ID, name and Configure Batch; Edit is disabled,
        /// so the interval and times of the first device carry over.
        /// </summary>
        private void makeEnableForMultiDevice()
        {
            makeEnabled(false);
            txtBoxID.Enabled = true;
            txtBoxBatchName.Enabled = true;
            cmdConfigureBatch.Enabled = true;
            cmdEdit.Enabled = false;
        }

        /// <summary>
        /// Reads the device clock up to maxAttempts times, sleeping delayMs after each failure, the
        /// last one included; with the defaults that is up to 900 ms of waiting. The last exception
        /// is rethrown; the Modbus message is used only when no attempt ran.
        /// </summary>
        private DateTime GetDeviceRTCWithRetry(
        int maxAttempts = 3,
        int delayMs = 300)
        {
            Exception lastException = null;

            for (int attempt = 1; attempt <= maxAttempts; attempt++)
            {
                try
                {
                    return littleMasterDevice.getDeviceRTC();
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    System.Threading.Thread.Sleep(delayMs);
                }
            }

            throw lastException ?? new Exception("Modbus timeout - no response from device.");
        }


        /// <summary>
        /// Reads the device clock and compares it with the stored batch window. Before the start it
        /// offers reconfiguring; inside the window it offers stopping, stopping with download, or
        /// nothing; after the stop it offers downloading first. Each answer decides whether the
        /// controls unlock.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            DateTime currentTime;
            try
            {
                currentTime = GetDeviceRTCWithRetry();
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox(
                    "Unable to read device time (communication timeout).\nPlease check the device connection and click Edit again.",
                    "Communication Error",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Warning);
                return;
            }

            // Yes unlocks the controls at once, No keeps them locked; either way the later checks
            // are skipped.
            if (currentTime.Ticks < config.getStartTime())
            {
                DialogResult rslt = MyMessageBox.ShowBox("Batch is configured to start at " + objSetUpBatchOnLM.startDateField_.ToString() + " \nDo you want to reconfigure?",
                    "User Input",
                    MyMessageBox.MyMessageButtons.YesNo,
                    MyMessageBox.MyMessageIcon.Information);

                switch (rslt)
                {
                    case System.Windows.Forms.DialogResult.Yes: makeEnabled(true); return;
                    case System.Windows.Forms.DialogResult.No: makeEnabled(false); return;
                }
            }

            if (config.getStartTime() < currentTime.Ticks && currentTime.Ticks < config.getStopTime())  // Batch is running
            {
                DialogResult rslt = MyMessageBox.ShowBox("Batch is Running\nWill You Like To...",
                    "Confirm Download", MyMessageBox.MyMessageButtons.StopBatch, MyMessageBox.MyMessageIcon.Information);

                switch (rslt)
                {
                    // Abort stops without download and unlocks the controls only when stopBatch
                    // returns true.
                    case System.Windows.Forms.DialogResult.Abort:
                        bool isStopBatch = littleMasterMain.stopBatch();
                        makeEnabled(isStopBatch);

                        Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                        break;
                    // Retry closes the form, stops the batch and downloads it through the main
                    // view.
                    case System.Windows.Forms.DialogResult.Retry:
                        Close();
                        littleMasterMain.stopBatch();
                        lmDisp.downloadStoredBatchFromLMButton_Click(sender, e);
                        makeEnabled(true);
                        Logger.Log("    ****    Batch stopped and Downloaded    ****    ");
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        makeEnabled(false);
                        Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                        break;
                }
            }
            else if (currentTime.Ticks > config.getStopTime())
            {
                DialogResult rslt = MyMessageBox.ShowBox("Please ensure that current batch is downloaded.\nIf not then data will be lost.\nDo you want to download it first?",
                    "Confirm Download", MyMessageBox.MyMessageButtons.YesNoCancel, MyMessageBox.MyMessageIcon.Information);
                switch (rslt)
                {
                    case DialogResult.Yes:
                        // Yes downloads only when a file name is chosen; the controls unlock
                        // whether or not a file was saved.
                        SaveFileDialog saveDialog = new SaveFileDialog();
                        saveDialog.RestoreDirectory = true;
                        saveDialog.Title = "Save LM File";
                        saveDialog.FileName = "";
                        saveDialog.Filter = "LM File|*.lm";
                        if (saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (saveDialog.FileName != "")
                            {
                                littleMasterMain.FILE_NAME = saveDialog.FileName;
                                littleMasterMain.downloadBatch();
                            }
                        }
                        makeEnabled(true);
                        break;
                    case DialogResult.No:
                        makeEnabled(true);
                        break;
                    case DialogResult.Cancel:
                        makeEnabled(false);
                        break;
                }
            }
        }

        /// <summary>
        /// For stop-on-full the count is (stop - start) / interval + 1; start 10:00:00, stop
        /// 11:00:00 and a 60 s interval give 3600 / 60 + 1 = 61. Stop comes from its text box,
        /// start and interval from config. Over the device maximum it warns, restores the count
        /// config holds and returns false. Roll-over shows the device maximum and returns true.
        /// </summary>
        private bool calculateNumberOfReadings()
        {
            if (rbBatchTypeRollOver.Checked == false)
            {
                int intNumberOfReadings = (int)((DateTime.Parse(txtBoxStopTime.Text).Ticks - config.getStartTime()) /
                    TimeSpan.FromSeconds(config.getInterval()).Ticks) + 1;

                txtBoxNumOfReadings.Text = intNumberOfReadings.ToString();

                int iMaxDataPoints = littleMasterDevice.getMaxNumberOfEntries();
                if (intNumberOfReadings > iMaxDataPoints)
                {
                    MyMessageBox.ShowBox("Number of Readings must be less than " + iMaxDataPoints.ToString() +
                        "\nEither set the appropriate start and/or stop time or \nincrease the interval",
                        "Warning Message", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    txtBoxNumOfReadings.Text = config.getTotalNumberOfReadings().ToString();
                    return false;
                }
            }
            else
            {
                int iMaxDataPoints = littleMasterDevice.getMaxNumberOfEntries();
                txtBoxNumOfReadings.Text = iMaxDataPoints.ToString();
                return true;
            }

            return true;
        }

        /// <summary>
        /// Writes the spinners as total seconds into config; 0:1:30 gives 90.
        /// </summary>
        private void updateInterval()
        {
            int intHour = (int)hourNumUpDown.Value;
            int intMin = intHour * 60 + (int)minNumUpDown.Value;
            int intSec = intMin * 60 + (int)secNumUpDown.Value;
            config.setInterval(intSec);
        }

        /// <summary>
        /// Sets stop to start plus interval times (maximum readings - 1), the latest stop whose
        /// count still fits: a 60 s interval and 1,000 readings put stop 59,940 s after start, and
        /// 59,940 / 60 + 1 = 1,000.
        /// </summary>
        private void updateStopTime()
        {
            updateInterval();

            double intervalDouble = Convert.ToDouble(config.getInterval());
            double maxNumberOfReadingsDouble = Convert.ToDouble(littleMasterDevice.getMaxNumberOfReadings() - 1);

            long intTempStartTime = config.getStartTime();
            long stopTime = intTempStartTime + TimeSpan.FromSeconds(intervalDouble * maxNumberOfReadingsDouble).Ticks;
            config.setStopTime(stopTime);
            txtBoxStopTime.Text = (new DateTime(stopTime)).ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        private void btnCurrentDateTime_Click(object sender, EventArgs e)
        {
            dateUpdate = "CurrentTime";
            callSelectDateTime();

            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxCurrentUTCTime.Text = selectedDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        private void btnStartDateTime_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the stored start; form_Load uses it only when the start text
            // cannot be parsed.
            selectedDateTime = new DateTime(config.getStartTime());
            dateUpdate = "StartTime";
            callSelectDateTime();
        }

        private void btnStopDateTime_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with start plus interval times maximum readings; form_Load prefers
            // the stop text, so this is used only when that text does not parse.
            long intervalTicks = TimeSpan.FromSeconds(config.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;

            long stopTicks = config.getStartTime() + intervalTicks;

            selectedDateTime = new DateTime(stopTicks);
            dateUpdate = "StopTime";
            callSelectDateTime();

        }

        /// <summary>
        /// Builds a small modal dialog with a picker, OK and Cancel, and shows it; ShowDialog
        /// returns only after one of the buttons closes it, and btnOK_Click applies the choice
        /// before that.
        /// </summary>
        private void callSelectDateTime()
        {
            try
            {
                if (form != null)
                    form.Close();
            }
            catch
            {
            }

            form = new Form();
            btnOK = new Button();
            dateTimePicker = new DateTimePicker();
            btnCancel = new Button();
            SuspendLayout();
            //
            // SelectDateTime
            //
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(236, 249);
            form.Name = "SelectDateTime";
            form.Text = "Select Date Time";
            form.Load += new EventHandler(form_Load);

            btnOK.Location = new Point(25, 211);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(84, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.CustomFormat = Constants.DATE_AND_TIME_FORMAT;
            dateTimePicker.Location = new Point(25, 23);
            dateTimePicker.Name = "dateTimePicker";
            dateTimePicker.Size = new Size(200, 20);
            dateTimePicker.TabIndex = 1;

            btnCancel.Location = new Point(131, 211);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(78, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.Controls.Add(dateTimePicker);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        /// <summary>
        /// Seeds the picker from the text box named by dateUpdate: first the exact display format
        /// with its two spaces, then a general parse, then selectedDateTime. The value is clamped
        /// to the picker range because setting Value outside MinDate or MaxDate throws.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            string raw = "";
            if (dateUpdate == "CurrentTime")
                raw = txtBoxCurrentTime.Text;
            else if (dateUpdate == "StartTime")
                raw = txtBoxStartTime.Text;
            else if (dateUpdate == "StopTime")
                raw = txtBoxStopTime.Text;

            if (!DateTime.TryParseExact(raw.Trim(), "dd-MMM-yyyy  HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime parsed))
            {
                if (!DateTime.TryParse(raw, out parsed))
                    parsed = selectedDateTime;
            }

            if (parsed < dateTimePicker.MinDate) parsed = dateTimePicker.MinDate;
            if (parsed > dateTimePicker.MaxDate) parsed = dateTimePicker.MaxDate;

            dateTimePicker.Value = parsed;
        }

        /// <summary>
        /// Applies the picked value according to dateUpdate; a stop time is applied only in
        /// stop-on-full mode.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            selectedDateTime = dateTimePicker.Value;
            form.Close();

            if (dateUpdate == "CurrentTime")
                CurrentTimeValueChange();
            if (dateUpdate == "StartTime")
                StartTimeValueChanged();
            if ((rbBatchTypeRollOver.Checked == false))
            {
                if (dateUpdate == "StopTime")
                    StopTimeValueChanged();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            form.Close();
        }

        /// <summary>
        /// The picked value is taken as batch-zone time and stored back as PC local time, so the
        /// timer and validation keep working in local time; with a zone at UTC+2 and the PC on UTC,
        /// 12:00 is stored as 10:00.
        /// </summary>
        private void CurrentTimeValueChange()
        {
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxCurrentUTCTime.Text = selectedDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
            currentDateTime = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(selectedDateTime, DateTimeKind.Unspecified), timeZone, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Wired in the designer but empty; the working handler is attached in Load.
        /// </summary>
        private void secNumUpDown_ValueChanged_1(object sender, EventArgs e)
        {

        }

        private void minNumUpDown_ValueChanged_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Updates timeZone from the new selection. After loading it also resets the current and
        /// start times to now in the new zone, stores the start in config and, for stop-on-full,
        /// sets stop equal to start. Errors are ignored and leave the fields as they were.
        /// </summary>
        private void cmbTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                int TimeZoneIndex = ((KeyValuePair<int, string>)cmbTimeZone.SelectedItem).Key;

                string TimeZoneId = Constants.GetEnumDescription((Constants.enumTimeZone)TimeZoneIndex);

                timeZone = TimeZoneConverter.TZConvert.GetTimeZoneInfo(TimeZoneId);

                if (!isPageload)
                {
                    currentDateTime = DateTime.Now;
                    txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
                    txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
                    txtBoxStartTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
                    // Parsing the text back keeps whole seconds in the stored start.
                    config.setStartTime(DateTime.Parse(txtBoxStartTime.Text).Ticks);

                    if (rbBatchTypeRollOver.Checked == false)
                    {
                        txtBoxStopTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice, once per button.
        /// Roll-over fixes the stop text at 1 Jan 2099 and disables the stop picker; stop-on-full
        /// enables it again without changing the text.
        /// </summary>
        private void rbBatchTypeRollOver_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbBatchTypeRollOver.Checked)
                {
                    btnStopDateTime.Enabled = false;
                    txtBoxStopTime.Enabled = false;
                    txtBoxStopTime.Text = new DateTime(2099, 1, 1, 0, 0, 0).ToString("dd-MMM-yyyy  HH:mm:ss");
                }
                else
                {
                    btnStopDateTime.Enabled = true;
                    txtBoxStopTime.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the picked start; in stop-on-full mode the stop is moved to the latest time the
        /// device can hold, then the readings are recounted.
        /// </summary>
        private void StartTimeValueChanged()
        {
            config.setStartTime(selectedDateTime.Ticks);
            txtBoxStartTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");

            if (!rbBatchTypeRollOver.Checked)
            {
                updateStopTime();
            }

            calculateNumberOfReadings();
        }

        /// <summary>
        /// A stop not later than start is replaced by start plus interval times maximum readings;
        /// the result is stored, shown and recounted.
        /// </summary>
        private void StopTimeValueChanged()
        {
            long stopTime = selectedDateTime.Ticks;

            if (!(stopTime > config.getStartTime()))
            {
                stopTime = config.getStartTime() +
                           TimeSpan.FromSeconds(config.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            }

            config.setStopTime(stopTime);

            txtBoxStopTime.Text = new DateTime(stopTime).ToString("dd-MMM-yyyy  HH:mm:ss");
            calculateNumberOfReadings();
        }


        /// <summary>
        /// Resets the clock to the PC's now and sets the start to that moment in the batch zone;
        /// stop-on-full also sets stop equal to start.
        /// </summary>
        private void btnClockDateTime_Click(object sender, EventArgs e)
        {
            currentDateTime = DateTime.Now;
            txtBoxCurrentTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxCurrentUTCTime.Text = currentDateTime.ToUniversalTime().ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxStartTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
            config.setStartTime(DateTime.Parse(txtBoxStartTime.Text).Ticks);

            if (!rbBatchTypeRollOver.Checked)
            {
                txtBoxStopTime.Text = TimeZoneInfo.ConvertTime(currentDateTime, timeZone).ToString("dd-MMM-yyyy  HH:mm:ss");
            }
        }
    }
}
