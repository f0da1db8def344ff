/*
 * Builds the opening chapter of a PDF report with iTextSharp. It holds the report title and
 * company name, then sections for optional additional information, batch details, temperature and
 * humidity alarm tables, a data logger table, a summary of the logged data points inside the
 * filter window, and a closing note. Generate assembles everything into one Chapter and hands it
 * to the document only at the very end. A failure at any earlier step is logged and the chapter is
 * not added. The data it prints, such as batch, alarm, device and logged records, comes from
 * members this class reads but does not declare here.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LMView.Class
{
    /// <summary>
    /// Report format that overrides Generate to write its front chapter. SetMargins is a separate
    /// helper that switches the page to landscape A4.
    /// </summary>
    class TitleReport_PDF_Format_2:TitleReport
    {

        /// <summary>
        /// Turns the page to landscape A4, about 842 by 595 points, and sets each margin as a
        /// fraction of a page dimension. For example, a fraction of 0.05 gives side margins of
        /// about 42 points.
        /// </summary>
        private void SetMargins(iTextSharp.text.Document document)
        {

            document.SetPageSize(PageSize.A4.Rotate());
            float fPageWidth = document.PageSize.Width;
            float fPageHeight = document.PageSize.Height;
            // Left and right margins are both taken from the fraction at RIGHT_MARGIN_INDEX, so
            // they come out equal. Top and bottom are scaled by the page height rather than the
            // width.
            document.SetMargins(fPageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], fPageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], fPageHeight * Margins[ReportConstants.TOP_MARGIN_INDEX], fPageHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);
        }

        /// <summary>
        /// Content is added in a fixed order, so sections appear in the PDF in the order they are
        /// created here. Every section is attached to chapter1 and reaches the document only
        /// through the final document.Add.
        /// </summary>
        internal override void Generate(iTextSharp.text.Document document)
        {
      
            try
            {
              
                Paragraph tileTxt = new Paragraph(ReportInputs.ReportTitle, ReportConstants.REPORT_TITLE_FONT);      // Set Report Title
                tileTxt.SetAlignment("CENTER");

                // NumberDepth 0 stops iText from printing a "1." number in front of the chapter
                // title.
                Chapter chapter1 = new Chapter(tileTxt, 1);
                chapter1.NumberDepth = 0;

                Paragraph cmpnyTxt = new Paragraph(ReportInputs.CompanyName,  ReportConstants.REPORT_SUB_TITLE_FONT);      // Set CompanyName
                cmpnyTxt.SetAlignment("CENTER");
                chapter1.Add(cmpnyTxt);
                // This two-space paragraph serves as a reusable spacer and is added to many
                // sections below to leave a blank line.
                Paragraph blankTxtCmptyName = new Paragraph("  ");                                        // Set Blank line for Space
                chapter1.Add(blankTxtCmptyName);


                // An empty string skips the additional information section entirely.
                if (ReportInputs.AdditionalInformation != "")
                {
                    //*** SetAdditionalInformation
                    Paragraph additionalInformationPageTtile = new Paragraph(ReportInputs.AdditionalInformation, ReportConstants.TITLE_PAGE_TEXT_FONT);
                    // Passing 0 as the number depth keeps section titles unnumbered. The same is
                    // done for every section below.
                    Section additionalInformationPageSection = chapter1.AddSection(additionalInformationPageTtile, 0);
                    blankTxtCmptyName = new Paragraph("  ");                                         
                    additionalInformationPageSection.Add(blankTxtCmptyName);
                    
                }
                // The batch start and stop values are read as tick counts by the DateTime
                // constructor.
                DateTime startDate = new DateTime(BatchInfo.BatchStartTime);
                DateTime lastDate = new DateTime(BatchInfo.BatchStopTime);
                
                // Invariant culture keeps the date separators and digits the same whatever the
                // machine's regional settings. Both strings are built even when the batch section
                // is turned off.
                String strStartdate = startDate.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                String strLastdate = lastDate.ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                if (ReportInputs.IsBatchInfoInReport)
                {

                    //***Batch/Test Details :
                    Paragraph batchInfoTitle = new Paragraph("Batch/Test Details :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section batchInfoSection = chapter1.AddSection(batchInfoTitle, 0);
                    // Unnumbered list with a 10-point indent. It collects the batch fields and is
                    // added to the section as one block.
                    iTextSharp.text.List batchInfolist = new iTextSharp.text.List(false, 10f);
                    batchInfoSection.Add(blankTxtCmptyName);


                    Paragraph BatchField1 = new Paragraph();
                    BatchField1.Add(new Chunk(BatchInfo.Field1.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField1.Add(new Chunk(BatchInfo.Field1.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    // A field whose key is empty is formatted but left out of the list. Because
                    // Key.ToUpper runs before this check, the key has to be non-null.
                    if (BatchInfo.Field1.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField1));

                    Paragraph BatchField2 = new Paragraph();
                    BatchField2.Add(new Chunk(BatchInfo.Field2.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField2.Add(new Chunk(BatchInfo.Field2.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (BatchInfo.Field2.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField2));

                    Paragraph BatchField3 = new Paragraph();
                    BatchField3.Add(new Chunk(BatchInfo.Field3.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField3.Add(new Chunk(BatchInfo.Field3.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (BatchInfo.Field3.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField3));

                    Paragraph BatchField4 = new Paragraph();
                    BatchField4.Add(new Chunk(BatchInfo.Field4.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField4.Add(new Chunk(BatchInfo.Field4.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (BatchInfo.Field4.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField4));

                    Paragraph BatchField5 = new Paragraph();
                    BatchField5.Add(new Chunk(BatchInfo.Field5.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField5.Add(new Chunk(BatchInfo.Field5.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (BatchInfo.Field5.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField5));

                    Paragraph BatchField6 = new Paragraph();
                    BatchField6.Add(new Chunk(BatchInfo.Field6.Key.ToUpper() + " : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    BatchField6.Add(new Chunk(BatchInfo.Field6.Value, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    if (BatchInfo.Field6.Key.Length > 0) batchInfolist.Add(new ListItem(BatchField6));

                    Paragraph StartDate = new Paragraph();
                    StartDate.Add(new Chunk("START DATE AND TIME : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    StartDate.Add(new Chunk(strStartdate, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    // Start, stop and interval rows are always listed, unlike the six named
                    // fields, which depend on their keys.
                    batchInfolist.Add(new ListItem(StartDate));

                    Paragraph EndDate = new Paragraph();
                    EndDate.Add(new Chunk("STOP DATE AND TIME : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    EndDate.Add(new Chunk(strLastdate, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    batchInfolist.Add(new ListItem(EndDate));

                    Paragraph Interval = new Paragraph();
                    Interval.Add(new Chunk("INTERVAL (HH:MM:SS) : ", ReportConstants.TITLE_PAGE_SUB_TOPIC_FONT));
                    // Only the Hours, Minutes and Seconds parts are printed, each padded to two
                    // digits. For example, 3725 seconds gives 01:02:05. Whole days are dropped, so
                    // 90061 seconds also prints as 01:01:01.
                    string strInterval = string.Format("{0,0:00}:{1,0:00}:{2,0:00}", TimeSpan.FromSeconds(BatchInfo.StoreInterval).Hours, TimeSpan.FromSeconds(BatchInfo.StoreInterval).Minutes, TimeSpan.FromSeconds(BatchInfo.StoreInterval).Seconds);
                    Interval.Add(new Chunk(strInterval, ReportConstants.TITLE_PAGE_TEXT_FONT));
                    batchInfolist.Add(new ListItem(Interval));

                    batchInfoSection.Add(batchInfolist);
                    batchInfoSection.Add(blankTxtCmptyName);
                    // Two spacers leave a double gap before the next section.
                    batchInfoSection.Add(blankTxtCmptyName);
                }

                //Temperature Alarm Config  
                int nColumns = 5;
                // Five headers to match nColumns. The humidity table reuses nColumns, so both
                // header arrays must keep five entries.
                string[] strHeaders = new string[] { "Alarm No.", "Alarm Type", "Event Type", "Set Point(C)", "Delay(hr:mm)" };

                Paragraph tempAlarmTitle = new Paragraph("Temperature Alarm Config :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                // The temperature alarm section is always created, even with no alarms configured.
                // In that case only the header row is printed.
                Section tempalarmSection = chapter1.AddSection(tempAlarmTitle, 0);
                tempalarmSection.Add(blankTxtCmptyName);


                PdfPTable tempalarmTable = new PdfPTable(nColumns);
                tempalarmTable.WidthPercentage = 70f;
                // A HorizontalAlignment of 1 centres the table. Together with 70 percent width,
                // this leaves equal space on both sides.
                tempalarmTable.HorizontalAlignment = 1;
                tempalarmTable.SpacingBefore = 3f;

                ReportFormat.createTableHeaders(tempalarmTable, strHeaders);

                // Data
                foreach (AlarmConfiguration alarm in TempAlarmInfo)
                {
                    // Alarm numbers get an "A" prefix, so alarm 2 prints as A2.
                    ReportFormat.createCell(tempalarmTable, "A" + alarm.getAlarmNo().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    // Only 0 maps to High. Every other value, not just 1, prints as Low. Event
                    // type on the next line follows the same rule: 0 is Single, anything else is
                    // Cumulative.
                    ReportFormat.createCell(tempalarmTable, alarm.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    ReportFormat.createCell(tempalarmTable, alarm.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    ReportFormat.createCell(tempalarmTable, alarm.getSetPoint().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    // Minutes are not zero-padded, so a delay of 1 hour 5 minutes prints as 1:5.
                    ReportFormat.createCell(tempalarmTable, alarm.getAlarmDelayHR().ToString() + ":" + alarm.getAlarmDelayMN().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                }

                tempalarmSection.Add(tempalarmTable);


                //Humidity Alarm Config  
                string[] strRHAlarmheaders = { "Alarm No.", "Alarm Type", "Event Type", "Set Point(%RH)", "Delay(hr:mm)" };

                //model type (product code)
                if (DeviceInfo != null && DeviceInfo.Count > 0)
                {
                    // Humidity alarms are shown unless every logger is temperature-only.
                    if (DeviceInfo.TrueForAll(d => Constants.IsTemperatureOnlyProduct(d.ProductCode)))
                    {
                    }
                    else {
                        // Even when some logger reports humidity, the section appears only if
                        // humidity alarms exist.
                        if (RHAlarmInfo != null && RHAlarmInfo.Count > 0)
                        {
                            Paragraph tempRHTitle = new Paragraph("Humidity Alarm Config :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                            Section tempRHSection = chapter1.AddSection(tempRHTitle, 0);
                            tempRHSection.Add(blankTxtCmptyName);


                            PdfPTable tempRHTable = new PdfPTable(nColumns);
                            tempRHTable.WidthPercentage = 70f;
                            tempRHTable.HorizontalAlignment = 1;
                            tempRHTable.SpacingBefore = 3f;

                            ReportFormat.createTableHeaders(tempRHTable, strRHAlarmheaders);

                            // Data
                            foreach (AlarmConfiguration alarm in RHAlarmInfo)
                            {
                                // Humidity alarm numbers are shifted up by four. Humidity alarm 1
                                // prints as A5, which follows the A-numbers of the temperature
                                // table.
                                int lAlarmNumber = (alarm.getAlarmNo() + 4);
                                ReportFormat.createCell(tempRHTable, "A" + lAlarmNumber.ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(tempRHTable, alarm.getAlarmType() == 0 ? "High" : "Low", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(tempRHTable, alarm.getEventType() == 0 ? "Single" : "Cumulative", false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(tempRHTable, alarm.getSetPoint().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                                ReportFormat.createCell(tempRHTable, alarm.getAlarmDelayHR().ToString() + ":" + alarm.getAlarmDelayMN().ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                            }

                            tempRHSection.Add(tempRHTable);

                        }
                    }

                    
                }

                // The data logger section is printed only when requested and at least one device
                // is listed.
                if (ReportInputs.IsDeviceInfoInReport && DeviceInfo.Count > 0)
                {
                    //***Data logger Details :
                    Paragraph deviceInfoTitle = new Paragraph("Data Logger Details :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                    Section deviceInfoSection = chapter1.AddSection(deviceInfoTitle, 0);
                    iTextSharp.text.List deviceInfolist = new iTextSharp.text.List(false, 10f);
                    deviceInfoSection.Add(blankTxtCmptyName);

                    int nDevices = DeviceInfo.Count + 1;
                    int nDeviceColumns = 3;
                    PdfPTable table = new PdfPTable(nDeviceColumns);
                    table.WidthPercentage = 60f;
                    table.HorizontalAlignment = 1;
                    table.SpacingBefore = 3f;

                    string[] strDHeaders = new string[] {"Sr.No." ,"Serial Number", "ID Name"};

                    // Three headers for the three columns: running number, serial number and ID
                    // name.
                    ReportFormat.createTableHeaders(table, strDHeaders);

                    // Data
                    int nIndex = 1;
                    foreach (DeviceInfo device in DeviceInfo)
                    {
                        // The post-increment prints 1 for the first device, 2 for the next, and so
                        // on.
                        ReportFormat.createCell(table, (nIndex++).ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                        ReportFormat.createCell(table, device.SerialNumber, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                        ReportFormat.createCell(table, device.DeviceName, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 1, 1, 5, 10f, 3f);
                    }

                    deviceInfoSection.Add(table);
                }

                // The summary works on a new list holding the same records as lstBatchData1.
                var lstBatchData2 = new List<BatchData>(lstBatchData1);

                // Keeps records whose time lies inside the filter window, with both ends included.
                // Sorting ascending makes index 0 the earliest record and the last index the
                // latest one.
                List<BatchData> lstFilteredBatchDatas2 = lstBatchData2
                                              .Where(x => x.DataTime >= dtFilterMinDateTime && x.DataTime <= dtFilterMaxDateTime)
                                              .OrderBy(x => x.DataTime).ToList();
                // The inner try keeps a summary failure from losing the whole chapter. For
                // instance, when no record falls in the window, indexing the empty list at [0]
                // throws. The section title is already added, but the table is not, and the note
                // and chapter are still written.
                try { 
                /*******DATA SUMMARY*************/

                Paragraph dataSummaryTitle = new Paragraph("Logged Data Summary :", ReportConstants.TITLE_PAGE_TOPIC_FONT);
                // The section is attached before the table is built, so its title survives even if
                // the code below throws.
                Section dataSummarySection = chapter1.AddSection(dataSummaryTitle, 0);

                //***Logged data summary*************** 

                string[] strDataSumHeaders = new string[] {"Data Points", "Starting Time", "Last Record Time" };

                PdfPTable dataSumTable = new PdfPTable(3);
                dataSumTable.WidthPercentage = 65f;
                dataSumTable.HorizontalAlignment = 1;
                dataSumTable.SpacingBefore = 15f;

                ReportFormat.createTableHeaders(dataSumTable, strDataSumHeaders);
                    // The first cell is the number of records inside the filter window, not the
                    // total logged.
                    ReportFormat.createCell(dataSumTable, (lstFilteredBatchDatas2.Count).ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                // These times are formatted without the invariant culture, so they follow the
                // current culture, unlike the batch dates above.
                ReportFormat.createCell(dataSumTable, lstFilteredBatchDatas2[0].DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);
                ReportFormat.createCell(dataSumTable, lstFilteredBatchDatas2[lstFilteredBatchDatas2.Count - 1].DataTime.ToString(ReportConstants.DATE_TIME_FORMAT), false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 1f);

                dataSummarySection.Add(dataSumTable);

                dataSummarySection.Add(blankTxtCmptyName);
                }
                catch (Exception e)
                {
                    // The exception is only logged, and generation continues with the note.
                    Logger.Log("PDFReport @ SetTittle DataSummary Exception : " + e.ToString());
                }
                finally
                {
                    // Clearing the two list references runs whether or not the summary succeeded.
                    lstBatchData2 = null;
                    lstFilteredBatchDatas2 = null;
                    
                }
                // The note is added to the chapter after all sections, so it follows them at the
                // end of the chapter.
                Paragraph noteTxt = new Paragraph("Note: Irrespective of Unit(s) selected for report, Configuration is always reported in Deg C for Temperature and %RH for humidity.", ReportConstants.DATA_TABLE_TEXT_FONT);
                chapter1.Add(noteTxt);

                // Nothing built above reaches the PDF until this line. An exception before it
                // leaves the document without this chapter.
                document.Add(chapter1);
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller carries on with a document
                // that lacks the title chapter.
                Logger.Log("PDFReport @ SetTittle Exception : " + e.ToString());
            }
        }

    }
}
