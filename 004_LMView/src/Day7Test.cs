/*
 * Drives one unit through its 7-day test step. The constructor builds the controls, fills the
 * device header from the selected unit and sets the buttons from the newest 7-day row. Start
 * programs a batch on the connected device and inserts a row with its start and stop times.
 * Download checks the readings and updates the newest row with errors, battery voltage and result.
 * Skip inserts a zero-length skip row. Button states are recomputed from the stored rows after a
 * start and before a skip. A pass opens SetFinalMei, and a failure is handed to
 * JobcardStage.RecordFailure.
 */
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The DAY7_TEST stage of the unit in JobCardConstants.SelectedProductCode, as the ramp stage:
    /// a test batch over day7_test_total_days at the DAY_7_TEST settings, its download checked
    /// against the DAY_7_TEST alarm limits with the device's error counts and battery voltage
    /// (lmview_7day_test_record), or a skip. A pass or skip moves the unit to FINAL_MEI_INFO.
    /// </summary>
    public class Day7Test : Form
    {
        /// <summary>
        /// Set in the constructor; its lmview_test_record_id keys every insert, update and stage
        /// move made here.
        /// </summary>
        private IdMapping objIdMapping;

        private Label lblDeviceId;
        private Label lblDeviceType;
        private Label lblTrailCount;
        private Label lblMessage;
        private Button btnStart7DayTest;
        private Button btnDownload7DayTest;
        private Button btnSkip7DayTest;
        private TextBox textBoxErrors;
        private TextBox textBox7DayTestResult;

        public Day7Test()
        {
            InitializeComponent();

            // Needs the header labels that InitializeComponent created, so it must run after it;
            // also returns the unit's mapping row.
            objIdMapping = JobcardStage.LoadSelectedDevice(lblDeviceId, lblTrailCount);
            lblDeviceType.Text = CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text).ToString();
            get7DayTestStatus();

            CommonFunctions.CloseOtherForms(this);
        }

        private List<_7dayTestRecord> get7DayTestRecords()
        {
            // Rows come in the order the ADO returns them, and both callers take the last one as
            // the newest.
            return new _7dayTestRecordADO().GetAllday7TestRecordForBasicTestRecord(objIdMapping.lmview_test_record_id);
        }

        /// <summary>
        /// Buttons and message follow the newest 7-day row, as the ramp stage's do.
        /// </summary>
        private JobCardConstants.enumTestSatatus get7DayTestStatus()
        {
            List<_7dayTestRecord> records = get7DayTestRecords();
            // No rows gives null and so NotPerformed, which enables Start, disables Download and
            // shows the message without times.
            _7dayTestRecord newest = records.Count > 0 ? records[records.Count - 1] : null;
            JobCardConstants.enumTestSatatus status = newest == null ? JobCardConstants.enumTestSatatus.NotPerformed
                : JobcardStage.GetStatus(true, newest.day7_test_start_time, newest.day7_test_stop_time);
            string time = newest == null ? "" : " [ start time : " + newest.day7_test_start_time + " and stop time : " + newest.day7_test_stop_time + " ]";

            // Start is refused only while a test runs, and Download is offered only once the
            // newest test has stopped.
            btnStart7DayTest.Enabled = status != JobCardConstants.enumTestSatatus.Running;
            btnDownload7DayTest.Enabled = status == JobCardConstants.enumTestSatatus.Stopped;
            switch (status)
            {
                case JobCardConstants.enumTestSatatus.NotStarted: lblMessage.Text = "7-Day test not started." + time; break;
                case JobCardConstants.enumTestSatatus.Running: lblMessage.Text = "7-Day test is running." + time; break;
                case JobCardConstants.enumTestSatatus.Stopped: lblMessage.Text = "7-Day test stopped." + time; break;
                default: lblMessage.Text = "7-Day test not performed."; break;
            }
            return status;
        }

        private void btnStart7DayTest_Click(object sender, EventArgs e)
        {
            // With no connected device the click ends and nothing is saved.
            LittleMasterDevice device = JobcardStage.GetConnectedDevice();
            if (device == null)
                return;
            if (MessageBox.Show("Are you sure to start 7-Day test.", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            DateTime start, stop;
            // The duration is passed in hours: for example, day7_test_total_days = 7 gives 168
            // hours, which goes to ReadingCount along with day7_interval.
            int count = JobcardStage.ReadingCount(JobCardConstants.day7_test_total_days * 24, JobCardConstants.day7_interval);
            // If the batch can't be started, no row is inserted and the status stays as it was.
            if (!JobcardStage.StartTestBatch(device, JobCardConstants.day7_interval, count, JobCardConstants.day7_unit, false, out start, out stop))
                return;

            save7DayTestRecord(start, stop, false);
            MyMessageBox.ShowBox("7-Day test set sucessfully.\nReconnect device after " + JobCardConstants.day7_test_total_days + " days.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            // Refreshes the buttons and message from the row just inserted.
            get7DayTestStatus();
        }

        private void btnSkip7DayTest_Click(object sender, EventArgs e)
        {
            // This call also refreshes the buttons. A running test must be stopped on the device
            // before the skip is recorded; cancelling, or having no device, leaves everything
            // unchanged.
            if (get7DayTestStatus() == JobCardConstants.enumTestSatatus.Running)
            {
                if (MessageBox.Show("Are you sure to stop 7-Day test.", "", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
                if (JobcardStage.GetConnectedDevice() == null)
                    return;
                CurrentFomInstance.GetLmView().littleMasterMain.stopBatch();
            }
            // The skip row and the stage move are written before SetFinalMei opens, so they stand
            // even if that dialog is closed.
            skip7DayTest();
            SetFinalMei objSetFinalMei = new SetFinalMei();
            objSetFinalMei.ShowDialog();
        }

        /// <summary>
        /// A skip row (start = stop = now) and the unit moves on to FINAL_MEI_INFO.
        /// </summary>
        internal void skip7DayTest()
        {
            // One timestamp is used for both ends, which gives a row of zero length.
            DateTime now = DateTime.Now;
            save7DayTestRecord(now, now, true);
            JobcardStage.MoveToStage(objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.FINAL_MEI_INFO);
        }

        private void save7DayTestRecord(DateTime start, DateTime stop, bool skip)
        {
            // Only the times and the skip flag are inserted; the errors, result and battery
            // voltage are filled in later by the download.
            string strSQLText = "INSERT INTO lmview_7day_test_record(lmview_test_record_id, day7_test_start_time, day7_test_stop_time, day7_test_skip) "
                + "VALUES(@lmview_test_record_id, @day7_test_start_time, @day7_test_stop_time, @day7_test_skip);";
            AppDatabase.GetInstance().ExecuteSQL(strSQLText, AdoRows.Parameters("@lmview_test_record_id", objIdMapping.lmview_test_record_id,
                "@day7_test_start_time", start, "@day7_test_stop_time", stop, "@day7_test_skip", skip));
        }

        private void btnDownload7DayTest_Click(object sender, EventArgs e)
        {
            LittleMasterDevice device = JobcardStage.GetConnectedDevice();
            if (device == null)
                return;
            string downloadedLMFile;
            // A null table ends the click before anything is checked or stored.
            DataTable dataTable = JobcardStage.DownloadTestFile("Day7Test", lblDeviceId.Text, out downloadedLMFile);
            if (dataTable == null)
                return;

            bool day7Result;
            try
            {
                // A table that can't be checked throws; this is reported as an invalid file and
                // counts as a fail.
                day7Result = JobcardStage.ReadingsWithin(dataTable, JobCardConstants.day7_alaramLowTemp, JobCardConstants.day7_alaramHiTemp,
                    JobCardConstants.day7_alarmLowRH, JobCardConstants.day7_alarmHiRH);
            }
            catch
            {
                MessageBox.Show("File is not valid.");
                day7Result = false;
            }

            // Error counts: temperature, RH, battery, communication.
            int[] errorData = refObject.objModbus.getErrorData();
            // For example, counts 0, 2, 0, 1 are shown as "0, 2, 0, 1".
            textBoxErrors.Text = string.Join(", ", errorData);
            List<_7dayTestRecord> records = get7DayTestRecords();
            // The result goes to the newest row. With no rows nothing is stored, although the
            // result is still shown and a pass still moves the stage.
            if (records.Count > 0)
            {
                string strSQLText = "UPDATE lmview_7day_test_record SET error_in_temp_measurement = @error_in_temp_measurement, error_in_RM_measurement = @error_in_RM_measurement, "
                    + "error_in_bettery = @error_in_bettery, error_in_communication = @error_in_communication, day7_result = @day7_result, "
                    + "bettery_voltage_after_day7_test = @bettery_voltage_after_day7_test WHERE day7_test_record_id = @day7_test_record_id;";
                // The battery voltage is read from the device at download time.
                AppDatabase.GetInstance().ExecuteSQL(strSQLText, AdoRows.Parameters("@error_in_temp_measurement", errorData[0], "@error_in_RM_measurement", errorData[1],
                    "@error_in_bettery", errorData[2], "@error_in_communication", errorData[3], "@day7_result", day7Result,
                    "@bettery_voltage_after_day7_test", device.getCurrentBatteryVoltage(), "@day7_test_record_id", records[records.Count - 1].day7_test_record_id));
            }

            textBox7DayTestResult.Text = day7Result ? "Pass" : "Fail";
            if (day7Result)
            {
                // On a pass the unit moves on before the next dialog opens.
                JobcardStage.MoveToStage(objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.FINAL_MEI_INFO);
                MyMessageBox.ShowBox("7-Day test sucessful.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                SetFinalMei objSetFinalMei = new SetFinalMei();
                objSetFinalMei.ShowDialog();
            }
            else
            {
                MyMessageBox.ShowBox("7-Day test fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                // On a fail the stage stays at DAY7_TEST, and the form and trail-count label are
                // passed to RecordFailure.
                JobcardStage.RecordFailure(this, objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.DAY7_TEST, lblTrailCount);
            }
        }

        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            // The connection is made by the main window, reached through CurrentFomInstance.
            CurrentFomInstance.GetLmView().ConnectDevice();
        }

        /// <summary>
        /// Buttons sit 140 px apart in one row, each 130 px wide from FormLayout. The Connect
        /// Device button is not kept in a field, as nothing changes it later.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            JobcardStage.AddDeviceHeader(this, out lblDeviceId, out lblDeviceType, out lblTrailCount);
            lblMessage = FormLayout.AddLabel(this, "", 12, 90);

            btnStart7DayTest = FormLayout.AddButton(this, "Start 7-Day Test", 12, 120, new EventHandler(btnStart7DayTest_Click));
            btnDownload7DayTest = FormLayout.AddButton(this, "Download 7-Day Test", 152, 120, new EventHandler(btnDownload7DayTest_Click));
            btnSkip7DayTest = FormLayout.AddButton(this, "Skip 7-Day Test", 292, 120, new EventHandler(btnSkip7DayTest_Click));
            FormLayout.AddButton(this, "Connect Device", 432, 120, new EventHandler(btnConnectDevice_Click));

            FormLayout.AddLabel(this, "Errors (temp, RH, battery, comm.) :", 12, 162);
            textBoxErrors = FormLayout.AddTextBox(this, "textBoxErrors", 230, 162, 120);
            textBoxErrors.ReadOnly = true;
            FormLayout.AddLabel(this, "Result :", 12, 190);
            textBox7DayTestResult = FormLayout.AddTextBox(this, "textBox7DayTestResult", 230, 190, 120);
            textBox7DayTestResult.ReadOnly = true;

            FormLayout.SetDialog(this, "Day7Test", "7-Day Test", 580, 230);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
