using System;
using System.Collections.Generic;
using System.Data;

namespace LMView
{
    /// <summary>
    /// Readings of the enabled devices of a batch file, one row per reading time inside the filter
    /// window. The caller adds the columns: "Date And Time", then per device
    /// serial + "\n" + getColumnName(field). Values are converted to the column's unit; raw
    /// DATA_OVER_VALUE / DATA_UNDER_VALUE readings show as "OVER" / "UNDER".
    /// The older model API (getRowCount, getValueAt, ...) reads the readings of one device, the
    /// first enabled one unless setModelDevice chose another.
    /// </summary>
    public class LittleMasterDataTable : DataTable
    {
        protected const int DATE_AND_TIME_FIELD = 0;
        protected const int TEMPERATURE_DEGC_FIELD = 1;
        protected const int HUMIDITY_FIELD = 2;
        protected const int TEMPERATURE_DEGF_FIELD = 3;
        protected const int TEMPERATURE_DEGK_FIELD = 4;
        protected const int DEW_POINT_DEGC_FIELD = 5;
        protected const int DEW_POINT_DEGF_FIELD = 6;
        protected const int TAG_NAME_FIELD = 7;

        public DateTime filterMinDateTime;
        public DateTime filterMaxDateTime;

        protected LittleMasterFileData littleMasterFileData;
        private List<int> columnList;
        private LMDevice modelDevice;

        public LittleMasterDataTable(LittleMasterFileData lmFileData)
        {
            littleMasterFileData = lmFileData;
        }

        public void initColumnList()
        {
            columnList = new List<int>();
        }

        public void setColumnList(int column)
        {
            if (column >= DATE_AND_TIME_FIELD && column <= TAG_NAME_FIELD)
                columnList.Add(column);
        }

        public List<int> getColmunList()
        {
            return columnList;
        }

        // names by field number, 0 to 7
        private static readonly string[] columnNames = { "Date And Time", "Temperature (C)", "Humidity (%RH)", "Temperature (F)",
            "Temperature (K)", "Dew Point (C)", "Dew Point (F)", "Tag Name" };

        // units by field number; the field numbers differ from enumDataUnit's values
        private static readonly Constants.enumDataUnit[] dataUnits = { Constants.enumDataUnit.Temp_C, Constants.enumDataUnit.Temp_C,
            Constants.enumDataUnit.Humidity_RH, Constants.enumDataUnit.Temp_F, Constants.enumDataUnit.Temp_K,
            Constants.enumDataUnit.Dew_Point_C, Constants.enumDataUnit.Dew_Point_F };

        public string getColumnName(int column)
        {
            return column >= DATE_AND_TIME_FIELD && column <= TAG_NAME_FIELD ? columnNames[column] : "";
        }

        public static Constants.enumDataUnit getDataUnit(int column)
        {
            return dataUnits[column];
        }

        //name of the device's column for a field, or null when the table has no such column
        protected string getDeviceColumn(LMDevice lmDevice, int column)
        {
            string name = lmDevice.SerialNumber + "\n" + getColumnName(column);
            return Columns.Contains(name) ? name : null;
        }

