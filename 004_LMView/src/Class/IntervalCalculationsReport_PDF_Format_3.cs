/*
 * Builds the PDF body of an interval-calculations report with iTextSharp: a per-channel table of
 * every channel-statistics parameter grouped under device rows, then a five-column summary naming
 * the channels with the lowest and highest minimum, maximum and average values. Channel metadata
 * comes from ChannelDataTable, numbers from BatchChannelStatistics built over the batch and alarm
 * tables, and optional per-channel display formats from row 3 of AlarmDataTable. Both tables
 * address a channel by one shared position, so statistics entries must line up with
 * ChannelDataTable columns. Combined reports get only the per-channel table; otherwise both tables
 * go into one unnumbered chapter.
 */
using System;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class IntervalCalculationsReport_PDF_Format_3 : IntervalCalculationsReport
    {
        /// <summary>
        /// Converts the fractional Margins into points by multiplying by the page width or height,
        /// e.g. a fraction of 0.02 on an 842-point-high page gives 16.84 points; Generate calls
        /// this before it adds any table content.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            document.SetMargins(pageWidth * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageWidth * this.Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * this.Margins[ReportConstants.TOP_MARGIN_INDEX], pageHeight * this.Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);
            // In a combined report the chapter is never added (see the end of Generate), so the
            // report name is written here as a centered title between two blank lines.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n") as IElement);
                Paragraph reportNameParagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                reportNameParagraph.SetAlignment("CENTER");
                document.Add(reportNameParagraph as IElement);
                document.Add(new Paragraph("\n") as IElement);
            }
        }
        /// <summary>
        /// Writes the report into the caller's document, which must already be open because every
        /// step ends in Document.Add or in content added to it.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);
                // An empty title with NumberDepth 0 gives a chapter that prints no number; it
                // serves only as a container and reaches the document only in the non-combined
                // branch.
                Chapter reportSection = new Chapter("", 1);
                reportSection.NumberDepth = 0;
                Section reportSectionContent = reportSection.AddSection("", 0);
                // One column per statistics parameter plus a leading Channel column; the header is
                // filled in enum order, and each data row walks the enum in the same order so its
                // cells land under the matching headings.
                int numberOfColumns = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;

                //Channel Min and Max Value in Batch PDF report
                int numberOfRows = this.SelectedChannels.Length + 1;
                PdfPTable dataTable = new PdfPTable(numberOfColumns);
                dataTable.WidthPercentage = 65f;
                dataTable.HorizontalAlignment = 1;
                dataTable.SpacingBefore = 3f;

                string[] header = new string[numberOfColumns];
                int headerIndex = 0;
                header[headerIndex++] = "Channel";
                // Labels come from ReportConstants.getChannelStatisticsLabel in the enum's
                // declaration order.
                foreach (ReportConstants.ChannelStatisticsParameter parameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    header[headerIndex++] = ReportConstants.getChannelStatisticsLabel(parameter);
                }
                this.ReportFormat.createTableHeaders(dataTable, header);

                //Create Data Source
                BatchChannelStatistics channelStatistics = new BatchChannelStatistics(this.BatchDataTable, this.AlarmDataTable, this.SelectedChannels);
                // The loops below index this array by ChannelDataTable column, so it must hold at
                // least one entry per column in the same order; fewer entries throw
                // IndexOutOfRangeException.
                ChannelStatistics[] statisticsSource = channelStatistics.getFullBatchChannelStatistics();


                // Holds the last device name written, so a light-gray device row appears only when
                // the name changes between adjacent columns: devices A, A, B, A give device rows
                // A, B, A, so one device's channels are grouped only if their columns are
                // contiguous. Starting from an empty string means the first column always gets a
                // device row unless its own device name is empty.
                string deviceNodeName = "";
                for (int index = 0; index < this.ChannelDataTable.Columns.Count; index++)
                {
                    String nodeName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][index].ToString();
                    if (nodeName != deviceNodeName)
                    {
                        this.ReportFormat.createCell(dataTable, nodeName, true, ReportConstants.DATA_TABLE_TEXT_FONT,
                                                        System.Drawing.Color.LightGray, 0, 1,
                                                        5, ReportConstants.REPORT_TABLE_LEADING, 3f, 6);
                        deviceNodeName = nodeName;
                    }
                    String channelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][index].ToString();
                    this.ReportFormat.createCell(dataTable, channelName, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                                                        null, 0, 1,
                                                        5, ReportConstants.REPORT_TABLE_LEADING, 1f);

                    foreach (ReportConstants.ChannelStatisticsParameter statParameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {
                        string dataStr = "";
                        // Time parameters carry DateTime ticks as a number; they are cast to long
                        // and formatted with the invariant culture, so the text does not change
                        // with the machine's locale.
                        if (statParameter == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME || statParameter == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                            dataStr = new DateTime((long)statisticsSource[index].getParameterValue(statParameter)).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        else
                        {
                            // The report-wide format from ReportInputs is applied first and then
                            // replaced when AlarmDataTable has a fourth row, whose cell for this
                            // column is parsed as an integer and passed to
                            // ReportConstants.GetPrecision; a non-integer cell throws
                            // FormatException.
                            dataStr = string.Format(this.ReportInputs.GetPrecision, statisticsSource[index].getParameterValue(statParameter));
                            if (this.AlarmDataTable.Rows.Count > 3)
                                dataStr = string.Format(ReportConstants.GetPrecision(Int32.Parse(this.AlarmDataTable.Rows[3][index].ToString())), statisticsSource[index].getParameterValue(statParameter));
                        }
                        this.ReportFormat.createCell(dataTable, dataStr, false, ReportConstants.DATA_TABLE_TEXT_FONT,
                                                        null, 0, 1,
                                                        5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                    }
                }
                // Puts a blank line inside the section ahead of the per-channel table.
                reportSectionContent.Add(new Paragraph(" ")); //start a new line
                reportSectionContent.Add(dataTable);
                
                //Channel Max and Min and Summary/Average Max and Min Value
                double minValue, maxValue, averageorSummaryMin, averageorSummaryMax;
                minValue = statisticsSource[0].getMinVal();
                maxValue = statisticsSource[0].getMaxVal();
                averageorSummaryMin = statisticsSource[0].getAverage();
                averageorSummaryMax = statisticsSource[0].getAverage();

                int minValueIndex = 0;
                int maxValueIndex = 0;
                int averageorSummaryMinIndex = 0;
                int averageorSummaryMaxIndex = 0;

                for (int index = 1; index < statisticsSource.Length; index++)
                {
                    if (statisticsSource[index].getMinVal() < minValue)
                    {
                        minValue = statisticsSource[index].getMinVal();
                        minValueIndex = index;
                    }
                    if (statisticsSource[index].getMaxVal() > maxValue)
                    {
                        maxValue = statisticsSource[index].getMaxVal();
                        maxValueIndex = index;
                    }
                    if (statisticsSource[index].getAverage() < averageorSummaryMin)
                    {
                        averageorSummaryMin = statisticsSource[index].getAverage();
                        averageorSummaryMinIndex = index;
                    }
                    if (statisticsSource[index].getAverage() > averageorSummaryMax)
                    {
                        averageorSummaryMax = statisticsSource[index].getAverage();
                        averageorSummaryMaxIndex = index;
                    }
                }

                //Create PDF table
                numberOfRows = 5;
                // Five columns: a row label followed by the channel chosen for summary min,
                // summary max, average min and average max, in that order. Each of the five rows
                // below adds exactly one label cell and four value cells; adding or dropping one
                // shifts every later cell into the wrong column.
                numberOfColumns = 5;

                PdfPTable statesticsTable = new PdfPTable(numberOfColumns);
                statesticsTable.WidthPercentage = 75f;
                statesticsTable.HorizontalAlignment = 1;
                statesticsTable.SpacingBefore = 3f;

                // These four values are only written to standard output further down. The
                // averageOrSummary names here (capital O) hold channel indexes from
                // getChannelIndex and are separate from the averageorSummary positions used for
                // every table lookup; parsing the channel-number row throws FormatException if a
                // cell is not an integer.
                int lethalityMinIndex = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minValueIndex].ToString());
                int lethalityMaxIndex = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxValueIndex].ToString());
                int averageOrSummaryMinIndex = statisticsSource[averageorSummaryMinIndex].getChannelIndex();
                int averageOrSummaryMaxIndex = statisticsSource[averageorSummaryMaxIndex].getChannelIndex();

                header = new string[numberOfColumns];
                // The corner cell above the row labels holds "." rather than being empty.
                header[0] = ".";
                header[1] = "Summary Min";
                header[2] = "Summary Max";
                header[3] = "Average Min";
                header[4] = "Average Max";
                this.ReportFormat.createTableHeaders(statesticsTable, header);

                // Each row starts with a label in the header font; the four cells after it read
                // ChannelDataTable at the positions found by the scan, relying on statistics
                // positions and table columns sharing one index.
                this.ReportFormat.createCell(statesticsTable, "Device Name", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                //DeviceName
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][minValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][maxValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][averageorSummaryMinIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][averageorSummaryMaxIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                //ChannelNumber
                this.ReportFormat.createCell(statesticsTable, "Channel No.", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                // Channel numbers are shown as text prefixed with "Ch "; unlike the lines above
                // the header, nothing is parsed here.
                this.ReportFormat.createCell(statesticsTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][averageorSummaryMinIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][averageorSummaryMaxIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                //ChannelTag
                this.ReportFormat.createCell(statesticsTable, "Channel Tag", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][minValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][maxValueIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][averageorSummaryMinIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][averageorSummaryMaxIndex].ToString(), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                //Value
                this.ReportFormat.createCell(statesticsTable, "Value", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, -1, 8f,
                                                        1f);


                // Same format rule as the per-channel table: with a fourth alarm row each value
                // uses its own channel's format, otherwise the single ReportInputs format. Summary
                // columns show getMinVal and getMaxVal of their channels, average columns show
                // getAverage.
                if (this.AlarmDataTable.Rows.Count > 3)
                {
                    this.ReportFormat.createCell(statesticsTable, string.Format(ReportConstants.GetPrecision(Int32.Parse(this.AlarmDataTable.Rows[3][minValueIndex].ToString())), statisticsSource[minValueIndex].getMinVal()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                
                    this.ReportFormat.createCell(statesticsTable, string.Format(ReportConstants.GetPrecision(Int32.Parse(this.AlarmDataTable.Rows[3][maxValueIndex].ToString())), statisticsSource[maxValueIndex].getMaxVal()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                    this.ReportFormat.createCell(statesticsTable, string.Format(ReportConstants.GetPrecision( Int32.Parse(this.AlarmDataTable.Rows[3][averageorSummaryMinIndex].ToString())), statisticsSource[averageorSummaryMinIndex].getAverage()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                    this.ReportFormat.createCell(statesticsTable, string.Format(ReportConstants.GetPrecision(Int32.Parse(this.AlarmDataTable.Rows[3][averageorSummaryMaxIndex].ToString())), statisticsSource[averageorSummaryMaxIndex].getAverage()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                }
                else
                {
                    this.ReportFormat.createCell(statesticsTable, string.Format(this.ReportInputs.GetPrecision, statisticsSource[minValueIndex].getMinVal()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                    this.ReportFormat.createCell(statesticsTable, string.Format(this.ReportInputs.GetPrecision, statisticsSource[maxValueIndex].getMaxVal()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                    this.ReportFormat.createCell(statesticsTable, string.Format(this.ReportInputs.GetPrecision, statisticsSource[averageorSummaryMinIndex].getAverage()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                    this.ReportFormat.createCell(statesticsTable, string.Format(this.ReportInputs.GetPrecision, statisticsSource[averageorSummaryMaxIndex].getAverage()), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                }

                //Time
                this.ReportFormat.createCell(statesticsTable, "Time", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, -1, 8f,
                                                        1f);
                // Only the minimum and maximum columns have a time, built from stored ticks and
                // formatted in the invariant culture; the two average columns get a "--"
                // placeholder in the header font.
                this.ReportFormat.createCell(statesticsTable, new DateTime(statisticsSource[minValueIndex].getMinValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, new DateTime(statisticsSource[maxValueIndex].getMaxValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false,
                                                        ReportConstants.TABLE_TEXT_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, "--", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);
                this.ReportFormat.createCell(statesticsTable, "--", false,
                                                        ReportConstants.TABLE_HEADER_FONT, null, 0,
                                                        1, 5, 8f,
                                                        1f);

                // Writes the parsed channel numbers, channel indexes and statistics count to
                // standard output; none of it reaches the PDF.
                Console.Out.WriteLine("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
                Console.Out.WriteLine(lethalityMinIndex);
                Console.Out.WriteLine(lethalityMaxIndex);
                Console.Out.WriteLine(averageOrSummaryMinIndex);
                Console.Out.WriteLine(averageOrSummaryMaxIndex);
                Console.Out.WriteLine(statisticsSource.Length);

                // A combined report adds only the per-channel table straight to the document,
                // leaving out the summary table, the chapter and its leading blank line; otherwise
                // the summary joins the section and the whole chapter is added.
                if (this.ReportInputs.IsCombineReport)
                    document.Add(dataTable as IElement);
                else
                {
                    reportSectionContent.Add(statesticsTable);
                    document.Add(reportSection as IElement);
                }
            }
            catch (Exception)
            {
                // The bare throw rethrows with the original stack trace, so parsing, indexing and
                // iTextSharp failures reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// This PDF format produces output only through the Document overload; the string overload
        /// throws NotSupportedException every time.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
