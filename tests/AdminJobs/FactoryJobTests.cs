/*
 * Checks that JobCard ▸ Reports ▸ Ramp writes a real workbook. The test points the static
 * JobCardConstants.CsvFilePath at a new temp folder and saves one ramp row for a freshly mapped
 * unit. It then runs the job card as admin, opening Generate Reports and clicking the ramp report.
 * Finally it finds RampTest.xlsx anywhere under that folder and checks its sheets and drawing. The
 * finally block restores the path and removes the folder, so other tests that read the shared
 * static are unaffected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditTrail;
using com.dalrodor.lmview.ado;
using LMView.Tests.Factory;
using OfficeOpenXml;
using Xunit;
using static LMView.Tests.AdminJobs.AdminUi;

namespace LMView.Tests.AdminJobs
{
    /// <summary>The hidden Factory menu's jobs, opened from LMView's handlers.</summary>
    [Collection("Database")]
    public class FactoryJobTests
    {
        /// <summary>JobCard ▸ Reports ▸ Ramp: a workbook with the FPY sheet and the raw table of the stage's rows.</summary>
        [Fact]
        public void RampTestReportIsAWorkbookWithItsSheets()
        {
            // Kept so the finally block can put the shared static back, whether the test passes or
            // fails.
            string oldCsvFilePath = JobCardConstants.CsvFilePath;
            string folder = Path.Combine(Path.GetTempPath(), "lmview-reports-" + Guid.NewGuid().ToString("N"));
            // The trailing separator is added here. The workbook is later looked for in every
            // subfolder, so where inside the folder it lands does not matter.
            JobCardConstants.CsvFilePath = folder + Path.DirectorySeparatorChar;
            using (FactoryUnits units = new FactoryUnits())
            {
                try
                {
                    // A ramp row last month, inside the report's fiscal year.
                    int id = units.Map(FactoryUnits.NewSerial(), JobCardConstants.enumProducts.TempWithDisplay);
                    // An example: on 15 March this gives 1 February at 10:00, and in January it
                    // gives 1 December of the year before.
                    DateTime at = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddHours(10);
                    // The row's stop time is one hour after its start.
                    new RampTestRecordADO().SaveRampTestRecord(new RampTestRecord { lmview_test_record_id = id, ramp_test_start_time = at, ramp_test_stop_time = at.AddHours(1) });

                    // The first action runs on the main window. The second is called for each
                    // dialog. The texts it returns end with the report's own message.
                    var seen = Run(UserADO.getInstance().getUser("admin"), window =>
                    {
                        Click(window, "jobCardToolStripMenuItem_Click");
                        Form jobCard = Field<Form>(window, "frmJobCard");
                        Click(jobCard, "btnGenerateReports_Click");
                        jobCard.Close();
                    }, form =>
                    {
                        // Only the report chooser clicks its ramp button and closes. Every other
                        // dialog, such as the result message, is accepted.
                        if (form is GenerateTestReport)
                        {
                            Click(form, "btnRampTestReport_Click");
                            form.Close();
                        }
                        else
                            Accept(form);
                    });
                    Assert.StartsWith("Report generated successfully.", seen.Last());
                    // Single fails if the report wrote no workbook or more than one.
                    string workbook = Directory.GetFiles(folder, "RampTest.xlsx", SearchOption.AllDirectories).Single();
                    using (ExcelPackage package = new ExcelPackage(new FileInfo(workbook)))
                    {
                        // Only the first two sheets are checked, by name and in this order.
                        Assert.Equal(new[] { "RampTest", "CommonTableRampTest" }, package.Workbook.Worksheets.Select(w => w.Name).Take(2));
                        Assert.Equal(1, package.Workbook.Worksheets["RampTest"].Drawings.Count);
                    }
                }
                finally
                {
                    JobCardConstants.CsvFilePath = oldCsvFilePath;
                    // The folder may not exist if the test failed before any report was written.
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            }
        }
    }
}
