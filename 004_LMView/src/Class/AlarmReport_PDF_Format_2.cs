/*
 * Builds a PDF alarm summary with iText. For each device whose channels appear in
 * BatchAlarmDataTable it writes a temperature table and, for products other than the two
 * temperature-only codes, a humidity table. Each table has one row per configured alarm, giving
 * its number, type, event kind, total active time, first trigger, occurrence count and status.
 * Generate sets the page through SetMargins, walks the channel columns, and takes each device's
 * tagged records from its LMDevice entry in lstEnabledDevices. CalculateTotalTime pairs set and
 * reset records to get active time. All tables go into one unnumbered chapter that is added to the
 * document at the end, and only records inside dtFilterMinDateTime to dtFilterMaxDateTime are
 * counted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AuditTrail;
using GraphicsUtility;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;

namespace LMView.Class
{
    class AlarmReport_PDF_Format_2 : AlarmReport
    {
        /// <summary>
        /// Switches the document to A4 portrait margins and, for a combined report, writes the
        /// report name as a heading. It must run before any table is added, so that the tables are
        /// laid out with these settings.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Width and height are read before the switch to A4, so each margin is a fraction of
            // the page size the document had on entry. PORTRAIT_PAGE_MARGINS holds one fraction
            // per side, picked by the *_MARGIN_INDEX constants.
            float pgwidth = document.PageSize.Width;
            float pgheight = document.PageSize.Height;

            // In iText, page size and margin changes take effect from the next page the document
            // starts, not the current one.
            document.SetPageSize(iTextSharp.text.PageSize.A4);
            document.SetMargins(pgwidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                pgwidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                pgheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                pgheight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // Only a combined report gets the centred report name, padded by blank paragraphs,
            // ahead of its tables.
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
            // Any exception is only logged, and _chapter1 is then never added, so a failure in any
            // device drops every alarm table of this report. Examples are a device serial with no
            // match in lstEnabledDevices, or a bad column index.
            try
            {
                ReportLogger.Write("Alarm_PDF_Format_2 @ Generate() ------------------------ ");

                //Setting report margins
                SetMargins(document);

                Paragraph _paragraph = new Paragraph("  ");
                // All device sections hang off this one chapter. NumberDepth 0 makes iText print
                // no chapter or section numbers in the headings.
                Chapter _chapter1 = new Chapter("", 1);
                _chapter1.NumberDepth = 0;

                // With no enabled devices, no section is created, but the empty chapter is still
                // added at the end.
                if (lstEnabledDevices != null && lstEnabledDevices.Count > 0)
                {
                    // Holds the device of the previous column. Consecutive channel columns of one
                    // device therefore yield one set of tables: devices D1, D1, D2 in columns 1 to
                    // 3 give tables at columns 1 and 3 only.
                    string strDevice = "";
                    // Shared by the temperature and humidity tables. Its seven entries match the
                    // seven-column PdfPTable, and every alarm row below writes exactly seven
                    // cells.
                    string[] headerArray = new string[] {   "Alarm No.",
                                                            "Alarm Type",
                                                            "Event Type",
                                                            "Total Time",
                                                            "First Triggered\ntime",
                                                            "No. of Occurences",
                                                            "Alarm Status"};

                    // Column 0 of BatchAlarmDataTable is not a channel. The channel data for batch
                    // column n is read from ChannelDataTable column n - 1.
                    for (int iLoop = 1; iLoop < BatchAlarmDataTable.Columns.Count; iLoop++)
                    {
                        string sDeviceName = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][iLoop - 1].ToString();
                        // Matches the device by serial number. FirstOrDefault yields null when no
                        // enabled device has that serial.
                        LMDevice objLmDevice = lstEnabledDevices.Where(x => x.SerialNumber == sDeviceName).FirstOrDefault();
                        if (sDeviceName != strDevice)
                        {
                            strDevice = sDeviceName;

                            //Heading of Device Type
                            Paragraph pSub1Topic1 = new Paragraph((sDeviceName + " - Temperature:"), ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT);
                            // Depth 0 keeps the section heading unnumbered, in line with the
                            // chapter's NumberDepth.
                            Section pSub1Section1 = _chapter1.AddSection(pSub1Topic1, 0);

                            PdfPTable tableAlarmtemp;
                            // Build table
                            tableAlarmtemp = new PdfPTable(7);
                            // Table spans 95 percent of the width between the margins and is
                            // centred, with 3 points of space above it.
                            tableAlarmtemp.WidthPercentage = 95;
                            tableAlarmtemp.HorizontalAlignment = Element.ALIGN_CENTER;
                            tableAlarmtemp.SpacingBefore = 3f;

                            ReportFormat.createTableHeaders(tableAlarmtemp, headerArray);

                            // Records of the alarm 1 to 4 set and reset types pass this filter at
                            // any time, while other records pass only inside the filter window.
                            List<BatchData> lstBatchDataTaggedData = 
                                new List<BatchData>(objLmDevice.TaggedData1
                                                               .Where(x => (x.GetDataType() == BatchData.enumDataType.ALARM_1SET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_2SET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_3SET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_4SET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_1RESET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_2RESET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_3RESET ||
                                                                           x.GetDataType() == BatchData.enumDataType.ALARM_4RESET)
                                                                            ? true : (x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime))
                                                               );

                            // This second pass applies the filter window to every record, so all
                            // counts, first triggers and totals below use only events between
                            // dtFilterMinDateTime and dtFilterMaxDateTime.
                            lstBatchDataTaggedData = new List<BatchData>(lstBatchDataTaggedData
                                                               .Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime));
                            //Row
                            foreach (AlarmConfiguration alarmInfo in TempAlarmInfo)
                            {
                                // The set tag of a temperature alarm is "A" followed by its alarm
                                // number, e.g. alarm 3 gives "A3". CalculateTotalTime builds the
                                // same tag, plus the matching "B" reset tag.
                                string strAlarmTag = "A" + alarmInfo.getAlarmNo().ToString();

                                // Counts only set records, so the occurrence column is the number
                                // of times the alarm was raised in the window; "B" reset records
                                // are not counted.
                                int iCount = lstBatchDataTaggedData.Where(x => x.TagValue == strAlarmTag).Count();
                                BatchData FirstTriggerTime = null;
                                // When the window holds no records, FirstTriggerTime stays null
                                // and the cell shows "-". The earliest matching record by DataTime
                                // is used otherwise.
                                if(lstBatchDataTaggedData.Count >0)
                                {
                                    FirstTriggerTime = lstBatchDataTaggedData
                                                            .Where(x => x.TagValue == strAlarmTag)
                                                            .OrderBy(y => y.DataTime)
                                                            .FirstOrDefault();
                                }
                                string sFirstTriggerTime = FirstTriggerTime == null ? "-" : FirstTriggerTime.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT);

                                // The list passed in is already limited to the window, so only set
                                // and reset pairs inside it are summed.
                                TimeSpan timSpan = CalculateTotalTime(lstBatchDataTaggedData, alarmInfo, true, objLmDevice);

                                ReportFormat.createCell(tableAlarmtemp, strAlarmTag, false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                ReportFormat.createCell(tableAlarmtemp, ((alarmInfo.getAlarmType() == 0) ? "High" : "Low"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                ReportFormat.createCell(tableAlarmtemp, ((alarmInfo.getEventType() == 0) ? "Single" : "Cumulative"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                // Shows the span as days, hours, minutes and seconds. For example,
                                // 1 day 2:03:04 prints "1 dd 2 hr 3 mn 4 sc". Fractions of a
                                // second are dropped.
                                ReportFormat.createCell(tableAlarmtemp, (timSpan.Days).ToString() + " dd " + (timSpan.Hours).ToString() + " hr " + (timSpan.Minutes).ToString() + " mn " + (timSpan.Seconds).ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                ReportFormat.createCell(tableAlarmtemp, sFirstTriggerTime, false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                ReportFormat.createCell(tableAlarmtemp, iCount.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                // The status is "Alarm" if the alarm was raised at least once in
                                // the window, even if it was reset later, and "OK" otherwise.
                                ReportFormat.createCell(tableAlarmtemp, ((iCount > 0) ? "Alarm" : "OK"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                
                            }

                            // Add section to Report
                            pSub1Section1.Add(tableAlarmtemp);


                            //Humidity is not applicable for Temp Products.
                            if (objLmDevice.ProductCode == Constants.PQS_TEMP_PRODUCT_CODE || objLmDevice.ProductCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
                            {
                                // Skips the humidity table for temperature-only products and moves
                                // on to the next channel column.
                                continue;
                            }
                            else
                            {
                                // A humidity section is created only when humidity alarm
                                // configurations exist. Otherwise nothing further is written for
                                // this device.
                                if (RHAlarmInfo != null && RHAlarmInfo.Count > 0)
                                {

                                    //Heading of Device Type
                                    Paragraph pSub1Topic2 = new Paragraph((sDeviceName + " - Humidity:"), ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT);
                                    Section pSub1Section2 = _chapter1.AddSection(pSub1Topic2, 0);

                                    PdfPTable tableAlarmHumi;
                                    // Build table
                                    tableAlarmHumi = new PdfPTable(7);
                                    tableAlarmHumi.WidthPercentage = 95;
                                    tableAlarmHumi.HorizontalAlignment = Element.ALIGN_CENTER;
                                    tableAlarmHumi.SpacingBefore = 3f;

                                    ReportFormat.createTableHeaders(tableAlarmHumi, headerArray);

                                    // Same two-pass filter as the temperature list, but for alarm
                                    // types 5 to 8. As before, the second pass leaves only records
                                    // inside the window.
                                    List<BatchData> lstBatchDataTaggedData1 =
                                        new List<BatchData>(objLmDevice.TaggedData1
                                                                       .Where(x => (x.GetDataType() == BatchData.enumDataType.ALARM_5SET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_6SET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_7SET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_8SET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_5RESET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_6RESET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_7RESET ||
                                                                                   x.GetDataType() == BatchData.enumDataType.ALARM_8RESET)
                                                                                    ? true : (x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime))
                                                                       );

                                    lstBatchDataTaggedData1 = new List<BatchData>(lstBatchDataTaggedData1
                                                                       .Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime));
                                    //Row
                                    foreach (AlarmConfiguration alarmRHInfo in RHAlarmInfo)
                                    {
                                        // Humidity alarms use tags shifted by 4, so humidity alarm
                                        // 1 appears as "A5" and humidity alarm 4 as "A8".
                                        int iTagNumber = alarmRHInfo.getAlarmNo() + 4;
                                        string strAlarmTag = "A" + iTagNumber.ToString();
                                        int iCount = lstBatchDataTaggedData1.Where(x => x.TagValue == strAlarmTag).Count();

                                        string sFirstTriggerTime = "-";
                                        BatchData FirstTriggerTime = null;
                                        if (lstBatchDataTaggedData1.Count > 0)
                                        {
                                            FirstTriggerTime = lstBatchDataTaggedData1.Where(x => x.TagValue == strAlarmTag).OrderBy(y => y.DataTime).FirstOrDefault();
                                        }
                                        sFirstTriggerTime = FirstTriggerTime == null ? "-" : FirstTriggerTime.DataTime.ToString(ReportConstants.DATE_TIME_FORMAT);

                                        // Passing false makes CalculateTotalTime apply the same +4
                                        // shift, so the total time matches this row's tag.
                                        TimeSpan timSpan1 = CalculateTotalTime(lstBatchDataTaggedData1, alarmRHInfo, false, objLmDevice);

                                        ReportFormat.createCell(tableAlarmHumi, strAlarmTag, false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, ((alarmRHInfo.getAlarmType() == 0) ? "High" : "Low"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, ((alarmRHInfo.getEventType() == 0) ? "Single" : "Cumulative"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, timSpan1.Days.ToString() + " dd " + timSpan1.Hours.ToString() + " hr " + timSpan1.Minutes.ToString() + " mn " + timSpan1.Seconds.ToString() + " sc", false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, sFirstTriggerTime, false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, iCount.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                        ReportFormat.createCell(tableAlarmHumi, ((iCount > 0) ? "Alarm" : "OK"), false, ReportConstants.DATA_TABLE_TEXT_FONT);
                                    }

                                    // Add section to Report
                                    pSub1Section2.Add(tableAlarmHumi);

                                }
                            }
                        }
                    }
                }

                // Added once, after all devices, so every section lands in the document together.
                document.Add(_chapter1);

            }
            catch (Exception e)
            {
                ReportLogger.Write("SummaryReport_PDF_Format_2 @ Generate() Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// Sums how long one alarm was active. Set events (A tag) and reset events (B tag) are each
        /// sorted by time, and each set is paired with the next unused reset not before it. For example, sets at
        /// 10:00 and 12:00, one reset at 10:30 and a last sample at 13:00 give 30 mn plus 60 mn, 1
        /// hr 30 mn.
        /// </summary>
        private TimeSpan CalculateTotalTime(List<BatchData> lstTaggedData, AlarmConfiguration alarmInfo, bool isTemp, LMDevice objLmDevice)
        {
            try
            {
                string strAlarmSetTagValue = "";
                string strAlarmResetTagValue = "";
                // Picks the tag pair for this alarm. For temperature the alarm number is used as
                // is; for humidity it is shifted by 4, so humidity alarm 2 is set by "A6" and
                // reset by "B6".
                if (isTemp)
                {
                    strAlarmSetTagValue = "A" + alarmInfo.getAlarmNo().ToString();
                    strAlarmResetTagValue = "B" + alarmInfo.getAlarmNo().ToString();
                }
                else
                {
                    int iTagNumber = alarmInfo.getAlarmNo() + 4;
                    strAlarmSetTagValue = "A" + iTagNumber.ToString();
                    strAlarmResetTagValue = "B" + iTagNumber.ToString();
                }

                // Both lists are sorted ascending by DataTime. Pairing then walks sets from
                // earliest to latest, and the first remaining reset is always the earliest one.
                List<BatchData> lstBatchData_AlarmSet = lstTaggedData.Where(x => x.TagValue == strAlarmSetTagValue).OrderBy(y => y.DataTime).ToList();
                List<BatchData> lstBatchData_AlarmReset = lstTaggedData.Where(x => x.TagValue == strAlarmResetTagValue).OrderBy(y => y.DataTime).ToList();

                TimeSpan timspan = new TimeSpan();

                // Each set adds exactly one span, either up to its paired reset or up to the last
                // sample in the window.
                for (int index = 0; index < lstBatchData_AlarmSet.Count; index++)
                {
                    BatchData objAlarmSet = lstBatchData_AlarmSet[index];

                    BatchData objAlarmReset = null;

                    // Resets earlier than this set close an alarm set before it and are dropped.
                    lstBatchData_AlarmReset.RemoveAll(r => r.DataTime < objAlarmSet.DataTime);
                    
                    if (lstBatchData_AlarmReset.Count > 0)
                    {
                        objAlarmReset = new BatchData();
                        objAlarmReset = lstBatchData_AlarmReset[0];
                        // Removing the used reset means it can close at most one set.
                        lstBatchData_AlarmReset.Remove(objAlarmReset);
                    }

                    // A reset at the time of its set, or no reset left, leaves the alarm open until
                    // the last batch sample in the filter window.
                    if (objAlarmReset != null && objAlarmReset.DataTime > objAlarmSet.DataTime)
                    {
                        timspan += objAlarmReset.DataTime.Subtract(objAlarmSet.DataTime);
                    }
                    else
                    {
                        // The end of an open alarm is the newest BatchData1 sample inside the
                        // filter window.
                        List<BatchData> lstBatchDataClone = new List<BatchData>(objLmDevice.BatchData1
                            .Where(y => y.DataTime >= dtFilterMinDateTime && y.DataTime <= dtFilterMaxDateTime));

                        // If no batch sample falls in the window, Max throws, and the catch below
                        // returns zero for the whole alarm.
                        DateTime dtMaxDateofList = lstBatchDataClone.Max(y => y.DataTime);
                            BatchData LastBatchData = lstBatchDataClone
                            .Where(x => x.DataTime == dtMaxDateofList).FirstOrDefault();
                        // For example, a set at 12:00 with no reset left and a last sample at
                        // 13:00 adds one hour.
                        timspan += (LastBatchData.DataTime.Subtract(objAlarmSet.DataTime));
                    }


                }

                return timspan;

            }
            catch (Exception)
            {
                // Any exception yields a zero span, and any partial sum already built is
                // discarded.
                TimeSpan timspan = new TimeSpan();
                return timspan;
            }
        }

        /// <summary>
        /// Format Data Value with precision.
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns>Value formatted with precision if value is a number or
        /// Non-Numeric string value.</returns>
        private string GetDataValue(string strValue)
        {
            // Values starting with "UNDER" or "OVER" are returned unchanged, without being parsed
            // as numbers.
            if (strValue.StartsWith("UNDER") || strValue.StartsWith("OVER")) return strValue;

            // Any other text must parse as a double, or double.Parse throws. The number is then
            // formatted with the report's precision format string.
            return String.Format(ReportInputs.GetPrecision, double.Parse(strValue));
        }
    }
}
