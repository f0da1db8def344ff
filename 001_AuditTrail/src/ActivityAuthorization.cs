/*
 * Shows the given activities as rows of a grid and the roles as checkbox columns, with each box
 * ticked from the stored per-role active flags. Save reads every row back into activity objects
 * with one active flag per role and passes the whole list to the user data layer, then closes with
 * OK. The roleIDs list links the two steps: Load adds each role id in the same order as its
 * column, so grid column i+1 always belongs to roleIDs[i].
 */
using com.dalrodor.audittrail;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AuditTrail
{
    /// <summary>
    /// Grid of the given activities against the roles: a ticked box allows the activity to the role.
    /// </summary>
    public class ActivityAuthorization : Form
    {
        private List<enumActivity> activities;
        /// <summary>
        /// Index i holds the role id of grid column i + 1; Load fills it alongside the columns, and
        /// Save depends on that order.
        /// </summary>
        private List<int> roleIDs = new List<int>();

        private DataGridView gridActivity;
        private Button btnSave;
        private Button btnClose;

        public ActivityAuthorization(List<enumActivity> activities)
        {
            this.activities = activities;
            InitializeComponent();
        }

        private void ActivityAuthorization_Load(object sender, EventArgs e)
        {
            UserADO userADO = UserADO.getInstance();
            gridActivity.Columns.Add("Activity", "Activity");
            gridActivity.Columns[0].ReadOnly = true;
            gridActivity.Columns[0].Width = 200;
            foreach (string role in userADO.getRoleNames())
            {
                roleIDs.Add(userADO.getRoleIDFromName(role));
                DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
                column.HeaderText = role;
                column.Name = role;
                gridActivity.Columns.Add(column);
            }

            foreach (UserActivity userActivity in userADO.getUsersAcitvity(activities))
            {
                // One description cell plus one checkbox cell per role; with 3 roles the row has 4
                // cells.
                object[] cells = new object[roleIDs.Count + 1];
                cells[0] = userActivity.getActivityDescription();
                for (int i = 0; i < roleIDs.Count; i++)
                {
                    // A role with no matching entry stays unticked; if several entries match one
                    // role, the last one wins.
                    cells[i + 1] = false;
                    foreach (UserActivityActive active in userActivity.getListUserActivityActive())
                    {
                        if (active.Role_ID == roleIDs[i])
                            cells[i + 1] = active.Is_Active;
                    }
                }
                // The activity id rides in the row's Tag so Save can rebuild the activity without
                // parsing the description text.
                gridActivity.Rows[gridActivity.Rows.Add(cells)].Tag = userActivity.getActivityID();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits a checkbox still in edit mode; without it the last box clicked could be read
            // with its old value.
            gridActivity.EndEdit();
            List<UserActivity> lstUserActivity = new List<UserActivity>();
            foreach (DataGridViewRow row in gridActivity.Rows)
            {
                // The int cast relies on Load tagging every row with an activity id.
                UserActivity userActivity = new UserActivity((int)row.Tag);
                List<UserActivityActive> lstActive = new List<UserActivityActive>();
                for (int i = 0; i < roleIDs.Count; i++)
                {
                    UserActivityActive active = new UserActivityActive();
                    active.Role_ID = roleIDs[i];
                    // A null cell value converts to false.
                    active.Is_Active = Convert.ToBoolean(row.Cells[i + 1].Value);
                    lstActive.Add(active);
                }
                userActivity.setListUserActivityActive(lstActive);
                lstUserActivity.Add(userActivity);
            }
            // Every row and every role is sent, changed or not.
            UserADO.getInstance().updateUserActivity(lstUserActivity);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.gridActivity = new DataGridView();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();

            this.gridActivity.SetBounds(10, 10, 460, 300);
            this.gridActivity.AllowUserToAddRows = false;
            this.gridActivity.AllowUserToDeleteRows = false;
            this.gridActivity.RowHeadersVisible = false;
            this.btnSave.Text = "Save";
            this.btnSave.SetBounds(300, 320, 80, 26);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Text = "Close";
            this.btnClose.SetBounds(390, 320, 80, 26);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            this.ClientSize = new System.Drawing.Size(480, 355);
            this.Controls.AddRange(new Control[] { this.gridActivity, this.btnSave, this.btnClose });
            this.Name = "ActivityAuthorization";
            this.Text = "Activity Authorization";
            this.Load += new EventHandler(this.ActivityAuthorization_Load);
            this.ResumeLayout(false);
        }
    }
}
