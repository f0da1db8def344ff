using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    /// <summary>
    /// Statistics of the selected channels of a batch table (column 0 the time, channel i in
    /// column i + 1): the whole batch, the hold period (readings at or above the base
    /// temperature) and the F0 data (readings at or above the F0 calculation temperature). Each
    /// getter returns one ChannelStatistics per selected channel.
    /// </summary>
    class BatchChannelStatistics
    {
        private DataTable batchDataTable;
        private BitArray selectedChannels;
        private bool[] alarmConditionDiffering;
        private double zValue = 10.0d;
        private double baseTemperature = 121.1d;
        private double f0CalculationTemperature = double.NaN;
        /// <summary>
        /// Hold and F0 periods: one for all channels (the rows where every selected channel is at
        /// or above the temperature) or one per channel; "whole batch" takes every row into the
        /// figures and the period only as the bracket.
        /// </summary>
        private bool individualBase, wholeBatchBase;
        private bool individualF0, wholeBatchF0;
        private int f0DataStartIndex;

        public BatchChannelStatistics(DataTable batchDataTable, BitArray selectedChannels) : this(batchDataTable, null, selectedChannels)
        {
        }

        /// <summary>
        /// The alarm table holds the low limit in row 0 and the high limit in row 1 of each channel;
        /// a low limit above the high limit marks a channel whose alarm condition is reversed.
        /// </summary>
        public BatchChannelStatistics(DataTable batchDataTable, DataTable alarmDataTable, BitArray selectedChannels)
        {
            this.batchDataTable = batchDataTable;
            this.selectedChannels = selectedChannels;
            alarmConditionDiffering = new bool[batchDataTable.Columns.Count - 1];
            if (alarmDataTable != null && alarmDataTable.Rows.Count > 1)
            {
                for (int i = 0; i < alarmConditionDiffering.Length && i < alarmDataTable.Columns.Count; i++)
                {
                    double low, high;
                    if (double.TryParse(alarmDataTable.Rows[0][i].ToString(), out low) && double.TryParse(alarmDataTable.Rows[1][i].ToString(), out high))
                        alarmConditionDiffering[i] = low > high;
                }
            }
        }

        public void setZValue(double value)
        {
            zValue = value;
        }

        public void setBaseTemperature(double value, bool wholeBatch)
        {
            baseTemperature = value;
            individualBase = false;
            wholeBatchBase = wholeBatch;
        }

        public void setF0CalculationTemperature(double value, bool wholeBatch)
        {
            f0CalculationTemperature = value;
            individualF0 = false;
            wholeBatchF0 = wholeBatch;
        }

        public void setIndividualBaseTemperature(double value)
        {
            baseTemperature = value;
            individualBase = true;
            wholeBatchBase = false;
        }

        public void setIndividualF0CalculationTemperature(double value)
        {
            f0CalculationTemperature = value;
            individualF0 = true;
            wholeBatchF0 = false;
        }

        public ChannelStatistics[] getFullBatchChannelStatistics()
        {
            List<ChannelStatistics> statistics = new List<ChannelStatistics>();
            foreach (int column in getSelectedColumns())
                statistics.Add(new ChannelStatistics(batchDataTable, column, alarmConditionDiffering[column - 1]));
            return statistics.ToArray();
        }

        /// <summary>
        /// Statistics over the hold period at the base temperature; null when no row reaches it.
        /// </summary>
        public ChannelStatistics[] getHoldTimeChannelStatistics()
        {
            int start, end;
            return getBracketStatistics(baseTemperature, individualBase, wholeBatchBase, out start, out end);
        }

        /// <summary>
        /// F0 values from the first row at or above the F0 calculation temperature (or the base
        /// temperature when none is set); null when no row reaches it.
        /// </summary>
        public ChannelStatistics[] getF0DataChannelStatistics()
        {
            double temperature = double.IsNaN(f0CalculationTemperature) ? baseTemperature : f0CalculationTemperature;
            return getBracketStatistics(temperature, individualF0, wholeBatchF0, out f0DataStartIndex, out int end);
        }

        /// <summary>
        /// The table row of the first F0 value of getF0DataChannelStatistics.
        /// </summary>
        public int getF0DataStartIndex()
        {
            return f0DataStartIndex;
        }

        private ChannelStatistics[] getBracketStatistics(double temperature, bool individual, bool wholeBatch, out int firstStart, out int lastEnd)
        {
            List<int> columns = getSelectedColumns();
            firstStart = 0;
            lastEnd = 0;
            int[] starts = new int[columns.Count], ends = new int[columns.Count];
            if (individual)
            {
                for (int i = 0; i < columns.Count; i++)
                    getBracket(new List<int> { columns[i] }, temperature, out starts[i], out ends[i]);
            }
            else
            {
                int start, end;
                getBracket(columns, temperature, out start, out end);
                for (int i = 0; i < columns.Count; i++) { starts[i] = start; ends[i] = end; }
            }

            bool found = false;
            firstStart = int.MaxValue;
            for (int i = 0; i < columns.Count; i++)
            {
                if (ends[i] > starts[i])
                {
                    found = true;
                    firstStart = Math.Min(firstStart, starts[i]);
                    lastEnd = Math.Max(lastEnd, ends[i]);
                }
            }
            if (!found)
            {
                firstStart = 0;
                return null;
            }
            if (wholeBatch)
                firstStart = 0;

            ChannelStatistics[] statistics = new ChannelStatistics[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                int recordStart = wholeBatch ? 0 : starts[i];
                int recordEnd = wholeBatch ? batchDataTable.Rows.Count : ends[i];
                statistics[i] = new ChannelStatistics(batchDataTable, columns[i], recordStart, recordEnd, zValue, baseTemperature,
                    starts[i], ends[i], alarmConditionDiffering[columns[i] - 1]);
            }
            return statistics;
        }

        /// <summary>
        /// The first run of rows in which every given column reads at or above the temperature:
        /// start inclusive, end exclusive (start = end when there is none).
        /// </summary>
        private void getBracket(List<int> columns, double temperature, out int start, out int end)
        {
            start = -1;
            end = -1;
            for (int row = 0; row < batchDataTable.Rows.Count; row++)
            {
                bool reached = columns.Count > 0;
                foreach (int column in columns)
                {
                    double value;
                    if (!double.TryParse(batchDataTable.Rows[row][column].ToString(), out value) || double.IsNaN(value) || value < temperature)
                    {
                        reached = false;
                        break;
                    }
                }
                if (reached && start < 0)
                    start = row;
                else if (!reached && start >= 0)
                {
                    end = row;
                    break;
                }
            }
            if (start < 0)
                start = end = 0;
            else if (end < 0)
                end = batchDataTable.Rows.Count;
        }

        private List<int> getSelectedColumns()
        {
            List<int> columns = new List<int>();
            for (int i = 0; i < batchDataTable.Columns.Count - 1; i++)
            {
                if (selectedChannels == null || (i < selectedChannels.Length && selectedChannels[i]))
                    columns.Add(i + 1);
            }
            return columns;
        }
    }
}
