/*
 * Checks the typed login id and password and reports inactive, wrong or roleless users in the
 * message label. Failures are counted per trimmed login id in a static dictionary that lasts for
 * the whole run. When an existing user reaches the configured maximum, that user is deactivated,
 * the deactivation is logged, and the count is reset. On success the count is cleared, and an
 * expired password must first be changed through UpdatePassword. Then the user becomes the current
 * status's logged-in user, gets the expiry notice, the login is logged, and the dialog closes with
 * OK.
 */
using com.dalrodor.audittrail;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AuditTrail
{
    /// <summary>
    /// Login dialog: on OK the user is the current status's logged-in user.
    /// </summary>
    public class Login : Form
    {
        // Consecutive failed passwords per login id, for the whole run of the program.
        private static Dictionary<string, int> failCount = new Dictionary<string, int>();

        private Label lblLoginID;
        private Label lblPassword;
        private Label lblMessage;
        private TextBox txtLoginID;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public Login()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed id is used both for authentication and as the failure-count key; the
            // password is not trimmed.
            string loginID = txtLoginID.Text.Trim();
            UserADO userADO = UserADO.getInstance();
            UserADO.AuthenticationResult result = userADO.authenticateUser(loginID, txtPassword.Text);

            if (result == UserADO.AuthenticationResult.INACTIVE_USER)
            {
                lblMessage.Text = "User is inactive. Please contact your admin.";
                return;
            }
            if (result == UserADO.AuthenticationResult.FAIL)
            {
                int count;
                // TryGetValue leaves count at 0 for an id not yet seen, so the first failure
                // stores 1; with a maximum of 3, the third failure deactivates the user.
                failCount.TryGetValue(loginID, out count);
                failCount[loginID] = ++count;
                User failedUser = userADO.getUser(loginID);
                // Ids with no stored user keep counting but are never deactivated.
                if (failedUser != null && count >= ConfigurationADO.getInstance().GetConfiguration().MaxPasswordFailCount)
                {
                    failCount.Remove(loginID);
                    userADO.setActive(loginID, false);
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, failedUser.getUid(), enumActivity.USER_DEACTIVATION, loginID + " deactivated after " + count + " failed logins", "", "");
                    lblMessage.Text = "Too many failed logins: user is deactivated. Please contact your admin.";
                    return;
                }
                lblMessage.Text = "Invalid login id or password.";
                return;
            }

            // Any result other than FAIL or INACTIVE_USER counts as a correct password, so the
            // failure count restarts from zero.
            failCount.Remove(loginID);
            User user = userADO.getUser(loginID);
            if (user == null)
            {
                lblMessage.Text = "User has no role. Please contact your admin.";
                return;
            }
            if (result == UserADO.AuthenticationResult.PASSWORD_EXPIRE)
            {
                // An expired password must be changed before the user goes on.
                UpdatePassword updatePassword = new UpdatePassword(user);
                updatePassword.StartPosition = FormStartPosition.CenterParent;
                // Cancelling the change leaves nobody logged in, and the dialog stays open.
                if (updatePassword.ShowDialog(this) != DialogResult.OK)
                {
                    lblMessage.Text = "Your password has expired. Please set a new password.";
                    return;
                }
            }

            // The user is made current before the expiry notice and the login entry.
            ApplicationSystem.getCurrentStatus().login(user);
            userADO.notifyPasswordExpirey(loginID);
            AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), enumActivity.LOGIN, loginID + " logged in.", "", "");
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
            this.lblLoginID = new Label();
            this.lblPassword = new Label();
            this.lblMessage = new Label();
            this.txtLoginID = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblLoginID.Text = "Login ID :";
            this.lblLoginID.SetBounds(20, 20, 90, 20);
            this.txtLoginID.Name = "txtLoginID";
            this.txtLoginID.SetBounds(115, 18, 170, 22);
            this.lblPassword.Text = "Password :";
            this.lblPassword.SetBounds(20, 55, 90, 20);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.SetBounds(115, 53, 170, 22);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.SetBounds(20, 85, 270, 32);
            this.btnOK.Text = "OK";
            this.btnOK.SetBounds(115, 122, 80, 26);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.SetBounds(205, 122, 80, 26);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 165);
            this.Controls.AddRange(new Control[] { this.lblLoginID, this.txtLoginID, this.lblPassword, this.txtPassword, this.lblMessage, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.Text = "Login";
            this.ResumeLayout(false);
        }
    }
}
