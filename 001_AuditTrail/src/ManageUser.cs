/*
 * Lists all users in a grid and edits one user at a time in the fields below it. UsersTableModel
 * holds the users, and loadUsers copies its rows in order into a DataTable for the grid, so a grid
 * row index is looked up as a model row index. Selecting a row loads that user into selectedUser
 * and the fields. New clears both, so Save then adds a user instead of updating one. Save,
 * Activate and Reset Password each write through UserADO and record an audit entry under the
 * logged-in user's uid. Save and Activate then reload the grid and return the form to new-user
 * mode.
 */
using com.dalrodor.audittrail;
using System;
using System.Data;
using System.Windows.Forms;

namespace AuditTrail
{
    /// <summary>
    /// Lists the users; adds, edits, (de)activates them and resets their passwords.
    /// </summary>
    public class ManageUser : Form
    {
        /// <summary>
        /// Supplies column names, widths, cell values, and the User object behind each row index.
        /// </summary>
        private UsersTableModel usersTableModel = new UsersTableModel();
        // The user being edited; null while a new user is entered.
        private User selectedUser;

        private DataGridView gridUsers;
        private Label lblLoginID, lblUserName, lblEmail, lblDept, lblDesignation, lblRole, lblPassword, lblMessage;
        private TextBox txtLoginID, txtUserName, txtEmail, txtDept, txtDesignation, txtPassword;
        private ComboBox cmbRole;
        private CheckBox chkActive;
        private Button btnNew, btnSave, btnActivate, btnResetPassword, btnClose;

        public ManageUser()
        {
            InitializeComponent();
        }

        private void ManageUser_Load(object sender, EventArgs e)
        {
            cmbRole.Items.Clear();
            foreach (string role in UserADO.getInstance().getRoleNames())
                cmbRole.Items.Add(role);
            loadUsers();
            // The form opens in new-user mode with empty fields.
            btnNew_Click(this, EventArgs.Empty);
        }

        private void loadUsers()
        {
            usersTableModel.setUsers(UserADO.getInstance().getAllUsers());
            // Each model row is copied cell by cell, keeping the model's row and column order.
            DataTable table = new DataTable();
            for (int col = 0; col < usersTableModel.getColumnCount(); col++)
                table.Columns.Add(usersTableModel.getColumnName(col));
            for (int row = 0; row < usersTableModel.getRowCount(); row++)
            {
                DataRow dr = table.NewRow();
                for (int col = 0; col < usersTableModel.getColumnCount(); col++)
                    dr[col] = usersTableModel.getValueAt(row, col);
                table.Rows.Add(dr);
            }
            // The handler is detached while rebinding and clearing the selection, so those steps
            // cannot load a user into the fields; it is attached again afterwards.
            gridUsers.SelectionChanged -= gridUsers_SelectionChanged;
            gridUsers.DataSource = table;
            for (int col = 0; col < usersTableModel.getColumnCount(); col++)
                gridUsers.Columns[col].Width = usersTableModel.getColumnWidth(col);
            gridUsers.ClearSelection();
            gridUsers.SelectionChanged += gridUsers_SelectionChanged;
        }

