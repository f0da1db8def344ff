/*
 * Shows the JOBCARD test for the selected unit and judges its entries. On construction it loads
 * the unit's mapping and labels, derives the product type from the device id, and enables the
 * display fields only for display models. It also prefills the version from a connected device and
 * the QC person from the logged-in user. On Submit, saveJobcardRecord parses the entries, collects
 * every limit or check that fails, and inserts one lmview_jobcard_record row for a pass or a fail.
 * A pass moves the unit to CALIBRATION and opens that test; a fail goes to
 * JobcardStage.RecordFailure.
 */
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The JOBCARD stage of the unit in JobCardConstants.SelectedProductCode: the measured
    /// currents, battery voltage, version and visual checks are judged against the JOBCARD limits
    /// of the XML file and saved as an lmview_jobcard_record row. A pass moves the unit to
    /// CALIBRATION; a fail takes the defects, as the other stages do.
    /// </summary>
    public class JobcardForm : Form
    {
        /// <summary>
        /// Mapping of the selected unit; its lmview_test_record_id keys the inserted row, the stage
        /// move and the failure record.
        /// </summary>
        private IdMapping objIdMapping;
        /// <summary>
        /// Set once in the constructor; controls both the parsing and checking of the display-on
        /// current and display check, and whether they are saved or DBNull.
        /// </summary>
        private bool hasDisplay;

        private Label lblDeviceId;
        private Label lblDeviceType;
        private Label lblTrailCount;
        private TextBox txtAssemblyCurrent;
        private TextBox txtSleepCurrentDisplayOn;
        private TextBox txtSleepCurrentDisplayOff;
        private TextBox txtBatteryVoltage;
        private TextBox txtVersion;
        private TextBox txtQcPerson;
        private TextBox txtRemark;
        private CheckBox chkLedBlinking;
        private CheckBox chkAcryfoam;
        private CheckBox chkDisplay;
        private Button btnSubmit;

        public JobcardForm()
        {
            InitializeComponent();

            // Must run before the type lookup below, because that lookup reads lblDeviceId.Text.
            objIdMapping = JobcardStage.LoadSelectedDevice(lblDeviceId, lblTrailCount);

            JobCardConstants.enumProducts enumProducts = CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text);
            lblDeviceType.Text = enumProducts.ToString();
            // Units without a display have no display check and no display-on sleep current.
            hasDisplay = enumProducts == JobCardConstants.enumProducts.TempWithDisplay || enumProducts == JobCardConstants.enumProducts.TempWithRhAndDisplay;
            txtSleepCurrentDisplayOn.Enabled = hasDisplay;
            chkDisplay.Enabled = hasDisplay;

            // Prefilled only when a device is connected; otherwise the operator types the version,
            // which is still compared with JobCardConstants.VERSION.
            if (CommonFunctions.CheckDeviceIsConnected() && CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice != null)
                txtVersion.Text = CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.getVersion();
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                txtQcPerson.Text = AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName();

            CommonFunctions.CloseOtherForms(this);
        }

        /// <summary>
        /// A null result means an entry was not numeric: the form stays open with its entries for
        /// correction. Otherwise the form closes after the pass or fail handling.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            List<string> failures;
            bool? result = saveJobcardRecord(out failures);
            if (result == null)
                return;

            if (result == true)
            {
                MessageBox.Show("Job card test passed.");
                CalibrationTest objCalibrationTest = new CalibrationTest();
                // Shown modally, so this form closes only after the calibration dialog is closed.
                objCalibrationTest.ShowDialog();
            }
            else
            {
                MessageBox.Show("Job card test failed:\n" + string.Join("\n", failures));
                JobcardStage.RecordFailure(this, objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.JOBCARD, lblTrailCount);
            }
            this.Close();
        }

        /// <summary>
        /// Judges the entries, saves the row and, on a pass, moves the unit to CALIBRATION.
        /// Null (after a message) when an entry is not a number.
        /// </summary>
        internal bool? saveJobcardRecord(out List<string> failures)
        {
            failures = new List<string>();
            // The display-on current starts at 0 because it is parsed only for display units; for
            // the others it is saved as DBNull and never checked.
            double assemblyCurrent, sleepCurrentDisplayOff, batteryVoltage, sleepCurrentDisplayOn = 0;
            // Any non-numeric required entry stops the whole submit before any check or insert.
            if (!double.TryParse(txtAssemblyCurrent.Text, out assemblyCurrent) || !double.TryParse(txtSleepCurrentDisplayOff.Text, out sleepCurrentDisplayOff)
                || !double.TryParse(txtBatteryVoltage.Text, out batteryVoltage) || (hasDisplay && !double.TryParse(txtSleepCurrentDisplayOn.Text, out sleepCurrentDisplayOn)))
            {
                MessageBox.Show("Currents and battery voltage must be numeric.");
                return null;
            }

            // Every check adds to failures rather than stopping, so the message lists all problems
            // at once.
            checkRange(failures, "Assembly current", assemblyCurrent, JobCardConstants.AssemblyCurrentMin, JobCardConstants.AssemblyCurrentMax);
            if (hasDisplay)
                checkRange(failures, "Sleep current (display on)", sleepCurrentDisplayOn, JobCardConstants.SleepCurrentDisplayOnMin, JobCardConstants.SleepCurrentDisplayOnMax);
            checkRange(failures, "Sleep current (display off)", sleepCurrentDisplayOff, JobCardConstants.SleepCurrentDisplayOffMin, JobCardConstants.SleepCurrentDisplayOffMax);
            checkRange(failures, "Battery voltage", batteryVoltage, JobCardConstants.BatteryVoltageMin, JobCardConstants.BatteryVoltageMax);
            // Exact, case-sensitive match after trimming the entry, so " 1.2 " passes against
            // "1.2" but "V1.2" does not.
            if (txtVersion.Text.Trim() != JobCardConstants.VERSION)
                failures.Add("Version is not " + JobCardConstants.VERSION);
            if (!chkLedBlinking.Checked)
                failures.Add("LED not blinking");
            if (!chkAcryfoam.Checked)
                failures.Add("Acryfoam not put on the PCB");
            if (hasDisplay && !chkDisplay.Checked)
                failures.Add("Display not working");
            // A pass is an empty failure list; the row below is inserted for a pass and for a fail
            // alike.
            bool testResult = failures.Count == 0;

            string strSQLText = "INSERT INTO lmview_jobcard_record(lmview_test_record_id, assembly_current, sleep_current_display_on, sleep_current_display_off, "
                + "bettery_voltage, led_blinking, acryfoam_put_on_the_pcb, display, version, qc_person, remark, test_pass_date, test_result) "
                + "VALUES(@lmview_test_record_id, @assembly_current, @sleep_current_display_on, @sleep_current_display_off, @bettery_voltage, @led_blinking, "
                + "@acryfoam_put_on_the_pcb, @display, @version, @qc_person, @remark, @test_pass_date, @test_result);";
            // Parameters are name, value pairs; display values go in as DBNull for units without a
            // display, and test_pass_date is the current time whatever the result.
            AppDatabase.GetInstance().ExecuteSQL(strSQLText, AdoRows.Parameters("@lmview_test_record_id", objIdMapping.lmview_test_record_id,
                "@assembly_current", assemblyCurrent, "@sleep_current_display_on", hasDisplay ? (object)sleepCurrentDisplayOn : DBNull.Value,
                "@sleep_current_display_off", sleepCurrentDisplayOff, "@bettery_voltage", batteryVoltage, "@led_blinking", chkLedBlinking.Checked,
                "@acryfoam_put_on_the_pcb", chkAcryfoam.Checked, "@display", hasDisplay ? (object)chkDisplay.Checked : DBNull.Value,
                "@version", txtVersion.Text.Trim(), "@qc_person", txtQcPerson.Text, "@remark", txtRemark.Text,
                "@test_pass_date", DateTime.Now, "@test_result", testResult));

            if (testResult)
                JobcardStage.MoveToStage(objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.CALIBRATION);
            return testResult;
        }

        /// <summary>
        /// Bounds are inclusive: with limits 2 and 5, a reading of 5 passes and 5.01 adds "Assembly
        /// current 5.01 is not within 2 - 5".
        /// </summary>
        private static void checkRange(List<string> failures, string name, double value, double min, double max)
        {
            if (value < min || value > max)
                failures.Add(name + " " + value + " is not within " + min + " - " + max);
        }

        /// <summary>
        /// The range labels are built from JobCardConstants when the form is created, so they show
        /// the limits loaded before it opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            JobcardStage.AddDeviceHeader(this, out lblDeviceId, out lblDeviceType, out lblTrailCount);

            FormLayout.AddLabel(this, "Assembly current (mA) :", 12, 96);
            txtAssemblyCurrent = FormLayout.AddTextBox(this, "txtAssemblyCurrent", 220, 96, 80);
            FormLayout.AddLabel(this, JobCardConstants.AssemblyCurrentMin + " - " + JobCardConstants.AssemblyCurrentMax, 310, 96);
            FormLayout.AddLabel(this, "Sleep current, display on (uA) :", 12, 124);
            txtSleepCurrentDisplayOn = FormLayout.AddTextBox(this, "txtSleepCurrentDisplayOn", 220, 124, 80);
            FormLayout.AddLabel(this, JobCardConstants.SleepCurrentDisplayOnMin + " - " + JobCardConstants.SleepCurrentDisplayOnMax, 310, 124);
            FormLayout.AddLabel(this, "Sleep current, display off (uA) :", 12, 152);
            txtSleepCurrentDisplayOff = FormLayout.AddTextBox(this, "txtSleepCurrentDisplayOff", 220, 152, 80);
            FormLayout.AddLabel(this, JobCardConstants.SleepCurrentDisplayOffMin + " - " + JobCardConstants.SleepCurrentDisplayOffMax, 310, 152);
            FormLayout.AddLabel(this, "Battery voltage (V) :", 12, 180);
            txtBatteryVoltage = FormLayout.AddTextBox(this, "txtBatteryVoltage", 220, 180, 80);
            FormLayout.AddLabel(this, JobCardConstants.BatteryVoltageMin + " - " + JobCardConstants.BatteryVoltageMax, 310, 180);
            FormLayout.AddLabel(this, "Version :", 12, 208);
            txtVersion = FormLayout.AddTextBox(this, "txtVersion", 220, 208, 80);
            FormLayout.AddLabel(this, JobCardConstants.VERSION, 310, 208);

            chkLedBlinking = FormLayout.AddCheckBox(this, "chkLedBlinking", "LED blinking", 12, 240);
            chkAcryfoam = FormLayout.AddCheckBox(this, "chkAcryfoam", "Acryfoam put on the PCB", 130, 240);
            chkDisplay = FormLayout.AddCheckBox(this, "chkDisplay", "Display", 310, 240);

            FormLayout.AddLabel(this, "QC person :", 12, 272);
            txtQcPerson = FormLayout.AddTextBox(this, "txtQcPerson", 220, 272, 160);
            FormLayout.AddLabel(this, "Remark :", 12, 300);
            txtRemark = FormLayout.AddTextBox(this, "txtRemark", 220, 300, 230);

            btnSubmit = FormLayout.AddButton(this, "Submit", 320, 336, new EventHandler(btnSubmit_Click));

            FormLayout.SetDialog(this, "JobcardForm", "Job Card", 470, 378);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
