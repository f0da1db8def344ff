/*
 * Shows a device's logging batch settings and writes new ones back to the device. Load fills the
 * form from the device's BatchConfiguration and leaves every input disabled. Edit reads the device
 * clock and unlocks the inputs according to whether the batch is pending, running or finished.
 * Configure Batch validates the form, copies it into batchConfig and writes it to the device.
 * batchConfig is shared state: the spinner handlers write the interval into it and the date-picker
 * dialog writes start and stop, while the text boxes hold formatted copies that
 * calculateNumberOfReadings and the write step parse back. In multi-device mode each write is
 * followed by picking another device, which replaces the connection and config fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using LMView.UI;

namespace LMView
{
    public partial class SetupBatchOnLMExternal : Form
    {
        /// <summary>
        /// Main view that owns this form. The constructor takes its connection from here, and it is
        /// used again to show device data after a failed write and to run a download.
        /// </summary>
        private LMView lmDisp;

        /// <summary>
        /// These three fields are read once in the constructor and replaced for each new device in
        /// multiDeviceBatchConfig; every other method reads them directly, so they must always
        /// refer to the same device.
        /// </summary>
        private LittleMasterMain littleMasterMain;
        private LittleMasterDevice littleMasterDevice;
        private BatchConfiguration batchConfig;
        /// <summary>
        /// Shortest allowed store interval, in seconds. Load raises it to 3 when the device reports
        /// supported sensor code 'B' or 'H'.
        /// </summary>
        private int iMinBatchIntervalInSecound = 1;
        /// <summary>
        /// The picker, its buttons and the dialog form are rebuilt from scratch on each
        /// callSelectDateTime call.
        /// </summary>
        private DateTimePicker dateTimePicker;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Result of the date-picker dialog. It is also the fallback value for form_Load when the
        /// edited text box cannot be parsed.
        /// </summary>
        private DateTime selectedDateTime;
        /// <summary>
        /// Form-local clock. Load seeds it from the config's current time, the timer advances it,
        /// and validateInputData compares the start time against it rather than against the device
        /// clock.
        /// </summary>
        private DateTime currentDateTime;
        /// <summary>
        /// Selects which text box the date dialog edits: "CurrentTime", "StartTime" or "StopTime".
        /// form_Load and btnOK_Click both branch on it.
        /// </summary>
        private string dateUpdate = null;
        private Form form;
        /// <summary>
        /// This field and the next are only compared against a device in
        /// validateDeviceForMultipleBatch.
        /// </summary>
        private char cPrevDeviceSencerType;
        private int iPrevDeviceMaxNoOfReadings;
        /// <summary>
        /// Chosen at construction and not changed afterwards; it picks the branch in
        /// cmdConfigureBatch_Click and whether a write closes the form.
        /// </summary>
        private bool bIsMultipleDeviceSetup;
        /// <summary>
        /// Set true at the end of Load and cleared after the first full validation in multi-device
        /// mode, so later devices only have their names checked.
        /// </summary>
        private bool bIsValidationRequired;
        /// <summary>
        /// Paths of devices whose batch write succeeded. multipleDeviceBatchConfig leaves them out
        /// of the next device list.
        /// </summary>
        private List<string> configuredDevicePaths = new List<string>();
        /// <summary>
        /// Null when the two-argument constructor is used; multipleDeviceBatchConfig treats null as
        /// an empty list.
        /// </summary>
        private List<ConnectedDeviceInfo> allDevices;
        // This is true once the last call of singleDeviceBatchConfig wrote the batch to the device.
        private bool bBatchWritten;

        /// <summary>
        /// Takes the connection, device and batch config from the main view as they are at
        /// construction time. The form works on that config object directly instead of a copy it
        /// makes itself.
        /// </summary>
        public SetupBatchOnLMExternal(LMView lmdisp, bool bMultipleSetup)
        {
            InitializeComponent();
            lmDisp = lmdisp;
            littleMasterMain = lmdisp.littleMasterMain;
            littleMasterDevice = littleMasterMain.littleMasterDevice;
            batchConfig = littleMasterDevice.getBatchConfiguration();
            bIsMultipleDeviceSetup = bMultipleSetup;
        }
        /// <summary>
        /// Same as the two-argument constructor, but also keeps the list of devices that
        /// multi-device setup can offer.
        /// </summary>
        public SetupBatchOnLMExternal(LMView lmdisp, bool bMultipleSetup, List<ConnectedDeviceInfo> devices)
        : this(lmdisp, bMultipleSetup)
        {
            allDevices = devices;
        }

        /// <summary>
        /// Loads the form from batchConfig. The order matters: values are written before the change
        /// handlers are attached, so loading does not run the unit rebuild or the spinner clamping.
        /// Any exception is shown as a plain message box and the form stays open.
        /// </summary>
        private void SetupBatchOnLM_Load(object sender, EventArgs e)
        {
            try
            {
                // Get all enum values as string[].
                var values = Enum.GetNames(typeof(enumSensorType)).ToArray();
                cmbSensorType.Items.AddRange(values);

                txtBoxNumOfReadings.Enabled = false;
                txtBoxNumOfReadings.BackColor = System.Drawing.Color.White;

                //Below timer is used to update the current time shown on this form.
                Timer t = new Timer();
                t.Enabled = true;
                t.Interval = 1000;
                t.Tick += new EventHandler(currentTimeUpdate);

                txtBoxID.Text = batchConfig.getOperatorName();
                txtBoxBatchName.Text = batchConfig.getBatchName();
                // The box first shows the device clock, but the timer's first tick replaces it
                // with currentDateTime, which comes from the config's current time.
                txtBoxCurrentTime.Text = littleMasterDevice.getDeviceRTC().ToString("dd-MMM-yyyy  HH:mm:ss");
                txtBoxStartTime.Text = new DateTime(batchConfig.getStartTime()).ToString("dd-MMM-yyyy  HH:mm:ss");
                txtBoxStopTime.Text = new DateTime(batchConfig.getStopTime()).ToString("dd-MMM-yyyy  HH:mm:ss");

                List<AlarmConfiguration> tempAlarm = batchConfig.getlstTempAlarmConfig();
                // Index 0 holds the high set point and index 1 the low set point, the same order
                // singleDeviceBatchConfig writes. With fewer than two alarms both boxes stay
                // blank.
                if (tempAlarm != null && tempAlarm.Count >= 2)
                {
                    txtBoxAlarmTemHigh.Text = tempAlarm[0].getSetPoint().ToString();
                    txtBoxAlarmTemLow.Text = tempAlarm[1].getSetPoint().ToString();
                }

                rbPermenantOn.Checked = batchConfig.getDisplayPermenantOn() ? true : false;

                // The interval is stored in seconds; multiplying by 1000 gives milliseconds for
                // TimeSpan. For example 3725 s gives 1 h, 2 min and 5 s. Hours is only the hour
                // part below a day, so whole days are dropped.
                long iInterval = batchConfig.getInterval() * 1000;
                hourNumUpDown.Value = TimeSpan.FromMilliseconds(iInterval).Hours;
                minNumUpDown.Value = TimeSpan.FromMilliseconds(iInterval).Minutes;
                secNumUpDown.Value = TimeSpan.FromMilliseconds(iInterval).Seconds;

                // This also checks the count against the device maximum and may show its warning.
                // The next line then replaces the displayed count with the stored value.
                calculateNumberOfReadings();
                txtBoxNumOfReadings.Text = batchConfig.getNumberOfReadings().ToString();

                // The index is set before the SelectedIndexChanged handler is attached, so
                // RebuildTempUnitItems is called once here with the stored unit. It already sees
                // the right sensor when deciding whether to add the pressure units.
                cmbSensorType.SelectedIndex = (int)batchConfig.getTypeOfSensor();
                RebuildTempUnitItems(batchConfig.getUnit());
                cmbSensorType.SelectedIndexChanged += new EventHandler(cmbSensorType_SelectedIndexChanged);

                txtBoxRangeLow.Text = batchConfig.getRangeLow().ToString();
                txtBoxSpan.Text = batchConfig.getSpan().ToString();
                txtBoxMultiplier.Text = batchConfig.getMultiplier().ToString();
                txtBoxOffset.Text = batchConfig.getOffset().ToString();

                txtBoxNumOfReadings.Enabled = false;
                bIsValidationRequired = true;
                
                // The spinner handlers are attached only now, so the values loaded above do not
                // trigger clamping, updateInterval or another count check.
                hourNumUpDown.ValueChanged += new EventHandler(hourNumUpDown_ValueChanged);
                minNumUpDown.ValueChanged += new EventHandler(minNumUpDown_ValueChanged);
                secNumUpDown.ValueChanged += new EventHandler(secNumUpDown_ValueChanged);

                currentDateTime = new DateTime(batchConfig.getCurrentTime());
                // Every input starts disabled. The user must press Edit, which checks the batch
                // state, before anything can change.
                makeEnabled(false);

                // For these two sensor codes the minimum interval is 3 s. Raising the seconds
                // spinner here already fires its handler, which writes the new interval into
                // batchConfig and recounts readings.
                if (littleMasterDevice.getSupportedSensors() == 'B' || littleMasterDevice.getSupportedSensors() == 'H')
                {
                    if (hourNumUpDown.Value == 0 && minNumUpDown.Value == 0 && secNumUpDown.Value < 3)
                        secNumUpDown.Value = 3;
                    iMinBatchIntervalInSecound = 3;
                }

                // The sensor type, range, span, offset and multiplier fields and their labels are
                // shown only when the program runs as LMExternal.
                txtBoxMultiplier.Visible = txtBoxOffset.Visible = txtBoxSpan.Visible = txtBoxRangeLow.Visible = cmbSensorType.Visible = label13.Visible = label14.Visible = label15.Visible = label16.Visible = label17.Visible = ((Constants.LMDeviceType == Constants.LMType.LMExternal) ? true : false);
                
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Adds 10,000,000 ticks, which is one second at 100 ns per tick, to the form clock on each
        /// timer tick.
        /// </summary>
        private void currentTimeUpdate(object sender, EventArgs e)
        {
            currentDateTime = new DateTime(currentDateTime.Ticks + 10000000);
            txtBoxCurrentTime.Text = currentDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        /// <summary>
        /// Disables the inputs before closing. No batch is written on exit.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            makeEnabled(false);
            Close();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            reset();
        }

        /// <summary>
        /// Clears only the two name boxes, the two alarm boxes and the count box. The interval,
        /// times, unit and sensor fields keep their values.
        /// </summary>
        private void reset()
        {
            txtBoxID.Text = "";
            txtBoxBatchName.Text = "";
            txtBoxAlarmTemHigh.Text = "";
            txtBoxAlarmTemLow.Text = "";
            txtBoxNumOfReadings.Text = "";
        }

        private void cmdConfigureBatch_Click(object sender, EventArgs e)
        {
            // In multi-device mode only the first device is fully validated. Later devices reuse
            // the values still on the form, and only the operator and batch name can be edited and
            // are checked, per makeEnableForMultiDevice.
            if (!bIsMultipleDeviceSetup)
            {
                if (validateInputData())
                    singleDeviceBatchConfig();
            }
            else
            {
                if (bIsValidationRequired)
                {
                    if (validateInputData())
                    {
                        singleDeviceBatchConfig();
                        multipleDeviceBatchConfig();
                        // From here on, clicks in this mode take the validateNames branch for
                        // every remaining device.
                        bIsValidationRequired = false;
                        makeEnableForMultiDevice();
                    }
                }
                else if (validateNames())
                {
                    singleDeviceBatchConfig();
                    multipleDeviceBatchConfig();
                    makeEnableForMultiDevice();
                }
            }
        }

        /// <summary>
        /// Copies the form into batchConfig and writes it to the device. Every early return happens
        /// before the try, so the finally block that closes the form in single mode runs only after
        /// an attempted write, whether it succeeded or failed.
        /// </summary>
        private void singleDeviceBatchConfig()
        {
            // Cleared first so that multipleDeviceBatchConfig records the device only when this
            // call reaches a successful write.
            bBatchWritten = false;
            if (Constants.LMDeviceType != Constants.LMType.LMExternal)
            {
                // Other device types may be configured only when no batch is stored yet.
                // IsDeviceFresh reads the configuration back from the device to decide this.
                if (!IsDeviceFresh())
                {
                    MyMessageBox.ShowBox("This device already has a batch configured.\nReconfiguration is not allowed on this device type.",
                        "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    makeEnabled(false);
                    return;
                }
            }
            else if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                DateTime dtCheck = littleMasterDevice.getDeviceRTC();
                // A batch counts as running when the device clock lies strictly between the stored
                // start and stop ticks. Answering anything but Yes re-enables editing and writes
                // nothing.
                if ((batchConfig.getStartTime() < dtCheck.Ticks) && (dtCheck.Ticks < batchConfig.getStopTime()))
                {
                    DialogResult dialogResult = MyMessageBox.ShowBox("A batch is running.\nStop it and configure a new batch?",
                        "Batch Running", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Information);
                    if (dialogResult != DialogResult.Yes)
                    {
                        makeEnabled(true);
                        return;
                    }
                    littleMasterMain.stopBatch();
                }
            }

            if (rbPermenantOn.Checked)
            {
                DialogResult dialogResult = MyMessageBox.ShowBox("Battery life will be significantly reduce. \nDo you want to continue with this configruation."
                    , "Information", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Information);

                // Only No cancels. Any other result falls through and the configuration goes
                // ahead.
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        break;
                    case DialogResult.No:
                        makeEnabled(true);
                        return;

                }
            }

            // Each name is trimmed at the end and padded with spaces from the literal, ten
            // characters long, so "AB" is stored with eight trailing spaces. Substring throws if
            // the trimmed name is longer than the literal, which is why both validators cap names
            // at 10.
            batchConfig.setOperatorName(txtBoxID.Text.TrimEnd() + "          ".Substring(txtBoxID.Text.TrimEnd().Length));
            batchConfig.setBatchName(txtBoxBatchName.Text.TrimEnd() + "          ".Substring(txtBoxBatchName.Text.TrimEnd().Length));
            // The three times are parsed back from the text boxes using the current culture. This
            // is the point where the clock button's changes to the boxes reach batchConfig.
            batchConfig.setStartTime((DateTime.Parse(txtBoxStartTime.Text)).Ticks);
            batchConfig.setStopTime((DateTime.Parse(txtBoxStopTime.Text)).Ticks);
            batchConfig.setCurrentTime((DateTime.Parse(txtBoxCurrentTime.Text)).Ticks);

            // The temperature alarm list is always replaced: number 1 holds the high set point and
            // number 2 the low one.
            List<AlarmConfiguration> lstTempAlarm = new List<AlarmConfiguration>();
            AlarmConfiguration alarmTempHigh = new AlarmConfiguration();
            alarmTempHigh.setAlarmNo(1);
            alarmTempHigh.setSetPoint(double.Parse(txtBoxAlarmTemHigh.Text));
            AlarmConfiguration alarmTempLow = new AlarmConfiguration();
            alarmTempLow.setAlarmNo(2);
            alarmTempLow.setSetPoint(double.Parse(txtBoxAlarmTemLow.Text));
            lstTempAlarm.Add(alarmTempHigh);
            lstTempAlarm.Add(alarmTempLow);
            batchConfig.setlstTempAlarmConfig(lstTempAlarm);

            // Humidity alarms are filled with zero set points only when the config holds fewer
            // than two of them. Existing ones are kept unchanged.
            if (batchConfig.getlstRHAlarmConfig() == null || batchConfig.getlstRHAlarmConfig().Count < 2)
            {
                List<AlarmConfiguration> lstRHAlarm = new List<AlarmConfiguration>();
                AlarmConfiguration alarmRHHigh = new AlarmConfiguration();
                alarmRHHigh.setAlarmNo(1);
                alarmRHHigh.setSetPoint(0);
                AlarmConfiguration alarmRHLow = new AlarmConfiguration();
                alarmRHLow.setAlarmNo(2);
                alarmRHLow.setSetPoint(0);
                lstRHAlarm.Add(alarmRHHigh);
                lstRHAlarm.Add(alarmRHLow);
                batchConfig.setlstRHAlarmConfig(lstRHAlarm);
            }

            batchConfig.setUnit(UnitCharFromCombo());

            batchConfig.setDisplayPermenantOn(rbPermenantOn.Checked);

            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                // The sensor type is the combo index cast to the enum, the reverse of the mapping
                // Load uses. The four calibration values are parsed from their boxes.
                batchConfig.setTypeOfSensor((enumSensorType)cmbSensorType.SelectedIndex);
                batchConfig.setRangeLow(double.Parse(txtBoxRangeLow.Text));
                batchConfig.setSpan(double.Parse(txtBoxSpan.Text));
                batchConfig.setOffset(double.Parse(txtBoxOffset.Text));
                batchConfig.setMultiplier(double.Parse(txtBoxMultiplier.Text));
            }

            // Writes the spinner interval into batchConfig just before the write, so the device
            // gets what the spinners show.
            updateInterval();

            try
            {
                // On success the batch is marked written and the inputs are locked again. On any
                // exception the error is shown and the main view refreshes its device data.
                littleMasterDevice.setUpBatchConfiguration(batchConfig);
                bBatchWritten = true;
                makeEnabled(false);
                MyMessageBox.ShowBox("Batch configured sucessfully.", "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....",
                    "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                lmDisp.showSingleMEIData();
            }
            finally
            {
                if (!bIsMultipleDeviceSetup)
                    this.Close();
            }
        }

        /// <summary>
        /// Moves multi-device setup to the next device. It records the device just written, offers
        /// the devices not yet written, and switches every connection field to the one picked.
        /// </summary>
        private void multipleDeviceBatchConfig()
        {
            try
            {
                if (bBatchWritten)
                {
                    // The path comes from refObject's selected device, which is the device the
                    // write just went to.
                    configuredDevicePaths.Add(refObject.SelectedDevicePath);
                    bBatchWritten = false;
                }
                var remainingDevices = (allDevices ?? new List<ConnectedDeviceInfo>())
                .Where(x => !configuredDevicePaths.Contains(x.DevicePath))
                .ToList();

                // Once every listed device has been written, or when there is no list, the form
                // closes with a success message.
                if (remainingDevices.Count == 0)
                {
                    MessageBox.Show("All devices configured successfully");
                    this.Close();
                    return;
                }

                var dlg = new SelectDeviceForBatch(remainingDevices);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var selectedDevice = dlg.SelectedDevice;

                    // The new device becomes active, the old port is closed, and a fresh
                    // LittleMasterMain is opened on that path. Device and config fields are then
                    // reloaded from it. If the dialog is not confirmed, the fields keep pointing
                    // at the device just written.
                    refObject.setActiveDevice(selectedDevice.DevicePath, selectedDevice.ToString());
                    littleMasterMain.closeCommPort();

                    littleMasterMain = new LittleMasterMain(lmDisp, refObject.SelectedDevicePath);
                    littleMasterMain.setOffline(Constants.OFFLINE);

                    littleMasterDevice = littleMasterMain.littleMasterDevice;
                    batchConfig = littleMasterDevice.getBatchConfiguration();

                    makeEnableForMultiDevice();
                }
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....",
                    "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                // After a communication error the device list is offered again by calling this
                // method again. Each further failure adds one more nested call.
                multipleDeviceBatchConfig();
            }
        }

        /// <summary>
        /// Checks only the two names, as used for devices after the first in multi-device mode. The
        /// length test uses trimmed text and the blank test untrimmed text, so a name made only of
        /// spaces passes both checks.
        /// </summary>
        private bool validateNames()
        {
            if (txtBoxID.Text.TrimEnd().Length > 10 || txtBoxBatchName.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("ID Number and Batch Name must be less then or equal to 10 \ncharacters",
                    "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            if (txtBoxID.Text.Length == 0 || txtBoxBatchName.Text.Length == 0)
            {
                MyMessageBox.ShowBox("Operator Name and Batch Name can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the device reports the same supported sensor code and the same
        /// maximum reading count as the two stored previous-device fields.
        /// </summary>
        private bool validateDeviceForMultipleBatch(LittleMasterDevice objLittleMasterDevice)
        {
            if (cPrevDeviceSencerType != objLittleMasterDevice.getSupportedSensors())
                return false;
            else if (iPrevDeviceMaxNoOfReadings != objLittleMasterDevice.getMaxNumberOfReadings())
                return false;
            else
                return true;
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, after showing its message. The
        /// count check comes last because it may show its own warning and update the count box.
        /// </summary>
        private bool validateInputData()
        {
            if (txtBoxID.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("ID Number must be less then or equal to 10 \ncharacters",
                    "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            else if (txtBoxBatchName.Text.TrimEnd().Length > 10)
            {
                MyMessageBox.ShowBox("Batch Name must be less then or equal to 10 \ncharacters",
                    "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return false;
            }
            else
            {
                if (!Constants.IsNumeric(hourNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Hour must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(minNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Minute must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else if (!Constants.IsNumeric(secNumUpDown.Value.ToString()))
                {
                    MyMessageBox.ShowBox("Seconds must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    return false;
                }
                else
                {
                    //Interval Validation
                    int hr = (int)hourNumUpDown.Value;
                    // min and sec are running totals, not parts. For 1 h 2 min 5 s this gives hr =
                    // 1, min = 62 and sec = 3725.
                    int min = hr * 60 + (int)minNumUpDown.Value;
                    int sec = min * 60 + (int)secNumUpDown.Value;

                    if (hr == 0 && min == 0 && sec == 0)
                    {
                        MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again."
                        , "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (hr == 0 && min == 0 && sec < iMinBatchIntervalInSecound)
                    {
                        MyMessageBox.ShowBox("Store Interval must be greater than or equal \nto " + iMinBatchIntervalInSecound.ToString() + " seconds. Please Enter Again."
                        , "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if ((hr >= 18 && min > 0) || (hr >= 18 && sec < iMinBatchIntervalInSecound))
                    {
                        MyMessageBox.ShowBox("Store Interval must be less than 18 hours \nPlease Enter Again"
                        , "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (txtBoxID.Text.Length == 0)
                    {
                        MyMessageBox.ShowBox("Operator Name can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (txtBoxBatchName.Text.Length == 0)
                    {
                        MyMessageBox.ShowBox("Batch Name can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (txtBoxAlarmTemHigh.Text.Length == 0) 
                    {
                        MyMessageBox.ShowBox("Alarm Temperature High can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if ( txtBoxAlarmTemLow.Text.Length == 0)
                    {
                        MyMessageBox.ShowBox("Alarm Temperature Low can not be blank", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if(!Constants.IsNumeric(txtBoxAlarmTemHigh.Text))
                    {
                        MyMessageBox.ShowBox("Alarm Temperature High must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else if (!Constants.IsNumeric(txtBoxAlarmTemLow.Text))
                    {
                        MyMessageBox.ShowBox("Alarm Temperature Low must be numeric", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        return false;
                    }
                    else
                    {
                        // Range limits apply only to Deg C and Deg F. Pressure units and None skip
                        // them but still need high greater than low.
                        char cUnitSelected = UnitCharFromCombo();
                        if (cUnitSelected == 'C')
                        {
                            if (double.Parse(txtBoxAlarmTemHigh.Text) > Constants.TEMPERATURE_HIGH_RANGE)
                            {
                                MyMessageBox.ShowBox("Alarm Temperature High must be less than or equal \nto " + Constants.TEMPERATURE_HIGH_RANGE.ToString() + ".", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                                return false;
                            }
                            if (double.Parse(txtBoxAlarmTemLow.Text) < Constants.TEMPERATURE_LOW_RANGE)
                            {
                                MyMessageBox.ShowBox("Alarm Temperature Low must be grater than or equal \nto " + Constants.TEMPERATURE_LOW_RANGE.ToString() + ".", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                                return false;
                            }
                        }
                        else if (cUnitSelected == 'F')
                        {
                            if (double.Parse(txtBoxAlarmTemHigh.Text) > Constants.TEMPERATURE_F_HIGH_RANGE)
                            {
                                MyMessageBox.ShowBox("Alarm Temperature High must be less than or equal \nto " + Constants.TEMPERATURE_F_HIGH_RANGE.ToString() + ".", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                                return false;
                            }
                            if (double.Parse(txtBoxAlarmTemLow.Text) < Constants.TEMPERATURE_F_LOW_RANGE)
                            {
                                MyMessageBox.ShowBox("Alarm Temperature Low must be grater than or equal \nto " + Constants.TEMPERATURE_F_LOW_RANGE.ToString() + ".", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                                return false;
                            }
                        }
                        if (double.Parse(txtBoxAlarmTemHigh.Text) <= double.Parse(txtBoxAlarmTemLow.Text))
                        {
                            MyMessageBox.ShowBox("Alarm High Value can not be lass than or equal \nto Alarm Low Value", "Error",
                                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                        else if (batchConfig.getStartTime() < currentDateTime.Ticks)
                        {
                            MyMessageBox.ShowBox("Start time can not be earlier than current time", "Input Error Message", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                        else if (batchConfig.getStopTime() < (batchConfig.getStartTime() + TimeSpan.FromSeconds(batchConfig.getInterval()).Ticks))
                        {
                            MyMessageBox.ShowBox("Stop time can not be earlier than (start time + interval)", "Input Error Message", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                            return false;
                        }
                        else if (!calculateNumberOfReadings())
                            return false;
                        else
                            return true;
                    }
                }
            }
        }

        // ─── Temp Unit helpers ────────────────────────────────────────────────

        private bool IsPressureCapableSensor()
        {
            // Pressure units are offered only in the LMExternal build and only for the three OIP
            // bar sensor types.
            if (Constants.LMDeviceType != Constants.LMType.LMExternal)
                return false;

            int idx = cmbSensorType.SelectedIndex;
            return idx == (int)enumSensorType.OIP_10_BAR
                || idx == (int)enumSensorType.OIP_16_BAR
                || idx == (int)enumSensorType.OIP_25_BAR;
        }

        /// <summary>
        /// Refills the unit list for the current sensor and then reselects by unit letter.
        /// BeginUpdate and EndUpdate keep the combo from redrawing between the adds.
        /// </summary>
        private void RebuildTempUnitItems(char selectChar)
        {
            cmbTempUnit.BeginUpdate();
            cmbTempUnit.Items.Clear();
            cmbTempUnit.Items.Add("Deg C");   // index 0 → 'C'
            cmbTempUnit.Items.Add("Deg F");   // index 1 → 'F'
            // For example, if "Bar" was selected and the sensor changes to a non-pressure type,
            // the list is rebuilt without "Bar" and the selection falls back to Deg C.
            if (IsPressureCapableSensor())
            {
                cmbTempUnit.Items.Add("Bar");     // 'B'
                cmbTempUnit.Items.Add("Kg/cm²");  // 'K'
                cmbTempUnit.Items.Add("Lbs/in²"); // 'L'
                cmbTempUnit.Items.Add("None");    // 'N'
            }
            cmbTempUnit.EndUpdate();
            SelectUnitFromChar(selectChar);
        }

        private char UnitCharFromCombo()
        {
            // These item strings must match the ones RebuildTempUnitItems adds. With no selection,
            // or any other text, the default is 'C'.
            string sel = cmbTempUnit.SelectedItem?.ToString();
            switch (sel)
            {
                case "Deg C":   return 'C';
                case "Deg F":   return 'F';
                case "Bar":     return 'B';
                case "Kg/cm²":  return 'K';
                case "Lbs/in²": return 'L';
                case "None":    return 'N';
                default:        return 'C';
            }
        }

        /// <summary>
        /// Reverse of UnitCharFromCombo. An unknown letter, or a letter whose item is not in the
        /// current list, selects index 0, which is Deg C.
        /// </summary>
        private void SelectUnitFromChar(char unit)
        {
            string target;
            switch (unit)
            {
                case 'C': target = "Deg C"; break;
                case 'F': target = "Deg F"; break;
                case 'B': target = "Bar"; break;
                case 'K': target = "Kg/cm²"; break;
                case 'L': target = "Lbs/in²"; break;
                case 'N': target = "None"; break;
                default:  target = "Deg C"; break;
            }
            int idx = cmbTempUnit.Items.IndexOf(target);
            cmbTempUnit.SelectedIndex = idx >= 0 ? idx : 0;
        }

        private void cmbSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The unit letter is read before the rebuild, because clearing the items also clears
            // the selection.
            char keep = UnitCharFromCombo();
            RebuildTempUnitItems(keep);
        }

        /// <summary>
        /// Reads the batch configuration back from the device. The device counts as fresh when the
        /// start or stop tick is zero or negative. Any exception during the read also counts as
        /// fresh, so configuration goes ahead.
        /// </summary>
        private bool IsDeviceFresh()
        {
            try
            {
                littleMasterDevice.readBatchConfiguration();
                BatchConfiguration config = littleMasterDevice.getBatchConfiguration();
                return config.getStartTime() <= 0 || config.getStopTime() <= 0;
            }
            catch { return true; }
        }

        /// <summary>
        /// The seconds spinner stops at 60, and reaching 60 wraps to 0 with no carry into minutes.
        /// Each Value assignment here raises this handler again. For example 0:00:59 stepped up
        /// becomes 60, then 0, and the nested call raises the all-zero value to 1.
        /// </summary>
        private void secNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (secNumUpDown.Value < 0)
            {
                secNumUpDown.Value = secNumUpDown.Maximum - 1;
            }
            // A zero total interval is never kept: the seconds are raised to 1.
            if ((secNumUpDown.Value == 0) && minNumUpDown.Value == 0 && hourNumUpDown.Value == 0)
            {
                secNumUpDown.Value = 1;
            }
            if (secNumUpDown.Value == secNumUpDown.Maximum)
            {
                secNumUpDown.Value = 0;
            }
            // Every spinner handler ends by writing the total seconds into batchConfig and
            // recounting readings, which may show the maximum-readings warning.
            updateInterval();
            calculateNumberOfReadings();
        }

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
            // Reaching 60 minutes carries one hour before the minutes reset. For example 0:59:10
            // stepped up becomes 1:00:10. A carry from hour 23 makes 24, which the hour handler
            // then wraps to 0.
            if (minNumUpDown.Value == minNumUpDown.Maximum)
            {
                hourNumUpDown.Value = hourNumUpDown.Value + 1;
                minNumUpDown.Value = 0;
            }
            updateInterval();
            calculateNumberOfReadings();
        }

        private void hourNumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if ((int)hourNumUpDown.Value < 0)
                hourNumUpDown.Value = hourNumUpDown.Maximum - 1;

            if ((int)secNumUpDown.Value == 0 &&
                (int)minNumUpDown.Value == 0 && (int)hourNumUpDown.Value == 0)
                hourNumUpDown.Value = 1;

            // The hour spinner stops at 24, which wraps to 0. If minutes and seconds are also 0,
            // the nested call raises the hour back to 1.
            if ((int)hourNumUpDown.Value == 24)
                hourNumUpDown.Value = 0;

            updateInterval();
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Switches all batch inputs and the Reset and Configure buttons together. cmdEdit is not
        /// touched, so Edit stays available while everything else is locked.
        /// </summary>
        private void makeEnabled(bool value)
        {
            txtBoxID.Enabled = value;
            txtBoxBatchName.Enabled = value;

            txtBoxAlarmTemHigh.Enabled = value;
            txtBoxAlarmTemLow.Enabled = value;

            hourNumUpDown.Enabled = value;
            minNumUpDown.Enabled = value;
            secNumUpDown.Enabled = value;

            txtBoxNumOfReadings.Enabled = value;
            btnCurrentDateTime.Enabled = value;
            btnStartDateTime.Enabled = value;
            btnStopDateTime.Enabled = value;
            btnClockDateTime.Enabled = value;
            groupBoxDisplay.Enabled = value;
            // The count box always ends disabled whatever value is passed, because the count is
            // only ever calculated.
            txtBoxNumOfReadings.Enabled = false;

            //Enable or disable Advanced Sensor Setup
            cmbSensorType.Enabled = value;
            txtBoxRangeLow.Enabled = value;
            txtBoxSpan.Enabled = value;
            txtBoxOffset.Enabled = value;
            txtBoxMultiplier.Enabled = value;

            btnReset.Enabled = value;
            cmdConfigureBatch.Enabled = value;

            // When enabling, the ID box gets focus with its text selected, ready to be typed over.
            if (value)
            {
                txtBoxID.SelectAll();
                txtBoxID.Focus();
            }
        }

        private void makeEnableForMultiDevice()
        {
            // After a multi-device write only the two names and Configure stay active. The other
            // values remain as the first device's validated setup, and Edit is locked.
            makeEnabled(false);

            txtBoxID.Enabled = true ;
            txtBoxBatchName.Enabled = true;
            cmdConfigureBatch.Enabled = true;
            cmdEdit.Enabled = false;
        }

        /// <summary>
        /// Tries to read the device clock up to maxAttempts times, sleeping delayMs after each
        /// failure, and rethrows the last error. With 3 and 300 this is at most three reads and 900
        /// ms of sleep on the calling thread. The fallback exception is thrown only when
        /// maxAttempts is below 1.
        /// </summary>
        private DateTime GetDeviceRTCWithRetry(int maxAttempts, int delayMs)
        {
            Exception last = null;
            for (int attempt = 1; attempt <= maxAttempts; attempt++)
            {
                try
                {
                    return littleMasterDevice.getDeviceRTC();
                }
                catch (Exception ex)
                {
                    last = ex;
                    System.Threading.Thread.Sleep(delayMs);
                }
            }
            throw last ?? new Exception("Modbus timeout - no response from device.");
        }
        /// <summary>
        /// Decides whether editing may start by comparing the device clock d with the stored start
        /// and stop. The three cases are before start, strictly between start and stop, and after
        /// stop. When d equals the start or stop tick exactly, none of the three branches runs.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            DateTime d;
            try
            {
                d = GetDeviceRTCWithRetry(3, 300);
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox(
                    "Unable to read device time (communication timeout).\nPlease check the device connection and click Edit again.",
                    "Communication Error",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Warning);
                return; // STOP
            }

            // The batch is still pending: Yes unlocks the inputs and No keeps them locked.
            if (d.Ticks < batchConfig.getStartTime())
            {
                DialogResult batch = MyMessageBox.ShowBox("Batch is configured to start at " + new DateTime(batchConfig.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + " \nDo you want to reconfigure?"
                    , "User Input", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Information);
                switch (batch)
                {

                    case DialogResult.Yes:
                        makeEnabled(true);
                        return;
                    case DialogResult.No:
                        makeEnabled(false);
                        return;
                }
            }
            // The batch is running. The buttons array is not passed on; the dialog shows its
            // StopBatch button set.
            if (batchConfig.getStartTime() < d.Ticks && d.Ticks < batchConfig.getStopTime())
            {
                string[] buttons = { "Stop Batch", "Stop & Download Batch", "Cancel" };
                DialogResult dr = MyMessageBox.ShowBox("Batch is Running\nWill You Like To...", "Confirm Download",
                    MyMessageBox.MyMessageButtons.StopBatch, MyMessageBox.MyMessageIcon.Information);
                switch (dr)
                {
                    case DialogResult.Abort:
                        // The inputs unlock only if stopBatch reports success.
                        bool bStopBatch = littleMasterMain.stopBatch();
                        makeEnabled(bStopBatch);
                        Logger.Log("    ****    Stopped the batch. Not Downloaded    ****    ");
                        return;
                    case DialogResult.Retry:
                        // The form closes before the batch is stopped and the download runs
                        // through the main view's handler.
                        this.Close();
                        littleMasterMain.stopBatch();
                        lmDisp.downloadStoredBatchFromLMButton_Click(sender, e);
                        makeEnabled(true);
                        Logger.Log("    ****    Batch stopped and Downloaded    ****    ");
                        return;
                    case DialogResult.Cancel:
                        makeEnabled(false);
                        Logger.Log("    ****    Batch not Stopped and Not Downloaded    ****    ");
                        return;
                }
            }
            // The batch has finished. Yes offers to save it to an .lm file first, and the inputs
            // unlock whether or not a file was chosen. No unlocks directly, and Cancel keeps
            // everything locked.
            if (d.Ticks > batchConfig.getStopTime())
            {
                DialogResult dialogResult = MyMessageBox.ShowBox("Please ensure that current batch is downloaded.\nIf not then data will be lost.\nDo you want to download it first?", "Confirm Download", MyMessageBox.MyMessageButtons.YesNoCancel, MyMessageBox.MyMessageIcon.Information);
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.RestoreDirectory = true;
                        saveFileDialog.Title = "Save LM File";
                        saveFileDialog.FileName = "";
                        saveFileDialog.Filter = "LM File|*.lm";

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (saveFileDialog.FileName != "")
                            {
                                littleMasterMain.FILE_NAME = saveFileDialog.FileName;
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
        /// Estimates the count as floor((stop − start) / interval) + 1. The stop time is parsed
        /// from its text box, while the start and interval come from batchConfig. For example,
        /// start 10:00:00, stop 10:10:00 and a 60 s interval give 600 / 60 + 1 = 11.
        /// </summary>
        private bool calculateNumberOfReadings()
        {

            string tempCurrentNumOfReadings = txtBoxNumOfReadings.Text;
            DateTime stopTime = DateTime.Parse(txtBoxStopTime.Text);

            long iInterval = TimeSpan.FromSeconds(batchConfig.getInterval()).Ticks;
            // With a zero or negative interval it returns false without touching the count box.
            if (iInterval <= 0)
                return false;
            int iEstimatedNumOfReadings = (int)((stopTime.Ticks - batchConfig.getStartTime()) / iInterval) + 1;
            txtBoxNumOfReadings.Text = iEstimatedNumOfReadings.ToString();

            int iMaxReadingsAllowed = littleMasterDevice.getMaxNumberOfReadings();
            // Above the device maximum, a warning is shown, the box reverts to the config's total
            // count, and false is returned, which also fails validateInputData.
            if (iEstimatedNumOfReadings > iMaxReadingsAllowed)
            {
                MyMessageBox.ShowBox("Number of Readings must be less than " + iMaxReadingsAllowed + "\nEither set the appropriate start and/or stop time or \nincrease the interval"
                    , "Warning Message", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                txtBoxNumOfReadings.Text = batchConfig.getTotalNumberOfReadings().ToString();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Converts the spinners to total seconds, for example 1:02:05 to 3725, and stores that in
        /// batchConfig.
        /// </summary>
        private void updateInterval()
        {
            int hr = (int)hourNumUpDown.Value;
            int min = hr * 60 + (int)minNumUpDown.Value;
            int sec = min * 60 + (int)secNumUpDown.Value;
            batchConfig.setInterval(sec);
        }

        /// <summary>
        /// Places the stop time so that the count formula gives exactly the device maximum. With a
        /// 60 s interval and a maximum of 1000, stop = start + 59,940 s, and 59,940 / 60 + 1 =
        /// 1000.
        /// </summary>
        private void updateStopTime()
        {
            updateInterval();

            double iInterval = Convert.ToDouble(batchConfig.getInterval());
            double iMaxNumOfReadings = Convert.ToDouble(littleMasterDevice.getMaxNumberOfReadings() - 1);
            long newTicks = batchConfig.getStartTime() + TimeSpan.FromSeconds(iInterval * iMaxNumOfReadings).Ticks;

            batchConfig.setStopTime(newTicks);
            txtBoxStopTime.Text = new DateTime(newTicks).ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        /// <summary>
        /// The dialog is modal, so this line runs after it closes. The button itself is hidden by
        /// the designer.
        /// </summary>
        private void btnCurrentDateTime_Click(object sender, EventArgs e)
        {
            dateUpdate = "CurrentTime";
            callSelectDateTime();
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
        }

        private void btnStartDateTime_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the stored start time. form_Load uses this value only if the
            // start-time box cannot be parsed.
            selectedDateTime = new DateTime(batchConfig.getStartTime());
            dateUpdate = "StartTime";
            callSelectDateTime();

        }

        private void btnStopDateTime_Click(object sender, EventArgs e)
        {
            // Seeds the stop value as start + interval × maximum readings. This is one interval
            // later than the stop time updateStopTime sets.
            long ticks = batchConfig.getStartTime() + TimeSpan.FromSeconds(batchConfig.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            selectedDateTime = new DateTime(ticks);
            dateUpdate = "StopTime";
            callSelectDateTime();
        }

        /// <summary>
        /// Builds a new modal date-time dialog on each call, after closing any previous one.
        /// dateUpdate must already be set, because form_Load and btnOK_Click read it to choose the
        /// field.
        /// </summary>
        private void callSelectDateTime()
        {
            try
            {
                if (form != null) form.Close();
            }
            catch (Exception) { }
            form = new Form();
            btnOK = new Button();
            dateTimePicker = new DateTimePicker();
            btnCancel = new Button();
            SuspendLayout();

            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(236, 249);
            form.Name = "SelectDateTime";
            form.Text = "Select Date Time";
            form.Load += new System.EventHandler(form_Load);
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(25, 211);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(84, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // dateTimePicker
            // 
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            dateTimePicker.CustomFormat = Constants.DATE_AND_TIME_FORMAT;
            dateTimePicker.Location = new System.Drawing.Point(25, 23);
            dateTimePicker.Name = "dateTimePicker";
            dateTimePicker.Size = new System.Drawing.Size(200, 20);
            dateTimePicker.TabIndex = 1;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(131, 211);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(78, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.Controls.Add(dateTimePicker);
            form.StartPosition = FormStartPosition.CenterParent;
            // Blocks until OK or Cancel closes the dialog.
            form.ShowDialog();

        }

        /// <summary>
        /// Prefills the picker from the chosen text box. It tries the form's own two-space format
        /// in the invariant culture first, then a current-culture parse, and finally
        /// selectedDateTime.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            string dtStr = "";
            if (dateUpdate == "CurrentTime")
                dtStr = txtBoxCurrentTime.Text;
            else if (dateUpdate == "StartTime")
                dtStr = txtBoxStartTime.Text;
            else if (dateUpdate == "StopTime")
                dtStr = txtBoxStopTime.Text;

            DateTime parsed;
            if (!DateTime.TryParseExact(dtStr.Trim(),
                                        "dd-MMM-yyyy  HH:mm:ss",
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        System.Globalization.DateTimeStyles.None,
                                        out parsed))
            {
                if (!DateTime.TryParse(dtStr, out parsed))
                    parsed = selectedDateTime;
            }
            // The value is clamped into the picker's range, because assigning a DateTimePicker a
            // Value outside MinDate..MaxDate throws.
            if (parsed < dateTimePicker.MinDate) parsed = dateTimePicker.MinDate;
            if (parsed > dateTimePicker.MaxDate) parsed = dateTimePicker.MaxDate;
            dateTimePicker.Value = parsed;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The picked value is saved first, because every handler below reads selectedDateTime.
            selectedDateTime = dateTimePicker.Value;
            form.Close();
            if (dateUpdate == "CurrentTime")
                CurrentTimeValueChange();
            if (dateUpdate == "StartTime")
                StartTimeValueChanged();
            if (dateUpdate == "StopTime")
                StopTimeValueChanged();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            form.Close();
        }

        /// <summary>
        /// The picked time becomes the base that the timer advances from here on.
        /// </summary>
        private void CurrentTimeValueChange()
        {
            txtBoxCurrentTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            currentDateTime = selectedDateTime;
        }

        /// <summary>
        /// Setting a start also moves the stop time to allow the device's maximum number of
        /// readings, then recounts.
        /// </summary>
        private void StartTimeValueChanged()
        {
            batchConfig.setStartTime(selectedDateTime.Ticks);
            txtBoxStartTime.Text = selectedDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            updateStopTime();
            calculateNumberOfReadings();
        }

        private void StopTimeValueChanged()
        {
            long newStop = selectedDateTime.Ticks;
            // A stop at or before the start is replaced by start + interval × maximum readings.
            // For example, with a 60 s interval and a maximum of 1000, that is start + 60,000 s.
            if (newStop <= batchConfig.getStartTime())
            {
                newStop = batchConfig.getStartTime()
                        + TimeSpan.FromSeconds(batchConfig.getInterval() * littleMasterDevice.getMaxNumberOfReadings()).Ticks;
            }

            batchConfig.setStopTime(newStop);
            txtBoxStopTime.Text = new DateTime(newStop).ToString("dd-MMM-yyyy  HH:mm:ss");
            calculateNumberOfReadings();
        }

        /// <summary>
        /// Sets the form clock and all three time boxes to the PC time. batchConfig's start and
        /// stop stay unchanged until singleDeviceBatchConfig parses the boxes, so validateInputData
        /// still checks the stored values.
        /// </summary>
        private void btnClockDateTime_Click(object sender, EventArgs e)
        {
            currentDateTime = DateTime.Now;
            txtBoxCurrentTime.Text = currentDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxStartTime.Text = currentDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
            txtBoxStopTime.Text = currentDateTime.ToString("dd-MMM-yyyy  HH:mm:ss");
        }
    }
}
