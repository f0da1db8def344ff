/*
 * Computes per-channel statistics over a run of rows of a batch table, where column 0 holds
 * timestamps and each later column holds one numeric reading per row. Every constructor ends in
 * the nine-argument one, which parses the selected rows into double arrays once and then runs
 * compute(). compute() fills the minimum, maximum, average, the mean ± deviation text, the per-row
 * f0 series, its total and the calculateMKT result, and the getters only read these cached fields.
 * compute(int) switches channel and recomputes from the same parsed rows, so changes from
 * setZValue and setBaseTemperature take effect only on that call. Times of the extremes and of the
 * hold window are found by reparsing column 0 with ReportConstants.DATE_TIME_FORMAT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace LMView.Class
{
  
    /// <summary>
    ///  basic template class for channel & probe statistics
    /// </summary>
    class ChannelStatistics
    {
        /// <summary>
        /// Extremes and their positions within the selection, not table rows; values stay NaN and
        /// indexes -1 when every selected value is NaN. With alarmConditionDiffering the two roles
        /// are swapped, see compute.
        /// </summary>
        private double minVal;
        private int minValueIndex;
        private double maxVal;
        private int maxValueIndex;
        private double mkt;
        /// <summary>
        /// Preformatted average and standard deviation text, joined with ±.
        /// </summary>
        private string mean_std;
        private DataTable batchDataTable;
        /// <summary>
        /// One array per selected row holding every column but the timestamp, so element k is table
        /// column k + 1.
        /// </summary>
        private List<double[]> selectedBatchData;  
        /// <summary>
        /// Table column of the channel, at least 1 because column 0 is the timestamp; it is read as
        /// element channelIndex - 1 of each row array.
        /// </summary>
        private int channelIndex;
        /// <summary>
        /// endRecordIndex - startRecordIndex; the selection is startRecordIndex inclusive to
        /// endRecordIndex exclusive.
        /// </summary>
        private int numberOfRecords;
        private int startRecordIndex;
        private int endRecordIndex;
        /// <summary>
        /// Absolute table rows bounding the hold window, start inclusive and end exclusive; f0
        /// entries for rows outside it are set to 0, and the hold time getters scale the sample
        /// interval by these indexes.
        /// </summary>
        private int startChannelRecordIndex;
        private int endChannelRecordIndex;
        private double average = 0.0d;
        /// <summary>
        /// One bit per selected row, set when the channel value there is not NaN.
        /// </summary>
        private BitArray goodValues;
        /// <summary>
        /// Absolute table row of the sample being processed in compute.
        /// </summary>
        private int refRecordIndex = 0;
        /// <summary>
        /// Each sample's f0 term is weighted by 10^((value - baseTemperature) / zValue); these are
        /// the defaults.
        /// </summary>
        private double zValue = 10.0d;
        private double baseTemperature = 121.0d;
        /// <summary>
        /// Filled with NaN by the constructor; compute writes only the entries of rows with a valid
        /// value.
        /// </summary>
        private double[] f0Values;
        private bool alarmConditionDiffering;
        private IFormatProvider culture = new CultureInfo("fr-FR", true);
        /// <summary>
        /// Sum of the non-cumulative f0 terms of every valid row, whether or not the row lies
        /// inside the hold window.
        /// </summary>
        private double f0ValuesTotal;

        /// <summary>
        /// Uses z value 10 and base temperature 121, and makes the hold window the same as the
        /// selection.
        /// </summary>
        public ChannelStatistics(DataTable batchDataTable, int channelIndex, int startRecord, int endRecord) : this(batchDataTable, channelIndex, startRecord, endRecord, 10.0d, 121.0d, startRecord, endRecord, false)
        {

        }

        /// <summary>
        /// Same defaults as above, with the alarm flag passed on.
        /// </summary>
        public ChannelStatistics(DataTable batchDataTable, int channelIndex, int startRecord, int endRecord, bool alarmConditionDiffering) : this(batchDataTable, channelIndex, startRecord, endRecord, 10.0d,
            121.0d, startRecord, endRecord, alarmConditionDiffering)
        {

        }

        /// <summary>
        /// Explicit z value, base temperature and hold window, with normal min/max ordering.
        /// </summary>
        public ChannelStatistics(DataTable batchDataTable, int channelIndex, int startRecord, int endRecord, double zValue, double baseTemperature, int startChannelRecord, int endChannelRecord) : this(batchDataTable, channelIndex, startRecord, endRecord, zValue, baseTemperature, startChannelRecord, endChannelRecord, false)
        {

        }
        /*
          StartChannelRecordIndex & EndChannelRecordIndex ==> Bracket for F0 & other data.
          StartRecord & endRecord ==> the record to be selected from the table.*/
        public ChannelStatistics(DataTable batchDataTable, int channelIndex, int startRecord,
            int endRecord, double zValue, double baseTemperature, int startChannelRecord,
            int endChannelRecord, bool alarmConditionDiffering)
        {
            // endRecord must be at least startRecord and at most Rows.Count: a negative count
            // makes the BitArray constructor throw, and a larger end makes the row read fail.
            this.batchDataTable = batchDataTable;
            this.channelIndex = channelIndex;
            this.startRecordIndex = startRecord;
            this.endRecordIndex = endRecord;
            this.zValue = zValue;
            this.baseTemperature = baseTemperature;
            this.startChannelRecordIndex = startChannelRecord;
            this.endChannelRecordIndex = endChannelRecord;
            this.alarmConditionDiffering = alarmConditionDiffering;
            // Parsing happens once here; compute and its helpers only read this list.
            selectedBatchData = getBatchData(startRecordIndex, endRecordIndex);
            numberOfRecords = endRecordIndex - startRecordIndex;
            goodValues = new BitArray(numberOfRecords);
            f0Values = new double[numberOfRecords];
            for (int i = 0; i < f0Values.Length; i++)
            {
                f0Values[i] = Double.NaN;
            }
            this.refRecordIndex = startRecord;
            compute();
        }

        /// <summary>
        /// Selects every row of the table, so the hold window spans the whole table as well.
        /// </summary>
        public ChannelStatistics(DataTable batchDataTable, int channelIndex) : this(batchDataTable, channelIndex, 0, batchDataTable.Rows.Count)
        {

        }

        public ChannelStatistics(DataTable batchDataTable, int channelIndex, bool alarmConditionDiffering) : this(batchDataTable, channelIndex, 0, batchDataTable.Rows.Count, alarmConditionDiffering)
        {

        }

        /// <summary>
        /// Method Retreives - the Data from the
        /// selectedBatch Data Table
        /// in the form of Double Array
        /// <param name="startRecordIndex"> Start Index
        /// to get data from the table </param>
        /// <param name="endRecordIndex"> End Index
        /// to get data from the table </param>
        /// </summary>
        private List<Double[]> getBatchData(int startRecordIndex, int endRecordIndex)
        {
            // Each cell after column 0 goes through Double.Parse under the current culture, so one
            // unparseable cell in any channel column throws out of the constructor; only cells
            // that parse to NaN are skipped later.
            List<Double[]> batchData = new List<Double[]>();
            for (int i = startRecordIndex; i < endRecordIndex; i++)
            {
                Double[] rowData = new Double[batchDataTable.Columns.Count - 1];
                for (int j = 0; j < rowData.Length; j++)
                {
                    rowData[j] = Double.Parse(batchDataTable.Rows[i][j + 1].ToString());//to cut timestamp
                }
                batchData.Add(rowData);
            }
            return batchData;
        }

        private void compute()
        {
            // Every result is reset so compute can run again after compute(int) changes the
            // channel.
            goodValues.SetAll(false);
            refRecordIndex = startRecordIndex;
            f0ValuesTotal = 0;
            int validCount = 0;
            double tempAvg = Double.NaN;
            minVal = Double.NaN;
            minValueIndex = -1;
            maxVal = Double.NaN;
            maxValueIndex = -1;
            // A previousValidIndex of -1 makes the first valid sample count index + 1 intervals.
            int index = 0;
            double previousf0Valuue = 0;
            int previousValidIndex = -1;
            // The sampling interval comes from the first two table rows, whatever the selection.
            // It is taken as zero for a one-row table, and needs a uniform interval.
            double sampllingtime = batchDataTable.Rows.Count < 2 ? 0 : ((DateTime)DateTime.ParseExact(batchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture) - (DateTime)DateTime.ParseExact(batchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks;

            // Ticks are 100 ns, so this gives seconds; the f0 term divides by 60 again to get
            // minutes.
            sampllingtime = sampllingtime / 10000000.0;
            //TShould skip NAN Val Rows
            while (index < numberOfRecords)
            {
                // This loop only looks for the first non-NaN value: it seeds min, max and the
                // running sum with it and then breaks, so the for loop below starts at the next
                // row with comparisons that never meet a NaN minimum.
                double val = selectedBatchData[index][channelIndex - 1];
                if (Double.IsNaN(val))
                {
                    index++;
                    // Advanced for skipped rows too, so it always equals startRecordIndex + index.
                    refRecordIndex++;
                    continue; 
                }
                goodValues.Set(index, true);
                validCount++;
                tempAvg = val;
                minVal = val;
                minValueIndex = index;
                maxVal = val;
                maxValueIndex = index;

                // Intervals elapsed since the last valid sample, times the interval in minutes,
                // weighted by the exponent. Example: a 60 s interval, val 131, base 121 and z 10,
                // with the previous valid row directly before, give 1 × 1 × 10 = 10; one NaN row
                // in between makes it 20.
                double f0value = (index - previousValidIndex) * sampllingtime / 60.0d * Math.Pow(10.0d, (val - baseTemperature) / zValue);
                // Cumulative mode stores the running sum, otherwise each entry holds only its own
                // term.
                if (ReportConstants.IsCumulativeCalculation)
                    f0Values[index] = (previousf0Valuue) + (f0value);
                else
                    f0Values[index] = (f0value);
                f0ValuesTotal += f0value;


                //If the Hold time check is incorrect, set value as 0.
                if (refRecordIndex < startChannelRecordIndex || refRecordIndex >= endChannelRecordIndex)
                    f0Values[index] = 0;

                // The stored value, which may have been zeroed outside the hold window, becomes
                // the base of the next cumulative entry, so a running sum starts again from 0
                // after a row outside the window; f0ValuesTotal has already added the term either
                // way.
                previousf0Valuue = f0Values[index];
                previousValidIndex = index;
                index++;
                refRecordIndex++;
                break;
            }
            // Continues at the row after the first valid one; if none was found, index already
            // equals numberOfRecords and the loop does nothing.
            for (; index < numberOfRecords; index++)
            {
                double val = selectedBatchData[index][channelIndex - 1];
                if (Double.IsNaN(val))
                {
                    refRecordIndex++;
                    continue;
                }
                goodValues.Set(index, true);
                validCount++;
                tempAvg += val;
                double f0value = (index - previousValidIndex) * sampllingtime / 60.0d * Math.Pow(10.0d, (val - baseTemperature) / zValue);
                if (ReportConstants.IsCumulativeCalculation)
                    f0Values[index] = (previousf0Valuue) + (f0value);
                else
                    f0Values[index] = (f0value);

                f0ValuesTotal += f0value;
                //If the Hold time check is incorrect, set value as 0.
                if (refRecordIndex < startChannelRecordIndex || refRecordIndex >= endChannelRecordIndex)
                    f0Values[index] = 0;

                previousf0Valuue = f0Values[index];
                previousValidIndex = index;
                refRecordIndex++;

                // With alarmConditionDiffering the comparisons are inverted, so minVal ends as the
                // largest value and maxVal as the smallest, each with its position.
                if (alarmConditionDiffering)
                {

                    if (val > minVal)
                    {
                        minVal = val;
                        minValueIndex = index;
                    }
                    if (val < maxVal)
                    {
                        maxVal = val;
                        maxValueIndex = index;
                    }

                }
                else
                {
                    if (val < minVal)
                    {
                        minVal = val;
                        minValueIndex = index;
                    }
                    if (val > maxVal)
                    {
                        maxVal = val;
                        maxValueIndex = index;
                    }
                }


            }
            // Stays NaN when no row was valid; values 20, NaN and 22 give 42 / 2 = 21.
            average = Double.NaN;
            if (validCount > 0)
                average = tempAvg / validCount;
            mkt = calculateMKT();
            // The deviation is measured against this same average.
            mean_std = Constants.GetFormatedValue(average) + " ± " + Constants.GetFormatedValue(computeStdDev(average));
        }

        private double computeStdDev(double average)
        {
            // Population deviation: the sum is divided by the number of non-NaN values, not by
            // that number minus one. Example: 20 and 22 around 21 give (1 + 1) / 2 = 1, so 1. With
            // no valid values 0/0 gives NaN rather than an exception; any exception is logged and
            // 0 returned.
            double stdDeviation = 0.0;
            double sumOfSquaredDiff = 0.0;
            int count = 0;
            try
            {
                for (int index = 0; index < selectedBatchData.Count; index++)
                {
                    double val = selectedBatchData[index][channelIndex - 1];
                    if (Double.IsNaN(val))
                    {
                        continue;
                    }
                    count++;
                    sumOfSquaredDiff += (val - average) * (val - average);
                }
                stdDeviation = Math.Sqrt((sumOfSquaredDiff / count));
            }
            catch (Exception ex)
            {
                Logger.Log("PDFReport @ computeStdDev Exception : " + ex.ToString());
            }
            return stdDeviation;
        }

        public double calculateMKT()
        {
            double mktVal = 0;
            try
            {
                // R / delH is 10000, so each term is exp(-10000 / T) with T the reading in kelvin,
                // and the result is -10000 / ln(mean of the terms) converted back from kelvin.
                // Example: a constant 25 gives T = 298.15, the log of the mean is -10000 / 298.15,
                // and the result is 298.15 - 273.15 = 25.
                double R = 83.144;
                double delH = 0.0083144;
                // Counts all selected rows; NaN rows are skipped inside the loop and the divisor
                // is totalValidValues.
                int NumberofValidChannelValues = selectedBatchData.Count;
                int totalValidValues = 0;
                double denominator = -R / delH;
                double numeratorsTotal = 0;
                for (int index = 0; index < NumberofValidChannelValues; index++)
                {
                    double val = selectedBatchData[index][channelIndex - 1];
                    if (Double.IsNaN(val))
                    {
                        continue;
                    }
                    val += 273.15;
                    double temperatureinK = val * delH;
                    double Generatorval = -R;
                    double X = Generatorval / temperatureinK;
                    double Y = Math.Exp(X);
                    numeratorsTotal += Y;
                    totalValidValues++;
                }
                double avgval = numeratorsTotal / totalValidValues;
                double Z = Math.Log(avgval);
                mktVal = denominator / Z;
                mktVal = mktVal - 273.15;
                // Rounds to two decimals by formatting and reparsing, both under the current
                // culture.
                mktVal = Double.Parse(string.Format("{0:0.00}", mktVal));
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method returns 0.
                Logger.Log("PDFReport @ calculateMKT Exception : " + ex.ToString());
            }
            return mktVal;
        }
        /// <summary>
        /// Reads a different column of the rows already parsed, and picks up any z value or base
        /// temperature changed by the setters.
        /// </summary>
        public void compute(int channelIndex)
        {
            this.channelIndex = channelIndex;
            compute();
        }

        public int getChannelIndex()
        {
            return this.channelIndex;
        }

        public double getMinVal()
        {
            return minVal;
        }

        public double getMKTVal()
        {
            return mkt;
        }

        public string getMeanStdVal()
        {
            return mean_std;
        }

        /// <summary>
        /// Adds startRecordIndex to turn the selection position into a table row and returns that
        /// row's timestamp in ticks, or 0 when no value was valid.
        /// </summary>
        public long getMinValueTime()
        {
            if (minValueIndex != -1)
                return ((DateTime)DateTime.ParseExact(batchDataTable.Rows[startRecordIndex + minValueIndex][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks;
            return 0;
        }

        public double getMaxVal()
        {
            return maxVal;
        }

        public long getMaxValueTime()
        {
            if (maxValueIndex != -1)
                return ((DateTime)DateTime.ParseExact(batchDataTable.Rows[startRecordIndex + maxValueIndex][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks;
            return 0;
        }

        public double getAverage()
        {
            return average;
        }

        public void setZValue(double value)
        {
            zValue = value;
        }

        public void setBaseTemperature(double baseTemperature)
        {
            this.baseTemperature = baseTemperature;
        }

        public double[] getF0Values()
        {
            return f0Values;
        }

        /// <summary>
        /// NaN only for an empty selection; a selection whose values are all NaN gives 0.
        /// </summary>
        public double getF0Value()
        {
            return goodValues.Length > 0 ? f0ValuesTotal : double.NaN;
        }

        /// <summary>
        /// Assumes evenly spaced rows and needs at least two: the first timestamp plus the row 0 to
        /// row 1 interval times startChannelRecordIndex. Example: rows a minute apart from 10:00
        /// with a window of 5 to 10 give 10:05 here and 10:09 from getHoldStopTime.
        /// </summary>
        public long getHoldStartTime()
        {
            return ((DateTime)DateTime.ParseExact(batchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks +
            (((DateTime)DateTime.ParseExact(batchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks -
            ((DateTime)DateTime.ParseExact(batchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks) * startChannelRecordIndex;
        }

        /// <summary>
        /// endChannelRecordIndex is exclusive, so the last row inside the window is end - 1.
        /// </summary>
        public long getHoldStopTime()
        {
            return ((DateTime)DateTime.ParseExact(batchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks +
            (((DateTime)DateTime.ParseExact(batchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks -
            ((DateTime)DateTime.ParseExact(batchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture)).Ticks) * (endChannelRecordIndex - 1);
        }

        /// <summary>
        /// In the example above, four minutes in ticks.
        /// </summary>
        public long getHoldDuration()
        {
            return getHoldStopTime() - getHoldStartTime();
        }

        /// <summary>
        /// Returns the requested value boxed; any member of the enum not listed gives null.
        /// </summary>
        internal object getParameterValue(ReportConstants.ChannelStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE:
                    return getMinVal();
                case ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME:
                    return getMinValueTime();
                case ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE:
                    return getMaxVal();
                case ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME:
                    return getMaxValueTime();
                case ReportConstants.ChannelStatisticsParameter.AVERAGE:
                    return getAverage();
                case ReportConstants.ChannelStatisticsParameter.MKT:
                    return getMKTVal();
                case ReportConstants.ChannelStatisticsParameter.MEAN_STD:
                    return getMeanStdVal();
            }
            return null;
        }

        /// <summary>
        /// Serves the hold-time parameter set; the fluctuation is getMaxVal() - getMinVal(), and
        /// unlisted members give null.
        /// </summary>
        public object getParameterValue(ReportConstants.HoldTimeStatisticsParameter parameter)
        {
            switch (parameter)
            {
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME:
                    return getHoldStartTime();
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME:
                    return getHoldStopTime();
                case ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION:
                    return getHoldDuration();
                case ReportConstants.HoldTimeStatisticsParameter.MINIMUM_VALUE:
                    return getMinVal();
                case ReportConstants.HoldTimeStatisticsParameter.MAXIMUM_VALUE:
                    return getMaxVal();
                case ReportConstants.HoldTimeStatisticsParameter.AVERAGE:
                    return getAverage();
                case ReportConstants.HoldTimeStatisticsParameter.MAXIMUM_FLUCTUATION:
                    return getMaxVal()-getMinVal();
                case ReportConstants.HoldTimeStatisticsParameter.F0_VALUE:
                    return getF0Value();
            }
            return null;
        }
    }
}
