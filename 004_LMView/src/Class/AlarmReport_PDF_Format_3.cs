/*
 * Builds a single six-column PDF table of alarm excursions for every channel column in
 * BatchAlarmDataTable. A channel block opens with its name and limits from AlarmDataTable. The
 * rows are then scanned in order, and each run of out-of-limit values becomes a two-row entry: on
 * time and value, off time and value, and duration. A run still open after the last row is closed
 * at BatchInfo.BatchStopTime. A device name row is written whenever the device changes from one
 * column to the next. The table goes straight into the document for a combined report, or inside
 * an unnumbered chapter otherwise.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GraphicsUtility;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;

namespace LMView.Class
{
    /*   Format-all other   */
    class AlarmReport_PDF_Format_3 : AlarmReport
    {
        /// <summary>
        /// Sets A4 portrait margins from the page size on entry and, for a combined report, writes
        /// the centred report name between blank lines.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Read before switching to A4, so the margin fractions apply to the entry page size.
            // iText applies the new size and margins from the next page.
            float pgwidth = document.PageSize.Width;
            float pgheight = document.PageSize.Height;

            document.SetPageSize(iTextSharp.text.PageSize.A4);
            document.SetMargins(pgwidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                pgwidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                pgheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                pgheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (ReportInputs.IsCombineReport)
            {
                //Generate Title Page.
                document.Add(new Paragraph("\n"));
                Paragraph pGTitlePage = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                pGTitlePage.SetAlignment("CENTER");

                document.Add(pGTitlePage);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Create Alarm Report
        /// </summary>
        internal override void Generate(Document document)
        {
            // An exception is written to the report log, and none of the table is added.
            try
            {
                //Setting report margins
                SetMargins(document);

                //Create New Chapter for all sectioned data.
                Chapter _chapter1 = new Chapter("", 1);
                // NumberDepth 0 prints no chapter or section number. The single section holds the
                // whole table when the report is not combined.
                _chapter1.NumberDepth = 0;

                Section Sub1_Section1 = _chapter1.AddSection("", 0);

                int iCount = BatchAlarmDataTable.Columns.Count * 3;
                int iColumnWidth = 6;

                // Six columns: every channel header row and every excursion row below writes cells
                // in groups of six, so rows stay aligned.
                PdfPTable tableAlarm = new PdfPTable(iColumnWidth);
                tableAlarm.WidthPercentage = 90;
                tableAlarm.HorizontalAlignment = Element.ALIGN_CENTER;
                // iText repeats the table's first row at the top of each new page the table spills
                // onto.
                tableAlarm.HeaderRows = 1;

                string strDevice = "";
                // Column 0 of BatchAlarmDataTable holds each row's time text, parsed below with
                // DATE_TIME_FORMAT. Channel column n maps to column n - 1 of ChannelDataTable and
                // AlarmDataTable.
                for (int iLoop = 1; iLoop < BatchAlarmDataTable.Columns.Count; iLoop++)
                {
                    string sDevice = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][iLoop - 1].ToString();
                    string sChannel = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][iLoop - 1].ToString();

                    // The device name cell is written only when the device differs from the
                    // previous column's, so a device with several channels gets one name row.
                    if (sDevice != strDevice)
                    {
                        ReportFormat.createCell(tableAlarm, sDevice, true, ReportConstants.DATA_TABLE_HEADER_FONT, Color.Gray, 0, 1, 5, -1, 3, iColumnWidth);
                        strDevice = sDevice;
                    }

                    string sChannelName = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][iLoop - 1].ToString();
                    string sChannelTag = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][iLoop - 1].ToString();
                    // Row 0 of AlarmDataTable supplies dMinValue and row 1 supplies dMaxValue.
                    // Both must parse as doubles, or the outer catch logs the error and the table
                    // is not added.
                    double dMinValue = double.Parse(AlarmDataTable.Rows[0][iLoop - 1].ToString());
                    double dMaxValue = double.Parse(AlarmDataTable.Rows[1][iLoop - 1].ToString());
                    string AlarmHiValue = String.Format(ReportInputs.GetPrecision, dMinValue);
                    string AlarmLowValue = String.Format(ReportInputs.GetPrecision, dMaxValue);
                    // When AlarmDataTable has a fourth row, its integer for this channel selects
                    // the precision through ReportConstants.GetPrecision, in place of the
                    // report-wide format.
                    if (AlarmDataTable.Rows.Count > 3)
                    {
                        AlarmHiValue = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), dMinValue);
                        AlarmLowValue = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), dMaxValue);
                    }

                    // Six shaded cells form the channel's header row: name, blank, and two label
                    // and value pairs for the limits.
                    ReportFormat.createCell(tableAlarm, sChannelName, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5, 10, 1);
                    ReportFormat.createCell(tableAlarm, "", true, ReportConstants.DATA_TABLE_TEXT_FONT, Color.LightGray, 0, 0, 5, 10, 1);
                    ReportFormat.createCell(tableAlarm, "Alarm High : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(tableAlarm, AlarmLowValue, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(tableAlarm, "Alarm Low : ", true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5, 10f);
                    ReportFormat.createCell(tableAlarm, AlarmHiValue, true, ReportConstants.DATA_TABLE_ALARM_TEXT_FONT, Color.LightGray, 0, 0, 5, 10f);

                    // IsFirstVal marks an open excursion and startIndx is its first out-of-limit
                    // row. IsSecondVal marks the first in-limit row after it, which closes the
                    // excursion.
                    bool IsFirstVal = false;
                    bool IsSecondVal = false;
                    int startIndx = 0;
                    TimeSpan Total_Alarm_Timespan = new TimeSpan();

                    // For example, with limits 2 and 8 and values 5, 9, 10, 7, 12: row 1 opens a
                    // run, row 3 closes it with value 7, and row 4 opens a run that is still open
                    // after the loop.
                    for (int index = 0; index < BatchAlarmDataTable.Rows.Count; index++)
                    {
                        double iValue = double.Parse(BatchAlarmDataTable.Rows[index][iLoop].ToString());
                        // With swapped limits, values below dMaxValue or above dMinValue are
                        // flagged, i.e. values outside the range between the two. Limits 8 and 2
                        // therefore flag 9 and 1, just as limits 2 and 8 do.
                        if (dMaxValue < dMinValue)
                        {
                            if (iValue < dMaxValue || iValue > dMinValue)
                            {
                                // Only the first out-of-limit row of a run sets startIndx; later
                                // ones in the same run keep the original start.
                                if (!IsFirstVal) startIndx = index;
                                IsFirstVal = true;
                            }
                            else
                            {
                                if (IsFirstVal) IsSecondVal = true;
                            }
                        }
                        else
                        {
                            if (iValue  > dMaxValue || iValue < dMinValue)
                            {
                                if (!IsFirstVal) startIndx = index;
                                IsFirstVal = true;
                            }
                            else
                            {
                                if (IsFirstVal) IsSecondVal = true;
                            }
                        }
                        // Closes the excursion on the first in-limit row. Its time and value
                        // become the off time and off value.
                        if (IsFirstVal && IsSecondVal)
                        {
                            string iStartVal = String.Format(ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[startIndx][iLoop].ToString()));
                            string iEndVal = String.Format(ReportInputs.GetPrecision, iValue);
                            if (AlarmDataTable.Rows.Count > 3)
                            {
                                iStartVal = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), double.Parse(BatchAlarmDataTable.Rows[startIndx][iLoop].ToString()));
                                iEndVal = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), iValue);
                            }

                            // Row times must match DATE_TIME_FORMAT exactly under the invariant
                            // culture, or ParseExact throws.
                            DateTime DT1 = DateTime.ParseExact(BatchAlarmDataTable.Rows[startIndx][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            DateTime DT2 = DateTime.ParseExact(BatchAlarmDataTable.Rows[index][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                            TimeSpan Result = DT2.Subtract(DT1);

                            // Writes twelve cells, i.e. two full six-column rows: on time and
                            // start value, then off time, end value and duration.
                            ReportFormat.createCell(tableAlarm, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, DT1.ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, iStartVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                            ReportFormat.createCell(tableAlarm, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                            ReportFormat.createCell(tableAlarm, "Alarm Off : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, DT2.ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, iEndVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                            ReportFormat.createCell(tableAlarm, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                            ReportFormat.createCell(tableAlarm, (Result.Days).ToString() + " dd " + (Result.Hours).ToString() + " hr " + (Result.Minutes).ToString() + " mn " + (Result.Seconds).ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);

                            Total_Alarm_Timespan += DT2.Subtract(DT1);
                            // Clearing both flags lets the next out-of-limit row start a new run
                            // with its own startIndx.
                            IsFirstVal = false;
                            IsSecondVal = false;
                        }
                    }
                    // A run still open after the last row has no in-limit row to close it. The
                    // batch stop time is used as the off time, and the last row's value as the off
                    // value.
                    if (IsFirstVal && !IsSecondVal)
                    {
                        string iStartVal = String.Format(ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[startIndx][iLoop].ToString()));
                        string iEndVal = String.Format(ReportInputs.GetPrecision, double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][iLoop].ToString()));
                        if (AlarmDataTable.Rows.Count > 3)
                        {
                            iStartVal = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), double.Parse(BatchAlarmDataTable.Rows[startIndx][iLoop].ToString()));
                            iEndVal = String.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][iLoop - 1].ToString())), double.Parse(BatchAlarmDataTable.Rows[BatchAlarmDataTable.Rows.Count - 1][iLoop].ToString()));
                        }

                        DateTime DT1 = DateTime.ParseExact(BatchAlarmDataTable.Rows[startIndx][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        // BatchStopTime is taken as a tick count for the DateTime constructor.
                        DateTime DT2 = new DateTime(BatchInfo.BatchStopTime);
                        TimeSpan Result = DT2.Subtract(DT1);

                        ReportFormat.createCell(tableAlarm, "Alarm On : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, DateTime.ParseExact(BatchAlarmDataTable.Rows[startIndx][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, iStartVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                        ReportFormat.createCell(tableAlarm, "", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                        ReportFormat.createCell(tableAlarm, "Alarm Off : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, new DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture), false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                        ReportFormat.createCell(tableAlarm, "Value : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, iEndVal, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10, 1);
                        ReportFormat.createCell(tableAlarm, "Total Time : ", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                        ReportFormat.createCell(tableAlarm, (Result.Days).ToString() + " dd " + (Result.Hours).ToString() + " hr " + (Result.Minutes).ToString() + " mn " + (Result.Seconds).ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT, default(Color?), 0, 0, 5, 10f);
                        Total_Alarm_Timespan += DT2.Subtract(DT1);
                    }
                }
                
                // A combined report adds the table without a chapter heading; otherwise it is
                // wrapped in the unnumbered chapter and section.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(tableAlarm);
                }
                else
                {
                    Sub1_Section1.Add(tableAlarm);
                    document.Add(_chapter1);
                }
            }
            catch (Exception ex)
            {
                ReportLogger.Write("AlarmReport_PDF_Format_3 @ Generate() Exception : " + ex.ToString());
            }
        }
    }
}
