/*
 * Builds First Pass Yield (FPY) and defect-analysis Excel workbooks for five kinds of test
 * records: PCB job cards, calibration, normal batch, ramp and 7-day. Each button handler creates a
 * new ExcelDoc, resets the layout fields with setDefaultParameters, and loads record and defect
 * tables for the window the constructor computes. That window runs from April of startYear and
 * ends early when the fiscal year is still running. The handler then calls the Generate* methods
 * in a fixed order, adds a raw-data worksheet and closes the file. Those methods share excell_app,
 * iRow, iColumn, StartNumber and several start-row fields, and the per-product methods move those
 * start rows as they write, so both the reset and the call order decide where every table lands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using com.dalrodor.lmview.ado;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    public partial class GenerateTestReport : Form
    {
        #region GLOBAL VARIABLES

        /// <summary>
        /// The workbook currently being written. Each report handler replaces it with a new
        /// ExcelDoc, and every Generate* method writes into whatever instance this field holds, so
        /// they must run between that handler's openApp and closeApp calls.
        /// </summary>
        private ExcelDoc excell_app;

        /// <summary>
        /// Defect master list, read once in the constructor. Every defect table prints one row per
        /// entry here, or per distinct category or stage drawn from it, whether or not that defect
        /// occurred, so defects added after the form opens only appear in a newly created form.
        /// </summary>
        private List<Defect> lstDefects;

        /// <summary>
        /// Cell positions of the report title and the target cells. The X value is passed as the
        /// row argument and Y as the column argument of addHeader/addData, so the target label
        /// lands in row 2, column 6 and its value in column 7.
        /// </summary>
        int reportHederX = 3;
        int reportHederY = 3;
        int reportTargetX = 2;
        int reportTargetY = 6;

        /// <summary>
        /// Month labels in fiscal order, starting with April. Index i here and in arrIntMonths
        /// names the same month. The thirteenth label sits on the row below March, where the
        /// year-to-date totals are written, which is why the loops that write month labels across
        /// columns stop at Length - 1.
        /// </summary>
        string[] arrStrMonths = { "April", "May", "June", "July", "August", "September", "October", "November", "December", "January", "February", "March", "Upto the Month" };
        /// <summary>
        /// Calendar month numbers in fiscal order, matched against DateTime.Month to bucket rows.
        /// Its twelve entries fix the twelve data rows or columns that every table is sized by, and
        /// totals rows are placed at start + Length.
        /// </summary>
        int[] arrIntMonths = { 4, 5, 6, 7, 8, 9, 10, 11, 12, 1, 2, 3 };
        /// <summary>
        /// Reporting window passed to every database query, set once in the constructor.
        /// endDateTime also decides, in GenerateFpyAllProduct, which empty months still get a dash,
        /// and its month name appears in each title.
        /// </summary>
        private DateTime startDateTime;
        private DateTime endDateTime;
        /// <summary>
        /// Shared write cursor for the Generate* methods. Each method sets both values before it
        /// writes. GenerateDefectInjectionStageProductWiseReport returns the final row so the
        /// skipped-device list can be placed below it.
        /// </summary>
        int iRow = 0;
        int iColumn = 0;

        /// <summary>
        /// Data-access objects, one per record source. Each report handler uses the record query
        /// and the defect (or skipped-device) query of the matching object with the same
        /// startDateTime and endDateTime.
        /// </summary>
        private JobcardTestRecordADO objJobcardTestRecordADO = new JobcardTestRecordADO();
        private CalibrationTestRecordADO objCalibrationTestRecordADO = new CalibrationTestRecordADO();
        private RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();
        private _7dayTestRecordADO obj_7dayTestRecordADO = new _7dayTestRecordADO();
        private NormalBatchRecordADO objNormalBatchRecordADO = new NormalBatchRecordADO();
        private DefectADO objDefectADO = new DefectADO();
        /// <summary>
        /// Number format handed to ExcelDoc for date cells. In Excel format codes an mm that
        /// directly follows hh is read as minutes, so this shows month/day/year and then the time.
        /// </summary>
        private string strExcelDateFormat = "mm/dd/yyyy hh:mm:ss";
        /// <summary>
        /// Custom .NET date format. Four or more M characters give the full month name, so the
        /// title ends with, for example, "upto June".
        /// </summary>
        private string strMonthFormat = "MMMMM";

        /// <summary>
        /// Fixed first rows of the all-products defect table, the first per-product defect block,
        /// the injection-stage table and the category table. Every start row except
        /// stratTableDefect is advanced by a per-product method while it writes, and
        /// setDefaultParameters puts them back.
        /// </summary>
        int stratTableDefect = 117;
        int stratTableDefectProduct = 144;
        int stratTableInjectionStage = 325;
        /// <summary>
        /// Row step between consecutive per-product injection-stage blocks. It is added before each
        /// block, so the first product's block starts 12 rows below the all-products stage table at
        /// 325.
        /// </summary>
        int stratTableInjectionStageHeight = 12;
        int stratTableDefectCategory = 265;

        /// <summary>
        /// Column layout. Row labels and codes start in column 2, the monthly counts of the defect
        /// tables start in column 4 after code and description, and column 1 holds the section
        /// numbers.
        /// </summary>
        int defaultColumn = 2;
        int defaultDefectColumn = 4;
        int NumberColumn = 1;

        /// <summary>
        /// Section numbering. StartNumber is the whole number written in NumberColumn, and the
        /// per-product methods add IncrementNumber once per product, giving labels such as 2.1, 2.2
        /// and 2.3 under section 2.
        /// </summary>
        int StartNumber = 1;
        double IncrementNumber = 0.1;

        /// <summary>
        /// First data row of the first per-product FPY block. GenerateProductWiseReport writes each
        /// block's titles two rows above this row and advances the field by 18 per product.
        /// tableDefectProductHeight is the row step between the per-product defect blocks.
        /// </summary>
        int fpyProductWiseReportRow = 44;
        int tableDefectProductHeight = 30;

        /// <summary>
        /// Row step between per-product category blocks, added before each block is written. The
        /// first product's block therefore starts 12 rows below the all-products category table.
        /// </summary>
        int stratTableDefectCategoryeHeight = 12;

        /// <summary>
        /// Row of the generation timestamp. The same value is also used as the column, which puts
        /// the "Date :" label at row 2, column 2 and the time at column 3.
        /// </summary>
        int dateHeaderRow = 2;

        /// <summary>
        /// Fiscal-year bounds. The constructor sets startYear from ReportFunctions.GetYear and
        /// endYear, the year holding March, to startYear + 1. It may later rewrite endYear while
        /// clipping endDateTime.
        /// </summary>
        int startYear = 0;
        int endYear = 0;

        /// <summary>
        /// Colours passed to ExcelDoc for cell text and fills. tableResultDataForeColor marks
        /// computed percentages and totals; in the raw-data sheet it also marks failed test
        /// records.
        /// </summary>
        Color headerBackColor = Color.Silver;
        Color headerForeColor = Color.Navy;

        Color tableHorizontalHeaderForeColor = Color.SaddleBrown;
        Color tableVarticalHeaderForeColor = Color.SteelBlue;

        Color dataBackColor = Color.White;
        Color tableDataForeColor = Color.Navy;
        Color tableResultDataForeColor = Color.IndianRed;
        
        Color resultBackColor = Color.Silver;
        Color resultForeColor = Color.Silver;

        Color backColor = Color.White;
        Color tableMainHeaderForeColor = Color.SteelBlue;

        /// <summary>
        /// Text colour of the dash written where a month has no matching defect rows.
        /// </summary>
        Color tableNullDataForeColor = Color.Black;

        #endregion

        #region CONSTRUCTOR & HELPER METHODS

        /// <summary>
        /// Loads the defect list and sets the window to April 1 of startYear through March 31 of
        /// the next year. If that end is still in the future, the end is pulled back to the last
        /// second of the previous calendar month.
        /// </summary>
        public GenerateTestReport()
        {
            InitializeComponent();

            // Read once here. With an empty list the defect tables contain only headers and
            // summary rows, and their contribution cells fall back to 0.
            lstDefects = objDefectADO.GetAllDefects();

            startYear = ReportFunctions.GetYear();
            endYear = startYear + 1;


            // The unclipped end is March 31 at midnight, not its last second, so unless the
            // clipping below applies, the records of that final day depend on how the ADO queries
            // treat the bound.
            startDateTime = new DateTime(startYear, 4, 1);
            endDateTime = new DateTime(endYear, 3, 31);

            // Example: if today falls in July, the window ends on June 30 of the current year at
            // 23:59:59. In January it ends on December 31 of startYear.
            if (endDateTime > DateTime.Now)
            {
                int month = DateTime.Now.Month;
                int day = 30;

                // January has no earlier month in the same calendar year, so the end moves to
                // December, and endYear - 1 equals startYear.
                if (month == 1)
                {
                    month = 12;
                    endYear = endYear - 1;
                }
                else
                {
                    // For February through December, the previous month lies in the current
                    // calendar year.
                    endYear = DateTime.Now.Year;
                    month = month - 1;
                }

                // DaysInMonth accounts for month lengths and leap years, so February of a leap
                // year ends on the 29th.
                day = DateTime.DaysInMonth(endYear, month);
                endDateTime = new DateTime(endYear, month, day, 23, 59, 59);
            }
        }

        /// <summary>
        /// Restores every layout start row and step to its initial value. The per-product methods
        /// advance stratTableDefectProduct, stratTableDefectCategory, stratTableInjectionStage and
        /// fpyProductWiseReportRow while they write. Each report therefore calls this right after
        /// opening its workbook; without it, a second report from the same form would place its
        /// tables further down the sheet. StartNumber is not touched here.
        /// </summary>
        private void setDefaultParameters()
        {
            stratTableDefect = 117;
            stratTableDefectProduct = 144;
            stratTableInjectionStage = 325;
            stratTableInjectionStageHeight = 12;
            stratTableDefectCategory = 265;

            defaultColumn = 2;
            defaultDefectColumn = 4;

            fpyProductWiseReportRow = 44;
            tableDefectProductHeight = 30;
            stratTableDefectCategoryeHeight = 12;
        }

        #endregion

        #region PCB TEST REPORT

        /// <summary>
        /// Builds the PCB job-card report. It writes the title, target and date cells, the overall
        /// FPY table, a per-product monthly FPY grid, one FPY block per product and the defect,
        /// category and injection-stage tables, then a raw-data sheet, and saves the workbook. The
        /// form is disabled while this runs and enabled again after the try/catch whatever the
        /// outcome.
        /// </summary>
        private void btnPcbTestReport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                // Job-card column names. The date column buckets rows by month, and the boolean
                // result column counts first passes.
                String sDateField = "test_pass_date";
                String sResultField = "test_result";

                String fileName = "Jobcard";
                String sDeviceType = "PCB";

                // Only this handler resets and advances StartNumber. Its sections are numbered 1
                // for overall FPY, 2 for per-product FPY with 2.1, 2.2 and so on, then 3, 4 and 5
                // for the defect, category and injection-stage sections, each with decimal
                // sub-numbers per product.
                StartNumber = 1;

                # region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                // CreateDirectory supplies the folder and openApp starts a workbook named by
                // fileName in it. The same path and name are passed back to closeApp at the end
                // and shown in the success message.
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);


                // Must follow the new ExcelDoc, so that the layout fields are back at their first
                // rows before any table is written.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // All job-card rows in the window. The same table feeds the overall FPY table, the
                // per-product grid, the per-product blocks and the raw-data sheet.
                DataTable dtJobcardRecords = objJobcardTestRecordADO.GetJobCardRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                // Timestamp of generation, not of the data, formatted as text by
                // Constants.DATE_AND_TIME_FORMAT and then given the Excel date format.
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                // Target label and value sit at row reportTargetX, with the label in column
                // reportTargetY and the value one column to its right.
                excell_app.addData(reportTargetX, reportTargetY, "Target : ", "", "", "", tableHorizontalHeaderForeColor);
                // Target is held as a whole percent. Dividing by 100 stores it as a fraction for
                // the percentage format, so 99 becomes 0.99.
                double target = JobCardConstants.Target / 100d;
                excell_app.addData(reportTargetX, reportTargetY + 1, Convert.ToString(target), "", "", JobCardConstants.strPercentageFormate, headerForeColor);
                #endregion

                #region REPORT HEADER
                // Row 6 holds the section 1 heading, the overall table header goes on row 7 and
                // its data rows start at row 8, which are positions GenerateFpyAllProduct assumes.
                int row = 6
                   , column = defaultColumn;

                // The title shows startYear, the last two digits of the following year taken with
                // Substring(2, 2), and the full name of endDateTime's month.
                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, NumberColumn, StartNumber.ToString(), "", "", "", tableMainHeaderForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                // GenerateFpyAllProduct is given row 7 for its header. Its month rows are fixed at
                // 8 to 20 inside that method, so this value places only the header and the labels.
                row++;

                GenerateFpyAllProduct(dtJobcardRecords, row, sDateField, sResultField);



                // Row 23 starts the per-product monthly FPY grid, which uses rows 23 to 38 below
                // the overall table that ends on row 20.
                row = 23;
                // Every value of enumProducts gets one column here and one block in each
                // per-product section. The enum's description must equal the device_type strings
                // in the records, because rows are matched on that text.
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                // Section 2 is this grid; GenerateProductWiseReport later starts its sub-numbers
                // from this value.
                StartNumber = StartNumber + 1;
                excell_app.addData(row, NumberColumn, StartNumber.ToString(), "", "", "", tableMainHeaderForeColor);
                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                // Row 24 carries the month-range header in column 2 followed by each product's
                // description, and row 25 carries the enum names below those descriptions.
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                // productFPYRow is the description row and productFPYRowTested, one below, is the
                // enum-name row; both stay fixed while the column moves.
                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                // For each product this writes its names at the top of its column, one percentage
                // per month with records in rows 26 to 37, and the yearly figure in row 38. The
                // column then moves on by two, so products fill columns 3, 5, 7 and so on.
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    // The description string is both the column heading and the device_type value
                    // that the month filters compare against.
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    // Reset to 25 so that the increment before each month puts April on row 26,
                    // aligned with the month labels written further below.
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        // Months from the current calendar month onward are not computed. In
                        // fiscal order, if today is in July the loop covers April, May and June
                        // only; if today is in April, no month is computed at all.
                        if (arrIntMonths[i] == DateTime.Now.Month)
                            break;

                        // Condition to check previous month

                        var rowsTestRecords = from dr in dtJobcardRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])

                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        // Same filter as above with the pass flag added. The bool cast needs a
                        // non-null value in the result column for every row of this product and
                        // month.
                        var FPRows = from dr in dtJobcardRecords.Rows.Cast<DataRow>()
                                                             where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                                             && ((string)dr["device_type"] == strProductName)
                                                             && ((bool)dr[sResultField])
                                                             select dr;

                        // The row advances for every month, even months with no records, so each
                        // month keeps its own row.
                        row++;
                        // Months with no records for this product leave the cell empty rather than
                        // showing 0.
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            double productTotalFP = 0;

                            // The multiplication and division are done in integers before the
                            // result is stored in the double, so the percentage is truncated: 7
                            // passes out of 9 gives 77, not 77.78.
                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            // The integer result is written with the double format, so it shows as
                            // a whole-number percentage.
                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                        }
                    }

                    // The yearly figure uses the pooled counts, not an average of the monthly
                    // values. Months of 9 tested with 7 passed and 1 tested with 1 passed give 800
                    // / 10 = 80, while the monthly figures 77 and 100 would average 88.5.
                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    // 25 + 12 + 1 = 38, the row of the "Upto the Month" label below March.
                    row = 25 + arrIntMonths.Length + 1;
                    // A product with no records gives 0 * 100 / 0, which is NaN for doubles, and
                    // this handler writes 0. The other handlers write 100 in the same case.
                    if (Double.IsNaN(overallFP))
                    {
                        overallFP = 0;
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    // The extra column step leaves one blank column between products.
                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                // Month labels in column 2 on rows 26 to 38, with the last one, "Upto the Month",
                // beside the yearly figures.
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Defect rows for the same window. The defect tables read device_type, the column
                // named by sDateField, lmview_defects.defect_id, defect_catecory_code and
                // defect_injection_stage_code from these rows, so the query must return those
                // columns.
                DataTable dtDefectWiseRecords = objJobcardTestRecordADO.GetJobCardDefectRecords(startDateTime, endDateTime);

                // Writes one FPY block per product starting at fpyProductWiseReportRow and numbers
                // them from StartNumber, here 2, as 2.1, 2.2 and so on.
                GenerateProductWiseReport(dtJobcardRecords, dtDefectWiseRecords, sDateField, sResultField);

                StartNumber++;
                // Each all-products table must be written before its per-product counterpart. The
                // category and injection-stage per-product methods move the shared start row
                // forward from the position the all-products table used.
                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                StartNumber++;
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                StartNumber++;
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtJobcardRecords, dtDefectWiseRecords, excell_app, fileName, sResultField, sDateField);

                // closeApp takes the same path and name as openApp. If any earlier step throws,
                // this line is not reached.
                excell_app.closeApp(fullPath,fileName);

                #endregion

                // The cursor is restored only on success; the catch below does not change it.
                Cursor = Cursors.Default;
                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                // The exception detail is not shown; only this generic message appears.
                MessageBox.Show("Error during report generation.");
            }
            // Runs after both success and failure, so the form becomes usable again either way.
            this.Enabled = true;
        }

        #endregion

        #region COMMON METHODS

        /// <summary>
        /// Adds a worksheet named "CommonTable" plus the report's file name and copies both tables
        /// into it. "Records :" goes in row 1, the record column names in row 3 and one row per
        /// record from row 5. Three rows below the last record comes "Defects :" with the second
        /// table's columns and rows, or a message when that table is empty. The ramp and 7-day
        /// reports pass their skipped-device table as the second table.
        /// </summary>
        private void GenerateCommonTable(string path, DataTable objRecordTable, DataTable objDefectTable,ExcelDoc excell, string sTestType, string sResultField, string sDateField)
        {
            // The sheet name depends on the report's file name, so each report's raw-data sheet
            // has its own name, such as CommonTableJobcard.
            sTestType = "CommonTable" + sTestType;

            excell.AddNewWorkSheet(sTestType);

            int row = 1;
            int col = 1;
            // Every cell in this sheet goes through addDataToNewWorkSheet, which targets the
            // worksheet added above rather than the report sheet.
            excell.addDataToNewWorkSheet(row, col, "Records :", "", "", "", tableMainHeaderForeColor);
            row = 3;

            // The header row copies the DataTable column names in their order, starting at column
            // 1.
            for (int i = 0; i < objRecordTable.Columns.Count; i++)
            {
                excell.addDataToNewWorkSheet(row, col, objRecordTable.Columns[i].ColumnName, "", "", "", tableHorizontalHeaderForeColor);
                col = col + 1;
            }
            // Row becomes 4 here and is incremented again before each record, so the first record
            // lands on row 5 and row 4 stays blank.
            row = row + 1;
            col = 1;
            for (int i = 0; i < objRecordTable.Rows.Count; i++)
            {
                row = row + 1;
                col = 1;
                Color foreColor = tableMainHeaderForeColor;
                // Failed records get the result colour so they stand out. Convert.ToBoolean
                // accepts a bool or a number in this column, where any non-zero number counts as
                // true.
                if (!Convert.ToBoolean(objRecordTable.Rows[i][sResultField]))
                {
                    foreColor = tableResultDataForeColor;
                }
                for (int j = 0; j < objRecordTable.Columns.Count; j++)
                {
                    // Only the column named by sDateField gets the Excel date format; every other
                    // value is written as its ToString text.
                    if (objRecordTable.Columns[j].ColumnName == sDateField)
                        excell.addDataToNewWorkSheet(row, col, objRecordTable.Rows[i][j].ToString(), "", "", strExcelDateFormat, foreColor);
                    else
                        excell.addDataToNewWorkSheet(row, col, objRecordTable.Rows[i][j].ToString(), "", "", "", foreColor);
                    col = col + 1;
                }
            }

            // Three rows below the last record; with no records this is row 7.
            row = row + 3;
            col = 1;
            excell.addDataToNewWorkSheet(row, col, "Defects :", "", "", "", tableMainHeaderForeColor);
            // The defect section has a header only when there is at least one defect row;
            // otherwise the message below is written instead.
            if ((objDefectTable.Rows.Count > 0))
            {
                // Defect column names go two rows below the label, and the rows follow after one
                // blank row, as in the records block.
                row = row + 2;
                for (int i = 0; i < objDefectTable.Columns.Count; i++)
                {
                    excell.addDataToNewWorkSheet(row, col, objDefectTable.Columns[i].ColumnName, "", "", "", tableHorizontalHeaderForeColor);
                    col = col + 1;
                }
                row = row + 1;
                col = 1;
                for (int i = 0; i < objDefectTable.Rows.Count; i++)
                {
                    row = row + 1;
                    col = 1;

                    // An exception while writing one defect row is shown in a message box and the
                    // loop carries on with the next row, so one bad row does not end the report.
                    try
                    {
                        for (int j = 0; j < objDefectTable.Columns.Count; j++)
                        {
                            if (objDefectTable.Columns[j].ColumnName == sDateField)
                                excell.addDataToNewWorkSheet(row, col, objDefectTable.Rows[i][j].ToString(), "", "", strExcelDateFormat, tableMainHeaderForeColor);
                            else
                                excell.addDataToNewWorkSheet(row, col, objDefectTable.Rows[i][j].ToString(), "", "", "", tableMainHeaderForeColor);
                            col = col + 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
            }
            else
            {
                // With no defect rows, only this message is written, two rows below the label.
                row = row + 2;
                excell.addDataToNewWorkSheet(row, col, "Congratulations! No defects availbale.", "", "", "", tableHorizontalHeaderForeColor);
            }
        }

        /// <summary>
        /// Writes the all-products FPY table. A header goes at iRow and month labels go in column 2
        /// from the next row. From row 8, each fiscal month gets one row with the tested count,
        /// first-pass count, monthly FPY, running totals, running FPY and target in columns 3 to 9,
        /// followed by a totals row at 20. The data rows are fixed at row 8 whatever iRow is, so
        /// callers pass 7. It ends by calling AddChart on the workbook.
        /// </summary>
        private void GenerateFpyAllProduct(DataTable objDataTable, int iRow, string dateFieldName, string testResultField)
        {
            // Header columns 2 to 9; the data below fills columns 3 to 9 in the same order.
            iColumn = defaultColumn;

            excell_app.addData(iRow, iColumn++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Qty Tested", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "FP Qty", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "FPY %", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Total Qty Tested Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Total FPQty Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "FPY% Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Target " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);

            // Month labels run from the row below the header for 13 rows, the last being "Upto the
            // Month" beside the totals.
            iColumn = 2;
            iRow = iRow + 1;
            int row = 6;

            for (int i = 0; i < arrStrMonths.Length; i++)
            {
                excell_app.addData(iRow, iColumn, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                iRow = iRow + 1;
                row++;
            }

            // Running totals over the months seen so far. overAllFPY starts at 100, so a year with
            // no records shows 100 in the totals row.
            double totalTested = 0;
            double totalFP = 0;
            double overAllFPY = 100;
            int totalFailed = 0;


            iRow = 8;
            iColumn = 3;

            // Becomes true once the loop reaches endDateTime's month. From then on, empty months
            // get no cells at all, while empty months before it get a dash.
            Boolean isPrevMinthDone = false;

            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                // The flag is set before the empty check, so an empty end month is left blank
                // rather than dashed.
                if (arrIntMonths[i] == endDateTime.Month)
                    isPrevMinthDone = true;

                // Rows are matched on the month number only, which relies on the fetched rows
                // lying within the window of at most twelve months.
                var rows = from dr in objDataTable.Rows.Cast<DataRow>()
                           where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                           select dr;

                int tested = rows.Count();
                // rows is a deferred query, so each Count filters the table again. The bool cast
                // needs a non-null result value in every row of the month.
                int FP = rows.Cast<DataRow>().Where(dr => (bool)dr[testResultField]).Count();
                Boolean isDone = false;
                if (tested > 0)
                {
                    isDone = true;

                    int failed = tested - FP;
                    // Integer percentage of the month: 19 passes out of 20 gives 95, and 7 out of
                    // 9 truncates to 77.
                    int testedOverAll = FP * 100 / tested;

                    totalTested = totalTested + tested;
                    totalFP = totalFP + FP;
                    totalFailed = totalFailed + failed;
                    // The running FPY uses pooled counts. After months of 20 tested with 19 passed
                    // and 10 tested with 10 passed, it is 2900 / 30 = 96.67.
                    overAllFPY = (totalFP * 100) / totalTested;
                    excell_app.addData(iRow, iColumn++, tested.ToString(), "", "", "", tableDataForeColor);
                    excell_app.addData(iRow, iColumn++, FP.ToString(), "", "", "", tableDataForeColor);
                    excell_app.addData(iRow, iColumn++, testedOverAll.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    excell_app.addData(iRow, iColumn++, totalTested.ToString(), "", "", "", tableDataForeColor);
                    excell_app.addData(iRow, iColumn++, totalFP.ToString(), "", "", "", tableDataForeColor);
                    excell_app.addData(iRow, iColumn++, overAllFPY.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                }
                else
                {
                    // An empty month before the end month gets a dash in the tested column and
                    // five empty cells, which keeps its target in column 9.
                    if (!isPrevMinthDone)
                    {
                        excell_app.addData(iRow, iColumn++, "-", "", "", "", tableDataForeColor);
                        isDone = true;
                        for (int j = 1; j < 6; j++)
                        {
                            excell_app.addData(iRow, iColumn++, "", "", "", "", tableDataForeColor);
                        }
                    }

                }

                // The target is written only on rows that got data or a dash, so months after the
                // end month stay completely empty.
                if (isDone)
                {
                    excell_app.addData(iRow, iColumn++, JobCardConstants.Target.ToString(), "", "", "", tableDataForeColor);
                }

                iColumn = 3;
                iRow = iRow + 1;
            }

            // The totals row is 8 + 12 = 20. iColumn was reset to 3 at the end of the loop, so the
            // totals go under the tested, first-pass and monthly FPY columns.
            iRow = 8;
            iRow = iRow + arrIntMonths.Length;

            excell_app.addData(iRow, iColumn++, totalTested.ToString(), "", "", "", tableDataForeColor);
            excell_app.addData(iRow, iColumn++, totalFP.ToString(), "", "", "", tableDataForeColor);
            excell_app.addData(iRow, iColumn++, overAllFPY.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);

            // Called only after every cell of this table has been written; the chart itself is
            // produced inside ExcelDoc.
            excell_app.AddChart();
        }

        /// <summary>
        /// Writes one FPY block per product, 18 rows apart, starting at fpyProductWiseReportRow.
        /// Each block has a numbered title two rows above its data, a header row, 12 month rows and
        /// a totals row, with the defect count and defects per unit in columns 11 and 12. Data is
        /// written first and the titles and labels afterwards, all placed from
        /// fpyProductWiseReportRow, which is advanced at the end of each product.
        /// </summary>
        private void GenerateProductWiseReport(DataTable objDataTable, DataTable objDefectTable, string dateFieldName, string testResultField)
        {
            double overAllFPY = 100;
            double overAllFail = 0;
            double target = 99;

            Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
            iColumn = 3;

            // number starts at StartNumber and gains IncrementNumber for each product to label the
            // blocks.
            double number = StartNumber;

            for (int j = 0; j < arrAllProducts.Length; j++)
            {
                string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                // Each product's data starts at the current fpyProductWiseReportRow: 44 for the
                // first product, then 62, 80 and so on.
                iRow = fpyProductWiseReportRow;

                double overAllQtyTested = 0;
                double overAllFP = 0;
                double totalDefectsCount = 0;

                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    var rowsTestRecords = from dr in objDataTable.Rows.Cast<DataRow>()
                                          where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                                          && ((string)dr["device_type"] == strProductName)
                                          select dr;

                    var FPRows = from dr in objDataTable.Rows.Cast<DataRow>()
                                 where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                                 && ((string)dr["device_type"] == strProductName)
                                 && ((bool)dr[testResultField])
                                 select dr;

                    // Defect rows of this product in this month, taken from the defect table and
                    // independent of the test records.
                    var defectRow = from dr in objDefectTable.Rows.Cast<DataRow>()
                                    where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                                    && ((string)dr["device_type"] == strProductName)
                                    select dr;

                    iColumn = 3;
                    double qtyTested = rowsTestRecords.Count();
                    double fp = FPRows.Count();
                    // Defects are summed for every month, including months without test records,
                    // so the totals row can count defects that have no month row of their own.
                    totalDefectsCount = totalDefectsCount + defectRow.Count();

                    // Months without test records are skipped. Their cells stay empty and the
                    // division by zero below never happens.
                    if (qtyTested > 0)
                    {
                        double failed = qtyTested - fp;

                        // Unlike the grid in the click handlers, this is double division, so 7
                        // passes out of 9 gives 77.78 before the cell format is applied.
                        double fyp = (fp * 100) / qtyTested;

                        overAllQtyTested += qtyTested;
                        overAllFP += fp;

                        overAllFail += failed;
                        overAllFPY = (overAllFP * 100) / overAllQtyTested;
                        excell_app.addData(iRow, iColumn++, qtyTested.ToString(), "", "", "", tableDataForeColor);
                        excell_app.addData(iRow, iColumn++, fp.ToString(), "", "", "", tableDataForeColor);
                        excell_app.addData(iRow, iColumn++, fyp.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                        excell_app.addData(iRow, iColumn++, overAllQtyTested.ToString(), "", "", "", tableDataForeColor);
                        excell_app.addData(iRow, iColumn++, overAllFP.ToString(), "", "", "", tableDataForeColor);
                        excell_app.addData(iRow, iColumn++, overAllFPY.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                        // The target cell gets the fixed local value from the top of the method,
                        // not JobCardConstants.Target.
                        excell_app.addData(iRow, iColumn++, target.ToString(), "", "", "", tableDataForeColor);

                        // Column 10 stays empty; the defect count goes in 11 and defects per unit
                        // in 12.
                        iColumn = 11;
                        excell_app.addData(iRow, iColumn++, defectRow.Count().ToString(), "", "", "", tableDataForeColor);
                        double DpU = 0;
                        // Defects per unit: 3 defects over 60 units tested gives 0.05.
                        DpU = defectRow.Count() / qtyTested;
                        excell_app.addData(iRow, iColumn++, DpU.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    iRow = iRow + 1;
                }


                // The totals row sits 12 rows below the first data row, beside the "Upto the
                // Month" label.
                iRow = fpyProductWiseReportRow;
                iRow = iRow + arrIntMonths.Length;
                iColumn = 3;
                excell_app.addData(iRow, iColumn++, overAllQtyTested.ToString(), "", "", "", tableDataForeColor);
                excell_app.addData(iRow, iColumn++, overAllFP.ToString(), "", "", "", tableDataForeColor);
                excell_app.addData(iRow, iColumn++, overAllFPY.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);

                iColumn = 11;
                // The total defect count is written with the double format, unlike the monthly
                // counts above it.
                excell_app.addData(iRow, iColumn++, totalDefectsCount.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                double totalDPU = 0;
                // With no tests and no defects, 0 / 0 is NaN, and 0 is written instead.
                totalDPU = totalDefectsCount / overAllQtyTested;
                if (Double.IsNaN(totalDPU))
                {
                    totalDPU = 0;
                    excell_app.addData(iRow, iColumn, totalDPU.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                }
                else
                    excell_app.addData(iRow, iColumn, totalDPU.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);

                // Titles go two rows above the data: the numbered title line, then the column
                // headers.
                iRow = fpyProductWiseReportRow - 2;

                iColumn = defaultColumn;

                // CONVERTING ENUM VALUE TO STRING
                int productIDHash = ((JobCardConstants.enumProducts)arrAllProducts.GetValue(j)).GetHashCode();
                // For an int-based enum, GetHashCode returns the numeric value, and its first four
                // digits are shown as the product ID. A value with fewer than four digits makes
                // Substring throw, which ends the whole report in the handler's catch.
                var productID = Convert.ToString(productIDHash).Substring(0, 4);

                number = number + IncrementNumber;

                excell_app.addData(iRow, NumberColumn, number.ToString(), "", "", "", tableMainHeaderForeColor);
                // The title combines the description, the four-digit ID and the enum name in
                // brackets.
                excell_app.addData(iRow, iColumn++, "FPY% for LM PCB ID " + strProductName + " for Product ID " + productID + " (" + arrAllProducts.GetValue(j) + ")", "", "", "", tableMainHeaderForeColor);
                iRow = iRow + 1;
                iColumn = defaultColumn;
                excell_app.addData(iRow, iColumn++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Qty Tested", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "FP Qty", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "FPY %", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Total Qty Tested Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Total FPQty Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "FPY% Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Target " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                // The defect columns start at 11, after the empty column 10.
                iColumn = 11;
                excell_app.addData(iRow, iColumn++, "No. of defect(s)", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Defect(s) per unit", "", "", "", tableHorizontalHeaderForeColor);
                iColumn = 2;
                // Month labels are written last, in column 2, from the first data row down 13
                // rows.
                iRow = fpyProductWiseReportRow;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(iRow++, iColumn, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }
                // Advancing the shared field places the next product's block 18 rows further down;
                // setDefaultParameters restores 44 before the next report.
                fpyProductWiseReportRow = fpyProductWiseReportRow + 18;
            }
        }

        /// <summary>
        /// Writes the all-products defect table. The title goes at row 115 and the header at 116.
        /// From row 118, each entry of lstDefects gets its six-digit code, description, monthly
        /// counts in columns 4 to 15, the yearly total in 16 and its share of all defects in 17.
        /// Two summary rows then give the monthly totals and the monthly shares.
        /// </summary>
        private void GenerateDefectWiseReport(DataTable objdataTable, string dateFieldName)
        {

            iRow = 115;
            iColumn = defaultColumn;
            // StartNumber is written as it stands, so the section number depends on what the
            // caller left in the field.
            excell_app.addData(iRow, NumberColumn, StartNumber.ToString(), "", "", "", tableMainHeaderForeColor);
            excell_app.addData(iRow, iColumn, "Defect Analysis ( All Products )", "", "", "", tableMainHeaderForeColor);
            iRow = iRow + 1;
            iColumn = 2;

            excell_app.addData(iRow, iColumn++, "Defect Code", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Defect Description", "", "", "", tableHorizontalHeaderForeColor);

            // Length - 1 leaves out the "Upto the Month" label; the total and share headers follow
            // the twelve months.
            for (int i = 0; i < arrStrMonths.Length - 1; i++)
            {
                excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
            }

            excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);



            // iRow is incremented before each write, so the first defect lands on row 118 and row
            // 117 stays blank under the header.
            iRow = stratTableDefect;
            for (int i = 0; i < lstDefects.Count; i++)
            {
                iColumn = defaultColumn;
                iRow = iRow + 1;
                string strDefectCategoryCode;
                string strDefectSubcode;
                string strDefectInjectionStageCode;
                strDefectCategoryCode = lstDefects[i].defect_catecory_code.ToString("D2");
                strDefectSubcode = lstDefects[i].defect_subcode.ToString("D2");
                strDefectInjectionStageCode = lstDefects[i].defect_injection_stage_code.ToString("D2");

                // The code joins the three parts as two-digit numbers, so category 3, subcode 12
                // and stage 5 give 031205.
                string code = strDefectCategoryCode + strDefectSubcode + strDefectInjectionStageCode;
                excell_app.addData(iRow, iColumn, code, "", "", "", tableVarticalHeaderForeColor);
                excell_app.addData(iRow, ++iColumn, lstDefects[i].defect_description, "", "", "", tableVarticalHeaderForeColor);
            }
            // The second pass starts at the same row and increments in the same way, so the counts
            // line up with the labels written above.
            iRow = stratTableDefect;
            double totalDefcts = 0.0d;
            double[] overAllDefects = new double[lstDefects.Count];
            double defecteDetails = 0.0d;
            // Counts each defect per month by matching the qualified column
            // lmview_defects.defect_id against the defect's id; months with none get a dash in the
            // null colour.
            for (int i = 0; i < lstDefects.Count; i++)
            {
                iColumn = defaultDefectColumn;
                iRow = iRow + 1;
                defecteDetails = 0.0d;
                for (int j = 0; j < arrIntMonths.Length; j++)
                {
                    // The Int32 cast needs that column to hold a non-null int in every defect row.
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[j]
                               && ((Int32)dr["lmview_defects.defect_id"] == lstDefects[i].defect_id)
                               select dr;
                    defecteDetails += rows.Count();
                    if (rows.Count() > 0)
                        excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                    else
                    {
                        excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                    }
                }
                excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                // Each defect's yearly total is kept for the share column computed in the next
                // pass.
                overAllDefects[i] = defecteDetails;
                // totalDefcts is the grand total over the listed defects, and it is the
                // denominator of every share below.
                totalDefcts = totalDefcts + defecteDetails;
            }

            iRow = stratTableDefect;
            for (int i = 0; i < lstDefects.Count; i++)
            {
                iColumn = defaultDefectColumn;
                // Column 4 + 12 + 1 = 17, the column after the yearly totals.
                iColumn = iColumn + arrIntMonths.Length + 1;
                iRow = iRow + 1;
                double contribution = 0;
                try
                {
                    // Share of all defects: 6 out of 40 gives 15. When totalDefcts is 0, the
                    // double division gives NaN, which the check below writes as 0.
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {
                }
                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
            }
            // Summary 

            iRow = stratTableDefect;
            iColumn = defaultColumn;
            // Summary rows directly below the last defect: row 117 + count + 1 for the totals and
            // the next row for the shares.
            iRow = stratTableDefect + lstDefects.Count + 1;
            excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(++iRow, iColumn, "Contribution %", "", "", "", tableHorizontalHeaderForeColor);

            iColumn = defaultDefectColumn;
            defecteDetails = 0;
            overAllDefects = new double[arrIntMonths.Length];
            iRow = stratTableDefect + lstDefects.Count + 1;
            // Monthly totals count every defect row of the month, including rows whose defect_id
            // is not in lstDefects, so they can exceed the sum of the listed rows.
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                           where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                           select dr;
                // Stores this month's count for the share row below.
                overAllDefects[i] = +rows.Count();
                defecteDetails += rows.Count();
                excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
            }

            // The sum of the monthly counts, written under the yearly total column (16).
            excell_app.addData(iRow, iColumn++, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
            iRow = iRow + 1;
            iColumn = defaultDefectColumn;
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                double contribution = 0;
                try
                {
                    // The monthly share uses the listed-defects grand total, so the shares add up
                    // to 100 when every defect row matches a listed defect.
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {
                }

                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn++, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn++, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
            }

            // Total Defects Percentage
            excell_app.addData(iRow, iColumn++, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
        }

        /// <summary>
        /// Same layout as the defect table, but with one row per defect category, matched on
        /// defect_catecory_code. The title goes at stratTableDefectCategory (265), the header below
        /// it, and the categories from row 267.
        /// </summary>
        private void GenerateDefectCategoryWiseReport(DataTable objdataTable, string dateFieldName)
        {
            iRow = stratTableDefectCategory;
            iColumn = defaultColumn;
            // The number comes from the StartNumber field as the caller left it.
            excell_app.addData(iRow, NumberColumn, StartNumber.ToString(), "", "", "", tableMainHeaderForeColor);
            excell_app.addData(iRow, iColumn, "Defect CategoryWise ( All Products )", "", "", "", tableMainHeaderForeColor);
            iRow = iRow + 1;
            iColumn = defaultColumn;

            excell_app.addData(iRow, iColumn++, "Defect Code", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Defect Description", "", "", "", tableHorizontalHeaderForeColor);

            for (int i = 0; i < arrStrMonths.Length - 1; i++)
            {
                excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
            }

            excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);

            // GroupBy on the category name keeps the first defect of each category in list order,
            // which gives one row per distinct name with that defect's category code.
            var lstDefectCategory = lstDefects.GroupBy(x => x.defect_catecory).Select(y => y.First()).ToList();

            // The labels start directly under the header row, unlike the defect table, which
            // leaves a blank row.
            iRow = stratTableDefectCategory + 2;
            for (int i = 0; i < lstDefectCategory.Count; i++)
            {
                iColumn = defaultColumn;
                string strDefectCategoryCode;
                strDefectCategoryCode = lstDefectCategory[i].defect_catecory_code.ToString("D2");
                excell_app.addData(iRow, iColumn, strDefectCategoryCode, "", "", "", tableVarticalHeaderForeColor);
                excell_app.addData(iRow, ++iColumn, lstDefectCategory[i].defect_catecory, "", "", "", tableVarticalHeaderForeColor);
                iRow = iRow + 1;
            }

            // The count rows start at the same row as the labels and move down one row per
            // category at the end of each pass.
            iRow = stratTableDefectCategory + 2;
            double totalDefcts = 0.0d;
            double[] overAllDefects = new double[lstDefectCategory.Count];
            double defecteDetails = 0.0d;
            for (int i = 0; i < lstDefectCategory.Count; i++)
            {
                iColumn = defaultDefectColumn;

                defecteDetails = 0.0d;

                for (int j = 0; j < arrIntMonths.Length; j++)
                {
                    // Rows are matched on the category code of the representative defect; the
                    // Int32 cast needs non-null codes.
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[j]
                               && ((Int32)dr["defect_catecory_code"] == lstDefectCategory[i].defect_catecory_code)
                               select dr;
                    defecteDetails += rows.Count();
                    if (rows.Count() > 0)
                        excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                    else
                    {
                        excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                    }
                }
                excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                overAllDefects[i] = defecteDetails;
                // The grand total over categories is the denominator of every category share.
                totalDefcts = totalDefcts + defecteDetails;
                iRow = iRow + 1;
            }

            iRow = stratTableDefectCategory + 2;
            for (int i = 0; i < lstDefectCategory.Count; i++)
            {
                iColumn = defaultDefectColumn;
                iColumn = iColumn + arrIntMonths.Length + 1;
                double contribution = 0;
                try
                {
                    // When the total is 0, the double division yields NaN, and 0 is written.
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {

                }
                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                iRow = iRow + 1;
            }

            // Summary 

            iColumn = defaultColumn;
            // The summary rows follow right after the last category row.
            iRow = stratTableDefectCategory + 2 + lstDefectCategory.Count + 1;
            excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(++iRow, iColumn, "Contribution % ", "", "", "", tableHorizontalHeaderForeColor);

            iColumn = defaultDefectColumn;
            defecteDetails = 0;
            overAllDefects = new double[arrIntMonths.Length];
            iRow = stratTableDefectCategory + 2 + lstDefectCategory.Count + 1;
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                           where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                           select dr;
                // Monthly totals count every defect row of the month, regardless of its category.
                overAllDefects[i] = +rows.Count();
                defecteDetails += rows.Count();
                excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
            }

            // The yearly sum goes in column 16, after the twelve monthly cells.
            excell_app.addData(iRow, iColumn++, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
            iRow = iRow + 1;
            iColumn = defaultDefectColumn;
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                double contribution = 0;
                try
                {
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {
                }

                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                // iColumn advances after each share, so the closing 100 lands in column 16 under
                // the yearly total.
                iColumn = iColumn + 1;

            }

            // Total Defects Percentage
            excell_app.addData(iRow, iColumn++, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
        }

        /// <summary>
        /// Same layout, keyed by injection-stage code. The title goes at stratTableInjectionStage
        /// (325), the header at 326, and one row per distinct stage code from row 327.
        /// </summary>
        private void GenerateDefectInjectionStageWiseReport(DataTable objdataTable, string dateFieldName)
        {
            iRow = stratTableInjectionStage;
            iColumn = defaultColumn;
            excell_app.addData(iRow, NumberColumn, StartNumber.ToString(), "", "", "", tableMainHeaderForeColor);
            excell_app.addData(iRow, iColumn, "Defect Injection Stage Wise ( All Products )", "", "", "", tableMainHeaderForeColor);
            iRow = iRow + 1;
            iColumn = defaultColumn;

            excell_app.addData(iRow, iColumn++, "Injection Stage Code", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Injection Stage Description", "", "", "", tableHorizontalHeaderForeColor);

            for (int i = 0; i < arrStrMonths.Length - 1; i++)
            {
                excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
            }

            excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);

            // GroupBy on the stage code gives one entry per code, taking its description from the
            // first defect with that code.
            var lstDefectInjectionStage = lstDefects.GroupBy(x => x.defect_injection_stage_code).Select(y => y.First()).ToList();

            // The row starts one below the title and increments before each write, so the labels
            // land from row 327, the same rows the counts use from stratTableInjectionStage + 2.
            iRow = stratTableInjectionStage;
            iRow = iRow + 1;
            for (int i = 0; i < lstDefectInjectionStage.Count; i++)
            {
                iColumn = defaultColumn;
                iRow = iRow + 1;
                string strDefectInjectionStageCode;
                strDefectInjectionStageCode = lstDefectInjectionStage[i].defect_injection_stage_code.ToString("D2");
                excell_app.addData(iRow, iColumn, strDefectInjectionStageCode, "", "", "", tableVarticalHeaderForeColor);
                excell_app.addData(iRow, ++iColumn, lstDefectInjectionStage[i].defect_injection_stage, "", "", "", tableVarticalHeaderForeColor);
            }

            iRow = stratTableInjectionStage + 2;
            double totalDefcts = 0.0d;
            double[] overAllDefects = new double[lstDefectInjectionStage.Count];
            double defecteDetails = 0.0d;
            for (int i = 0; i < lstDefectInjectionStage.Count; i++)
            {
                iColumn = defaultDefectColumn;
                defecteDetails = 0.0d;
                for (int j = 0; j < arrIntMonths.Length; j++)
                {
                    // Matching is on defect_injection_stage_code, which must hold non-null ints in
                    // the defect rows.
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[j]
                               && ((Int32)dr["defect_injection_stage_code"] == lstDefectInjectionStage[i].defect_injection_stage_code)
                               select dr;
                    defecteDetails += rows.Count();
                    if (rows.Count() > 0)
                        excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                    else
                    {
                        excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                    }
                }
                excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                overAllDefects[i] = defecteDetails;
                // The grand total over stages is the denominator of every stage share.
                totalDefcts = totalDefcts + defecteDetails;
                iRow = iRow + 1;
            }

            iRow = stratTableInjectionStage + 2;
            for (int i = 0; i < lstDefectInjectionStage.Count; i++)
            {
                iColumn = defaultDefectColumn;
                iColumn = iColumn + arrIntMonths.Length + 1;
                double contribution = 0;
                try
                {
                    // When the total is 0, the double division yields NaN, which is written as 0.
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {

                }

                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                iRow = iRow + 1;
            }

            // Summary 

            iRow = stratTableInjectionStage;
            iColumn = defaultColumn;
            // The summary rows follow right after the last stage row.
            iRow = stratTableInjectionStage + 2 + lstDefectInjectionStage.Count + 1;
            excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
            excell_app.addData(++iRow, iColumn, "Contribution % ", "", "", "", tableHorizontalHeaderForeColor);

            iColumn = defaultDefectColumn;
            defecteDetails = 0;
            overAllDefects = new double[arrIntMonths.Length];
            iRow = stratTableInjectionStage + 2 + lstDefectInjectionStage.Count + 1;
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                           where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                           select dr;
                // Monthly totals include every defect row of the month, whatever its stage.
                overAllDefects[i] = +rows.Count();
                defecteDetails += rows.Count();
                excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
            }

            // The yearly sum goes in column 16; iColumn is not advanced here because the share
            // loop below resets it.
            excell_app.addData(iRow, iColumn, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
            iRow = iRow + 1;
            iColumn = defaultDefectColumn;
            for (int i = 0; i < arrIntMonths.Length; i++)
            {
                double contribution = 0;
                try
                {
                    contribution = (overAllDefects[i] * 100 / totalDefcts);
                }
                catch (Exception)
                {
                }

                if (Double.IsNaN(contribution))
                    excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                else
                    excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                // The column moves after each share, so the final 100 ends up in column 16.
                iColumn = iColumn + 1;
            }

            // Total Defects Percentage

            excell_app.addData(iRow, iColumn, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
        }

        /// <summary>
        /// Repeats the defect table once per product, filtering defect rows also on device_type
        /// equal to the product's description. The blocks start at stratTableDefectProduct (144)
        /// and are 30 rows apart; the step is added to the shared field at the end of each product.
        /// </summary>
        private void GenerateDefectProductWiseReport(DataTable objdataTable, string dateFieldName)
        {
            Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));

            // Sub-numbers run from StartNumber + 0.1 upward, one per product.
            double number = StartNumber;

            for (int j = 0; j < arrAllProducts.Length; j++)
            {
                // Each product's block starts at the field's current value: 144 for the first
                // product, 174 for the second.
                iRow = stratTableDefectProduct;
                iColumn = defaultColumn;


                string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                int productIDHash = ((JobCardConstants.enumProducts)arrAllProducts.GetValue(j)).GetHashCode();
                // The product ID is the first four digits of the enum value, as in
                // GenerateProductWiseReport, and the same four-digit requirement applies.
                var productID = Convert.ToString(productIDHash).Substring(0, 4);

                number = number + IncrementNumber;
                excell_app.addData(iRow, NumberColumn, number.ToString(), "", "", "", tableMainHeaderForeColor);
                excell_app.addData(iRow, iColumn, "Defect Analysis For product - " + arrAllProducts.GetValue(j) + " - " + productID + " ( " + strProductName + " )", "", "", "", tableMainHeaderForeColor);
                iRow = iRow + 1;
                iColumn = 2;

                excell_app.addData(iRow, iColumn++, "Defect Code", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Defect Description", "", "", "", tableHorizontalHeaderForeColor);

                for (int i = 0; i < arrStrMonths.Length - 1; i++)
                {
                    excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
                }

                excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);



                // Defect labels start at block start + 3, leaving a blank row under the header,
                // and the counts below use the same rows.
                iRow = stratTableDefectProduct + 2;
                for (int i = 0; i < lstDefects.Count; i++)
                {
                    iColumn = defaultColumn;
                    iRow = iRow + 1;
                    string strDefectCategoryCode;
                    string strDefectSubcode;
                    string strDefectInjectionStageCode;
                    strDefectCategoryCode = lstDefects[i].defect_catecory_code.ToString("D2");
                    strDefectSubcode = lstDefects[i].defect_subcode.ToString("D2");
                    strDefectInjectionStageCode = lstDefects[i].defect_injection_stage_code.ToString("D2");

                    string code = strDefectCategoryCode + strDefectSubcode + strDefectInjectionStageCode;
                    excell_app.addData(iRow, iColumn, code, "", "", "", tableVarticalHeaderForeColor);
                    excell_app.addData(iRow, ++iColumn, lstDefects[i].defect_description, "", "", "", tableVarticalHeaderForeColor);
                }
                iRow = stratTableDefectProduct + 2;
                double totalDefcts = 0.0d;
                double[] overAllDefects = new double[lstDefects.Count];
                double defecteDetails = 0.0d;
                for (int i = 0; i < lstDefects.Count; i++)
                {
                    iColumn = defaultDefectColumn;
                    iRow = iRow + 1;
                    defecteDetails = 0.0d;
                    for (int k = 0; k < arrIntMonths.Length; k++)
                    {
                        // Three conditions: month, defect id and product description.
                        var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                                   where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[k]
                                   && ((Int32)dr["lmview_defects.defect_id"] == lstDefects[i].defect_id)
                                   && (((string)dr["device_type"]) == strProductName)
                                   select dr;
                        defecteDetails += rows.Count();
                        if (rows.Count() > 0)
                            excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                        else
                        {
                            excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                        }
                    }
                    excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                    overAllDefects[i] = defecteDetails;
                    // Per-product grand total, reset for each product, and the denominator of this
                    // block's shares.
                    totalDefcts = totalDefcts + defecteDetails;
                }

                iRow = stratTableDefectProduct + 2;
                for (int i = 0; i < lstDefects.Count; i++)
                {
                    iColumn = defaultDefectColumn;
                    iColumn = iColumn + arrIntMonths.Length + 1;
                    iRow = iRow + 1;
                    // Here the write is inside the try as well, so the catch writes 0 if any part
                    // of the share step fails.
                    try
                    {
                        double contribution = (overAllDefects[i] * 100 / totalDefcts);
                        if (Double.IsNaN(contribution))
                            excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                        else
                            excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    }
                    catch (Exception)
                    {
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    }
                }

                // Summary 

                iColumn = defaultColumn;
                // The summary follows the last defect row. A block covers rows start to start + 4
                // + the defect count, so it stays clear of the next block 30 rows down while the
                // list has at most 25 defects.
                iRow = stratTableDefectProduct + 2 + lstDefects.Count + 1;
                excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(++iRow, iColumn, "Contribution % ", "", "", "", tableHorizontalHeaderForeColor);

                iColumn = defaultDefectColumn;
                defecteDetails = 0;
                overAllDefects = new double[arrIntMonths.Length];
                iRow = stratTableDefectProduct + 2 + lstDefects.Count + 1;
                // The monthly totals here are this product's defect rows in that month.
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                               && (((string)dr["device_type"]) == strProductName)
                               select dr;
                    overAllDefects[i] = +rows.Count();
                    defecteDetails += rows.Count();
                    excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
                }

                excell_app.addData(iRow, iColumn++, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
                iRow = iRow + 1;
                iColumn = defaultDefectColumn;
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    try
                    {
                        // With no defects for this product, 0 / 0 is NaN and the cell gets 0.
                        double contribution = (overAllDefects[i] * 100 / totalDefcts);
                        if (Double.IsNaN(contribution))
                            excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                        else
                            excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    }
                    catch (Exception)
                    {
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    }
                    iColumn = iColumn + 1;
                }

                // Total Defects Percentage
                excell_app.addData(iRow, iColumn++, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);

                // Moving the shared field places the next product's block 30 rows lower.
                stratTableDefectProduct = stratTableDefectProduct + tableDefectProductHeight;

            }

        }

        /// <summary>
        /// Per-product category tables, matched on category code and device_type.
        /// stratTableDefectCategory is advanced by stratTableDefectCategoryeHeight before each
        /// block, so after the all-products table at 265 the blocks start at 277, 289 and so on. It
        /// must run after GenerateDefectCategoryWiseReport, which reads the unadvanced value.
        /// </summary>
        private void GenerateDefectCategoryProductWiseReport(DataTable objdataTable, string dateFieldName)
        {
            Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));

            double number = StartNumber;

            for (int j = 0; j < arrAllProducts.Length; j++)
            {
                // Advanced before writing, so the all-products category table at the starting row
                // is not overwritten.
                stratTableDefectCategory = stratTableDefectCategory + stratTableDefectCategoryeHeight;

                iRow = stratTableDefectCategory;
                iColumn = defaultColumn;


                string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                int productIDHash = ((JobCardConstants.enumProducts)arrAllProducts.GetValue(j)).GetHashCode();
                var productID = Convert.ToString(productIDHash).Substring(0, 4);

                number = number + IncrementNumber;
                excell_app.addData(iRow, NumberColumn, number.ToString(), "", "", "", tableMainHeaderForeColor);
                excell_app.addData(iRow, iColumn, "Defect Category Wise For " + arrAllProducts.GetValue(j) + " - " + productID + " ( " + strProductName + " )", "", "", "", tableMainHeaderForeColor);
                iRow = iRow + 1;
                iColumn = defaultColumn;

                excell_app.addData(iRow, iColumn++, "Defect Code", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Defect Description", "", "", "", tableHorizontalHeaderForeColor);

                for (int i = 0; i < arrStrMonths.Length - 1; i++)
                {
                    excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
                }
                excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);

                // Regrouped for each product; the grouping gives the same list every time.
                var lstDefectCategory = lstDefects.GroupBy(x => x.defect_catecory).Select(y => y.First()).ToList();

                // The labels start directly under the header, at block start + 2, where the count
                // rows also begin.
                iRow = stratTableDefectCategory;
                iRow = iRow + 1;
                for (int i = 0; i < lstDefectCategory.Count; i++)
                {
                    iColumn = defaultColumn;
                    iRow = iRow + 1;
                    string strDefectCategoryCode;
                    strDefectCategoryCode = lstDefectCategory[i].defect_catecory_code.ToString("D2");
                    excell_app.addData(iRow, iColumn, strDefectCategoryCode, "", "", "", tableVarticalHeaderForeColor);
                    excell_app.addData(iRow, ++iColumn, lstDefectCategory[i].defect_catecory, "", "", "", tableVarticalHeaderForeColor);
                }
                iRow = stratTableDefectCategory + 2;
                double totalDefcts = 0.0d;
                double[] overAllDefects = new double[lstDefectCategory.Count];
                double defecteDetails = 0.0d;
                for (int i = 0; i < lstDefectCategory.Count; i++)
                {
                    iColumn = defaultDefectColumn;

                    defecteDetails = 0.0d;

                    for (int k = 0; k < arrIntMonths.Length; k++)
                    {
                        // Three conditions: month, category code and product description.
                        var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                                   where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[k]
                                   && ((Int32)dr["defect_catecory_code"] == lstDefectCategory[i].defect_catecory_code)
                                   && (((string)dr["device_type"]) == strProductName)
                                   select dr;
                        defecteDetails += rows.Count();
                        if (rows.Count() > 0)
                            excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                        else
                        {
                            excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                        }
                    }
                    excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                    overAllDefects[i] = defecteDetails;
                    totalDefcts = totalDefcts + defecteDetails;
                    // The row moves after each category so the next category's counts line up with
                    // its label.
                    iRow = iRow + 1;
                }

                iRow = stratTableDefectCategory + 2;
                for (int i = 0; i < lstDefectCategory.Count; i++)
                {
                    iColumn = defaultDefectColumn;
                    iColumn = iColumn + arrIntMonths.Length + 1;
                    double contribution = 0;
                    try
                    {
                        contribution = (overAllDefects[i] * 100 / totalDefcts);
                    }
                    catch (Exception)
                    {

                    }
                    if (Double.IsNaN(contribution))
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    else
                        excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    iRow = iRow + 1;
                }

                // Summary

                iRow = stratTableDefectCategory;
                iColumn = defaultColumn;
                // Summary rows follow the last category. A block covers rows start to start + 3 +
                // the category count, so with the 12-row step it stays clear of the next block
                // while there are at most 8 categories.
                iRow = stratTableDefectCategory + 2 + lstDefectCategory.Count + 1;
                excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(++iRow, iColumn, "Contribution % ", "", "", "", tableHorizontalHeaderForeColor);

                iColumn = defaultDefectColumn;
                defecteDetails = 0;
                overAllDefects = new double[arrIntMonths.Length];
                iRow = stratTableDefectCategory + 2 + lstDefectCategory.Count + 1;
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                               && (((string)dr["device_type"]) == strProductName)
                               select dr;
                    overAllDefects[i] = +rows.Count();
                    defecteDetails += rows.Count();
                    excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
                }

                excell_app.addData(iRow, iColumn, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
                iRow = iRow + 1;
                iColumn = defaultDefectColumn;
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    double contribution = 0;
                    try
                    {
                        // With no defects for this product, 0 / 0 is NaN and 0 is written.
                        contribution = (overAllDefects[i] * 100 / totalDefcts);
                    }
                    catch (Exception)
                    {
                    }

                    if (Double.IsNaN(contribution))
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    else
                        excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    iColumn = iColumn + 1;
                }

                // Total Defects 
                excell_app.addData(iRow, iColumn, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
            }

        }

        /// <summary>
        /// Per-product injection-stage tables, matched on stage code and device_type.
        /// stratTableInjectionStage is advanced by 12 before each block, so the first block starts
        /// at 337. It returns iRow, which after the loop is the shares row of the last block; the
        /// ramp and 7-day reports place the skipped-device list below it.
        /// </summary>
        private int GenerateDefectInjectionStageProductWiseReport(DataTable objdataTable, string dateFieldName)
        {
            Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));

            double number = StartNumber;

            for (int j = 0; j < arrAllProducts.Length; j++)
            {
                // Advanced before writing, so the all-products stage table at 325 is kept; this
                // method must therefore run after GenerateDefectInjectionStageWiseReport.
                stratTableInjectionStage = stratTableInjectionStage + stratTableInjectionStageHeight;

                iRow = stratTableInjectionStage;
                iColumn = defaultColumn;

                string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                int productIDHash = ((JobCardConstants.enumProducts)arrAllProducts.GetValue(j)).GetHashCode();
                var productID = Convert.ToString(productIDHash).Substring(0, 4);
                number = number + IncrementNumber;
                excell_app.addData(iRow, NumberColumn, number.ToString(), "", "", "", tableMainHeaderForeColor);
                excell_app.addData(iRow, iColumn, "Defect Injection Stage Wise For " + arrAllProducts.GetValue(j) + " - " + productID + " ( " + strProductName + " )", "", "", "", tableMainHeaderForeColor);
                iRow = iRow + 1;
                iColumn = defaultColumn;

                excell_app.addData(iRow, iColumn++, "Injection Stage Code", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Injection Stage Description", "", "", "", tableHorizontalHeaderForeColor);

                for (int i = 0; i < arrStrMonths.Length - 1; i++)
                {
                    excell_app.addData(iRow, iColumn++, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
                }
                excell_app.addData(iRow, iColumn++, "Total defects Upto the Month", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iRow, iColumn++, "Contribution (%)", "", "", "", tableHorizontalHeaderForeColor);

                var lstDefectInjectionStage = lstDefects.GroupBy(x => x.defect_injection_stage_code).Select(y => y.First()).ToList();

                // Starts one row below the title and increments before each write, so the labels
                // begin at block start + 2, the first count row.
                iRow = stratTableInjectionStage;
                iRow = iRow + 1;
                for (int i = 0; i < lstDefectInjectionStage.Count; i++)
                {
                    iColumn = defaultColumn;
                    iRow = iRow + 1;
                    string strDefectInjectionStageCode;
                    strDefectInjectionStageCode = lstDefectInjectionStage[i].defect_injection_stage_code.ToString("D2");
                    excell_app.addData(iRow, iColumn, strDefectInjectionStageCode, "", "", "", tableVarticalHeaderForeColor);
                    excell_app.addData(iRow, ++iColumn, lstDefectInjectionStage[i].defect_injection_stage, "", "", "", tableVarticalHeaderForeColor);
                }

                iRow = stratTableInjectionStage + 2;
                double totalDefcts = 0.0d;
                double[] overAllDefects = new double[lstDefectInjectionStage.Count];
                double defecteDetails = 0.0d;
                for (int i = 0; i < lstDefectInjectionStage.Count; i++)
                {
                    iColumn = defaultDefectColumn;
                    defecteDetails = 0.0d;
                    for (int k = 0; k < arrIntMonths.Length; k++)
                    {
                        // Three conditions: month, stage code and product description.
                        var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                                   where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[k]
                                   && ((Int32)dr["defect_injection_stage_code"] == lstDefectInjectionStage[i].defect_injection_stage_code)
                                   && (((string)dr["device_type"]) == strProductName)
                                   select dr;
                        defecteDetails += rows.Count();
                        if (rows.Count() > 0)
                            excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableDataForeColor);
                        else
                        {
                            excell_app.addData(iRow, iColumn++, "-", "", "", "", tableNullDataForeColor);
                        }
                    }
                    excell_app.addData(iRow, iColumn++, defecteDetails.ToString(), "", "", "", tableResultDataForeColor);
                    overAllDefects[i] = defecteDetails;
                    totalDefcts = totalDefcts + defecteDetails;
                    iRow = iRow + 1;
                }

                iRow = stratTableInjectionStage + 2;
                for (int i = 0; i < lstDefectInjectionStage.Count; i++)
                {
                    iColumn = defaultDefectColumn;
                    iColumn = iColumn + arrIntMonths.Length + 1;
                    double contribution = 0;
                    try
                    {
                        contribution = (overAllDefects[i] * 100 / totalDefcts);
                    }
                    catch (Exception)
                    {

                    }

                    if (Double.IsNaN(contribution))
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    else
                        excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    iRow = iRow + 1;
                }

                // Summary

                iRow = stratTableInjectionStage;
                iColumn = defaultColumn;
                // The summary follows the last stage row. A block covers rows start to start + 3 +
                // the stage count, so it fits the 12-row step while there are at most 8 stage
                // codes.
                iRow = stratTableInjectionStage + 2 + lstDefectInjectionStage.Count + 1;
                excell_app.addData(iRow, iColumn, "Total Defects", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(++iRow, iColumn, "Contribution % ", "", "", "", tableHorizontalHeaderForeColor);

                iColumn = defaultDefectColumn;
                defecteDetails = 0;
                overAllDefects = new double[arrIntMonths.Length];
                iRow = stratTableInjectionStage + 2 + lstDefectInjectionStage.Count + 1;
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    var rows = from dr in objdataTable.Rows.Cast<DataRow>()
                               where ((DateTime)dr[dateFieldName]).Month == arrIntMonths[i]
                               && (((string)dr["device_type"]) == strProductName)
                               select dr;
                    overAllDefects[i] = +rows.Count();
                    defecteDetails += rows.Count();
                    excell_app.addData(iRow, iColumn++, rows.Count().ToString(), "", "", "", tableResultDataForeColor);
                }

                excell_app.addData(iRow, iColumn, overAllDefects.Sum().ToString(), "", "", "", tableResultDataForeColor);
                iRow = iRow + 1;
                iColumn = defaultDefectColumn;
                for (int i = 0; i < arrIntMonths.Length; i++)
                {
                    double contribution = 0;
                    try
                    {
                        // With no defects for this product, 0 / 0 is NaN and 0 is written.
                        contribution = (overAllDefects[i] * 100 / totalDefcts);
                    }
                    catch (Exception)
                    {
                    }

                    if (Double.IsNaN(contribution))
                        excell_app.addData(iRow, iColumn, "0", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    else
                        excell_app.addData(iRow, iColumn, contribution.ToString(), "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
                    iColumn = iColumn + 1;
                }
                // Total Defects Percentage

                excell_app.addData(iRow, iColumn, "100", "", "", JobCardConstants.strDoubleFormate, tableResultDataForeColor);
            }
            // The last row this method wrote, the shares row of the final product block, used by
            // callers to place content below.
            return iRow;
        }


        #endregion

        #region CALIBRATION TEST REPORT

        /// <summary>
        /// Calibration report with the same sequence as the PCB report. It does not write section
        /// numbers or change StartNumber itself, so the Generate methods print whatever value the
        /// field holds. It scans every fiscal month without stopping at the current one, and writes
        /// 100 in a product's yearly cell when that product has no records.
        /// </summary>
        private void btnCalibrationTestReport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                // Calibration rows are bucketed by their start time and counted as first passes on
                // calibration_result.
                string sDateField = "calibration_start_time";
                string sResultField = "calibration_result";

                string fileName = "CalibrationTest";
                string sDeviceType = "Calibration";

                # region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);

                // Resets the layout rows for this new workbook; without it, the per-product blocks
                // would continue from where an earlier report left the fields.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // Calibration rows for the window; they must carry device_type, the start time and
                // a boolean result.
                DataTable dtRecords = objCalibrationTestRecordADO.GetCalibrationRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : ", "", "", "", tableHorizontalHeaderForeColor);
                double target = JobCardConstants.Target / 100d;
                excell_app.addData(reportTargetX, reportTargetY + 1, Convert.ToString(target), "", "", JobCardConstants.strPercentageFormate, headerForeColor);
                #endregion

                #region REPORT HEADER
                int row = 6
                   , column = defaultColumn;

                // The title text comes from sDeviceType, giving "First Pass Yield (FPY) at LM
                // Calibration Testing ...".
                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                // Row 7 again, so this table uses the same fixed rows 7 to 20 as in the PCB
                // report.
                GenerateFpyAllProduct(dtRecords, row, sDateField, sResultField);



                row = 23;
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                // Row 24 for descriptions and 25 for enum names, as in the PCB report.
                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    // All twelve fiscal months are scanned; months outside the window simply have
                    // no rows and leave empty cells.
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            // Integer percentage stored in an int: 7 passes out of 9 gives 77.
                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    // The pooled yearly figure, computed in doubles so that an empty product
                    // yields NaN rather than an exception.
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    // No records for the product: the yearly cell shows 100 in this report.
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Calibration defect rows feed the per-product blocks and every defect table.
                DataTable dtDefectWiseRecords = objCalibrationTestRecordADO.GetCalibrationDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtRecords, dtDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);

                // The cursor is restored before the raw-data sheet is written and the file is
                // closed.
                Cursor = Cursors.Default;

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtRecords, dtDefectWiseRecords, excell_app, fileName, sResultField, sDateField);

                // Saves the workbook under the path and name used by openApp.
                excell_app.closeApp(fullPath,fileName);

                #endregion

                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Error during report generation.");
            }
            // Runs after both success and failure, re-enabling the form.
            this.Enabled = true;
        }

        #endregion

        #region NORMAL BATCH TEST REPORT

        /// <summary>
        /// Normal-batch report following the calibration pattern: no section numbers of its own,
        /// all months scanned, and 100 for a product without records.
        /// </summary>
        private void btnNormalBatchTestReport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                // Normal-batch rows are bucketed by their start time and judged by
                // normal_batch_result.
                string sDateField = "normal_batch_start_time";
                string sResultField = "normal_batch_result";

                string fileName = "NormalBatchTest";
                string sDeviceType = "Normal Batch";


                #region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);


                // Layout reset for this workbook, so the tables start at their initial rows.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // Normal-batch rows for the window; every later table of this report is computed
                // from this table and the defect table fetched below.
                DataTable dtRecords = objNormalBatchRecordADO.GetNormalTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : ", "", "", "", tableHorizontalHeaderForeColor);
                double target = JobCardConstants.Target / 100d;
                excell_app.addData(reportTargetX, reportTargetY + 1, Convert.ToString(target), "", "", JobCardConstants.strPercentageFormate, headerForeColor);
                #endregion

                #region REPORT HEADER
                int row = 6
                   , column = defaultColumn;

                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                // Row 7 header; the month rows inside the method are fixed at 8 to 20.
                GenerateFpyAllProduct(dtRecords, row, sDateField, sResultField);



                row = 23;
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                // One column per product, two columns apart, as in the other reports.
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            // Truncating integer percentage: 2 passes out of 3 gives 66.
                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    // Row 38, beside the "Upto the Month" label.
                    row = 25 + arrIntMonths.Length + 1;
                    if (Double.IsNaN(overallFP))
                    {
                        // An empty product shows 100 here, where the PCB report shows 0.
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Normal-batch defect rows for the defect tables and the per-product blocks.
                DataTable dtDefectWiseRecords = objNormalBatchRecordADO.GetNormalTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtRecords, dtDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);

                // The cursor is reset before the raw-data sheet is written.
                Cursor = Cursors.Default;

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtRecords, dtDefectWiseRecords, excell_app, fileName, sResultField, sDateField);

                // Saves the workbook; this line is skipped if an earlier step throws.
                excell_app.closeApp(fullPath,fileName);
                #endregion
                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Error during report generation.");
            }
            // The form is enabled again whether or not the report succeeded.
            this.Enabled = true;
        }

        #endregion

        #region RAMP TEST REPORT

        /// <summary>
        /// Ramp report. It follows the calibration pattern, adds a list of skipped devices below
        /// the last table and uses the skipped-device table in place of the defect table on the
        /// raw-data sheet.
        /// </summary>
        private void btnRampTestReport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                // Ramp rows are bucketed by their start time and judged by ramp_test_result.
                String sDateField = "ramp_test_start_time";
                String sResultField = "ramp_test_result";

                String fileName = "RampTest";
                String sDeviceType = "RAMP";


                #region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);


                // Layout reset for this workbook.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // Ramp records for the window; they must have non-null start times and results for
                // the casts below.
                DataTable dtRecords = objRampTestRecordADO.GetRampTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : ", "", "", "", tableHorizontalHeaderForeColor);
                double target = JobCardConstants.Target / 100d;
                excell_app.addData(reportTargetX, reportTargetY + 1, Convert.ToString(target), "", "", JobCardConstants.strPercentageFormate, headerForeColor);
                #endregion

                #region REPORT HEADER
                int row = 6
                   , column = defaultColumn;

                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                // Row 7 header, fixed data rows 8 to 20.
                GenerateFpyAllProduct(dtRecords, row, sDateField, sResultField);



                row = 23;
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                // Per-product grid columns 3, 5, 7 and so on, filled from row 26.
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            // Truncating integer percentage: 9 passes out of 10 gives 90.
                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    // An empty product shows 100 in this report.
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Ramp defect rows feed the defect tables and the per-product blocks.
                DataTable dtDefectWiseRecords = objRampTestRecordADO.GetRampTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtRecords, dtDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                // Keeps the last row written so that the skipped-device list can follow it.
                int iLookRow = GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);


                // Skipped devices come from their own query. Besides the list under the tables,
                // they are passed to GenerateCommonTable in place of the defect rows, so the
                // raw-data sheet's "Defects :" section lists them.
                DataTable dtSkiped = objRampTestRecordADO.GetRampTestSkipedRecords(startDateTime, endDateTime);
                GenerateSkipedRecords(iLookRow, dtSkiped);

                // The cursor is reset before the raw-data sheet is written.
                Cursor = Cursors.Default;

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtRecords, dtSkiped, excell_app, fileName, sResultField, sDateField);

                // Saves the ramp workbook.
                excell_app.closeApp(fullPath,fileName);
                #endregion
                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Error during report generation.");
            }
            // The form is enabled again after either outcome.
            this.Enabled = true;
        }

        #region SKIPED DEVICE REPORT
        /// <summary>
        /// Lists skipped devices below the last table. Nothing is written for an empty table.
        /// Otherwise a title goes two rows below iLastRow, followed by a header row with three
        /// fixed column names, a blank row, and one row per device in columns 2 to 4.
        /// </summary>
        private void GenerateSkipedRecords(int iLastRow, DataTable objDataTable)
        {
            if (objDataTable.Rows.Count > 0)
            {
                // defaultColumn (2) is used here as a row offset, so the title sits two rows below
                // the last row written.
                iLastRow = iLastRow + defaultColumn;

                iColumn = defaultColumn;
                excell_app.addData(iLastRow, defaultColumn, "Skiped Device Records", "", "", "", tableMainHeaderForeColor);
                iLastRow = iLastRow + 1;

                excell_app.addData(iLastRow, iColumn++, "test_record_id", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iLastRow, iColumn++, "device_type", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(iLastRow, iColumn++, "internal_serial_number", "", "", "", tableHorizontalHeaderForeColor);

                // Incremented again before each device, so one blank row separates the header from
                // the first device.
                iLastRow = iLastRow + 1;
                iColumn = defaultColumn;
                for (int i = 0; i < objDataTable.Rows.Count; i++)
                {

                    // Convert.ToInt32 on the qualified id column; a DBNull value there throws and
                    // ends the report in the handler's catch.
                    int id = Convert.ToInt32(objDataTable.Rows[i]["lmview_id_mapping.lmview_test_record_id"]);
                    string device_type = Convert.ToString(objDataTable.Rows[i]["device_type"]);
                    string internan_serial = Convert.ToString(objDataTable.Rows[i]["internal_serial_number"]);

                    iLastRow = iLastRow + 1;
                    iColumn = defaultColumn;
                    excell_app.addData(iLastRow, iColumn++, id.ToString(), "", "", "", tableDataForeColor);
                    excell_app.addData(iLastRow, iColumn++, device_type, "", "", "", tableDataForeColor);
                    excell_app.addData(iLastRow, iColumn++, internan_serial, "", "", "", tableDataForeColor);
                }
            }
        }
        #endregion
        #endregion

        #region 7 DAY TEST REPORT

        /// <summary>
        /// 7-day report. Like the ramp report, it lists skipped devices below the tables and puts
        /// them on the raw-data sheet in place of the defects.
        /// </summary>
        private void btn7dayTestReport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                // 7-day rows are bucketed by their start time and judged by day7_result.
                String sDateField = "day7_test_start_time";
                String sResultField = "day7_result";

                String fileName = "Day7Test";
                String sDeviceType = "7 Day";


                #region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);


                // Layout reset for this workbook.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // 7-day records for the window.
                DataTable dtRecords = obj_7dayTestRecordADO.Get7dayTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : ", "", "", "", tableHorizontalHeaderForeColor);
                double target = JobCardConstants.Target / 100d;
                excell_app.addData(reportTargetX, reportTargetY + 1, Convert.ToString(target), "", "", JobCardConstants.strPercentageFormate, headerForeColor);
                #endregion

                #region REPORT HEADER
                int row = 6
                   , column = defaultColumn;

                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                // Row 7 header, fixed data rows 8 to 20.
                GenerateFpyAllProduct(dtRecords, row, sDateField, sResultField);



                row = 23;
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                // Per-product grid columns 3, 5, 7 and so on, filled from row 26.
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            // Truncating integer percentage: 1 pass out of 3 gives 33.
                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    // An empty product shows 100 in this report.
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    // Month labels go in column 2, rows 26 to 38, in the horizontal-header colour.
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
                }

                #endregion

                // 7-day defect rows for the defect tables and the per-product blocks.
                DataTable dtDefectWiseRecords = obj_7dayTestRecordADO.Get7dayTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtRecords, dtDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                // The last row written, where the skipped-device list is placed below.
                int iLookRow = GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);

                // Skipped 7-day devices, listed under the tables and on the raw-data sheet.
                DataTable dtSkiped = obj_7dayTestRecordADO.Get7dayTestSkipedRecords(startDateTime, endDateTime);
                GenerateSkipedRecords(iLookRow, dtSkiped);

                // The cursor is reset before the raw-data sheet is written.
                Cursor = Cursors.Default;

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtRecords, dtSkiped, excell_app, fileName, sResultField, sDateField);

                // Saves the 7-day workbook.
                excell_app.closeApp(fullPath,fileName);
                #endregion
                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Error during report generation.");
            }
            // The form is enabled again after either outcome.
            this.Enabled = true;
        }
        #endregion

        #region RANDOM UNRELATED METHODS

        /// <summary>
        /// Attached to the form's Load event in the designer and has no body.
        /// </summary>
        private void GenerateTestReport_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Generates all five reports in one run, in the order job card, calibration, normal batch,
        /// ramp and 7-day, and writes every workbook to the directory created for the first. The
        /// button wired to it is hidden in the designer. The later four reports omit the title and
        /// the overall-FPY heading, no report here writes section numbers, and each target is a
        /// single text cell. An exception in any report stops the ones after it.
        /// </summary>
        private void btnAllReports_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                Cursor = Cursors.WaitCursor;
                #region Jobcard

                String sDateField = "test_pass_date";
                String sResultField = "test_result";

                String fileName = "Jobcard";
                String sDeviceType = "PCB";


                #region CREATE EXCEL OBJECT

                excell_app = new ExcelDoc();
                // The only CreateDirectory call in this method; the later reports reuse fullPath.
                string fullPath = excell_app.CreateDirectory();
                excell_app.openApp(fullPath, fileName);


                // The first of five resets, one after each new ExcelDoc.
                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                DataTable dtJobcardRecords = objJobcardTestRecordADO.GetJobCardRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                // The target is shown as text in one cell, for example "Target : 99%", rather than
                // as a percentage value in the next cell.
                excell_app.addData(reportTargetX, reportTargetY, "Target : " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                #endregion

                #region REPORT HEADER
                int row = 6
                   , column = defaultColumn;

                excell_app.addHeader(reportHederX, reportHederY, "First Pass Yield (FPY) at LM " + sDeviceType + " Testing in the year " + startYear.ToString() + "-" + Convert.ToString(startYear + 1).Substring(2, 2) + " upto " + endDateTime.ToString(strMonthFormat), "", "", "", tableResultDataForeColor);
                excell_app.addData(row, column++, "FPY over all LM Products", "", "", "", tableMainHeaderForeColor);

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                // Row 7 header; the method's data rows are fixed at 8 to 20.
                GenerateFpyAllProduct(dtJobcardRecords, row, sDateField, sResultField);



                row = 23;
                Array arrAllProducts = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                int productFPYRow = row;
                int productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    // Unlike the PCB handler, this loop does not stop at the current month.
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtJobcardRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtJobcardRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    // An empty product shows 100 here, where the single PCB handler writes 0.
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableHorizontalHeaderForeColor);
                }

                #endregion

                DataTable dtDefectWiseRecords = objJobcardTestRecordADO.GetJobCardDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtJobcardRecords, dtDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtDefectWiseRecords, sDateField);

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtJobcardRecords, dtDefectWiseRecords, excell_app, fileName, sResultField, sDateField);

                // The job-card workbook is closed before the next one is opened in the same
                // directory.
                excell_app.closeApp(fullPath, fileName);

                #endregion

                #endregion

                #region Calibration

                sDateField = "calibration_start_time";
                sResultField = "calibration_result";

                fileName = "CalibrationTest";

                # region CREATE EXCEL OBJECT

                // A new ExcelDoc per report, with setDefaultParameters right after it, so each
                // workbook starts from the initial layout rows.
                excell_app = new ExcelDoc();
                excell_app.openApp(fullPath, fileName);

                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                DataTable dtCalibrationRecords = objCalibrationTestRecordADO.GetCalibrationRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                #endregion

                #region REPORT HEADER
                // row is set to 6 only so that the increment below gives 7, the header row
                // GenerateFpyAllProduct expects; no heading is written at row 6 in this pass.
                row = 6
                   ; column = defaultColumn;

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                GenerateFpyAllProduct(dtCalibrationRecords, row, sDateField, sResultField);



                row = 23;
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                productFPYRow = row;
                productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                // arrAllProducts from the job-card section is reused, since the product list is
                // the same for every report.
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtCalibrationRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtCalibrationRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    // The initial 100 is replaced on the next line; an empty product is still
                    // caught by the NaN check below.
                    double overallFP = 100;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Calibration defect rows for the defect tables.
                DataTable dtCalibrationDefectWiseRecords = objCalibrationTestRecordADO.GetCalibrationDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtCalibrationRecords, dtCalibrationDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtCalibrationDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtCalibrationDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtCalibrationDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtCalibrationDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtCalibrationDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtCalibrationDefectWiseRecords, sDateField);


                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtCalibrationRecords, dtCalibrationDefectWiseRecords, excell_app, fileName, sResultField, sDateField);

                // Saves the calibration workbook into the shared directory.
                excell_app.closeApp(fullPath, fileName);
                #endregion
                #endregion

                #region Normal Batch
                sDateField = "normal_batch_start_time";
                sResultField = "normal_batch_result";

                fileName = "NormalBatchTest";


                #region CREATE EXCEL OBJECT

                // Fresh workbook and layout reset for the normal-batch report.
                excell_app = new ExcelDoc();
                excell_app.openApp(fullPath, fileName);

                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // Normal-batch rows for the same window as the other reports.
                DataTable dtNormalRecords = objNormalBatchRecordADO.GetNormalTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                #endregion

                #region REPORT HEADER
                // Row 7 is again passed to GenerateFpyAllProduct after the increment.
                row = 6
                   ; column = defaultColumn;

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                GenerateFpyAllProduct(dtNormalRecords, row, sDateField, sResultField);



                row = 23;
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                productFPYRow = row;
                productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtNormalRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtNormalRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Normal-batch defect rows for the defect tables.
                DataTable dtObjNormalTestDefectRecords = objNormalBatchRecordADO.GetNormalTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtNormalRecords, dtObjNormalTestDefectRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtObjNormalTestDefectRecords, sDateField);
                GenerateDefectProductWiseReport(dtObjNormalTestDefectRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtObjNormalTestDefectRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtObjNormalTestDefectRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtObjNormalTestDefectRecords, sDateField);
                GenerateDefectInjectionStageProductWiseReport(dtObjNormalTestDefectRecords, sDateField);

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtNormalRecords, dtObjNormalTestDefectRecords, excell_app, fileName, sResultField, sDateField);

                // Saves the normal-batch workbook.
                excell_app.closeApp(fullPath, fileName);
                #endregion


                #endregion

                #region Ramp

                sDateField = "ramp_test_start_time";
                sResultField = "ramp_test_result";

                fileName = "RampTest";


                # region CREATE EXCEL OBJECT

                // Fresh workbook and layout reset for the ramp report.
                excell_app = new ExcelDoc();
                excell_app.openApp(fullPath, fileName);

                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // Ramp rows for the same window.
                DataTable dtRampRecords = objRampTestRecordADO.GetRampTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                #endregion

                #region REPORT HEADER
                row = 6
                   ; column = defaultColumn;

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                GenerateFpyAllProduct(dtRampRecords, row, sDateField, sResultField);



                row = 23;
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                productFPYRow = row;
                productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtRampRecords.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtRampRecords.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // Ramp defect rows for the defect tables.
                DataTable dtRampDefectWiseRecords = objRampTestRecordADO.GetRampTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtRampRecords, dtRampDefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtRampDefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtRampDefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtRampDefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtRampDefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtRampDefectWiseRecords, sDateField);
                // The last row written, which places the skipped-device list.
                int iLook = GenerateDefectInjectionStageProductWiseReport(dtRampDefectWiseRecords, sDateField);


                // dtSkiped is declared here and reused by the 7-day section below.
                DataTable dtSkiped = objRampTestRecordADO.GetRampTestSkipedRecords(startDateTime, endDateTime);
                GenerateSkipedRecords(iLook, dtSkiped);

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtRampRecords, dtSkiped, excell_app, fileName, sResultField, sDateField);

                // Saves the ramp workbook.
                excell_app.closeApp(fullPath, fileName);
                #endregion

                #endregion

                #region 7 Day

                sDateField = "day7_test_start_time";
                sResultField = "day7_result";

                fileName = "Day7Test";


                # region CREATE EXCEL OBJECT

                // Fresh workbook and layout reset for the 7-day report.
                excell_app = new ExcelDoc();
                excell_app.openApp(fullPath, fileName);

                setDefaultParameters();

                #endregion

                #region BASIC DETAILS

                // 7-day rows for the same window.
                DataTable dtDay7Records = obj_7dayTestRecordADO.Get7dayTestRecordForMonthAndYear(startDateTime, endDateTime);

                excell_app.addData(dateHeaderRow, dateHeaderRow, "Date :", "", "", "", tableHorizontalHeaderForeColor);
                excell_app.addData(dateHeaderRow, dateHeaderRow + 1, DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT), "", "", strExcelDateFormat, headerForeColor);

                #region TARGET
                excell_app.addData(reportTargetX, reportTargetY, "Target : " + JobCardConstants.Target.ToString() + "%", "", "", "", tableHorizontalHeaderForeColor);
                #endregion

                #region REPORT HEADER
                row = 6
                   ; column = defaultColumn;

                #endregion

                #endregion

                #region TEST WISE FPY

                row++;

                GenerateFpyAllProduct(dtDay7Records, row, sDateField, sResultField);



                row = 23;
                column = defaultColumn;

                excell_app.addData(row, column++, "FPY% by LM PCB/Product", "", "", "", tableMainHeaderForeColor);


                row++;
                column = 2;
                excell_app.addData(row, column++, "Months (" + startYear.ToString() + " - " + (startYear + 1).ToString() + ")", "", "", "", tableHorizontalHeaderForeColor);

                productFPYRow = row;
                productFPYRowTested = productFPYRow + 1;

                #region CALCULATIONS
                for (int j = 0; j < arrAllProducts.Length; j++)
                {
                    string strProductName = CommonFunctions.GetEnumDescription((JobCardConstants.enumProducts)arrAllProducts.GetValue(j));
                    excell_app.addData(productFPYRow, column, strProductName, "", "", "", tableHorizontalHeaderForeColor);
                    excell_app.addData(productFPYRowTested, column, arrAllProducts.GetValue(j).ToString(), "", "", "", tableHorizontalHeaderForeColor);
                    row = 25;
                    double overallTested = 0;
                    double OverAllFP = 0;
                    for (int i = 0; i < arrIntMonths.Length; i++)
                    {
                        var rowsTestRecords = from dr in dtDay7Records.Rows.Cast<DataRow>()
                                              where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                              && ((string)dr["device_type"] == strProductName)
                                              select dr;

                        var FPRows = from dr in dtDay7Records.Rows.Cast<DataRow>()
                                     where (((DateTime)dr[sDateField]).Month == arrIntMonths[i])
                                     && ((string)dr["device_type"] == strProductName)
                                     && ((bool)dr[sResultField])
                                     select dr;

                        row++;
                        if (rowsTestRecords.Count() > 0)
                        {
                            overallTested += rowsTestRecords.Count();
                            OverAllFP += FPRows.Count();
                            int productTotalFP = 0;

                            productTotalFP = (FPRows.Count() * 100) / rowsTestRecords.Count();

                            excell_app.addData(row, column, productTotalFP.ToString(), "", "", "", tableResultDataForeColor);
                        }
                    }

                    double overallFP = 0;
                    overallFP = (OverAllFP * 100) / overallTested;

                    row = 25 + arrIntMonths.Length + 1;
                    if (Double.IsNaN(overallFP))
                    {
                        excell_app.addData(row, column++, "100", "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);
                    }
                    else
                        excell_app.addData(row, column++, overallFP.ToString(), "", "", JobCardConstants.strDoubleFormate, tableDataForeColor);


                    row++;
                    column++;
                }
                #endregion

                #region TEST FPY PER ALL PRODUCT VERTICAL MONTH HEADER
                column = defaultColumn;
                row = 26;
                for (int i = 0; i < arrStrMonths.Length; i++)
                {
                    excell_app.addData(row++, column, arrStrMonths[i], "", "", "", tableVarticalHeaderForeColor);
                }

                #endregion

                // 7-day defect rows for the defect tables.
                DataTable dtDay7DefectWiseRecords = obj_7dayTestRecordADO.Get7dayTestDefectRecords(startDateTime, endDateTime);

                GenerateProductWiseReport(dtDay7Records, dtDay7DefectWiseRecords, sDateField, sResultField);

                GenerateDefectWiseReport(dtDay7DefectWiseRecords, sDateField);
                GenerateDefectProductWiseReport(dtDay7DefectWiseRecords, sDateField);
                GenerateDefectCategoryWiseReport(dtDay7DefectWiseRecords, sDateField);
                GenerateDefectCategoryProductWiseReport(dtDay7DefectWiseRecords, sDateField);
                GenerateDefectInjectionStageWiseReport(dtDay7DefectWiseRecords, sDateField);
                // The last row written, which places the 7-day skipped-device list.
                int iLookRow = GenerateDefectInjectionStageProductWiseReport(dtDay7DefectWiseRecords, sDateField);

                // Reassigns the table declared in the ramp section.
                dtSkiped = obj_7dayTestRecordADO.Get7dayTestSkipedRecords(startDateTime, endDateTime);
                GenerateSkipedRecords(iLookRow, dtSkiped);

                // GENERATE COMMON SHEET
                GenerateCommonTable(fullPath, dtDay7Records, dtSkiped, excell_app, fileName, sResultField, sDateField);
                // The cursor is restored only at the end of the whole run; after an exception it
                // is not reset here.
                Cursor = Cursors.Default;

                excell_app.closeApp(fullPath, fileName);
                #endregion

                #endregion

                // Reports the single directory that holds all five workbooks.
                MessageBox.Show("Report generated successfully.\nLocation = " + fullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Error during report generation.");
            }
            // Runs after success or failure so the form is usable again.
            this.Enabled = true;

        }

        #endregion


    }
}
