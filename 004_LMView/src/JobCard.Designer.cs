namespace LMView
{
    partial class JobCard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobCard));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPCBIDCode = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBoxPCBIDNumber = new System.Windows.Forms.TextBox();
            this.tabControlJobCard = new System.Windows.Forms.TabControl();
            this.tabStep1 = new System.Windows.Forms.TabPage();
            this.textBoxCurrentOfLM = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnInsertStep1 = new System.Windows.Forms.Button();
            this.textBoxBVBeforeInsertInLM = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxBVAfterSwitchPressed = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxBVBeforeSwitchPressed = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxThermistorCalibrationFileNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabStep2 = new System.Windows.Forms.TabPage();
            this.textBoxRampTestResult = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxNoErrorLRCRampTest = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxNoErrorBatteryRampTest = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxNoErrorRHRampTest = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxNoErrorTempRampTest = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnDownloadRampTest = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnStartRampTest = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tabStep3 = new System.Windows.Forms.TabPage();
            this.textBoxBVafter7DayTest = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox7DayTestResult = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxNoErrorLRC7DayTest = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.textBoxNoErrorBattery7DayTest = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxNoErrorRH7DayTest = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxNoErrorTemp7DayTest = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.btnDownload7DayTest = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.btnStart7DayTest = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tabStep4 = new System.Windows.Forms.TabPage();
            this.btnInsertSerialNo = new System.Windows.Forms.Button();
            this.textBoxSerialNo = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tabControlJobCard.SuspendLayout();
            this.tabStep1.SuspendLayout();
            this.tabStep2.SuspendLayout();
            this.tabStep3.SuspendLayout();
            this.tabStep4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PCB-ID : ";
            // 
            // cmbPCBIDCode
            // 
            this.cmbPCBIDCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbPCBIDCode.FormattingEnabled = true;
            this.cmbPCBIDCode.Location = new System.Drawing.Point(77, 12);
            this.cmbPCBIDCode.Name = "cmbPCBIDCode";
            this.cmbPCBIDCode.Size = new System.Drawing.Size(61, 21);
            this.cmbPCBIDCode.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(144, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "-";
            // 
            // txtBoxPCBIDNumber
            // 
            this.txtBoxPCBIDNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxPCBIDNumber.Location = new System.Drawing.Point(160, 13);
            this.txtBoxPCBIDNumber.MaxLength = 5;
            this.txtBoxPCBIDNumber.Name = "txtBoxPCBIDNumber";
            this.txtBoxPCBIDNumber.Size = new System.Drawing.Size(103, 20);
            this.txtBoxPCBIDNumber.TabIndex = 2;
            this.txtBoxPCBIDNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtBoxPCBIDNumber_Validating);
            // 
            // tabControlJobCard
            // 
            this.tabControlJobCard.Controls.Add(this.tabStep1);
            this.tabControlJobCard.Controls.Add(this.tabStep2);
            this.tabControlJobCard.Controls.Add(this.tabStep3);
            this.tabControlJobCard.Controls.Add(this.tabStep4);
            this.tabControlJobCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlJobCard.Location = new System.Drawing.Point(12, 48);
            this.tabControlJobCard.Name = "tabControlJobCard";
            this.tabControlJobCard.SelectedIndex = 0;
            this.tabControlJobCard.Size = new System.Drawing.Size(501, 300);
            this.tabControlJobCard.TabIndex = 8;
            // 
            // tabStep1
            // 
            this.tabStep1.Controls.Add(this.textBoxCurrentOfLM);
            this.tabStep1.Controls.Add(this.label7);
            this.tabStep1.Controls.Add(this.btnInsertStep1);
            this.tabStep1.Controls.Add(this.textBoxBVBeforeInsertInLM);
            this.tabStep1.Controls.Add(this.label6);
            this.tabStep1.Controls.Add(this.textBoxBVAfterSwitchPressed);
            this.tabStep1.Controls.Add(this.label5);
            this.tabStep1.Controls.Add(this.textBoxBVBeforeSwitchPressed);
            this.tabStep1.Controls.Add(this.label4);
            this.tabStep1.Controls.Add(this.textBoxThermistorCalibrationFileNo);
            this.tabStep1.Controls.Add(this.label3);
            this.tabStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabStep1.Location = new System.Drawing.Point(4, 22);
            this.tabStep1.Name = "tabStep1";
            this.tabStep1.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep1.Size = new System.Drawing.Size(493, 274);
            this.tabStep1.TabIndex = 0;
            this.tabStep1.Text = "Step - 1";
            this.tabStep1.UseVisualStyleBackColor = true;
            // 
            // textBoxCurrentOfLM
            // 
            this.textBoxCurrentOfLM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCurrentOfLM.Location = new System.Drawing.Point(369, 123);
            this.textBoxCurrentOfLM.Name = "textBoxCurrentOfLM";
            this.textBoxCurrentOfLM.Size = new System.Drawing.Size(100, 20);
            this.textBoxCurrentOfLM.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(15, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(334, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Current of LM (µA) (<20µA forLM-Transit; <50µA for LM) : ";
            // 
            // btnInsertStep1
            // 
            this.btnInsertStep1.Location = new System.Drawing.Point(369, 149);
            this.btnInsertStep1.Name = "btnInsertStep1";
            this.btnInsertStep1.Size = new System.Drawing.Size(100, 23);
            this.btnInsertStep1.TabIndex = 8;
            this.btnInsertStep1.Text = "Insert";
            this.btnInsertStep1.UseVisualStyleBackColor = true;
            this.btnInsertStep1.Click += new System.EventHandler(this.btnInsertStep1_Click);
            // 
            // textBoxBVBeforeInsertInLM
            // 
            this.textBoxBVBeforeInsertInLM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBVBeforeInsertInLM.Location = new System.Drawing.Point(369, 95);
            this.textBoxBVBeforeInsertInLM.Name = "textBoxBVBeforeInsertInLM";
            this.textBoxBVBeforeInsertInLM.Size = new System.Drawing.Size(100, 20);
            this.textBoxBVBeforeInsertInLM.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(15, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(253, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Battery Voltage before inserting in LM (V) : ";
            // 
            // textBoxBVAfterSwitchPressed
            // 
            this.textBoxBVAfterSwitchPressed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBVAfterSwitchPressed.Location = new System.Drawing.Point(369, 69);
            this.textBoxBVAfterSwitchPressed.Name = "textBoxBVAfterSwitchPressed";
            this.textBoxBVAfterSwitchPressed.Size = new System.Drawing.Size(100, 20);
            this.textBoxBVAfterSwitchPressed.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(15, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(329, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Battery voltage in battery tester after switch is pressed : ";
            // 
            // textBoxBVBeforeSwitchPressed
            // 
            this.textBoxBVBeforeSwitchPressed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBVBeforeSwitchPressed.Location = new System.Drawing.Point(369, 43);
            this.textBoxBVBeforeSwitchPressed.Name = "textBoxBVBeforeSwitchPressed";
            this.textBoxBVBeforeSwitchPressed.Size = new System.Drawing.Size(100, 20);
            this.textBoxBVBeforeSwitchPressed.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(15, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(339, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Battery voltage in battery tester before switch is pressed : ";
            // 
            // textBoxThermistorCalibrationFileNo
            // 
            this.textBoxThermistorCalibrationFileNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxThermistorCalibrationFileNo.Location = new System.Drawing.Point(369, 17);
            this.textBoxThermistorCalibrationFileNo.Name = "textBoxThermistorCalibrationFileNo";
            this.textBoxThermistorCalibrationFileNo.Size = new System.Drawing.Size(100, 20);
            this.textBoxThermistorCalibrationFileNo.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(15, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(188, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Thermistor Calibration File no. : ";
            // 
            // tabStep2
            // 
            this.tabStep2.Controls.Add(this.textBoxRampTestResult);
            this.tabStep2.Controls.Add(this.label15);
            this.tabStep2.Controls.Add(this.textBoxNoErrorLRCRampTest);
            this.tabStep2.Controls.Add(this.label14);
            this.tabStep2.Controls.Add(this.textBoxNoErrorBatteryRampTest);
            this.tabStep2.Controls.Add(this.label13);
            this.tabStep2.Controls.Add(this.textBoxNoErrorRHRampTest);
            this.tabStep2.Controls.Add(this.label12);
            this.tabStep2.Controls.Add(this.textBoxNoErrorTempRampTest);
            this.tabStep2.Controls.Add(this.label11);
            this.tabStep2.Controls.Add(this.label10);
            this.tabStep2.Controls.Add(this.btnDownloadRampTest);
            this.tabStep2.Controls.Add(this.label9);
            this.tabStep2.Controls.Add(this.btnStartRampTest);
            this.tabStep2.Controls.Add(this.label8);
            this.tabStep2.Location = new System.Drawing.Point(4, 22);
            this.tabStep2.Name = "tabStep2";
            this.tabStep2.Padding = new System.Windows.Forms.Padding(3);
            this.tabStep2.Size = new System.Drawing.Size(493, 274);
            this.tabStep2.TabIndex = 1;
            this.tabStep2.Text = "Step - 2";
            this.tabStep2.UseVisualStyleBackColor = true;
            // 
            // textBoxRampTestResult
            // 
            this.textBoxRampTestResult.Enabled = false;
            this.textBoxRampTestResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRampTestResult.Location = new System.Drawing.Point(374, 209);
            this.textBoxRampTestResult.Name = "textBoxRampTestResult";
            this.textBoxRampTestResult.Size = new System.Drawing.Size(100, 20);
            this.textBoxRampTestResult.TabIndex = 33;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(20, 215);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(120, 13);
            this.label15.TabIndex = 32;
            this.label15.Text = "Ramp Test Result : ";
            // 
            // textBoxNoErrorLRCRampTest
            // 
            this.textBoxNoErrorLRCRampTest.Enabled = false;
            this.textBoxNoErrorLRCRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorLRCRampTest.Location = new System.Drawing.Point(374, 182);
            this.textBoxNoErrorLRCRampTest.Name = "textBoxNoErrorLRCRampTest";
            this.textBoxNoErrorLRCRampTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorLRCRampTest.TabIndex = 31;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(20, 189);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 13);
            this.label14.TabIndex = 30;
            this.label14.Text = "Error in LRC : ";
            // 
            // textBoxNoErrorBatteryRampTest
            // 
            this.textBoxNoErrorBatteryRampTest.Enabled = false;
            this.textBoxNoErrorBatteryRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorBatteryRampTest.Location = new System.Drawing.Point(374, 155);
            this.textBoxNoErrorBatteryRampTest.Name = "textBoxNoErrorBatteryRampTest";
            this.textBoxNoErrorBatteryRampTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorBatteryRampTest.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(20, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "Error in Battery : ";
            // 
            // textBoxNoErrorRHRampTest
            // 
            this.textBoxNoErrorRHRampTest.Enabled = false;
            this.textBoxNoErrorRHRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorRHRampTest.Location = new System.Drawing.Point(374, 128);
            this.textBoxNoErrorRHRampTest.Name = "textBoxNoErrorRHRampTest";
            this.textBoxNoErrorRHRampTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorRHRampTest.TabIndex = 27;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(20, 135);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(161, 13);
            this.label12.TabIndex = 26;
            this.label12.Text = "Error in RH Measurement : ";
            // 
            // textBoxNoErrorTempRampTest
            // 
            this.textBoxNoErrorTempRampTest.Enabled = false;
            this.textBoxNoErrorTempRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorTempRampTest.Location = new System.Drawing.Point(374, 101);
            this.textBoxNoErrorTempRampTest.Name = "textBoxNoErrorTempRampTest";
            this.textBoxNoErrorTempRampTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorTempRampTest.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(20, 108);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(214, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Error in Temperature Measurement : ";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(20, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(149, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "No. of Errors in Device : ";
            // 
            // btnDownloadRampTest
            // 
            this.btnDownloadRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownloadRampTest.Location = new System.Drawing.Point(374, 45);
            this.btnDownloadRampTest.Name = "btnDownloadRampTest";
            this.btnDownloadRampTest.Size = new System.Drawing.Size(100, 23);
            this.btnDownloadRampTest.TabIndex = 22;
            this.btnDownloadRampTest.Text = "Download";
            this.btnDownloadRampTest.UseVisualStyleBackColor = true;
            this.btnDownloadRampTest.Click += new System.EventHandler(this.btnDownloadRampTest_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(20, 55);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(190, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Download / Check Ramp Test : ";
            // 
            // btnStartRampTest
            // 
            this.btnStartRampTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartRampTest.Location = new System.Drawing.Point(374, 18);
            this.btnStartRampTest.Name = "btnStartRampTest";
            this.btnStartRampTest.Size = new System.Drawing.Size(100, 23);
            this.btnStartRampTest.TabIndex = 20;
            this.btnStartRampTest.Text = "Start";
            this.btnStartRampTest.UseVisualStyleBackColor = true;
            this.btnStartRampTest.Click += new System.EventHandler(this.btnStartRampTest_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(20, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(115, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "Start Ramp Test :  ";
            // 
            // tabStep3
            // 
            this.tabStep3.Controls.Add(this.textBoxBVafter7DayTest);
            this.tabStep3.Controls.Add(this.label24);
            this.tabStep3.Controls.Add(this.textBox7DayTestResult);
            this.tabStep3.Controls.Add(this.label18);
            this.tabStep3.Controls.Add(this.textBoxNoErrorLRC7DayTest);
            this.tabStep3.Controls.Add(this.label19);
            this.tabStep3.Controls.Add(this.textBoxNoErrorBattery7DayTest);
            this.tabStep3.Controls.Add(this.label20);
            this.tabStep3.Controls.Add(this.textBoxNoErrorRH7DayTest);
            this.tabStep3.Controls.Add(this.label21);
            this.tabStep3.Controls.Add(this.textBoxNoErrorTemp7DayTest);
            this.tabStep3.Controls.Add(this.label22);
            this.tabStep3.Controls.Add(this.label23);
            this.tabStep3.Controls.Add(this.btnDownload7DayTest);
            this.tabStep3.Controls.Add(this.label17);
            this.tabStep3.Controls.Add(this.btnStart7DayTest);
            this.tabStep3.Controls.Add(this.label16);
            this.tabStep3.Location = new System.Drawing.Point(4, 22);
            this.tabStep3.Name = "tabStep3";
            this.tabStep3.Size = new System.Drawing.Size(493, 274);
            this.tabStep3.TabIndex = 2;
            this.tabStep3.Text = "Step - 3";
            this.tabStep3.UseVisualStyleBackColor = true;
            // 
            // textBoxBVafter7DayTest
            // 
            this.textBoxBVafter7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxBVafter7DayTest.Location = new System.Drawing.Point(375, 240);
            this.textBoxBVafter7DayTest.Name = "textBoxBVafter7DayTest";
            this.textBoxBVafter7DayTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxBVafter7DayTest.TabIndex = 44;
            this.textBoxBVafter7DayTest.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxBVafter7DayTest_Validating);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(21, 247);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(202, 13);
            this.label24.TabIndex = 43;
            this.label24.Text = "Battery Voltage after 7-Day Test : ";
            // 
            // textBox7DayTestResult
            // 
            this.textBox7DayTestResult.Enabled = false;
            this.textBox7DayTestResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox7DayTestResult.Location = new System.Drawing.Point(375, 212);
            this.textBox7DayTestResult.Name = "textBox7DayTestResult";
            this.textBox7DayTestResult.Size = new System.Drawing.Size(100, 20);
            this.textBox7DayTestResult.TabIndex = 42;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(21, 218);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(121, 13);
            this.label18.TabIndex = 41;
            this.label18.Text = "7-Day Test Result : ";
            // 
            // textBoxNoErrorLRC7DayTest
            // 
            this.textBoxNoErrorLRC7DayTest.Enabled = false;
            this.textBoxNoErrorLRC7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorLRC7DayTest.Location = new System.Drawing.Point(375, 185);
            this.textBoxNoErrorLRC7DayTest.Name = "textBoxNoErrorLRC7DayTest";
            this.textBoxNoErrorLRC7DayTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorLRC7DayTest.TabIndex = 40;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(21, 192);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(88, 13);
            this.label19.TabIndex = 39;
            this.label19.Text = "Error in LRC : ";
            // 
            // textBoxNoErrorBattery7DayTest
            // 
            this.textBoxNoErrorBattery7DayTest.Enabled = false;
            this.textBoxNoErrorBattery7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorBattery7DayTest.Location = new System.Drawing.Point(375, 158);
            this.textBoxNoErrorBattery7DayTest.Name = "textBoxNoErrorBattery7DayTest";
            this.textBoxNoErrorBattery7DayTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorBattery7DayTest.TabIndex = 38;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(21, 165);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(104, 13);
            this.label20.TabIndex = 37;
            this.label20.Text = "Error in Battery : ";
            // 
            // textBoxNoErrorRH7DayTest
            // 
            this.textBoxNoErrorRH7DayTest.Enabled = false;
            this.textBoxNoErrorRH7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorRH7DayTest.Location = new System.Drawing.Point(375, 131);
            this.textBoxNoErrorRH7DayTest.Name = "textBoxNoErrorRH7DayTest";
            this.textBoxNoErrorRH7DayTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorRH7DayTest.TabIndex = 36;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(21, 138);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(161, 13);
            this.label21.TabIndex = 35;
            this.label21.Text = "Error in RH Measurement : ";
            // 
            // textBoxNoErrorTemp7DayTest
            // 
            this.textBoxNoErrorTemp7DayTest.Enabled = false;
            this.textBoxNoErrorTemp7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNoErrorTemp7DayTest.Location = new System.Drawing.Point(375, 104);
            this.textBoxNoErrorTemp7DayTest.Name = "textBoxNoErrorTemp7DayTest";
            this.textBoxNoErrorTemp7DayTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxNoErrorTemp7DayTest.TabIndex = 34;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(21, 111);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(214, 13);
            this.label22.TabIndex = 33;
            this.label22.Text = "Error in Temperature Measurement : ";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(21, 84);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(149, 13);
            this.label23.TabIndex = 32;
            this.label23.Text = "No. of Errors in Device : ";
            // 
            // btnDownload7DayTest
            // 
            this.btnDownload7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownload7DayTest.Location = new System.Drawing.Point(375, 47);
            this.btnDownload7DayTest.Name = "btnDownload7DayTest";
            this.btnDownload7DayTest.Size = new System.Drawing.Size(100, 23);
            this.btnDownload7DayTest.TabIndex = 31;
            this.btnDownload7DayTest.Text = "Download";
            this.btnDownload7DayTest.UseVisualStyleBackColor = true;
            this.btnDownload7DayTest.Click += new System.EventHandler(this.btnDownload7DayTest_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(21, 57);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(191, 13);
            this.label17.TabIndex = 30;
            this.label17.Text = "Download / Check 7-Day Test : ";
            // 
            // btnStart7DayTest
            // 
            this.btnStart7DayTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStart7DayTest.Location = new System.Drawing.Point(375, 18);
            this.btnStart7DayTest.Name = "btnStart7DayTest";
            this.btnStart7DayTest.Size = new System.Drawing.Size(100, 23);
            this.btnStart7DayTest.TabIndex = 29;
            this.btnStart7DayTest.Text = "Start";
            this.btnStart7DayTest.UseVisualStyleBackColor = true;
            this.btnStart7DayTest.Click += new System.EventHandler(this.btnStart7DayTest_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(21, 28);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "Start 7-Day Test : ";
            // 
            // tabStep4
            // 
            this.tabStep4.Controls.Add(this.btnInsertSerialNo);
            this.tabStep4.Controls.Add(this.textBoxSerialNo);
            this.tabStep4.Controls.Add(this.label25);
            this.tabStep4.Location = new System.Drawing.Point(4, 22);
            this.tabStep4.Name = "tabStep4";
            this.tabStep4.Size = new System.Drawing.Size(493, 274);
            this.tabStep4.TabIndex = 3;
            this.tabStep4.Text = "Step - 4";
            this.tabStep4.UseVisualStyleBackColor = true;
            // 
            // btnInsertSerialNo
            // 
            this.btnInsertSerialNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInsertSerialNo.Location = new System.Drawing.Point(369, 17);
            this.btnInsertSerialNo.Name = "btnInsertSerialNo";
            this.btnInsertSerialNo.Size = new System.Drawing.Size(100, 23);
            this.btnInsertSerialNo.TabIndex = 15;
            this.btnInsertSerialNo.Text = "Insert";
            this.btnInsertSerialNo.UseVisualStyleBackColor = true;
            this.btnInsertSerialNo.Click += new System.EventHandler(this.btnInsertSerialNo_Click);
            // 
            // textBoxSerialNo
            // 
            this.textBoxSerialNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSerialNo.Location = new System.Drawing.Point(263, 19);
            this.textBoxSerialNo.MaxLength = 8;
            this.textBoxSerialNo.Name = "textBoxSerialNo";
            this.textBoxSerialNo.Size = new System.Drawing.Size(100, 20);
            this.textBoxSerialNo.TabIndex = 14;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(15, 26);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(107, 13);
            this.label25.TabIndex = 13;
            this.label25.Text = "Insert Serial No : ";
            // 
            // JobCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 360);
            this.Controls.Add(this.tabControlJobCard);
            this.Controls.Add(this.txtBoxPCBIDNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbPCBIDCode);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JobCard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Job-Card";
            this.Load += new System.EventHandler(this.JobCard_Load);
            this.tabControlJobCard.ResumeLayout(false);
            this.tabStep1.ResumeLayout(false);
            this.tabStep1.PerformLayout();
            this.tabStep2.ResumeLayout(false);
            this.tabStep2.PerformLayout();
            this.tabStep3.ResumeLayout(false);
            this.tabStep3.PerformLayout();
            this.tabStep4.ResumeLayout(false);
            this.tabStep4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbPCBIDCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBoxPCBIDNumber;
        private System.Windows.Forms.TabControl tabControlJobCard;
        private System.Windows.Forms.TabPage tabStep1;
        private System.Windows.Forms.TextBox textBoxBVBeforeInsertInLM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxBVAfterSwitchPressed;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxBVBeforeSwitchPressed;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxThermistorCalibrationFileNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabStep2;
        private System.Windows.Forms.TextBox textBoxRampTestResult;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxNoErrorLRCRampTest;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxNoErrorBatteryRampTest;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxNoErrorRHRampTest;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxNoErrorTempRampTest;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnDownloadRampTest;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnStartRampTest;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage tabStep3;
        private System.Windows.Forms.TextBox textBox7DayTestResult;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxNoErrorLRC7DayTest;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textBoxNoErrorBattery7DayTest;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBoxNoErrorRH7DayTest;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBoxNoErrorTemp7DayTest;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button btnDownload7DayTest;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnStart7DayTest;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxBVafter7DayTest;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabStep4;
        private System.Windows.Forms.Button btnInsertSerialNo;
        private System.Windows.Forms.TextBox textBoxSerialNo;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button btnInsertStep1;
        private System.Windows.Forms.TextBox textBoxCurrentOfLM;
        private System.Windows.Forms.Label label7;
    }
}
