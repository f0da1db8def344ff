using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using AuditTrail;
using Xunit;
using static LMView.Tests.AdminJobs.AdminUi;

namespace LMView.Tests.AdminJobs
{
    using enumActivity = com.dalrodor.audittrail.enumActivity;

    /// <summary>The File menu's admin jobs, run through LMView's handlers.</summary>
    [Collection("Database")]
    public class FileMenuTests
    {
        private static User Admin()
        {
            return UserADO.getInstance().getUser("admin");
        }

        [Fact]
        public void BackupWritesAFileThatRestoreBringsBack()
        {
            string backup = Path.Combine(Path.GetTempPath(), "lmview-" + Guid.NewGuid().ToString("N") + ".sql");
            string marker = Guid.NewGuid().ToString();
            string count = "SELECT COUNT(*) FROM audit_trail WHERE remark = @r";
            DateTime start = DateTime.Now;
            try
            {
                var seen = Run(Admin(), window =>
                {
                    Click(window, "databaseBackupMenuItem_Click");
                    Db.ExecuteSQL("INSERT INTO audit_trail (activity_time, user_id, activity_id, remark) VALUES (NOW(), 1, 16, @r)", new SortedList { { "@r", marker } });
                    Assert.Equal(1L, Convert.ToInt64(Scalar(count, "@r", marker)));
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
                Assert.Contains("CREATE TABLE `users`", File.ReadAllText(backup));
                Assert.Equal(0L, Convert.ToInt64(Scalar(count, "@r", marker)));
                Assert.Single(AuditRows(Admin(), enumActivity.DATABASE_RESTORE, start));
            }
            finally
            {
                File.Delete(backup);
            }
        }
    }
}
