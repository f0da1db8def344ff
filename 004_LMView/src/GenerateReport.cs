/*
 * Collects the report options, then on Generate builds a report engine for the chosen format,
 * fills it with the batch's tables and the options, and writes the bytes it returns to a file
 * picked in a save dialog. The tables and filter window are fixed at construction. Header and
 * footer come from a HeaderFooter dialog that lives as long as this one and is read only when
 * Generate is pressed. Several settings are written into static fields of ReportConstants and
 * Header_Footer before the engine runs, so they stay set after this dialog closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LMView.Class;
using AuditTrail;

namespace LMView
{
    /// <summary>
    /// The report dialog of the toolbar's "PDF Report": the title, company, sections, activation
    /// energy, observation and conclusion are chosen here, and the report engine (Class.PDFReport,
    /// CSVReport or HTMLReport) writes the loaded batch's tables into the file chosen.
    /// </summary>
    public class GenerateReport : Form
    {
        /// <summary>
        /// Taken as passed in. The batch and MKT tables are converted into new tables for the
        /// engine; the others are handed over as they are.
        /// </summary>
        private LittleMasterDataTable littleMasterDataTable;
        private AlarmDataTable dtAlarmDataTable;
        private DataTable dtBatchAlarmDataTable;
        private ChannelDataTable dtChannelDataTable;
        private MKTDataTable dtMKTDataTable;
        private DataTable dtDataTagDataTable;
        private TagDataTable dtTagDataTable;
        private LittleMasterFileData littleMasterFileData;
        /// <summary>
        /// Cast by its int value both to ReportConstants.ReportFormat and to an index into the
        /// save-dialog filters, so its values must follow the order csv, pdf, html.
        /// </summary>
        private Constants.ReportFormat reportFormat;
        private Constants.enumDataUnit strTempType, strRHType;
        private DateTime filterMinDateTime, filterMaxDateTime;

        private TextBox txtReportTitle, txtCompanyName, txtActivationEnergy, txtObservation, txtConclusion;
        private CheckedListBox lstSections;
        private Button btnGenerate, btnCancel, btnHeaderFooter;
        /// <summary>
        /// Created once with the dialog, so choices made in it persist across repeated clicks of
        /// Header / Footer and are read only at generate time.
        /// </summary>
        private HeaderFooter frmHeaderFooter = new HeaderFooter();

        public GenerateReport(LittleMasterDataTable littleMasterDataTable, AlarmDataTable dtAlarmDataTable, DataTable dtBatchAlarmDataTable,
            ChannelDataTable dtChannelDataTable, MKTDataTable dtMKTDataTable, DataTable dtDataTagDataTable, TagDataTable dtTagDataTable,
            LittleMasterFileData littleMasterFileData, Constants.ReportFormat reportFormat, Constants.enumDataUnit strTempType,
            Constants.enumDataUnit strRHType, DateTime filterMinDateTime, DateTime filterMaxDateTime)
        {
            this.littleMasterDataTable = littleMasterDataTable;
            this.dtAlarmDataTable = dtAlarmDataTable;
            this.dtBatchAlarmDataTable = dtBatchAlarmDataTable;
            this.dtChannelDataTable = dtChannelDataTable;
            this.dtMKTDataTable = dtMKTDataTable;
            this.dtDataTagDataTable = dtDataTagDataTable;
            this.dtTagDataTable = dtTagDataTable;
            this.littleMasterFileData = littleMasterFileData;
            this.reportFormat = reportFormat;
            this.strTempType = strTempType;
            this.strRHType = strRHType;
            this.filterMinDateTime = filterMinDateTime;
            this.filterMaxDateTime = filterMaxDateTime;
            InitializeComponent();
        }

        /// <summary>
        /// Title and company default to appSettings, or to empty when the key is missing. Sections
        /// are listed by title, all checked, with one entry per title even when two report types
        /// share it. For CSV the sections, observation and conclusion boxes are disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Generate " + ReportConstants.GetEnumDescription((ReportConstants.ReportFormat)(int)reportFormat);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(460, 470);

            txtReportTitle = AddField("Report Title", 12, ConfigurationManager.AppSettings[Constants.REPORT_TITLE_KEY] ?? "");
            txtCompanyName = AddField("Company Name", 42, ConfigurationManager.AppSettings[Constants.COMPANY_NAME_KEY] ?? "");
            txtActivationEnergy = AddField("Activation Energy (kJ/mol)", 72, "83.144");

            this.Controls.Add(new Label { Text = "Sections", Location = new Point(12, 105), AutoSize = true });
            lstSections = new CheckedListBox { Location = new Point(170, 102), Size = new Size(275, 140), CheckOnClick = true };
            foreach (ReportConstants.ReportType reportType in Constants.GetReportTypesInSequence())
            {
                if (!lstSections.Items.Contains(ReportConstants.getReportTitle(reportType)))
                    lstSections.Items.Add(ReportConstants.getReportTitle(reportType), true);
            }
            this.Controls.Add(lstSections);

            txtObservation = AddField("Observation", 252, "");
            txtObservation.Multiline = true;
            txtObservation.Height = 70;
            txtConclusion = AddField("Conclusion", 330, "");
            txtConclusion.Multiline = true;
            txtConclusion.Height = 70;
            lstSections.Enabled = txtObservation.Enabled = txtConclusion.Enabled = reportFormat != Constants.ReportFormat.CSV;

            btnGenerate = new Button { Text = "Generate", Location = new Point(270, 425), Size = new Size(85, 28) };
            btnGenerate.Click += new EventHandler(btnGenerate_Click);
            btnCancel = new Button { Text = "Cancel", Location = new Point(360, 425), Size = new Size(85, 28), DialogResult = DialogResult.Cancel };
            btnHeaderFooter = new Button { Text = "Header / Footer...", Location = new Point(12, 425), Size = new Size(120, 28) };
            btnHeaderFooter.Click += (s, e) => frmHeaderFooter.ShowDialog(this);
            this.Controls.Add(btnHeaderFooter);
            this.Controls.Add(btnGenerate);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnGenerate;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// Places the label at top + 3 beside a 275 px box at x 170, matching the other rows.
        /// </summary>
        private TextBox AddField(string label, int top, string value)
        {
            this.Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
            TextBox textBox = new TextBox { Location = new Point(170, top), Width = 275, Text = value };
            this.Controls.Add(textBox);
            return textBox;
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            double activationEnergy;
            // A non-numeric energy stops here, before the save dialog opens.
            if (!double.TryParse(txtActivationEnergy.Text, out activationEnergy))
            {
                MyMessageBox.ShowBox("Activation Energy value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            List<ReportConstants.ReportType> sections = new List<ReportConstants.ReportType>();
            // Titles map back to report types in list order, which is the order
            // Constants.GetReportTypesInSequence gave.
            foreach (object item in lstSections.CheckedItems)
                sections.Add(ReportConstants.getReportType(item.ToString()));

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string[] filters = { "csv files (*.csv)|*.csv", "pdf files (*.pdf)|*.pdf", "html files (*.html)|*.html" };
            saveFileDialog.Filter = filters[(int)reportFormat];
            saveFileDialog.RestoreDirectory = true;
            // Cancel or an empty name returns with this dialog still open.
            if (saveFileDialog.ShowDialog() != DialogResult.OK || saveFileDialog.FileName == "")
                return;

            ReportGenerator reportGenerator = CreateReportGenerator(txtReportTitle.Text, txtCompanyName.Text, activationEnergy, sections, txtObservation.Text, txtConclusion.Text);
            byte[] report = reportGenerator.GenerateReport();
            // A null result writes no file and keeps the dialog open.
            if (report == null)
            {
                MyMessageBox.ShowBox("The report could not be generated.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // File.WriteAllBytes replaces any file already at that path.
            File.WriteAllBytes(saveFileDialog.FileName, report);
            MyMessageBox.ShowBox("Report saved to " + saveFileDialog.FileName, "Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The report engine in this dialog's format, filled with the batch and the choices given:
        /// the LMView template (FORMAT_2) and date format, one stage over the filter window with
        /// the sections in the order given (those the format lacks are left out).
        /// </summary>
        internal ReportGenerator CreateReportGenerator(string reportTitle, string companyName, double activationEnergy,
            List<ReportConstants.ReportType> sections, string observation, string conclusion)
        {
            // The two format enums are matched by int value.
            ReportConstants.ReportFormat format = (ReportConstants.ReportFormat)(int)reportFormat;
            ReportGenerator reportGenerator;
            if (format == ReportConstants.ReportFormat.PDF)
                reportGenerator = new Class.PDFReport();
            else if (format == ReportConstants.ReportFormat.HTML)
                reportGenerator = new Class.HTMLReport();
            else
                reportGenerator = new CSVReport();

            ReportFormat objReportFormat = new ReportFormat();
            objReportFormat.SetReportTemplates(ReportConstants.ReportTemplates.FORMAT_2);
            objReportFormat.SetDateTimeFormat(Constants.DATE_AND_TIME_FORMAT);
            // These fields are static, so each generate overwrites the values left by any earlier
            // report.
            ReportConstants.REPORT_TITLE = reportTitle;
            ReportConstants.COMPANY_NAME = companyName;
            // An empty footer from the dialog keeps the appSettings footer, which is itself empty
            // when the key is missing.
            ReportConstants.FOOTER = ConfigurationManager.AppSettings[Constants.FOOTER_KEY] ?? "";
            // The page header and footer chosen in the HeaderFooter dialog.
            if (frmHeaderFooter.Footer != "")
                ReportConstants.FOOTER = frmHeaderFooter.Footer;
            ReportConstants.HEADER = frmHeaderFooter.Header;
            // A fixed header selects the BLANK header type; otherwise the IMAGE type is used.
            ReportConstants.CurrentHeaderType = frmHeaderFooter.IsFixedHeader ? ReportConstants.HeaderType.BLANK : ReportConstants.HeaderType.IMAGE;
            Header_Footer.GetInstance().IsFixedPageFooterWithReportInfo = frmHeaderFooter.IsFixedFooterWithReportInfo;
            // Only the value 1 means the last page; every other value means all pages.
            Header_Footer.GetInstance().ReportInfoOnPage = frmHeaderFooter.ReportInfoOnPage == 1 ? ReportConstants.ReportInfoOn.LastPage : ReportConstants.ReportInfoOn.AllPage;
            // "-" is used when no user is logged in.
            ReportConstants.sReportGeneratedBy = ApplicationSystem.getCurrentStatus().getLoggedInUser() != null ? ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName() : "-";

            // The first enabled device supplies the readings, tagged data and alarm settings; with
            // no device enabled, those become empty lists.
            List<LMDevice> lstEnabledDevices = littleMasterFileData.getEnableLMDevices();
            reportGenerator.BatchInfo = GetBatchInfo();
            reportGenerator.DeviceInfo = GetDeviceInfo(lstEnabledDevices, companyName);
            reportGenerator.BatchDataTable = GetBatchDataTable(littleMasterDataTable);
            // This is the same table object, not a filtered copy; the filter window is passed
            // separately in dtFilterMinDateTime and dtFilterMaxDateTime.
            reportGenerator.FilteredBatchDataTable = reportGenerator.BatchDataTable;
            reportGenerator.AlarmDataTable = dtAlarmDataTable;
            reportGenerator.BatchAlarmDataTable = dtBatchAlarmDataTable;
            reportGenerator.ChannelDataTable = dtChannelDataTable;
            reportGenerator.MKTDataTable = GetMKTDataTable(dtMKTDataTable);
            reportGenerator.lstEnabledDevice = lstEnabledDevices;
            reportGenerator.lstBatchData1 = lstEnabledDevices.Count > 0 ? lstEnabledDevices[0].BatchData1 : new List<BatchData>();
            reportGenerator.lstTaggedData1 = lstEnabledDevices.Count > 0 ? lstEnabledDevices[0].TaggedData1 : new List<BatchData>();
            reportGenerator.TempAlarmConfig = lstEnabledDevices.Count > 0 ? lstEnabledDevices[0].BatchConfiguration.getlstTempAlarmConfig() : new List<AlarmConfiguration>();
            reportGenerator.RHAlarmConfig = lstEnabledDevices.Count > 0 ? lstEnabledDevices[0].BatchConfiguration.getlstRHAlarmConfig() : new List<AlarmConfiguration>();
            reportGenerator.strTempUnitType = strTempType;
            reportGenerator.strRHUnitType = strRHType;
            reportGenerator.dtFilterMinDateTime = filterMinDateTime;
            reportGenerator.dtFilterMaxDateTime = filterMaxDateTime;
            // Humidity is included when any enabled device has SupportedSensors 'B'.
            reportGenerator.IncludeHumidity = lstEnabledDevices.Exists(d => d.SupportedSensors == 'B');

            // The options are set on the object ReportInputs() returns; nothing is assigned back.
            ReportInputs reportInputs = reportGenerator.ReportInputs();
            reportInputs.ReportTitle = reportTitle;
            reportInputs.CompanyName = companyName;
            reportInputs.ActivityEnergy = activationEnergy;
            reportInputs.IsFixedHeader = frmHeaderFooter.IsFixedHeader;
            reportInputs.IsBatchInfoInReport = true;
            reportInputs.IsDeviceInfoInReport = true;

            // Engines without stage info get no stage, so the chosen sections are not passed to
            // them at all.
            if (reportGenerator.GetStageInfo() != null)
            {
                StageInfo stageInfo = new StageInfo();
                stageInfo.Note = "Default";
                stageInfo.StartTime = filterMinDateTime;
                stageInfo.EndTime = filterMaxDateTime;
                stageInfo.Interval = 1;
                stageInfo.ReportTypes = new List<ReportTypes>();
                foreach (ReportConstants.ReportType reportType in sections)
                {
                    ReportTypes section = reportGenerator.ReportTypes(reportType);
                    if (section != null)
                        stageInfo.ReportTypes.Add(section);
                }
                reportGenerator.GetStageInfo().Add(stageInfo);
            }
            // Observation and conclusion are set only when the engine offers a place for them.
            if (reportGenerator.GetObservationConclustion() != null)
            {
                reportGenerator.GetObservationConclustion().Observation = observation;
                reportGenerator.GetObservationConclustion().Conclusion = conclusion;
            }
            return reportGenerator;
        }

        /// <summary>
        /// Each of the six extra fields pairs a fixed label with a value from the batch file.
        /// </summary>
        private BatchInfo GetBatchInfo()
        {
            BatchInfo batchInfo = new BatchInfo();
            batchInfo.BatchName = littleMasterFileData.getBatchName();
            batchInfo.OperatorName = littleMasterFileData.getOperatorName();
            batchInfo.StoreInterval = littleMasterFileData.getInterval();
            // The file holds milliseconds; LMView turns them into times the same way (LMView.DataTables.cs).
            batchInfo.BatchStartTime = littleMasterFileData.getStartTime() * 10000 + 621356166000000000;
            // Worked example: a stored 1000 ms adds 10,000,000 ticks, which is one second, to the
            // same offset used for the start time.
            batchInfo.BatchStopTime = littleMasterFileData.getStopTime() * 10000 + 621356166000000000;
            batchInfo.Field1 = new KeyValuePair<string, string>("Operator Name", littleMasterFileData.getOperatorName());
            batchInfo.Field2 = new KeyValuePair<string, string>("Product Code", littleMasterFileData.getProductCode());
            batchInfo.Field3 = new KeyValuePair<string, string>("Serial Number", littleMasterFileData.getSerialNumber());
            batchInfo.Field4 = new KeyValuePair<string, string>("Version", littleMasterFileData.getVersionNumber());
            batchInfo.Field5 = new KeyValuePair<string, string>("Batch Name", littleMasterFileData.getBatchName());
            batchInfo.Field6 = new KeyValuePair<string, string>("Unit", Constants.GetUnitLabel(littleMasterFileData.getUnit()));
            return batchInfo;
        }

        /// <summary>
        /// Produces one entry per enabled device in list order, all with the same company name; a
        /// device with no batch configuration gets an empty name.
        /// </summary>
        private static List<DeviceInfo> GetDeviceInfo(List<LMDevice> lstEnabledDevices, string companyName)
        {
            List<DeviceInfo> lstDeviceInfo = new List<DeviceInfo>();
            foreach (LMDevice device in lstEnabledDevices)
            {
                DeviceInfo deviceInfo = new DeviceInfo();
                // The ID name is the batch's operator name, as the device tree shows it.
                deviceInfo.DeviceName = device.BatchConfiguration != null ? device.BatchConfiguration.getOperatorName() : "";
                deviceInfo.SerialNumber = device.SerialNumber;
                deviceInfo.ProductCode = device.ProductCode;
                deviceInfo.VersionNumber = device.VersionNumber;
                deviceInfo.CompanyName = companyName;
                lstDeviceInfo.Add(deviceInfo);
            }
            return lstDeviceInfo;
        }

        /// <summary>
        /// The readings as the engine reads them: the time text, then each column's reading, with
        /// "NaN" where the grid shows OVER, UNDER or nothing.
        /// </summary>
        private static DataTable GetBatchDataTable(DataTable dtData)
        {
            // Every column becomes a string column with the source's name and caption.
            DataTable dtBatch = new DataTable("BatchDataTable");
            foreach (DataColumn column in dtData.Columns)
                dtBatch.Columns.Add(column.ColumnName).Caption = column.Caption;
            foreach (DataRow row in dtData.Rows)
            {
                DataRow drBatch = dtBatch.NewRow();
                // Column 0 holds the time and is copied as text, never parsed.
                drBatch[0] = row[0].ToString();
                for (int i = 1; i < dtData.Columns.Count; i++)
                {
                    double value;
                    // Numbers are rewritten by double.ToString, so "23.50" becomes "23.5"; any
                    // text that does not parse becomes "NaN".
                    drBatch[i] = double.TryParse(row[i].ToString(), out value) ? value.ToString() : double.NaN.ToString();
                }
                dtBatch.Rows.Add(drBatch);
            }
            return dtBatch;
        }

        /// <summary>
        /// The MKT temperatures with each column captioned "serial\nunit", as the MKT section reads it.
        /// </summary>
        private static DataTable GetMKTDataTable(DataTable dtMKT)
        {
            // ToTable copies the view's rows into a new table, so changing the captions leaves the
            // caller's table untouched.
            DataTable dtMKTReport = dtMKT.DefaultView.ToTable();
            foreach (DataColumn column in dtMKTReport.Columns)
            {
                string[] captions = column.Caption.Split('\n');
                // Keeps the first and last lines: "A\nB\nC" becomes "A\nC", and a caption without
                // a newline, "A", becomes "A\nA".
                column.Caption = captions[0] + "\n" + captions[captions.Length - 1];
            }
            return dtMKTReport;
        }
    }
}
