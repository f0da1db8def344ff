/*
 * Builds a grid for the enabled devices of a loaded file, with five fixed rows: device serial,
 * field number, channel label, operator name and field heading. Callers pick fields with
 * initColumnList and setColumnList, then loadDataTable fills one cell per device and field, using
 * getValueAt to choose the content from the row index. The table's columns are expected to exist
 * already, each named serial number, a newline and the field heading.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    public class ChannelDataTable : DataTable
    {
        /// <summary>
        /// Field indexes accepted by setColumnList, used both as keys into getColumnName and as the
        /// value shown in the channel-number row.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;

        /// <summary>
        /// Row indexes for the five info rows that getValueAt serves.
        /// </summary>
        private const int DEVICE_NAME = 0;
        private const int CHANNEL_NUMBER = 1;
        private const int CHANNEL_NAME = 2;
        private const int CHANNEL_TAG = 3;
        private const int CHANNEL_UNIT = 4;

        LittleMasterFileData littleMasterFileData;
        private List<LMDevice> lstLMDevice;
        private List<int> columnList;

        public ChannelDataTable(LittleMasterFileData lmFileData)
        {
            littleMasterFileData = lmFileData;
            lstLMDevice = littleMasterFileData.getEnableLMDevices();
        }

        /// <summary>
        /// The five rows match the row constants above; a null device list gives an empty table.
        /// </summary>
        public int getRowCount()
        {
            if (lstLMDevice == null)
                return 0;
            else
                return 5;
        }

        public string getChannelTags(int modelIndex)
        {
            return "Ch " + modelIndex;
        }

        /// <summary>
        /// Sums each enabled device's batch channel count; the device list must not be null here.
        /// </summary>
        public int getColumnCount()
        {
            int count = 0;
            foreach (LMDevice d in lstLMDevice)
            {
                count += (d.getBatchChannelCount());
            }
            return count;
        }

        public void initColumnList()
        {
            columnList = new List<int>();
        }

        /// <summary>
        /// Adds only indexes 0 to 6 and ignores others; duplicates are kept. initColumnList must
        /// have been called first or the list is null.
        /// </summary>
        public void setColumnList(int column)
        {
            switch (column)
            {
                case DATE_AND_TIME_FIELD: columnList.Add(column);
                    break;
                case TEMPERATURE_DEGC_FIELD: columnList.Add(column);
                    break;
                case HUMIDITY_FIELD: columnList.Add(column);
                    break;
                case TEMPERATURE_DEGF_FIELD: columnList.Add(column);
                    break;
                case TEMPERATURE_DEGK_FIELD: columnList.Add(column);
                    break;
                case DEW_POINT_DEGC_FIELD: columnList.Add(column);
                    break;
                case DEW_POINT_DEGF_FIELD: columnList.Add(column);
                    break;
            }
        }

        public string getColumnName(int column)
        {
            #region Switch
            switch (column)
            {
                case DATE_AND_TIME_FIELD:
                    return "Date And Time";
                case TEMPERATURE_DEGC_FIELD:
                    return "Temperature (C)";
                case HUMIDITY_FIELD:
                    return "Humidity (%RH)";
                case TEMPERATURE_DEGF_FIELD:
                    return "Temperature (F)";
                case TEMPERATURE_DEGK_FIELD:
                    return "Temperature (K)";
                case DEW_POINT_DEGC_FIELD:
                    return "Dew Point (C)";
                case DEW_POINT_DEGF_FIELD:
                    return "Dew Point (F)";
                default:
                    return "";
            }
            #endregion Switch
        }

        public Type getColumnClass(int col)
        {
            return typeof(string);
        }

        /// <summary>
        /// Row chooses the content and col is a field index: row 1 returns the index itself, row 2
        /// the label Ch plus it, row 4 the field heading. Example: row 4 with col 2 gives Humidity
        /// (%RH).
        /// </summary>
        public Object getValueAt(int iDeviceNo, int row, int col)
        {
            #region get Values
            if (lstLMDevice != null)
            {
                switch (row)
                {
                    case DEVICE_NAME:
                        return lstLMDevice[iDeviceNo].SerialNumber;
                    case CHANNEL_NUMBER:
                        return col;
                    case CHANNEL_NAME:
                        return "Ch " + col;
                    case CHANNEL_TAG:
                        return lstLMDevice[iDeviceNo].BatchConfiguration.getOperatorName();
                    case CHANNEL_UNIT:
                        return getColumnName(col);
                    default:
                        return "";
                }
            }
            else
                return null;
            #endregion get Values
        }

        /// <summary>
        /// Clear removes the rows but keeps the columns. Any exception, such as a missing column
        /// name, is swallowed, so rows added before it remain and the rest are skipped.
        /// </summary>
        public void loadDataTable()
        {
            this.Clear();

            try
            {
                for (int i = 0; i < getRowCount(); i++)
                {
                    DataRow dr = this.NewRow();
                    for (int iDevice = 0; iDevice < lstLMDevice.Count; iDevice++)
                    {
                        LMDevice lmde = lstLMDevice[iDevice];
                        for (int j = 0; j < columnList.Count; j++)
                        {
                            dr[lmde.SerialNumber + "\n" + getColumnName(columnList[j])] = getValueAt(iDevice, i, columnList[j]);
                        }
                    }
                    this.Rows.Add(dr);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
