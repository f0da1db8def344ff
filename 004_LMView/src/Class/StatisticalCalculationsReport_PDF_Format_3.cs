/*
 * Builds the same eleven-column per-record statistics table, but can page it by hand. When the
 * report is standalone and uses a fixed header, the table is written to the document in chunks.
 * After each chunk the data rows are cleared, and SetMargins starts a new page, choosing portrait
 * or landscape again. Each chunk's size comes from a record budget, which is cut by two for every
 * date band. Otherwise the whole table is written once at the end. Exceptions are logged rather
 * than passed to the caller.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

using ConfigParams = LMView.Class.ReportConstants;

namespace LMView.Class
{
    /// <summary>
    /// Derives from StatisticalCalculationsReport. It supplies the Document-based Generate, along
    /// with the page setup and paging rules it uses.
    /// </summary>
    class StatisticalCalculationsReport_PDF_Format_3 : StatisticalCalculationsReport
    {
        /// <summary>
        /// The starting value is replaced by 45 or 75 in SetMargins, which Generate calls before it
        /// reads this field.
        /// </summary>
        private int maxRecordPerPage = ConfigParams.MAX_RECORDS_PER_PAGE;

        /// <summary>
        /// function to set page margin and size in case of landscape
        /// </summary>
        /// <param name="document"></param>
        private void SetMargins(Document document)
        {

            // Width and height are read before SetPageSize runs, so the margins are fractions of
            // the page size in effect before the switch.
            float iwidth = document.PageSize.Width;
            float iheight = document.PageSize.Height;

            // The count includes column 0, which holds the timestamp. Tables wider than the
            // portrait limit go landscape with 45 records per page; the rest stay portrait with
            // 75.
            if (BatchDataTable.Columns.Count > ConfigParams.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
            maxRecordPerPage = 45;
                // iText applies a new page size from the next page, which is why standalone mode
                // calls NewPage below.
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(iwidth * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.LEFT_MARGIN_INDEX],
                                        iwidth * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.RIGHT_MARGIN_INDEX],
                                   iheight * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.TOP_MARGIN_INDEX],
                                      iheight * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 75;
                document.SetPageSize(PageSize.A4); // switch to portrait mode
                document.SetMargins(iwidth * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.LEFT_MARGIN_INDEX],
                                        iwidth * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.RIGHT_MARGIN_INDEX],
                                   iheight * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.TOP_MARGIN_INDEX],
                                      iheight * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.BOTTOM_MARGIN_INDEX]);
            }
            // Combined reports get a centred title instead of a page break, so they stay on the
            // current page.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph para = new Paragraph(ReportName, ConfigParams.TITLE_PAGE_TOPIC_FONT);
                para.SetAlignment("CENTER");
                document.Add(para);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                // Starting a page here makes the size and margins just set apply to the table that
                // follows.
                document.NewPage();
                document.Add(new Paragraph(""));
            }

        }

        /// <summary>
        /// The fields set by SetMargins and the local counters below work together.
        /// currentrecorcount counts records in the current chunk, currentmaxrecord is that chunk's
        /// budget, and firstpage_or_header forces a band at the start of each chunk.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);
                iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);
                chapter.NumberDepth = 0;
                iTextSharp.text.Section section = chapter.AddSection("", 0);

                int ndrow = BatchDataTable.Rows.Count;

                // Each record adds exactly this many cells: the time, nine statistics and the
                // cycle time. The band's Colspan uses the same count.
                int ndCol = 11;
                //create table object
                PdfPTable datatable = new PdfPTable(ndCol);
                datatable.WidthPercentage = 98;
                datatable.HorizontalAlignment = Element.ALIGN_CENTER;
                datatable.SpacingBefore = 3f;
                // Header row 0 is kept when body rows are deleted after a flush, so every chunk
                // starts with the column headings.
                datatable.HeaderRows = 1;
                //create table headers

                string[] tableHeaders = new string[] { "Time", "Minimum", "Min Channel", "Maximum", "Max Channel", 
                                                        "Max-Min", "Average","Std. Dev.", "Max-Avg", 
                                                        "Avg-Min", "Cycle Time"};

                ReportFormat.createTableHeaders(datatable, tableHeaders);
                
               DateTime timestamp = new DateTime();

                // -1 matches no day number, so the first record always gets a band.
                int bannerDay = -1;

                BatchRecordStatistics BatchRecordStats = new BatchRecordStatistics(
                                                            BatchDataTable, ChannelDataTable, SelectedChannels);

                // The budget starts at the per-page record count and is reduced by two for each
                // band added to the chunk.
                int currentmaxrecord = maxRecordPerPage; 
                int currentrecorcount = 0; 
                // Both values are overwritten in each record before they are read.
                double MaximumValue = Double.MinValue;
                double MinimumValue = Double.MaxValue;
                // True at the start and again after each flush, so every chunk, and therefore
                // every page in paged mode, opens with a date band.
                bool firstpage_or_header = true;
                

                //Generate record for each time interval
                for (int irow = 0; irow < ndrow; irow++)
                {
                    // The count is raised before the record is written, so it includes the current
                    // record when the flush check runs.
                    currentrecorcount++;
                    
                    timestamp = DateTime.ParseExact(
                   BatchDataTable.Rows[irow][0].ToString(),
                   ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string strTimestamp = null;


                    // A band is added on a date change or at the start of a chunk.
                    if ((int)(timestamp.Ticks / TimeSpan.TicksPerDay) != bannerDay || firstpage_or_header)
                    {

                        // The band shows the date in DATE_STAMP_FORMAT under the invariant
                        // culture, LightGray and centred across all columns.
                        strTimestamp = timestamp.ToString(ConfigParams.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                        Chunk chunk = new Chunk(strTimestamp, ConfigParams.DATA_TABLE_HEADER_FONT);
                        Phrase headphrase = new Phrase(chunk);
                        PdfPCell cell = new PdfPCell(headphrase);
                        cell.BackgroundColor = new iTextSharp.text.BaseColor(
                                  System.Drawing.Color.LightGray.R,
                                  System.Drawing.Color.LightGray.G,
                                  System.Drawing.Color.LightGray.B);
                        cell.Border = Rectangle.NO_BORDER;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.Colspan = ndCol;
                        datatable.AddCell(cell);

                        bannerDay = (int)(timestamp.Ticks / TimeSpan.TicksPerDay);
                        // Each band costs two records of budget. Example in portrait: 75 drops to
                        // 73 for the band opening the chunk, and to 71 if the date changes
                        // mid-chunk. The chunk is then flushed when the count reaches 71.
                        currentmaxrecord -= 2;
                    }

                    // Cleared after the first record of a chunk, so later bands come only from a
                    // date change.
                    firstpage_or_header = false;
                    
                    // Time of day in TIME_STAMP_FORMAT. No culture is given, so the current
                    // culture applies.
                    strTimestamp = timestamp.ToString(ConfigParams.TIME_STAMP_FORMAT);

                    // Time Stamp.
                    ReportFormat.createCell(datatable, strTimestamp, false, ConfigParams.DATA_TABLE_TIME_STAMP_FONT,
                                          System.Drawing.Color.LightGray, 0, 1, 5, ConfigParams.REPORT_TABLE_LEADING);

                    //Compute Minimum,Maximum,Average,Standard deviaton,
                    //Max-Min,Max-Avg,Avg-Min,Cycle Time                     
                    BatchRecordStats.compute(irow);

                    // Block Cell Background color.
                    System.Drawing.Color? CellBackgroundColor = new System.Drawing.Color?(((irow + 1) % 5 == 0)
                                                                          ? ConfigParams.BLOCK_CELL_BACKGROUND
                                                                          : System.Drawing.Color.Empty);

                    //Minimum value,  channel name(s) of   minimum value channel(s)
                    //Maximum value,  channel name(s) of   maximum value channel(s), 
                    // Maximum - minimum value
                    string strValue = null; 
                    // A NaN from the statistics object prints as "--". Every numeric column below
                    // repeats this rule.
                    double value = BatchRecordStats.getMinVal(); 
                    if (!Double.IsNaN(value)) 
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                        ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                          ConfigParams.REPORT_TABLE_LEADING);

                    ReportFormat.createCell(datatable, BatchRecordStats.getMinChannelsString(), false,
                                ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);
                    // This keeps the row's minimum, even if it is NaN. NaN carries into Max-Min
                    // and Avg-Min, which then print "--".
                    MinimumValue = value; 
                    
                    value = BatchRecordStats.getMaxVal(); 
                    if (!Double.IsNaN(value)) 
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                 ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);

                    ReportFormat.createCell(datatable, BatchRecordStats.getMaxChannelsString(), false,
                                 ConfigParams.DATA_TABLE_TEXT_FONT,
                                              CellBackgroundColor, 0, 1, 5, ConfigParams.REPORT_TABLE_LEADING);

                    MaximumValue = value;
                    // Example: a minimum of 18.0 and a maximum of 19.5 give 1.5.
                    value = MaximumValue - MinimumValue;
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                        ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                                  ConfigParams.REPORT_TABLE_LEADING);

                     //Average, Std. Dev, Max-Avg, Avg-Min
                    double avgValue = BatchRecordStats.getAverage(); 
                    // The average is kept in its own variable for the Max-Avg and Avg-Min columns
                    // below.
                    if (!Double.IsNaN(avgValue)) 
                        strValue = String.Format(ReportInputs.GetPrecision, avgValue); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                        ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                                  ConfigParams.REPORT_TABLE_LEADING);

                    // Standard deviation only passes through the NaN check.
                    value = BatchRecordStats.getStdDev(); 
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                        ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                                  ConfigParams.REPORT_TABLE_LEADING);

                    // Example: a maximum of 19.5 and an average of 18.9 give 0.6.
                    value = MaximumValue - avgValue;
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);

                    // Example: an average of 18.9 and a minimum of 18.0 give 0.9.
                    value = avgValue - MinimumValue;
                    if (!Double.IsNaN(value)) 
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                                ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);

                   


                    //Cycle Time
                    timestamp = new DateTime(ndrow < 2 ? 0 : irow *
                                                             (DateTime.ParseExact(
                           BatchDataTable.Rows[1]
                           [0].ToString(),
                           ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks -
                           DateTime.ParseExact(
                           BatchDataTable.Rows[0]
                           [0].ToString(),
                           ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));

                    // Cycle time is irow times the gap between rows 0 and 1, shown as a time of
                    // day. With fewer than two rows it is zero, and Rows[1] is never read.
                    // Example: a 10-second gap makes row 6 show one minute.
                    string tempCycleTimeString = timestamp.ToString(ConfigParams.TIME_STAMP_FORMAT);
                    ReportFormat.createCell(datatable, tempCycleTimeString, false,
                                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);

                    // Hand paging happens only for standalone reports with a fixed header. Other
                    // modes leave the splitting to iText.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {
                        // A chunk is flushed when its budget is used up or when the last record
                        // has been written.
                        if (currentrecorcount >= currentmaxrecord || BatchDataTable.Rows.Count == irow + 1)
                        {
                            // This writes the header row plus the chunk's data rows onto the
                            // current page.
                            document.Add(datatable);
                            // DeleteBodyRows removes the data rows but keeps the header row, so
                            // the same table object is reused for the next chunk.
                            datatable.DeleteBodyRows();

                            // SetMargins is skipped after the last record, so no empty page is
                            // started. Otherwise it starts the next page and may switch
                            // orientation.
                            if (BatchDataTable.Rows.Count != irow + 1)
                                SetMargins(document);


                            // This reads maxRecordPerPage after SetMargins has run, so the new
                            // budget matches the orientation of the next page.
                            currentmaxrecord = maxRecordPerPage;
                            currentrecorcount = 0;
                            // Raising the flag again gives the next chunk's first record a date
                            // band, even within the same day.
                            firstpage_or_header = true;
                        }
                    }

                }

                // In these modes the table was never flushed, so it is written once here. In paged
                // mode the last flush has already written everything; with zero rows, nothing is
                // written at all.
                if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                {
                    document.Add(datatable);
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the report log, and Generate returns normally.
                // Any chunks already written stay in the document.
                ReportLogger.Write("StatisticalCalculationsReport_PDF_Format_3 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Only the Document-based overload is supported.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
