/*
 * Acts as the editable model behind batch setup: the constructor copies the connected device's
 * current batch configuration into public fields, the form changes those fields, and
 * configureBatch or configureAlarmConfig writes them back to the device. Both send methods record
 * an audit entry and show a message box on success. On any failure they switch the application to
 * offline mode, log the stack trace and rethrow, so the caller sees the error and the success
 * message is skipped. The alarm lists are shared by reference with the configuration object, not
 * copied.
 */
using System;
using System.Collections.Generic;
using AuditTrail;
using System.Windows.Forms;

namespace LMView
{
    public class clsSetUpBatchOnLM
    {
        LittleMasterMain objLittleMasterMain;
        LittleMasterDevice objLittleMasterDevice;
        BatchConfiguration config;
        public int intervel;
        public string operatorNameField;
        public string batchNameField;
        public DateTime startDateField;
        public DateTime stopDateField;
        public DateTime currentDateField;

        public char tempUnit;
        public int numberOfReadingsField;
        public int timeZoneSelection;
        /// <summary>
        /// Interval in milliseconds, worked out once in the constructor as seconds times 1000;
        /// configureBatch does not read it back.
        /// </summary>
        public long intervalField;
        public char supportedSensors;

        public bool bDisplayPermenantOn;
        public bool bBatchType;

        public List<AlarmConfiguration> lstTempAlarmConfig;
        public List<AlarmConfiguration> lstRHAlarmConfig;

        /// <summary>
        /// Reads from the device object held by the main window, so littleMasterDevice and its
        /// batch configuration must exist before this is built.
        /// </summary>
        public clsSetUpBatchOnLM(LittleMasterMain littleMasterMain)
        {
            objLittleMasterMain = littleMasterMain;
            objLittleMasterDevice = objLittleMasterMain.littleMasterDevice;
            config = objLittleMasterDevice.getBatchConfiguration();

            lstTempAlarmConfig = config.getlstTempAlarmConfig();
            lstRHAlarmConfig = config.getlstRHAlarmConfig();

            operatorNameField = (String)config.getOperatorName();
            batchNameField = (String)config.getBatchName();
            // The current date comes from the stored clock offset, so it reflects the device clock
            // relative to the PC at construction time.
            currentDateField = (DateTime)(new DateTime(config.getCurrentTime()));
            startDateField = (DateTime)(new DateTime(config.getStartTime()));
            stopDateField = (DateTime)(new DateTime(config.getStopTime()));
            // This is the display count, never below 1; the count actually sent is
            // config.getNumberOfReadings, which setStopTime can set to 0.
            numberOfReadingsField = (int)config.getTotalNumberOfReadings();
            timeZoneSelection = (int)config.getTimeZoneSelection();

            int interval = config.getInterval();
            long lInterval = interval * 1000L;
            intervalField = lInterval;

            supportedSensors = objLittleMasterDevice.getSupportedSensors();

            tempUnit = (char)config.getUnit();

            bDisplayPermenantOn = config.getDisplayPermenantOn();
            bBatchType = config.getBatchType();
        }

