/*
 * Dialog that edits the batch configuration read from the device and writes it back. The
 * constructor fetches the configuration, builds the controls, then fills them from that
 * configuration. OK checks the fields, copies the control values into the same BatchConfiguration
 * object and sends it to the device; on failure the dialog stays open. Cancel closes through
 * CancelButton with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// First use of an internal or transit device (after its save file is chosen on connect):
    /// the batch it is to record is set here: operator, batch name, start, stop, interval and
    /// unit, written with the device clock set to the PC's. OK only after the device took it.
    /// </summary>
    public class ConfigurationBatchOnLM : Form
    {
        private LittleMasterDevice littleMasterDevice;
        private BatchConfiguration batchConfig;

        private TextBox txtBoxID;
        private TextBox txtBoxBatchName;
        private DateTimePicker dtpStartTime;
        private DateTimePicker dtpStopTime;
        private NumericUpDown numInterval;
        private ComboBox cmbTempUnit;

        public ConfigurationBatchOnLM(LittleMasterMain littleMasterMain, LittleMasterDevice littleMasterDevice)
        {
            this.littleMasterDevice = littleMasterDevice;
            // Read before InitializeComponent, but used only after it, because the controls do not
            // exist until it runs.
            batchConfig = littleMasterDevice.getBatchConfiguration();
            InitializeComponent();

            // The device stores names padded with spaces, so TrimEnd strips the padding for
            // editing.
            txtBoxID.Text = (batchConfig.getOperatorName() ?? "").TrimEnd();
            txtBoxBatchName.Text = (batchConfig.getBatchName() ?? "").TrimEnd();
            DateTime now = DateTime.Now;
            dtpStartTime.Value = now;
            // Start and stop are not taken from the device; they default to now and 24 hours
            // later.
            dtpStopTime.Value = now.AddDays(1);
            // Clamped because NumericUpDown throws when Value lies outside Minimum and Maximum; a
            // stored interval of 0 shows as 1.
            numInterval.Value = Math.Max(numInterval.Minimum, Math.Min(numInterval.Maximum, batchConfig.getInterval()));
            // Any unit other than 'F' shows as Celsius.
            cmbTempUnit.SelectedIndex = batchConfig.getUnit() == 'F' ? 1 : 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string operatorName = txtBoxID.Text.TrimEnd(), batchName = txtBoxBatchName.Text.TrimEnd();
            // Text is trimmed before the check, so a name of only spaces is refused as empty.
            if (operatorName == "" || operatorName.Length > 10 || batchName == "" || batchName.Length > 10)
            {
                MyMessageBox.ShowBox("Operator ID and batch name need 1 to 10 characters.", "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // Equal start and stop times are refused as well.
            if (dtpStopTime.Value <= dtpStartTime.Value)
            {
                MyMessageBox.ShowBox("Stop time must be after start time.", "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }

            // Names are padded to the ten characters the device stores.
            batchConfig.setOperatorName(operatorName + "          ".Substring(operatorName.Length));
            // For batch "B1", Substring(2) yields eight spaces, giving ten characters; the length
            // check above keeps Substring in range.
            batchConfig.setBatchName(batchName + "          ".Substring(batchName.Length));
            batchConfig.setInterval((int)numInterval.Value);
            // Times go to the device as DateTime ticks, the form the title report later reads
            // back.
            batchConfig.setStartTime(dtpStartTime.Value.Ticks);
            batchConfig.setStopTime(dtpStopTime.Value.Ticks);
            // Taken at the moment of writing, so the clock the device gets is as close as possible
            // to the PC's.
            batchConfig.setCurrentTime(DateTime.Now.Ticks);
            batchConfig.setUnit(cmbTempUnit.SelectedIndex == 0 ? 'C' : 'F');
            try
            {
                // The setters above have already changed batchConfig in memory, so after a failure
                // the next click resends the edited values.
                littleMasterDevice.setUpBatchConfiguration(batchConfig);
            }
            catch (Exception ex)
            {
                Logger.Log("Error : First use batch configuration : " + ex.Message);
                MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                return;
            }
            MyMessageBox.ShowBox("Batch configured sucessfully.", "Batch Config", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            // Setting DialogResult tells the caller of ShowDialog that the device accepted the
            // batch.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            FormLayout.AddLabel(this, "Operator ID :", 12, 15);
            txtBoxID = FormLayout.AddTextBox(this, "txtBoxID", 120, 15, 180);
            txtBoxID.MaxLength = 10;
            FormLayout.AddLabel(this, "Batch name :", 12, 45);
            txtBoxBatchName = FormLayout.AddTextBox(this, "txtBoxBatchName", 120, 45, 180);
            txtBoxBatchName.MaxLength = 10;
            FormLayout.AddLabel(this, "Start time :", 12, 75);
            dtpStartTime = newDateTimePicker(120, 75);
            FormLayout.AddLabel(this, "Stop time :", 12, 105);
            dtpStopTime = newDateTimePicker(120, 105);
            FormLayout.AddLabel(this, "Interval (s) :", 12, 135);
            numInterval = new NumericUpDown();
            numInterval.Minimum = 1;
            numInterval.Maximum = 32767;
            numInterval.SetBounds(120, 135, 80, 20);
            this.Controls.Add(numInterval);
            FormLayout.AddLabel(this, "Unit :", 12, 165);
            cmbTempUnit = new ComboBox();
            cmbTempUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTempUnit.Items.AddRange(new object[] { "Deg C", "Deg F" });
            cmbTempUnit.SetBounds(120, 165, 80, 21);
            this.Controls.Add(cmbTempUnit);

            Button btnOK = FormLayout.AddButton(this, "Configure", 30, 205, new EventHandler(btnOK_Click));
            Button btnCancel = FormLayout.AddButton(this, "Cancel", 170, 205, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            FormLayout.SetDialog(this, "ConfigurationBatchOnLM", "Configure Batch", 330, 245);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DateTimePicker newDateTimePicker(int x, int y)
        {
            DateTimePicker picker = new DateTimePicker();
            picker.Format = DateTimePickerFormat.Custom;
            // Shows seconds, so start and stop can be set to the second.
            picker.CustomFormat = "dd-MMM-yyyy  HH:mm:ss";
            picker.SetBounds(x, y, 180, 20);
            this.Controls.Add(picker);
            return picker;
        }
    }
}
