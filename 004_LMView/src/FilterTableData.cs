/*
 * A dialog that narrows the batch data table to a chosen time window. On Load it fills both
 * pickers with the earliest and latest DataTime in the first device's BatchData1 and keeps those
 * as bounds. OK checks the chosen range against those bounds and against itself. A bad range shows
 * an error and resets the pickers involved. A good range is written to the shared data table as
 * filterMinDateTime and filterMaxDateTime, then the dialog closes and asks the owning view to
 * reload and show batch data.
 */
namespace LMView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;

    public class FilterTableData : Form
    {
        private LittleMasterFileData littleMasterFileData;
        private LittleMasterDataTable littleMasterDataTable;
        private LMView lmDisp;
        private LMDevice objLMDevice;
        /// <summary>
        /// The batch's earliest and latest timestamps, captured on Load; OK rejects any range that
        /// reaches outside them.
        /// </summary>
        private DateTime startDate;
        private DateTime stopDate;
        private Label label1;
        private Label label2;
        private Button buttonOK;
        private Button buttonCancel;
        private DateTimePicker startDateTimePicker;
        private DateTimePicker endDateTimePicker;
        private IContainer components = null;

        public FilterTableData(LMView lmdisp, LittleMasterFileData lmFileData, LittleMasterDataTable lmDataTable)
        {
            this.InitializeComponent();
            this.lmDisp = lmdisp;
            this.littleMasterFileData = lmFileData;
            this.littleMasterDataTable = lmDataTable;
            // The file data must hold at least one device; only the first one supplies the date
            // bounds.
            this.objLMDevice = this.littleMasterFileData.getLMDevices()[0];
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FilterTableData_Load(object sender, EventArgs e)
        {
            this.startDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.startDateTimePicker.CustomFormat = "dd: MM: yyyy HH:mm:ss";
            this.endDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.endDateTimePicker.CustomFormat = "dd: MM: yyyy HH:mm:ss";
            // Enumerable.Min and Max throw InvalidOperationException on an empty BatchData1, so
            // loading needs at least one batch record.
            this.startDateTimePicker.Value = this.objLMDevice.BatchData1.Min<BatchData, DateTime>(x => x.DataTime);
            this.endDateTimePicker.Value = this.objLMDevice.BatchData1.Max<BatchData, DateTime>(x => x.DataTime);
            // The bounds are read back from the pickers after they are set, so later comparisons
            // use the exact values shown.
            this.startDate = this.startDateTimePicker.Value;
            this.stopDate = this.endDateTimePicker.Value;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only the first failing check is reported, and every failure leaves the dialog open.
            // Example: the batch spans 10:00–12:00 and the user picks 11:00–10:30. That passes the
            // bound checks, fails the order check, and both pickers reset to 10:00 and 12:00.
            if (this.startDateTimePicker.Value < this.startDate)
            {
                DialogResult result1 = MyMessageBox.ShowBox("Start date can not be earlier than start date \nof the batch.",
                    "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                this.startDateTimePicker.Value = this.startDate;
            }
            else if (this.endDateTimePicker.Value > this.stopDate)
            {
                DialogResult result1 = MyMessageBox.ShowBox("End date can not be greater than end date \nof the batch.",
                    "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                this.endDateTimePicker.Value = this.stopDate;
            }
            else if (this.startDateTimePicker.Value > this.endDateTimePicker.Value)
            {
                DialogResult result1 = MyMessageBox.ShowBox("End time can not be earlier than Start time.",
                    "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                this.startDateTimePicker.Value = this.startDate;
                this.endDateTimePicker.Value = this.stopDate;
            }
            else if (this.startDateTimePicker.Value == this.endDateTimePicker.Value)
            {
                DialogResult result1 = MyMessageBox.ShowBox("Start time and Stop time can not be equal.",
                    "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                this.startDateTimePicker.Value = this.startDate;
                this.endDateTimePicker.Value = this.stopDate;
            }
            else
            {
                // The filter bounds are stored before the view reloads, so loadDataTables and
                // showBatchData run after the table holds the new range.
                this.littleMasterDataTable.filterMinDateTime = this.startDateTimePicker.Value;
                this.littleMasterDataTable.filterMaxDateTime = this.endDateTimePicker.Value;
                this.Close();
                this.lmDisp.loadDataTables();
                this.lmDisp.showBatchData(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code and wires both Click handlers and the Load handler. The
        /// pickers use ShowUpDown spinners, and their formats and values are set later in
        /// FilterTableData_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FilterTableData));
            this.label1 = new Label();
            this.label2 = new Label();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.startDateTimePicker = new DateTimePicker();
            this.endDateTimePicker = new DateTimePicker();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(29, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Time :";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(30, 63);
            this.label2.Name = "label2";
            this.label2.Size = new Size(68, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "End Time :";
            this.buttonOK.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.buttonOK.Location = new Point(32, 98);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(115, 25);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += buttonOK_Click;
            this.buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.buttonCancel.Location = new Point(212, 98);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(112, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += buttonCancel_Click;
            this.startDateTimePicker.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.startDateTimePicker.Location = new Point(137, 21);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.ShowUpDown = true;
            this.startDateTimePicker.Size = new Size(187, 20);
            this.startDateTimePicker.TabIndex = 6;
            this.endDateTimePicker.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.endDateTimePicker.Location = new Point(137, 56);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.ShowUpDown = true;
            this.endDateTimePicker.Size = new Size(187, 20);
            this.endDateTimePicker.TabIndex = 7;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(359, 135);
            base.Controls.Add(this.endDateTimePicker);
            base.Controls.Add(this.startDateTimePicker);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FilterTableData";
            base.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Filter Table Data";
            base.Load += FilterTableData_Load;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
