namespace LMView
{
    public partial class JobcardRampTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label71 = new System.Windows.Forms.Label();
            this.textBoxRampTestResult = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label70 = new System.Windows.Forms.Label();
            this.textBoxNoErrorCommunicationRampTest = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxNoErrorBatteryRampTest = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBoxNoErrorRHRampTest = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxNoErrorTempRampTest = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.btnDownloadRampTest = new System.Windows.Forms.Button();
            this.btnStartRampTest = new System.Windows.Forms.Button();
            this.label69 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnRampTestSkip = new System.Windows.Forms.Button();
            this.btnViewData = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDeviceId = new System.Windows.Forms.Label();
            this.btnConnectDevice = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblTrailCount = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDeviceType = new System.Windows.Forms.Label();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox9
            // 
            this.groupBox9.BackColor = System.Drawing.Color.Silver;
            this.groupBox9.Controls.Add(this.label71);
            this.groupBox9.Controls.Add(this.textBoxRampTestResult);
            this.groupBox9.Controls.Add(this.label15);
            this.groupBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox9.Location = new System.Drawing.Point(9, 456);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(724, 68);
            this.groupBox9.TabIndex = 77;
            this.groupBox9.TabStop = false;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label71.Location = new System.Drawing.Point(212, 0);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(174, 24);
            this.label71.TabIndex = 78;
            this.label71.Text = "Ramp Test Result";
            // 
            // textBoxRampTestResult
            // 
            this.textBoxRampTestResult.Enabled = false;
            this.textBoxRampTestResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRampTestResult.Location = new System.Drawing.Point(550, 28);
            this.textBoxRampTestResult.Name = "textBoxRampTestResult";
            this.textBoxRampTestResult.Size = new System.Drawing.Size(166, 29);
            this.textBoxRampTestResult.TabIndex = 77;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(194, 34);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(192, 24);
            this.label15.TabIndex = 76;
            this.label15.Text = "Ramp Test Result : ";
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = System.Drawing.Color.Silver;
            this.groupBox7.Controls.Add(this.label70);
            this.groupBox7.Controls.Add(this.textBoxNoErrorCommunicationRampTest);
            this.groupBox7.Controls.Add(this.label14);
            this.groupBox7.Controls.Add(this.textBoxNoErrorBatteryRampTest);
            this.groupBox7.Controls.Add(this.label16);
            this.groupBox7.Controls.Add(this.textBoxNoErrorRHRampTest);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.textBoxNoErrorTempRampTest);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.Location = new System.Drawing.Point(10, 251);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(723, 196);
            this.groupBox7.TabIndex = 75;
            this.groupBox7.TabStop = false;
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label70.Location = new System.Drawing.Point(204, 0);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(222, 24);
            this.label70.TabIndex = 74;
            this.label70.Text = "No. of Errors in Device";
            // 
            // textBoxNoErrorCommunicationRampTest
            // 
            this.textBoxNoErrorCommunicationRampTest.Enabled = false;
            this.textBoxNoErrorCommunicationRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorCommunicationRampTest.Location = new System.Drawing.Point(549, 156);
            this.textBoxNoErrorCommunicationRampTest.Name = "textBoxNoErrorCommunicationRampTest";
            this.textBoxNoErrorCommunicationRampTest.Size = new System.Drawing.Size(166, 29);
            this.textBoxNoErrorCommunicationRampTest.TabIndex = 73;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(130, 162);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(249, 24);
            this.label14.TabIndex = 72;
            this.label14.Text = "Error in Communication : ";
            // 
            // textBoxNoErrorBatteryRampTest
            // 
            this.textBoxNoErrorBatteryRampTest.Enabled = false;
            this.textBoxNoErrorBatteryRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorBatteryRampTest.Location = new System.Drawing.Point(549, 114);
            this.textBoxNoErrorBatteryRampTest.Name = "textBoxNoErrorBatteryRampTest";
            this.textBoxNoErrorBatteryRampTest.Size = new System.Drawing.Size(166, 29);
            this.textBoxNoErrorBatteryRampTest.TabIndex = 71;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(213, 115);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(167, 24);
            this.label16.TabIndex = 70;
            this.label16.Text = "Error in Battery : ";
            // 
            // textBoxNoErrorRHRampTest
            // 
            this.textBoxNoErrorRHRampTest.Enabled = false;
            this.textBoxNoErrorRHRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorRHRampTest.Location = new System.Drawing.Point(550, 72);
            this.textBoxNoErrorRHRampTest.Name = "textBoxNoErrorRHRampTest";
            this.textBoxNoErrorRHRampTest.Size = new System.Drawing.Size(166, 29);
            this.textBoxNoErrorRHRampTest.TabIndex = 69;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(114, 73);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(266, 24);
            this.label17.TabIndex = 68;
            this.label17.Text = "Error in RH Measurement : ";
            // 
            // textBoxNoErrorTempRampTest
            // 
            this.textBoxNoErrorTempRampTest.Enabled = false;
            this.textBoxNoErrorTempRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorTempRampTest.Location = new System.Drawing.Point(550, 28);
            this.textBoxNoErrorTempRampTest.Name = "textBoxNoErrorTempRampTest";
            this.textBoxNoErrorTempRampTest.Size = new System.Drawing.Size(166, 29);
            this.textBoxNoErrorTempRampTest.TabIndex = 67;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(23, 32);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(357, 24);
            this.label18.TabIndex = 66;
            this.label18.Text = "Error in Temperature Measurement : ";
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = System.Drawing.Color.Silver;
            this.groupBox8.Controls.Add(this.btnDownloadRampTest);
            this.groupBox8.Controls.Add(this.btnStartRampTest);
            this.groupBox8.Controls.Add(this.label69);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Controls.Add(this.label20);
            this.groupBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox8.Location = new System.Drawing.Point(9, 118);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(724, 125);
            this.groupBox8.TabIndex = 76;
            this.groupBox8.TabStop = false;
            // 
            // btnDownloadRampTest
            // 
            this.btnDownloadRampTest.BackColor = System.Drawing.Color.Black;
            this.btnDownloadRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownloadRampTest.ForeColor = System.Drawing.Color.White;
            this.btnDownloadRampTest.Location = new System.Drawing.Point(551, 67);
            this.btnDownloadRampTest.Name = "btnDownloadRampTest";
            this.btnDownloadRampTest.Size = new System.Drawing.Size(166, 48);
            this.btnDownloadRampTest.TabIndex = 80;
            this.btnDownloadRampTest.Text = "Download";
            this.btnDownloadRampTest.UseVisualStyleBackColor = false;
            this.btnDownloadRampTest.Click += new System.EventHandler(this.btnDownloadRampTest_Click);
            // 
            // btnStartRampTest
            // 
            this.btnStartRampTest.BackColor = System.Drawing.Color.Black;
            this.btnStartRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartRampTest.ForeColor = System.Drawing.Color.White;
            this.btnStartRampTest.Location = new System.Drawing.Point(552, 13);
            this.btnStartRampTest.Name = "btnStartRampTest";
            this.btnStartRampTest.Size = new System.Drawing.Size(166, 48);
            this.btnStartRampTest.TabIndex = 79;
            this.btnStartRampTest.Text = "Start";
            this.btnStartRampTest.UseVisualStyleBackColor = false;
            this.btnStartRampTest.Click += new System.EventHandler(this.btnStartRampTest_Click);
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label69.Location = new System.Drawing.Point(237, 0);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(110, 24);
            this.label69.TabIndex = 54;
            this.label69.Text = "Ramp Test";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(205, 37);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(181, 24);
            this.label21.TabIndex = 50;
            this.label21.Text = "Start Ramp Test :  ";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(77, 79);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(304, 24);
            this.label20.TabIndex = 52;
            this.label20.Text = "Download / Check Ramp Test : ";
            // 
            // btnRampTestSkip
            // 
            this.btnRampTestSkip.BackColor = System.Drawing.Color.Black;
            this.btnRampTestSkip.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRampTestSkip.ForeColor = System.Drawing.Color.White;
            this.btnRampTestSkip.Location = new System.Drawing.Point(561, 33);
            this.btnRampTestSkip.Name = "btnRampTestSkip";
            this.btnRampTestSkip.Size = new System.Drawing.Size(168, 48);
            this.btnRampTestSkip.TabIndex = 78;
            this.btnRampTestSkip.Text = "Skip RAMP Test";
            this.btnRampTestSkip.UseVisualStyleBackColor = false;
            this.btnRampTestSkip.Click += new System.EventHandler(this.btnRampTestSkip_Click);
            // 
            // btnViewData
            // 
            this.btnViewData.BackColor = System.Drawing.Color.Black;
            this.btnViewData.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewData.ForeColor = System.Drawing.Color.White;
            this.btnViewData.Location = new System.Drawing.Point(207, 534);
            this.btnViewData.Name = "btnViewData";
            this.btnViewData.Size = new System.Drawing.Size(287, 48);
            this.btnViewData.TabIndex = 79;
            this.btnViewData.Text = "View Data";
            this.btnViewData.UseVisualStyleBackColor = false;
            this.btnViewData.Click += new System.EventHandler(this.btnViewData_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(36, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 24);
            this.label1.TabIndex = 86;
            this.label1.Text = "Device Id :";
            // 
            // lblDeviceId
            // 
            this.lblDeviceId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDeviceId.AutoSize = true;
            this.lblDeviceId.BackColor = System.Drawing.Color.Silver;
            this.lblDeviceId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceId.Location = new System.Drawing.Point(151, 3);
            this.lblDeviceId.Name = "lblDeviceId";
            this.lblDeviceId.Size = new System.Drawing.Size(98, 24);
            this.lblDeviceId.TabIndex = 85;
            this.lblDeviceId.Text = "64556546";
            // 
            // btnConnectDevice
            // 
            this.btnConnectDevice.BackColor = System.Drawing.Color.Black;
            this.btnConnectDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnectDevice.ForeColor = System.Drawing.Color.White;
            this.btnConnectDevice.Location = new System.Drawing.Point(398, 33);
            this.btnConnectDevice.Name = "btnConnectDevice";
            this.btnConnectDevice.Size = new System.Drawing.Size(157, 48);
            this.btnConnectDevice.TabIndex = 81;
            this.btnConnectDevice.Text = "Connect Device";
            this.btnConnectDevice.UseVisualStyleBackColor = false;
            this.btnConnectDevice.Click += new System.EventHandler(this.btnConnectDevice_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(14, 97);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 13);
            this.lblMessage.TabIndex = 87;
            // 
            // lblTrailCount
            // 
            this.lblTrailCount.AutoSize = true;
            this.lblTrailCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrailCount.ForeColor = System.Drawing.Color.Blue;
            this.lblTrailCount.Location = new System.Drawing.Point(695, 4);
            this.lblTrailCount.Name = "lblTrailCount";
            this.lblTrailCount.Size = new System.Drawing.Size(38, 24);
            this.lblTrailCount.TabIndex = 89;
            this.lblTrailCount.Text = "----";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label60.ForeColor = System.Drawing.Color.Black;
            this.label60.Location = new System.Drawing.Point(510, 4);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(179, 24);
            this.label60.TabIndex = 88;
            this.label60.Text = "Rework Number : ";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Silver;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 24);
            this.label3.TabIndex = 95;
            this.label3.Text = "Device Type :";
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDeviceType.AutoSize = true;
            this.lblDeviceType.BackColor = System.Drawing.Color.Silver;
            this.lblDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceType.Location = new System.Drawing.Point(151, 33);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.Size = new System.Drawing.Size(73, 24);
            this.lblDeviceType.TabIndex = 94;
            this.lblDeviceType.Text = "Transit";
            // 
            // JobcardRampTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 594);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblDeviceType);
            this.Controls.Add(this.lblTrailCount);
            this.Controls.Add(this.label60);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnConnectDevice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDeviceId);
            this.Controls.Add(this.btnViewData);
            this.Controls.Add(this.btnRampTestSkip);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox8);
            this.Location = new System.Drawing.Point(365, 180);
            this.Name = "JobcardRampTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "RampTest";
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox textBoxRampTestResult;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox textBoxNoErrorCommunicationRampTest;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxNoErrorBatteryRampTest;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxNoErrorRHRampTest;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBoxNoErrorTempRampTest;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btnRampTestSkip;
        private System.Windows.Forms.Button btnStartRampTest;
        private System.Windows.Forms.Button btnDownloadRampTest;
        private System.Windows.Forms.Button btnViewData;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDeviceId;
        private System.Windows.Forms.Button btnConnectDevice;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblTrailCount;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDeviceType;
    }
}
