/*
 * Builds and shows the logger data tables for an opened file. initDataTables creates the main,
 * min/max, alarm, channel, MKT and tag tables, then adds one column per enabled device and
 * quantity. loadDataTables then fills them within a shared date range. showBatchData merges main
 * and tag rows by time into a read-only grid, with a min/max summary grid below it. The filter
 * range and the tableCount counter are form fields that several methods read and write, so
 * initDataTables must run before loadDataTables, and both before showBatchData.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Manometers;
using System.IO;

namespace LMView
{
    public partial class LMView : Form, IMessageFilter
    {
        /// <summary>
        /// Creates the tables in a fixed order. First the objects, then date filters, then each
        /// table's column key list via initColumnList and setColumnList, and only then the real
        /// DataColumns. The DataColumns are named with getColumnName for the keys registered
        /// earlier.
        /// </summary>
        public void initDataTables(LittleMasterFileData littleMasterFileData)
        {
            // Initialize DataTables.
            littleMasterDataTable = new LittleMasterDataTable(littleMasterFileData);
            // The min/max table gets the main table as well as the file data, so it is built after
            // littleMasterDataTable.
            dtMinMaxDataTable = new MinMaxDataTable(littleMasterFileData, littleMasterDataTable);
            dtAlarmDataTable = new AlarmDataTable(littleMasterFileData);
            dtChannelDataTable = new ChannelDataTable(littleMasterFileData);
            dtMKTDataTable = new MKTDataTable(littleMasterFileData);
            dtTagDataTable = new TagDataTable(littleMasterFileData);

            // Set DataTables Date Range Filters.
            littleMasterDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * 10000 + 621356166000000000);
            // The start and stop values are multiplied by 10000 and added to a fixed tick offset.
            // DateTime ticks are 100 ns, so one unit of the file value is one millisecond. For
            // example, a start of 1000 lands 10,000,000 ticks (one second) past the offset. The
            // same start and stop bounds go to the main, MKT and tag tables.
            littleMasterDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * 10000 + 621356166000000000);
            dtMKTDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * 10000 + 621356166000000000);
            dtMKTDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * 10000 + 621356166000000000);
            dtTagDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * 10000 + 621356166000000000);
            dtTagDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * 10000 + 621356166000000000);

            // Initialize Columns for all DataTables.
            littleMasterDataTable.initColumnList();
            dtMinMaxDataTable.initColumnList();
            dtAlarmDataTable.initColumnList();
            dtChannelDataTable.initColumnList();
            dtTagDataTable.initColumnList();
            // The form's current activationEnergy value is passed in here. setMinMaxDataGrid
            // passes it again before every reload.
            dtMinMaxDataTable.setActivationEnergy(activationEnergy);

            // Add DataTables Generic Columns.
            littleMasterDataTable.setColumnList(Constants.DATE_AND_TIME);
            // The date column key goes to the main, min/max and tag tables. The tag table also
            // gets a tag description key. The alarm and channel tables get no date key here.
            dtMinMaxDataTable.setColumnList(Constants.DATE_AND_TIME);
            dtTagDataTable.setColumnList(Constants.DATE_AND_TIME);
            dtTagDataTable.setColumnList(Constants.TAG_DESCRIPTION);

            // Depending on the File Unit and Sensor add Temperature DataTable Columns.
            if (littleMasterFileData.getUnit() == 'C' || Constants.IsPressureUnit(littleMasterFileData.getUnit()))
            {
                // Pressure units use the same Celsius column key as 'C'. The unit label is only
                // shown later in the per-device caption. A file unit that is neither 'C', 'F' nor
                // a pressure unit registers no temperature key, and strTempType keeps its previous
                // value.
                strTempType = Constants.enumDataUnit.Temp_C;
                littleMasterDataTable.setColumnList(Constants.CELCIUS_TEMPERATURE);
                dtMinMaxDataTable.setColumnList(Constants.CELCIUS_TEMPERATURE);
                dtAlarmDataTable.setColumnList(Constants.CELCIUS_TEMPERATURE);
                dtChannelDataTable.setColumnList(Constants.CELCIUS_TEMPERATURE);
                dtTagDataTable.setColumnList(Constants.CELCIUS_TEMPERATURE);
            }

            // This check is separate from the Celsius branch, but a unit char cannot match both,
            // so at most one temperature key is registered.
            if (littleMasterFileData.getUnit() == 'F')
            {
                strTempType = Constants.enumDataUnit.Temp_F;
                littleMasterDataTable.setColumnList(Constants.FAHRENHEIT_TEMPERATURE);
                dtMinMaxDataTable.setColumnList(Constants.FAHRENHEIT_TEMPERATURE);
                dtAlarmDataTable.setColumnList(Constants.FAHRENHEIT_TEMPERATURE);
                dtChannelDataTable.setColumnList(Constants.FAHRENHEIT_TEMPERATURE);
                dtTagDataTable.setColumnList(Constants.FAHRENHEIT_TEMPERATURE);
            }

            // Sensor code 'B' adds a humidity key next to the temperature key, and humidity is the
            // only case that sets strRHType.
            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                strRHType = Constants.enumDataUnit.Humidity_RH;
                littleMasterDataTable.setColumnList(Constants.HUMIDITY);
                dtMinMaxDataTable.setColumnList(Constants.HUMIDITY);
                dtAlarmDataTable.setColumnList(Constants.HUMIDITY);
                dtChannelDataTable.setColumnList(Constants.HUMIDITY);
                dtTagDataTable.setColumnList(Constants.HUMIDITY);
            }

            // Add DataTables Generic Columns to the Temperature DataTable.
            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(Constants.DATE_AND_TIME), Type.GetType("System.String"));
            // Date and tag columns hold preformatted strings, not DateTime values. showBatchData
            // later parses them back with DATE_AND_TIME_FORMAT to sort.
            dtMinMaxDataTable.Columns.Add(dtMinMaxDataTable.getColumnName(Constants.DATE_AND_TIME), Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(Constants.DATE_AND_TIME), Type.GetType("System.String"));
            dtTagDataTable.Columns.Add(dtTagDataTable.getColumnName(Constants.TAG_DESCRIPTION), Type.GetType("System.String"));

            // Depending upon the Device and its Unit add Data Columns.
            foreach (LMDevice device in littleMasterFileData.getEnableLMDevices())
            {
                // The first and last tagged entries are read as the earliest and latest tag times.
                // The main table's range is widened to include them, never narrowed. Devices with
                // no tags leave the range unchanged.
                if (device.TaggedData.Count > 0)
                {
                    if (device.TaggedData[0].TagTime < littleMasterDataTable.filterMinDateTime)
                        littleMasterDataTable.filterMinDateTime = device.TaggedData[0].TagTime;

                    if (device.TaggedData[device.TaggedData.Count - 1].TagTime > littleMasterDataTable.filterMaxDateTime)
                        littleMasterDataTable.filterMaxDateTime = device.TaggedData[device.TaggedData.Count - 1].TagTime;

                    // After each widening, the MKT and tag tables take the main table's current
                    // bounds, so all three share one range.
                    dtMKTDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;
                    dtTagDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;

                    dtMKTDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
                    dtTagDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
                }

                // Each enabled device adds columns in the same order: temperature (or pressure),
                // then humidity if its sensor code is 'B'. The per-device column order in the main
                // table is therefore unit column first, then humidity.
                if (device.BatchConfiguration.getUnit() == 'C' || Constants.IsPressureUnit(device.BatchConfiguration.getUnit()))
                {
                    char deviceUnit = device.BatchConfiguration.getUnit();
                    // For 'C' the caption's last line is the Celsius header name. For a pressure
                    // unit it is the unit label in brackets, for example "(" + label + ")".
                    string unitColumn = deviceUnit == 'C' ? littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE) : "(" + Constants.GetUnitLabel(deviceUnit) + ")";
                    // The column name always uses the Celsius header name, even for pressure
                    // devices, while the Caption carries "serial\noperator\nunit". DataTable
                    // column names must be unique, so each serial can add only one column per
                    // header name.
                    littleMasterDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE), Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + unitColumn;
                    // Columns.Add with no type creates string columns in the alarm and channel
                    // tables.
                    dtAlarmDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE));
                    dtChannelDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE));
                    dtMinMaxDataTable.Columns.Add(device.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE), Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE), Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + unitColumn;
                }

                if (device.BatchConfiguration.getUnit() == 'F')
                {
                    littleMasterDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE), Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE);
                    dtAlarmDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE));
                    dtChannelDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE));
                    dtMinMaxDataTable.Columns.Add(device.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE), Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE), Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + littleMasterDataTable.getColumnName(Constants.FAHRENHEIT_TEMPERATURE);
                }

                if (device.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.HUMIDITY), Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + littleMasterDataTable.getColumnName(Constants.HUMIDITY);
                    dtAlarmDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.HUMIDITY));
                    dtChannelDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.HUMIDITY));
                    dtMinMaxDataTable.Columns.Add(device.SerialNumber + "\n" + dtMinMaxDataTable.getColumnName(Constants.HUMIDITY), Type.GetType("System.String"));
                    dtTagDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.HUMIDITY), Type.GetType("System.String"));
                    dtTagDataTable.Columns[dtTagDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + littleMasterDataTable.getColumnName(Constants.HUMIDITY);
                }

                // Add Device MKT DataTable Columns.
                dtMKTDataTable.Columns.Add(device.SerialNumber + "\n" + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE), Type.GetType("System.Double"));
                // Every enabled device gets a Double MKT column under the Celsius header name,
                // whatever its own unit.
                dtMKTDataTable.Columns[dtMKTDataTable.Columns.Count - 1].Caption = device.SerialNumber + "\n"
                                                                                                                                 + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                                                                 + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE);
            }
        }

        /// <summary>
        /// Rebuilds the main, tag and MKT column captions from the current device list, using the
        /// main table's column key list. Any exception, such as an index past the last column, is
        /// swallowed, and captions set before it stay as they are.
        /// </summary>
        public void updateCaptionOfDataTables()
        {
            try
            {
                // j starts at 1 to skip the date column at index 0. j and k keep counting across
                // devices instead of restarting per device.
                int j = 1, k = 0;
                foreach (LMDevice device in littleMasterFileData.getLMDevices())
                {
                    for (int i = 1; i < littleMasterDataTable.getColmunList().Count; i++)
                    {
                        littleMasterDataTable.Columns[j++].Caption = device.SerialNumber + "\n"
                                                                                          + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                          + littleMasterDataTable.getColumnName(littleMasterDataTable.getColmunList()[i]);

                        dtTagDataTable.Columns[j++].Caption = device.SerialNumber + "\n"
                                                                                          + device.BatchConfiguration.getOperatorName() + "\n"
                                                                                          + littleMasterDataTable.getColumnName(littleMasterDataTable.getColmunList()[i]);
                    }
                    dtMKTDataTable.Columns[k++].Caption = device.SerialNumber + "\n"
                                                                              + device.BatchConfiguration.getOperatorName() + "\n"
                                                                              + littleMasterDataTable.getColumnName(Constants.CELCIUS_TEMPERATURE);
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Copies the main table's filter range, which initDataTables may have widened to cover tag
        /// times, to the MKT and tag tables before any of them load.
        /// </summary>
        public void loadDataTables()
        {
            dtMKTDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
            dtMKTDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;
            dtTagDataTable.filterMaxDateTime = littleMasterDataTable.filterMaxDateTime;
            dtTagDataTable.filterMinDateTime = littleMasterDataTable.filterMinDateTime;

            // The main table loads first with the argument false, and then the other tables load
            // in the order shown.
            littleMasterDataTable.loadDataTable(false);
            dtAlarmDataTable.loadDataTable();
            dtChannelDataTable.loadDataTable();
            dtMinMaxDataTable.loadDataTable();
            dtMKTDataTable.loadDataTable();
            dtTagDataTable.loadDataTable();
        }

        /// <summary>
        /// Replaces whatever is in the left panel with a new OfflinePanel built from the form and
        /// the current file data. Any exception leaves the panel as the Clear call left it.
        /// </summary>
        public void showMultipleMEIData()
        {
            try
            {
                splitContainer2.Panel1.Controls.Clear();

                OfflinePanel offlinePanel = new OfflinePanel(splitContainer2, this, littleMasterFileData);
                splitContainer2.Panel1.Controls.Add(offlinePanel);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the right panel on each call: label, main grid and min/max grid. It needs
        /// initDataTables and loadDataTables to have filled littleMasterDataTable and
        /// dtTagDataTable. It also sets dt, dtForTagReport, dtBatchAlarmDataTable and
        /// dtDataTagDataTable for other code to use.
        /// </summary>
        public void showBatchData(bool isFilter)
        {
            // The counter is put into the DataTable names below, so each rebuild gets a new
            // LM_DATA and MinMax name.
            tableCount++;

            try
            {
                // Only a filter call clears the panel first. Otherwise the new label and grids are
                // added next to any existing controls.
                if (isFilter == true)
                {
                    splitContainer2.Panel2.Controls.Clear();
                }
            }
            catch
            {

            }

            // Merging into an empty table takes the main table's schema first and appends any
            // tag-only columns after it. Main-table columns therefore keep their indexes in
            // mergedTable, which the copy loop below relies on.
            DataTable mergedTable = new DataTable();
            mergedTable.Merge(littleMasterDataTable);
            mergedTable.Merge(dtTagDataTable);

            // Sorting parses each "Date And Time" string with DATE_AND_TIME_FORMAT, so tag rows
            // fall between readings by time. A string in another format throws FormatException.
            mergedTable = mergedTable.AsEnumerable()
                .OrderBy(row => DateTime.ParseExact(row.Field<String>("Date And Time"), Constants.DATE_AND_TIME_FORMAT, null)).CopyToDataTable();

            if (mergedTable.Rows.Count == 0)
                setDataVisibleProperty(false);

            Label batchLabel = new Label();
            batchLabel.BackColor = Color.LightGoldenrodYellow;
            batchLabel.Dock = DockStyle.Top;
            batchLabel.TextAlign = ContentAlignment.MiddleLeft;
            batchLabel.Font = new Font("Tahoma", 9, FontStyle.Bold);
            batchLabel.ForeColor = Color.DarkSlateBlue;
            batchLabel.Height = 20;

            // New grid instances are made each time, so the handlers attached at the end are not
            // added twice to the same grid.
            dataGrid = new DataGridViewX();
            minMaxDataGrid = new DataGridViewX();

            EnableDoubleBuffering(dataGrid);
            EnableDoubleBuffering(minMaxDataGrid);

            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGrid.Location = new Point(0, batchLabel.Height);
            // Layout for a panel height H: the label takes 0-20, the data grid 20 to H-100 (height
            // H-120), and the min/max grid the rest, H-100 to H. Example: H = 600 gives 20-500 and
            // 500-600.
            dataGrid.Size = new Size(splitContainer2.Panel2.Width, splitContainer2.Panel2.Height - 120);
            dataGrid.TabIndex = 0;
            dataGrid.BackgroundColor = Color.LightGoldenrodYellow;

            minMaxDataGrid.Location = new Point(0, splitContainer2.Panel2.Height - 100);
            minMaxDataGrid.Size = new Size(splitContainer2.Panel2.Width, 100);
            minMaxDataGrid.TabIndex = 2;
            minMaxDataGrid.BackgroundColor = Color.LightGoldenrodYellow;

            splitContainer2.Panel2.Controls.Add(batchLabel);
            splitContainer2.Panel2.Controls.Add(dataGrid);
            splitContainer2.Panel2.Controls.Add(minMaxDataGrid);

            // The min/max grid is filled here, before the main grid's tables are built.
            setMinMaxDataGrid(minMaxDataGrid);

            // dt feeds the grid, dtForTagReport keeps only tagged rows, and dtBatchAlarmDataTable
            // gets every row but has no Sr.No column.
            dt = new DataTable("LM_DATA" + tableCount.ToString());
            dtForTagReport = new DataTable("LM_DATA" + tableCount.ToString());
            dtBatchAlarmDataTable = new DataTable("BatchAlarmDataTable");

            // Add Serial Number Column in Grid.
            dt.Columns.Add("Sr.No");
            // Sr.No is column 0 in dt and dtForTagReport. It holds a running reading number or a
            // tag name.
            dtForTagReport.Columns.Add("Sr.No");

            // Copies every main-table column name and caption in order, so the date column is at
            // index 1 in dt and at index 0 in dtBatchAlarmDataTable.
            for (int i = 0; i < littleMasterDataTable.Columns.Count; i++)
            {
                dt.Columns.Add(littleMasterDataTable.Columns[i].ColumnName);
                dtForTagReport.Columns.Add(littleMasterDataTable.Columns[i].ColumnName);
                dt.Columns[dt.Columns.Count - 1].Caption = littleMasterDataTable.Columns[i].Caption;
                dtForTagReport.Columns[dtForTagReport.Columns.Count - 1].Caption = littleMasterDataTable.Columns[i].Caption;

                dtBatchAlarmDataTable.Columns.Add(littleMasterDataTable.Columns[i].ColumnName);
                dtBatchAlarmDataTable.Columns[dtBatchAlarmDataTable.Columns.Count - 1].Caption = littleMasterDataTable.Columns[i].Caption;
            }

            // dataCount counts only untagged rows. It is the "Number of readings" shown in the
            // label.
            dataCount = 0;
            //Begin Data Grid Table Load Code.
            dt.BeginLoadData();
            // Load mode suspends notifications and index upkeep while rows are added. The finally
            // block below ends it even if a row throws.
            dtBatchAlarmDataTable.BeginLoadData();
            dtForTagReport.BeginLoadData();

            try
            {
                for (int i = 0; i < mergedTable.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    DataRow drForBatchAlarm = dtBatchAlarmDataTable.NewRow();
                    DataRow drForTagDetail = dtForTagReport.NewRow();

                    {
                        // Main-table rows have no Tag Name in mergedTable, and Convert.ToString
                        // turns that DBNull into "", so they count as readings. For example, two
                        // readings and one tag give Sr.No values 1, 2 and the tag's name.
                        if (String.IsNullOrWhiteSpace(Convert.ToString(mergedTable.Rows[i]["Tag Name"])))
                        {
                            dataCount = ++dataCount;
                            dr["Sr.No"] = dataCount;
                            drForTagDetail["Sr.No"] = dataCount;
                        }
                        else
                        {
                            dr["Sr.No"] = mergedTable.Rows[i]["Tag Name"];
                            drForTagDetail["Sr.No"] = mergedTable.Rows[i]["Tag Name"];
                        }

                        dr["Date And Time"] = mergedTable.Rows[i]["Date And Time"];
                        drForBatchAlarm["Date And Time"] = mergedTable.Rows[i]["Date And Time"];
                        drForTagDetail["Date And Time"] = mergedTable.Rows[i]["Date And Time"];
                        // Index j addresses mergedTable by position but dt by main-table column
                        // name. This works because merged columns 1..n-1 are the main table's own
                        // data columns.
                        for (int j = 1; j < littleMasterDataTable.Columns.Count; j++)
                        {
                            dr[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(Convert.ToString(mergedTable.Rows[i][j]));
                            drForBatchAlarm[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(Convert.ToString(mergedTable.Rows[i][j]));
                            drForTagDetail[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(Convert.ToString(mergedTable.Rows[i][j]));
                        }

                        dt.Rows.Add(dr);
                        dtBatchAlarmDataTable.Rows.Add(drForBatchAlarm);
                        // Tagged rows go into all three tables, untagged rows into dt and
                        // dtBatchAlarmDataTable only.
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(mergedTable.Rows[i]["Tag Name"])))
                        {
                            dtForTagReport.Rows.Add(drForTagDetail);
                        }
                    }
                }
            }
            finally
            {
                // Ends load mode on all three tables, whether the loop finished or threw.
                dt.EndLoadData();
                dtBatchAlarmDataTable.EndLoadData();
                dtForTagReport.EndLoadData();
            }
            //End Data Grid Table Load Code

            setDataGridViewControl(dataGrid);

            // Uses the batch name from the file data when it exists, otherwise the file name part
            // of littleMasterMain.FILE_NAME.
            string batchName = littleMasterFileData != null
                                       ? littleMasterFileData.getBatchName()
                                       : Path.GetFileName(littleMasterMain.FILE_NAME);

            batchLabel.Text = "Batch name : " + batchName
                                             + "     Number of readings : " + dataCount
                                             + "     Timezone : " + Constants.offlineTimezoneID;



            // One style object is shared by all columns, so changing it changes every column of
            // this grid.
            DataGridViewCellStyle rColumn = new DataGridViewCellStyle();
            rColumn.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rColumn.BackColor = Color.White;
            rColumn.Font = new Font("Tahoma", 8, FontStyle.Regular);
            rColumn.ForeColor = Color.Black;
            rColumn.SelectionBackColor = Color.White;
            rColumn.SelectionForeColor = Color.Black;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = dt.Columns[i].ColumnName;
                column.DataPropertyName = dt.Columns[i].ColumnName;
                column.HeaderText = dt.Columns[i].Caption;

                // Widths are 55 for Sr.No, 125 for date and 120 for data. setMinMaxDataGrid uses
                // the same widths, so the two grids line up column for column.
                if (i == 0)
                    column.Width = 55;
                else if (i == 1)
                    column.Width = 125;
                else
                {
                    column.Width = 120;
                }

                column.DefaultCellStyle = rColumn;
                column.ReadOnly = true;
                dataGrid.Columns.Add(column);
            }

            // The grid binds to dt through the DataPropertyName set on each column above. The
            // tag-only table is stored in dtDataTagDataTable.
            dataGrid.DataSource = dt;            
            dtDataTagDataTable = dtForTagReport;
            // Event to enable text coloring
            dataGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(DataGrid_CellFormatting);

            // Context menu, key and scroll handlers are attached to the new grids. The min/max
            // grid only gets a scroll handler.
            dataGrid.MouseUp += new MouseEventHandler(listViewContextMenu);
            dataGrid.KeyDown += new KeyEventHandler(dataGrid_KeyDown);
            dataGrid.Scroll += new ScrollEventHandler(dataGrid_Scroll);
            minMaxDataGrid.Scroll += new ScrollEventHandler(minMaxDataGrid_Scroll);
            dataGrid.ClearSelection();
        }

        /// <summary>
        /// Adds one row to dt and one to the batch alarm table for each given tag row. An empty
        /// list adds nothing.
        /// </summary>
        private void SetTagRows(List<DataRow> lstTaggedDataRow, DataTable dt, DataTable dtBatchAlarmDataTable)
        {
            if (lstTaggedDataRow.Count > 0)
            {
                foreach (DataRow drTagRow in lstTaggedDataRow)
                {
                    DataRow dr = dt.NewRow();
                    DataRow drForBatchAlarm = dtBatchAlarmDataTable.NewRow();
                    // Position 1 of a tag row holds its tag text and position 0 its date. The date
                    // is parsed and written back in the same format, so a mismatched string throws
                    // here.
                    dr["Sr.No"] = drTagRow[1].ToString();
                    dr["Date And Time"] = DateTime.ParseExact(drTagRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                    drForBatchAlarm["Date And Time"] = DateTime.ParseExact(drTagRow[0].ToString(), Constants.DATE_AND_TIME_FORMAT, null).ToString(Constants.DATE_AND_TIME_FORMAT);
                    // Value copying starts at position 2, after the date and tag fields, and stops
                    // one short of the tag table's column count.
                    for (int j = 2; j < dtTagDataTable.Columns.Count - 1; j++)
                    {
                        // A "-" or empty value is stored as "-". Anything else goes through
                        // GetFormatedValue.
                        if (drTagRow[j].ToString() == "-" || drTagRow[j].ToString() == "")
                        {
                            dr[littleMasterDataTable.Columns[j].ColumnName] = "-";
                            drForBatchAlarm[littleMasterDataTable.Columns[j].ColumnName] = "-";
                        }
                        else
                        {
                            dr[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(drTagRow[j].ToString());
                            drForBatchAlarm[littleMasterDataTable.Columns[j].ColumnName] = Constants.GetFormatedValue(drTagRow[j].ToString());
                        }
                    }
                    dt.Rows.Add(dr);
                    dtBatchAlarmDataTable.Rows.Add(drForBatchAlarm);
                }
            }


        }
        /// <summary>
        /// Runs for each cell the grid paints. It colours whole rows by their Sr.No value and
        /// single cells by OVER/UNDER text. A null cell value throws at the ToString calls and ends
        /// in the empty catch, leaving that cell unstyled.
        /// </summary>
        private void DataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == dataGrid.Columns["Sr.No"].Index)
                {
                    if (e.Value != null)
                    {
                        string val = e.Value.ToString();
                        // Sr.No holds either a reading number or a tag name. Values A1 to A8, B1
                        // to B8 and "Tag" mark tag rows, and their whole row turns light blue.
                        if (val == "A1" || val == "A2" || val == "A3" || val == "A4" || val == "A5" || val == "A6" || val == "A7" || val == "A8" ||
                            val == "B1" || val == "B2" || val == "B3" || val == "B4" || val == "B5" || val == "B6" || val == "B7" || val == "B8" ||
                            val == "Tag")
                        {
                            dataGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightBlue;
                        }
                    }
                }

                // The text values OVER and UNDER turn red and green respectively.
                if (e.Value.ToString() == "OVER")
                    e.CellStyle.ForeColor = Color.Red;

                if (e.Value.ToString() == "UNDER")
                    e.CellStyle.ForeColor = Color.Green;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Paints each enabled device's serial number in red across the top half of the header over
        /// that device's columns. Painting starts at grid column 2, past Sr.No and date.
        /// </summary>
        private void dataGridView_Paint(object sender, PaintEventArgs e)
        {
            int iCol = 2;
            try
            {
                foreach (LMDevice device in littleMasterFileData.getLMDevices())
                {
                    if (device.Enable == false)
                    {
                        continue;
                    }
                    // Data columns are shared evenly among enabled devices. For example, 5
                    // main-table columns minus the date gives 4, and 2 devices give 2 columns
                    // each, so labels start at columns 2 and 4.
                    int cols = littleMasterDataTable.Columns.Count - 1;
                    cols = cols / littleMasterFileData.getEnableLMDevices().Count;

                    Rectangle r1 = dataGrid.GetCellDisplayRectangle(iCol, -1, true);
                    r1.X += 1;
                    r1.Y += 1;
                    // The rectangle spans cols header cells, using the first cell's width, and the
                    // top half of the header height. It is inset by 1 pixel on each side.
                    r1.Width = r1.Width * cols - 2;
                    r1.Height = Convert.ToInt32(r1.Height / 2) - 2;
                    e.Graphics.FillRectangle(new SolidBrush(dataGrid.ColumnHeadersDefaultCellStyle.BackColor), r1);
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(device.SerialNumber, new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Red), r1, sf);

                    iCol += cols;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Paints ordinal labels over every pair of columns in the header's top half. For example,
        /// column 0 gets "1st", column 2 "2nd" and column 4 "3rd", because i / 2 picks the label.
        /// </summary>
        private void dataGridView_Paint1(object sender, PaintEventArgs e)
        {
            int iCol = 2;
            string[] ultLabel = { "1st", "2nd", "3rd", "4th" };
            Rectangle r1;

            for (int i = 0; i < dataGrid.Columns.Count; i += 2)
            {
                r1 = dataGrid.GetCellDisplayRectangle(i, -1, true);
                r1.X += 1;
                r1.Y += 1;
                r1.Width = r1.Width * iCol - 2;
                r1.Height = Convert.ToInt32(r1.Height / 2) - 2;
                e.Graphics.FillRectangle(new SolidBrush(dataGrid.ColumnHeadersDefaultCellStyle.BackColor), r1);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // The label array holds four entries, so pairs up to column 6 get a label.
                e.Graphics.DrawString(ultLabel[i / iCol], new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Red), r1, sf);
            }
        }

        /// <summary>
        /// Reloads dtMinMaxDataTable and copies it into a string table mmdt with a leading Header
        /// column. It then binds that table to the given grid as read-only text columns with hidden
        /// headers.
        /// </summary>
        public void setMinMaxDataGrid(DataGridViewX dataGridView)
        {
            dataGridView.Columns.Clear();
            dataGridView.AutoGenerateColumns = false;

            // Activation energy is set again before loading, so the reload uses the form's current
            // value.
            dtMinMaxDataTable.setActivationEnergy(activationEnergy);
            dtMinMaxDataTable.loadDataTable();

            // The name uses the same tableCount as showBatchData's LM_DATA tables, so each rebuild
            // pairs one MinMax and one LM_DATA table.
            mmdt = new DataTable("MinMax" + tableCount.ToString());
            // Add MinMax DataTable dummy column.
            mmdt.Columns.Add("Header");
            // Add other MinMax DataTable columns.
            for (int i = 0; i < dtMinMaxDataTable.Columns.Count; i++)
            {
                mmdt.Columns.Add(dtMinMaxDataTable.Columns[i].ColumnName);
                mmdt.Columns[mmdt.Columns.Count - 1].Caption = dtMinMaxDataTable.Columns[i].Caption;
            }

            // Add MinMax DataTable data.
            for (int i = 0; i < dtMinMaxDataTable.Rows.Count; i++)
            {
                DataRow dr = mmdt.NewRow();
                // Header is filled from getRowHeader(i) for each row. Column 0 of the min/max
                // table is copied into a column that must be named exactly "Date And Time".
                dr["Header"] = dtMinMaxDataTable.getRowHeader(i);
                dr["Date And Time"] = dtMinMaxDataTable.Rows[i][0].ToString();
                for (int j = 1; j < dtMinMaxDataTable.Columns.Count; j++)
                {
                    dr[dtMinMaxDataTable.Columns[j].ColumnName] = dtMinMaxDataTable.Rows[i][j].ToString();
                }
                mmdt.Rows.Add(dr);
            }

            setDataGridViewControl(dataGridView);

            // Column headers are hidden because the main grid's headers sit above it. HeaderText
            // below is set only to the column name.
            dataGridView.ColumnHeadersVisible = false;
            dataGridView.AllowUserToResizeRows = false;

            DataGridViewCellStyle rColumn = new DataGridViewCellStyle();
            rColumn.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rColumn.BackColor = Color.White;
            rColumn.Font = new Font("Tahoma", 8, FontStyle.Regular);
            rColumn.ForeColor = Color.Black;
            rColumn.SelectionBackColor = Color.White;
            rColumn.SelectionForeColor = Color.Black;

            // Customize GriView Columns style and properties.
            for (int j = 0; j < mmdt.Columns.Count; j++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.DataPropertyName = mmdt.Columns[j].ColumnName;
                column.Name = mmdt.Columns[j].ColumnName;
                column.HeaderText = mmdt.Columns[j].ColumnName;
            
                // Header gets 55 to match Sr.No, date 125, and each data column 120, the same as
                // the main grid.
                if (j == 0)
                    column.Width = 55;
                else if (j == 1)
                    column.Width = 125;
                else
                    column.Width = 120;
                
                column.DefaultCellStyle = rColumn;
                column.ReadOnly = true;
                dataGridView.Columns.Add(column);
            }

            // Binding happens after all columns are added, and AutoGenerateColumns is off, so only
            // these columns appear.
            dataGridView.DataSource = mmdt;
            dataGridView.ClearSelection();
        }
    }
}
