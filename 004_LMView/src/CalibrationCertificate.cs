/*
 * Builds a plain-text certificate once, in the constructor, from the product code. The internal
 * serial number after the separator finds the unit's id mapping record, and that record's test
 * record id then fetches its final MEI records and its calibration test records. The text fills a
 * read-only box, and the save button writes that same text to a chosen file.
 */
using com.dalrodor.lmview.ado;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The calibration certificate of a finished unit: its device type, internal and final serial
    /// numbers, product code and the calibration and normal batch results from the job-card
    /// records, shown as text that can be saved.
    /// </summary>
    public class CalibrationCertificate : Form
    {
        private string prodCode;
        private string finalSerialNumber;
        private TextBox txtCertificate;
        private Button btnSave;

        /// <param name="prodCode">"device type number - WWYYCCCC" of the unit.</param>
        /// <param name="finalSerialNumber">The code its final MEI record starts with.</param>
        public CalibrationCertificate(string prodCode, string finalSerialNumber)
        {
            this.prodCode = prodCode;
            this.finalSerialNumber = finalSerialNumber;
            InitializeComponent();
            // The database reads happen here, so a failing lookup throws out of the constructor.
            txtCertificate.Text = buildCertificate();
        }

        internal string buildCertificate()
        {
            // Part 0 is the device type number and part 1 the internal serial; a code without the
            // separator makes each access to index 1 throw.
            string[] productDetails = prodCode.Split(JobCardConstants.cSeprator);
            IdMapping objIdMapping = new IdMappingADO().GetDeviceRecord(productDetails[1].Trim(), productDetails[0].Trim());
            JobCardConstants.enumProducts enumProducts = CommonFunctions.GetDeviceTypeFrom(prodCode);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("CALIBRATION CERTIFICATE");
            sb.AppendLine();
            sb.AppendLine("Device type           : " + enumProducts + " (" + (int)enumProducts + ")");
            sb.AppendLine("Internal serial number: " + productDetails[1].Trim());
            sb.AppendLine("Final serial number   : " + objIdMapping.final_serial_number);
            sb.AppendLine("Product code          : " + finalSerialNumber);
            List<FinalMei> finalMeis = new FinalMeiADO().GetIdsByTestRecordId(objIdMapping.lmview_test_record_id);
            // Only the last record in the returned list is shown, and the line is left out when
            // there are none.
            if (finalMeis.Count > 0)
                sb.AppendLine("Final MEI set on      : " + finalMeis[finalMeis.Count - 1].final_mei_datetime.ToString(Constants.DATE_AND_TIME_FORMAT));
            sb.AppendLine();
            sb.AppendLine("Calibration");
            foreach (CalibrationTestRecord record in new CalibrationTestRecordADO().GetAllCalibrationTestRecordForBasicTestRecord(objIdMapping.lmview_test_record_id))
            {
                // Writes one line per calibration record: its start time, Pass or Fail from
                // calibration_result, then its query text.
                sb.AppendLine("  " + record.calibration_start_time.ToString(Constants.DATE_AND_TIME_FORMAT) + "  " + (record.calibration_result ? "Pass" : "Fail")
                    + "  " + record.calibration_query);
            }
            sb.AppendLine();
            // The issue time is when the text was built, not when it is saved.
            sb.AppendLine("Issued on " + DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT));
            return sb.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.RestoreDirectory = true;
            sf.Title = "Save Calibration Certificate";
            sf.FileName = "Certificate_" + prodCode.Split(JobCardConstants.cSeprator)[1].Trim();
            sf.Filter = "Text File|*.txt";
            // WriteAllText replaces any existing file of that name.
            if (sf.ShowDialog() == DialogResult.OK && sf.FileName != "")
                File.WriteAllText(sf.FileName, txtCertificate.Text);
        }

        private void InitializeComponent()
        {
            this.txtCertificate = new TextBox();
            this.btnSave = new Button();
            this.SuspendLayout();
            // 
            // txtCertificate
            // 
            this.txtCertificate.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.txtCertificate.Location = new Point(12, 12);
            this.txtCertificate.Multiline = true;
            this.txtCertificate.Name = "txtCertificate";
            this.txtCertificate.ReadOnly = true;
            this.txtCertificate.ScrollBars = ScrollBars.Vertical;
            this.txtCertificate.Size = new Size(520, 330);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(432, 352);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(100, 26);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // CalibrationCertificate
            // 
            this.ClientSize = new Size(544, 390);
            this.Controls.Add(this.txtCertificate);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "CalibrationCertificate";
            this.Text = "Calibration Certificate";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
