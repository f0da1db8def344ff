/*
 * Drives one unit through two stages in a row, and picks which one to act on from the test
 * record's current stage, which is read fresh from the database each time. Start programs a timed
 * logging batch on the connected device and inserts a row whose result is false. Download pulls
 * the logged file, judges it, updates the newest row, and then either records a failure or
 * advances the stage. getTestStatus re-reads the newest row after each action, so the buttons
 * follow the recorded start and stop times.
 */
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The CALIBRATION and NORMAL_BATCH stages of the unit in JobCardConstants.SelectedProductCode.
    /// Calibration: a batch over CALIBRATION_HOURS at the CALIBRATION_TEST settings (RH units are
    /// put in calibration mode first); its download gives the RH fit (Calibration, against
    /// STANDAR_HUMIDITY_Y), other units get the default calibration; the result is written to the
    /// device and kept in lmview_calibration_test_record. Normal batch: a batch over
    /// normal_batch_hours whose download must stay within the normal batch alarm limits
    /// (lmview_normal_test_after_calibration). A pass moves the unit to RAMP_TEST.
    /// </summary>
    public class CalibrationTest : Form
    {
        /// <summary>
        /// Filled by the constructor from the selected device; its lmview_test_record_id is the key
        /// for every query and stage change in this form.
        /// </summary>
        private IdMapping objIdMapping;
        /// <summary>
        /// Decides whether Start enters calibration mode and whether writeCalibration fits RH or
        /// writes the defaults.
        /// </summary>
        private JobCardConstants.enumProducts enumProducts;

        private Label lblDeviceId;
        private Label lblDeviceType;
        private Label lblTrailCount;
        private Label lblStage;
        private Label lblMessage;
        private Button btnStart;
        private Button btnDownload;
        private TextBox textBoxResult;

        public CalibrationTest()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because it writes into the labels created
            // there.
            objIdMapping = JobcardStage.LoadSelectedDevice(lblDeviceId, lblTrailCount);
            enumProducts = CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text);
            lblDeviceType.Text = enumProducts.ToString();
            // Depends on objIdMapping already being set, since every query it runs is keyed by it.
            getTestStatus();

            CommonFunctions.CloseOtherForms(this);
        }

        private bool isNormalBatch()
        {
            // Queried on every call rather than cached, so after MoveToStage advances the record
            // the same form shows the next stage on its next refresh.
            return new TestRecordADO().GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id).current_stage == (int)JobCardConstants.enumStage.NORMAL_BATCH;
        }

        private CalibrationTestRecord getNewestCalibration()
        {
            var records = new CalibrationTestRecordADO().GetAllCalibrationTestRecordForBasicTestRecord(objIdMapping.lmview_test_record_id);
            // The newest calibration is taken as the last element returned; null when no
            // calibration batch has been started yet.
            return records.Count > 0 ? records[records.Count - 1] : null;
        }

        /// <summary>
        /// The newest normal batch row of the newest calibration: id, start and stop; null when none.
        /// </summary>
        private DataRow getNewestNormalBatch(CalibrationTestRecord calibration)
        {
            DataTable table = AppDatabase.GetInstance().GetDataTable("SELECT id, normal_batch_start_time, normal_batch_stop_time FROM lmview_normal_test_after_calibration "
                + "WHERE calibration_test_record_id = @calibration_test_record_id ORDER BY id;", AdoRows.Parameters("@calibration_test_record_id", calibration.calibration_test_record_id));
            return table.Rows.Count > 0 ? table.Rows[table.Rows.Count - 1] : null;
        }

        /// <summary>
        /// Stage caption, buttons and message from the stage and its newest row.
        /// </summary>
        private void getTestStatus()
        {
            bool normalBatch = isNormalBatch();
            CalibrationTestRecord calibration = getNewestCalibration();
            // Placeholders used only when nothing has been performed, so they are never shown in
            // the message.
            DateTime start = DateTime.MinValue, stop = DateTime.MinValue;
            bool performed = false;
            // Any stage other than NORMAL_BATCH is shown as calibration, using the newest
            // calibration row's own times.
            if (!normalBatch && calibration != null)
            {
                performed = true;
                start = calibration.calibration_start_time;
                // A missing stop time falls back to the start, so GetStatus sees a zero-length
                // batch instead of a null.
                stop = calibration.calibration_stop_time ?? start;
            }
            else if (normalBatch && calibration != null)
            {
                DataRow row = getNewestNormalBatch(calibration);
                if (row != null)
                {
                    performed = true;
                    start = (DateTime)row["normal_batch_start_time"];
                    // DataRow reports a SQL NULL as DBNull.Value rather than null, hence this
                    // comparison before the cast.
                    stop = row["normal_batch_stop_time"] == DBNull.Value ? start : (DateTime)row["normal_batch_stop_time"];
                }
            }
            // Reduces the performed flag and the two times to one of NotPerformed, NotStarted,
            // Running or Stopped.
            JobCardConstants.enumTestSatatus status = JobcardStage.GetStatus(performed, start, stop);

            string test = normalBatch ? "Normal batch" : "Calibration";
            lblStage.Text = test;
            btnStart.Text = "Start " + test;
            btnDownload.Text = "Download " + test;
            // Start stays enabled once a batch has stopped, so a stage can be run again; each new
            // start inserts a fresh row, which then becomes the newest one.
            btnStart.Enabled = status != JobCardConstants.enumTestSatatus.Running;
            // Download is only possible after the stop time, when the device holds the complete
            // log.
            btnDownload.Enabled = status == JobCardConstants.enumTestSatatus.Stopped;
            // The times are formatted with the default DateTime-to-string conversion of the
            // current culture.
            string time = performed ? " [ start time : " + start + " and stop time : " + stop + " ]" : "";
            lblMessage.Text = test + " " + (status == JobCardConstants.enumTestSatatus.NotPerformed ? "not performed" : status == JobCardConstants.enumTestSatatus.NotStarted ? "not started"
                : status == JobCardConstants.enumTestSatatus.Running ? "is running" : "stopped") + "." + time;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            LittleMasterDevice device = JobcardStage.GetConnectedDevice();
            if (device == null)
                return;
            // Read before the confirmation so the branch below matches the stage the user saw.
            bool normalBatch = isNormalBatch();
            if (MessageBox.Show("Are you sure to start " + lblStage.Text.ToLower() + ".", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            DateTime start, stop;
            if (normalBatch)
            {
                CalibrationTestRecord calibration = getNewestCalibration();
                // The number of readings is derived from the batch duration in hours and the
                // logging interval.
                int count = JobcardStage.ReadingCount(JobCardConstants.normal_batch_hours, JobCardConstants.normal_batch_interval);
                // Without a calibration row there is no parent for the normal batch row, so
                // nothing is started; a failed device start also inserts nothing.
                if (calibration == null || !JobcardStage.StartTestBatch(device, JobCardConstants.normal_batch_interval, count, JobCardConstants.normal_batch_unit,
                    JobCardConstants.normal_batch_display_permenant_on, out start, out stop))
                    return;
                // Stored as failed until btnDownload_Click judges the log and overwrites this row.
                AppDatabase.GetInstance().ExecuteSQL("INSERT INTO lmview_normal_test_after_calibration(calibration_test_record_id, normal_batch_start_time, normal_batch_stop_time, normal_batch_result) "
                    + "VALUES(@calibration_test_record_id, @normal_batch_start_time, @normal_batch_stop_time, @normal_batch_result);",
                    AdoRows.Parameters("@calibration_test_record_id", calibration.calibration_test_record_id, "@normal_batch_start_time", start,
                    "@normal_batch_stop_time", stop, "@normal_batch_result", false));
            }
            else
            {
                // RH units log their raw counts in calibration mode; the device refuses with
                // DEVICE_ERROR_RESPONSE.
                if (enumProducts == JobCardConstants.enumProducts.TempWithRhAndDisplay && JobCardConstants.CALIBRATION_MODE_QUERY != "")
                {
                    // A reply that is empty or begins with the device error prefix aborts before
                    // any batch is programmed or recorded.
                    string response = new modbus().UserDefinedFunction(CommonFunctions.ToByteArray(JobCardConstants.CALIBRATION_MODE_QUERY));
                    if (response == "" || response.StartsWith(JobCardConstants.DEVICE_ERROR_RESPONSE))
                    {
                        MyMessageBox.ShowBox("Error during calibration mode. Try again.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                        return;
                    }
                }
                int count = JobcardStage.ReadingCount(JobCardConstants.CALIBRATION_HOURS, JobCardConstants.calibration_interval);
                if (!JobcardStage.StartTestBatch(device, JobCardConstants.calibration_interval, count, JobCardConstants.CALIBRATION_UNIT, false, out start, out stop))
                    return;
                // calibration_query starts out as the mode query; btnDownload_Click replaces it
                // with what writeCalibration wrote, or keeps it when writing fails.
                AppDatabase.GetInstance().ExecuteSQL("INSERT INTO lmview_calibration_test_record(lmview_test_record_id, calibration_query, calibration_start_time, calibration_stop_time, calibration_result) "
                    + "VALUES(@lmview_test_record_id, @calibration_query, @calibration_start_time, @calibration_stop_time, @calibration_result);",
                    AdoRows.Parameters("@lmview_test_record_id", objIdMapping.lmview_test_record_id, "@calibration_query", JobCardConstants.CALIBRATION_MODE_QUERY,
                    "@calibration_start_time", start, "@calibration_stop_time", stop, "@calibration_result", false));
            }
            // The device must be reconnected after the stop time before the log can be downloaded.
            MyMessageBox.ShowBox(lblStage.Text + " set sucessfully.\nReconnect device after " + stop + ".", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            // Refreshes the form so the buttons reflect the new batch, normally Running.
            getTestStatus();
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            LittleMasterDevice device = JobcardStage.GetConnectedDevice();
            if (device == null)
                return;
            bool normalBatch = isNormalBatch();
            string downloadedLMFile;
            // A null table means nothing was downloaded, and then no row is updated and the stage
            // is left unchanged.
            DataTable dataTable = JobcardStage.DownloadTestFile(normalBatch ? "NormalBatch" : "Calibration", lblDeviceId.Text, out downloadedLMFile);
            if (dataTable == null)
                return;

            CalibrationTestRecord calibration = getNewestCalibration();
            bool result;
            if (normalBatch)
            {
                try
                {
                    // Any exception while checking the readings counts as a fail rather than
                    // aborting, so a result is still written to the row.
                    result = JobcardStage.ReadingsWithin(dataTable, JobCardConstants.normal_batch_alaramLowTemp, JobCardConstants.normal_batch_alaramHiTemp,
                        JobCardConstants.normal_batch_alarmLowRH, JobCardConstants.normal_batch_alarmHiRH);
                }
                catch
                {
                    MessageBox.Show("File is not valid.");
                    result = false;
                }
                // Updates the newest normal batch row of the newest calibration, which is the row
                // inserted by the last Start.
                AppDatabase.GetInstance().ExecuteSQL("UPDATE lmview_normal_test_after_calibration SET normal_batch_result = @normal_batch_result WHERE id = @id;",
                    AdoRows.Parameters("@normal_batch_result", result, "@id", getNewestNormalBatch(calibration)["id"]));
            }
            else
            {
                // null from writeCalibration means the device or the data refused it, and the
                // stage fails.
                string calibrationQuery = writeCalibration(device, dataTable);
                result = calibrationQuery != null;
                AppDatabase.GetInstance().ExecuteSQL("UPDATE lmview_calibration_test_record SET calibration_query = @calibration_query, calibration_result = @calibration_result "
                    + "WHERE calibration_test_record_id = @calibration_test_record_id;", AdoRows.Parameters("@calibration_query", calibrationQuery ?? calibration.calibration_query,
                    "@calibration_result", result, "@calibration_test_record_id", calibration.calibration_test_record_id));
            }

            textBoxResult.Text = result ? "Pass" : "Fail";
            if (!result)
            {
                MyMessageBox.ShowBox(lblStage.Text + " fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                // The failure is charged to the stage being run, and the trial count label is
                // passed along with it.
                JobcardStage.RecordFailure(this, objIdMapping.lmview_test_record_id, normalBatch ? JobCardConstants.enumStage.NORMAL_BATCH : JobCardConstants.enumStage.CALIBRATION, lblTrailCount);
                return;
            }

            // A calibration pass leads to NORMAL_BATCH, and a normal batch pass leads to
            // RAMP_TEST, whose form is then opened modally.
            JobcardStage.MoveToStage(objIdMapping.lmview_test_record_id, normalBatch ? JobCardConstants.enumStage.RAMP_TEST : JobCardConstants.enumStage.NORMAL_BATCH);
            MyMessageBox.ShowBox(lblStage.Text + " sucessful.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            if (normalBatch)
            {
                JobcardRampTest objJobcardRampTest = new JobcardRampTest();
                objJobcardRampTest.ShowDialog();
            }
            else
                getTestStatus();
        }

        /// <summary>
        /// RH units: CALIBRATION_DATA_COUNT readings, the last of each equal part of the log (one
        /// per standard humidity), give the RH fit written as RH scale and offset. Other units: the
        /// default query when there is one, else the default multiplier and offset for temperature.
        /// Returns what was written, or null when the device or the data refused it.
        /// </summary>
        internal string writeCalibration(LittleMasterDevice device, DataTable dataTable)
        {
            try
            {
                // Non-RH units need no downloaded data; only the RH branch below reads dataTable.
                if (enumProducts != JobCardConstants.enumProducts.TempWithRhAndDisplay)
                {
                    if (JobCardConstants.strDefaultCalibrationQuery != "")
                    {
                        string response = new modbus().UserDefinedFunction(CommonFunctions.ToByteArray(JobCardConstants.strDefaultCalibrationQuery));
                        // On success the query string itself is returned and then stored as
                        // calibration_query.
                        return response == "" || response.StartsWith(JobCardConstants.DEVICE_ERROR_RESPONSE) ? null : JobCardConstants.strDefaultCalibrationQuery;
                    }
                    // The first argument, 0 here and 1 for the RH fit below, selects which scale
                    // and offset pair is written; the device's current values are passed in
                    // alongside.
                    device.setScaleAndOffset(0, JobCardConstants.DEFAULT_CALIBRATION_MULTIPLIER, JobCardConstants.DEFAULT_CALIBRATION_OFFSET, device.getScaleAndOffset());
                    return "scale " + JobCardConstants.DEFAULT_CALIBRATION_MULTIPLIER + "; offset " + JobCardConstants.DEFAULT_CALIBRATION_OFFSET;
                }

                int n = JobCardConstants.CALIBRATION_DATA_COUNT;
                double[] temperature = new double[n];
                double[] rhCount = new double[n];
                for (int i = 0; i < n; i++)
                {
                    // Takes the last row of each of n equal parts: with 120 rows and n = 4 the
                    // rows are 29, 59, 89 and 119. With fewer rows than n the first index is -1,
                    // which throws and is caught below.
                    DataRow row = dataTable.Rows[(i + 1) * dataTable.Rows.Count / n - 1];
                    // Column 1 is read as temperature and column 2 as the raw RH count.
                    temperature[i] = Convert.ToDouble(row[1]);
                    rhCount[i] = Convert.ToDouble(row[2]);
                }
                // The fit is built from the sampled temperatures and raw counts; its slope and
                // intercept become the RH scale and offset.
                Calibration objCalibration = new Calibration(temperature, rhCount);
                device.setScaleAndOffset(1, objCalibration.slope_m, objCalibration.intercept_c, device.getScaleAndOffset());
                return "scale " + objCalibration.slope_m + "; offset " + objCalibration.intercept_c;
            }
            catch (Exception ex)
            {
                // Any failure, including a device write error, is logged and reported as null,
                // which btnDownload_Click records as a fail.
                Logger.Log("Calibration not written : " + ex.Message);
                return null;
            }
        }

        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            // Used to reconnect the device after the batch stop time, before downloading.
            CurrentFomInstance.GetLmView().ConnectDevice();
        }

        /// <summary>
        /// Creates the labels and buttons that the constructor and getTestStatus write to, placed
        /// at fixed coordinates.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            JobcardStage.AddDeviceHeader(this, out lblDeviceId, out lblDeviceType, out lblTrailCount);
            FormLayout.AddLabel(this, "Stage :", 12, 84);
            lblStage = FormLayout.AddLabel(this, "", 110, 84);
            lblMessage = FormLayout.AddLabel(this, "", 12, 108);

            btnStart = FormLayout.AddButton(this, "Start", 12, 138, new EventHandler(btnStart_Click));
            btnDownload = FormLayout.AddButton(this, "Download", 152, 138, new EventHandler(btnDownload_Click));
            FormLayout.AddButton(this, "Connect Device", 292, 138, new EventHandler(btnConnectDevice_Click));
            btnStart.Width = btnDownload.Width = 135;

            FormLayout.AddLabel(this, "Result :", 12, 180);
            textBoxResult = FormLayout.AddTextBox(this, "textBoxResult", 110, 180, 120);
            textBoxResult.ReadOnly = true;

            FormLayout.SetDialog(this, "CalibrationTest", "Calibration Test", 560, 220);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
