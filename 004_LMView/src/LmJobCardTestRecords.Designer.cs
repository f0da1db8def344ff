namespace LMView
{
    partial class LmJobCardTestRecords
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.datagridRampTestData = new System.Windows.Forms.DataGridView();
            this.datagrid7dayTestData = new System.Windows.Forms.DataGridView();
            this.datagridCalibrationTestData = new System.Windows.Forms.DataGridView();
            this.btnOk = new System.Windows.Forms.Button();
            this.lable1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblNoDataForRampTest = new System.Windows.Forms.Label();
            this.lblNoDataFor7DayTest = new System.Windows.Forms.Label();
            this.lblNoDataForCalibrationTest = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblId = new System.Windows.Forms.Label();
            this.btnExportRampTestRecordsToCSV = new System.Windows.Forms.Button();
            this.btnExport7dayTestRecordsToCSV = new System.Windows.Forms.Button();
            this.btnExportCalibrationTestRecordsToCSV = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.datagridRampTestData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datagrid7dayTestData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datagridCalibrationTestData)).BeginInit();
            this.SuspendLayout();
            // 
            // datagridRampTestData
            // 
            this.datagridRampTestData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridRampTestData.Location = new System.Drawing.Point(24, 72);
            this.datagridRampTestData.Name = "datagridRampTestData";
            this.datagridRampTestData.ReadOnly = true;
            this.datagridRampTestData.Size = new System.Drawing.Size(636, 112);
            this.datagridRampTestData.TabIndex = 1;
            // 
            // datagrid7dayTestData
            // 
            this.datagrid7dayTestData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagrid7dayTestData.Location = new System.Drawing.Point(24, 235);
            this.datagrid7dayTestData.Name = "datagrid7dayTestData";
            this.datagrid7dayTestData.ReadOnly = true;
            this.datagrid7dayTestData.Size = new System.Drawing.Size(636, 112);
            this.datagrid7dayTestData.TabIndex = 2;
            // 
            // datagridCalibrationTestData
            // 
            this.datagridCalibrationTestData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridCalibrationTestData.Location = new System.Drawing.Point(24, 399);
            this.datagridCalibrationTestData.Name = "datagridCalibrationTestData";
            this.datagridCalibrationTestData.ReadOnly = true;
            this.datagridCalibrationTestData.Size = new System.Drawing.Size(636, 112);
            this.datagridCalibrationTestData.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.Location = new System.Drawing.Point(311, 540);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lable1
            // 
            this.lable1.AutoSize = true;
            this.lable1.Location = new System.Drawing.Point(25, 54);
            this.lable1.Name = "lable1";
            this.lable1.Size = new System.Drawing.Size(85, 13);
            this.lable1.TabIndex = 5;
            this.lable1.Text = "Ramp Test Data";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 217);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "7 Day Test Data";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 381);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Calibration Test Data";
            // 
            // lblNoDataForRampTest
            // 
            this.lblNoDataForRampTest.AutoSize = true;
            this.lblNoDataForRampTest.Location = new System.Drawing.Point(106, 54);
            this.lblNoDataForRampTest.Name = "lblNoDataForRampTest";
            this.lblNoDataForRampTest.Size = new System.Drawing.Size(116, 13);
            this.lblNoDataForRampTest.TabIndex = 8;
            this.lblNoDataForRampTest.Text = ": No test data availbale";
            // 
            // lblNoDataFor7DayTest
            // 
            this.lblNoDataFor7DayTest.AutoSize = true;
            this.lblNoDataFor7DayTest.Location = new System.Drawing.Point(106, 217);
            this.lblNoDataFor7DayTest.Name = "lblNoDataFor7DayTest";
            this.lblNoDataFor7DayTest.Size = new System.Drawing.Size(116, 13);
            this.lblNoDataFor7DayTest.TabIndex = 9;
            this.lblNoDataFor7DayTest.Text = ": No test data availbale";
            // 
            // lblNoDataForCalibrationTest
            // 
            this.lblNoDataForCalibrationTest.AutoSize = true;
            this.lblNoDataForCalibrationTest.Location = new System.Drawing.Point(127, 381);
            this.lblNoDataForCalibrationTest.Name = "lblNoDataForCalibrationTest";
            this.lblNoDataForCalibrationTest.Size = new System.Drawing.Size(116, 13);
            this.lblNoDataForCalibrationTest.TabIndex = 10;
            this.lblNoDataForCalibrationTest.Text = ": No test data availbale";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(196, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(180, 20);
            this.label3.TabIndex = 11;
            this.label3.Text = "Test Record For Id = ";
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblId.Location = new System.Drawing.Point(372, 9);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(35, 20);
            this.lblId.TabIndex = 12;
            this.lblId.Text = "Val";
            // 
            // btnExportRampTestRecordsToCSV
            // 
            this.btnExportRampTestRecordsToCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportRampTestRecordsToCSV.Location = new System.Drawing.Point(547, 43);
            this.btnExportRampTestRecordsToCSV.Name = "btnExportRampTestRecordsToCSV";
            this.btnExportRampTestRecordsToCSV.Size = new System.Drawing.Size(113, 23);
            this.btnExportRampTestRecordsToCSV.TabIndex = 30;
            this.btnExportRampTestRecordsToCSV.Text = "Export To CSV";
            this.btnExportRampTestRecordsToCSV.UseVisualStyleBackColor = true;
            this.btnExportRampTestRecordsToCSV.Click += new System.EventHandler(this.btnExportRampTestRecordsToCSV_Click);
            // 
            // btnExport7dayTestRecordsToCSV
            // 
            this.btnExport7dayTestRecordsToCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport7dayTestRecordsToCSV.Location = new System.Drawing.Point(547, 206);
            this.btnExport7dayTestRecordsToCSV.Name = "btnExport7dayTestRecordsToCSV";
            this.btnExport7dayTestRecordsToCSV.Size = new System.Drawing.Size(113, 23);
            this.btnExport7dayTestRecordsToCSV.TabIndex = 31;
            this.btnExport7dayTestRecordsToCSV.Text = "Export To CSV";
            this.btnExport7dayTestRecordsToCSV.UseVisualStyleBackColor = true;
            this.btnExport7dayTestRecordsToCSV.Click += new System.EventHandler(this.btnExport7dayTestRecordsToCSV_Click);
            // 
            // btnExportCalibrationTestRecordsToCSV
            // 
            this.btnExportCalibrationTestRecordsToCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportCalibrationTestRecordsToCSV.Location = new System.Drawing.Point(547, 370);
            this.btnExportCalibrationTestRecordsToCSV.Name = "btnExportCalibrationTestRecordsToCSV";
            this.btnExportCalibrationTestRecordsToCSV.Size = new System.Drawing.Size(113, 23);
            this.btnExportCalibrationTestRecordsToCSV.TabIndex = 32;
            this.btnExportCalibrationTestRecordsToCSV.Text = "Export To CSV";
            this.btnExportCalibrationTestRecordsToCSV.UseVisualStyleBackColor = true;
            this.btnExportCalibrationTestRecordsToCSV.Click += new System.EventHandler(this.btnExportCalibrationTestRecordsToCSV_Click);
            // 
            // LmJobCardTestRecords
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(686, 579);
            this.Controls.Add(this.btnExportCalibrationTestRecordsToCSV);
            this.Controls.Add(this.btnExport7dayTestRecordsToCSV);
            this.Controls.Add(this.btnExportRampTestRecordsToCSV);
            this.Controls.Add(this.lblId);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblNoDataForCalibrationTest);
            this.Controls.Add(this.lblNoDataFor7DayTest);
            this.Controls.Add(this.lblNoDataForRampTest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lable1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.datagridCalibrationTestData);
            this.Controls.Add(this.datagrid7dayTestData);
            this.Controls.Add(this.datagridRampTestData);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LmJobCardTestRecords";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LmJobCardTestRecords";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LmJobCardTestRecords_Load);
            ((System.ComponentModel.ISupportInitialize)(this.datagridRampTestData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datagrid7dayTestData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datagridCalibrationTestData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView datagridRampTestData;
        private System.Windows.Forms.DataGridView datagrid7dayTestData;
        private System.Windows.Forms.DataGridView datagridCalibrationTestData;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lable1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblNoDataForRampTest;
        private System.Windows.Forms.Label lblNoDataFor7DayTest;
        private System.Windows.Forms.Label lblNoDataForCalibrationTest;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblId;
        private System.Windows.Forms.Button btnExportRampTestRecordsToCSV;
        private System.Windows.Forms.Button btnExport7dayTestRecordsToCSV;
        private System.Windows.Forms.Button btnExportCalibrationTestRecordsToCSV;
    }
}
