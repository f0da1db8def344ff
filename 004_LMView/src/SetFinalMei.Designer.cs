namespace LMView
{
    partial class SetFinalMei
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetFinalMei));
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWeekDecrement = new System.Windows.Forms.Button();
            this.btnWeekIncrement = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnYearDecrement = new System.Windows.Forms.Button();
            this.btnYearIncrement = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtProductCode = new System.Windows.Forms.TextBox();
            this.txtYear = new System.Windows.Forms.TextBox();
            this.txtWeek = new System.Windows.Forms.TextBox();
            this.cmdSensor = new System.Windows.Forms.ComboBox();
            this.btnSetFinalMEI = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.txtWorkOrderNumber = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.cmbStoreInterval = new System.Windows.Forms.ComboBox();
            this.cmbMemory = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDeviceId = new System.Windows.Forms.Label();
            this.btnConnectDevice = new System.Windows.Forms.Button();
            this.groupBox13.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox13
            // 
            this.groupBox13.BackColor = System.Drawing.Color.Silver;
            this.groupBox13.Controls.Add(this.panel2);
            this.groupBox13.Controls.Add(this.panel1);
            this.groupBox13.Controls.Add(this.label5);
            this.groupBox13.Controls.Add(this.label4);
            this.groupBox13.Controls.Add(this.txtProductCode);
            this.groupBox13.Controls.Add(this.txtYear);
            this.groupBox13.Controls.Add(this.txtWeek);
            this.groupBox13.Controls.Add(this.cmdSensor);
            this.groupBox13.Controls.Add(this.btnSetFinalMEI);
            this.groupBox13.Controls.Add(this.label2);
            this.groupBox13.Controls.Add(this.label73);
            this.groupBox13.Controls.Add(this.txtWorkOrderNumber);
            this.groupBox13.Controls.Add(this.label72);
            this.groupBox13.Controls.Add(this.cmbStoreInterval);
            this.groupBox13.Controls.Add(this.cmbMemory);
            this.groupBox13.Controls.Add(this.label33);
            this.groupBox13.Controls.Add(this.label34);
            this.groupBox13.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox13.Location = new System.Drawing.Point(64, 70);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(804, 404);
            this.groupBox13.TabIndex = 71;
            this.groupBox13.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Controls.Add(this.btnWeekDecrement);
            this.panel2.Controls.Add(this.btnWeekIncrement);
            this.panel2.Location = new System.Drawing.Point(284, 73);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(92, 44);
            this.panel2.TabIndex = 94;
            // 
            // btnWeekDecrement
            // 
            this.btnWeekDecrement.BackColor = System.Drawing.Color.Black;
            this.btnWeekDecrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnWeekDecrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWeekDecrement.ForeColor = System.Drawing.Color.White;
            this.btnWeekDecrement.Image = ((System.Drawing.Image)(resources.GetObject("btnWeekDecrement.Image")));
            this.btnWeekDecrement.Location = new System.Drawing.Point(47, 3);
            this.btnWeekDecrement.Name = "btnWeekDecrement";
            this.btnWeekDecrement.Size = new System.Drawing.Size(42, 39);
            this.btnWeekDecrement.TabIndex = 16;
            this.btnWeekDecrement.UseVisualStyleBackColor = false;
            this.btnWeekDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnWeekDecrement_MouseDown);
            this.btnWeekDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnWeekDecrement_MouseUp);
            // 
            // btnWeekIncrement
            // 
            this.btnWeekIncrement.BackColor = System.Drawing.Color.Black;
            this.btnWeekIncrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnWeekIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWeekIncrement.ForeColor = System.Drawing.Color.White;
            this.btnWeekIncrement.Image = global::LMView.Properties.Resources.ColorPickerUpArrow;
            this.btnWeekIncrement.Location = new System.Drawing.Point(3, 3);
            this.btnWeekIncrement.Name = "btnWeekIncrement";
            this.btnWeekIncrement.Size = new System.Drawing.Size(42, 39);
            this.btnWeekIncrement.TabIndex = 15;
            this.btnWeekIncrement.UseVisualStyleBackColor = false;
            this.btnWeekIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnWeekIncrement_MouseDown);
            this.btnWeekIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnWeekIncrement_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.btnYearDecrement);
            this.panel1.Controls.Add(this.btnYearIncrement);
            this.panel1.Location = new System.Drawing.Point(459, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(92, 44);
            this.panel1.TabIndex = 92;
            // 
            // btnYearDecrement
            // 
            this.btnYearDecrement.BackColor = System.Drawing.Color.Black;
            this.btnYearDecrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnYearDecrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYearDecrement.ForeColor = System.Drawing.Color.White;
            this.btnYearDecrement.Image = ((System.Drawing.Image)(resources.GetObject("btnYearDecrement.Image")));
            this.btnYearDecrement.Location = new System.Drawing.Point(47, 3);
            this.btnYearDecrement.Name = "btnYearDecrement";
            this.btnYearDecrement.Size = new System.Drawing.Size(42, 39);
            this.btnYearDecrement.TabIndex = 16;
            this.btnYearDecrement.UseVisualStyleBackColor = false;
            this.btnYearDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnYearDecrement_MouseDown);
            this.btnYearDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnYearDecrement_MouseUp);
            // 
            // btnYearIncrement
            // 
            this.btnYearIncrement.BackColor = System.Drawing.Color.Black;
            this.btnYearIncrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnYearIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYearIncrement.ForeColor = System.Drawing.Color.White;
            this.btnYearIncrement.Image = global::LMView.Properties.Resources.ColorPickerUpArrow;
            this.btnYearIncrement.Location = new System.Drawing.Point(3, 3);
            this.btnYearIncrement.Name = "btnYearIncrement";
            this.btnYearIncrement.Size = new System.Drawing.Size(42, 39);
            this.btnYearIncrement.TabIndex = 15;
            this.btnYearIncrement.UseVisualStyleBackColor = false;
            this.btnYearIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnYearIncrement_MouseDown);
            this.btnYearIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnYearIncrement_MouseUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(221, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 24);
            this.label5.TabIndex = 95;
            this.label5.Text = "Week";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(388, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 24);
            this.label4.TabIndex = 90;
            this.label4.Text = "Year";
            // 
            // txtProductCode
            // 
            this.txtProductCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProductCode.Location = new System.Drawing.Point(575, 68);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.Size = new System.Drawing.Size(95, 49);
            this.txtProductCode.TabIndex = 88;
            this.txtProductCode.Text = "7567";
            // 
            // txtYear
            // 
            this.txtYear.Enabled = false;
            this.txtYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtYear.Location = new System.Drawing.Point(392, 69);
            this.txtYear.Name = "txtYear";
            this.txtYear.Size = new System.Drawing.Size(61, 49);
            this.txtYear.TabIndex = 91;
            this.txtYear.Text = "10";
            this.txtYear.TextChanged += new System.EventHandler(this.txtYear_TextChanged);
            // 
            // txtWeek
            // 
            this.txtWeek.Enabled = false;
            this.txtWeek.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeek.Location = new System.Drawing.Point(225, 70);
            this.txtWeek.Name = "txtWeek";
            this.txtWeek.Size = new System.Drawing.Size(53, 49);
            this.txtWeek.TabIndex = 93;
            this.txtWeek.Text = "20";
            this.txtWeek.TextChanged += new System.EventHandler(this.txtWeek_TextChanged);
            // 
            // cmdSensor
            // 
            this.cmdSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSensor.FormattingEnabled = true;
            this.cmdSensor.Location = new System.Drawing.Point(455, 137);
            this.cmdSensor.Name = "cmdSensor";
            this.cmdSensor.Size = new System.Drawing.Size(188, 32);
            this.cmdSensor.TabIndex = 86;
            // 
            // btnSetFinalMEI
            // 
            this.btnSetFinalMEI.BackColor = System.Drawing.Color.Black;
            this.btnSetFinalMEI.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFinalMEI.ForeColor = System.Drawing.Color.White;
            this.btnSetFinalMEI.Location = new System.Drawing.Point(303, 330);
            this.btnSetFinalMEI.Name = "btnSetFinalMEI";
            this.btnSetFinalMEI.Size = new System.Drawing.Size(287, 48);
            this.btnSetFinalMEI.TabIndex = 83;
            this.btnSetFinalMEI.Text = "Set Final MEI";
            this.btnSetFinalMEI.UseVisualStyleBackColor = false;
            this.btnSetFinalMEI.Click += new System.EventHandler(this.btnSetFinalMEI_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(294, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 24);
            this.label2.TabIndex = 87;
            this.label2.Text = "Sensor  :  ";
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label73.Location = new System.Drawing.Point(11, 7);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(134, 24);
            this.label73.TabIndex = 58;
            this.label73.Text = "Set Final MEI";
            // 
            // txtWorkOrderNumber
            // 
            this.txtWorkOrderNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWorkOrderNumber.Location = new System.Drawing.Point(455, 282);
            this.txtWorkOrderNumber.Name = "txtWorkOrderNumber";
            this.txtWorkOrderNumber.Size = new System.Drawing.Size(188, 29);
            this.txtWorkOrderNumber.TabIndex = 57;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label72.Location = new System.Drawing.Point(177, 285);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(217, 24);
            this.label72.TabIndex = 56;
            this.label72.Text = "Work Order Number : ";
            // 
            // cmbStoreInterval
            // 
            this.cmbStoreInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStoreInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbStoreInterval.FormattingEnabled = true;
            this.cmbStoreInterval.Location = new System.Drawing.Point(455, 232);
            this.cmbStoreInterval.Name = "cmbStoreInterval";
            this.cmbStoreInterval.Size = new System.Drawing.Size(188, 32);
            this.cmbStoreInterval.TabIndex = 55;
            // 
            // cmbMemory
            // 
            this.cmbMemory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMemory.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMemory.FormattingEnabled = true;
            this.cmbMemory.Location = new System.Drawing.Point(455, 185);
            this.cmbMemory.Name = "cmbMemory";
            this.cmbMemory.Size = new System.Drawing.Size(188, 32);
            this.cmbMemory.TabIndex = 16;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(285, 188);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(115, 24);
            this.label33.TabIndex = 50;
            this.label33.Text = "Memory  :  ";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Location = new System.Drawing.Point(238, 235);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(156, 24);
            this.label34.TabIndex = 52;
            this.label34.Text = "Store Interval  : ";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(66, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 24);
            this.label1.TabIndex = 73;
            this.label1.Text = "Device Id :";
            // 
            // lblDeviceId
            // 
            this.lblDeviceId.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDeviceId.AutoSize = true;
            this.lblDeviceId.BackColor = System.Drawing.Color.Silver;
            this.lblDeviceId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceId.Location = new System.Drawing.Point(184, 23);
            this.lblDeviceId.Name = "lblDeviceId";
            this.lblDeviceId.Size = new System.Drawing.Size(98, 24);
            this.lblDeviceId.TabIndex = 72;
            this.lblDeviceId.Text = "64556546";
            // 
            // btnConnectDevice
            // 
            this.btnConnectDevice.BackColor = System.Drawing.Color.Black;
            this.btnConnectDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnectDevice.ForeColor = System.Drawing.Color.White;
            this.btnConnectDevice.Location = new System.Drawing.Point(711, 12);
            this.btnConnectDevice.Name = "btnConnectDevice";
            this.btnConnectDevice.Size = new System.Drawing.Size(157, 48);
            this.btnConnectDevice.TabIndex = 82;
            this.btnConnectDevice.Text = "Connect Device";
            this.btnConnectDevice.UseVisualStyleBackColor = false;
            this.btnConnectDevice.Click += new System.EventHandler(this.btnConnectDevice_Click);
            // 
            // SetFinalMei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 504);
            this.Controls.Add(this.btnConnectDevice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDeviceId);
            this.Controls.Add(this.groupBox13);
            this.Name = "SetFinalMei";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FinalMei";
            this.Load += new System.EventHandler(this.FinalMei_Load);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.TextBox txtWorkOrderNumber;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.ComboBox cmbStoreInterval;
        private System.Windows.Forms.ComboBox cmbMemory;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button btnSetFinalMEI;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDeviceId;
        private System.Windows.Forms.Button btnConnectDevice;
        private System.Windows.Forms.ComboBox cmdSensor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWeekDecrement;
        private System.Windows.Forms.Button btnWeekIncrement;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnYearDecrement;
        private System.Windows.Forms.Button btnYearIncrement;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtProductCode;
        private System.Windows.Forms.TextBox txtYear;
        private System.Windows.Forms.TextBox txtWeek;
    }
}
