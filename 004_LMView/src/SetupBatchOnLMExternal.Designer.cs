namespace LMView
{
    partial class SetupBatchOnLMExternal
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupBatchOnLMExternal));
            this.gBoxBatchParameters = new System.Windows.Forms.GroupBox();
            this.txtBoxMultiplier = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBoxOffset = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtBoxSpan = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtBoxRangeLow = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbSensorType = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbTempUnit = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtBoxAlarmTemLow = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBoxAlarmTemHigh = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBoxBatchName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBoxID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.cmdConfigureBatch = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBoxDisplay = new System.Windows.Forms.GroupBox();
            this.rbPermenantOn = new System.Windows.Forms.RadioButton();
            this.rbAutoDisplay = new System.Windows.Forms.RadioButton();
            this.groupBoxDateTime = new System.Windows.Forms.GroupBox();
            this.txtBoxStopTime = new System.Windows.Forms.TextBox();
            this.txtBoxStartTime = new System.Windows.Forms.TextBox();
            this.txtBoxCurrentTime = new System.Windows.Forms.TextBox();
            this.btnClockDateTime = new System.Windows.Forms.Button();
            this.btnStopDateTime = new System.Windows.Forms.Button();
            this.btnStartDateTime = new System.Windows.Forms.Button();
            this.btnCurrentDateTime = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBoxReadings = new System.Windows.Forms.GroupBox();
            this.hourNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.minNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.secNumUpDown = new System.Windows.Forms.NumericUpDown();
            this.txtBoxNumOfReadings = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.gBoxBatchParameters.SuspendLayout();
            this.groupBoxDisplay.SuspendLayout();
            this.groupBoxDateTime.SuspendLayout();
            this.groupBoxReadings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hourNumUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secNumUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // gBoxBatchParameters
            // 
            this.gBoxBatchParameters.Controls.Add(this.txtBoxMultiplier);
            this.gBoxBatchParameters.Controls.Add(this.label14);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxOffset);
            this.gBoxBatchParameters.Controls.Add(this.label15);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxSpan);
            this.gBoxBatchParameters.Controls.Add(this.label16);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxRangeLow);
            this.gBoxBatchParameters.Controls.Add(this.label17);
            this.gBoxBatchParameters.Controls.Add(this.cmbSensorType);
            this.gBoxBatchParameters.Controls.Add(this.label13);
            this.gBoxBatchParameters.Controls.Add(this.cmbTempUnit);
            this.gBoxBatchParameters.Controls.Add(this.label8);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxAlarmTemLow);
            this.gBoxBatchParameters.Controls.Add(this.label4);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxAlarmTemHigh);
            this.gBoxBatchParameters.Controls.Add(this.label3);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxBatchName);
            this.gBoxBatchParameters.Controls.Add(this.label2);
            this.gBoxBatchParameters.Controls.Add(this.txtBoxID);
            this.gBoxBatchParameters.Controls.Add(this.label1);
            this.gBoxBatchParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gBoxBatchParameters.Location = new System.Drawing.Point(12, 12);
            this.gBoxBatchParameters.Name = "gBoxBatchParameters";
            this.gBoxBatchParameters.Size = new System.Drawing.Size(295, 351);
            this.gBoxBatchParameters.TabIndex = 0;
            this.gBoxBatchParameters.TabStop = false;
            this.gBoxBatchParameters.Text = "Batch Parameters";
            // 
            // txtBoxMultiplier
            // 
            this.txtBoxMultiplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxMultiplier.Location = new System.Drawing.Point(165, 316);
            this.txtBoxMultiplier.Name = "txtBoxMultiplier";
            this.txtBoxMultiplier.Size = new System.Drawing.Size(120, 20);
            this.txtBoxMultiplier.TabIndex = 39;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(18, 323);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 13);
            this.label14.TabIndex = 38;
            this.label14.Text = "Multiplier";
            // 
            // txtBoxOffset
            // 
            this.txtBoxOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxOffset.Location = new System.Drawing.Point(165, 283);
            this.txtBoxOffset.Name = "txtBoxOffset";
            this.txtBoxOffset.Size = new System.Drawing.Size(120, 20);
            this.txtBoxOffset.TabIndex = 37;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(18, 290);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 13);
            this.label15.TabIndex = 36;
            this.label15.Text = "Offset";
            // 
            // txtBoxSpan
            // 
            this.txtBoxSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxSpan.Location = new System.Drawing.Point(165, 250);
            this.txtBoxSpan.Name = "txtBoxSpan";
            this.txtBoxSpan.Size = new System.Drawing.Size(120, 20);
            this.txtBoxSpan.TabIndex = 35;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(18, 257);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(36, 13);
            this.label16.TabIndex = 34;
            this.label16.Text = "Span";
            // 
            // txtBoxRangeLow
            // 
            this.txtBoxRangeLow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxRangeLow.Location = new System.Drawing.Point(165, 219);
            this.txtBoxRangeLow.Name = "txtBoxRangeLow";
            this.txtBoxRangeLow.Size = new System.Drawing.Size(120, 20);
            this.txtBoxRangeLow.TabIndex = 33;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(18, 226);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(71, 13);
            this.label17.TabIndex = 32;
            this.label17.Text = "Range Low";
            // 
            // cmbSensorType
            // 
            this.cmbSensorType.FormattingEnabled = true;
            this.cmbSensorType.Location = new System.Drawing.Point(165, 185);
            this.cmbSensorType.Name = "cmbSensorType";
            this.cmbSensorType.Size = new System.Drawing.Size(120, 21);
            this.cmbSensorType.TabIndex = 31;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(18, 193);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "Sensor Type";
            // 
            // cmbTempUnit
            // 
            this.cmbTempUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTempUnit.FormattingEnabled = true;
            this.cmbTempUnit.Items.AddRange(new object[] {
            "Deg C",
            "Deg F"});
            this.cmbTempUnit.Location = new System.Drawing.Point(165, 150);
            this.cmbTempUnit.Name = "cmbTempUnit";
            this.cmbTempUnit.Size = new System.Drawing.Size(120, 21);
            this.cmbTempUnit.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(18, 158);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(130, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Unit Temperature C/F";
            // 
            // txtBoxAlarmTemLow
            // 
            this.txtBoxAlarmTemLow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxAlarmTemLow.Location = new System.Drawing.Point(165, 118);
            this.txtBoxAlarmTemLow.Name = "txtBoxAlarmTemLow";
            this.txtBoxAlarmTemLow.Size = new System.Drawing.Size(120, 20);
            this.txtBoxAlarmTemLow.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(18, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Alarm Temperature Low";
            // 
            // txtBoxAlarmTemHigh
            // 
            this.txtBoxAlarmTemHigh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxAlarmTemHigh.Location = new System.Drawing.Point(165, 87);
            this.txtBoxAlarmTemHigh.Name = "txtBoxAlarmTemHigh";
            this.txtBoxAlarmTemHigh.Size = new System.Drawing.Size(120, 20);
            this.txtBoxAlarmTemHigh.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(18, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Alarm Temperature High";
            // 
            // txtBoxBatchName
            // 
            this.txtBoxBatchName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxBatchName.Location = new System.Drawing.Point(165, 55);
            this.txtBoxBatchName.MaxLength = 100;
            this.txtBoxBatchName.Name = "txtBoxBatchName";
            this.txtBoxBatchName.Size = new System.Drawing.Size(120, 20);
            this.txtBoxBatchName.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(18, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Batch Name";
            // 
            // txtBoxID
            // 
            this.txtBoxID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxID.Location = new System.Drawing.Point(165, 24);
            this.txtBoxID.Name = "txtBoxID";
            this.txtBoxID.Size = new System.Drawing.Size(120, 20);
            this.txtBoxID.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(18, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID Number";
            // 
            // cmdEdit
            // 
            this.cmdEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdEdit.Location = new System.Drawing.Point(120, 375);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(75, 23);
            this.cmdEdit.TabIndex = 3;
            this.cmdEdit.Text = "&Edit";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdConfigureBatch
            // 
            this.cmdConfigureBatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdConfigureBatch.Location = new System.Drawing.Point(201, 375);
            this.cmdConfigureBatch.Name = "cmdConfigureBatch";
            this.cmdConfigureBatch.Size = new System.Drawing.Size(106, 23);
            this.cmdConfigureBatch.TabIndex = 4;
            this.cmdConfigureBatch.Text = "&Configure Batch";
            this.cmdConfigureBatch.UseVisualStyleBackColor = true;
            this.cmdConfigureBatch.Click += new System.EventHandler(this.cmdConfigureBatch_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(417, 375);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new System.Drawing.Point(336, 375);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // groupBoxDisplay
            // 
            this.groupBoxDisplay.Controls.Add(this.rbPermenantOn);
            this.groupBoxDisplay.Controls.Add(this.rbAutoDisplay);
            this.groupBoxDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDisplay.Location = new System.Drawing.Point(336, 263);
            this.groupBoxDisplay.Name = "groupBoxDisplay";
            this.groupBoxDisplay.Size = new System.Drawing.Size(294, 49);
            this.groupBoxDisplay.TabIndex = 10;
            this.groupBoxDisplay.TabStop = false;
            this.groupBoxDisplay.Text = "Display";
            // 
            // rbPermenantOn
            // 
            this.rbPermenantOn.AutoSize = true;
            this.rbPermenantOn.Location = new System.Drawing.Point(177, 19);
            this.rbPermenantOn.Name = "rbPermenantOn";
            this.rbPermenantOn.Size = new System.Drawing.Size(105, 17);
            this.rbPermenantOn.TabIndex = 1;
            this.rbPermenantOn.Text = "Permenant On";
            this.rbPermenantOn.UseVisualStyleBackColor = true;
            // 
            // rbAutoDisplay
            // 
            this.rbAutoDisplay.AutoSize = true;
            this.rbAutoDisplay.Checked = true;
            this.rbAutoDisplay.Location = new System.Drawing.Point(26, 19);
            this.rbAutoDisplay.Name = "rbAutoDisplay";
            this.rbAutoDisplay.Size = new System.Drawing.Size(117, 17);
            this.rbAutoDisplay.TabIndex = 0;
            this.rbAutoDisplay.TabStop = true;
            this.rbAutoDisplay.Text = "Auto Off Display";
            this.rbAutoDisplay.UseVisualStyleBackColor = true;
            // 
            // groupBoxDateTime
            // 
            this.groupBoxDateTime.Controls.Add(this.txtBoxStopTime);
            this.groupBoxDateTime.Controls.Add(this.txtBoxStartTime);
            this.groupBoxDateTime.Controls.Add(this.txtBoxCurrentTime);
            this.groupBoxDateTime.Controls.Add(this.btnClockDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnStopDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnStartDateTime);
            this.groupBoxDateTime.Controls.Add(this.btnCurrentDateTime);
            this.groupBoxDateTime.Controls.Add(this.label12);
            this.groupBoxDateTime.Controls.Add(this.label11);
            this.groupBoxDateTime.Controls.Add(this.label10);
            this.groupBoxDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxDateTime.Location = new System.Drawing.Point(336, 120);
            this.groupBoxDateTime.Name = "groupBoxDateTime";
            this.groupBoxDateTime.Size = new System.Drawing.Size(294, 139);
            this.groupBoxDateTime.TabIndex = 9;
            this.groupBoxDateTime.TabStop = false;
            this.groupBoxDateTime.Text = "Date And Time";
            // 
            // txtBoxStopTime
            // 
            this.txtBoxStopTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxStopTime.Location = new System.Drawing.Point(89, 105);
            this.txtBoxStopTime.Name = "txtBoxStopTime";
            this.txtBoxStopTime.ReadOnly = true;
            this.txtBoxStopTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxStopTime.TabIndex = 16;
            // 
            // txtBoxStartTime
            // 
            this.txtBoxStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxStartTime.Location = new System.Drawing.Point(89, 66);
            this.txtBoxStartTime.Name = "txtBoxStartTime";
            this.txtBoxStartTime.ReadOnly = true;
            this.txtBoxStartTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxStartTime.TabIndex = 15;
            // 
            // txtBoxCurrentTime
            // 
            this.txtBoxCurrentTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxCurrentTime.Location = new System.Drawing.Point(89, 29);
            this.txtBoxCurrentTime.Name = "txtBoxCurrentTime";
            this.txtBoxCurrentTime.ReadOnly = true;
            this.txtBoxCurrentTime.Size = new System.Drawing.Size(120, 20);
            this.txtBoxCurrentTime.TabIndex = 14;
            // 
            // btnClockDateTime
            // 
            this.btnClockDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClockDateTime.Image = global::LMView.Properties.Resources.Clock;
            this.btnClockDateTime.Location = new System.Drawing.Point(215, 22);
            this.btnClockDateTime.Name = "btnClockDateTime";
            this.btnClockDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnClockDateTime.TabIndex = 11;
            this.btnClockDateTime.UseVisualStyleBackColor = true;
            this.btnClockDateTime.Click += new System.EventHandler(this.btnClockDateTime_Click);
            // 
            // btnStopDateTime
            // 
            this.btnStopDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStopDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnStopDateTime.Location = new System.Drawing.Point(215, 98);
            this.btnStopDateTime.Name = "btnStopDateTime";
            this.btnStopDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnStopDateTime.TabIndex = 10;
            this.btnStopDateTime.UseVisualStyleBackColor = true;
            this.btnStopDateTime.Click += new System.EventHandler(this.btnStopDateTime_Click);
            // 
            // btnStartDateTime
            // 
            this.btnStartDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnStartDateTime.Location = new System.Drawing.Point(215, 60);
            this.btnStartDateTime.Name = "btnStartDateTime";
            this.btnStartDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnStartDateTime.TabIndex = 9;
            this.btnStartDateTime.UseVisualStyleBackColor = true;
            this.btnStartDateTime.Click += new System.EventHandler(this.btnStartDateTime_Click);
            // 
            // btnCurrentDateTime
            // 
            this.btnCurrentDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCurrentDateTime.Image = global::LMView.Properties.Resources.Calendar;
            this.btnCurrentDateTime.Location = new System.Drawing.Point(253, 22);
            this.btnCurrentDateTime.Name = "btnCurrentDateTime";
            this.btnCurrentDateTime.Size = new System.Drawing.Size(32, 32);
            this.btnCurrentDateTime.TabIndex = 8;
            this.btnCurrentDateTime.UseVisualStyleBackColor = true;
            this.btnCurrentDateTime.Visible = false;
            this.btnCurrentDateTime.Click += new System.EventHandler(this.btnCurrentDateTime_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(23, 109);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(33, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Stop";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(23, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Start";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(23, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Current";
            // 
            // groupBoxReadings
            // 
            this.groupBoxReadings.Controls.Add(this.hourNumUpDown);
            this.groupBoxReadings.Controls.Add(this.minNumUpDown);
            this.groupBoxReadings.Controls.Add(this.secNumUpDown);
            this.groupBoxReadings.Controls.Add(this.txtBoxNumOfReadings);
            this.groupBoxReadings.Controls.Add(this.label9);
            this.groupBoxReadings.Controls.Add(this.label5);
            this.groupBoxReadings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxReadings.Location = new System.Drawing.Point(336, 12);
            this.groupBoxReadings.Name = "groupBoxReadings";
            this.groupBoxReadings.Size = new System.Drawing.Size(294, 102);
            this.groupBoxReadings.TabIndex = 8;
            this.groupBoxReadings.TabStop = false;
            this.groupBoxReadings.Text = "Readings";
            // 
            // hourNumUpDown
            // 
            this.hourNumUpDown.BackColor = System.Drawing.Color.White;
            this.hourNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hourNumUpDown.Location = new System.Drawing.Point(166, 32);
            this.hourNumUpDown.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.hourNumUpDown.Name = "hourNumUpDown";
            this.hourNumUpDown.ReadOnly = true;
            this.hourNumUpDown.Size = new System.Drawing.Size(34, 20);
            this.hourNumUpDown.TabIndex = 8;
            // 
            // minNumUpDown
            // 
            this.minNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minNumUpDown.Location = new System.Drawing.Point(206, 32);
            this.minNumUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.minNumUpDown.Name = "minNumUpDown";
            this.minNumUpDown.Size = new System.Drawing.Size(36, 20);
            this.minNumUpDown.TabIndex = 7;
            // 
            // secNumUpDown
            // 
            this.secNumUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secNumUpDown.Location = new System.Drawing.Point(246, 32);
            this.secNumUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.secNumUpDown.Name = "secNumUpDown";
            this.secNumUpDown.Size = new System.Drawing.Size(36, 20);
            this.secNumUpDown.TabIndex = 6;
            this.secNumUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtBoxNumOfReadings
            // 
            this.txtBoxNumOfReadings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxNumOfReadings.Location = new System.Drawing.Point(166, 66);
            this.txtBoxNumOfReadings.Name = "txtBoxNumOfReadings";
            this.txtBoxNumOfReadings.Size = new System.Drawing.Size(116, 20);
            this.txtBoxNumOfReadings.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(23, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(124, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Number Of Readings";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(23, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Store Interval";
            // 
            // SetupBatchOnLMExternal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 409);
            this.Controls.Add(this.groupBoxDisplay);
            this.Controls.Add(this.groupBoxDateTime);
            this.Controls.Add(this.groupBoxReadings);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.cmdConfigureBatch);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.gBoxBatchParameters);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupBatchOnLMExternal";
            this.Text = "Setup Batch On LM";
            this.Load += new System.EventHandler(this.SetupBatchOnLM_Load);
            this.gBoxBatchParameters.ResumeLayout(false);
            this.gBoxBatchParameters.PerformLayout();
            this.groupBoxDisplay.ResumeLayout(false);
            this.groupBoxDisplay.PerformLayout();
            this.groupBoxDateTime.ResumeLayout(false);
            this.groupBoxDateTime.PerformLayout();
            this.groupBoxReadings.ResumeLayout(false);
            this.groupBoxReadings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hourNumUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minNumUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secNumUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gBoxBatchParameters;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtBoxAlarmTemLow;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBoxAlarmTemHigh;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBoxBatchName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBoxID;
        private System.Windows.Forms.ComboBox cmbTempUnit;
        private System.Windows.Forms.Button cmdEdit;
        private System.Windows.Forms.Button cmdConfigureBatch;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.GroupBox groupBoxDisplay;
        private System.Windows.Forms.RadioButton rbPermenantOn;
        private System.Windows.Forms.RadioButton rbAutoDisplay;
        private System.Windows.Forms.GroupBox groupBoxDateTime;
        private System.Windows.Forms.TextBox txtBoxStopTime;
        private System.Windows.Forms.TextBox txtBoxStartTime;
        private System.Windows.Forms.TextBox txtBoxCurrentTime;
        private System.Windows.Forms.Button btnClockDateTime;
        private System.Windows.Forms.Button btnStopDateTime;
        private System.Windows.Forms.Button btnStartDateTime;
        private System.Windows.Forms.Button btnCurrentDateTime;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBoxReadings;
        private System.Windows.Forms.NumericUpDown hourNumUpDown;
        private System.Windows.Forms.NumericUpDown minNumUpDown;
        private System.Windows.Forms.NumericUpDown secNumUpDown;
        private System.Windows.Forms.TextBox txtBoxNumOfReadings;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtBoxMultiplier;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtBoxOffset;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtBoxSpan;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtBoxRangeLow;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbSensorType;
    }
}
