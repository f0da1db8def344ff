/*
 * Computes statistics for one batch row at a time and turns channel indexes into names through the
 * channel table. compute(row) must run before any getter, because it resets the shared fields and
 * then refills them. It first gathers the usable readings with their channel indexes, then makes
 * one pass for sum, minimum and maximum, and a second pass for the spread and for the channels
 * that tie at either extreme.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    /// <summary>
    /// Statistics across the selected channels of one batch row (column 0 the time, channel i in
    /// column i + 1): minimum, maximum, average, standard deviation and the names of the channels
    /// holding the minimum and maximum. NaN when the row has no reading.
    /// </summary>
    class BatchRecordStatistics
    {
        private DataTable batchDataTable;
        private DataTable channelDataTable;
        /// <summary>
        /// Null here means every channel counts; bit i covers batch column i + 1, and channels past
        /// the array's length are skipped.
        /// </summary>
        private BitArray selectedChannels;
        private double minVal, maxVal, average, stdDev;
        private List<int> minChannels = new List<int>();
        private List<int> maxChannels = new List<int>();

        public BatchRecordStatistics(DataTable batchDataTable, DataTable channelDataTable, BitArray selectedChannels)
        {
            this.batchDataTable = batchDataTable;
            this.channelDataTable = channelDataTable;
            this.selectedChannels = selectedChannels;
        }

        public void compute(int row)
        {
            // Reset first so that a row without readings reports NaN and empty name lists, not the
            // previous row's results.
            minVal = maxVal = average = stdDev = double.NaN;
            minChannels.Clear();
            maxChannels.Clear();
            List<double> values = new List<double>();
            List<int> channels = new List<int>();
            // Column 0 holds the time, so a table with five columns yields channels 0 to 3.
            for (int i = 0; i < batchDataTable.Columns.Count - 1; i++)
            {
                if (selectedChannels != null && (i >= selectedChannels.Length || !selectedChannels[i]))
                    continue;
                double value;
                // Cells that do not parse, or parse to NaN, are dropped entirely, so they affect
                // neither the sum nor the count.
                if (!double.TryParse(batchDataTable.Rows[row][i + 1].ToString(), out value) || double.IsNaN(value))
                    continue;
                values.Add(value);
                channels.Add(i);
            }
            if (values.Count == 0)
                return;

            double sum = 0;
            // Seeding with the first reading lets Math.Min and Math.Max work without sentinel
            // values.
            minVal = maxVal = values[0];
            foreach (double value in values)
            {
                sum += value;
                minVal = Math.Min(minVal, value);
                maxVal = Math.Max(maxVal, value);
            }
            average = sum / values.Count;
            double sumOfSquaredDiff = 0;
            for (int i = 0; i < values.Count; i++)
            {
                sumOfSquaredDiff += (values[i] - average) * (values[i] - average);
                // Exact equality lists every tied channel: readings 20, 20, 24 on channels 0, 1, 2
                // give minimum channels 0 and 1.
                if (values[i] == minVal) minChannels.Add(channels[i]);
                if (values[i] == maxVal) maxChannels.Add(channels[i]);
            }
            // Divides by the count, not count minus one: for 20, 22, 24 the mean is 22, the
            // squared deviations sum to 8, and sqrt(8 / 3) ≈ 1.633; a single reading gives 0.
            stdDev = Math.Sqrt(sumOfSquaredDiff / values.Count);
        }

        public double getMinVal() { return minVal; }

        public double getMaxVal() { return maxVal; }

        public double getAverage() { return average; }

        public double getStdDev() { return stdDev; }

        public string getMinChannelsString() { return getChannelNames(minChannels); }

        public string getMaxChannelsString() { return getChannelNames(maxChannels); }

        private string getChannelNames(List<int> channels)
        {
            List<string> names = new List<string>();
            foreach (int channel in channels)
                names.Add(channelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][channel].ToString());
            // With no readings the list is empty and the result is "".
            return string.Join(", ", names.ToArray());
        }
    }
}