        /// <summary>
        /// Sends alarm settings first, then the batch settings, taking times and reading count from
        /// the configuration after it has been updated from the fields.
        /// </summary>
        public void configureBatch()
        {
            String opName = operatorNameField;
            // Pads the name with spaces to exactly ten characters, so a three-letter name gets
            // seven spaces. A name longer than ten characters, or a null one, throws here, outside
            // any try, before anything reaches the device.
            opName += "          ".Substring(opName.Length);

            String batName = batchNameField;
            batName += "          ".Substring(batName.Length);

            try
            {
                // Start must be set before stop because setStopTime computes the reading count
                // from the start time and interval already held.
                config.setStartTime(startDateField.Ticks);
                config.setStopTime(stopDateField.Ticks);
                // Stores the chosen device time as an offset from the PC clock; the value sent
                // below is read back through getCurrentTime.
                config.setCurrentTime(currentDateField.Ticks);
            }
            catch (Exception ex)
            {
                // A failure here is only shown to the user; the method continues and sends
                // whatever times the configuration now holds.
                MessageBox.Show(ex.Message);
            }

            char unit = (char)tempUnit;

            bool bOneTouchReadins = bDisplayPermenantOn;

            bool startType = bBatchType;

            int iTimeZoneSelection = timeZoneSelection;

            try
            {
                objLittleMasterDevice.setUpAlarmConfiguration(lstTempAlarmConfig, lstRHAlarmConfig);

                // The interval sent is the one already in the configuration, in seconds;
                // intervalField is not copied back into it.
                objLittleMasterDevice.setUpBatchConfiguration(opName, batName, config.getCurrentTime(),
                 config.getStartTime(), config.getStopTime()
              , config.getInterval(), config.getNumberOfReadings(), unit, bDisplayPermenantOn, iTimeZoneSelection, bBatchType);

                // Audit entries use activity code 8 and the logged-in user's ID, or a fixed
                // fallback account when no one is logged in.
                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 8,
                                            "< OperatorName : " + opName + "; BatchName : " + batName + "; StartTime : " + new DateTime(config.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(config.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StoreInterval : " + config.getInterval().ToString() + " >"
                                            , "", "");
                }
                else
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.UserADO.getInstance().getUser("ixvelix").getUid(), 8,
                                            "< OperatorName : " + opName + "; BatchName : " + batName + "; StartTime : " + new DateTime(config.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(config.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StoreInterval : " + config.getInterval().ToString() + " >"
                                            , "", "");
                }
            }
            catch (Exception e)
            {
                // Sets the global offline flag before telling the main window, then rethrows the
                // same exception so its original stack trace is kept.
                Constants.OFFLINE = true;
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                objLittleMasterMain.setOffline(Constants.OFFLINE);
                Logger.Log(e.StackTrace);
                throw;
            }

            MyMessageBox.ShowBox("Batch is Configured Successfully.", "Configuration Successful", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
        }

        /// <summary>
        /// Sends only the alarm lists; batch times and names are not sent and appear only in the
        /// audit text.
        /// </summary>
        public void configureAlarmConfig()
        {
            try
            {
                String opName = operatorNameField;
                // Unlike configureBatch, the padding here is inside the try, so a name over ten
                // characters is handled like a device error and switches to offline mode.
                opName += "          ".Substring(opName.Length);

                String batName = batchNameField;
                batName += "          ".Substring(batName.Length);

                objLittleMasterDevice.setUpAlarmConfiguration(lstTempAlarmConfig, lstRHAlarmConfig);

                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 8,
                                            "< OperatorName : " + opName + "; BatchName : " + batName + "; StartTime : " + new DateTime(config.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(config.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StoreInterval : " + config.getInterval().ToString() + " >"
                                            , "", "");
                }
                else
                {
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.UserADO.getInstance().getUser("ixvelix").getUid(), 8,
                                            "< OperatorName : " + opName + "; BatchName : " + batName + "; StartTime : " + new DateTime(config.getStartTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StopTime : " + new DateTime(config.getStopTime()).ToString(Constants.DATE_AND_TIME_FORMAT) + "; StoreInterval : " + config.getInterval().ToString() + " >"
                                            , "", "");
                }
            }
            catch (Exception e)
            {
                Constants.OFFLINE = true;
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                objLittleMasterMain.setOffline(Constants.OFFLINE);
                Logger.Log(e.StackTrace);
                throw;
            }

            MyMessageBox.ShowBox("Alarm is Configured Successfully.", "Configuration Successful", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
        }

        /// <summary>
        /// These properties read and write the same public fields directly, with no checks, so
        /// changing either form affects the other.
        /// </summary>
        public List<AlarmConfiguration> lstTempAlarmConfig_
        {
            get { return this.lstTempAlarmConfig; }
            set { this.lstTempAlarmConfig = value; }
        }

        public List<AlarmConfiguration> lstRHAlarmConfig_
        {
            get { return this.lstRHAlarmConfig; }
            set { this.lstRHAlarmConfig = value; }
        }

        public String operatorNameField_
        {
            get { return this.operatorNameField; }
            set { this.operatorNameField = value; }
        }

        public String batchNameField_
        {
            get { return this.batchNameField; }
            set { this.batchNameField = value; }
        }

        public DateTime startDateField_
        {
            get { return this.startDateField; }
            set { this.startDateField = value; }
        }

        public DateTime stopDateField_
        {
            get { return this.stopDateField; }
            set { this.stopDateField = value; }
        }

        public DateTime currentDateField_
        {
            get { return this.currentDateField; }
            set { this.currentDateField = value; }
        }

        public char tempUnit_
        {
            get { return this.tempUnit; }
            set { this.tempUnit = value; }
        }

        public int numberOfReadingsField_
        {
            get { return this.numberOfReadingsField; }
            set { this.numberOfReadingsField = value; }
        }

        public int timeZoneSelection_
        {
            get { return this.timeZoneSelection; }
            set { this.timeZoneSelection = value; }
        }

        public long intervalField_
        {
            get { return this.intervalField; }
            set { this.intervalField = value; }
        }

        public char SupportedSensors_
        {
            get { return this.supportedSensors; }
            set { this.supportedSensors = value; }
        }

        public bool DisplayPermenantOn
        {
            get { return this.bDisplayPermenantOn; }
            set { this.bDisplayPermenantOn = value; }
        }

        public bool BatchType
        {
            get { return this.bBatchType; }
            set { this.bBatchType = value; }
        }
    }
}
