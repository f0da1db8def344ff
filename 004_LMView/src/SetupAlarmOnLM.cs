/*
 * Edits the alarm lists of the device's batch configuration before the batch setup step. The
 * constructor builds four rows of controls for each alarm group. It then fills them from the
 * configuration's temperature list and, unless the device is temperature-only, its RH list. Next
 * parses every row; only when all set points parse does it replace both lists in the configuration
 * object. It then opens SetupBatchOnLM modally and closes this form once that dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// First step of Setup LittleMaster for the current product codes: the four temperature
    /// alarms (and the four RH alarms unless the device measures temperature only) of the
    /// connected device are edited here and put into its batch configuration; the batch itself is
    /// then set in SetupBatchOnLM, which writes alarms and batch to the device(s).
    /// </summary>
    public class SetupAlarmOnLM : Form
    {
        /// <summary>
        /// Rows per group: loadAlarms ignores alarms beyond this count, and readAlarms writes
        /// exactly this many.
        /// </summary>
        private const int ALARM_COUNT = 4;

        private LMView lmDisp;
        private bool bIsMultipleDeviceSetup;
        /// <summary>
        /// When true, no RH group is built and an empty RH list is stored.
        /// </summary>
        private bool bTemperatureOnly;
        private List<ConnectedDeviceInfo> allDevices;
        /// <summary>
        /// The device's configuration object, which btnNext_Click changes in place.
        /// </summary>
        private BatchConfiguration config;

        private List<AlarmRow> tempAlarmRows = new List<AlarmRow>();
        private List<AlarmRow> rhAlarmRows = new List<AlarmRow>();

        /// <summary>
        /// The controls of one alarm. Type 0 is High and event 0 Single, as the batch file's
        /// alarm tables read them.
        /// </summary>
        private class AlarmRow
        {
            public ComboBox cmbType = new ComboBox();
            public ComboBox cmbEvent = new ComboBox();
            public TextBox txtSetPoint = new TextBox();
            public NumericUpDown numDelayHR = new NumericUpDown();
            public NumericUpDown numDelayMN = new NumericUpDown();
        }

        public SetupAlarmOnLM(LMView lmdisp, bool bMultipleSetup, bool temperatureOnly, List<ConnectedDeviceInfo> devices)
        {
            lmDisp = lmdisp;
            bIsMultipleDeviceSetup = bMultipleSetup;
            bTemperatureOnly = temperatureOnly;
            allDevices = devices;
            config = lmdisp.littleMasterMain.littleMasterDevice.getBatchConfiguration();
            InitializeComponent();

            // Must follow InitializeComponent, which creates the rows that loadAlarms fills; with
            // no rows the loop does nothing.
            loadAlarms(tempAlarmRows, config.getlstTempAlarmConfig());
            if (!bTemperatureOnly)
                loadAlarms(rhAlarmRows, config.getlstRHAlarmConfig());
        }

        private static void loadAlarms(List<AlarmRow> rows, List<AlarmConfiguration> alarms)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                // A null list, or one shorter than the row count, falls back to the defaults for
                // the missing entries.
                AlarmConfiguration alarm = (alarms != null && i < alarms.Count) ? alarms[i] : null;
                // Slots the device never set read back as 255; they start as High, Single, 0.
                rows[i].cmbType.SelectedIndex = (alarm != null && alarm.getAlarmType() == 1) ? 1 : 0;
                rows[i].cmbEvent.SelectedIndex = (alarm != null && alarm.getEventType() == 1) ? 1 : 0;
                // Only types 0 and 1 count as set; any other value gives set point 0 and no delay.
                bool set = alarm != null && alarm.getAlarmType() <= 1;
                rows[i].txtSetPoint.Text = set ? alarm.getSetPoint().ToString() : "0";
                // Delays are clamped to the control maximums (99 h, 59 min) because NumericUpDown
                // throws when Value exceeds Maximum; for example, a stored 120 h shows as 99.
                rows[i].numDelayHR.Value = set ? Math.Min(alarm.getAlarmDelayHR(), (int)rows[i].numDelayHR.Maximum) : 0;
                rows[i].numDelayMN.Value = set ? Math.Min(alarm.getAlarmDelayMN(), (int)rows[i].numDelayMN.Maximum) : 0;
            }
        }

        /// <summary>
        /// The alarms of the rows; null after a message when a set point is not a number.
        /// </summary>
        private static List<AlarmConfiguration> readAlarms(List<AlarmRow> rows, string name)
        {
            List<AlarmConfiguration> alarms = new List<AlarmConfiguration>();
            for (int i = 0; i < rows.Count; i++)
            {
                double setPoint;
                // Parsing uses the current culture; the first bad row stops the read, so no list
                // is returned for any row.
                if (!double.TryParse(rows[i].txtSetPoint.Text, out setPoint))
                {
                    MyMessageBox.ShowBox(name + " alarm " + (i + 1) + " : set point must be numeric.", "Setup Alarm", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    rows[i].txtSetPoint.Focus();
                    return null;
                }
                AlarmConfiguration alarm = new AlarmConfiguration();
                // Alarm numbers are 1-based in row order. Type and event are the combo indexes: 0
                // means High or Single, and 1 means Low or Cumulative.
                alarm.setAlarmNo(i + 1);
                alarm.setAlarmType(rows[i].cmbType.SelectedIndex);
                alarm.setEventType(rows[i].cmbEvent.SelectedIndex);
                alarm.setSetPoint(setPoint);
                alarm.setAlarmDelayHR((int)rows[i].numDelayHR.Value);
                alarm.setAlarmDelayMN((int)rows[i].numDelayMN.Value);
                alarms.Add(alarm);
            }
            return alarms;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            List<AlarmConfiguration> lstTempAlarm = readAlarms(tempAlarmRows, "Temperature");
            // A parse failure in either group returns before the configuration is touched, so both
            // lists change together or not at all.
            if (lstTempAlarm == null)
                return;
            List<AlarmConfiguration> lstRHAlarm = bTemperatureOnly ? new List<AlarmConfiguration>() : readAlarms(rhAlarmRows, "RH");
            if (lstRHAlarm == null)
                return;

            // SetupBatchOnLM takes the alarms from the device's configuration and sends them with
            // the batch.
            config.setlstTempAlarmConfig(lstTempAlarm);
            config.setlstRHAlarmConfig(lstRHAlarm);

            // The form is hidden while the batch dialog runs and closed once that dialog returns.
            this.Hide();
            SetupBatchOnLM setupBatchOnLM = new SetupBatchOnLM(lmDisp, bIsMultipleDeviceSetup, allDevices);
            setupBatchOnLM.StartPosition = FormStartPosition.CenterScreen;
            setupBatchOnLM.Text = "Setup Batch";
            setupBatchOnLM.ShowDialog(lmDisp);
            this.Close();
        }

        private void addAlarmRows(GroupBox group, List<AlarmRow> rows)
        {
            FormLayout.AddLabel(group, "Alarm", 10, 20);
            FormLayout.AddLabel(group, "Type", 60, 20);
            FormLayout.AddLabel(group, "Event", 150, 20);
            FormLayout.AddLabel(group, "Set point", 260, 20);
            FormLayout.AddLabel(group, "Delay (h : min)", 350, 20);
            for (int i = 0; i < ALARM_COUNT; i++)
            {
                AlarmRow row = new AlarmRow();
                // Rows sit 28 pixels apart from y 45, so the fourth starts at 129 and ends at 150,
                // inside the 165-high group.
                int y = 45 + i * 28;
                FormLayout.AddLabel(group, (i + 1).ToString(), 20, y);
                row.cmbType.DropDownStyle = row.cmbEvent.DropDownStyle = ComboBoxStyle.DropDownList;
                row.cmbType.Items.AddRange(new object[] { "High", "Low" });
                row.cmbEvent.Items.AddRange(new object[] { "Single", "Cumulative" });
                row.cmbType.SetBounds(60, y, 80, 21);
                row.cmbEvent.SetBounds(150, y, 100, 21);
                row.txtSetPoint.SetBounds(260, y, 80, 20);
                // These maximums are the limits that loadAlarms clamps stored delays to.
                row.numDelayHR.Maximum = 99;
                row.numDelayMN.Maximum = 59;
                row.numDelayHR.SetBounds(350, y, 50, 20);
                row.numDelayMN.SetBounds(410, y, 50, 20);
                group.Controls.AddRange(new Control[] { row.cmbType, row.cmbEvent, row.txtSetPoint, row.numDelayHR, row.numDelayMN });
                rows.Add(row);
            }
        }

        /// <summary>
        /// Stacks the temperature group, the optional RH group and the buttons, then sets the
        /// dialog height to the button row's y plus 40. That gives 230 without RH and 408 with it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            GroupBox grpTemp = new GroupBox();
            grpTemp.Text = "Temperature alarms";
            grpTemp.SetBounds(12, 12, 480, 165);
            addAlarmRows(grpTemp, tempAlarmRows);
            this.Controls.Add(grpTemp);
            int y = 190;
            if (!bTemperatureOnly)
            {
                GroupBox grpRH = new GroupBox();
                grpRH.Text = "RH alarms";
                grpRH.SetBounds(12, y, 480, 165);
                addAlarmRows(grpRH, rhAlarmRows);
                this.Controls.Add(grpRH);
                y += 178;
            }
            Button btnNext = FormLayout.AddButton(this, "Next >", 222, y, new EventHandler(btnNext_Click));
            Button btnCancel = FormLayout.AddButton(this, "Cancel", 362, y, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;

            FormLayout.SetDialog(this, "SetupAlarmOnLM", "Setup Alarm", 504, y + 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
