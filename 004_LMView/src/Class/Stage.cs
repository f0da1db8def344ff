/*
 * Holds one stage of a batch: its time window, sampling interval, note, report list and the data
 * tables that the reports read. Assigning BatchDataTable or BatchAlarmDataTable stores a filtered
 * copy instead of the given table, so StartTime, EndTime, Interval and Note must be set before
 * those tables. Changing them later does not refilter data already stored.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    internal class Stage
    {
        private DataTable batchDataTable = null;
        private DataTable channelDataTable = null;
        private DataTable batchAlarmDataTable = null;
        private DataTable alarmDataTable = null;
        private DataTable ackAlarmDataTable = null;
        private List<ReportTypes> lstReportTypes = null;

        internal DateTime StartTime
        {
            get;
            set;
        }

        internal DateTime EndTime
        {
            get;
            set;
        }

        internal int Interval
        {
            get;
            set;
        }

        internal string Note
        {
            get;
            set;
        }

        internal List<ReportTypes> ReportTypes
        {
            get
            {
                return this.lstReportTypes;
            }
            set
            {
                this.lstReportTypes = value;
            }
        }

        internal DataTable BatchDataTable
        {
            get
            {
                return this.batchDataTable;
            }
            set
            {
                this.batchDataTable = value;
                // Unless Note is "Default", the window is clamped to the table's own time span. A
                // StartTime before the first row, or at or after the last row, moves to the first
                // row, and an EndTime not after StartTime moves to the last row. This reads
                // Rows[0], so the table needs at least one row here.
                if (this.Note != "Default")
                {
                    DateTime stageStartTime = DateTime.ParseExact(value.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime stageEndTime = DateTime.ParseExact(value.Rows[value.Rows.Count - 1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    if (this.StartTime < stageStartTime || this.StartTime >= stageEndTime)
                    {
                        this.StartTime = stageStartTime;
                    }
                    if(this.EndTime <= this.StartTime)
                    {
                        this.EndTime = stageEndTime;
                    }
                }
                // The stored table is replaced by its filtered copy, so the getter never returns
                // the table that was assigned.
                batchDataTable = GetBatchDataTable(batchDataTable);
            }
        }
        internal DataTable ChannelDataTable
        {
            get
            {
                return this.channelDataTable;
            }
            set
            {
                this.channelDataTable = value;
            }
        }

        internal DataTable AlarmDataTable
        {
            get
            {
                return this.alarmDataTable;
            }
            set
            {
                this.alarmDataTable = value;
            }
        }

        internal DataTable BatchAlarmDataTable
        {
            set
            {
                // Applies the same clamping and filtering to the alarm table. The window may
                // already have been moved by an earlier BatchDataTable assignment.
                this.batchAlarmDataTable = value;
                if (this.Note != "Default")
                {
                    DateTime stageStartTime = DateTime.ParseExact(value.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime stageEndTime = DateTime.ParseExact(value.Rows[value.Rows.Count - 1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    if (this.StartTime < stageStartTime || this.StartTime >= stageEndTime)
                    {
                        this.StartTime = stageStartTime;
                    }
                    if(this.EndTime <= this.StartTime)
                    {
                        this.EndTime = stageEndTime;
                    }
                }
                batchAlarmDataTable = GetBatchDataTable(batchAlarmDataTable);
            }

            get
            {
                return this.batchAlarmDataTable;
            }
        }

        internal DataTable AcknowledgeAlarmDataTable
        {
            get
            {
                return this.ackAlarmDataTable;
            }
            set
            {
                this.ackAlarmDataTable = value;
            }
        }

        /// <summary>
        /// Copies the column names, types and captions into a new table. It then walks the source
        /// in steps of Interval and keeps the rows whose time lies within StartTime..EndTime, both
        /// ends included.
        /// </summary>
        private DataTable GetBatchDataTable(DataTable objDataTable)
        {
            DataTable objBatchDataTable = new DataTable();

            foreach (DataColumn objDataColumn in objDataTable.Columns)
            {
                DataColumn objBatchDataColumn = new DataColumn(objDataColumn.ColumnName, objDataColumn.DataType);
                objBatchDataColumn.Caption = objDataColumn.Caption;
                objBatchDataTable.Columns.Add(objBatchDataColumn);
            }

            // An Interval of zero or less means every row. Sampling counts from row 0 of the whole
            // table, not from the first row in the window: with Interval 3, rows 0, 3, 6, ... are
            // tested, so a window that starts at row 4 begins with row 6.
            int interval=Interval > 0 ? Interval : 1;
            for (int i = 0; i < objDataTable.Rows.Count; i += interval)
            {
                DateTime dateTime = DateTime.ParseExact(objDataTable.Rows[i][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                if (dateTime >= this.StartTime && dateTime <= this.EndTime)
                {
                    objBatchDataTable.ImportRow(objDataTable.Rows[i]);
                }
            }
            return objBatchDataTable;
        }
    }
}
