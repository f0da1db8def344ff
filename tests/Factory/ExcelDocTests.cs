/*
 * Builds a stage report through ExcelDoc and reopens the saved workbook with EPPlus to check
 * cells, formats, sheets and the chart. The constructor points JobCardConstants.CsvFilePath at a
 * unique temporary folder, so the directory that ExcelDoc creates lands inside it. Dispose
 * restores the old path and removes the folder. The workbook must go through openApp, writes,
 * AddChart, AddNewWorkSheet and closeApp in that order before the file exists to be read.
 */
using System;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using Xunit;

namespace LMView.Tests.Factory
{
    [Collection("Factory")]
    public class ExcelDocTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the path before it
        /// is redirected.
        /// </summary>
        private readonly string oldCsvFilePath = JobCardConstants.CsvFilePath;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lmview-exceldoc-" + Guid.NewGuid().ToString("N"));

        public ExcelDocTests()
        {
            JobCardConstants.CsvFilePath = folder + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            JobCardConstants.CsvFilePath = oldCsvFilePath;
            // The folder only exists if CreateDirectory ran, so a test that failed earlier leaves
            // nothing to delete.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>As a stage report: FPY table, its chart, a raw sheet, saved in a new folder.</summary>
        [Fact]
        public void ReportWorkbookHasTwoSheetsAndTheFpyChart()
        {
            ExcelDoc excel = new ExcelDoc();
            // The returned folder lies under CsvFilePath, which is why it starts with the temp
            // folder.
            string path = excel.CreateDirectory();
            Assert.StartsWith(folder, path);
            // The name given here becomes both the main sheet's name and the RampTest.xlsx file
            // name that closeApp writes.
            excel.openApp(path, "RampTest");
            excel.addHeader(3, 3, "First Pass Yield", "", "", "", Color.IndianRed);
            // The text "0.99" is stored as a number and shown with the "0.00%" format asserted
            // below.
            excel.addData(2, 7, (0.99).ToString(), "", "", JobCardConstants.strPercentageFormate, Color.Navy);
            for (int row = 8; row < 20; row++)
            {
                excel.addData(row, 2, "Month" + row, "", "", "", Color.SteelBlue);
                // Row 11 gives 90 + 11/4 = 92.75, the value checked below.
                excel.addData(row, 5, (90 + row / 4d).ToString(), "", "", JobCardConstants.strDoubleFormate, Color.IndianRed);
                // With no number format the "99" stays text, as the assert on row 8 shows.
                excel.addData(row, 9, "99", "", "", "", Color.Navy);
            }
            // The chart ends up with two series.
            excel.AddChart();
            excel.AddNewWorkSheet("CommonTableRampTest");
            // With a date format the text is stored so that it reads back as the same DateTime.
            excel.addDataToNewWorkSheet(5, 1, new DateTime(2024, 5, 6, 7, 8, 9).ToString(), "", "", "mm/dd/yyyy hh:mm:ss", Color.Navy);
            excel.addDataToNewWorkSheet(5, 2, "True", "", "", "", Color.Navy);
            excel.closeApp(path, "RampTest");

            using (ExcelPackage package = new ExcelPackage(new FileInfo(Path.Combine(path, "RampTest.xlsx"))))
            {
                Assert.Equal(2, package.Workbook.Worksheets.Count);
                ExcelWorksheet main = package.Workbook.Worksheets["RampTest"];
                Assert.Equal("First Pass Yield", main.Cells[3, 3].Value);
                // addHeader makes its cell bold.
                Assert.True(main.Cells[3, 3].Style.Font.Bold);
                Assert.Equal(0.99, (double)main.Cells[2, 7].Value, 6);
                Assert.Equal("0.00%", main.Cells[2, 7].Style.Numberformat.Format);
                Assert.Equal(92.75, (double)main.Cells[11, 5].Value, 6);
                Assert.Equal("99", main.Cells[8, 9].Value);
                Assert.Equal(1, main.Drawings.Count);
                Assert.Equal(2, ((OfficeOpenXml.Drawing.Chart.ExcelChart)main.Drawings[0]).Series.Count);

                ExcelWorksheet raw = package.Workbook.Worksheets["CommonTableRampTest"];
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), raw.Cells[5, 1].GetValue<DateTime>());
                Assert.Equal("True", raw.Cells[5, 2].Value);
            }
        }
    }
}
