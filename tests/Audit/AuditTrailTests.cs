/*
 * Exercises the audit trail end to end against the shared database. Rows written through
 * AuditTrailADO are read back with date, activity and user filters, shown in the AuditTrail form,
 * exported to PDF and CSV, and kept or removed across a backup and restore. Most tests start from
 * WriteRows, which places three rows in a randomly chosen window so rows from other tests or runs
 * rarely fall inside the queried range. Forms are driven by reflection through AuditTestHelper.
 * Tests that change shared state (configuration, the activity list, files, extra tables) put it
 * back in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AuditTrail;
using com.dalrodor.audittrail;
using Xunit;
using static LMView.Tests.Audit.AuditTestHelper;

namespace LMView.Tests.Audit
{
    using Constants = AuditTrail.Constants;
    using enumActivity = com.dalrodor.audittrail.enumActivity;

    /// <summary>Audit rows, their view and reports, configuration, backup/restore and the 003 library.</summary>
    [Collection("Database")]
    public class AuditTrailTests
    {
        // Three rows in a window of their own: two by a new user (LOGIN, then activity 7), one by admin (LOGIN).
        private static User WriteRows(out DateTime from)
        {
            User user = NewUser("OPERATOR", "Str0ng!pass");
            // The base moves by a random offset of up to 300,000,000 seconds (about 9.5 years), so
            // each call gets its own five-minute window and the exact-list assertions below are
            // not disturbed by other rows.
            from = new DateTime(2001, 1, 1).AddSeconds(new Random().Next(0, 300000000));
            AuditTrailADO ado = AuditTrailADO.getInstance();
            // The remark holds a comma on purpose; the CSV export test checks that it comes out
            // quoted.
            ado.saveAuditActivity(from.Ticks, user.getUid(), enumActivity.LOGIN, "first", "", "r1, checked");
            // Activity 7 is written through the overload taking an int; the form test reads it
            // back as DEVICE_CONNECTION.
            ado.saveAuditActivity(from.AddMinutes(1).Ticks, user.getUid(), 7, "second", "", "");
            // This row belongs to admin, so every filter on the new user's login must leave it
            // out.
            ado.saveAuditActivity(from.AddMinutes(2).Ticks, UserADO.getInstance().getUser("admin").getUid(), enumActivity.LOGIN, "third", "", "");
            return user;
        }

        private static string[] Query(DateTime from, DateTime to, int activity, string user)
        {
            // Keeps only each row's newValue, in the order the ADO returns them, which the
            // assertions expect to be chronological.
            return AuditTrailADO.getInstance().getAuditTrails(from, to, activity, user).Select(e => e.newValue).ToArray();
        }

        [Fact]
        public void AuditRowsAreQueriedByDatesActivityAndUser()
        {
            DateTime from;
            string login = WriteRows(out from).getLoginID();
            DateTime to = from.AddMinutes(5);
            // -1 stands for any activity and "All Users" for any user; five minutes after from
            // covers all three rows.
            Assert.Equal(new[] { "first", "second", "third" }, Query(from, to, -1, "All Users"));
            Assert.Equal(new[] { "first", "third" }, Query(from, to, (int)enumActivity.LOGIN, "All Users"));
            Assert.Equal(new[] { "first", "second" }, Query(from, to, -1, login));
            Assert.Equal(new[] { "first" }, Query(from, to, (int)enumActivity.LOGIN, login));
            // Starting 30 seconds in drops the row stamped exactly at from, so the lower bound is
            // checked too.
            Assert.Equal(new[] { "second", "third" }, Query(from.AddSeconds(30), to, -1, "All Users"));

            // The enum overload writes only the activities the application lists.
            Constants.ListOfApplicationEnumActivity = new List<enumActivity> { enumActivity.LOGIN };
            try
            {
                // DEVICE_CONNECTION is not in the list set above, so this row must not be stored;
                // the final query finds only "kept".
                AuditTrailADO.getInstance().saveAuditActivity(from.AddMinutes(3).Ticks, 1, enumActivity.DEVICE_CONNECTION, "skipped", "", "");
                AuditTrailADO.getInstance().saveAuditActivity(from.AddMinutes(3).Ticks, 1, enumActivity.LOGIN, "kept", "", "");
            }
            finally
            {
                // Restored to null so the filter does not carry over into other tests.
                Constants.ListOfApplicationEnumActivity = null;
            }
            // Both rows were written under uid 1, which the query reaches through the login admin;
            // only the LOGIN row was stored.
            Assert.Equal(new[] { "kept" }, Query(from.AddMinutes(3), to, -1, "admin"));
        }

        [Fact]
        public void AuditTrailFormShowsTheFilteredRows()
        {
            DateTime from;
            User user = WriteRows(out from);
            // The form is used as admin, and opening the trail writes its own row under the
            // logged-in user, checked below.
            LoginAdmin();
            object form = ShowForm("AuditTrail");
            Set(Field(form, "dtpFrom"), "Value", from);
            Set(Field(form, "dtpTo"), "Value", from.AddMinutes(5));
            // Filtering on the new user's login keeps its two rows and drops admin's.
            Set(Field(form, "cmbUser"), "SelectedItem", user.getLoginID());
            Click(form, "btnShow_Click");

            System.Data.DataTable table = (System.Data.DataTable)Get(Field(form, "gridAuditTrail"), "DataSource");
            Assert.Equal(2, table.Rows.Count);
            // The Login column shows the user's name rather than its login id.
            Assert.Equal("Test OPERATOR", table.Rows[0]["Login"]);
            Assert.Equal("LOGIN", table.Rows[0]["Activity"].ToString());
            Assert.Equal("DEVICE_CONNECTION", table.Rows[1]["Activity"].ToString());
            // Showing the trail writes an activity 15 row whose new value contains the start of
            // the chosen range in DATE_AND_TIME_FORMAT.
            Assert.NotNull(Scalar("SELECT audit_trail_id FROM audit_trail WHERE activity_id = 15 AND user_id = @u AND new_value LIKE @v",
                "@u", ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), "@v", "%" + from.ToString(Constants.DATE_AND_TIME_FORMAT) + "%"));
            CloseForm(form);
            // Logs off so the next test starts with nobody logged in.
            ApplicationSystem.logoff();
        }

        [Fact]
        public void AuditTrailExportsToPdfAndCsv()
        {
            DateTime from;
            WriteRows(out from);
            AuditTrailTableModel model = new AuditTrailTableModel();
            // The model holds all three rows of the window, and the same model feeds both exports.
            model.setActivities(AuditTrailADO.getInstance().getAuditTrails(from, from.AddMinutes(5), -1, "All Users"));
            // Adding a suffix to the temp name gives a path that does not exist yet for the export
            // to create.
            string pdf = Path.GetTempFileName() + ".pdf";
            string csv = Path.GetTempFileName() + ".csv";
            try
            {
                // The export reports through a message box; DismissingMessageBoxes closes it and
                // returns its text, which must name the output file.
                string message = DismissingMessageBoxes(() => TableReport.exportToPDF(new AuditTrailDataTable(model), model, pdf, from, from.AddMinutes(5)));
                Assert.Contains(pdf, message);
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                // Needs pdftotext on the path; the "-" argument makes it write the extracted text
                // to standard output.
                Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                string text = pdftotext.StandardOutput.ReadToEnd();
                pdftotext.WaitForExit();
                Assert.Contains("Audit Trail Report", text);
                Assert.Contains("Page 1 of 1", text);
                // Cells wrap, so each is looked for as one of its words.
                Assert.Contains("Administrator", text);
                Assert.Contains("second", text);
                // The first row's time of day must appear in the report.
                Assert.Contains(from.ToString("HH:mm:ss"), text);

                DismissingMessageBoxes(() => TableReport.exportToCSV(model, csv, true));
                string[] lines = File.ReadAllLines(csv);
                // Columns are separated by a comma followed by a space.
                Assert.Equal("Date Time, Login, Activity, New Value, Old Value, Remark", lines[0]);
                // A value holding the separator is quoted, so the row keeps its six columns.
                Assert.Equal(from.ToString(Constants.DATE_AND_TIME_FORMAT) + ", Test OPERATOR, LOGIN, first, , \"r1, checked\"", lines[1]);
                // One header line and three data rows.
                Assert.Equal(4, lines.Length);
            }
            finally
            {
                File.Delete(pdf);
                File.Delete(csv);
            }
        }

        [Fact]
        public void ConfigurationFormSavesValidValuesOnly()
        {
            // The stored configuration is kept so finally can write it back whatever the
            // assertions do.
            Configuration original = ConfigurationADO.getInstance().GetConfiguration();
            try
            {
                object form = ShowForm("UpdateConfiguration");
                // The form opens showing the stored expiry days.
                Assert.Equal(original.PasswordExpiryDays.ToString(), Text(form, "txtboxPassExpiryDays"));
                SetText(form, "txtboxPassExpiryDays", "45");
                Set(Field(form, "chkPasswordComplexityHigh"), "Checked", false);
                Set(Field(form, "nudMaxPwdTry"), "Value", 5m);
                Set(Field(form, "nudMaxHistoryPwd"), "Value", 4m);
                SetText(form, "txtBoxAutoLogoutInterval", "20");
                DismissingMessageBoxes(() => Click(form, "btnSave_Click"));
                Configuration saved = ConfigurationADO.getInstance().GetConfiguration();
                // Expiry days come back as a long and the other counts as int; the boxed values
                // must match in type for Equal to pass.
                Assert.Equal(new object[] { 45L, false, 5, 4, 20 }, new object[] { saved.PasswordExpiryDays, saved.PasswordComplexityEnable,
                    saved.MaxPasswordFailCount, saved.MaxLastRepeatPasswordCount, saved.AutoLogoutTimeInterval });

                form = ShowForm("UpdateConfiguration");
                // An interval below the minimum is tried on a freshly opened form.
                SetText(form, "txtBoxAutoLogoutInterval", "10");
                string message = DismissingMessageBoxes(() => Click(form, "btnSave_Click"));
                Assert.Contains("at least 15 minutes", message);
                // The refused save leaves the 20 stored by the first save.
                Assert.Equal(20, ConfigurationADO.getInstance().GetConfiguration().AutoLogoutTimeInterval);
                CloseForm(form);
            }
            finally
            {
                ConfigurationADO.getInstance().SetConfiguration(original);
            }
        }

        [Fact]
        public void BackupAndRestoreTheDatabase()
        {
            // DatabaseBackup and DatabaseRestore are private, so they are called through
            // reflection.
            DatabaseADO databaseADO = new DatabaseADO();
            string backup = Path.GetTempFileName();
            string bad = Path.GetTempFileName();
            string marker = Guid.NewGuid().ToString();
            string count = "SELECT COUNT(*) FROM audit_trail WHERE remark = @r";
            try
            {
                // The dump is SQL text that must hold at least the users table and the admin row.
                CallPrivate(databaseADO, "DatabaseBackup", backup);
                string dump = File.ReadAllText(backup);
                Assert.Contains("CREATE TABLE `users`", dump);
                Assert.Contains("'admin'", dump);

                // A row marked with a fresh GUID is added after the backup, so a working restore
                // must remove it.
                Db.ExecuteSQL("INSERT INTO audit_trail (activity_time, user_id, activity_id, remark) VALUES (NOW(), 1, 16, @r)", new SortedList { { "@r", marker } });
                Assert.Equal(1L, Convert.ToInt64(Scalar(count, "@r", marker)));
                CallPrivate(databaseADO, "DatabaseRestore", backup);
                Assert.Equal(0L, Convert.ToInt64(Scalar(count, "@r", marker)));
                // admin/admin still authenticates after the restore.
                Assert.Equal(UserADO.AuthenticationResult.OK, UserADO.getInstance().authenticateUser("admin", "admin"));

                File.WriteAllText(bad, "THIS IS NOT SQL;");
                // A file that is not SQL makes the restore throw, with "mysql failed" in the
                // message.
                Exception e = Assert.ThrowsAny<Exception>(() => CallPrivate(databaseADO, "DatabaseRestore", bad));
                Assert.Contains("mysql failed", e.Message);
            }
            finally
            {
                File.Delete(backup);
                File.Delete(bad);
            }
        }

        [Fact]
        public void AuditTrailsCreatesMissingTablesAndRefusesIncompleteOnes()
        {
            // The existing audit_trail table is accepted as complete.
            Assert.NotNull(AuditTrails.GetDatabaseAuditTrail(Db, "audit_trail"));
            // An eight-hex-digit random suffix gives a table that does not exist yet, so
            // GetDatabaseAuditTrail must create it.
            string table = "audit_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                IAuditTrail auditTrail = AuditTrails.GetDatabaseAuditTrail(Db, table);
                Assert.True(Db.TableExists(table));
                DateTime time = new DateTime(2002, 3, 4, 5, 6, 7);
                Assert.True(auditTrail.GetAuditTrailWriter().AddEntry(new AuditTrailEntry { activityTime = time, userId = 1, activityId = 3, remark = "written", batchName = "B1" }));
                // The remark criterion matches the partial text "writ", combined with the activity
                // id; time and batch name must come back unchanged.
                List<AuditTrailEntry> read = auditTrail.GetAuditTrailReader().GetAuditTrailForCriteria(
                    new Dictionary<enumAuditTrailSearchCriteria, object> { { enumAuditTrailSearchCriteria.remark, "writ" }, { enumAuditTrailSearchCriteria.activity_id, 3 } });
                Assert.Equal(time, read.Single().activityTime);
                Assert.Equal("B1", read.Single().batchName);

                // Dropping one column makes the table incomplete, and GetDatabaseAuditTrail then
                // returns null rather than using it.
                Db.ExecuteSQL("ALTER TABLE " + table + " DROP COLUMN batch_name", null);
                Assert.Null(AuditTrails.GetDatabaseAuditTrail(Db, table));
            }
            finally
            {
                // IF EXISTS keeps cleanup from failing when the table was never created.
                Db.ExecuteSQL("DROP TABLE IF EXISTS " + table, null);
            }
        }
    }
}
