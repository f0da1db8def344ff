/*
 * Covers the user side of the audit module through its forms and UserADO: login and logoff,
 * lock-out after repeated wrong passwords, password expiry, adding, editing and deactivating
 * users, saving role rights, changing passwords and auto logout. Each test checks both the state
 * held by ApplicationSystem's current status and what reached the database, such as the
 * current_status row and the audit_trail rows written for each action. Most tests create their own
 * user with NewUser so lock-out and password history touch no shared account. They log off or undo
 * database changes so the next test starts with nobody logged in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AuditTrail;
using com.dalrodor.audittrail;
using Xunit;
using static LMView.Tests.Audit.AuditTestHelper;

namespace LMView.Tests.Audit
{
    using Constants = AuditTrail.Constants;
    using enumActivity = com.dalrodor.audittrail.enumActivity;

    /// <summary>Login, lock-out, users, rights and passwords against lmaudittrailmd.</summary>
    [Collection("Database")]
    public class UserTests
    {
        [Fact]
        public void AdminLogsInThroughTheLoginFormAndLogsOff()
        {
            // One second earlier than now, so a login row stamped within the same second still
            // satisfies activity_time >= start.
            DateTime start = DateTime.Now.AddSeconds(-1);
            // Logs off first so the form starts from nobody logged in.
            ApplicationSystem.logoff();
            object login = ShowForm("Login");
            SetText(login, "txtLoginID", "admin");
            SetText(login, "txtPassword", "admin");
            Click(login, "btnOK_Click");

            Assert.Equal("OK", Get(login, "DialogResult").ToString());
            User user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            Assert.Equal("admin", user.getLoginID());
            Assert.Contains("ADMIN", user.getRoles());
            // Row 1 of current_status records who is logged in.
            Assert.Equal("admin", Scalar("SELECT login_id FROM current_status WHERE id = 1"));
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 3 AND activity_time >= @t",
                "@u", user.getUid(), "@t", start));

            ApplicationSystem.logoff();
            // A second logoff with nobody logged in must not throw.
            ApplicationSystem.logoff();
            Assert.Null(ApplicationSystem.getCurrentStatus().getLoggedInUser());
            // After logoff the row's login_id is NULL.
            Assert.Null(Scalar("SELECT login_id FROM current_status WHERE id = 1"));
            CloseForm(login);
        }

        [Fact]
        public void WrongPasswordsDeactivateAtTheLimitAndInactiveUsersAreRefused()
        {
            User user = NewUser("OPERATOR", "Str0ng!pass");
            // The limit is read from the stored configuration, so the loop follows whatever value
            // is configured.
            int limit = ConfigurationADO.getInstance().GetConfiguration().MaxPasswordFailCount;
            object login = ShowForm("Login");
            SetText(login, "txtLoginID", user.getLoginID());
            SetText(login, "txtPassword", "wrong");
            // limit - 1 wrong attempts leave the user active and the next one deactivates it; with
            // a limit of 5, attempts 1 to 4 show the generic message and attempt 5 the
            // deactivation.
            for (int i = 1; i < limit; i++)
            {
                Click(login, "btnOK_Click");
                Assert.Equal("Invalid login id or password.", Text(login, "lblMessage"));
                Assert.True(UserADO.getInstance().getUser(user.getLoginID()).is_Active());
            }
            Click(login, "btnOK_Click");
            Assert.Contains("deactivated", Text(login, "lblMessage"));
            Assert.False(UserADO.getInstance().getUser(user.getLoginID()).is_Active());
            // Deactivation writes an activity 21 row for the user.
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 21", "@u", user.getUid()));

            // The right password no longer helps, and nobody is logged in.
            SetText(login, "txtPassword", "Str0ng!pass");
            Click(login, "btnOK_Click");
            // An inactive user gets its own message even with the right password.
            Assert.Equal("User is inactive. Please contact your admin.", Text(login, "lblMessage"));
            Assert.Null(ApplicationSystem.getCurrentStatus().getLoggedInUser());
            CloseForm(login);

            // The accounts written under when nobody is logged in exist, with a role, and cannot log in.
            foreach (string fallback in new[] { "aqwire", "ixvelix", "svc_operator" })
            {
                Assert.NotNull(UserADO.getInstance().getUser(fallback));
                // Each is refused as INACTIVE_USER rather than FAIL, even with an empty password.
                Assert.Equal(UserADO.AuthenticationResult.INACTIVE_USER, UserADO.getInstance().authenticateUser(fallback, ""));
            }
        }

        [Fact]
        public void PasswordsExpireExceptAdmins()
        {
            User user = NewUser("OPERATOR", "Str0ng!pass");
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(user.getLoginID(), "Str0ng!pass"));
            // Setting modified_date 400 days back ages the password past the expiry period.
            string age = "UPDATE users SET modified_date = NOW() - INTERVAL 400 DAY WHERE login_id = @l";
            Db.ExecuteSQL(age, new SortedList { { "@l", user.getLoginID() } });
            Assert.Equal(UserADO.AuthenticationResult.PASSWORD_EXPIRE, UserADO.getInstance().authenticateUser(user.getLoginID(), "Str0ng!pass"));
            // A wrong password still gives FAIL, so expiry is reported only once the password
            // matches.
            Assert.Equal(UserADO.AuthenticationResult.FAIL, UserADO.getInstance().authenticateUser(user.getLoginID(), "wrong"));

            Db.ExecuteSQL(age, new SortedList { { "@l", "admin" } });
            try
            {
                // The same aging does not expire admin's password.
                Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser("admin", "admin"));
            }
            finally
            {
                // Resets admin's modified_date so later tests see a fresh password.
                Db.ExecuteSQL("UPDATE users SET modified_date = NOW() WHERE login_id = 'admin'", null);
            }
        }

        [Fact]
        public void ManageUserAddsEditsAndDeactivatesAUserWithRoleAndActivities()
        {
            DateTime start = DateTime.Now.AddSeconds(-1);
            LoginAdmin();
            int adminUid = ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid();
            object form = ShowForm("ManageUser");
            // "t" plus 12 hex digits gives a fresh login id of 13 characters.
            string loginID = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
            SetText(form, "txtLoginID", loginID);
            SetText(form, "txtUserName", "New Operator");
            SetText(form, "txtEmail", "op@example.org");
            SetText(form, "txtDept", "QA");
            SetText(form, "txtDesignation", "Operator");
            SetText(form, "txtPassword", "Str0ng!pass");
            Set(Field(form, "cmbRole"), "SelectedItem", "OPERATOR");
            Click(form, "btnSave_Click");

            User user = UserADO.getInstance().getUser(loginID);
            Assert.Equal(new[] { "OPERATOR" }, user.getRoles());
            // The OPERATOR role grants activities 7 to 14: Range(7, 8) yields eight values
            // starting at 7.
            Assert.Equal(Enumerable.Range(7, 8), user.getActivitys().Select(a => (int)a));
            Assert.True(user.is_Active());
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(loginID, "Str0ng!pass"));
            // The add is audited as activity 0 under the admin who made it, with the new login in
            // new_value.
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 0 AND new_value LIKE @v AND activity_time >= @t",
                "@u", adminUid, "@v", "%" + loginID + "%", "@t", start));

            // Select the row, edit it, then deactivate it.
            int row = UserADO.getInstance().getAllUsers().FindIndex(u => u.getLoginID() == loginID);
            object grid = Field(form, "gridUsers");
            // Selecting a cell loads that row's user into the text boxes, as the next assertion
            // checks.
            Set(grid, "CurrentCell", Cell(grid, row, 1));
            Assert.Equal(loginID, Text(form, "txtLoginID"));
            SetText(form, "txtDesignation", "Supervisor");
            // Saving with the loaded login id updates that user's designation.
            Click(form, "btnSave_Click");
            Assert.Equal("Supervisor", UserADO.getInstance().getUser(loginID).getDesignation());

            // The row is selected again before btnActivate, which here deactivates the active
            // user.
            Set(grid, "CurrentCell", Cell(grid, row, 1));
            Click(form, "btnActivate_Click");
            Assert.False(UserADO.getInstance().getUser(loginID).is_Active());
            // Deactivation is audited as activity 21 under the admin, naming the login in
            // new_value.
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 21 AND new_value LIKE @v",
                "@u", adminUid, "@v", "%" + loginID + "%"));
            CloseForm(form);
            ApplicationSystem.logoff();
        }

        [Fact]
        public void ActivityAuthorizationSavesTheTickedRights()
        {
            int adminRole = UserADO.getInstance().getRoleIDFromName("ADMIN");
            // Only these two activities are passed in, so the grid has exactly two rows, and row 1
            // is CALIBRATE_DEVICE.
            object form = ShowForm("ActivityAuthorization", new List<enumActivity> { enumActivity.DEVICE_CONNECTION, enumActivity.CALIBRATE_DEVICE });
            object grid = Field(form, "gridActivity");
            IList rows = (IList)Get(grid, "Rows");
            Assert.Equal(2, rows.Count);
            // The ADMIN column is found by its header text rather than a fixed index.
            int adminColumn = (int)Get(((IList)Get(grid, "Columns")).Cast<object>().First(c => (string)Get(c, "HeaderText") == "ADMIN"), "Index");
            // The right starts unticked for ADMIN, so the save below is what grants it.
            Assert.Equal(false, Get(Cell(grid, 1, adminColumn), "Value"));
            Set(Cell(grid, 1, adminColumn), "Value", true);
            Click(form, "btnSave_Click");
            try
            {
                Assert.Contains(enumActivity.CALIBRATE_DEVICE, UserADO.getInstance().getUser("admin").getActivitys());
                // DEVICE_CONNECTION stays unticked, so saving must not grant it.
                Assert.DoesNotContain(enumActivity.DEVICE_CONNECTION, UserADO.getInstance().getUser("admin").getActivitys());
            }
            finally
            {
                // Resets the ADMIN role's right in role_activity so admin's activities are as
                // before for later tests.
                Db.ExecuteSQL("UPDATE role_activity SET is_active = 0 WHERE role_sid = @r AND activity_id = 13", new SortedList { { "@r", adminRole } });
                CloseForm(form);
            }
        }

        [Fact]
        public void UpdatePasswordChecksOldPasswordConfirmationComplexityAndHistory()
        {
            User user = NewUser("OPERATOR", "Str0ng!pass1");
            // The form changes the password of the logged-in user, so the new user is logged in
            // first.
            ApplicationSystem.getCurrentStatus().login(UserADO.getInstance().getUser(user.getLoginID()));
            object form = ShowForm("UpdatePassword");
            Action<string, string, string> attempt = (oldPassword, newPassword, confirm) =>
            {
                SetText(form, "txtOldPassword", oldPassword);
                SetText(form, "txtNewPassword", newPassword);
                SetText(form, "txtConfirmPassword", confirm);
                Click(form, "btnSave_Click");
            };
            // Each attempt breaks one rule only and must show that rule's message, leaving the
            // form open.
            attempt("wrong", "Str0ng!pass2", "Str0ng!pass2");
            Assert.Equal("Old password is wrong.", Text(form, "lblMessage"));
            attempt("Str0ng!pass1", "Str0ng!pass2", "Str0ng!pass3");
            Assert.Equal("New password and confirm password do not match.", Text(form, "lblMessage"));
            attempt("Str0ng!pass1", "weakpass", "weakpass");
            Assert.StartsWith("Password needs", Text(form, "lblMessage"));
            // Reusing the current password is refused, and the old password still works.
            attempt("Str0ng!pass1", "Str0ng!pass1", "Str0ng!pass1");
            Assert.StartsWith("Password must differ", Text(form, "lblMessage"));
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(user.getLoginID(), "Str0ng!pass1"));

            // A valid change closes the form with OK; afterwards the new password works, the old
            // one fails and the new one is in history.
            attempt("Str0ng!pass1", "Str0ng!pass2", "Str0ng!pass2");
            Assert.Equal("OK", Get(form, "DialogResult").ToString());
            Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser(user.getLoginID(), "Str0ng!pass2"));
            Assert.Equal(UserADO.AuthenticationResult.FAIL, UserADO.getInstance().authenticateUser(user.getLoginID(), "Str0ng!pass1"));
            Assert.True(UserADO.getInstance().IsPasswordAvailableInHistory(user, "Str0ng!pass2"));
            // The change writes an activity 6 row for the user.
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 6", "@u", user.getUid()));
            CloseForm(form);
            ApplicationSystem.logoff();
        }

        [Fact]
        public void AutoLogoutAfterTheIdleMinutes()
        {
            // The user is read back through getUser, and that stored record is what gets logged
            // in.
            User user = UserADO.getInstance().getUser(NewUser("OPERATOR", "Str0ng!pass").getLoginID());
            CurrentStatus status = ApplicationSystem.getCurrentStatus();
            status.login(user);
            // Right after login the idle time is far below the interval.
            Assert.False(status.isAutoLogoutTime(DateTime.Now.Ticks));
            int minutes = ConfigurationADO.getInstance().GetConfiguration().AutoLogoutTimeInterval;
            // One minute past the configured interval makes the next check due; with 15 minutes
            // the last activity lies 16 minutes back.
            status.setLastActivityTime(DateTime.Now.AddMinutes(-minutes - 1));
            // The check that finds the time due also logs the user off, clears current_status and
            // writes an activity 4 row.
            Assert.True(status.isAutoLogoutTime(DateTime.Now.Ticks));
            Assert.Null(status.getLoggedInUser());
            Assert.Null(Scalar("SELECT login_id FROM current_status WHERE id = 1"));
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE user_id = @u AND activity_id = 4 AND new_value = @v",
                "@u", user.getUid(), "@v", user.getLoginID() + " logged out automatically"));
        }
    }
}
