/*
 * Shows the readings of every device in a loaded LM data set in an editable grid, lets the user
 * change single values, and writes the edited set to a new .lm file. On load, initDataTables
 * builds matching column layouts for a reading table and a tag table. showBatchData then merges
 * both into one text table, with tag rows placed after the reading they follow, and binds the grid
 * to it. Edits pass through CellClick and CellBeginEdit, which capture the prior value in
 * sOldValue, to CellValueChanged, which validates the number and pushes it into the device objects
 * through UpdateBatchData or UpdateTaggedData. Save asks for a path and calls
 * updateLittleMasterFile to serialise each device; callers then read GetUpdatedLMDevices and
 * GetUpdatedLMFileName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DevComponents.DotNetBar.Controls;
using com.dalrodor.util;

namespace LMView.UI
{
    public partial class UpdateLMData : Form
    {
        /// <summary>
        /// Owning view; its size sets this form's size, and it receives the grid built in
        /// showBatchData.
        /// </summary>
        LMView objLMView = null;

        /// <summary>
        /// Source of the reading rows shown in the grid; its column names (serial number, newline,
        /// quantity) also route edits back to devices.
        /// </summary>
        LittleMasterDataTable littleMasterDataTable = null;
        /// <summary>
        /// Tag table: column 0 is the tag time, column 1 is the text that becomes a tag row's
        /// Sr.No, then the same per-device columns as the reading table, typed as text so "-" can
        /// stand for a missing value.
        /// </summary>
        TagDataTable dtTagDataTable = null;
        LittleMasterFileData objLittleMasterFileData = null;
        /// <summary>
        /// Devices edited in place by the update methods; this same list is what
        /// GetUpdatedLMDevices returns.
        /// </summary>
        List<LMDevice> objListLMDevice = null;

        /// <summary>
        /// Built in code rather than by the designer, and placed in panelTop by showBatchData.
        /// </summary>
        DataGridViewX dataGridView = null;
        /// <summary>
        /// Number of reading rows shown, not counting tag rows; set at the end of showBatchData.
        /// </summary>
        long dataCount = 0;
        /// <summary>
        /// Value of the cell before the current edit, set by CellClick and CellBeginEdit and
        /// written back by CellValueChanged when input is rejected.
        /// </summary>
        string sOldValue = "";
        /// <summary>
        /// Path of the last completed save; stays empty if the user never saves.
        /// </summary>
        string fileName = "";

        /// <summary>
        /// Leaves every data field null; only the two-argument constructor supplies the file data
        /// that the load handler reads.
        /// </summary>
        public UpdateLMData()
        {
            InitializeComponent();
        }

        public UpdateLMData(LMView owner, LittleMasterFileData littleMasterFileData)
        {
            InitializeComponent();
            this.objLMView = owner;
            this.objLittleMasterFileData = littleMasterFileData;
            objListLMDevice = littleMasterFileData.getLMDevices();

            // Integer arithmetic: an owner 1000 pixels wide gives 1000 * 90 / 100 = 900, and
            // multiplying before dividing avoids 90 / 100 truncating to zero.
            this.Width = ((Form)owner).Width * 90 / 100;
            this.Height = ((Form)owner).Height * 90 / 100;
        }

        private void UpdateLMData_Load(object sender, EventArgs e)
        {
            // Columns are set up first, then both tables are filled, and only then is the display
            // table built from them.
            initDataTables();
            littleMasterDataTable.loadDataTable(true);
            dtTagDataTable.loadDataTable();

            dataGridView = new DataGridViewX();
            // The colouring handler is attached only while the display table is bound, so it runs
            // for that first binding and is then removed.
            dataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dataGridView_DataBindingComplete);
            showBatchData();
            dataGridView.DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(dataGridView_DataBindingComplete);
            // Edit handlers are attached after binding, so they respond only to user actions on
            // the finished grid.
            dataGridView.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick += new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(dataGridView_CellBeginEdit);
            dataGridView.CellValueChanged += new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        private void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Captured for every edit, however the cell was reached, so a rejected edit reverts to
            // this cell's own value.
            sOldValue = Convert.ToString(dataGridView[e.ColumnIndex, e.RowIndex].Value);
        }


        /// <summary>
        /// Creates both tables for the same file data, gives them the file's start and stop time as
        /// filter bounds, and adds matching columns: the date, the tag table's second column, then
        /// per device one temperature column and, for two-sensor devices, one humidity column.
        /// </summary>
        public void initDataTables()
        {
            littleMasterDataTable = new LittleMasterDataTable(objLittleMasterFileData);
            dtTagDataTable = new TagDataTable(objLittleMasterFileData);
            // The raw start time is multiplied by 10000, the number of 100-nanosecond DateTime
            // ticks in a millisecond, then shifted by a fixed tick offset; the stop time and the
            // tag table use the same conversion.
            littleMasterDataTable.filterMinDateTime = new DateTime((((long)objLittleMasterFileData.getStartTime()) * 10000) + 621356166000000000);
            littleMasterDataTable.filterMaxDateTime = new DateTime((((long)objLittleMasterFileData.getStopTime()) * 10000) + 621356166000000000);

            dtTagDataTable.filterMinDateTime = new DateTime((((long)objLittleMasterFileData.getStartTime()) * 10000) + 621356166000000000);
            dtTagDataTable.filterMaxDateTime = new DateTime((((long)objLittleMasterFileData.getStopTime()) * 10000) + 621356166000000000);

            // Going by the nearby comments, index 0 is date and time, 1 and 3 are temperature for
            // units 'C' and 'F', and 2 is humidity; index 7 is used only by the tag table.
            littleMasterDataTable.initColumnList();
            dtTagDataTable.initColumnList();
            //Date & Time
            littleMasterDataTable.setColumnList(0);
            dtTagDataTable.setColumnList(0);
            // Index 7 gives the tag table its second column, whose value becomes a tag row's Sr.No
            // in showBatchData.
            dtTagDataTable.setColumnList(7);
            //Temp
            if (objLittleMasterFileData.getUnit() == 'C')
            {
                littleMasterDataTable.setColumnList(1);
                dtTagDataTable.setColumnList(1);
            }
            //Temp
            if (objLittleMasterFileData.getUnit() == 'F')
            {
                littleMasterDataTable.setColumnList(3);
                dtTagDataTable.setColumnList(3);
            }
            // Humidity is selected here only when the file data reports both sensors ('B').
            if (objLittleMasterFileData.getSupportedSensors() == 'B')
            {
                //RH
                littleMasterDataTable.setColumnList(2);
                dtTagDataTable.setColumnList(2);
            }
            // Only the date column is added generically; every value column is added per device in
            // the loop below, so a file with no devices gets date columns only.
            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(0), System.Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(7), System.Type.GetType("System.String"));
            // Devices are visited in list order, so grid columns follow that order; a device whose
            // unit is neither 'C' nor 'F' gets no temperature column.
            foreach (LMDevice lMDevice in objListLMDevice)
            {
                if (lMDevice.BatchConfiguration.getUnit() == 'C')
                {
                    // The column name is the serial number, a newline, then the quantity name;
                    // CellValueChanged splits on the newline to get both back. The caption puts
                    // the operator name between them, for display only.
                    littleMasterDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);

                    // The tag table reuses the reading table's column names so the two pair up by
                    // position, but types the column as text so a "-" placeholder fits, where
                    // readings use Double.
                    dtTagDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(1);

                }
                if (lMDevice.BatchConfiguration.getUnit() == 'F')
                {
                    littleMasterDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);

                    dtTagDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);

                }
                // Humidity is decided per device here, apart from the file-level sensor check
                // above.
                if (lMDevice.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.Double"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);

                    dtTagDataTable.Columns.Add(lMDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = lMDevice.SerialNumber + "\n" + lMDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);

                }
            }
        }

        /// <summary>
        /// Builds a text-only copy of the reading table with a leading Sr.No column, inserts tag
        /// rows between readings, defines the grid columns by hand and binds the grid to the copy.
        /// </summary>
        public void showBatchData()
        {
            dataGridView.Location = new Point(0, 0);
            // Sized once to the panel's current size; no docking or anchoring is set here.
            dataGridView.Size = new Size(panelTop.Width, panelTop.Height);
            dataGridView.TabIndex = 0;
            panelTop.Controls.Add(dataGridView);

            DataTable dataTable = new DataTable("LM_DATA");
            // Columns added by name only are typed as string, so every grid cell holds text and
            // the numeric checks happen in CellValueChanged.
            dataTable.Columns.Add("Sr.No");
            for (int i = 0; i < littleMasterDataTable.Columns.Count; i++)
            {
                dataTable.Columns.Add(littleMasterDataTable.Columns[i].ColumnName);
                dataTable.Columns[dataTable.Columns.Count - 1].Caption = littleMasterDataTable.Columns[i].Caption;
            }

            DataRow dataRow;
            long srNo = 0;

            for (int i = 0; i < littleMasterDataTable.Rows.Count; i++)
            {
                dataRow = dataTable.NewRow();
                // Readings are numbered 1, 2, 3 in order; UpdateBatchData subtracts one from this
                // number to index the device arrays.
                dataRow["Sr.No"] = ++srNo;

                // Relies on reading column 0 being named "Date And Time"; ParseExact throws on a
                // date that does not match the format.
                dataRow["Date And Time"] = DateTime.ParseExact(littleMasterDataTable.Rows[i][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                for (int j = 1; j < littleMasterDataTable.Columns.Count; j++)
                {
                    // Values are placed by column name, because the added Sr.No column shifts
                    // every position by one.
                    dataRow[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(littleMasterDataTable.Rows[i][j].ToString());

                }
                dataTable.Rows.Add(dataRow);

                //Check Tag Logic
                if (i != littleMasterDataTable.Rows.Count - 1)
                {
                    // Tags are searched from this reading's time up to the next one's, and the
                    // last reading is skipped, so a tag before the first reading or at or after
                    // the last never appears. Example: readings at 10:00 and 10:05 with a tag at
                    // 10:02 show the tag after the 10:00 row; a tag at exactly 10:05 falls in the
                    // next interval.
                    DateTime sTime, eTime;
                    sTime = DateTime.ParseExact(littleMasterDataTable.Rows[i][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                    eTime = DateTime.ParseExact(littleMasterDataTable.Rows[i + 1][0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                    List<DataRow> taggedRowList = GetTagData(sTime, eTime);

                    if (taggedRowList.Count > 0)
                    {
                        foreach (DataRow taggedRow in taggedRowList)
                        {
                            dataRow = dataTable.NewRow();
                            // A tag row's Sr.No holds tag-table column 1 text instead of a number;
                            // the row colouring and CellValueChanged use it to tell tag rows from
                            // readings.
                            dataRow["Sr.No"] = taggedRow[1].ToString();

                            dataRow["Date And Time"] = DateTime.ParseExact(taggedRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);

                            // Tag-table column j pairs with reading column j - 1 because of the
                            // extra tag column at index 1; e.g. tag column 2 fills reading column
                            // 1, the first device value.
                            for (int j = 2; j < dtTagDataTable.Columns.Count; j++)
                            {
                                // A "-" marks a missing value and is kept as is; CellClick later
                                // makes such cells read-only.
                                dataRow[littleMasterDataTable.Columns[j - 1].ColumnName] = taggedRow[j].ToString() == "-" ? "-" : Constants.GetFormatedValue(taggedRow[j].ToString());
                            }
                            dataTable.Rows.Add(dataRow);
                        }
                    }
                }

            }
            // Counts reading rows only; tag rows did not advance srNo.
            dataCount = srNo;
            // The grid is handed to the owning view before its columns and data source are set.
            objLMView.setDataGridViewControl(dataGridView);
            
            // One style object is shared by every column as its default cell style, giving centred
            // black-on-white text that stays white when selected.
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.Color.White;
            columnHeaderStyle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            columnHeaderStyle.ForeColor = System.Drawing.Color.Black;
            columnHeaderStyle.SelectionBackColor = System.Drawing.Color.White;
            columnHeaderStyle.SelectionForeColor = System.Drawing.Color.Black;


            // Columns are defined by hand, each with DataPropertyName set to a table column's
            // name, so each links to its data when the table is bound.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                DataGridViewTextBoxColumn newColumn = new DataGridViewTextBoxColumn();
                
                newColumn.DataPropertyName = dataTable.Columns[i].ColumnName;
                newColumn.Name = dataTable.Columns[i].ColumnName;
                newColumn.HeaderText = dataTable.Columns[i].Caption;
                // Widths: 55 for Sr.No, 125 for the date and 120 for each value column.
                if (i == 0)
                    newColumn.Width = 55;
                else if (i == 1)
                    newColumn.Width = 125;
                else
                    newColumn.Width = 120;
                // Sr.No and date are read-only and frozen, so they stay in view while the value
                // columns scroll sideways.
                if (newColumn.Name == "Sr.No" || newColumn.Name == "Date And Time")
                {
                    newColumn.ReadOnly = true;
                    newColumn.Frozen = true;
                }
                else
                {
                    newColumn.ReadOnly = false;
                    newColumn.Frozen = false;
                }
                newColumn.DefaultCellStyle = columnHeaderStyle;
                dataGridView.Columns.Add(newColumn);
            }
            // Binding is done last, after all columns exist; this raises the DataBindingComplete
            // handler that the load handler attached for colouring.
            dataGridView.DataSource = dataTable;
        }

        /// <summary>
        /// Collects every tag row whose parsed time t meets startTime &lt;= t &lt; endTime by
        /// scanning the whole tag table, so each call parses every tag row once.
        /// </summary>
        public List<DataRow> GetTagData(DateTime startTime, DateTime endTime)
        {
            List<DataRow> taggedRowList = new List<DataRow>();
            foreach (DataRow taggedRow in dtTagDataTable.Rows)
            {
                DateTime tagTime = DateTime.ParseExact(taggedRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null);
                if (tagTime >= startTime && tagTime < endTime)
                    taggedRowList.Add(taggedRow);
            }

            // Sorting is done only with two or more matches; OrderBy compares the raw column-0
            // values, which are strings, so the order is that of the formatted date text.
            if (taggedRowList.Count > 1)
            {
                var sortedRows = taggedRowList.OrderBy(taggedRow => taggedRow.ItemArray[0]);
                List<DataRow> lstSortedRow = new List<DataRow>();
                foreach (DataRow taggedRow in sortedRows)
                    lstSortedRow.Add(taggedRow);

                return lstSortedRow;
            }
            // Zero or one match is returned as collected; an empty list means this interval has no
            // tags.
            return taggedRowList;
        }

        /// <summary>
        /// Only errors whose context includes Parsing show a message; any other data error passes
        /// silently, because handling this event stops the grid's own error dialog.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // The context is a set of flags, so its text is searched for the Parsing name rather
            // than compared for equality.
            if (anError.Context.ToString().Contains(DataGridViewDataErrorContexts.Parsing.ToString()))
            {
                MessageBox.Show("Insert valid numeric value.", "Edit Data!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Columns 0 and 1 are Sr.No and date. The value is captured again when an edit begins,
            // and that is what a rejected edit reverts to.
            if (e.ColumnIndex > 1 && e.RowIndex >= 0)
            {
                // IndexOf of the column at e.ColumnIndex is e.ColumnIndex itself, so this only
                // checks that the current cell lies in the clicked column.
                if (dataGridView.CurrentCell.ColumnIndex == dataGridView.Columns.IndexOf(dataGridView.Columns[e.ColumnIndex]))
                {
                    sOldValue = dataGridView.SelectedCells[0].Value.ToString();
                    // Cells hold text, and "-" marks a tag with no value for this column.
                    if (sOldValue == "-")
                    {
                        DataGridViewCell cell = dataGridView[e.ColumnIndex, e.RowIndex];
                        // Locking the cell keeps the placeholder from being edited; nothing in
                        // this form clears the flag again.
                        cell.ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Validates an edited value and writes it back to the device its column belongs to: tag
        /// rows go to UpdateTaggedData, keyed by date and tag name, and reading rows pass a range
        /// check and go to UpdateBatchData, keyed by Sr.No. Exceptions raised here are shown in a
        /// message box.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string sValue = dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();

                string sDevSerailNumber = dataGridView.Columns[e.ColumnIndex].Name; //"Dev Serial Number\nColumn Name"
                // Split yields the serial number and the quantity name, e.g. a column named
                // "ABC\nTemperature (C)" gives "ABC" and "Temperature (C)".
                string[] sDevSerailNumbers = sDevSerailNumber.Split("\n".ToCharArray());
                string serialNumber = sDevSerailNumbers[0];
                string columnName = sDevSerailNumbers[1];

                // No match leaves this null; on the reading path the range check below then throws
                // and the catch shows the message.
                LMDevice lMDeviceSel = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);

                LMDevice lMDevice = lMDeviceSel;

                // Non-numeric input is reverted to the value captured when the edit began.
                if (!Constants.IsNumeric(sValue))
                {
                    // Execution goes on after the revert, so the update below writes the restored
                    // old value rather than skipping the row.
                    MessageBox.Show("Insert valid numeric value.", "Edit Data!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                }

                // Column 0 is Sr.No; on tag rows showBatchData put the tag name there, which is
                // how the two kinds of row are told apart.
                string IsTagName = dataGridView[0, e.RowIndex].Value.ToString();
                if (IsTagName == "A1" || IsTagName == "A2" ||
                    IsTagName == "A3" || IsTagName == "A4" || IsTagName == "A5" || IsTagName == "A6" ||
                    IsTagName == "A7" || IsTagName == "A8" || IsTagName == "B1" || IsTagName == "B2" ||
                    IsTagName == "B3" || IsTagName == "B4" || IsTagName == "B5" || IsTagName == "B6" ||
                    IsTagName == "B7" || IsTagName == "B8" || IsTagName == "Tag")
                {
                    // Tag rows are found by their date text in column 1 together with the tag
                    // name; no range check applies on this path.
                    UpdateTaggedData(serialNumber, columnName, dataGridView[1, e.RowIndex].Value.ToString(), dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString(), IsTagName);
                }
                else
                {
                    double value = Convert.ToDouble(dataGridView[e.ColumnIndex, e.RowIndex].Value);
                    // Limits keep the scaled value inside a signed 16-bit field when written.
                    // External devices are scaled by 10 and others by 100, so 3276 × 10 = 32760
                    // and 327 × 100 = 32700, both within 32767. Out-of-range input restores the
                    // value captured when the edit began, without a message.
                    if (lMDevice.DeviceType == Constants.LMType.LMExternal)
                    {
                        if (value < -3276 || value > 3276)
                        {
                            dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                            return;
                        }
                    }
                    else
                    {
                        if (value < -327 || value > 327)
                        {
                            dataGridView[e.ColumnIndex, e.RowIndex].Value = sOldValue;
                            return;
                        }
                    }
                    // The row's Sr.No, not its grid index, picks the reading, so tag rows inserted
                    // above do not shift the index.
                    UpdateBatchData(serialNumber, columnName, dataGridView[0, e.RowIndex].Value.ToString(), dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes one edited reading into the device's BatchData. Any failure, such as an index out
        /// of range or a missing device, is swallowed, and the edit then reaches only the grid.
        /// </summary>
        private void UpdateBatchData(string serialNumber, string columnName, string rowNo, string sValue)
        {
            try
            {
                int srNo = Convert.ToInt32(rowNo);
                // Sr.No starts at 1 and the arrays at 0; e.g. Sr.No 5 edited to 98.6 in the F
                // column stores (98.6 - 32) / 1.8 = 37 into BatchData[0][4].
                srNo--;
                double value = Convert.ToDouble(sValue);

                LMDevice lMDeviceSel = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);
                LMDevice lMDevice = lMDeviceSel;
                // Only a temperature column goes to channel 0, an F value turned back to the C the
                // readings are held in; every other column name is written to channel 1.
                if (columnName == "Temperature (C)")
                    lMDevice.BatchData[0][srNo] = value;
                else if (columnName == littleMasterDataTable.getColumnName(3))
                    lMDevice.BatchData[0][srNo] = (value - 32) / 1.8;
                else
                    lMDevice.BatchData[1][srNo] = value;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Updates the temperature or humidity of one tag event on a device, found by matching the
        /// tag time, formatted with DATE_AND_TIME_FORMAT, against the grid's date text and tag
        /// name. If no tag matches, taggedData is null, the assignment throws and the catch drops
        /// the edit without a message.
        /// </summary>
        private void UpdateTaggedData(string serialNumber, string columnName, string dateTime, string sValue, string sTagName)
        {
            try
            {
                double value = Convert.ToDouble(sValue);

                LMDevice lMDeviceSel = objListLMDevice.FirstOrDefault(x => x.SerialNumber == serialNumber);
                LMDevice lMDevice = lMDeviceSel;

                List<TaggedData> taggedDataList = lMDevice.TaggedData;

                TaggedData taggedData = taggedDataList.FirstOrDefault(x => x.TagTime.ToString(Constants.DATE_AND_TIME_FORMAT) == dateTime && x.TagName == sTagName);
                // Same routing as UpdateBatchData: the C column is stored as is, the F column is
                // turned back into C, e.g. 212 gives (212 - 32) / 1.8 = 100, and any other column
                // sets the humidity.
                if (columnName == "Temperature (C)")
                    taggedData.TagTempValue = value;
                else if (columnName == littleMasterDataTable.getColumnName(3))
                    taggedData.TagTempValue = (value - 32) / 1.8;
                else
                    taggedData.TagHumValue = value;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the very list the edits were applied to, so the caller sees every change made in
        /// the grid, whether or not the user saved.
        /// </summary>
        public List<LMDevice> GetUpdatedLMDevices()
        {
            return objListLMDevice;
        }

        /// <summary>
        /// Empty unless a save with a non-empty path has completed.
        /// </summary>
        public string GetUpdatedLMFileName()
        {
            return fileName;
        }

        /// <summary>
        /// Cancelling the file dialog returns without closing the form. On OK the file is written
        /// first and the path recorded after, so if writing throws, fileName keeps its old value
        /// and DialogResult is not set.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = "Save LM File";
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "LM File|*.lm";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (saveFileDialog1.FileName != "")
                {
                    updateLittleMasterFile(saveFileDialog1.FileName);
                    fileName = saveFileDialog1.FileName;
                }
            }
            else
            {
                return;
            }

            // Also reached on OK with an empty path, which leaves fileName empty. Handlers are
            // detached with new delegates, which still match the attached ones because delegate
            // equality compares target and method.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            dataGridView.DataError -= new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick -= new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellValueChanged -= new DataGridViewCellEventHandler(dataGridView_CellValueChanged);

        }

        /// <summary>
        /// Edits that CellValueChanged already pushed into the device objects are not undone; the
        /// caller is told only that the dialog was cancelled.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            dataGridView.DataError -= new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            dataGridView.CellClick -= new DataGridViewCellEventHandler(dataGridView_CellClick);
            dataGridView.CellValueChanged -= new DataGridViewCellEventHandler(dataGridView_CellValueChanged);
        }

        #region Write Memory
        /// <summary>
        /// Writes each device's block to saveFileName in turn: header fields at fixed offsets from
        /// the block's base, readings and tags from offset 1024, then an end marker. The next
        /// block's base is the file length after the previous one. The MD5 step follows all blocks,
        /// and failures are logged and rethrown to the caller.
        /// </summary>
        public void updateLittleMasterFile(string saveFileName)
        {
            // ISO-8859-1 maps each character to one byte, so each string written below takes as
            // many bytes as it has characters.
            Encoding utf8WithoutBom = Encoding.GetEncoding("ISO-8859-1");
            LittleMasterFile littleMasterFile = null;
            try
            {
                littleMasterFile = new LittleMasterFile(saveFileName, "rw");
                long totalBytesRead = 0;

                Logger.Log("Writing file headers Start Time :" + DateTime.Now.ToString("HH:mm:ss"));
                // The device count is written once, at offset 16; each device's header fields then
                // start at 18 plus that device's base.
                littleMasterFile.seek(16);
                littleMasterFile.writeShort((short)objLittleMasterFileData.getLMDevices().Count);

                for (int i = 0; i < objLittleMasterFileData.getLMDevices().Count; i++)
                {
                    LMDevice lMDevice = objLittleMasterFileData.getLMDevices()[i];
                    BatchConfiguration batchConfiguration = lMDevice.BatchConfiguration;

                    littleMasterFile.seek(18 + totalBytesRead);
                    // 1024 is also the offset, from the same base, at which this device's readings
                    // are written below.
                    littleMasterFile.writeShort(1024);

                    //20-21 Channel Bytes Count
                    littleMasterFile.seek(20 + totalBytesRead);
                    // Two bytes per channel, e.g. a channel count of 2 gives 4, matching the
                    // shorts written per channel in each reading record.
                    littleMasterFile.writeShort((short)(lMDevice.getBatchChannelCount() * 2));

                    littleMasterFile.seek(22 + totalBytesRead);
                    littleMasterFile.writeShort(2);

                    // No seek comes before this write, so it lands wherever the previous write
                    // left the file position.
                    littleMasterFile.writeChar('\uFFFE');

                    //26 - 30 Version
                    //26
                    littleMasterFile.seek(26 + totalBytesRead);
                    String LMVersion = "LMD1.0.1";
                    byte[] bytesForLMVersion = utf8WithoutBom.GetBytes(LMVersion);
                    littleMasterFile.write(bytesForLMVersion);
                    //31 SensorType
                    littleMasterFile.seek(31 + totalBytesRead);
                    littleMasterFile.writeChar(lMDevice.SupportedSensors);

                    //34-43 Operator Name
                    byte[] bytesForOperatorName = utf8WithoutBom.GetBytes(batchConfiguration.getOperatorName());
                    littleMasterFile.seek(34 + totalBytesRead);
                    littleMasterFile.write(bytesForOperatorName);

                    //44-53 Batch Name
                    byte[] bytesForBatchName = utf8WithoutBom.GetBytes(lMDevice.BatchConfiguration.getBatchName());
                    littleMasterFile.seek(44 + totalBytesRead);
                    littleMasterFile.write(bytesForBatchName);
                    //54 - 61 CurrentTime
                    littleMasterFile.seek(54 + totalBytesRead);
                    littleMasterFile.writeLong(batchConfiguration.getCurrentTime());

                    //62 - 69 StartTime
                    littleMasterFile.seek(62 + totalBytesRead);
                    littleMasterFile.writeLong(batchConfiguration.getStartTime());

                    //70 - 77 EndTime
                    littleMasterFile.seek(70 + totalBytesRead);
                    littleMasterFile.writeLong(batchConfiguration.getStopTime());

                    //78 - 79 LogInterval
                    littleMasterFile.seek(78 + totalBytesRead);
                    littleMasterFile.writeShort((short)batchConfiguration.getInterval());

                    //86 - 87 Total reading
                    littleMasterFile.seek(86 + totalBytesRead);
                    littleMasterFile.writeShort((short)batchConfiguration.getTotalNumberOfReadings());

                    //90-91 Time Zone
                    littleMasterFile.seek(90 + totalBytesRead);
                    littleMasterFile.writeShort((short)batchConfiguration.getTimeZoneSelection());


                    //Alarms start here
                    AlarmConfiguration alarm;


                    //Temp Alm1

                    alarm = batchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                    //114
                    littleMasterFile.seek(114 + totalBytesRead);
                    // Each alarm takes 40 bytes from its base: type at +0, event type at +8, set
                    // point as a double at +16, delay hours at +24 and minutes at +32. Temperature
                    // alarms 1 to 4 start at 114, 154, 194 and 234, and humidity alarms continue
                    // from 274; e.g. humidity alarm 3 starts at 114 + 6 × 40 = 354.
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //122
                    littleMasterFile.seek(122 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //130
                    littleMasterFile.seek(130 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //138
                    littleMasterFile.seek(138 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //146
                    littleMasterFile.seek(146 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //Temp Alm2

                    alarm = batchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                    //154
                    littleMasterFile.seek(154 + totalBytesRead);
                    // If no alarm has this number, alarm is null, the next call throws, and the
                    // save is aborted and rethrown through the catch below.
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //162
                    littleMasterFile.seek(162 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //170
                    littleMasterFile.seek(170 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //178
                    littleMasterFile.seek(178 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //186
                    littleMasterFile.seek(186 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //Temp Alm3

                    alarm = batchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                    //194
                    littleMasterFile.seek(194 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //202
                    littleMasterFile.seek(202 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //210
                    littleMasterFile.seek(210 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //218
                    littleMasterFile.seek(218 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //226
                    littleMasterFile.seek(226 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //Temp Alm4
                    alarm = batchConfiguration.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();

                    //234
                    littleMasterFile.seek(234 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //242
                    littleMasterFile.seek(242 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //250
                    littleMasterFile.seek(250 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //258
                    littleMasterFile.seek(258 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //266
                    littleMasterFile.seek(266 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());



                    //RH Alm1

                    alarm = batchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                    //274
                    littleMasterFile.seek(274 + totalBytesRead);
                    // Humidity alarms are written for every device, whatever its sensors, from the
                    // RH alarm list of its configuration.
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //282
                    littleMasterFile.seek(282 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //290
                    littleMasterFile.seek(290 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //298
                    littleMasterFile.seek(298 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //306
                    littleMasterFile.seek(306 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //RH Alm2

                    alarm = batchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                    //314
                    littleMasterFile.seek(314 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //322
                    littleMasterFile.seek(322 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //330
                    littleMasterFile.seek(330 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //338
                    littleMasterFile.seek(338 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //346
                    littleMasterFile.seek(346 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //RH Alm3

                    alarm = batchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                    //354
                    littleMasterFile.seek(354 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //362
                    littleMasterFile.seek(362 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //370
                    littleMasterFile.seek(370 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //378
                    littleMasterFile.seek(378 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //386
                    littleMasterFile.seek(386 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //RH Alm4
                    alarm = batchConfiguration.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                    //394
                    littleMasterFile.seek(394 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmType());
                    //402
                    littleMasterFile.seek(402 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getEventType());

                    //410
                    littleMasterFile.seek(410 + totalBytesRead);
                    littleMasterFile.writeDouble(alarm.getSetPoint());

                    //418
                    littleMasterFile.seek(418 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayHR());

                    //426
                    littleMasterFile.seek(426 + totalBytesRead);
                    littleMasterFile.writeShort((short)alarm.getAlarmDelayMN());

                    //Alarms End

                    //434-435
                    littleMasterFile.seek(434 + totalBytesRead);
                    // The configured unit character is turned into its file code by Constants
                    // before it is stored.
                    littleMasterFile.writeShort(Constants.UnitToFileCode(batchConfiguration.getUnit()));

                    //440-445 Product Code
                    littleMasterFile.seek(440 + totalBytesRead);

                    String pCode = lMDevice.ProductCode;
                    byte[] bytesForPCode = utf8WithoutBom.GetBytes(pCode);
                    littleMasterFile.write(bytesForPCode);

                    //446-453 Serial Number
                    littleMasterFile.seek(440 + totalBytesRead);
                    // This seek replaces the one to 440 just above, so the serial number starts at
                    // 446.
                    littleMasterFile.seek(446 + totalBytesRead);
                    String sSerialNumber = lMDevice.SerialNumber;
                    byte[] bytesForSerialNumber = utf8WithoutBom.GetBytes(sSerialNumber);
                    littleMasterFile.write(bytesForSerialNumber);

                    //454-459 SW Version(Firmware version) of LM
                    littleMasterFile.seek(454 + totalBytesRead);
                    String version = lMDevice.VersionNumber;
                    byte[] bytesForVersion = utf8WithoutBom.GetBytes(version);
                    littleMasterFile.write(bytesForVersion);

                    //460-479 Front Panel Time Zone
                    littleMasterFile.seek(460 + totalBytesRead);
                    // The same time zone name is written for every device; it comes from a shared
                    // setting, not from the device's configuration.
                    String sTimeZone = Constants.objTimeZoneInfo.DisplayName;
                    byte[] bytesForTimeZone = utf8WithoutBom.GetBytes(sTimeZone);
                    littleMasterFile.write(bytesForTimeZone);

                    Logger.Log("End of Writing file headers Start Time :" + DateTime.Now.ToString("HH:mm:ss"));

                    // Stored values are scaled to integers: by 10 for external devices and by 100
                    // for all others, matching the edit range limits in CellValueChanged.
                    double dMultiplyingFactor = 100.0;
                    if(lMDevice.DeviceType == Constants.LMType.LMExternal)
                        dMultiplyingFactor = 10.0;

                    littleMasterFile.seek(1024 + totalBytesRead); //1024
                    byte[] dataBytes = new byte[lMDevice.BatchData.Count * lMDevice.BatchData[0].Length * 2];


                    // Records are built in memory and written to the file in one call;
                    // BinaryWriter stores each short and ushort in little-endian order.
                    System.IO.MemoryStream m1 = new MemoryStream();
                    System.IO.BinaryWriter bw1 = new BinaryWriter(m1, utf8WithoutBom);

                    byte bIsTag = (byte)'N';

                    List<BatchData> lstGeneratedBatchData = lMDevice.BatchData1;
                    List<double[]> lstBatchData = lMDevice.BatchData;

                    // One record per reading: the byte 'N', the date bytes, then one short per
                    // channel. The count comes from channel 0's array, so BatchData1 must hold at
                    // least that many timestamps.
                    for (int j = 0; j < lMDevice.BatchData[0].Length; j++)
                    {
                        bw1.Write(bIsTag);

                        // Only day, month and two-digit year go into this field; the time of day
                        // is not part of it.
                        string dateTime = lstGeneratedBatchData[j].DataTime.ToString("ddMMyy");
                        int nBytesInFile;
                        var fileBytes1 = HexEncoding.GetBytes(dateTime, out nBytesInFile);

                        bw1.Write(fileBytes1);
                        for (int k = 0; k < lstBatchData.Count; k++)
                        {
                            double value = lstBatchData[k][j];
                            value = value * dMultiplyingFactor;
                            // Example at factor 100: 23.456 becomes 2345.6, rounding to two places
                            // leaves 2345.6, and the cast drops the fraction to 2345. A scaled
                            // value of exactly 8000 (80.00 at factor 100, 800.0 at factor 10) is
                            // stored as 8001.
                            value = Math.Round(value, 2);
                            if (value == 8000)
                                value = 8001;
                            bw1.Write((short)value);
                        }

                    }

                    // Tag records follow all reading records, in list order: tag code, tag time
                    // bytes, the tag code twice more, then temperature and humidity, each times
                    // 100, as shorts. The factor is 100 for every device type, unlike for
                    // readings.
                    List<TaggedData> taggedDataList = lMDevice.TaggedData;

                    for (int k = 0; k < taggedDataList.Count; k++)
                    {
                        bw1.Write(GetTagByteValue(taggedDataList[k].TagName));

                        string dateTime = taggedDataList[k].TagTime.ToString(Constants.RTC_FORMAT);
                        int nBytesInFile;
                        var fileBytes1 = HexEncoding.GetBytes(dateTime, out nBytesInFile);
                        bw1.Write(fileBytes1);

                        bw1.Write(GetTagByteValue(taggedDataList[k].TagName));
                        bw1.Write(GetTagByteValue(taggedDataList[k].TagName));
                        double value = 0;
                        value = taggedDataList[k].TagTempValue * 100.0;
                        bw1.Write((short)value);
                        value = 0;
                        value = taggedDataList[k].TagHumValue * 100.0;
                        bw1.Write((short)value);
                    }



                    littleMasterFile.write(m1.ToArray());

                    // The end marker closes this device's block; the file length read next becomes
                    // the base for the next device.
                    littleMasterFile.write(FileEndMarker());

                    // Example: if the first block leaves the file 5000 bytes long, the second
                    // device's header fields start at 5018 and its readings at 6024.
                    totalBytesRead = littleMasterFile.getLength();

                }
                // The MD5 step runs once, after every device block is written.
                littleMasterFile.writeMD5();
                littleMasterFile.close();
                Logger.Log("End : " + DateTime.Now.ToString("HH:mm:ss") + ":" + DateTime.Now.Millisecond.ToString());
            }
            catch (Exception ex)
            {
                // If opening the file failed, littleMasterFile is still null; each close below
                // then throws and is caught by its own handler.
                Logger.Log("Error while downloading the file....");
                try
                {
                    littleMasterFile.close();
                }
                catch (Exception)
                {
                    // The original error message is logged only when this close itself fails; the
                    // exception is rethrown either way.
                    Logger.Log("Error : " + ex.Message);
                }
                throw;
            }
            finally
            {
                // The finally block closes again after both success and failure, so close may run
                // twice; its errors are logged, not thrown.
                try
                {
                    littleMasterFile.close();
                }
                catch (Exception)
                {
                    Logger.Log("Error Closing Downloaded File.");
                }
            }
        }

        /// <summary>
        /// Maps a tag name to the 16-bit code written in tag records: A1 to A8 give 0x80A1 to
        /// 0x80A8, B1 to B8 give 0x80B1 to 0x80B8, and "Tag" or any other name gives 0x80C1.
        /// Example: "B3" returns 0x80B3, which BinaryWriter stores as the bytes 0xB3, 0x80.
        /// </summary>
        public ushort GetTagByteValue(string strTagName)
        {
            switch (strTagName)
            {
                case "A1":
                    return 0x80A1;
                case "B1":
                    return 0x80B1;

                case "A2":
                    return 0x80A2;
                case "B2":
                    return 0x80B2;

                case "A3":
                    return 0x80A3;
                case "B3":
                    return 0x80B3;

                case "A4":
                    return 0x80A4;
                case "B4":
                    return 0x80B4;

                case "A5":
                    return 0x80A5;
                case "B5":
                    return 0x80B5;

                case "A6":
                    return 0x80A6;
                case "B6":
                    return 0x80B6;

                case "A7":
                    return 0x80A7;
                case "B7":
                    return 0x80B7;

                case "A8":
                    return 0x80A8;
                case "B8":
                    return 0x80B8;

                case "Tag":
                    return 0x80C1;
            }
            return 0x80C1;
        }

        /// <summary>
        /// Repeats the first two bytes of FileEndMarkerValue FileEndMarkerCount times; e.g. a count
        /// of 3 gives six bytes in the pattern b0 b1 b0 b1 b0 b1. BitConverter uses the machine's
        /// byte order.
        /// </summary>
        private byte[] FileEndMarker()
        {
            byte[] firstBytes = new byte[2];
            firstBytes = BitConverter.GetBytes(Constants.FileEndMarkerValue);

            byte[] multipleBytes = new byte[2 * Constants.FileEndMarkerCount];

            for (int i = 0; i < multipleBytes.Length; i += 2)
            {
                multipleBytes[i] = firstBytes[0];
                multipleBytes[i + 1] = firstBytes[1];
            }

            return multipleBytes;

        }
        #endregion

        /// <summary>
        /// True only for 'B', 'K', 'L' and 'N'; the temperature codes 'C' and 'F' give false.
        /// </summary>
        public static bool IsPressureUnit(char unit)
        {
            return unit == 'B' || unit == 'K' || unit == 'L' || unit == 'N';
        }

        /// <summary>
        /// Turns a unit code into display text; an unknown code comes back as its own character,
        /// e.g. 'X' gives "X".
        /// </summary>
        public static String GetUnitLabel(char unit)
        {
            switch (unit)
            {
                case 'C': return "C";
                case 'F': return "F";
                case 'B': return "Bar";
                case 'K': return "Kg/cm²";
                case 'L': return "Lbs/in²";
                case 'N': return "None";
                default: return unit.ToString();
            }
        }

        /// <summary>
        /// Colours rows by the text in column 0: tag rows, whose Sr.No holds A1 to A8, B1 to B8 or
        /// "Tag", get light sky blue, and reading rows get white.
        /// </summary>
        private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                string sCol = row.Cells[0].Value.ToString();
                if (sCol == "A1" || sCol == "A2" ||
                    sCol == "A3" || sCol == "A4" || sCol == "A5" || sCol == "A6" ||
                    sCol == "A7" || sCol == "A8" || sCol == "B1" || sCol == "B2" ||
                    sCol == "B3" || sCol == "B4" || sCol == "B5" || sCol == "B6" ||
                    sCol == "B7" || sCol == "B8" || sCol == "Tag")
                    row.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                else
                    row.DefaultCellStyle.BackColor = Color.White;
            }
        }
    }
}
