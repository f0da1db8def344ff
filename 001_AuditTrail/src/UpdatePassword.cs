/*
 * Changes the password of the user passed in, or otherwise of the user logged in when Save is
 * pressed. Save checks the input in order: the old password must authenticate, the new password
 * must match its confirmation, it must pass the strength rule when complexity is enabled, and it
 * must not be in the password history. Only then is the password stored, the change logged, and
 * the dialog closed with OK. Login opens this dialog with the user whose password expired and goes
 * on only on OK.
 */
using com.dalrodor.audittrail;
using System;
using System.Windows.Forms;

namespace AuditTrail
{
    /// <summary>
    /// Changes the password of the logged-in user, or of the user whose password has expired.
    /// </summary>
    public class UpdatePassword : Form
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        private User user;

        private Label lblOldPassword;
        private Label lblNewPassword;
        private Label lblConfirmPassword;
        private Label lblMessage;
        private TextBox txtOldPassword;
        private TextBox txtNewPassword;
        private TextBox txtConfirmPassword;
        private Button btnSave;
        private Button btnCancel;

        public UpdatePassword()
        {
            InitializeComponent();
        }

        public UpdatePassword(User user) : this()
        {
            this.user = user;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Resolved at save time, so a user who logs in while the dialog is open is picked up.
            User user = this.user ?? ApplicationSystem.getCurrentStatus().getLoggedInUser();
            if (user == null)
            {
                lblMessage.Text = "No user is logged in.";
                return;
            }
            UserADO userADO = UserADO.getInstance();
            // Only a FAIL result rejects the old password, so an expired-password result passes,
            // which lets the change from Login go through.
            if (userADO.authenticateUser(user.getLoginID(), txtOldPassword.Text) == UserADO.AuthenticationResult.FAIL)
            {
                lblMessage.Text = "Old password is wrong.";
                return;
            }
            if (txtNewPassword.Text != txtConfirmPassword.Text)
            {
                lblMessage.Text = "New password and confirm password do not match.";
                return;
            }
            Configuration configuration = ConfigurationADO.getInstance().GetConfiguration();
            if (configuration.PasswordComplexityEnable && !Constants.IsPasswordStrong(txtNewPassword.Text))
            {
                lblMessage.Text = "Password needs at least 8 characters with upper and lower case letters, a digit and a special character.";
                return;
            }
            // The history check runs last, after the cheaper local checks have passed.
            if (userADO.IsPasswordAvailableInHistory(user, txtNewPassword.Text))
            {
                lblMessage.Text = "Password must differ from the last " + configuration.MaxLastRepeatPasswordCount + " passwords.";
                return;
            }

            userADO.setPassword(user, txtNewPassword.Text);
            AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), enumActivity.CHANGE_PASSWORD, user.getLoginID() + " changed password.", "", "");
            // OK tells the caller, such as Login, that the password really changed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblOldPassword = new Label();
            this.lblNewPassword = new Label();
            this.lblConfirmPassword = new Label();
            this.lblMessage = new Label();
            this.txtOldPassword = new TextBox();
            this.txtNewPassword = new TextBox();
            this.txtConfirmPassword = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblOldPassword.Text = "Old Password :";
            this.lblOldPassword.SetBounds(20, 20, 120, 20);
            this.txtOldPassword.UseSystemPasswordChar = true;
            this.txtOldPassword.SetBounds(145, 18, 170, 22);
            this.lblNewPassword.Text = "New Password :";
            this.lblNewPassword.SetBounds(20, 55, 120, 20);
            this.txtNewPassword.UseSystemPasswordChar = true;
            this.txtNewPassword.SetBounds(145, 53, 170, 22);
            this.lblConfirmPassword.Text = "Confirm Password :";
            this.lblConfirmPassword.SetBounds(20, 90, 120, 20);
            this.txtConfirmPassword.UseSystemPasswordChar = true;
            this.txtConfirmPassword.SetBounds(145, 88, 170, 22);
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.SetBounds(20, 118, 300, 32);
            this.btnSave.Text = "Save";
            this.btnSave.SetBounds(145, 155, 80, 26);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.SetBounds(235, 155, 80, 26);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 195);
            this.Controls.AddRange(new Control[] { this.lblOldPassword, this.txtOldPassword, this.lblNewPassword, this.txtNewPassword, this.lblConfirmPassword, this.txtConfirmPassword, this.lblMessage, this.btnSave, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdatePassword";
            this.Text = "Change Password";
            this.ResumeLayout(false);
        }
    }
}
