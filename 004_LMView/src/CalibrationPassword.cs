/*
 * Shows one form with two stacked panels: a password panel first, then a calibration panel that
 * replaces it once the password is accepted and the device's raw scale and offset registers have
 * been read. The index of the parameter combo selects a register pair, and the text boxes show and
 * take values in real units. Set or Restore Default writes to the device, records an audit entry,
 * then re-reads the registers to refresh the display. Any device exception shows a communication
 * warning and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Calibrate LM: the calibration password is checked against 001.bin
    /// (LittleMasterUtils.authenticatePassword) before the calibration screen opens. The screen
    /// shows the device's scale and offset of temperature (and RH where the device has it), writes
    /// new ones through setScaleAndOffset or restores the factory settings; each change is
    /// recorded in the audit trail as CALIBRATE_DEVICE.
    /// </summary>
    public class CalibrationPassword : Form
    {
        private LittleMasterDevice littleMasterDevice;
        /// <summary>
        /// Raw registers as getScaleAndOffset returns them: temperature offset x100, temperature
        /// scale x1000, RH offset x100, RH scale x1000.
        /// </summary>
        private double[] scaleOffsetData;

        private Panel pnlPassword;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlCalibration;
        private ComboBox cmbParameter;
        private Label lblCurrent;
        private TextBox txtScale;
        private TextBox txtOffset;
        private Button btnSet;
        private Button btnRestoreDefault;
        private Button btnClose;

        public CalibrationPassword(LittleMasterDevice littleMasterDevice)
        {
            this.littleMasterDevice = littleMasterDevice;
            InitializeComponent();
        }

        /// <summary>
        /// True only for the password whose hash 001.bin holds.
        /// </summary>
        internal bool passwordAccepted()
        {
            return LittleMasterUtils.authenticatePassword(txtPassword.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!passwordAccepted())
            {
                MyMessageBox.ShowBox("Invalid password.", "Calibrate LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                // A wrong password clears the box and keeps the password panel, so the user can
                // try again.
                txtPassword.Text = "";
                txtPassword.Focus();
                return;
            }

            // Each item index must match a register pair: 0 is Temperature and 1 is Humidity.
            cmbParameter.Items.Add("Temperature");
            if (littleMasterDevice.SupportsHumidity())
                cmbParameter.Items.Add("Humidity");
            // The registers are read before the panels switch; on failure, communicationFailed has
            // already closed the form.
            if (!readScaleAndOffset())
                return;
            pnlPassword.Visible = false;
            pnlCalibration.Visible = true;
            this.AcceptButton = btnSet;
            // This raises SelectedIndexChanged, which fills the boxes and so needs scaleOffsetData
            // to have been read already.
            cmbParameter.SelectedIndex = 0;
        }

        private bool readScaleAndOffset()
        {
            try
            {
                scaleOffsetData = littleMasterDevice.getScaleAndOffset();
                return true;
            }
            catch (Exception)
            {
                communicationFailed();
                return false;
            }
        }

        private void communicationFailed()
        {
            MyMessageBox.ShowBox("Error : C0007\nError Communicating With Device....", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
            this.Close();
        }

        private void cmbParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = cmbParameter.SelectedIndex * 2;
            // Index 1 (Humidity) gives i = 2, so registers 2 and 3 are used; a raw offset of 250
            // shows as 2.5 and a raw scale of 1000 shows as 1.
            double offset = scaleOffsetData[i] / 100.0, scale = scaleOffsetData[i + 1] / 1000.0;
            lblCurrent.Text = "Current scale : " + scale + "    Current offset : " + offset;
            txtScale.Text = scale.ToString();
            txtOffset.Text = offset.ToString();
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            double scale, offset;
            // Parsing uses the current culture, so the decimal separator follows the regional
            // settings.
            if (!double.TryParse(txtScale.Text, out scale) || !double.TryParse(txtOffset.Text, out offset))
            {
                MyMessageBox.ShowBox("Scale and offset must be numeric.", "Calibrate LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            try
            {
                littleMasterDevice.setScaleAndOffset(cmbParameter.SelectedIndex, scale, offset, scaleOffsetData);
            }
            catch (Exception)
            {
                communicationFailed();
                return;
            }
            // The audit entry is saved once the device has accepted the write, even if the re-read
            // below then fails.
            saveAudit("< Parameter : " + cmbParameter.Text + "; Scale : " + scale + "; Offset : " + offset + " >");
            if (readScaleAndOffset())
            {
                // Calling the handler directly redisplays the values just read back from the
                // device.
                cmbParameter_SelectedIndexChanged(sender, e);
                MyMessageBox.ShowBox("Calibration is set successfully.", "Calibrate LM", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            }
        }

        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            if (MyMessageBox.ShowBox("Restore the factory calibration?", "Calibrate LM", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                littleMasterDevice.restoreDefaultSettings();
            }
            catch (Exception)
            {
                communicationFailed();
                return;
            }
            saveAudit("< Factory calibration restored >");
            if (readScaleAndOffset())
                cmbParameter_SelectedIndexChanged(sender, e);
        }

        private void saveAudit(string text)
        {
            // With nobody logged in, no audit entry is written, although the device change has
            // already been made.
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
                return;
            AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(),
                (int)enumActivity.CALIBRATE_DEVICE, text + " on " + littleMasterDevice.getSerialNumber(), "", "");
        }

        /// <summary>
        /// Both panels fill the form, and the calibration panel stays hidden until btnOK_Click
        /// switches them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPassword = new Panel();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlCalibration = new Panel();
            this.cmbParameter = new ComboBox();
            this.lblCurrent = new Label();
            this.txtScale = new TextBox();
            this.txtOffset = new TextBox();
            this.btnSet = new Button();
            this.btnRestoreDefault = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // pnlPassword
            // 
            this.pnlPassword.Dock = DockStyle.Fill;
            this.pnlPassword.Controls.Add(newLabel("Password :", 20, 33));
            this.pnlPassword.Controls.Add(this.txtPassword);
            this.pnlPassword.Controls.Add(this.btnOK);
            this.pnlPassword.Controls.Add(this.btnCancel);
            this.txtPassword.Location = new Point(110, 30);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(200, 20);
            this.btnOK.Location = new Point(130, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 26);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(225, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 26);
            this.btnCancel.Text = "Cancel";
            // 
            // pnlCalibration
            // 
            this.pnlCalibration.Dock = DockStyle.Fill;
            this.pnlCalibration.Visible = false;
            this.pnlCalibration.Controls.Add(newLabel("Parameter :", 20, 23));
            this.pnlCalibration.Controls.Add(this.cmbParameter);
            this.pnlCalibration.Controls.Add(this.lblCurrent);
            this.pnlCalibration.Controls.Add(newLabel("Scale :", 20, 83));
            this.pnlCalibration.Controls.Add(this.txtScale);
            this.pnlCalibration.Controls.Add(newLabel("Offset :", 20, 113));
            this.pnlCalibration.Controls.Add(this.txtOffset);
            this.pnlCalibration.Controls.Add(this.btnSet);
            this.pnlCalibration.Controls.Add(this.btnRestoreDefault);
            this.pnlCalibration.Controls.Add(this.btnClose);
            this.cmbParameter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbParameter.Location = new Point(110, 20);
            this.cmbParameter.Name = "cmbParameter";
            this.cmbParameter.Size = new Size(140, 21);
            this.cmbParameter.SelectedIndexChanged += new EventHandler(this.cmbParameter_SelectedIndexChanged);
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new Point(20, 53);
            this.lblCurrent.Name = "lblCurrent";
            this.txtScale.Location = new Point(110, 80);
            this.txtScale.Name = "txtScale";
            this.txtScale.Size = new Size(100, 20);
            this.txtOffset.Location = new Point(110, 110);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new Size(100, 20);
            this.btnSet.Location = new Point(20, 150);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new Size(95, 26);
            this.btnSet.Text = "Set";
            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            this.btnRestoreDefault.Location = new Point(125, 150);
            this.btnRestoreDefault.Name = "btnRestoreDefault";
            this.btnRestoreDefault.Size = new Size(120, 26);
            this.btnRestoreDefault.Text = "Restore Default";
            this.btnRestoreDefault.Click += new EventHandler(this.btnRestoreDefault_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(255, 150);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(85, 26);
            this.btnClose.Text = "Close";
            // 
            // CalibrationPassword
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 195);
            this.Controls.Add(this.pnlCalibration);
            this.Controls.Add(this.pnlPassword);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationPassword";
            this.Text = "Calibrate LM";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds an auto-sized label at a fixed point, for captions that need no field.
        /// </summary>
        private static Label newLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            return label;
        }
    }
}
