using System;
using System.Collections;
using System.Data;

namespace LMView.Class
{
    /// <summary>
    /// Computes cumulative F0 per channel, either for a whole batch table or one reading row at a
    /// time, and keeps running totals between calls.
    /// </summary>
    public class BaseReport
    {
        private DataTable batchDataTable = null;
        private double dZValue;
        private double dBaseTemperature;
        private double dCalculationTemperature;
        private double dStoreInterval;

        private double[] previousF0Values;
        private double[] currentF0Values;

        /// <summary>
        /// Creates the F0 calculator for the given number of channels
        /// </summary>
        /// <param name="maxChannels"></param>
        public BaseReport(int maxChannels)
        {
            // Both arrays start at zero, so the first reading adds to an F0 of 0; a reading row
            // longer than maxChannels throws.
            previousF0Values = new double[maxChannels];
            currentF0Values = new double[maxChannels];
        }

        /// <summary>
        /// Calculate the F0 values from the DataTable
        /// </summary>
        /// <param name="batchDataTable"></param>
        /// <returns></returns>
        public double[] GetCurrentF0Values(DataTable batchDataTable)
        {
            // Stored for CurrentF0Values; the array overloads do not read it.
            this.batchDataTable = batchDataTable;
            return CurrentF0Values();
        }

        /// <summary>
        /// Calculate the F0 values from the current data values
        /// </summary>
        /// <param name="currentDataValues"></param>
        /// <returns></returns>
        public double[] GetCurrentF0Values(double[] currentDataValues)
        {
            // Builds on the totals left by the previous call, so rows must be passed in time
            // order.
            computeF0Values(currentDataValues);
            return currentF0Values;
        }

        /// <summary>
        /// Calculate the F0 values from the current data values, 
        /// Used to print alternative data from the list.
        /// </summary>
        /// <param name="currentDataValues"></param>
        /// <param name="previousF0Values"></param>
        /// <returns></returns>
        public double[] GetCurrentF0Values(double[] currentDataValues, double[] previousF0Values)
        {
            // Replaces the running totals with the caller's array; computeF0Values then writes
            // into that same array, so the caller sees it updated.
            this.previousF0Values = previousF0Values;
            computeF0Values(currentDataValues);
            return currentF0Values;
        }

        /// <summary>
        /// Returns the current F0 Values of the DataTable
        /// </summary>
        /// <returns></returns>
        private double[] CurrentF0Values()
        {
            // Column 0 is taken as the timestamp, so there are Count-1 channels, all selected.
            BitArray channelSelection = new BitArray(batchDataTable.Columns.Count-1,true);
            BatchChannelStatistics selectedBatch = new BatchChannelStatistics(batchDataTable, channelSelection);

            // SetZValue, SetBaseTemperature and SetCalculationTemperature must be called first;
            // until then the fields are 0.
            selectedBatch.setZValue(dZValue);
            selectedBatch.setIndividualBaseTemperature(dBaseTemperature);
            selectedBatch.setIndividualF0CalculationTemperature(dCalculationTemperature);

            ChannelStatistics[] selectedChannelsF0Statistics = selectedBatch.getF0DataChannelStatistics();

            if (selectedChannelsF0Statistics == null)
                return null;
            else
            {
                int currentIndex = 0;
                // Uses the longest channel's value count, so the F0 returned below is the one at
                // the last row.
                currentIndex = getNoOfDataRows(selectedChannelsF0Statistics);

                double[] f0Values = new double[batchDataTable.Columns.Count - 1];
                int index = 0;
                foreach (ChannelStatistics statistics in selectedChannelsF0Statistics)
                {
                    f0Values[index++] = statistics.getF0Values()[currentIndex-1];
                }
                return f0Values;
            }
        }

        /// <summary>
        /// Sets the zValue used in the module. 
        /// </summary>
        /// <param name="zValue">value to be assigned to zValue field</param>
        public void SetZValue(double zValue)
        {
            this.dZValue = zValue;
        }

        /// <summary>
        /// Sets the Base Temperature used in the module. 
        /// </summary>
        /// <param name="baseTemperature">value to be assigned to Base Temperature field</param>
        public void SetBaseTemperature(double baseTemperature)
        {
            this.dBaseTemperature = baseTemperature;
        }

        /// <summary>
        /// Sets the Calculation Temperature used in the module. 
        /// </summary>
        /// <param name="calculationTemperature">value to be assigned to Calculation Temperature field</param>
        public void SetCalculationTemperature(double calculationTemperature)
        {
            this.dCalculationTemperature = calculationTemperature;
        }

        /// <summary>
        /// Sets the Store Interval used in the module. 
        /// </summary>
        /// <param name="storeInterval">value to be assigned to Store Interval field</param>
        public void SetStoreInterval(double storeInterval)
        {
            this.dStoreInterval = storeInterval;
        }

        /// <summary>
        /// Return the Maximum row count of the channel selected.
        /// </summary>
        /// <param name="selectedChannelsF0Statistics"></param>
        /// <returns></returns>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {
            int maxRowCount = 0;

            foreach (ChannelStatistics statistics in selectedChannelsF0Statistics)
            {
                int rowCount = statistics.getF0Values().Length;

                if (rowCount > maxRowCount)
                    maxRowCount = rowCount;
            }
            return maxRowCount;
        }

        private void computeF0Values(double[] tempValues)
        {
            for (int index = 0; index < tempValues.Length; index++)
            {
                // Only readings above the calculation temperature add to F0, so the value never
                // falls. Example: interval 60, base 121.1, z 10 and reading 131.1 add 1 × 10^1 =
                // 10.
                if (tempValues[index] > dCalculationTemperature)
                    currentF0Values[index] = previousF0Values[index] + ((dStoreInterval / 60) * Math.Pow(10, (tempValues[index] - dBaseTemperature) / dZValue));
                else
                    currentF0Values[index] = previousF0Values[index];

                // Carries the value forward for the next reading; at or below the calculation
                // temperature this copies the unchanged total.
                previousF0Values[index] = currentF0Values[index];
            }
        }
    }
}
