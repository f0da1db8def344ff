/*
 * Renders a per-channel alarm event summary as a six-column PDF table on portrait A4. For each
 * channel it writes a grey row with the channel name and its high and low limits, then scans the
 * batch rows in order. An alarm opens when a value leaves the range between the limits and closes
 * at the first later row back inside; each event is written as two rows with on and off times,
 * values and duration. An alarm still open at the last row is closed at the batch stop time. The
 * table goes straight into a combined report, or inside an unnumbered chapter otherwise.
 */
using System;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    internal class AlarmReport_PDF_Format_1 : AlarmReport
    {
        /// <summary>
        /// Forces portrait A4 and, in a combined report only, writes the centred report name
        /// between blank lines; a standalone report gets no page break here.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            document.SetPageSize(PageSize.A4);
            document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));

                Paragraph para = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                para.SetAlignment("CENTER");

                document.Add(para);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Any exception, such as an unparsable value or time, is logged and the table is never
        /// added, so nothing from this report appears.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                //this is an individual report
                Chapter chapter = new Chapter("", 1);
                // NumberDepth 0 keeps iText from printing a chapter number before the empty title.
                chapter.NumberDepth = 0;

                Section part = chapter.AddSection("", 0);

                int RowCounter;


                int TotalColumns = BatchAlarmDataTable.Columns.Count * 3;

                PdfPTable BatchAlarmReportPdfTable;

                // Each channel heading and each half of an event fill exactly six cells, so every
                // block of cells written below stays a multiple of six.
                int totalColumns = 6;

                BatchAlarmReportPdfTable = new PdfPTable(totalColumns);
                BatchAlarmReportPdfTable.WidthPercentage = 90;
                BatchAlarmReportPdfTable.HorizontalAlignment = Element.ALIGN_CENTER;
                BatchAlarmReportPdfTable.SpacingBefore = 3;

                // Column 0 of BatchAlarmDataTable is time, so channels start at column 1 and map
                // to index - 1 in ChannelDataTable and AlarmDataTable.
                for (int currentAlarmColumn = 1; currentAlarmColumn < BatchAlarmDataTable.Columns.Count; currentAlarmColumn++)
                {
                    string channelName = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][currentAlarmColumn - 1].ToString();
                    double alarmHighLimit = double.Parse(AlarmDataTable.Rows[0][currentAlarmColumn - 1].ToString());
                    double alarmLowLimit = double.Parse(AlarmDataTable.Rows[1][currentAlarmColumn - 1].ToString());
                    // Alarm rows 0 and 1 may hold the limits in either order, and taking Max and
                    // Min means the heading always shows the larger value as high. Example: 10 and
                    // 30 give high 30 and low 10.
                    double maxAlarmHighLowLimit = Math.Max(alarmHighLimit, alarmLowLimit);
                    double minAlarmHighLowLimit = Math.Min(alarmHighLimit, alarmLowLimit);
                    string strMinimumLimit = string.Format(this.ReportInputs.GetPrecision, minAlarmHighLowLimit);
                    string strMaximumLimit = string.Format(this.ReportInputs.GetPrecision, maxAlarmHighLowLimit);
                    ReportFormat.createCell(BatchAlarmReportPdfTable, channelName, true, 
                        ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5);
                    ReportFormat.createCell(BatchAlarmReportPdfTable, "", true, 
                        ReportConstants.DATA_TABLE_TEXT_FONT, Color.LightGray, 0, 0, 5);

                    ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm High : ", true,
                        ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5);
                    ReportFormat.createCell(BatchAlarmReportPdfTable, strMaximumLimit, true,
                        ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5);

                    ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm Low : ", true,
                        ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5);
                    ReportFormat.createCell(BatchAlarmReportPdfTable, strMinimumLimit, true,
                        ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5);

                    // Declared per channel so that an alarm open on one channel never carries into
                    // the next. isFirstCrossingPoint marks an open alarm, firstCrossingRowIndex
                    // records its starting row, and isSecondCrossingPoint marks its return inside
                    // the limits.
                    bool isFirstCrossingPoint = false, isSecondCrossingPoint = false;
                    int firstCrossingRowIndex = 0;
                    TimeSpan totalAlarmTimeSpan = new TimeSpan();
                    for (RowCounter = 0; RowCounter < BatchAlarmDataTable.Rows.Count; RowCounter++)
                    {
                        double rowData = double.Parse(BatchAlarmDataTable.Rows[RowCounter][currentAlarmColumn].ToString());
                        if (maxAlarmHighLowLimit < minAlarmHighLowLimit)
                        {
                            if (rowData < maxAlarmHighLowLimit ||rowData > minAlarmHighLowLimit)							
                            {
                                if (!isFirstCrossingPoint)
                                    firstCrossingRowIndex = RowCounter; //get to determine the first crossing row

                                isFirstCrossingPoint = true;
                            }
                            else if (isFirstCrossingPoint)    
                                    isSecondCrossingPoint = true; 
                            
                        }
                        else
                        {
                            // A value strictly above the high limit or below the low limit opens
                            // an alarm, and only the first such row is recorded; values equal to a
                            // limit count as inside. The first inside value after an open alarm
                            // marks its end.
                            if (rowData > maxAlarmHighLowLimit || rowData < minAlarmHighLowLimit)								
                            {
                                if (!isFirstCrossingPoint)	
                                    firstCrossingRowIndex = RowCounter;

                                isFirstCrossingPoint = true;
                            }
                            else if(isFirstCrossingPoint)                                
                                    isSecondCrossingPoint = true;                            
                        }

                        //for the alarm to be closed , at least has to cross 2 times
                        if (isFirstCrossingPoint && isSecondCrossingPoint) 
                        {                            
                            // Example: with limits 10 and 30 and values 20, 35, 40, 25 at t0 to
                            // t3, row 1 opens the alarm, row 2 keeps it open and row 3 closes it.
                            // That gives Alarm On t1 with value 35 and Alarm Off t3 with value 25,
                            // lasting t3 - t1.
                            string strFirstCrossingRow = string.Format(this.ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[firstCrossingRowIndex][currentAlarmColumn].ToString()));
                            string strCrossingRow = string.Format(this.ReportInputs.GetPrecision, rowData);
                            DateTime firstTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[firstCrossingRowIndex][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            DateTime secondTime =
                                DateTime.ParseExact(BatchAlarmDataTable.Rows[RowCounter][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            TimeSpan secondsDifference = secondTime.Subtract(firstTime);                             
                            
                            // Writes two six-cell rows: Alarm On with its time, value and two
                            // blank cells, then Alarm Off with its time, value and the total time.
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm On : ", false,
                               ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, firstTime.ToString(ReportConstants.DATE_TIME_FORMAT,CultureInfo.InvariantCulture), false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Value : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, strFirstCrossingRow, false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);                            
                            
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);

                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm Off : ", false,
                               ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, secondTime.ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Value : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, strCrossingRow, false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Total Time : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            // Duration is shown as whole days, hours, minutes and seconds, with
                            // fractions dropped; 1 h 5 min 3.7 s prints as 0 dd 1 hr 5 mn 3 sc.
                            ReportFormat.createCell(BatchAlarmReportPdfTable, secondsDifference.Days.ToString() + " dd " + secondsDifference.Hours.ToString() + " hr "
                                     + secondsDifference.Minutes.ToString() + " mn " + secondsDifference.Seconds.ToString() + " sc", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);

                            totalAlarmTimeSpan += secondsDifference;

                            // Clearing both flags lets later excursions on the same channel be
                            // listed as separate events.
                            isFirstCrossingPoint = false;//reset the crossing boolean
                            isSecondCrossingPoint = false;
                        }

                        //if its the last row and the alarm is still on                        
                        if (isFirstCrossingPoint && RowCounter + 1 == BatchAlarmDataTable.Rows.Count)
                        {                            
                            // This runs after the closing check, so an alarm that closed on the
                            // last row has already been reset and is not listed twice. Only an
                            // alarm still open at the last row reaches here; its off value is the
                            // last row's reading, and its off time is BatchInfo.BatchStopTime read
                            // as ticks.
                            string strFirstCrossingRow1 = string.Format(this.ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[firstCrossingRowIndex][currentAlarmColumn].ToString()));
                            string strCrossingRow1 = string.Format(this.ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][currentAlarmColumn].ToString()));
                            DateTime firstTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[firstCrossingRowIndex][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            DateTime batchStopTime = new DateTime(BatchInfo.BatchStopTime);
                            // The duration is measured to the batch stop time, not to the last
                            // row's time stamp.
                            TimeSpan secondsDifference = batchStopTime.Subtract(firstTime);

                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm On : ", false,
                            ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable,
                                DateTime.ParseExact(BatchAlarmDataTable.Rows[firstCrossingRowIndex][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).ToString(ReportConstants.DATE_TIME_FORMAT),
                        false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0,0,5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Value : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, strFirstCrossingRow1, false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);

                            ReportFormat.createCell(BatchAlarmReportPdfTable, "", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);

                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Alarm Off : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable,
                                new DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT,CultureInfo.InvariantCulture),
                        false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Value : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, strCrossingRow1, false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            
                            ReportFormat.createCell(BatchAlarmReportPdfTable, "Total Time : ", false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            ReportFormat.createCell(BatchAlarmReportPdfTable, secondsDifference.Days.ToString() + " dd " + secondsDifference.Hours.ToString() + " hr "
                                + secondsDifference.Minutes.ToString() + " mn " + secondsDifference.Seconds.ToString() + " sc",
                             false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 0, 5);
                            totalAlarmTimeSpan += secondsDifference;
                        }
                    }
                }

                // A combined report adds the table right after its title; a standalone report
                // wraps it in the unnumbered chapter section.
                if (this.ReportInputs.IsCombineReport)
                    document.Add(BatchAlarmReportPdfTable);
                else
                {
                    part.Add(BatchAlarmReportPdfTable);
                    document.Add(chapter);
                }
            }
            catch (Exception ex)
            {
                ReportLogger.Write("AlarmReport_PDF_Format_1 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Only the Document overload produces output; this string form always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
