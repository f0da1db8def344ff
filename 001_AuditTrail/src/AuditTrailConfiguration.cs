/*
 * Edits the application's password and session settings through a WinForms dialog. On Load the
 * form fetches a Configuration from ConfigurationADO and copies its values into the controls. Save
 * validates the inputs, writes them back into that same object, and passes it to SetConfiguration.
 * A failed validation keeps the dialog open with an error box, while any save attempt, whether it
 * succeeds or not, closes the dialog. PasswordExpiryDaysNotification is carried on the object but
 * has no control here.
 */
using System;
using System.Windows.Forms;
using com.dalrodor.util;

namespace AuditTrail
{
    /// <summary>
    /// Plain holder passed between ConfigurationADO and the dialog; the class itself checks no
    /// ranges.
    /// </summary>
    public class Configuration
    {
        public long PasswordExpiryDays { get; set; }
        public bool PasswordComplexityEnable { get; set; }
        public int MaxPasswordFailCount { get; set; }
        public int MaxLastRepeatPasswordCount { get; set; }
        public int AutoLogoutTimeInterval { get; set; }
        public int PasswordExpiryDaysNotification { get; set; }
    }

    public class UpdateConfiguration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set in the Load handler; btnSave_Click changes this same instance, so Load must have run
        /// before Save.
        /// </summary>
        private Configuration objConfiguration = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtboxPassExpiryDays;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox chkPasswordComplexityHigh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudMaxPwdTry;
        private System.Windows.Forms.NumericUpDown nudMaxHistoryPwd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBoxAutoLogoutInterval;
        private System.Windows.Forms.Label lblAutoLogout;

        // Holds error message if validation fail
        private String errorMessage = "";

        public UpdateConfiguration()
        {
            InitializeComponent();
        }

