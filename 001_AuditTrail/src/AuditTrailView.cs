/*
 * Lets the user filter audit entries by a date range, an activity and a login id, shows them in a
 * grid, and exports them. Load fills the activity list with an "All Activities" entry followed by
 * the enum values, and the user list with ALL_USERS followed by every login id, then sets the
 * range to the whole of today. Show queries the entries, wraps them in a table model and a data
 * table, binds the data table to the grid, and applies the model's column widths. It also logs a
 * view entry when a user is logged in. Both exports work from the model built by the last Show.
 */
using com.dalrodor.audittrail;
using com.dalrodor.util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AuditTrail
{
    /// <summary>
    /// Audit trail view: filter by dates, activity and user; export the rows to PDF or CSV.
    /// </summary>
    public class AuditTrail : Form
    {
        /// <summary>
        /// The first user item; its text goes to the query unchanged, as the user filter.
        /// </summary>
        private const string ALL_USERS = "All Users";

        private AuditTrailTableModel auditTrailTableModel;
        private AuditTrailDataTable auditTrailDataTable;

        private Label lblFrom, lblTo, lblActivity, lblUser;
        private DateTimePicker dtpFrom, dtpTo;
        private ComboBox cmbActivity, cmbUser;
        private Button btnShow, btnExportPDF, btnExportCSV;
        private DataGridView gridAuditTrail;

        public AuditTrail()
        {
            InitializeComponent();
        }

        private void AuditTrail_Load(object sender, EventArgs e)
        {
            cmbActivity.Items.Add("All Activities");
            foreach (enumActivity activity in GeneralUtility.EnumToList<enumActivity>())
                cmbActivity.Items.Add(activity);
            cmbActivity.SelectedIndex = 0;
            cmbUser.Items.Add(ALL_USERS);
            foreach (User user in UserADO.getInstance().getAllUsers())
            {
                // Null entries in the user list are skipped rather than added as blank items.
                if (user != null)
                    cmbUser.Items.Add(user.getLoginID());
            }
            cmbUser.SelectedIndex = 0;
            dtpFrom.Value = DateTime.Today;
            // End of today: midnight plus one day minus one second, e.g. 00:00:00 → 23:59:59 on
            // the same date.
            dtpTo.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            // Index 0 is "All Activities" (-1); the others follow the enum's values.
            int iActivity = cmbActivity.SelectedIndex - 1;
            // The combo's text is passed as is, so choosing the first item sends the literal
            // ALL_USERS string.
            List<AuditTrailEntry> entries = AuditTrailADO.getInstance().getAuditTrails(dtpFrom.Value, dtpTo.Value, iActivity, cmbUser.Text);
            auditTrailTableModel = new AuditTrailTableModel();
            auditTrailTableModel.setActivities(entries);
            auditTrailDataTable = new AuditTrailDataTable(auditTrailTableModel);
            gridAuditTrail.DataSource = auditTrailDataTable.getDataTable();
            // Widths are set by index, so the grid's columns must come out in the model's column
            // order.
            for (int col = 0; col < auditTrailTableModel.getColumnCount(); col++)
                gridAuditTrail.Columns[col].Width = auditTrailTableModel.getColumnWidth(col);

            User user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            // Without a logged-in user the query still runs, but no view entry is recorded.
            if (user != null)
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), enumActivity.VIEW_AUDIT_TRAIL,
                    "audit trail viewed from " + dtpFrom.Value.ToString(Constants.DATE_AND_TIME_FORMAT) + " to " + dtpTo.Value.ToString(Constants.DATE_AND_TIME_FORMAT), "", "");
        }

        private string askFileName(string filter)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = filter;
            saveFileDialog.RestoreDirectory = true;
            // Null means cancelled or no name given, and the export callers then do nothing.
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK && saveFileDialog.FileName != "")
                return saveFileDialog.FileName;
            return null;
        }

        private void btnExportPDF_Click(object sender, EventArgs e)
        {
            // Exporting before any Show runs Show with the current filters first, which also
            // records a view entry.
            if (auditTrailTableModel == null)
                btnShow_Click(sender, e);
            string fileName = askFileName("PDF files (*.pdf)|*.pdf");
            if (fileName != null)
                TableReport.exportToPDF(auditTrailDataTable, auditTrailTableModel, fileName, dtpFrom.Value, dtpTo.Value);
        }

        private void btnExportCSV_Click(object sender, EventArgs e)
        {
            if (auditTrailTableModel == null)
                btnShow_Click(sender, e);
            string fileName = askFileName("CSV files (*.csv)|*.csv");
            // The CSV export uses only the table model, while the PDF export also takes the data
            // table and the date range.
            if (fileName != null)
                TableReport.exportToCSV(auditTrailTableModel, fileName, true);
        }

        private void InitializeComponent()
        {
            this.lblFrom = new Label();
            this.lblTo = new Label();
            this.lblActivity = new Label();
            this.lblUser = new Label();
            this.dtpFrom = new DateTimePicker();
            this.dtpTo = new DateTimePicker();
            this.cmbActivity = new ComboBox();
            this.cmbUser = new ComboBox();
            this.btnShow = new Button();
            this.btnExportPDF = new Button();
            this.btnExportCSV = new Button();
            this.gridAuditTrail = new DataGridView();
            this.SuspendLayout();

            this.lblFrom.Text = "From :";
            this.lblFrom.SetBounds(10, 14, 45, 20);
            this.dtpFrom.Format = DateTimePickerFormat.Custom;
            this.dtpFrom.CustomFormat = Constants.DATE_AND_TIME_FORMAT;
            this.dtpFrom.SetBounds(60, 10, 160, 22);
            this.lblTo.Text = "To :";
            this.lblTo.SetBounds(230, 14, 30, 20);
            this.dtpTo.Format = DateTimePickerFormat.Custom;
            this.dtpTo.CustomFormat = Constants.DATE_AND_TIME_FORMAT;
            this.dtpTo.SetBounds(265, 10, 160, 22);
            this.lblActivity.Text = "Activity :";
            this.lblActivity.SetBounds(435, 14, 60, 20);
            this.cmbActivity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbActivity.SetBounds(500, 10, 190, 22);
            this.lblUser.Text = "User :";
            this.lblUser.SetBounds(700, 14, 45, 20);
            this.cmbUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUser.SetBounds(750, 10, 140, 22);
            this.btnShow.Text = "Show";
            this.btnShow.SetBounds(900, 9, 80, 26);
            this.btnShow.Click += new EventHandler(this.btnShow_Click);
            this.btnExportPDF.Text = "Export PDF";
            this.btnExportPDF.SetBounds(990, 9, 90, 26);
            this.btnExportPDF.Click += new EventHandler(this.btnExportPDF_Click);
            this.btnExportCSV.Text = "Export CSV";
            this.btnExportCSV.SetBounds(1090, 9, 90, 26);
            this.btnExportCSV.Click += new EventHandler(this.btnExportCSV_Click);
            this.gridAuditTrail.SetBounds(10, 45, 1170, 500);
            this.gridAuditTrail.ReadOnly = true;
            this.gridAuditTrail.AllowUserToAddRows = false;
            this.gridAuditTrail.AllowUserToDeleteRows = false;
            this.gridAuditTrail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.ClientSize = new System.Drawing.Size(1190, 555);
            this.Controls.AddRange(new Control[] { this.lblFrom, this.dtpFrom, this.lblTo, this.dtpTo, this.lblActivity, this.cmbActivity,
                this.lblUser, this.cmbUser, this.btnShow, this.btnExportPDF, this.btnExportCSV, this.gridAuditTrail });
            this.Name = "AuditTrail";
            this.Text = "Audit Trail";
            this.Load += new EventHandler(this.AuditTrail_Load);
            this.ResumeLayout(false);
        }
    }
}
