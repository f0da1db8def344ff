/*
 * Writes a summary table of raw readings: a Time column plus one column per channel. Each header
 * is built from the channel's name, tag and unit. Each value is printed with the report's
 * precision and shown in the alarm font when it lies outside the two limits held in
 * AlarmDataTable. Date bands mark day changes. In standalone fixed-header mode, rows are written
 * in chunks whose size depends on page orientation and on how many bands each chunk holds;
 * otherwise the table is written once.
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
    /// Derives from SummaryReport. It supplies the Document-based Generate, along with the page
    /// setup and paging rules it uses.
    /// </summary>
    class SummaryReport_PDF_Format_1 : SummaryReport
    {
        /// <summary>
        /// The starting value is replaced by 43 or 73 in SetMargins, which Generate calls before it
        /// reads this field.
        /// </summary>
        private int maxRecordPerPage = ConfigParams.MAX_RECORDS_PER_PAGE;
        
        /// <summary>
        /// function to set page margin and size in case of landscape
        /// </summary>
        /// <param name="document"></param>
        private void SetMargins(Document document)
        {

            // Size is read before SetPageSize, so the margins are fractions of the page size in
            // effect before the switch.
            float iwidth = document.PageSize.Width;
            float iheight = document.PageSize.Height;

            // Subtracting one leaves out the Time column, so only channel columns are compared
            // with the portrait limit.
            if (BatchDataTable.Columns.Count - 1 > ConfigParams.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(iwidth * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.LEFT_MARGIN_INDEX],
                                        iwidth * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.RIGHT_MARGIN_INDEX],
                                   iheight * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.TOP_MARGIN_INDEX],
                                      iheight * ConfigParams.LANDSCAPE_PAGE_MARGINS[ConfigParams.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4); // switch to portrait mode
                document.SetMargins(iwidth * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.LEFT_MARGIN_INDEX],
                                        iwidth * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.RIGHT_MARGIN_INDEX],
                                   iheight * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.TOP_MARGIN_INDEX],
                                      iheight * ConfigParams.PORTRAIT_PAGE_MARGINS[ConfigParams.BOTTOM_MARGIN_INDEX]);
            }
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
                // New page size and margins take effect on this new page; combined reports skip
                // the break.
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                
                SetMargins(document);

                iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);
                chapter.NumberDepth = 0;
                iTextSharp.text.Section section = chapter.AddSection("", 0);
                
                int ndrow = BatchDataTable.Rows.Count;
                
                // Column 0 is the time, and batch column j maps to column j-1 of ChannelDataTable
                // and AlarmDataTable.
                int ndCol = BatchDataTable.Columns.Count;
                //create table object
                PdfPTable datatable = new PdfPTable(ndCol);
                datatable.WidthPercentage = 98;
                datatable.HorizontalAlignment = Element.ALIGN_CENTER;
                datatable.SpacingBefore = 3f;
                datatable.HeaderRows = 1;
                //create table headers
                string[] tableHeaders = new string[ndCol];
                
                tableHeaders[0] = "Time";
                
                // Each header has three lines. For example, the name, tag and unit strings of
                // channel 1 are joined with " \n " breaks.
                for (int icol = 1; icol < ndCol; icol++)
                    tableHeaders[icol] = ChannelDataTable.Rows[ConfigParams.CHANNELDATATABLE_CHANNELNAME_INDEX]
                                        [icol - 1].ToString() + " \n "
                                        + ChannelDataTable.Rows[ConfigParams.CHANNELDATATABLE_CHANNELTAG_INDEX][icol - 1].ToString()
                                        + " \n "
                                        + ChannelDataTable.Rows[ConfigParams.CHANNELDATATABLE_CHANNELUNIT_INDEX][icol - 1].ToString();

                ReportFormat.createTableHeaders(datatable, tableHeaders);                
                
                DateTime timestamp = new DateTime();

                // -1 matches no day number, so the first record always gets a date band.
                int bannerDay = -1;

                
                
                // Record budget for the current chunk, reduced by two for each band.
                int currentmaxrecord = maxRecordPerPage;
                int currentrecorcount = 0;

                //Generate record for each time
                for (int irow = 0; irow < BatchDataTable.Rows.Count; irow++)
                {
                    // The count is raised first, so the flush check includes this record.
                    currentrecorcount++;
                    timestamp = DateTime.ParseExact(
                    BatchDataTable.Rows[irow][0].ToString(),
                    ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    
                    string strTimestamp = null;
                    

                    // Bands come only from a date change, so a chunk that starts mid-day has no
                    // band at its top.
                    if ((int)(timestamp.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                    {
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

                        // Example in portrait: a budget of 73 drops to 71 after one band, so the
                        // chunk is flushed at 71 records.
                        currentmaxrecord -= 2;
                    }

                    strTimestamp = timestamp.ToString(ConfigParams.TIME_STAMP_FORMAT);


                    // Every fifth record (irow 4, 9, 14 …) uses the block background; the others
                    // use Color.Empty for the time cell.
                    System.Drawing.Color? CellBackgroundColor = new System.Drawing.Color?(
                            ((irow + 1) % 5 == 0) ? ConfigParams.BLOCK_CELL_BACKGROUND : System.Drawing.Color.Empty);

                    // Add timestamp
                    ReportFormat.createCell(datatable, strTimestamp, false
                                                        , ConfigParams.DATA_TABLE_TIME_STAMP_FONT
                                                        , CellBackgroundColor, 0, 1, 5, 8);                    
                                        

                    //Read the values for each channel in the selected time interval
                    //set the background and font color accordingly

                    for (int icolumn = 1; icolumn < ndCol; icolumn++)
                    {

                        // The cell text is parsed as a double; non-numeric text throws
                        // FormatException, which the catch rethrows.
                        double CellDoubleValue = Double.Parse(
                                       BatchDataTable.Rows[irow][icolumn].ToString());
                        
                        iTextSharp.text.Font CellCharacterFont = ConfigParams.DATA_TABLE_TEXT_FONT;
                        // Either alarm row may hold the larger limit: the values between the two
                        // limits are normal. Example: with limits 30 and 20 in either order, 31 or
                        // 19 gets the alarm font and 25 does not.
                        if(Double.Parse(AlarmDataTable.Rows[1][icolumn - 1].ToString()) < 
                             Double.Parse(AlarmDataTable.Rows[0][icolumn - 1].ToString()))
                        {
                            // The comparisons are strict, so a value exactly equal to a limit
                            // keeps the normal font.
                            if(CellDoubleValue > Double.Parse(AlarmDataTable.Rows[0][icolumn - 1].ToString()) ||
                                CellDoubleValue < Double.Parse(AlarmDataTable.Rows[1][icolumn - 1].ToString()))
                            {
                               CellCharacterFont = ConfigParams.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if(CellDoubleValue < Double.Parse(AlarmDataTable.Rows[0][icolumn - 1].ToString()) ||
                                CellDoubleValue > Double.Parse(AlarmDataTable.Rows[1][icolumn - 1].ToString()))
                            {
                               CellCharacterFont = ConfigParams.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        
                        

                        // Add data
                        string str = String.Format(ReportInputs.GetPrecision, CellDoubleValue); 

                        // Data cells use null instead of Color.Empty when the row is not shaded.
                        CellBackgroundColor = (((irow + 1) % 5) == 0)
                                ? new System.Drawing.Color?(ConfigParams.BLOCK_CELL_BACKGROUND) : null; 
                        
                        ReportFormat.createCell(datatable, str, false, CellCharacterFont,
                                                CellBackgroundColor, 0, 1, 5, 8);                         
                    }

                    // Hand paging happens only for standalone reports with a fixed header.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {
                        if (currentrecorcount >= currentmaxrecord || BatchDataTable.Rows.Count == irow + 1)
                        {
                            document.Add(datatable);
                            // Data rows are removed and header row 0 stays, so each chunk reprints
                            // the channel headings.
                            datatable.DeleteBodyRows();

                            // SetMargins is skipped after the last record, so no empty page is
                            // started.
                            if (BatchDataTable.Rows.Count != irow + 1)
                                SetMargins(document);


                            // This reads maxRecordPerPage after SetMargins, so the budget follows
                            // the next page's orientation.
                            currentmaxrecord = maxRecordPerPage;
                            currentrecorcount = 0;
                        }
                    }

                    


                }

                // Combined and non-fixed-header reports write the whole table once here. iText
                // splits it and repeats the header row on each page.
                if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                    document.Add(datatable);
                
            }
            catch (Exception)
            {
                // A bare throw passes the exception on with its original stack trace.
                throw;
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
