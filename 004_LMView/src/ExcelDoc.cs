using System;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;

namespace LMView
{
    /// <summary>
    /// One report workbook written with EPPlus: a main sheet named after the report, further
    /// sheets added by AddNewWorkSheet, saved as fileName.xlsx by closeApp. Rows and columns
    /// start at 1.
    /// </summary>
    public class ExcelDoc
    {
        private ExcelPackage package;
        private ExcelWorksheet mainSheet;
        private ExcelWorksheet newSheet;

        /// <summary>Creates a new, time-stamped report folder under CsvFilePath and returns its path.</summary>
        public string CreateDirectory()
        {
            string path = Path.Combine(JobCardConstants.CsvFilePath + "Reports", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff"));
            Directory.CreateDirectory(path);
            return path;
        }

        public void openApp(string path, string fileName)
        {
            package = new ExcelPackage();
            mainSheet = package.Workbook.Worksheets.Add(fileName);
        }

        /// <summary>A title cell: as addData, in bold and larger.</summary>
        public void addHeader(int row, int col, string data, string mergeFrom, string mergeTo, string format, Color foreColor)
        {
            ExcelRange cell = WriteCell(mainSheet, row, col, data, format, foreColor);
            cell.Style.Font.Bold = true;
            cell.Style.Font.Size = 14;
        }

        /// <summary>
        /// Writes text into the main sheet. With a format, text holding a number or a date is
        /// stored as that value and shown in the format.
        /// </summary>
        public void addData(int row, int col, string data, string mergeFrom, string mergeTo, string format, Color foreColor)
        {
            WriteCell(mainSheet, row, col, data, format, foreColor);
        }

        /// <summary>Adds a sheet; addDataToNewWorkSheet writes into it from now on.</summary>
        public void AddNewWorkSheet(string name)
        {
            newSheet = package.Workbook.Worksheets.Add(name);
        }

        public void addDataToNewWorkSheet(int row, int col, string data, string mergeFrom, string mergeTo, string format, Color foreColor)
        {
            WriteCell(newSheet, row, col, data, format, foreColor);
        }

        private static ExcelRange WriteCell(ExcelWorksheet sheet, int row, int col, string data, string format, Color foreColor)
        {
            ExcelRange cell = sheet.Cells[row, col];
            double number;
            DateTime date;
            if (format != "" && double.TryParse(data, out number))
                cell.Value = number;
            else if (format != "" && DateTime.TryParse(data, out date))
                cell.Value = date;
            else
                cell.Value = data;

            if (format != "")
                cell.Style.Numberformat.Format = format;
            cell.Style.Font.Color.SetColor(foreColor);
            return cell;
        }

        /// <summary>
        /// Line chart of the FPY table on the main sheet: months in column 2 of rows 8 to 19, the
        /// monthly FPY % in column 5 and the target in column 9; placed right of the table.
        /// </summary>
        public void AddChart()
        {
            ExcelLineChart chart = (ExcelLineChart)mainSheet.Drawings.AddChart("FPY", eChartType.LineMarkers);
            chart.Title.Text = "FPY %";
            chart.SetPosition(4, 0, 10, 0);
            chart.SetSize(640, 360);

            string months = ExcelCellBase.GetAddress(8, 2, 19, 2);
            chart.Series.Add(ExcelCellBase.GetAddress(8, 5, 19, 5), months).Header = "FPY %";
            chart.Series.Add(ExcelCellBase.GetAddress(8, 9, 19, 9), months).Header = "Target";
        }

        /// <summary>Saves the workbook as path/fileName.xlsx and releases it.</summary>
        public void closeApp(string path, string fileName)
        {
            package.SaveAs(new FileInfo(Path.Combine(path, fileName + ".xlsx")));
            package.Dispose();
            package = null;
        }
    }
}
