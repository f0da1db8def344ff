/*
 * Exports a two-device batch to CSV through the grid view and checks the sections of the written
 * text. The .lm file is written and read back, a data table filtered to the first two minutes and
 * a min-max table built from it get one column per enabled device, and the rows are copied into a
 * grid table with a leading serial number. The export needs a logged-in user and shows a message
 * box, so the test logs in as admin and closes the box with a timer.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using AuditTrail;
using Xunit;

namespace LMView.Tests.Model
{
    // exportToCSV writes an audit entry for the logged-in user (MariaDB) and confirms with a box.
    // All Model tests share this collection: LittleMasterFileData reads through a static stream.
    [Collection("Database")]
    public class CsvExportTests : IDisposable
    {
        /// <summary>
        /// Unique names under the temp folder; File.Delete in Dispose does nothing when a file was
        /// never written.
        /// </summary>
        private readonly string lmPath = Path.Combine(Path.GetTempPath(), "model_" + Guid.NewGuid().ToString("N") + ".lm");
        private readonly string csvPath = Path.Combine(Path.GetTempPath(), "model_" + Guid.NewGuid().ToString("N") + ".csv");

        public void Dispose()
        {
            // Logging out keeps the admin user from leaking into other tests of the collection.
            ApplicationSystem.getCurrentStatus().setLoggedInUser(null);
            File.Delete(lmPath);
            File.Delete(csvPath);
        }

        [Fact]
        public void ExportWritesBatchAlarmDataAndMinMaxSections()
        {
            LmFileWriter.Write(lmPath, BatchFileTests.TwoDevices());
            LittleMasterFileData data = new LittleMasterFileData(lmPath);
            DateTime start = new DateTime(2024, 3, 15, 10, 0, 0);

            LittleMasterDataTable table = new LittleMasterDataTable(data);
            table.filterMinDateTime = start;
            table.filterMaxDateTime = start.AddMinutes(2);
            MinMaxDataTable minMax = new MinMaxDataTable(data, table);
            // Both tables get the date column and, per enabled device, a column named by serial, a
            // newline and the column name at index 1.
            foreach (LittleMasterDataTable t in new LittleMasterDataTable[] { table, minMax })
            {
                t.Columns.Add(t.getColumnName(0), typeof(string));
                foreach (LMDevice device in data.getEnableLMDevices())
                    t.Columns.Add(device.SerialNumber + "\n" + t.getColumnName(1), typeof(string));
            }
            // The filter window of two minutes keeps the readings at 0, 1 and 2 minutes, numbered
            // 1 to 3 in the grid.
            table.loadDataTable(false);
            // The activation energy for MKT; the export is given the same 83.144.
            minMax.setActivationEnergy(83.144);
            minMax.loadDataTable();

            // The grid table: "Sr.No" first, then the data table's columns.
            DataTable grid = new DataTable();
            grid.Columns.Add("Sr.No");
            foreach (DataColumn column in table.Columns)
                grid.Columns.Add(column.ColumnName);
            // Serial numbers start at 1 and each data column sits one place right of its source.
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow dr = grid.NewRow();
                dr[0] = i + 1;
                for (int j = 0; j < table.Columns.Count; j++)
                    dr[j + 1] = table.Rows[i][j];
                grid.Rows.Add(dr);
            }

            // The user admin must exist, since the export records its entry for the logged-in
            // user.
            ApplicationSystem.getCurrentStatus().setLoggedInUser(UserADO.getInstance().getUser("admin"));
            // Closes the "csv File Created." box once it is shown.
            Timer closer = new Timer { Interval = 200 };
            // Ticks run through the UI message loop, so they can fire while the box is open; the
            // first tick that finds a MyMessageBox closes it and stops the timer.
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form is MyMessageBox) { form.Close(); closer.Stop(); break; }
            };
            closer.Start();
            new LittleMasterTableGridView().exportToCSV(data.TempAlarmConfigurationDataTable(), data.RHAlarmConfigurationDataTable(),
                data.BatchConfigurationDataTable(), grid, minMax, 83.144, csvPath, false);
            closer.Dispose();

            // Dates and min-max figures are written with a leading apostrophe, as the expected
            // lines show.
            string csv = File.ReadAllText(csvPath);
            Assert.StartsWith("Batch Name,BATCH1", csv);
            Assert.Contains("Operator Name,OPERATOR2", csv);
            Assert.Contains("Temperature Alarm Config", csv);
            Assert.Contains("A1,High,Single,8,1:5", csv);
            // 99962 is temperature-only: no humidity alarm section.
            Assert.DoesNotContain("Humidity Alarm Config", csv);
            Assert.Contains("Sr.No, Date And Time, LM000001, LM000002, ", csv);
            Assert.Contains("Sr.No, Date And Time, LM000001, LM000002, " + Environment.NewLine + ", , Temperature (C), Temperature (C), ", csv);
            Assert.Contains("1,'" + start.ToString(Constants.DATE_AND_TIME_FORMAT) + ",25.34,5", csv);
            Assert.Contains("3,'" + start.AddMinutes(2).ToString(Constants.DATE_AND_TIME_FORMAT) + ",27.12,4", csv);
            Assert.Contains("Minimum,,'25.34,'4", csv);
            Assert.Contains("Maximum,,'27.12,'5", csv);
            Assert.Contains("MKT,,'", csv);
        }
    }
}