        private void gridUsers_SelectionChanged(object sender, EventArgs e)
        {
            // Skips the event when there is no current row or the index lies beyond the model's
            // rows.
            if (gridUsers.CurrentRow == null || gridUsers.CurrentRow.Index >= usersTableModel.getRowCount())
                return;
            selectedUser = usersTableModel.getUser(gridUsers.CurrentRow.Index);
            txtLoginID.Text = selectedUser.getLoginID();
            txtLoginID.ReadOnly = true;
            txtUserName.Text = selectedUser.getUserName();
            txtEmail.Text = selectedUser.getEmail();
            txtDept.Text = selectedUser.getDept();
            txtDesignation.Text = selectedUser.getDesignation();
            // Only the first role is shown; a user with no roles leaves the role box empty.
            cmbRole.SelectedItem = selectedUser.getRoles().Count > 0 ? selectedUser.getRoles()[0] : null;
            chkActive.Checked = selectedUser.is_Active();
            // The password box is not filled from the user; it holds only a new password for Reset
            // Password.
            txtPassword.Text = "";
            btnActivate.Text = selectedUser.is_Active() ? "Deactivate" : "Activate";
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            selectedUser = null;
            gridUsers.ClearSelection();
            txtLoginID.ReadOnly = false;
            txtLoginID.Text = txtUserName.Text = txtEmail.Text = txtDept.Text = txtDesignation.Text = txtPassword.Text = "";
            // Defaults to the last role in the list, or to no selection when there are no roles.
            cmbRole.SelectedIndex = cmbRole.Items.Count > 0 ? cmbRole.Items.Count - 1 : -1;
            chkActive.Checked = true;
            lblMessage.Text = "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            User admin = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            // Only login id, name and role are required; email, department, designation and the
            // active flag may be left as entered.
            if (txtLoginID.Text.Trim() == "" || txtUserName.Text.Trim() == "" || cmbRole.SelectedItem == null)
            {
                lblMessage.Text = "Login id, name and role are required.";
                return;
            }
            // When editing, the selected User object itself is changed before it is stored.
            User user = selectedUser ?? new User();
            user.setLoginID(txtLoginID.Text.Trim());
            user.setUserName(txtUserName.Text.Trim());
            user.setEmail(txtEmail.Text.Trim());
            user.setDept(txtDept.Text.Trim());
            user.setDesignation(txtDesignation.Text.Trim());
            user.setActive(chkActive.Checked);
            // Clearing the roles first leaves the user with exactly the one chosen role.
            user.getRoles().Clear();
            user.addRole(cmbRole.SelectedItem.ToString());

            // The duplicate-id check applies only to new users; while editing, the login id box is
            // read-only.
            if (selectedUser == null)
            {
                if (UserADO.getInstance().getUser(user.getLoginID()) != null)
                {
                    lblMessage.Text = "Login id already exists.";
                    return;
                }
                // A new user needs an accepted password, and isPasswordAccepted has already set
                // the message when it refuses one.
                if (!isPasswordAccepted(txtPassword.Text))
                    return;
                UserADO.getInstance().addUser(user, txtPassword.Text);
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, admin.getUid(), enumActivity.ADD_USER, "user " + user.getLoginID() + " added", "", "");
            }
            else
            {
                UserADO.getInstance().updateUser(user);
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, admin.getUid(), enumActivity.EDIT_USER, "user " + user.getLoginID() + " edited", "", "");
            }
            loadUsers();
            btnNew_Click(this, EventArgs.Empty);
            // Set after btnNew_Click, because that call clears the message label.
            lblMessage.Text = "User " + user.getLoginID() + " saved.";
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            if (selectedUser == null)
                return;
            User admin = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            // Toggles the stored state of selectedUser; the Active checkbox is not read here.
            bool active = !selectedUser.is_Active();
            UserADO.getInstance().setActive(selectedUser.getLoginID(), active);
            AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, admin.getUid(),
                active ? enumActivity.USER_ACTIVATION : enumActivity.USER_DEACTIVATION,
                "user " + selectedUser.getLoginID() + (active ? " activated" : " deactivated"), "", "");
            loadUsers();
            btnNew_Click(this, EventArgs.Empty);
        }

        private void btnResetPassword_Click(object sender, EventArgs e)
        {
            // Needs a selected user and an accepted password in the password box; the grid is not
            // reloaded.
            if (selectedUser == null || !isPasswordAccepted(txtPassword.Text))
                return;
            User admin = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            UserADO.getInstance().setPassword(selectedUser, txtPassword.Text);
            AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, admin.getUid(), enumActivity.CHANGE_PASSWORD, "password of " + selectedUser.getLoginID() + " reset", "", "");
            lblMessage.Text = "Password of " + selectedUser.getLoginID() + " reset.";
        }

        private bool isPasswordAccepted(string password)
        {
            // An empty password is always refused; the strength rule applies only when complexity
            // is enabled in the configuration.
            if (password == "" ||
                (ConfigurationADO.getInstance().GetConfiguration().PasswordComplexityEnable && !Constants.IsPasswordStrong(password)))
            {
                lblMessage.Text = "Password needs at least 8 characters with upper and lower case letters, a digit and a special character.";
                return false;
            }
            return true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Places the label 2 pixels lower than its text box so the two line up, and returns the
        /// new box.
        /// </summary>
        private static TextBox addField(Control parent, Label label, string text, int y)
        {
            label.Text = text;
            label.SetBounds(10, y + 2, 95, 20);
            TextBox textBox = new TextBox();
            textBox.SetBounds(110, y, 180, 22);
            parent.Controls.Add(label);
            parent.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.gridUsers = new DataGridView();
            this.gridUsers.SetBounds(10, 10, 760, 220);
            this.gridUsers.ReadOnly = true;
            this.gridUsers.AllowUserToAddRows = false;
            this.gridUsers.AllowUserToDeleteRows = false;
            this.gridUsers.MultiSelect = false;
            this.gridUsers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.Controls.Add(this.gridUsers);

            Panel panel = new Panel();
            panel.SetBounds(10, 240, 760, 200);
            this.Controls.Add(panel);
            this.txtLoginID = addField(panel, this.lblLoginID = new Label(), "Login ID :", 5);
            this.txtUserName = addField(panel, this.lblUserName = new Label(), "Name :", 35);
            this.txtEmail = addField(panel, this.lblEmail = new Label(), "Email :", 65);
            this.txtDept = addField(panel, this.lblDept = new Label(), "Department :", 95);
            this.txtDesignation = addField(panel, this.lblDesignation = new Label(), "Designation :", 125);
            this.txtPassword = addField(panel, this.lblPassword = new Label(), "Password :", 155);
            this.txtPassword.UseSystemPasswordChar = true;

            this.lblRole = new Label();
            this.lblRole.Text = "Role :";
            this.lblRole.SetBounds(320, 7, 60, 20);
            this.cmbRole = new ComboBox();
            this.cmbRole.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRole.SetBounds(385, 5, 150, 22);
            this.chkActive = new CheckBox();
            this.chkActive.Text = "Active";
            this.chkActive.SetBounds(385, 35, 150, 22);
            this.lblMessage = new Label();
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.SetBounds(320, 65, 430, 40);
            panel.Controls.AddRange(new Control[] { this.lblRole, this.cmbRole, this.chkActive, this.lblMessage });

            this.btnNew = new Button();
            this.btnSave = new Button();
            this.btnActivate = new Button();
            this.btnResetPassword = new Button();
            this.btnClose = new Button();
            Button[] buttons = { this.btnNew, this.btnSave, this.btnActivate, this.btnResetPassword, this.btnClose };
            string[] texts = { "New", "Save", "Activate", "Reset Password", "Close" };
            EventHandler[] handlers = { this.btnNew_Click, this.btnSave_Click, this.btnActivate_Click, this.btnResetPassword_Click, this.btnClose_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
                buttons[i].SetBounds(320 + i * 88, 160, 84, 26);
                buttons[i].Click += handlers[i];
                panel.Controls.Add(buttons[i]);
            }

            this.ClientSize = new System.Drawing.Size(780, 450);
            this.Name = "ManageUser";
            this.Text = "Manage Users";
            this.Load += new EventHandler(this.ManageUser_Load);
            this.ResumeLayout(false);
        }
    }
}
