/*
 * Builds the Stability & Uniformity report either as a PDF section or as an HTML table, and
 * GetInstance picks the variant by output format. Both variants walk BatchDataTable row by row,
 * label the channel columns from ChannelDataTable, and read each record's statistics from
 * BatchRecordStatistics after calling compute for that row. The PDF variant also colours readings
 * outside the AlarmDataTable limits, adds a date banner whenever the day changes, can split the
 * table into pages that repeat the header, and ends with a small stability and uniformity table.
 * Stability comes from the per-record averages and uniformity from the per-channel averages of
 * BatchChannelStatistics.
 */
using System.Collections.Generic;
using System;
using iTextSharp.text;
using iTextSharp.text.html;
using iTextSharp.text.pdf;
using System.Drawing;
using System.Linq;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    /// <summary>
    /// Shared base of both variants: it holds the report name and reports its type as
    /// STABILITY_UNIFORMITY_REPORT, while each subclass supplies the Generate overloads.
    /// </summary>
    internal abstract class StabilityUniformityReport : ReportTypes
    {
        /// <summary>
        /// Default title, which the ReportName setter can replace; the PDF variant prints it as a
        /// heading in combined reports.
        /// </summary>
        private string strReportName = "Stability & Uniformity";

        /// <summary>
        /// Returns the PDF or HTML variant for the requested format and null for any other format,
        /// so callers must check the result before using it.
        /// </summary>
        internal static StabilityUniformityReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                return new StabilityUniformityReport_PDF_Format_1();
            }
            else if (reportFormat == ReportConstants.ReportFormat.HTML)
            {
                return new StabilityUniformityReport_HTML_Format_1();
            }
            else return null;
        }

        public override string ReportName
        {
            get
            {
                return strReportName;
            }
            set
            {
                strReportName = value;
            }
        }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT; }
        }
    }

    internal class StabilityUniformityReport_HTML_Format_1 : StabilityUniformityReport
    {
        internal override void Generate(Document document)
        {

        }

        /// <summary>
        /// One row per record: the time, each channel's reading, and the record's minimum,
        /// maximum, average and standard deviation across the channels.
        /// </summary>
        internal override string Generate()
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            // The title is HTML-encoded before it is written. The header then holds a Time column
            // and one column for each BatchDataTable column after the first.
            html.AppendLine("<h2>" + System.Net.WebUtility.HtmlEncode(ReportName) + "</h2>");
            html.AppendLine("<table border = 1>");
            html.Append("<tr><td>Time</td>");
            for (int i = 1; i < this.BatchDataTable.Columns.Count; i++)
                html.Append("<td>" + System.Net.WebUtility.HtmlEncode(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1] + " " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1]) + "</td>");
            html.AppendLine("<td>Min</td><td>Max</td><td>Average</td><td>Std. Dev.</td></tr>");

            // One statistics object serves every row. compute(row) must run before the getters, so
            // that they describe this row and not the previous one.
            BatchRecordStatistics recordStatistics = new BatchRecordStatistics(this.BatchDataTable, this.ChannelDataTable, this.SelectedChannels);
            for (int row = 0; row < this.BatchDataTable.Rows.Count; row++)
            {
                recordStatistics.compute(row);
                html.Append("<tr><td>" + this.BatchDataTable.Rows[row][0] + "</td>");
                for (int i = 1; i < this.BatchDataTable.Columns.Count; i++)
                    html.Append("<td align=\"right\">" + this.BatchDataTable.Rows[row][i] + "</td>");
                // The four statistics follow the header order. A NaN value prints as "--", and any
                // other value goes through the GetPrecision format string.
                foreach (double value in new double[] { recordStatistics.getMinVal(), recordStatistics.getMaxVal(), recordStatistics.getAverage(), recordStatistics.getStdDev() })
                    html.Append("<td align=\"right\">" + (double.IsNaN(value) ? "--" : string.Format(this.ReportInputs.GetPrecision, value)) + "</td>");
                html.AppendLine("</tr>");
            }
            html.AppendLine("</table>");
            return html.ToString();
        }
    }

    internal class StabilityUniformityReport_PDF_Format_1 : StabilityUniformityReport
    {
        /// <summary>
        /// Record budget for one page in fixed-header paging. SetMargins resets it for the chosen
        /// orientation, and Generate counts rows down against it.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        /// <summary>
        /// Chooses landscape A4 when the channel count (columns minus the time column) is above
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT, and portrait A4 otherwise, then sets the margins as
        /// fractions of the page size. In combined mode it writes the report title between blank
        /// paragraphs; otherwise it starts a new page and adds an empty paragraph. Generate calls
        /// it again at each page break, so it also begins every following page.
        /// </summary>
        private void SetMargins(Document document)
        {
            float lfPageWidth = document.PageSize.Width;
            float lfPageHeight = document.PageSize.Height;
            if (this.BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                // Landscape budget of 43 records per page. Generate subtracts 2 from its working
                // copy for each date banner.
                maxRecordPerPage = 43;
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(lfPageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], lfPageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX], lfPageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], lfPageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                // Portrait budget of 73 records per page, reduced in the same way by banners.
                maxRecordPerPage = 73;
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(lfPageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], lfPageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX], lfPageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], lfPageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph testTitlePara = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                testTitlePara.SetAlignment("CENTER");
                document.Add(testTitlePara);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Builds the main table and then the summary table into document. Any exception is written
        /// to ReportLogger and not rethrown, so whatever was already added stays in the document
        /// and the caller sees a normal return.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                ReportLogger.Write("StabilityUniformityReport_PDF_Format_1 @ Generate() ------------------------ ");
                // listOfAverageMax collects the per-channel averages used for uniformity, and
                // listOfAveragemin collects the per-record averages used for stability.
                List<double> listOfAverageMax = new List<double>();
                List<double> listOfAveragemin = new List<double>();

                SetMargins(document);
                iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);
                chapter.NumberDepth = 0;
                iTextSharp.text.Section section = chapter.AddSection("", 0); //Data

                int rows = this.BatchDataTable.Rows.Count;
                int columns = this.BatchDataTable.Columns.Count;


                // Each row has one time cell, one cell per channel (columns - 1) and one
                // record-average cell, which makes columns + 1 cells. HeaderRows = 1 makes iText
                // repeat the header row on each page and keeps that row when DeleteBodyRows runs.
                PdfPTable StabilityUniformityTable = new PdfPTable(columns + 1);
                StabilityUniformityTable.WidthPercentage = 98;
                StabilityUniformityTable.HorizontalAlignment = Element.ALIGN_CENTER;
                StabilityUniformityTable.SpacingBefore = 3;
                StabilityUniformityTable.HeaderRows = 1;

                BatchRecordStatistics recordStatistics = new BatchRecordStatistics(this.BatchDataTable, this.ChannelDataTable, this.SelectedChannels);
                BatchChannelStatistics channelStatistics = new BatchChannelStatistics(this.BatchDataTable, this.SelectedChannels);
                // Per-channel statistics over the whole batch are computed once, before the loop.
                // Their averages fill the final Average row.
                ChannelStatistics[] MinMaxAvgStdChannelStatistics = channelStatistics.getFullBatchChannelStatistics();

                string[] headers = new string[columns + 1];
                headers[0] = "Time";
                for (int columnIndex = 1; columnIndex < columns; columnIndex++)
                {
                    // Each channel header stacks channel name, tag and unit on three lines, again
                    // mapping BatchDataTable column i to ChannelDataTable column i-1.
                    headers[columnIndex] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][columnIndex - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][columnIndex - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][columnIndex - 1].ToString();
                }
                headers[columns] = "Average";
                this.ReportFormat.createTableHeaders(StabilityUniformityTable, headers);

                DateTime dateTime = new DateTime();
                // Holds the day of the last date banner. -1 forces a banner before the first
                // row.
                int bannerDay = -1;

                // recordsPerPageCounter is the working budget of the current page, and
                // recordCounter counts the rows placed on it. Both reset after each page break.
                int recordsPerPageCounter = maxRecordPerPage;
                int recordCounter = 0;
                for (int rowCounter = 0; rowCounter < this.BatchDataTable.Rows.Count; rowCounter++)
                {
                    recordCounter++;
                    dateTime = DateTime.ParseExact(this.BatchDataTable.Rows[rowCounter][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                    #region [DATE]
                    string targetString = null;
                    // Ticks / TicksPerDay gives the whole-day number of the timestamp, so a banner
                    // is added only when a row falls on another calendar day than the last banner.
                    // For example, rows at 23:59 and at 00:01 the next day get a banner between
                    // them. bannerDay is not reset at page breaks, so a page that begins mid-day
                    // has no banner.
                    if (((int)(dateTime.Ticks / TimeSpan.TicksPerDay) != bannerDay))
                    {
                        targetString = dateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        Chunk dateChunk = new Chunk(targetString, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase dateCell = new Phrase(dateChunk);
                        PdfPCell datePdfCell = new PdfPCell(dateCell);
                        datePdfCell.BackgroundColor = new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                        datePdfCell.Border = 0;
                        datePdfCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        // The banner spans all columns + 1 cells, so it fills a table row of its
                        // own.
                        datePdfCell.Colspan = columns + 1;
                        StabilityUniformityTable.AddCell(datePdfCell);
                        bannerDay = (int)(dateTime.Ticks / TimeSpan.TicksPerDay);
                        // A banner takes the space of two records. With a portrait budget of 73
                        // and one banner, the page breaks after 71 records.
                        recordsPerPageCounter -= 2;
                    }
                    #endregion

                    #region [TIME]
                    targetString = dateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Every fifth row (rowCounter 4, 9, 14, ...) gets the block background. The
                    // other rows pass Color.Empty for their time cell.
                    Color? alternateRowColor = (rowCounter + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                    this.ReportFormat.createCell(StabilityUniformityTable, targetString, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, alternateRowColor, 0, 1, 5, 8f);
                    #endregion

                    #region [RECORDS]
                    for (int columnIndex = 1; columnIndex < columns; columnIndex++)
                    {
                        double avgVal = double.Parse(this.BatchDataTable.Rows[rowCounter][columnIndex].ToString());
                        iTextSharp.text.Font fnt = ReportConstants.DATA_TABLE_TEXT_FONT;
                        // AlarmDataTable rows 0 and 1 hold the two limits for the channel in
                        // column i-1, and the smaller one acts as the lower bound. With row 0 = 50
                        // and row 1 = 10, a reading of 55 or 8 gets the alarm font. Swapping the
                        // two rows gives the same result through the else branch.
                        if (double.Parse(this.AlarmDataTable.Rows[1][columnIndex - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][columnIndex - 1].ToString()))//minAlarm<maxAlarm
                        {
                            if (avgVal > double.Parse(this.AlarmDataTable.Rows[0][columnIndex - 1].ToString()) || avgVal < double.Parse(this.AlarmDataTable.Rows[1][columnIndex - 1].ToString()))
                            {
                                fnt = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            // When both limits are equal this branch runs, and every reading
                            // different from that value gets the alarm font.
                            if (avgVal < double.Parse(this.AlarmDataTable.Rows[0][columnIndex - 1].ToString()) || avgVal > double.Parse(this.AlarmDataTable.Rows[1][columnIndex - 1].ToString()))
                            {
                                fnt = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        // Data cells pass null rather than Color.Empty on rows that are not fifth
                        // rows. The average cell below reuses the value left here.
                        alternateRowColor = (rowCounter + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : (Color?)null;
                        this.ReportFormat.createCell(StabilityUniformityTable, String.Format(this.ReportInputs.GetPrecision, avgVal), false, fnt, alternateRowColor, 0, 1, 5, 8f);
                    }
                    #endregion

                    #region [AVG]
                    // compute must run for this row before getAverage reads it. A NaN average
                    // prints as "--" and is left out of the list.
                    recordStatistics.compute(rowCounter);
                    double average = recordStatistics.getAverage();
                    if (!double.IsNaN(average))
                        listOfAveragemin.Add(average);
                    string avg;
                    if (!double.IsNaN(average))
                        avg = String.Format(this.ReportInputs.GetPrecision, average);
                    else
                        avg = "--";
                    this.ReportFormat.createCell(StabilityUniformityTable, avg, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region  [SKIP PAGE]
                    // Budget paging only happens in a standalone report with IsFixedHeader set. In
                    // the other modes all rows build up in one table, which is added after the
                    // loop.
                    if (!this.ReportInputs.IsCombineReport)
                    {
                        if (this.ReportInputs.IsFixedHeader)
                        {
                            // A page is flushed when its record count reaches the budget or at the
                            // last row, whichever comes first.
                            if (recordCounter >= recordsPerPageCounter || this.BatchDataTable.Rows.Count == (rowCounter + 1))
                            {
                                #region [AVERAGES]

                                // Only the final flush carries the Average row: "Average" in the
                                // time column, then one average per channel, then "---" under the
                                // record-average column.
                                if (this.BatchDataTable.Rows.Count == (rowCounter + 1))
                                {
                                    this.ReportFormat.createCell(StabilityUniformityTable, "Average", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);

                                    for (int columnIndex = 0; columnIndex < MinMaxAvgStdChannelStatistics.Length; columnIndex++)
                                    {
                                        // In combined or non-fixed-header mode this list is
                                        // filled after the loop instead.
                                        listOfAverageMax.Add(Convert.ToDouble(MinMaxAvgStdChannelStatistics[columnIndex].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE)));
                                        string average1 = String.Format(this.ReportInputs.GetPrecision, MinMaxAvgStdChannelStatistics[columnIndex].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE));
                                        this.ReportFormat.createCell(StabilityUniformityTable, average1, false, ReportConstants.DATA_TABLE_TEXT_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);
                                    }
                                    this.ReportFormat.createCell(StabilityUniformityTable, "---", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);
                                }
                                #endregion

                                // Adding the table and then clearing its body rows lets the same
                                // table object, header included, serve the next page.
                                document.Add(StabilityUniformityTable);
                                StabilityUniformityTable.DeleteBodyRows();

                                // After the last row no new page is started, so the summary table
                                // follows on the same page.
                                if (this.BatchDataTable.Rows.Count != (rowCounter + 1))
                                {
                                    // SetMargins resets the budget and calls NewPage, because this
                                    // branch only runs when the report is not combined.
                                    SetMargins(document);
                                }

                                recordsPerPageCounter = maxRecordPerPage;
                                recordCounter = 0;
                            }
                        }
                    }
                    #endregion
                }

                // In these modes the whole table is written once, with the same Average row that
                // the fixed-header path adds at its last flush.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                {
                    this.ReportFormat.createCell(StabilityUniformityTable, "Average", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);
                    for (int columnIndex = 0; columnIndex < MinMaxAvgStdChannelStatistics.Length; columnIndex++)
                    {
                        listOfAverageMax.Add(Convert.ToDouble(MinMaxAvgStdChannelStatistics[columnIndex].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE)));
                        string average1 = String.Format(this.ReportInputs.GetPrecision, MinMaxAvgStdChannelStatistics[columnIndex].getParameterValue(ReportConstants.ChannelStatisticsParameter.AVERAGE));
                        this.ReportFormat.createCell(StabilityUniformityTable, average1, false, ReportConstants.DATA_TABLE_TEXT_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);
                    }
                    this.ReportFormat.createCell(StabilityUniformityTable, "---", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, ReportConstants.BLOCK_CELL_BACKGROUND, 0, 1, 5, 8f);
                    document.Add(StabilityUniformityTable);
                }

                // An empty list, such as a batch with no rows, gives 0 for both ends and so a
                // spread of 0.
                double avgMin = listOfAverageMax.Count > 0 ? listOfAverageMax.Min() : 0;
                double avgMax = listOfAverageMax.Count > 0 ? listOfAverageMax.Max() : 0;
                double avgMinstability = listOfAveragemin.Count > 0 ? listOfAveragemin.Min() : 0;
                double avgMaxstability = listOfAveragemin.Count > 0 ? listOfAveragemin.Max() : 0;
                // Stability is the spread of record averages over time, and uniformity is the
                // spread of channel averages across the channels. Channel averages of 19.8, 20.1
                // and 20.6 give a uniformity of 0.8.
                double stability = avgMaxstability - avgMinstability;
                double uniformity = avgMax - avgMin;

                // ***********************Stability Uniformity values

                document.Add(new Paragraph(" "));
                // columns is reused for the six-column summary: average max, average min and
                // stability of the record averages, then the same three for the channel averages.
                columns = 6;
                var StabilityUniformity_Values = new PdfPTable(columns);
                StabilityUniformity_Values.WidthPercentage = 75;
                StabilityUniformity_Values.HorizontalAlignment = Element.ALIGN_CENTER;
                StabilityUniformity_Values.SpacingBefore = 3;

                headers = new string[columns];
                headers[0] = "Average Max";
                headers[1] = "Average Min";
                headers[2] = "Stability";
                headers[3] = "Average Max";
                headers[4] = "Average Min";
                headers[5] = "Uniformity";
                this.ReportFormat.createTableHeaders(StabilityUniformity_Values, headers);

                // The first value cell uses the header font, and the other five use the table text
                // font.
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, avgMaxstability), false, ReportConstants.TABLE_HEADER_FONT, default(Color?), 0, 1, 5, 8f, 1);
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, avgMinstability), false, ReportConstants.TABLE_TEXT_FONT, default(Color?), 0, 1, 5, 8f, 1);
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, stability), false, ReportConstants.TABLE_TEXT_FONT, default(Color?), 0, 1, 5, 8f, 1);
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, avgMax), false, ReportConstants.TABLE_TEXT_FONT, default(Color?), 0, 1, 5, 8f, 1);
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, avgMin), false, ReportConstants.TABLE_TEXT_FONT, default(Color?), 0, 1, 5, 8f, 1);
                this.ReportFormat.createCell(StabilityUniformity_Values, string.Format(this.ReportInputs.GetPrecision, uniformity), false, ReportConstants.TABLE_TEXT_FONT, default(Color?), 0, 1, 5, 8f, 1);

                document.Add(StabilityUniformity_Values);

            }
            catch (Exception ex)
            {
                ReportLogger.Write("StabilityUniformityReport_PDF_Format_1 @ Generate() Exception : " + ex.ToString());
            }
        }
    }
}
