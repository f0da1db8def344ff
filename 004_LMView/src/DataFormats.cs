/*
 * Lets the user pick the date-and-time and decimal formats from two fixed lists. On OK it saves
 * each choice as its list index, updates the shared Constants fields the rest of the program
 * reads, and writes an audit entry holding the old and new pair. Cancel closes without changing
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AuditTrail;

namespace LMView
{
    /// <summary>
    /// Data Formats dialog: picks the date-and-time format and the decimal format from
    /// Constants.dateFormats / decimalFormats. The choice is saved by index in appSettings
    /// (DATE_FORMAT, DCIMAL_FORMAT), where GUISetup reads it at start-up.
    /// </summary>
    public class DataFormats : Form
    {
        private LMView lmView;

        private Label dateFormatLabel;
        private ComboBox dateFormatCombo;
        private Label decimalFormatLabel;
        private ComboBox decimalFormatCombo;
        private Button btnOk;
        private Button btnCancel;

        public DataFormats(LMView lmView)
        {
            this.lmView = lmView;
            InitializeComponent();
            dateFormatCombo.Items.AddRange(Constants.dateFormats);
            decimalFormatCombo.Items.AddRange(Constants.decimalFormats);
            // If the current format is not in the list, IndexOf returns -1 and Math.Max turns it
            // into 0, so the first entry is preselected.
            dateFormatCombo.SelectedIndex = Math.Max(0, Array.IndexOf(Constants.dateFormats, Constants.DATE_AND_TIME_FORMAT));
            decimalFormatCombo.SelectedIndex = Math.Max(0, Array.IndexOf(Constants.decimalFormats, Constants.DECIMAL_FORMAT));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Captured before the Constants fields change, so the audit entry can carry the
            // previous pair.
            string oldValue = Constants.DATE_AND_TIME_FORMAT + " / " + Constants.DECIMAL_FORMAT;

            Constants.UpdateAppSettings(Constants.DATE_FORMAT_KEY, dateFormatCombo.SelectedIndex.ToString());
            Constants.UpdateAppSettings(Constants.DECIMAL_FORMAT_KEY, decimalFormatCombo.SelectedIndex.ToString());
            Constants.DATE_AND_TIME_FORMAT = Constants.dateFormats[dateFormatCombo.SelectedIndex];
            Constants.DECIMAL_FORMAT = Constants.decimalFormats[decimalFormatCombo.SelectedIndex];

            // With nobody logged in, the change is still applied but no audit entry is written.
            User user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
            if (user != null)
                AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, user.getUid(), com.dalrodor.audittrail.enumActivity.CHANGE_DATA_FORMATS,
                    Constants.DATE_AND_TIME_FORMAT + " / " + Constants.DECIMAL_FORMAT, oldValue, "Data formats changed by " + user.getUserName());

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Both combos are DropDownList, so a selection can only be a list entry and SelectedIndex
        /// indexes the Constants arrays directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateFormatLabel = new Label();
            this.dateFormatCombo = new ComboBox();
            this.decimalFormatLabel = new Label();
            this.decimalFormatCombo = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // dateFormatLabel
            // 
            this.dateFormatLabel.AutoSize = true;
            this.dateFormatLabel.Location = new Point(20, 23);
            this.dateFormatLabel.Name = "dateFormatLabel";
            this.dateFormatLabel.Text = "Date and Time Format :";
            // 
            // dateFormatCombo
            // 
            this.dateFormatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dateFormatCombo.Location = new Point(170, 20);
            this.dateFormatCombo.Name = "dateFormatCombo";
            this.dateFormatCombo.Size = new Size(180, 21);
            this.dateFormatCombo.TabIndex = 0;
            // 
            // decimalFormatLabel
            // 
            this.decimalFormatLabel.AutoSize = true;
            this.decimalFormatLabel.Location = new Point(20, 58);
            this.decimalFormatLabel.Name = "decimalFormatLabel";
            this.decimalFormatLabel.Text = "Decimal Format :";
            // 
            // decimalFormatCombo
            // 
            this.decimalFormatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.decimalFormatCombo.Location = new Point(170, 55);
            this.decimalFormatCombo.Name = "decimalFormatCombo";
            this.decimalFormatCombo.Size = new Size(180, 21);
            this.decimalFormatCombo.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(194, 95);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(275, 95);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // DataFormats
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(370, 135);
            this.Controls.Add(this.dateFormatLabel);
            this.Controls.Add(this.dateFormatCombo);
            this.Controls.Add(this.decimalFormatLabel);
            this.Controls.Add(this.decimalFormatCombo);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataFormats";
            this.Text = "Data Formats";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
