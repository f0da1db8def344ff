/*
 * Writes a hold-time report into an iTextSharp document. Generate keeps the document, picks page
 * size and margins, and takes the number format and the Z value and base temperature from
 * ReportInputs. It then adds two chapters in a fixed order. generateHoldTimeReport builds the
 * per-channel statistics table and a small min/max summary, and it is also where
 * batchChannelStatistics is created. generateHoldTimeConclusionPage reads that field again, so it
 * depends on the first method having run. Both chapters reduce the channel statistics to the
 * lowest and highest values and lethality, and to the channel where each occurs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Globalization;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class HoldTimeReport_PDF_Format_2 : HoldTimeReport
    {
        /// <summary>
        /// Set in generateHoldTimeReport and reused by generateHoldTimeConclusionPage. It is null
        /// until the first of these has run.
        /// </summary>
        BatchChannelStatistics batchChannelStatistics = null;

        /// <summary>
        /// The target passed to Generate; SetMargins and both chapter builders write to it.
        /// </summary>
        Document document;
        /// <summary>
        /// Composite format string, for example of the "{0:...}" kind, passed to String.Format for
        /// each numeric summary and conclusion value.
        /// </summary>
        String dataDisplayFormat;
        /// <summary>
        /// Filled in Generate from the F0/Fh or the Fd inputs. If neither flag is set they keep
        /// their earlier values, which are 0 on a new instance.
        /// </summary>
        double dZValue, dBaseTemperature, dCalculationTemperature;

        /// <summary>
        /// Chooses A4 landscape when there are more channel columns than
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT, and A4 portrait otherwise. Margins are set as fractions
        /// of the page size.
        /// </summary>
        void SetMargins()
        {
           
            // The width and height are read before SetPageSize, so the margin fractions are
            // multiplied by the page size the document had on entry, not by the size chosen below.
            float fFormWidth = document.PageSize.Width;
            float fFormHeight = document.PageSize.Height;

            // Each column of ChannelDataTable is one channel. One column above the limit switches
            // to landscape; exactly at the limit stays portrait.
            if (this.ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                // Rotate swaps A4 width and height.
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(fFormWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fFormWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    fFormHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    fFormHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(fFormWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fFormWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    fFormHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    fFormHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
        }

        /// <summary>
        /// Order matters here: the page is sized first, then the format and constants are set, then
        /// the statistics chapter is built. The conclusion chapter must come last because it reuses
        /// batchChannelStatistics from the statistics chapter.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                this.document = document;
                SetMargins();
                                
                dataDisplayFormat = ReportInputs.GetPrecision;

                // The two branches are not exclusive. If both flags are true, the Fd values
                // assigned second overwrite the F0/Fh ones.
                if (ReportInputs.IsF0FhReport)
                {
                    dZValue = ReportInputs.ZValue;
                    dBaseTemperature = ReportInputs.BaseTemperature;
                    dCalculationTemperature = ReportInputs.CalculationTemperature;
                }
                if (ReportInputs.IsFdReport)
                {
                    dZValue = ReportInputs.ZValueForFd;
                    dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                    dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;
                }

                generateHoldTimeReport();
                generateHoldTimeConclusionPage();
            }
            catch (System.Exception)
            {
                // Rethrows the same exception with its stack trace kept, so callers see the
                // original failure.
                throw;
            }            
        }
       
        /// <summary>
        /// Builds the first chapter. It writes a main table with a Channel column plus one column
        /// per HoldTimeStatisticsParameter, inserting a device header row whenever the device
        /// changes. Below that comes a two-column summary of the lowest and highest values, their
        /// spread and the lowest and highest lethality.
        /// </summary>
        void generateHoldTimeReport()
        {
            Chapter chapter = new Chapter("", 1);
            chapter.NumberDepth = 0;
            Section section = chapter.AddSection("", 0);

            // One column per enum member plus the channel column. Adding a member to
            // HoldTimeStatisticsParameter therefore widens the table and adds one cell per channel
            // row automatically.
            int iTableColumnCount = ((Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)).Length + 1));//+1 is for channel column.
            int iNumberOfChannelsInTable = this.ChannelDataTable.Columns.Count;
            int[] iTableColumnWidth = { 10, 12, 12, 10, 10, 10, 10, 10, 10 };

            PdfPTable ptReportTable = new PdfPTable(iTableColumnCount);
            ptReportTable.WidthPercentage = 100;
            ptReportTable.HorizontalAlignment = Element.ALIGN_CENTER;
            // Marks the first row as a header, so iTextSharp repeats it on each page when the
            // table spans several pages.
            ptReportTable.HeaderRows = 1;
            
            string[] cColumnHeaders = new string[iTableColumnCount];
            int j = 0;
            cColumnHeaders[j++] = "Channel";
            // j moves on once per enum member, so the headers fill the array exactly, in enum
            // order, after "Channel".
            foreach (ReportConstants.HoldTimeStatisticsParameter statisticsParameter in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
            {
                if (statisticsParameter == ReportConstants.HoldTimeStatisticsParameter.F0_VALUE)
                {
                    // The lethality column is named after the report type, checked in the order
                    // F0, then Fh, and Fd otherwise. The summary below uses the same order.
                    if (ReportInputs.IsF0Report) cColumnHeaders[j++] = "F0 Value";
                    else if (ReportInputs.IsF0FhReport) cColumnHeaders[j++] = "Fh Value";
                    else cColumnHeaders[j++] = "Fd Value";
                }
                else
                {
                    cColumnHeaders[j++] = ReportConstants.getHoldTimeStatisticsLabel(statisticsParameter);
                }                
            }
            ReportFormat.createTableHeaders(ptReportTable, cColumnHeaders);

            // The statistics come from the filtered batch table when filtered calculation is on,
            // and from the raw batch table otherwise. In both cases they are limited to
            // SelectedChannels.
            if (ReportInputs.IsFilteredF0Calculation) batchChannelStatistics = new BatchChannelStatistics(FilteredBatchDataTable, SelectedChannels);
            else batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);

            batchChannelStatistics.setZValue(dZValue);
            // Either each channel gets its own base temperature, or one base temperature is
            // applied with the whole-batch flag passed along.
            if (ReportInputs.IsF0FDCalcIndividual) 
            {
                batchChannelStatistics.setIndividualBaseTemperature(dBaseTemperature);
            }
            else
            {
                batchChannelStatistics.setBaseTemperature(dBaseTemperature,ReportInputs.IsHoleBatchF0Calculation);
            }
            ChannelStatistics[] channelStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();
            // With no statistics the method returns before adding anything, so no chapter reaches
            // the document; batchChannelStatistics stays set for the conclusion page.
            if (channelStatistics == null) return;

            string strsDevice = "";
            // channelStatistics is indexed by table column position, so it needs at least as many
            // entries as ChannelDataTable has columns.
            for (int i = 0; i < this.ChannelDataTable.Columns.Count; i++)
            {
                // getChannelIndex is 1-based, hence the -1 to reach the matching column of the
                // device row.
                string device = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][
                    channelStatistics[i].getChannelIndex() - 1].ToString();
                string channelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][
                    channelStatistics[i].getChannelIndex() - 1].ToString();

                // A device header row is written only when the device differs from the previous
                // channel's. Channels of one device must be adjacent to share a header: devices A,
                // A, B, A give headers A, B, A.
                if (device != strsDevice)
                {
                    ReportFormat.createCell(ptReportTable, device, true, ReportConstants.TABLE_HEADER_FONT, Color.LightGray, 0, 1, ReportConstants.COLSPAN_5, -1, 3f, 9);
                    strsDevice = device;
                }

                // The channel name cell is read from column i of the channel-name row.
                string strsChannelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();
                ReportFormat.createCell(ptReportTable, strsChannelName, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, ReportConstants.COLSPAN_5, ReportConstants.REPORT_TABLE_LEADING, 1);

                foreach (ReportConstants.HoldTimeStatisticsParameter statisticsParameter in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
                {
                    string strdata_HT = "";
                    // Start, stop and duration are stored as tick counts, so they are turned into
                    // DateTime values and formatted with a date/time pattern.
                    if (statisticsParameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME ||
                        statisticsParameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME ||
                        statisticsParameter == ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION)
                    {
                        // A 90-minute duration is 54,000,000,000 ticks, which becomes 1 January of
                        // year 1 at 01:30. Only the time fields of the pattern are meaningful, and
                        // a duration of a day or more rolls into the date part.
                        strdata_HT = new DateTime((long)channelStatistics[i].getParameterValue(statisticsParameter)).ToString(ReportConstants.getHoldTimeStatisticsFormat(statisticsParameter));
                    }
                    else
                    {
                        // Every other parameter goes through a composite format string chosen per
                        // parameter.
                        strdata_HT = string.Format(ReportConstants.getHoldTimeStatisticsFormat(statisticsParameter), channelStatistics[i].getParameterValue(statisticsParameter));
                    }
                    ReportFormat.createCell(ptReportTable, strdata_HT, false, ReportConstants.DATA_TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, ReportConstants.COLSPAN_5, ReportConstants.REPORT_TABLE_LEADING, 1);
                }
            }
            section.Add(ptReportTable);

            // Assumes at least one entry; [0] seeds both extremes. Strict < and > keep the first
            // channel on ties, so values 121.1, 120.8, 120.8 give a minimum at index 1. A NaN
            // never replaces the seed, because comparisons with NaN are false.
            double minHT = (double)(channelStatistics[0]).getMinVal(), maxHT = (double)(channelStatistics[0]).getMaxVal();
            int minHTIndex = 0, maxHTIndex = 0;
            double minF0 = (double)(channelStatistics[0]).getF0Value(), maxF0 = (double)(channelStatistics[0]).getF0Value();
            int minF0Index = 0, maxF0Index = 0;
            for (int i = 0; i < channelStatistics.Length; i++)
            {
                if ((double)(channelStatistics[i]).getMinVal() < minHT)
                {
                    minHT = (double)(channelStatistics[i]).getMinVal();
                    minHTIndex = i;
                }
                if ((double)(channelStatistics[i]).getMaxVal() > maxHT)
                {
                    maxHT = (double)(channelStatistics[i]).getMaxVal();
                    maxHTIndex = i;
                }
            }

            // Same scan for the lethality value, which reports the lowest and highest lethality
            // and where they occur.
            for (int i = 0; i < channelStatistics.Length; i++)
            {
                if ((double)(channelStatistics[i]).getF0Value() < minF0)
                {
                    minF0 = (double)(channelStatistics[i]).getF0Value();
                    minF0Index = i;
                }
                if ((double)(channelStatistics[i]).getF0Value() > maxF0)
                {
                    maxF0 = (double)(channelStatistics[i]).getF0Value();
                    maxF0Index = i;
                }
            }

            iNumberOfChannelsInTable = 5;
            // The summary table has two columns: a label and a value.
            iTableColumnCount = 2;

            PdfPTable lastPageDataTable = new PdfPTable(iTableColumnCount);
            lastPageDataTable.WidthPercentage = 50;
            lastPageDataTable.HorizontalAlignment = Element.ALIGN_CENTER;
            lastPageDataTable.SpacingBefore = 3f;

            int c1, c2, c3, c4;
            // The positions found in channelStatistics are used as column positions in
            // ChannelDataTable, and the channel-number text there is parsed with int.Parse, which
            // throws on text that is not an integer.
            c1 = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minHTIndex].ToString());
            c2 = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxHTIndex].ToString());
            c3 = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minF0Index].ToString());
            c4 = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxF0Index].ToString());

            ReportFormat.createCell(lastPageDataTable, "Hold Time Min.", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
            ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, minHT) + " at Ch " + c1.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            ReportFormat.createCell(lastPageDataTable, "Hold Time Max.", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
            ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, maxHT) + " at Ch " + c2.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            ReportFormat.createCell(lastPageDataTable, "Hold Time Max. Deviation", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
            // The deviation is the spread between the extremes, for example 121.4 - 120.9 = 0.5,
            // printed without a channel.
            ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, (maxHT - minHT)), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);

            // Only the label changes between the three branches; each prints the same minF0 and
            // maxF0 values with channels c3 and c4.
            if (ReportInputs.IsF0Report)
            {
                ReportFormat.createCell(lastPageDataTable, "Min. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + c3.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, "Max. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + c4.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            }
            else if (ReportInputs.IsF0FhReport)
            {
                ReportFormat.createCell(lastPageDataTable, "Min. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + c3.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, "Max. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + c4.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            }
            else
            {
                ReportFormat.createCell(lastPageDataTable, "Min. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, minF0) + " at Ch " + c3.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, "Max. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 2, -1, ReportConstants.LEADING_8);
                ReportFormat.createCell(lastPageDataTable, " " + String.Format(dataDisplayFormat, maxF0) + " at Ch " + c4.ToString(), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            }

            // A blank paragraph separates the main table from the summary.
            section.Add(new Paragraph(" "));
            section.Add(lastPageDataTable);
            // The chapter reaches the document only here, after both tables are complete.
            document.Add(chapter);
        }

        /// <summary>
        /// Builds the second chapter. It recomputes the same extremes and takes the hold start,
        /// stop and duration from the channel with the lowest lethality. It then fills a
        /// three-column Parameter / Acceptance Criteria / Actual Value table, followed by a formula
        /// image section, a blank Conclusion section and a Comments heading.
        /// </summary>
        void generateHoldTimeConclusionPage()
        {
            Chapter chapter = new Chapter("", 1);
            chapter.NumberDepth = 0;
            Section section = chapter.AddSection("", 0);

            Paragraph paragraph = new Paragraph("      ");

            // Calls the statistics object created by generateHoldTimeReport again, so that method
            // must run first or this line throws NullReferenceException.
            ChannelStatistics[] channelStatistics = batchChannelStatistics.getHoldTimeChannelStatistics();
            if (channelStatistics == null) return;

            double minHT = (double)(channelStatistics[0]).getMinVal(), maxHT = (double)(channelStatistics[0]).getMaxVal();
            int minHTIndex = 0, maxHTIndex = 0;
            double minF0 = (double)(channelStatistics[0]).getF0Value(), maxF0 = (double)(channelStatistics[0]).getF0Value();
            int minF0Index = 0, maxF0Index = 0;
            // Starts at 1 because index 0 already seeds the extremes; ties keep the earlier
            // channel, as in the first chapter.
            for (int i = 1; i < channelStatistics.Length; i++)
            {
                if ((double)(channelStatistics[i]).getMinVal() < minHT)
                {
                    minHT = (double)(channelStatistics[i]).getMinVal();
                    minHTIndex = i;
                }
                if ((double)(channelStatistics[i]).getMaxVal() > maxHT)
                {
                    maxHT = (double)(channelStatistics[i]).getMaxVal();
                    maxHTIndex = i;
                }
            }

            for (int i = 1; i < channelStatistics.Length; i++)
            {
                if ((double)(channelStatistics[i]).getF0Value() < minF0)
                {
                    minF0 = (double)(channelStatistics[i]).getF0Value();
                    minF0Index = i;
                }
                if ((double)(channelStatistics[i]).getF0Value() > maxF0)
                {
                    maxF0 = (double)(channelStatistics[i]).getF0Value();
                    maxF0Index = i;
                }
            }

            // The hold times shown below all come from the channel with the lowest lethality, not
            // from a combination of channels.
            long duration = (long)(channelStatistics[minF0Index]).getHoldDuration();
            long startTime = (long)(channelStatistics[minF0Index]).getHoldStartTime();
            long endTime = (long)(channelStatistics[minF0Index]).getHoldStopTime();

            int iTableColumnCount = 8;
            int iNumberOfChannelsInTable = 3;

            // Three columns, matching the three headers. Every row below must supply exactly three
            // cells to be complete.
            PdfPTable conclusionTable = new PdfPTable(iNumberOfChannelsInTable);
            conclusionTable.WidthPercentage = 60;
            conclusionTable.HorizontalAlignment = Element.ALIGN_CENTER;
            conclusionTable.SpacingBefore = 0;
            conclusionTable.HeaderRows = 1;

            string[] cColumnHeaders = { "Parameter", "Acceptance Criteria", "Actual Value" };
            ReportFormat.createTableHeaders(conclusionTable, cColumnHeaders);
            string str = null;

            ReportFormat.createCell(conclusionTable, "Sterilization Temperature Min.", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            // A NaN acceptance limit, meaning none was entered, prints as -NA-; the same test
            // guards the measured values.
            str = ((Double.IsNaN(ReportInputs.SterilizationTemperatureMin))) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMin);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(minHT))) ? "-NA-" : String.Format(dataDisplayFormat, minHT);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Sterilization Temperature Max.", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(ReportInputs.SterilizationTemperatureMax))) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMax);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(maxHT))) ? "-NA-" : String.Format(dataDisplayFormat, maxHT);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Sterilization Start Time", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            // There is no acceptance criterion for start and stop time, so the middle cell is
            // always -NA-. The actual time is formatted with the invariant culture, so it does not
            // change with the machine locale.
            str = "-NA-";
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = new DateTime(startTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Sterilization Stop Time", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            str = "-NA-";
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = new DateTime(endTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            DateTime holdDurationMin = new DateTime(0);
            ReportFormat.createCell(conclusionTable, "Sterilization Total Time Min.", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            // SterilizationHoldTime is a count of minutes in text form. Multiplying by 60 s and
            // 10,000,000 ticks per second gives ticks, so "15" becomes 9,000,000,000 ticks and
            // shows as 00:15:00 in a time pattern. long.Parse throws on non-numeric text.
            if (ReportInputs.SterilizationHoldTime != null && ReportInputs.SterilizationHoldTime != "")
            {
                long i64_SterilizationHoldTime = long.Parse(ReportInputs.SterilizationHoldTime) * ((long)60 * 10000000);                
                holdDurationMin = new DateTime(i64_SterilizationHoldTime);
                ReportFormat.createCell(conclusionTable, holdDurationMin.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            }
            else
            {
                ReportFormat.createCell(conclusionTable, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            }
            // The actual duration of the lowest-lethality channel, shown with the same time
            // pattern as the criterion.
            holdDurationMin = new DateTime(duration);
            ReportFormat.createCell(conclusionTable, holdDurationMin.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Minimum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(ReportInputs.F0_FhValueMin))) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.F0_FhValueMin);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(minF0))) ? "-NA-" : String.Format(dataDisplayFormat, minF0);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Maximum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            // Maximum lethality has no acceptance criterion, so only the measured maxF0 is
            // compared.
            ReportFormat.createCell(conclusionTable, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);
            str = ((Double.IsNaN(maxF0))) ? "-NA-" : String.Format(dataDisplayFormat, maxF0);
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            ReportFormat.createCell(conclusionTable, "Control Channel", false, ReportConstants.TABLE_HEADER_FONT, new Nullable<Color>(), 0, 0, -1, ReportConstants.LEADING_8);
            str = " -NA- ";
            ReportFormat.createCell(conclusionTable, str, false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            // Supplies the third cell so the Control Channel row is complete; its actual value is
            // left blank.
            ReportFormat.createCell(conclusionTable, "  ", false, ReportConstants.TABLE_TEXT_FONT, new Nullable<Color>(), 0, 1, -1, ReportConstants.LEADING_8);

            section.Add(new Paragraph(" "));
            section.Add(conclusionTable);
            section.Add(paragraph);

            Section sMref = chapter.AddSection("Formula for Lethality :", 0);
            paragraph = new Paragraph("\n\n");

            iTextSharp.text.Image imag = null;
            try
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                // The F0 formula image is used for F0 reports and the Fh formula image for every
                // other report, including Fd.
                ReportConstants.WriteFormulaImage(ReportInputs.IsF0Report ? ReportConstants.strF0FormulaName : ReportConstants.strFhFormulaName, stream);

                // GetBuffer hands over the stream's whole internal buffer, which can be longer
                // than the bytes written.
                imag = iTextSharp.text.Image.GetInstance(stream.GetBuffer());
            }
            catch (System.Exception) { }
            if (imag != null)
            {
                sMref.Add(imag);
                imag.IndentationLeft = 80;
            }
            sMref.Add(paragraph);

            Section sConclusion = chapter.AddSection("Conclusion :", 0);
            // The same blank paragraph is added five times to leave empty lines under the
            // Conclusion heading.
            paragraph = new Paragraph("      ");
            sConclusion.Add(paragraph);
            sConclusion.Add(paragraph);
            sConclusion.Add(paragraph);
            sConclusion.Add(paragraph);
            sConclusion.Add(paragraph);

            // Only the heading is written; nothing is added under it.
            Section sComments = chapter.AddSection("Comments : ", 0);
            document.Add(chapter);
        }
        

        /// <summary>
        /// This format writes only into an iTextSharp Document; the string-returning overload
        /// throws NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
