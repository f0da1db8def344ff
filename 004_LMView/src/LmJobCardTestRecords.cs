/*
 * Shows the ramp, 7-day and calibration test rows linked to one basic test record in three
 * read-only grids and exports any of them to a CSV file. The constructor loads each list through
 * its ADO class and, for each list, either binds it to its grid and shows its export button, or
 * hides the button and shows the "no data" label. Each export button copies its grid into a
 * DataTable with DataGridView2DataTable and hands it to UploadDataTableToExcel. That method builds
 * a timestamped name in a per-test folder under JobCardConstants.CsvFilePath, adds a version
 * suffix when a file with that base name already exists, and writes the table without its first
 * column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
    public partial class LmJobCardTestRecords : Form
    {
        
        /// <summary>
        /// lm_test_record_id keys every query; storeId is only shown in the heading.
        /// </summary>
        public LmJobCardTestRecords(int lm_test_record_id,String storeId)
        {
            InitializeComponent();

            com.dalrodor.lmview.ado.JobcardTestRecordADO objJobcardTestRecordADO = new com.dalrodor.lmview.ado.JobcardTestRecordADO();
            List <com.dalrodor.lmview.ado.JobcardTestRecord> objJobcardTestRecordLst = objJobcardTestRecordADO.GetBasicTestRecord(lm_test_record_id);

            lblId.Text = storeId;

            List<com.dalrodor.lmview.ado.RampTestRecord> rampTestsLst = new List<com.dalrodor.lmview.ado.RampTestRecord>();
            com.dalrodor.lmview.ado.RampTestRecordADO objRampTestRecordADO = new com.dalrodor.lmview.ado.RampTestRecordADO();

            List<com.dalrodor.lmview.ado._7dayTestRecord> _7dayTestsLst = new List<com.dalrodor.lmview.ado._7dayTestRecord>();
            com.dalrodor.lmview.ado._7dayTestRecordADO objDayTestRecordADO = new com.dalrodor.lmview.ado._7dayTestRecordADO();

            List<com.dalrodor.lmview.ado.CalibrationTestRecord> calibrationTestsLst = new List<com.dalrodor.lmview.ado.CalibrationTestRecord>();
            com.dalrodor.lmview.ado.CalibrationTestRecordADO objCalibrationTestRecordADO = new com.dalrodor.lmview.ado.CalibrationTestRecordADO();
            rampTestsLst = objRampTestRecordADO.GetAllRampTestRecordForBasicTestRecord(lm_test_record_id);
            _7dayTestsLst = objDayTestRecordADO.GetAllday7TestRecordForBasicTestRecord(lm_test_record_id);
            calibrationTestsLst = objCalibrationTestRecordADO.GetAllCalibrationTestRecordForBasicTestRecord(lm_test_record_id);

            // An empty list leaves the grid unbound, so its export button is hidden and the "no
            // data" label shown instead.
            if (rampTestsLst.Count == 0)
            {
                btnExportRampTestRecordsToCSV.Visible = false;
                lblNoDataForRampTest.Visible = true;
            }
            else
            {
                btnExportRampTestRecordsToCSV.Visible = true;
                lblNoDataForRampTest.Visible = false;
                // Binding the list lets the grid generate its columns from the record type's
                // public properties, which become the exported CSV columns.
                datagridRampTestData.DataSource = rampTestsLst;

            }

            if (_7dayTestsLst.Count == 0)
            {
                btnExport7dayTestRecordsToCSV.Visible = false;
                lblNoDataFor7DayTest.Visible = true;
            }
            else
            {
                btnExport7dayTestRecordsToCSV.Visible = true;
                lblNoDataFor7DayTest.Visible = false;
                datagrid7dayTestData.DataSource = _7dayTestsLst;

            }

            if (calibrationTestsLst.Count == 0)
            {
                btnExportCalibrationTestRecordsToCSV.Visible = false;
                lblNoDataForCalibrationTest.Visible = true;
            }
            else
            {
                btnExportCalibrationTestRecordsToCSV.Visible = true;
                lblNoDataForCalibrationTest.Visible = false;
                datagridCalibrationTestData.DataSource = calibrationTestsLst;

            }
        }

        /// <summary>
        /// btnOk is also the form's CancelButton, so Esc closes the form the same way.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LmJobCardTestRecords_Load(object sender, EventArgs e)
        {

        }

        private void btnExportRampTestRecordsToCSV_Click(object sender, EventArgs e)
        {
            DataTable dtTestResult = new DataTable();
            // The table name is not used by the export; only the columns and rows are written.
            dtTestResult = DataGridView2DataTable(datagridRampTestData, "aa");
            UploadDataTableToExcel(dtTestResult, "RampTest", "RampTest");
        }


        /// <summary>
        /// Looks in the folder for files with the given extension whose name before the first
        /// underscore (or whole name, if there is none) equals sPCBID, and reads the single digit
        /// after that underscore. "X_2" yields 2, and "X_12" yields 1 because only one character is
        /// parsed. iVersion is overwritten at each match, so the result comes from the last
        /// matching file GetFiles lists; 0 when nothing matches.
        /// </summary>
        private int getMaxVersion(string sPCBID, string foldername, string fileExtention)
        {

            string[] sfileNames = System.IO.Directory.GetFiles(JobCardConstants.CsvFilePath + foldername + "\\", "*." + fileExtention);
            int iVersion = 0;
            string filename = "";
            foreach (string f in sfileNames)
            {
                string sfname = System.IO.Path.GetFileNameWithoutExtension(f);
                if (sfname.IndexOf("_") > 0)
                    filename = sfname.Substring(0, sfname.IndexOf("_"));
                else
                {
                    filename = sfname;
                }

                if (sPCBID == filename)
                {
                    try
                    {
                        // For a match with no underscore IndexOf is -1, so Substring throws and
                        // the empty catch skips the file; a non-digit after the underscore is
                        // skipped the same way through Int32.Parse.
                        string version = sfname.Substring(sfname.IndexOf("_"));
                        if (version != "")
                        {
                            int iver = Int32.Parse(sfname.Substring(sfname.IndexOf("_") + 1, 1));
                            iVersion = iver;
                        }
                    }
                    catch
                    {

                    }
                }
            }

            return iVersion;
        }

        /// <summary>
        /// True as soon as any file's base name, cut at its first underscore, equals sPCBID. An
        /// underscore at position 0 is not treated as a separator, so "_x" is compared whole.
        /// </summary>
        private bool isAvailable(string sPCBID, string foldername, string fileExtention)
        {
            bool isFNameAvailable = false;
            string[] sfileNames = System.IO.Directory.GetFiles(JobCardConstants.CsvFilePath + foldername + "\\", "*." + fileExtention);

            foreach (string f in sfileNames)
            {
                string sfname = System.IO.Path.GetFileNameWithoutExtension(f);
                if (sfname.IndexOf("_") > 0)
                {
                    sfname = sfname.Substring(0, sfname.IndexOf("_"));
                }
                if (sPCBID == sfname)
                    return true;
            }

            return isFNameAvailable;
        }

        /// <summary>
        /// Builds a table with one string column per grid column, named after the grid column's
        /// Name, and copies every cell as text, with null cells becoming "". Rows are then padded
        /// with cells of two spaces up to minRow; the callers here leave minRow at 0, so no padding
        /// is added.
        /// </summary>
        public DataTable DataGridView2DataTable(DataGridView dgv, string tblName, int minRow = 0)
        {
            // Create a empty DataTable with columns of DataGridView
            DataTable dt = new DataTable(tblName);
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                DataColumn dc = new DataColumn(col.Name.ToString());
                dt.Columns.Add(dc);
            }

            // Add rows to DataTable
            for (int t = 0; t < dgv.Rows.Count; t++)
            {
                DataGridViewRow row = dgv.Rows[t];
                DataRow dr = dt.NewRow();
                for (int s = 0; s < dgv.Columns.Count; s++)
                {
                    dr[s] = row.Cells[s].Value == null ? "" : row.Cells[s].Value.ToString();
                }
                dt.Rows.Add(dr);
            }

            // Add empty rows to the specified minimum row count
            for (int t = dgv.Rows.Count; t < minRow; t++)
            {
                DataRow dr = dt.NewRow();
                for (int s = 0; s < dt.Columns.Count; s++)
                {
                    dr[s] = "  ";
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void UploadDataTableToExcel(DataTable objDataTable, string sFilename, string foldername)
        {
            try
            {
                // The name uses day, month, year, hour, minute and second: day 5, month 3, hour 9,
                // minute 4, second 7 give "RampTest5-3-<year>-9-4-7".
                DateTime now = DateTime.Now;
                sFilename = sFilename + now.Day.ToString() + "-" + now.Month.ToString() + "-" + now.Year.ToString() + "-" + now.Hour.ToString() + "-" + now.Minute.ToString() + "-" + now.Second.ToString();

                // Names only change once a second, so two exports in the same second would
                // collide. Trace: with "Name" present, getMaxVersion returns 0 and the new file is
                // "Name_1"; with "Name" and "Name_1" present it returns 1 and the new file is
                // "Name_2".
                if (isAvailable(sFilename, foldername, "csv"))
                {

                    int ver = getMaxVersion(sFilename, foldername, "csv") + 1;
                    try
                    {
                        sFilename = sFilename + "_" + ver.ToString();
                    }
                    catch (Exception ex)
                    {

                        MessageBox.Show("File not found.\n" + ex.Message, "Error");
                        this.Close();
                        return;
                    }
                }
                string strFilePath = JobCardConstants.CsvFilePath + foldername + "\\" + sFilename + ".csv";
                // The false argument makes StreamWriter overwrite any file already at this path
                // instead of appending.
                StreamWriter wr = new StreamWriter(strFilePath, false);
                int columnCount = objDataTable.Columns.Count;

                // Write column headers
                for (int i = 1; i < columnCount; i++)
                {
                    wr.Write(objDataTable.Columns[i].ColumnName + ",");
                }
                wr.Write(wr.NewLine);

                // Write rows
                foreach (DataRow dr in objDataTable.Rows)
                {
                    for (int i = 1; i < columnCount; i++)
                    {
                        // A DBNull cell leaves its field empty, but its separator is still written
                        // so the later columns stay aligned.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            wr.Write(dr[i].ToString());
                        }

                        // Commas go only between fields: with 4 columns, fields 1 to 3 are written
                        // with 2 commas per row.
                        if (i < columnCount - 1)
                        {
                            wr.Write(",");
                        }
                    }
                    wr.Write(wr.NewLine);
                }
                wr.Close();

                MessageBox.Show("File saved at location ... \n " + strFilePath);
            }
            catch
            {
                MessageBox.Show("File not saved.");
            }
        }

        private void btnExport7dayTestRecordsToCSV_Click(object sender, EventArgs e)
        {
            DataTable dtTestResult = new DataTable();
            // Same export path as the ramp grid, written to the 7dayTest folder with the 7dayTest
            // prefix.
            dtTestResult = DataGridView2DataTable(datagrid7dayTestData, "aa");
            UploadDataTableToExcel(dtTestResult, "7dayTest", "7dayTest");
        }

        private void btnExportCalibrationTestRecordsToCSV_Click(object sender, EventArgs e)
        {
            DataTable dtTestResult = new DataTable();
            // Same export path as the ramp grid, written to the Calibration folder with the
            // Calibration prefix.
            dtTestResult = DataGridView2DataTable(datagridCalibrationTestData, "aa");
            UploadDataTableToExcel(dtTestResult, "Calibration", "Calibration");
        }


    }
}
