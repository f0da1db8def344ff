/*
 * Drives the main window's File menu jobs through AdminUi's Run, signed in as the admin or as a
 * freshly made user. The first delegate clicks menu handlers on the window. The second answers
 * each dialog those clicks open. The assertions then check the texts Run returns, the database
 * state and the audit rows. Most tests note the time before they start, so AuditRows counts only
 * the rows they wrote. Role rights, the configuration and temporary files are put back or deleted
 * in finally blocks. The Database collection keeps these tests from running alongside others on
 * the same database.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using AuditTrail;
using Xunit;
using static LMView.Tests.AdminJobs.AdminUi;
using LMView.Tests.Audit;

namespace LMView.Tests.AdminJobs
{
    using enumActivity = com.dalrodor.audittrail.enumActivity;

    /// <summary>The File menu's admin jobs, run through LMView's handlers.</summary>
    [Collection("Database")]
    public class FileMenuTests
    {
        /// <summary>
        /// Looks the admin account up again on every call instead of keeping one instance across
        /// the test.
        /// </summary>
        private static User Admin()
        {
            return UserADO.getInstance().getUser("admin");
        }

        [Fact]
        public void BackupWritesAFileThatRestoreBringsBack()
        {
            // A fresh name in the temp folder; the "N" format gives the GUID as 32 hex digits
            // without hyphens, so repeated runs do not share a backup file.
            string backup = Path.Combine(Path.GetTempPath(), "lmview-" + Guid.NewGuid().ToString("N") + ".sql");
            // A GUID remark that no other row carries, so the count query sees only the row this
            // test inserts.
            string marker = Guid.NewGuid().ToString();
            string count = "SELECT COUNT(*) FROM audit_trail WHERE remark = @r";
            DateTime start = DateTime.Now;
            try
            {
                // The window script backs up, inserts the marker row, checks it is there (count 1)
                // and restores. The handler accepts message boxes and gives every other dialog the
                // same path, so the restore reads back the file the backup wrote.
                var seen = Run(Admin(), window =>
                {
                    Click(window, "databaseBackupMenuItem_Click");
                    // Written after the backup, so this row exists only in the live database and
                    // the restore has to remove it.
                    Db.ExecuteSQL("INSERT INTO audit_trail (activity_time, user_id, activity_id, remark) VALUES (NOW(), 1, 16, @r)", new SortedList { { "@r", marker } });
                    Assert.Equal(1L, Convert.ToInt64(AuditTestHelper.Scalar(count, "@r", marker)));
                    Click(window, "databaseRestoreMenuItem_Click");
                }, form =>
                {
                    if (IsMessageBox(form))
                        Accept(form);
                    else
                        ChooseFile(form, backup);
                });
                Assert.Contains("Database backup completed!!", seen);
                Assert.Contains("Database restore completed!!", seen);
                // The dump must hold the users table's definition, so the backup wrote the schema
                // and not an empty file.
                Assert.Contains("CREATE TABLE `users`", File.ReadAllText(backup));
                // The marker count falls from 1 to 0, showing that the restore put the database
                // back to its state at backup time.
                Assert.Equal(0L, Convert.ToInt64(AuditTestHelper.Scalar(count, "@r", marker)));
                // The restore's own audit row is written after the restore, so exactly one appears
                // since start.
                Assert.Single(AuditRows(Admin(), enumActivity.DATABASE_RESTORE, start));
            }
            finally
            {
                // File.Delete does not throw on a missing file, so this cleanup also runs if the
                // backup never wrote one.
                File.Delete(backup);
            }
        }
    
        [Fact]
        public void AuditTrailIsViewedAndExportedToPdfAndCsv()
        {
            string pdf = Path.Combine(Path.GetTempPath(), "lmview-" + Guid.NewGuid().ToString("N") + ".pdf");
            // Same stem as the PDF with the extension changed, so both exports share one fresh
            // GUID name in the temp folder.
            string csv = Path.ChangeExtension(pdf, ".csv");
            DateTime start = DateTime.Now;
            // -1 marks that the audit trail window never reached its grid; a filled grid must
            // report more than 0 rows.
            int rows = -1;
            try
            {
                // The PDF export asks for a path first. So while the PDF does not exist yet, the
                // file dialog gets the PDF path, and once it does, the next dialog gets the CSV
                // path.
                Run(Admin(), window => Click(window, "viewAuditTrailMenuItem_Click"), form =>
                {
                    if (IsMessageBox(form))
                        Accept(form);
                    else if (form is AuditTrail.AuditTrail)
                    {
                        // Show fills the grid, and its row count is read from the bound DataTable
                        // before either export runs.
                        Click(form, "btnShow_Click");
                        rows = ((System.Data.DataTable)Field<DataGridView>(form, "gridAuditTrail").DataSource).Rows.Count;
                        Click(form, "btnExportPDF_Click");
                        Click(form, "btnExportCSV_Click");
                        form.Close();
                    }
                    else
                        ChooseFile(form, File.Exists(pdf) ? csv : pdf);
                });
                Assert.True(rows > 0);
                // Only the viewing is audited: one VIEW_AUDIT_TRAIL row since start.
                Assert.Single(AuditRows(Admin(), enumActivity.VIEW_AUDIT_TRAIL, start));
                // A real PDF starts with the %PDF header; the CSV's first line must be its column
                // header.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                Assert.Equal("Date Time, Login, Activity, New Value, Old Value, Remark", File.ReadAllLines(csv)[0]);
            }
            finally
            {
                File.Delete(pdf);
                File.Delete(csv);
            }
        }

        /// <summary>Users: a user added, then deactivated; after Logout the Login dialog refuses him.</summary>
        [Fact]
        public void UserAddedThenDeactivatedIsRefusedAtTheNextLogin()
        {
            // A 13-character login, "j" plus 12 hex digits, new on each run so the added user does
            // not clash with an earlier one.
            string login = "j" + Guid.NewGuid().ToString("N").Substring(0, 12);
            DateTime start = DateTime.Now;
            // Stays null unless the Login dialog appears, so a missing logout makes the message
            // assertion fail.
            string refused = null;
            var seen = Run(Admin(), window =>
            {
                Click(window, "usersMenuItem_Click");
                Click(window, "logoutMenuItem_Click");
            }, form =>
            {
                if (form is ManageUser)
                {
                    Fill(form, "txtLoginID", login, "txtUserName", "Job User", "txtPassword", "Str0ng!pass");
                    Field<ComboBox>(form, "cmbRole").SelectedItem = "OPERATOR";
                    Click(form, "btnSave_Click");
                    DataGridView grid = Field<DataGridView>(form, "gridUsers");
                    // Makes the new user's row current by matching its login in column 2, so the
                    // toggle below acts on that user alone.
                    foreach (DataGridViewRow row in grid.Rows)
                        if (Convert.ToString(row.Cells[2].Value) == login)
                            grid.CurrentCell = row.Cells[2];
                    // On an active user this button deactivates, which the USER_DEACTIVATION audit
                    // row asserted below confirms.
                    Click(form, "btnActivate_Click");
                    form.Close();
                }
                else if (form is Login)
                {
                    // The new user's attempt must fail, and LogIn returns the refusal text. Admin
                    // then signs in, so the dialog ends with a login that succeeds.
                    refused = LogIn(form, login, "Str0ng!pass");
                    LogIn(form, "admin", "admin");
                }
            });
            // Read back from the database, so the saved state is checked rather than the form's.
            User user = UserADO.getInstance().getUser(login);
            Assert.False(user.is_Active());
            Assert.Equal("User is inactive. Please contact your admin.", refused);
            Assert.Single(AuditRows(Admin(), enumActivity.ADD_USER, start));
            Assert.Single(AuditRows(Admin(), enumActivity.USER_DEACTIVATION, start));
            // AuditRows yields the rows' remarks, so the single LOGOUT row is compared with the
            // exact text the logout writes.
            Assert.Equal(Admin().getLoginID() + " logged out.", Assert.Single(AuditRows(Admin(), enumActivity.LOGOUT, start)));
        }

        /// <summary>Activity: a right taken from OPERATOR; an operator is then refused that job.</summary>
        [Fact]
        public void ActivityRightTakenFromARoleRefusesItsUsers()
        {
            // The activity's numeric id, matched against each grid row's Tag and passed as the SQL
            // parameter.
            int viewOffline = (int)enumActivity.VIEW_OFFLINE_DATA;
            string right = "SELECT ra.is_active FROM role_activity ra JOIN roles r ON r.sid = ra.role_sid WHERE r.role_name = 'OPERATOR' AND ra.activity_id = @a";
            try
            {
                Run(Admin(), window => Click(window, "activityMenuItem_Click"), form =>
                {
                    // Rows carry the activity id in their Tag and have one column per role; only
                    // OPERATOR's cell for offline viewing is cleared.
                    foreach (DataGridViewRow row in Field<DataGridView>(form, "gridActivity").Rows)
                        if ((int)row.Tag == viewOffline)
                            row.Cells["OPERATOR"].Value = false;
                    Click(form, "btnSave_Click");
                });
                // The stored right must now be off, so the save reached role_activity and not just
                // the grid.
                Assert.False(Convert.ToBoolean(AuditTestHelper.Scalar(right, "@a", viewOffline)));

                // A user made after the change must lack VIEW_OFFLINE_DATA among its activities.
                User operatorUser = NewUser("OPERATOR", "Str0ng!pass");
                Assert.DoesNotContain(enumActivity.VIEW_OFFLINE_DATA, operatorUser.getActivitys());
                // The refusal is the only text shown; no file dialog opens for the unauthorized
                // user.
                var seen = Run(operatorUser, window => Click(window, "downloadedBatchesMenuItem_Click"), Accept);
                Assert.Equal(new[] { "Not authorized. \r\nPlease contact your admin for authorization." }, seen);
            }
            finally
            {
                // Turns the right back on whether the test passed or failed, so later tests in the
                // collection find operators allowed to view offline data.
                Db.ExecuteSQL("UPDATE role_activity ra JOIN roles r ON r.sid = ra.role_sid SET ra.is_active = 1 WHERE r.role_name = 'OPERATOR' AND ra.activity_id = @a",
                    new SortedList { { "@a", viewOffline } });
            }
        }

        /// <summary>Offline ▸ Open Downloaded Batch, cancelled: no batch is viewed, so none is audited.</summary>
        [Fact]
        public void CancelledOpenOfADownloadedBatchWritesNoAuditRow()
        {
            DateTime start = DateTime.Now;
            User operatorUser = NewUser("OPERATOR", "Str0ng!pass");
            // The cancelled Open LM File dialog is the only one seen; with nothing opened, no
            // VIEW_OFFLINE_DATA row may be written.
            Assert.Equal(new[] { "Open LM File" }, Run(operatorUser, window => Click(window, "downloadedBatchesMenuItem_Click"), form => Answer(form, DialogResult.Cancel)));
            Assert.Empty(AuditRows(operatorUser, enumActivity.VIEW_OFFLINE_DATA, start));
        }

        /// <summary>Configuration sets the idle minutes; the auto-logout tick then logs off and asks for a login.</summary>
        [Fact]
        public void AutoLogoutAfterTheConfiguredIdleMinutes()
        {
            // Kept so the finally block can restore the configuration stored before the test,
            // whatever happens in between.
            Configuration original = ConfigurationADO.getInstance().GetConfiguration();
            DateTime start = DateTime.Now;
            User user = NewUser("OPERATOR", "Str0ng!pass");
            bool loginAsked = false;
            // Captured so that, after Run, the test can check the configuration form was disposed.
            Form config = null;
            try
            {
                Run(Admin(), window => Click(window, "configurationMenuItem_Click"), form =>
                {
                    if (IsMessageBox(form))
                    {
                        Accept(form);
                        return;
                    }
                    config = form;
                    Fill(form, "txtBoxAutoLogoutInterval", "16");
                    Click(form, "btnSave_Click");
                    // Save may close the form itself; Close runs only if it has not, since closing
                    // a disposed form throws ObjectDisposedException.
                    if (!form.IsDisposed)
                        form.Close();
                });
                Assert.Equal(16, ConfigurationADO.getInstance().GetConfiguration().AutoLogoutTimeInterval);
                // Disposed when closed: left to the finalizer, Mono lays it out again with its fonts freed and the program dies.
                Assert.True(config.IsDisposed);

                Run(user, window =>
                {
                    // 15 idle minutes is under the 16 configured, so this tick must leave the user
                    // logged in.
                    ApplicationSystem.getCurrentStatus().setLastActivityTime(DateTime.Now.AddMinutes(-15));
                    Click(window, "autoLogoutTimer_Tick");
                    Assert.NotNull(ApplicationSystem.getCurrentStatus().getLoggedInUser());
                    // 17 minutes is over the limit, so this tick logs out and opens the Login
                    // dialog, which the handler answers as admin.
                    ApplicationSystem.getCurrentStatus().setLastActivityTime(DateTime.Now.AddMinutes(-17));
                    Click(window, "autoLogoutTimer_Tick");
                }, form =>
                {
                    loginAsked = form is Login;
                    LogIn(form, "admin", "admin");
                });
                Assert.True(loginAsked);
                // The remark marks the logout as automatic, unlike the "logged out." text of a
                // manual logout.
                Assert.Equal(user.getLoginID() + " logged out automatically", Assert.Single(AuditRows(user, enumActivity.LOGOUT, start)));
            }
            finally
            {
                ConfigurationADO.getInstance().SetConfiguration(original);
            }
        }

        /// <summary>Change Password for an operator, Update Admin Password for an admin: the new one logs in.</summary>
        [Fact]
        public void PasswordsAreChangedFromBothMenus()
        {
            DateTime start = DateTime.Now;
            User operatorUser = NewUser("OPERATOR", "Str0ng!pass");
            User adminUser = NewUser("ADMIN", "Str0ng!pass");
            string message = null;
            // Builds a dialog handler for a target password. It first saves the old password as
            // the new one to capture the refusal, then saves the real new password. message is
            // shared by both runs, so it is checked right after the first Run, before the second
            // overwrites it.
            Func<string, Action<Form>> change = password => form =>
            {
                Fill(form, "txtOldPassword", "Str0ng!pass", "txtNewPassword", "Str0ng!pass", "txtConfirmPassword", "Str0ng!pass");
                Click(form, "btnSave_Click");
                message = Field<Label>(form, "lblMessage").Text;
                Fill(form, "txtNewPassword", password, "txtConfirmPassword", password);
                Click(form, "btnSave_Click");
            };
            Run(operatorUser, window => Click(window, "changePasswordMenuItem_Click"), change("N3w!passw0rd"));
            Assert.StartsWith("Password must differ from the last", message);
            Run(adminUser, window => Click(window, "updateAdminPasswordMenuItem_Click"), change("Adm1n!passw0rd"));

            // The new passwords must authenticate, so both saves reached the database.
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(operatorUser.getLoginID(), "N3w!passw0rd"));
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(adminUser.getLoginID(), "Adm1n!passw0rd"));
            // One CHANGE_PASSWORD row per user: the refused first save wrote none.
            Assert.Single(AuditRows(operatorUser, enumActivity.CHANGE_PASSWORD, start));
            Assert.Single(AuditRows(adminUser, enumActivity.CHANGE_PASSWORD, start));
        }

        /// <summary>Exit closes the window and audits the logout and the exit.</summary>
        [Fact]
        public void ExitAuditsLogoutAndExit()
        {
            DateTime start = DateTime.Now;
            User user = NewUser("OPERATOR", "Str0ng!pass");
            Run(user, window =>
            {
                // Reading Handle makes WinForms create the window's handle if it has none yet,
                // before Exit closes the window.
                IntPtr handle = window.Handle;
                Click(window, "exitMenuItem1_Click");
            }, Accept);
            Assert.Single(AuditRows(user, enumActivity.LOGOUT, start));
            Assert.Equal("application closed by " + user.getLoginID(), Assert.Single(AuditRows(user, enumActivity.EXIT, start)));
            // After Exit no user remains logged in.
            Assert.Null(ApplicationSystem.getCurrentStatus().getLoggedInUser());
        }
}
}
