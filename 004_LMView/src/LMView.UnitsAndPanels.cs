/*
 * Part of the main LMView window: it styles data grids, switches toolbar buttons and menu items on
 * or off by connection and data state, and opens the helper windows. The unit dialog is built in
 * code by selectUnitForm, which pre-checks its radio buttons from the main table's current column
 * codes. Its OK handler clears and rebuilds the column lists and columns of five shared data
 * tables, one column per enabled device and chosen unit. It then calls loadDataTables and
 * showBatchData, so those two always see the new schema. The remaining methods return shared
 * tables or open the help, about, audit, ramp-test and job-card windows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AuditTrail;
using DevComponents.DotNetBar.Controls;
using GraphicsUtility;
using Manometers;
using System.Data;
using System.Diagnostics;
using System.IO.Ports;

namespace LMView
{
    public partial class LMView : Form, IMessageFilter

    {
        /// <summary>
        /// Gives a grid the shared look: pale yellow rows and background, bold maroon headers, no
        /// row headers, no new-row line, and single-cell selection.
        /// </summary>
        public void setDataGridViewControl(DataGridViewX dataGridView)
        {
            dataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGoldenrodYellow;
            dataGridView.BackgroundColor = Color.LightGoldenrodYellow;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            dataGridView.MultiSelect = false;
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView.HighlightSelectedColumnHeaders = false;
            // Wrapping and an auto-sized header height let the newline in each column caption show
            // as separate lines. Mono sizes the header only when asked, and draws its text 2 pixels
            // inside it: each column added makes room for its caption's lines.
            dataGridView.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                Font = new Font("Tahoma", 9, FontStyle.Bold),
                WrapMode = DataGridViewTriState.True,
                BackColor = Color.Maroon,
            };
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Keeps the header tall enough for the tallest caption added so far, plus the 2-pixel
            // inset. Example: the header is 20 and a new column prefers 46, so the header becomes
            // 48. A later column that prefers 30 leaves it at 48, because Math.Max never shrinks
            // it. Calling this method again on the same grid attaches another handler, but each
            // takes the same maximum, so the result does not change.
            dataGridView.ColumnAdded += (sender, e) => dataGridView.ColumnHeadersHeight = Math.Max(dataGridView.ColumnHeadersHeight, e.Column.HeaderCell.PreferredSize.Height + 2);
            // Without this, the system header style is drawn and the maroon BackColor is ignored.
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.Maroon;
        }

        /// <summary>
        /// Despite its name, this switches Enabled, not Visible, on the commands that need loaded
        /// data: graph, CSV export, PDF report, filter, data formats, export and MKT.
        /// showSingleMEIData calls it with false before swapping panels.
        /// </summary>
        public void setDataVisibleProperty(bool visible)
        {
            viewGraphButton.Enabled = visible;
            exportToCSVButton.Enabled = visible;
            PDFReportButton.Enabled = visible;
            filterTabularDataButton.Enabled = visible;
            dataFormatsMenuItem.Enabled = visible;
            exportMenuItem.Enabled = visible;
            calculateMKTButton.Enabled = visible;
        }

        /// <summary>
        /// offline true turns on only the two connect commands and turns off every device command.
        /// false does the reverse. The stop-batch commands are then reset from the device's running
        /// state when one is present.
        /// </summary>
        public void setVisibleProperty(bool offline)
        {
            // Any exception is swallowed, so the assignments after a failing one are skipped
            // without any notice.
            try
            {
                goOfflineButton.Enabled = !offline;
                goOfflineMenuItem.Enabled = !offline;
                connectToLMButton.Enabled = offline;
                connectToLittleMasterMenuItem.Enabled = offline;
                currentDataButton.Enabled = !offline;
                lmMenuItem.Enabled = !offline;
                stopBatchButton.Enabled = !offline;
                stopBatchMenuItem.Enabled = !offline;
                setupBatchMultipleDeviceButton.Enabled = !offline;
                setupLittleMasterMenuItem.Enabled = !offline;
                downloadStoredBatchFromLMButton.Enabled = !offline;
                downloadBatchFromLMMenuItem.Enabled = !offline;
                calibrateLMMenuItem.Enabled = !offline;

                // The null test reads the field littleMasterDevice, but the running flag comes
                // from littleMasterMain.littleMasterDevice. Both must be set before
                // StopBatchEnable decides the stop-batch state.
                if ((littleMasterMain != null) && (littleMasterDevice != null))
                {
                    StopBatchEnable(littleMasterMain.littleMasterDevice.IsBatchRunning);
                }

            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Switches off a fixed set of device commands whatever the connection state. toolMenuItem
        /// is set here but not in setVisibleProperty, so nothing in this file turns it back on.
        /// </summary>
        public void setLMDispoVisibleProperty()
        {
            goOfflineMenuItem.Enabled = false;
            setupBatchMultipleDeviceButton.Enabled = false;
            downloadStoredBatchFromLMButton.Enabled = false;
            stopBatchButton.Enabled = false;
            lmMenuItem.Enabled = false;
            toolMenuItem.Enabled = false;
        }

        /// <summary>
        /// Builds the unit dialog from scratch each time and stores its controls in fields, because
        /// the CheckedChanged handlers and btnOk_Click read them after it closes. The three
        /// temperature radios share grpTemp, so only one of them can be checked. The humidity and
        /// dew-point radios sit directly on the dialog, so they form a second group where only one
        /// can be checked.
        /// </summary>
        private void selectUnitForm()
        {
            selectUnit = new Form();
            this.ckbTempC = new RadioButton();
            this.ckbTempF = new RadioButton();
            this.ckbTempK = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.chkDewPointF = new RadioButton();
            this.chkDewPointC = new RadioButton();
            this.ckbHumRH = new RadioButton();
            selectUnit.SuspendLayout();
            grpTemp = new GroupBox();
            grpTemp.Size = new Size(170, 160);
            // grpRH is created here but no control is placed in it, and it is never added to the
            // dialog.
            grpRH = new GroupBox();
            //
            // ckbTempC
            //
            this.ckbTempC.AutoSize = true;
            this.ckbTempC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ckbTempC.Location = new System.Drawing.Point(50, 24);
            this.ckbTempC.Name = "ckbTempC";
            this.ckbTempC.Size = new System.Drawing.Size(117, 17);
            this.ckbTempC.TabIndex = 0;
            this.ckbTempC.Text = "Temperature (C)";
            this.ckbTempC.UseVisualStyleBackColor = true;
            this.ckbTempC.CheckedChanged += new System.EventHandler(this.ckbTempC_CheckedChanged);

            //
            // ckbTempF
            //
            this.ckbTempF.AutoSize = true;
            this.ckbTempF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ckbTempF.Location = new System.Drawing.Point(50, 71);
            this.ckbTempF.Name = "ckbTempF";
            this.ckbTempF.Size = new System.Drawing.Size(116, 17);
            this.ckbTempF.TabIndex = 1;
            this.ckbTempF.Text = "Temperature (F)";
            this.ckbTempF.UseVisualStyleBackColor = true;
            this.ckbTempF.CheckedChanged += new System.EventHandler(this.ckbTempF_CheckedChanged);
            //
            // ckbTempK
            //
            this.ckbTempK.AutoSize = true;
            this.ckbTempK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ckbTempK.Location = new System.Drawing.Point(50, 119);
            this.ckbTempK.Name = "ckbTempK";
            this.ckbTempK.Size = new System.Drawing.Size(117, 17);
            this.ckbTempK.TabIndex = 2;
            this.ckbTempK.Text = "Temperature (K)";
            this.ckbTempK.UseVisualStyleBackColor = true;
            this.ckbTempK.CheckedChanged += new System.EventHandler(this.ckbTempK_CheckedChanged);
            //
            // btnOk
            //
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(26, 309);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(135, 309);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // chkDewPointF
            //
            this.chkDewPointF.AutoSize = true;
            this.chkDewPointF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkDewPointF.Location = new System.Drawing.Point(50, 265);
            this.chkDewPointF.Name = "chkDewPointF";
            this.chkDewPointF.Size = new System.Drawing.Size(99, 17);
            this.chkDewPointF.TabIndex = 7;
            this.chkDewPointF.Text = "DewPoint (F)";
            this.chkDewPointF.UseVisualStyleBackColor = true;
            this.chkDewPointF.CheckedChanged += new System.EventHandler(this.chkDewPointF_CheckedChanged);
            //
            // chkDewPointC
            //
            this.chkDewPointC.AutoSize = true;
            this.chkDewPointC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.chkDewPointC.Location = new System.Drawing.Point(50, 214);
            this.chkDewPointC.Name = "chkDewPointC";
            this.chkDewPointC.Size = new System.Drawing.Size(100, 17);
            this.chkDewPointC.TabIndex = 6;
            this.chkDewPointC.Text = "DewPoint (C)";
            this.chkDewPointC.UseVisualStyleBackColor = true;
            this.chkDewPointC.CheckedChanged += new System.EventHandler(this.chkDewPointC_CheckedChanged);
            //
            // ckbHumRH
            //
            this.ckbHumRH.AutoSize = true;
            this.ckbHumRH.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ckbHumRH.Location = new System.Drawing.Point(50, 166);
            this.ckbHumRH.Name = "ckbHumRH";
            this.ckbHumRH.Size = new System.Drawing.Size(113, 17);
            this.ckbHumRH.TabIndex = 5;
            this.ckbHumRH.Text = "Humidity (%RH)";
            this.ckbHumRH.UseVisualStyleBackColor = true;
            this.ckbHumRH.CheckedChanged += new System.EventHandler(this.ckbHumRH_CheckedChanged);
            //
            // SelectUnit
            //
            selectUnit.AutoScaleMode = AutoScaleMode.Font;
            selectUnit.Size = new System.Drawing.Size(246, 388);
            selectUnit.MinimizeBox = false;
            selectUnit.MaximizeBox = false;
            // The humidity and dew-point choices appear only when the file data reports 'B' for
            // its supported sensors. Otherwise only the temperature group and the buttons are
            // shown.
            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                selectUnit.Controls.Add(this.chkDewPointF);
                selectUnit.Controls.Add(this.chkDewPointC);
                selectUnit.Controls.Add(this.ckbHumRH);
            }
            grpTemp.Controls.Add(ckbTempC);
            grpTemp.Controls.Add(this.ckbTempF);
            grpTemp.Controls.Add(this.ckbTempK);
            selectUnit.Controls.Add(btnCancel);
            selectUnit.Controls.Add(btnOk);
            selectUnit.Controls.Add(grpTemp);
            selectUnit.Name = "SelectUnit";
            selectUnit.Text = "Select Unit";
            selectUnit.ResumeLayout(false);
            selectUnit.PerformLayout();
            /////SelectUnit
            foreach (int i in littleMasterDataTable.getColmunList())
            {
                switch (i)
                {
                    case 1:
                        ckbTempC.Checked = true;
                        break;
                    case 2:
                        ckbHumRH.Checked = true;
                        break;
                    case 3:
                        ckbTempF.Checked = true;
                        break;
                    case 4:
                        ckbTempK.Checked = true;
                        break;
                    case 5:
                        chkDewPointC.Checked = true;
                        break;
                    case 6:
                        chkDewPointF.Checked = true;
                        break;
                }
            }
            selectUnit.StartPosition = FormStartPosition.CenterScreen;
            // Modal. This call returns only after OK, Cancel or the window close button shuts the
            // dialog.
            selectUnit.ShowDialog(this);
        }

        /// <summary>
        /// Each of the six radio handlers only re-checks whether OK may be pressed.
        /// </summary>
        private void ckbTempC_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void ckbTempF_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void ckbTempK_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void chkDewPointF_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }

        private void chkDewPointC_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }
        private void ckbHumRH_CheckedChanged(object sender, EventArgs e)
        {
            checkUnitSelection();
        }
        /// <summary>
        /// OK is enabled only while at least one of the six unit radios is checked. With no choice,
        /// btnOk_Click would build tables with only the fixed columns.
        /// </summary>
        private void checkUnitSelection()
        {
            bool IsAnyUnitChecked = false;
            if (ckbTempC.Checked == true)
                IsAnyUnitChecked = true;
            if (ckbHumRH.Checked == true)
                IsAnyUnitChecked = true;
            if (ckbTempF.Checked == true)
                IsAnyUnitChecked = true;
            if (ckbTempK.Checked == true)
                IsAnyUnitChecked = true;
            if (chkDewPointC.Checked == true)
                IsAnyUnitChecked = true;
            if (chkDewPointF.Checked == true)
                IsAnyUnitChecked = true;
            btnOk.Enabled = IsAnyUnitChecked;
        }

        /// <summary>
        /// Rebuilds the column schema of the main, min/max, alarm, channel and tag tables from the
        /// checked units. First every column list is reset and every column removed. Then the unit
        /// codes are recorded, and columns are added in a fixed order for each enabled device.
        /// Finally the dialog is closed and the data is reloaded and shown.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            littleMasterDataTable.initColumnList();
            dtMinMaxDataTable.initColumnList();
            dtChannelDataTable.initColumnList();
            dtAlarmDataTable.initColumnList();
            dtTagDataTable.initColumnList();

            littleMasterDataTable.Columns.Clear();
            dtMinMaxDataTable.Columns.Clear();
            dtAlarmDataTable.Columns.Clear();
            dtChannelDataTable.Columns.Clear();
            dtTagDataTable.Columns.Clear();
            // Code 0 is the leading column shared by the main, min/max and tag tables. The tag
            // table also gets code 7. The alarm and channel tables get neither, so their column
            // lists hold unit codes only.
            littleMasterDataTable.setColumnList(0);
            dtMinMaxDataTable.setColumnList(0);
            dtTagDataTable.setColumnList(0);
            dtTagDataTable.setColumnList(7);
            // For each checked unit, the code goes into all five column lists, and the chosen
            // temperature or humidity kind is remembered in strTempType or strRHType. The radio
            // groups allow only one kind of each, so at most one assignment to each field runs.
            if (ckbTempC.Checked)
            {
                strTempType = Constants.enumDataUnit.Temp_C;
                littleMasterDataTable.setColumnList(1);
                dtMinMaxDataTable.setColumnList(1);
                dtAlarmDataTable.setColumnList(1);
                dtChannelDataTable.setColumnList(1);
                dtTagDataTable.setColumnList(1);
            }
            if (ckbHumRH.Checked)
            {
                strRHType = Constants.enumDataUnit.Humidity_RH;
                littleMasterDataTable.setColumnList(2);
                dtMinMaxDataTable.setColumnList(2);
                dtAlarmDataTable.setColumnList(2);
                dtChannelDataTable.setColumnList(2);
                dtTagDataTable.setColumnList(2);
            }
            if (ckbTempF.Checked)
            {
                strTempType = Constants.enumDataUnit.Temp_F;
                littleMasterDataTable.setColumnList(3);
                dtMinMaxDataTable.setColumnList(3);
                dtAlarmDataTable.setColumnList(3);
                dtChannelDataTable.setColumnList(3);
                dtTagDataTable.setColumnList(3);
            }
            if (ckbTempK.Checked)
            {
                strTempType = Constants.enumDataUnit.Temp_K;
                littleMasterDataTable.setColumnList(4);
                dtMinMaxDataTable.setColumnList(4);
                dtAlarmDataTable.setColumnList(4);
                dtChannelDataTable.setColumnList(4);
                dtTagDataTable.setColumnList(4);
            }
            if (chkDewPointC.Checked)
            {
                strRHType = Constants.enumDataUnit.Dew_Point_C;
                littleMasterDataTable.setColumnList(5);
                dtMinMaxDataTable.setColumnList(5);
                dtAlarmDataTable.setColumnList(5);
                dtChannelDataTable.setColumnList(5);
                dtTagDataTable.setColumnList(5);
            }
            if (chkDewPointF.Checked)
            {
                strRHType = Constants.enumDataUnit.Dew_Point_F;
                littleMasterDataTable.setColumnList(6);
                dtMinMaxDataTable.setColumnList(6);
                dtAlarmDataTable.setColumnList(6);
                dtChannelDataTable.setColumnList(6);
                dtTagDataTable.setColumnList(6);
            }
            // The fixed columns are added before any device column, so their positions come first.
            // The main, min/max and tag tables start with the code-0 column, and the tag table
            // adds its code-7 column right after.
            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtMinMaxDataTable.Columns.Add(dtMinMaxDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(7), System.Type.GetType("System.String"));
            // For each enabled device, in the order C, %RH, F, K, dew point C, dew point F, each
            // checked unit adds one column to every table. Example: two enabled devices with C and
            // %RH checked give the main and min/max tables 1 + 4 = 5 columns, the alarm and
            // channel tables 4, and the tag table 6. Disabled devices add nothing.
            foreach (LMDevice littleMaterDevice in littleMasterFileData.getLMDevices())
            {
                if (!littleMaterDevice.Enable) continue;
                if (ckbTempC.Checked)
                {
                    // A column is named serial number, newline, unit name, and a DataTable rejects
                    // a repeated name. So two enabled devices with the same serial number make
                    // this Add throw. The min/max table takes its unit names from its own
                    // getColumnName, while every other table uses the main table's names.
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.String"));
                    // Only the main and tag tables get a caption with the operator name between
                    // serial and unit. That gives three header lines, which
                    // setDataGridViewControl's wrapping header can show. The alarm and channel
                    // columns keep their two-line names.
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1));
                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(1), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.String"));

                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);
                }
                if (ckbHumRH.Checked)
                {
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2));

                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);
                }
                if (ckbTempF.Checked)
                {
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3));
                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);
                }
                if (ckbTempK.Checked)
                {
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(4), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(4);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(4));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(4));
                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(4), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(4), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(4);
                }
                if (chkDewPointC.Checked)
                {
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(5), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(5);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(5));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(5));
                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(5), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(5), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(5);
                }
                if (chkDewPointF.Checked)
                {
                    littleMasterDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(6), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(6);
                    dtAlarmDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(6));
                    dtChannelDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(6));
                    dtMinMaxDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(6), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(littleMaterDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(6), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = littleMaterDevice.SerialNumber + "\n" + littleMaterDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(6);
                }
            }
            // The dialog is closed before loadDataTables fills the rebuilt columns and
            // showBatchData(true) displays them.
            selectUnit.Close();
            loadDataTables();
            showBatchData(true);
        }

        /// <summary>
        /// Closes the dialog without touching any table, so the previous columns and unit kinds
        /// stay in force.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            selectUnit.Close();
        }

        /// <summary>
        /// Disables the data commands and empties both panels of splitContainer2. Only when
        /// littleMasterMain exists is its MEI panel placed in the first panel. Otherwise both
        /// panels are left empty.
        /// </summary>
        public void showSingleMEIData()
        {

            setDataVisibleProperty(false);
            try
            {
                splitContainer2.Panel1.Controls.Clear();
                splitContainer2.Panel2.Controls.Clear();
            }
            catch { }
            if (littleMasterMain == null)
                return;
            splitContainer2.Panel1.Controls.Add(littleMasterMain.getMEIPanel(splitContainer2));
        }

        /// <summary>
        /// Stores the activation energy in the field first, then rebuilds the min/max grid through
        /// setMinMaxDataGrid, so the rebuild sees the new value. Any error is shown as the full
        /// exception text.
        /// </summary>
        public void showMKTdata(double actEnergy)
        {

            try
            {
                activationEnergy = actEnergy;
                setMinMaxDataGrid(minMaxDataGrid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Sets the text, font and colour of the status label. Any exception is ignored, so a
        /// failing update leaves the label partly changed.
        /// </summary>
        public void setMessageLabel(string msg, Color cl, Font fnt)
        {
            try
            {
                messageLabel.Text = msg;
                messageLabel.Font = fnt;
                messageLabel.ForeColor = cl;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the field dt, not littleMasterDataTable. The latter is returned by
        /// getLittleMasterTableModel.
        /// </summary>
        public DataTable littleMasterTable()
        {
            return dt;
        }

        /// <summary>
        /// Returns the min/max table whose columns btnOk_Click rebuilds.
        /// </summary>
        public DataTable minMaxTable()
        {
            return dtMinMaxDataTable;
        }
        public LittleMasterFileData getLittleMasterFileData()
        {
            return littleMasterFileData;
        }
        public LittleMasterDataTable getLittleMasterTableModel()
        {
            return littleMasterDataTable;
        }
        /// <summary>
        /// The using declaration disposes the about box once its modal display returns.
        /// </summary>
        private void aboutLittleMasterMenuItem_Click(object sender, System.EventArgs e)
        {
            using LMAboutBox about = new LMAboutBox();
            about.StartPosition = FormStartPosition.CenterScreen;
            about.ShowDialog();
        }

        private void lmHelpButton_Click(object sender, EventArgs e)

        {
            // The help PDF is looked for in the program's startup folder. If it is missing, the
            // user sees the full path and nothing is launched.
            var helpFile = Path.Combine(Application.StartupPath, "LMView Help File Secure.pdf");

            if (!File.Exists(helpFile))
            {
                MyMessageBox.ShowBox(
                    "Help file not found.\n\n" + helpFile,
                    "LittleMaster",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information);
                return;
            }

            try
            {
                // On .NET 8 UseShellExecute defaults to false. It must be true for a PDF to open
                // through its associated program. Mono's shell execute opens no document, so there
                // the file is handed to the desktop's opener, xdg-open.
                bool mono = Type.GetType("Mono.Runtime") != null;
                // Under Mono the path is wrapped in quotes, so a folder with spaces still reaches
                // xdg-open as one argument. Any failure to start either program is shown with the
                // full exception text.
                Process.Start(new ProcessStartInfo
                {
                    FileName = mono ? "xdg-open" : helpFile,
                    Arguments = mono ? "\"" + helpFile + "\"" : "",
                    UseShellExecute = !mono
                });
            }
            catch (Exception ex)
            {
                MyMessageBox.ShowBox(
                    ex.ToString(),
                    "Unable to open help file",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Error);
            }
        }
        /// <summary>
        /// Each click creates a new modeless ramp-test window and keeps only the latest in
        /// frmRampTest. Passing this makes the main window its owner.
        /// </summary>
        private void rampTestMenuItem_Click(object sender, System.EventArgs e)
        {
            frmRampTest = new RampTest();
            frmRampTest.StartPosition = FormStartPosition.CenterScreen;
            frmRampTest.Show(this);
        }
        /// <summary>
        /// Each click opens a new modeless job-card window that is given this form and is owned by
        /// it. frmJobCard holds only the latest one.
        /// </summary>
        private void jobCardToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            frmJobCard = new LMJobCard_New(this);
            frmJobCard.Show(this);
        }

        /// <summary>
        /// Shown modally and disposed by the using declaration once it closes.
        /// </summary>
        private void viewAuditTrailMenuItem_Click(object sender, System.EventArgs e)
        {
            using AuditTrail.AuditTrail auditTrail = new AuditTrail.AuditTrail();
            auditTrail.StartPosition = FormStartPosition.CenterScreen;
            auditTrail.ShowDialog();
        }
    }
}
