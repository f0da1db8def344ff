/*
 * Collects report settings in a dialog and turns them into a PDF through LittleMasterPDFReport,
 * using the tables of the LMView passed to the constructor. On load, the optional inputs and the
 * Report button are disabled. Save stores the chosen path in pdfReportName and enables Report.
 * Report checks the title, the company name and, when MKT is "Yes", the activation energy. It then
 * deletes any file at the path and calls exportToPDF, which prints, closes the form and opens the
 * PDF. The checkbox and combo handlers switch inputs on and off, and the KeyUp handler charges 60
 * characters of the summary limit for each line break.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics; // For Process.
using System.IO; // For File.

namespace LMView
{
	public class PDFReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source of the main table and the min/max table handed to the report; set only by the
		/// constructor.
		/// </summary>
		private LMView lmDisp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtBoxReportTitle;
		private System.Windows.Forms.GroupBox grBoxSummary;
		private System.Windows.Forms.TextBox textBoxSummary;
		private System.Windows.Forms.CheckBox ckbCalibrationCertificateNum;
		private System.Windows.Forms.TextBox txtBoxCalibrationCertificateNum;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtBoxCompanyName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbIsMKT;
		private System.Windows.Forms.Button btnReport;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DateTimePicker dateTimePicCaliDueOn;
		private System.Windows.Forms.TextBox txtBoxReportName;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.TextBox txtBoxActivationEnergy;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox ckbImportGraph;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtBoxCalibratedBy;
		private System.Windows.Forms.CheckBox chkEditFooter;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtReviewedBy;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtApprovedBy;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.DateTimePicker dateTimePicReviewedBy;
		private System.Windows.Forms.DateTimePicker dateTimePicApprovedBy;

		/// <summary>
		/// Stays empty until the save dialog returns a non-empty name. btnReport_Click refuses to
		/// export while it is empty, and getChartName derives the chart path from it.
		/// </summary>
		string pdfReportName="";
		/// <summary>
		/// Running character limit for the summary, starting at 1100. PDFReport_Load applies it
		/// over the 1000 set in the designer, and textBoxSummary_KeyUp moves it as line breaks are
		/// added or removed.
		/// </summary>
		int charLength=1100;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PDFReport(LMView lmdisp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lmDisp=lmdisp;		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFReport));
			this.label1 = new System.Windows.Forms.Label();
			this.txtBoxReportTitle = new System.Windows.Forms.TextBox();
			this.grBoxSummary = new System.Windows.Forms.GroupBox();
			this.textBoxSummary = new System.Windows.Forms.TextBox();
			this.ckbCalibrationCertificateNum = new System.Windows.Forms.CheckBox();
			this.txtBoxCalibrationCertificateNum = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtBoxCompanyName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbIsMKT = new System.Windows.Forms.ComboBox();
			this.btnReport = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dateTimePicCaliDueOn = new System.Windows.Forms.DateTimePicker();
			this.txtBoxReportName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.txtBoxActivationEnergy = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ckbImportGraph = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtBoxCalibratedBy = new System.Windows.Forms.TextBox();
			this.chkEditFooter = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtReviewedBy = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtApprovedBy = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.dateTimePicReviewedBy = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicApprovedBy = new System.Windows.Forms.DateTimePicker();
			this.grBoxSummary.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(35, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Report Title";
			// 
			// txtBoxReportTitle
			// 
			this.txtBoxReportTitle.Location = new System.Drawing.Point(139, 52);
			this.txtBoxReportTitle.Name = "txtBoxReportTitle";
			this.txtBoxReportTitle.Size = new System.Drawing.Size(286, 20);
			this.txtBoxReportTitle.TabIndex = 1;
			// 
			// grBoxSummary
			// 
			this.grBoxSummary.Controls.Add(this.textBoxSummary);
			this.grBoxSummary.Location = new System.Drawing.Point(38, 90);
			this.grBoxSummary.Name = "grBoxSummary";
			this.grBoxSummary.Size = new System.Drawing.Size(614, 228);
			this.grBoxSummary.TabIndex = 2;
			this.grBoxSummary.TabStop = false;
			this.grBoxSummary.Text = "Summary";
			// 
			// textBoxSummary
			// 
			this.textBoxSummary.Location = new System.Drawing.Point(7, 19);
			this.textBoxSummary.MaxLength = 1000;
			this.textBoxSummary.Multiline = true;
			this.textBoxSummary.Name = "textBoxSummary";
			this.textBoxSummary.Size = new System.Drawing.Size(599, 203);
			this.textBoxSummary.TabIndex = 0;
			this.textBoxSummary.TextChanged += new System.EventHandler(this.textBoxSummary_TextChanged);
			this.textBoxSummary.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxSummary_KeyUp);
			// 
			// ckbCalibrationCertificateNum
			// 
			this.ckbCalibrationCertificateNum.AutoSize = true;
			this.ckbCalibrationCertificateNum.Location = new System.Drawing.Point(38, 340);
			this.ckbCalibrationCertificateNum.Name = "ckbCalibrationCertificateNum";
			this.ckbCalibrationCertificateNum.Size = new System.Drawing.Size(195, 17);
			this.ckbCalibrationCertificateNum.TabIndex = 3;
			this.ckbCalibrationCertificateNum.Text = "Calibration Certificate Number";
			this.ckbCalibrationCertificateNum.UseVisualStyleBackColor = true;
			this.ckbCalibrationCertificateNum.CheckedChanged += new System.EventHandler(this.ckbCalibrationCertificateNum_CheckedChanged);
			// 
			// txtBoxCalibrationCertificateNum
			// 
			this.txtBoxCalibrationCertificateNum.Location = new System.Drawing.Point(425, 337);
			this.txtBoxCalibrationCertificateNum.Name = "txtBoxCalibrationCertificateNum";
			this.txtBoxCalibrationCertificateNum.Size = new System.Drawing.Size(227, 20);
			this.txtBoxCalibrationCertificateNum.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(35, 370);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(114, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Calibration Due On";
			// 
			// txtBoxCompanyName
			// 
			this.txtBoxCompanyName.Location = new System.Drawing.Point(425, 415);
			this.txtBoxCompanyName.Name = "txtBoxCompanyName";
			this.txtBoxCompanyName.Size = new System.Drawing.Size(227, 20);
			this.txtBoxCompanyName.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(35, 422);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(94, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Company Name";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(35, 449);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(33, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "MKT";
			// 
			// cmbIsMKT
			// 
			this.cmbIsMKT.FormattingEnabled = true;
			this.cmbIsMKT.Items.AddRange(new object[] {
            "Yes",
            "No"});
			this.cmbIsMKT.Location = new System.Drawing.Point(425, 441);
			this.cmbIsMKT.Name = "cmbIsMKT";
			this.cmbIsMKT.Size = new System.Drawing.Size(227, 21);
			this.cmbIsMKT.TabIndex = 10;
			this.cmbIsMKT.SelectedIndexChanged += new System.EventHandler(this.cmbIsMKT_SelectedIndexChanged);
			// 
			// btnReport
			// 
			this.btnReport.Location = new System.Drawing.Point(38, 596);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(292, 23);
			this.btnReport.TabIndex = 11;
			this.btnReport.Text = "&Report";
			this.btnReport.UseVisualStyleBackColor = true;
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(360, 596);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(292, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dateTimePicCaliDueOn
			// 
			this.dateTimePicCaliDueOn.CustomFormat = "dd : MM : yyyy";
			this.dateTimePicCaliDueOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicCaliDueOn.Location = new System.Drawing.Point(425, 363);
			this.dateTimePicCaliDueOn.Name = "dateTimePicCaliDueOn";
			this.dateTimePicCaliDueOn.ShowUpDown = true;
			this.dateTimePicCaliDueOn.Size = new System.Drawing.Size(227, 20);
			this.dateTimePicCaliDueOn.TabIndex = 13;
			// 
			// txtBoxReportName
			// 
			this.txtBoxReportName.Location = new System.Drawing.Point(139, 22);
			this.txtBoxReportName.Name = "txtBoxReportName";
			this.txtBoxReportName.Size = new System.Drawing.Size(286, 20);
			this.txtBoxReportName.TabIndex = 15;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(35, 29);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 13);
			this.label5.TabIndex = 14;
			this.label5.Text = "Report Name";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(446, 20);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(50, 23);
			this.btnSave.TabIndex = 16;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtBoxActivationEnergy
			// 
			this.txtBoxActivationEnergy.Location = new System.Drawing.Point(425, 468);
			this.txtBoxActivationEnergy.Name = "txtBoxActivationEnergy";
			this.txtBoxActivationEnergy.Size = new System.Drawing.Size(227, 20);
			this.txtBoxActivationEnergy.TabIndex = 18;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(35, 475);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(107, 13);
			this.label6.TabIndex = 17;
			this.label6.Text = "Activation Energy";
			// 
			// ckbImportGraph
			// 
			this.ckbImportGraph.AutoSize = true;
			this.ckbImportGraph.Location = new System.Drawing.Point(446, 55);
			this.ckbImportGraph.Name = "ckbImportGraph";
			this.ckbImportGraph.Size = new System.Drawing.Size(155, 17);
			this.ckbImportGraph.TabIndex = 19;
			this.ckbImportGraph.Text = "Import Graph in Report";
			this.ckbImportGraph.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(35, 396);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(82, 13);
			this.label7.TabIndex = 21;
			this.label7.Text = "Calibrated By";
			// 
			// txtBoxCalibratedBy
			// 
			this.txtBoxCalibratedBy.Location = new System.Drawing.Point(425, 389);
			this.txtBoxCalibratedBy.Name = "txtBoxCalibratedBy";
			this.txtBoxCalibratedBy.Size = new System.Drawing.Size(227, 20);
			this.txtBoxCalibratedBy.TabIndex = 20;
			// 
			// chkEditFooter
			// 
			this.chkEditFooter.AutoSize = true;
			this.chkEditFooter.Location = new System.Drawing.Point(38, 501);
			this.chkEditFooter.Name = "chkEditFooter";
			this.chkEditFooter.Size = new System.Drawing.Size(88, 17);
			this.chkEditFooter.TabIndex = 22;
			this.chkEditFooter.Text = "Edit Footer";
			this.chkEditFooter.UseVisualStyleBackColor = true;
			this.chkEditFooter.CheckedChanged += new System.EventHandler(this.chkFooter_CheckedChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(35, 537);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 13);
			this.label8.TabIndex = 26;
			this.label8.Text = "Reviewed By";
			// 
			// txtReviewedBy
			// 
			this.txtReviewedBy.Enabled = false;
			this.txtReviewedBy.Location = new System.Drawing.Point(130, 529);
			this.txtReviewedBy.Name = "txtReviewedBy";
			this.txtReviewedBy.Size = new System.Drawing.Size(200, 20);
			this.txtReviewedBy.TabIndex = 25;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(357, 536);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(83, 13);
			this.label9.TabIndex = 24;
			this.label9.Text = "Approved By ";
			// 
			// txtApprovedBy
			// 
			this.txtApprovedBy.Enabled = false;
			this.txtApprovedBy.Location = new System.Drawing.Point(452, 529);
			this.txtApprovedBy.Name = "txtApprovedBy";
			this.txtApprovedBy.Size = new System.Drawing.Size(200, 20);
			this.txtApprovedBy.TabIndex = 23;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(35, 563);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(34, 13);
			this.label10.TabIndex = 28;
			this.label10.Text = "Date";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(357, 563);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(34, 13);
			this.label11.TabIndex = 27;
			this.label11.Text = "Date";
			// 
			// dateTimePicReviewedBy
			// 
			this.dateTimePicReviewedBy.CustomFormat = "dd : MM : yyyy";
			this.dateTimePicReviewedBy.Enabled = false;
			this.dateTimePicReviewedBy.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicReviewedBy.Location = new System.Drawing.Point(130, 557);
			this.dateTimePicReviewedBy.Name = "dateTimePicReviewedBy";
			this.dateTimePicReviewedBy.ShowUpDown = true;
			this.dateTimePicReviewedBy.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicReviewedBy.TabIndex = 29;
			// 
			// dateTimePicApprovedBy
			// 
			this.dateTimePicApprovedBy.CustomFormat = "dd : MM : yyyy";
			this.dateTimePicApprovedBy.Enabled = false;
			this.dateTimePicApprovedBy.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicApprovedBy.Location = new System.Drawing.Point(452, 557);
			this.dateTimePicApprovedBy.Name = "dateTimePicApprovedBy";
			this.dateTimePicApprovedBy.ShowUpDown = true;
			this.dateTimePicApprovedBy.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicApprovedBy.TabIndex = 30;
			// 
			// PDFReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(691, 636);
			this.Controls.Add(this.dateTimePicApprovedBy);
			this.Controls.Add(this.dateTimePicReviewedBy);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.txtReviewedBy);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.txtApprovedBy);
			this.Controls.Add(this.chkEditFooter);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtBoxCalibratedBy);
			this.Controls.Add(this.ckbImportGraph);
			this.Controls.Add(this.txtBoxActivationEnergy);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtBoxReportName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.dateTimePicCaliDueOn);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnReport);
			this.Controls.Add(this.cmbIsMKT);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtBoxCompanyName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtBoxCalibrationCertificateNum);
			this.Controls.Add(this.ckbCalibrationCertificateNum);
			this.Controls.Add(this.grBoxSummary);
			this.Controls.Add(this.txtBoxReportTitle);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PDFReport";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Generate PDF Report";
			this.Load += new System.EventHandler(this.PDFReport_Load);
			this.grBoxSummary.ResumeLayout(false);
			this.grBoxSummary.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Selecting index 1 ("No") fires cmbIsMKT_SelectedIndexChanged, which leaves activation
		/// energy disabled. Report stays disabled until btnSave_Click supplies a path.
		/// </summary>
		private void PDFReport_Load(object sender, System.EventArgs e)
		{
			txtBoxCalibrationCertificateNum.Enabled=false;
			dateTimePicCaliDueOn.Enabled=false;
			txtBoxCalibratedBy.Enabled=false;
			txtBoxActivationEnergy.Enabled=false;
			txtBoxReportName.Enabled=false;
			cmbIsMKT.SelectedIndex=1;
			btnReport.Enabled=false;
			txtBoxReportTitle.MaxLength=50;
			txtBoxCompanyName.MaxLength=25;
			this.textBoxSummary.MaxLength = charLength;
		}

		/// <summary>
		/// The three calibration values are sent to the report only while this box is checked, so
		/// disabling them here matches what exportToPDF reads.
		/// </summary>
		private void ckbCalibrationCertificateNum_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckbCalibrationCertificateNum.Checked==true)
			{
				txtBoxCalibrationCertificateNum.Enabled=true;
				dateTimePicCaliDueOn.Enabled=true;
				txtBoxCalibratedBy.Enabled=true;
			}
			else
			{
				txtBoxCalibrationCertificateNum.Enabled=false;
				dateTimePicCaliDueOn.Enabled=false;
				txtBoxCalibratedBy.Enabled=false;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd=new SaveFileDialog();
			sfd.RestoreDirectory=true;
			sfd.Title="Save PDF File";
			sfd.FileName="";
			sfd.Filter="PDF File|*.pdf";
			
			DialogResult dr=sfd.ShowDialog();
			if(dr==DialogResult.OK)
			{
				// An OK result with an empty name leaves both the path and the Report button
				// unchanged.
				if(sfd.FileName!="")
				{	
					pdfReportName=sfd.FileName;
					txtBoxReportName.Text=pdfReportName;
					btnReport.Enabled=true;
				}
			}
		}

		private void btnReport_Click(object sender, System.EventArgs e)
		{	
			// Checks run in order and stop at the first failure, moving focus to the field at
			// fault.
			if(txtBoxReportTitle.Text=="")
			{
				MyMessageBox.ShowBox("Report Title can not be blank.", "PDF Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
				txtBoxReportTitle.Focus();
				return;
			}
			else if(txtBoxCompanyName.Text=="")
			{
				MyMessageBox.ShowBox("Company Name can not be blank.", "PDF Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
				txtBoxCompanyName.Focus();
				return;
			}
			if(cmbIsMKT.Text=="Yes")
			{
				try
				{
					// The parsed value is only a format check; exportToPDF parses the text again.
					// On failure the field is reset to 83.144 and nothing is exported.
					double activationErrenergy=double.Parse(txtBoxActivationEnergy.Text);
				}
				catch
				{
					MyMessageBox.ShowBox("Enter valid Activation Energy.", "PDF Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
					txtBoxActivationEnergy.Text="83.144"; //Initial Activation Energy for MKT Calculation.
					txtBoxActivationEnergy.Focus();
					return;
				}
			}
							
			if(pdfReportName!="")
			{
				// Any existing file at the chosen path is removed before the report writes to it.
				if(File.Exists(pdfReportName))
					File.Delete(pdfReportName);
                exportToPDF();
            }
			else
			{
				MyMessageBox.ShowBox("Improper file name.","PDF Report", MyMessageBox.MyMessageButtons.OK,MyMessageBox.MyMessageIcon.Information);
			}
		}

		/// <summary>
		/// Reads every control, but sends calibration, MKT and footer values only when their
		/// checkbox or "Yes" selection is on. Any exception, including a failed activation-energy
		/// parse, ends in the error box and leaves the form open.
		/// </summary>
		public void exportToPDF()
		{
			try
			{			
				string pdfReportTitle=txtBoxReportTitle.Text;
				string pdfSummery=textBoxSummary.Text;
				string pdfCalCertNum=txtBoxCalibrationCertificateNum.Text;
				DateTime pdfCalDueDate=dateTimePicCaliDueOn.Value;
				string pdfCalibratedBy=txtBoxCalibratedBy.Text;
				string pdfCompanyName=txtBoxCompanyName.Text;
				string pdfReviewedBy=txtReviewedBy.Text ;
				DateTime pdfReviewedDate=dateTimePicReviewedBy.Value;
				string pdfApprovedBy=txtApprovedBy.Text;
				DateTime pdfApprovedDate=dateTimePicApprovedBy.Value;
				bool isMkt=cmbIsMKT.Text=="Yes"?true:false;

                LittleMasterPDFReport littleMasterPDFReport = new LittleMasterPDFReport(pdfReportName, lmDisp);
				littleMasterPDFReport.setReportTitle(pdfReportTitle);
				littleMasterPDFReport.setSummary(pdfSummery);
				littleMasterPDFReport.setCompanyName(pdfCompanyName);
				if(ckbCalibrationCertificateNum.Checked==true)
				{
					littleMasterPDFReport.setCalibrationCertificateNumber(pdfCalCertNum);
					littleMasterPDFReport.setCalibrationDueDate(pdfCalDueDate);
					littleMasterPDFReport.setCalibratedBy(pdfCalibratedBy);					
				}
				if(isMkt)
				{
					double pdfActivationErrenergy=double.Parse(txtBoxActivationEnergy.Text);
					littleMasterPDFReport.setActivationEnergy(pdfActivationErrenergy);
					littleMasterPDFReport.setMkt(pdfActivationErrenergy);
				}
				if(chkEditFooter.Checked)
				{
					littleMasterPDFReport.isEditFooter(true);
					littleMasterPDFReport.setReviewedBy(pdfReviewedBy);
					littleMasterPDFReport.setReviewedDate(pdfReviewedDate);
					littleMasterPDFReport.setApprovedBy(pdfApprovedBy);
					littleMasterPDFReport.setApprovedDate(pdfApprovedDate);

				}
				// Called with the flag whether it is true or false; setMkt above only receives the
				// energy value.
				littleMasterPDFReport.setMKT(isMkt);
				littleMasterPDFReport.setImportGraph(ckbImportGraph.Checked);
				
				littleMasterPDFReport.setLittleMasterTable(lmDisp.littleMasterTable());
				littleMasterPDFReport.setMinMaxTable(lmDisp.minMaxTable());
				
				// For example, "C:\r\a.pdf" gives "C:\r\a.png" through getChartName.
				littleMasterPDFReport.setChartPath(getChartName());
				littleMasterPDFReport.print();

                MyMessageBox.ShowBox(pdfReportName + " pdf File Created.", "PDF Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);                
                // The form closes before the PDF is opened with the shell's default handler. An
                // exception from Process.Start still reaches the catch and shows the error box.
                Close();
				Process.Start(new ProcessStartInfo(pdfReportName) { UseShellExecute = true });
			}
			catch(Exception)
			{
				MyMessageBox.ShowBox("PDF report is not Created.","Error", MyMessageBox.MyMessageButtons.OK,MyMessageBox.MyMessageIcon.Error);
			}
		}

        

		private void cmbIsMKT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbIsMKT.Text=="Yes")
			{
				txtBoxActivationEnergy.Enabled=true;
				// Choosing "Yes" always overwrites any earlier entry with 83.144.
				txtBoxActivationEnergy.Text="83.144";
			}
			else
				txtBoxActivationEnergy.Enabled=false;
		}

		private string getChartName()
		{
			// Cuts the last three characters of the path, expected to be "pdf", and appends "png",
			// keeping the dot. For example, "C:\r\a.pdf" becomes "C:\r\a.png".
			string name = Path.GetFullPath(pdfReportName).Substring(0, pdfReportName.Length - 3);
			name += "png";
			return name;
		}

		private void textBoxSummary_TextChanged(object sender, System.EventArgs e)
		{
			
		}
		/// <summary>
		/// To restict number of characters in Summary to 1100
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxSummary_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs after each key release and recomputes MaxLength. When the text is empty, no
			// adjustment is made and the current limit is simply reapplied.
			char[] chr = textBoxSummary.Text.ToCharArray();
			if(chr.Length != 0)
			{
				char lastChar = chr[chr.Length-1];
				// Each Enter costs 60 characters while the limit is above 60. For example, 1100
				// becomes 1040 after one Enter and 980 after two.
				if(e.KeyValue == 13 && charLength >60)	// Enter Press
				{
					charLength -= 60;
				}
				//Handling Backpsace and Delete  KeyPress for Charcater limit extension.
				if(e.KeyValue == 8) 	//BackSpace
				{
					// Checks the last character left after the backspace. If it is a line feed
					// (10), 60 characters are given back.
					if(Convert.ToInt16(lastChar) == 10)	// extend by 60 if Previous character is a Enter.
					{												
						charLength +=60;
					}
				}
				if(e.KeyValue == 46)	// Delete 
				{				
					char[] chr2 = this.textBoxSummary.Text.ToCharArray();
					try
					{
						// Checks the character just before the caret. A caret at position 0 throws
						// an index error, which the empty catch ignores, leaving the limit
						// unchanged.
						char previousChar = chr2[this.textBoxSummary.SelectionStart - 1]; /* to extend the charater limit by 60 after deleteing the previous one
																						   if that is a Enter charater.*/
						if(Convert.ToInt16(previousChar) == 10)
						{
							charLength +=60;
						}
						else
						{
							// Adds back the selection length, which is read after the delete has
							// already happened.
							charLength +=this.textBoxSummary.SelectionLength;  /* To restore the character count after selecting
																														  and deleting the text */
						}
					}
					catch{}
				}
			}
			textBoxSummary.MaxLength = charLength;
		}

		/// <summary>
		/// Reviewer and approver names and dates are editable, and sent to the report, only while
		/// Edit Footer is checked.
		/// </summary>
		private void chkFooter_CheckedChanged(object sender, EventArgs e)
		{
			if(chkEditFooter.Checked)
			{
				txtReviewedBy.Enabled=true;
				dateTimePicReviewedBy.Enabled=true;
				txtApprovedBy.Enabled=true;
				dateTimePicApprovedBy.Enabled=true;
			}
			else
			{
				txtReviewedBy.Enabled=false;
				dateTimePicReviewedBy.Enabled=false;
				txtApprovedBy.Enabled=false;
				dateTimePicApprovedBy.Enabled=false;
			}
		}
	}
}