        /// <summary>
        /// bEdit = false: rows for the reading times inside the filter window, in time order,
        /// OVER/UNDER for out-of-range readings. bEdit = true (the edit screen, Double columns):
        /// every reading, row k holding reading k of each device, numbers only.
        /// </summary>
        public void loadDataTable(bool bEdit)
        {
            this.Clear();
            BeginLoadData();

            List<DataRow> rows = new List<DataRow>();
            SortedDictionary<DateTime, DataRow> rowByTime = new SortedDictionary<DateTime, DataRow>();

            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                for (int k = 0; k < lmDevice.BatchData[0].Length; k++)
                {
                    DateTime time = lmDevice.BatchDateTime[k];
                    DataRow dr;
                    if (bEdit)
                    {
                        if (k == rows.Count)
                            rows.Add(newTimeRow(time));
                        dr = rows[k];
                    }
                    else
                    {
                        if (time < filterMinDateTime || time > filterMaxDateTime)
                            continue;
                        if (!rowByTime.TryGetValue(time, out dr))
                        {
                            dr = newTimeRow(time);
                            rowByTime[time] = dr;
                        }
                    }

                    for (int column = TEMPERATURE_DEGC_FIELD; column <= DEW_POINT_DEGF_FIELD; column++)
                    {
                        string name = getDeviceColumn(lmDevice, column);
                        if (name == null)
                            continue;
                        double temp = lmDevice.BatchData[0][k];
                        double hum = lmDevice.BatchData[1][k];
                        string outOfRange = bEdit ? null : getOutOfRange(lmDevice, temp, hum, column);
                        if (outOfRange != null)
                            dr[name] = outOfRange;
                        else
                            dr[name] = Constants.ConvertToUnit(temp, hum, getDataUnit(column));
                    }
                }
            }

            if (!bEdit)
                rows.AddRange(rowByTime.Values);
            foreach (DataRow dr in rows)
                this.Rows.Add(dr);

            EndLoadData();
        }

        private DataRow newTimeRow(DateTime time)
        {
            DataRow dr = this.NewRow();
            dr[DATE_AND_TIME_FIELD] = time.ToString(Constants.DATE_AND_TIME_FORMAT);
            return dr;
        }

        //"OVER" / "UNDER" when a reading the field uses holds the device's out-of-range value
        private static string getOutOfRange(LMDevice lmDevice, double temp, double hum, int column)
        {
            double multiplier = lmDevice.DeviceType == Constants.LMType.LMExternal ? 10 : 100;
            List<double> values = new List<double>();
            if (column != HUMIDITY_FIELD)
                values.Add(temp);
            if (column == HUMIDITY_FIELD || column == DEW_POINT_DEGC_FIELD || column == DEW_POINT_DEGF_FIELD)
                values.Add(hum);
            foreach (double value in values)
            {
                double raw = Math.Round(value * multiplier);
                if (raw == Constants.DATA_OVER_VALUE)
                    return "OVER";
                if (raw == Constants.DATA_UNDER_VALUE)
                    return "UNDER";
            }
            return null;
        }

        #region model API

        //the device read by getRowCount / getValueAt
        public void setModelDevice(LMDevice lmDevice)
        {
            modelDevice = lmDevice;
        }

        private LMDevice getModelDevice()
        {
            if (modelDevice == null)
                modelDevice = littleMasterFileData.getEnableLMDevices()[0];
            return modelDevice;
        }

        public int getRowCount()
        {
            return getModelDevice().BatchData[0].Length;
        }

        public int getDataLength()
        {
            return getRowCount();
        }

        //column 0: the reading time (DateTime); other columns: the value in that field's unit (double),
        //NaN for an OVER / UNDER reading
        public object getValueAt(int row, int col)
        {
            LMDevice lmDevice = getModelDevice();
            if (col == DATE_AND_TIME_FIELD)
                return lmDevice.BatchDateTime[row];
            if (getOutOfRange(lmDevice, lmDevice.BatchData[0][row], lmDevice.BatchData[1][row], col) != null)
                return double.NaN;
            return Constants.ConvertToUnit(lmDevice.BatchData[0][row], lmDevice.BatchData[1][row], getDataUnit(col));
        }

        //stop time in file milliseconds
        public long getEndDate()
        {
            return littleMasterFileData.getStopTime();
        }

        public double getAlarmTempHigh()
        {
            return littleMasterFileData.getAlarmTempHigh();
        }

        public double getAlarmTempLow()
        {
            return littleMasterFileData.getAlarmTempLow();
        }

        public double getAlarmHumHigh()
        {
            return littleMasterFileData.getAlarmHumHigh();
        }

        public double getAlarmHumLow()
        {
            return littleMasterFileData.getAlarmHumLow();
        }

        public char getSupportedSensors()
        {
            return littleMasterFileData.getSupportedSensors();
        }

        #endregion
    }
}