        // Get all configuration details
        private void UpdateConfiguration_Load(object sender, EventArgs e)
        {
            objConfiguration = ConfigurationADO.getInstance().GetConfiguration();

            // Assign current value to controls
            txtboxPassExpiryDays.Text = objConfiguration.PasswordExpiryDays.ToString();
            chkPasswordComplexityHigh.Checked = objConfiguration.PasswordComplexityEnable;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored count outside
            // the spinner's 1 to 10 range, which aborts Load.
            this.nudMaxPwdTry.Value = objConfiguration.MaxPasswordFailCount;
            this.nudMaxHistoryPwd.Value = objConfiguration.MaxLastRepeatPasswordCount;
            this.txtBoxAutoLogoutInterval.Text = objConfiguration.AutoLogoutTimeInterval.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Validate user inputs
            if (ValidateInputs() == false)
            {
                // errorMessage holds the text set by the first check that failed in
                // ValidateInputs.
                MessageBox.Show(errorMessage, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try 
            {
                // Apply changes
                objConfiguration.PasswordExpiryDays = Convert.ToInt64(txtboxPassExpiryDays.Text);
                objConfiguration.PasswordComplexityEnable = chkPasswordComplexityHigh.Checked;
                // The spinner values are decimals; both are limited to 1 to 10 by the controls and
                // by ValidateInputs, so the conversion cannot overflow.
                objConfiguration.MaxLastRepeatPasswordCount = Convert.ToInt32(nudMaxHistoryPwd.Value);
                objConfiguration.MaxPasswordFailCount = Convert.ToInt32(nudMaxPwdTry.Value);
                objConfiguration.AutoLogoutTimeInterval = Convert.ToInt32(txtBoxAutoLogoutInterval.Text);

                // update Configuration
                ConfigurationADO.getInstance().SetConfiguration(objConfiguration);

                MessageBox.Show("Configuration update successfully.", "Update Configuration",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception excep)
            {
                // Save errors are only reported; the dialog still closes below, and the caller
                // gets no signal of failure.
                MessageBox.Show("Error during update configuration." +
                    "\nError : " + excep.Message, "Update Configuration",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Close Update Configuration from
            this.Close();
        }

        // Validate user inputs
        private bool ValidateInputs()
        {
            // Checks run in order and stop at the first failure; for example an expiry of "1" is
            // rejected before the spinners are looked at.
            if (Constants.IsNumeric(txtboxPassExpiryDays.Text) == false)
            {
                errorMessage = "Password expiry days should be a valid numeric value!!";
                return false;
            }

            // 0 and 1 are rejected, so 2 is the smallest expiry accepted.
            if (Convert.ToInt32(txtboxPassExpiryDays.Text) <= 1)
            {
                errorMessage = "Password expiry days must be greater than 1 days!!";
                return false;
            }

            // The spinners already enforce 1 to 10 through Minimum and Maximum, so these checks
            // repeat that range.
            if (Convert.ToInt32(nudMaxHistoryPwd.Value) < 1 ||
                 Convert.ToInt32(nudMaxHistoryPwd.Value) > 10)
            {
                errorMessage = "Maximum history password check count must be between 1 to 10!!";
                return false;
            }

            if (Convert.ToInt32(nudMaxPwdTry.Value) < 1 ||
                Convert.ToInt32(nudMaxPwdTry.Value) > 10)
            {
                errorMessage = "Maximum number of consecutive failed password count must be between 1 to 10!!";
                return false;
            }

            if (Constants.IsNumeric(txtBoxAutoLogoutInterval.Text) == false)
            {
                errorMessage = "Auto logout time interval should be a valid numeric value!!";
                return false;
            }

            // The smallest accepted interval is 15 minutes, against the designer default of 60.
            if (Convert.ToInt32(txtBoxAutoLogoutInterval.Text) < 15)
            {
                errorMessage = "Auto logout time interval must be at least 15 minutes!!";
                return false;
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: both spinners get range 1 to 10 with value 1, expiry defaults to 30
        /// and logout to 60, and the Save click and form Load handlers are wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtboxPassExpiryDays = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.chkPasswordComplexityHigh = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudMaxPwdTry = new System.Windows.Forms.NumericUpDown();
            this.nudMaxHistoryPwd = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBoxAutoLogoutInterval = new System.Windows.Forms.TextBox();
            this.lblAutoLogout = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxPwdTry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryPwd)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(134, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password Expiry Days :";
            // 
            // txtboxPassExpiryDays
            // 
            this.txtboxPassExpiryDays.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtboxPassExpiryDays.Location = new System.Drawing.Point(288, 17);
            this.txtboxPassExpiryDays.Name = "txtboxPassExpiryDays";
            this.txtboxPassExpiryDays.Size = new System.Drawing.Size(64, 22);
            this.txtboxPassExpiryDays.TabIndex = 1;
            this.txtboxPassExpiryDays.Text = "30";
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(147, 197);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkPasswordComplexityHigh
            // 
            this.chkPasswordComplexityHigh.AutoSize = true;
            this.chkPasswordComplexityHigh.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPasswordComplexityHigh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPasswordComplexityHigh.Location = new System.Drawing.Point(109, 54);
            this.chkPasswordComplexityHigh.Name = "chkPasswordComplexityHigh";
            this.chkPasswordComplexityHigh.Size = new System.Drawing.Size(195, 20);
            this.chkPasswordComplexityHigh.TabIndex = 3;
            this.chkPasswordComplexityHigh.Text = "Password Complexity High : ";
            this.chkPasswordComplexityHigh.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(15, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(267, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Max number of consecutive failed password :";
            // 
            // nudMaxPwdTry
            // 
            this.nudMaxPwdTry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudMaxPwdTry.Location = new System.Drawing.Point(289, 85);
            this.nudMaxPwdTry.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudMaxPwdTry.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMaxPwdTry.Name = "nudMaxPwdTry";
            this.nudMaxPwdTry.Size = new System.Drawing.Size(63, 22);
            this.nudMaxPwdTry.TabIndex = 5;
            this.nudMaxPwdTry.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudMaxHistoryPwd
            // 
            this.nudMaxHistoryPwd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nudMaxHistoryPwd.Location = new System.Drawing.Point(288, 121);
            this.nudMaxHistoryPwd.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudMaxHistoryPwd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMaxHistoryPwd.Name = "nudMaxHistoryPwd";
            this.nudMaxHistoryPwd.Size = new System.Drawing.Size(63, 22);
            this.nudMaxHistoryPwd.TabIndex = 7;
            this.nudMaxHistoryPwd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(11, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(271, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Number of last history password not repeats :";
            // 
            // txtBoxAutoLogoutInterval
            // 
            this.txtBoxAutoLogoutInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxAutoLogoutInterval.Location = new System.Drawing.Point(288, 156);
            this.txtBoxAutoLogoutInterval.Name = "txtBoxAutoLogoutInterval";
            this.txtBoxAutoLogoutInterval.Size = new System.Drawing.Size(64, 22);
            this.txtBoxAutoLogoutInterval.TabIndex = 9;
            this.txtBoxAutoLogoutInterval.Text = "60";
            // 
            // lblAutoLogout
            // 
            this.lblAutoLogout.AutoSize = true;
            this.lblAutoLogout.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAutoLogout.Location = new System.Drawing.Point(69, 156);
            this.lblAutoLogout.Name = "lblAutoLogout";
            this.lblAutoLogout.Size = new System.Drawing.Size(213, 16);
            this.lblAutoLogout.TabIndex = 8;
            this.lblAutoLogout.Text = "Auto Logout Time Interval (Minute) :";
            // 
            // UpdateConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 232);
            this.Controls.Add(this.txtBoxAutoLogoutInterval);
            this.Controls.Add(this.lblAutoLogout);
            this.Controls.Add(this.nudMaxHistoryPwd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudMaxPwdTry);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkPasswordComplexityHigh);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtboxPassExpiryDays);
            this.Controls.Add(this.label1);
            this.Name = "UpdateConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration";
            this.Load += new System.EventHandler(this.UpdateConfiguration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxPwdTry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxHistoryPwd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
