/*
 * Renders batch sample data as PDF tables. The channel columns of BatchDataTable are split into
 * groups of at most MAXIMUM_CHANNELS_FOR_PAGE, and each group gets its own table with a time
 * column, a date banner row at each change of day, and one row per sample. Generate drives the
 * loop and calls SetMargins before each group and, in fixed-header mode, at each page break, so
 * page size, margins and maxRecordPerPage are recomputed together. Cell text and font come from
 * AlarmDataTable: per-channel precision, a type for contact and TTL channels, and a limit pair
 * that marks out-of-band values.
 */
namespace LMView.Class
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    // iTextSharp Classes
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    #region DataReport_PDF_Format_3

    /// <summary>
    /// Generates PDF Batch Report with specified file path
    /// </summary>
    class DataReport_PDF_Format_3 : DataReport
    {       
        /// <summary>
        /// Sample rows allowed per page in fixed-header mode. SetMargins overwrites it with 43
        /// (landscape) or 66 (portrait) before Generate reads it.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private Chapter dataChapter = null;
        private Section dataSection = null;


        /// <summary>
        /// Set specified Page margin for the document
        /// </summary>
        /// <param name="document"></param>        
        private void SetMargins(Document document)
        {
            // Writes the shared static group width that Generate uses to slice channels into
            // tables, so any code reading it after this call sees 20.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;

            // Width and height are read before SetPageSize, so the margins scale from the page
            // size in effect when this method is entered, not from the size chosen below.
            float pageWidth = document.PageSize.Width;
            float pageHeigth = document.PageSize.Height;
            // More columns than the portrait limit switch to rotated A4, which fits fewer sample
            // rows per page (43 against 66).
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 66;
                document.SetPageSize(iTextSharp.text.PageSize.A4);

                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // A combined report keeps flowing on the current page and only prints the report name,
            // centred between blank lines. A standalone report starts a new page instead.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph para = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                para.SetAlignment("CENTER");
                document.Add(para);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        /// <summary>
        /// Generates Batch Data PDF Report with specified file path
        /// </summary>
        /// <param name="document">Report file</param>        
        internal override void Generate(Document document)
        {            
            try
            {
                int rem;
                // Column 0 holds the timestamp, so Count - 1 channels are split into groups,
                // rounding up. For example, 45 columns give 44 channels, and DivRem(44, 20) = 2
                // remainder 4, so there are 3 groups. A table with only the time column gives 0
                // groups and writes nothing.
                int total_pages = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out rem);
                if (rem > 0)
                    total_pages++;

                // 1-based BatchDataTable column of the first channel in the current group. It goes
                // 1, 21, 41 in the example above.
                int recordIndex = 1;
                for (int n = 0; n < total_pages; n++)
                {
                    // Each group starts on a freshly sized page in standalone mode, or under a new
                    // title in combined mode.
                    SetMargins(document);
                    Chapter Chapter = new Chapter("", 1);
                    Chapter.NumberDepth = 0;
                    Section Section = Chapter.AddSection("", 0);
                    int rows = BatchDataTable.Rows.Count;
                    int columns = BatchDataTable.Columns.Count;

                    // Channel count for this group. With at least one full group of channels, all
                    // groups but the last take the full width and the last takes the rest (44 - 2
                    // * 20 = 4). Otherwise the single group holds every column except the time
                    // column.
                    if (((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE) > 0)
                    {
                        if (n + 1 == total_pages)
                            columns = BatchDataTable.Columns.Count - 1 - ((n) * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            columns = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        columns--;
                    }

                    // One table column for the time plus one per channel. HeaderRows = 1 makes
                    // iText repeat the header row when the table breaks across pages.
                    PdfPTable datatable = new PdfPTable(columns + 1);
                    datatable.WidthPercentage = 98;
                    datatable.HorizontalAlignment = Element.ALIGN_CENTER;
                    datatable.SpacingBefore = 3;
                    datatable.HeaderRows = 1;
                    string[] Headers = new string[columns + 1];

                    Headers[0] = "\n Time \n";

                    // Start from index 1 (skip time) and add all the channels' captions
                    int itr_Cols = 1;
                    for(int i = recordIndex ; i < columns + recordIndex ; i++)
                    {
                        // ChannelDataTable has no time column, so BatchDataTable column i maps to
                        // ChannelDataTable column i - 1. Each header stacks device, channel name,
                        // tag and unit on separate lines.
                        Headers[itr_Cols++] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() + " \n " +
                                                    ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " +
                                                    ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() + " \n " +
                                                    ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();
                    }

                    ReportFormat.createTableHeaders(datatable, Headers);

                    // Set the day as -1 initially
                    DateTime dateTime = new DateTime();
                    // -1 matches no day number, so the first record always gets a date row.
                    int bannerDay = -1;

                    // Set the number of rows per page as default row count
                    int nRowCount = maxRecordPerPage;

                    // Track the number of record per page
                    int nRecordcount = 0;


                    // Every sample is visited once per group, so a three-group report walks
                    // BatchDataTable three times.
                    for (int itrRows = 0; itrRows < BatchDataTable.Rows.Count; itrRows++)
                    {
                        nRecordcount++;

                        // Get the time stamp of the current row (sample) from the first colunn in the table        
                        dateTime = DateTime.ParseExact(BatchDataTable.Rows[itrRows][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);


                        // For any change in the day, add a title and reset the current day with this day value
                        string strTemp = null;
                        // A date change inserts a full-width grey date row before the record.
                        if (!((int)(dateTime.Ticks / TimeSpan.TicksPerDay) == bannerDay))
                        {
                            // Ticks / TicksPerDay is a whole day number, so any change of calendar
                            // day triggers this banner. The banner spans every column and uses the
                            // room of two records, so a portrait page with one day change holds 66
                            // - 2 = 64 records.
                            strTemp = dateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                            Chunk chunk = new Chunk(strTemp, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase phrase = new Phrase(chunk);
                            PdfPCell cell = new PdfPCell(phrase);
                            cell.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                            cell.Border = 0;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            cell.Colspan = columns + 1;
                            datatable.AddCell(cell);
                            bannerDay = (int)(dateTime.Ticks / TimeSpan.TicksPerDay);
                            nRowCount = nRowCount - 2;
                        }

                        // Formatted with the current culture, whereas the date banner uses the
                        // invariant culture.
                        strTemp = dateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        // Determine sample background color
                        System.Drawing.Color? backgroundColor = null;
                        // Shading follows the sample's 1-based position in the whole table, not on
                        // the page, so rows 5, 10, 15 and so on are shaded.
                        if (((itrRows + 1) % 5) == 0)
                            backgroundColor = System.Drawing.Color.Gainsboro ;                        

                        ReportFormat.createCell(datatable, strTemp, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, backgroundColor);
                        
                            

                        for (int itrcols = recordIndex ; itrcols < columns + recordIndex; itrcols++)
                        {                            
                            // Double.Parse uses the current culture here. Text that is not a
                            // number throws and ends the whole report.
                            double value = Double.Parse(BatchDataTable.Rows[itrRows][itrcols].ToString());
                            Font font = ReportConstants.DATA_TABLE_TEXT_FONT;
                            // The default text uses the report-wide precision format. A fourth
                            // AlarmDataTable row, when present, replaces it with a per-channel
                            // precision.
                            string format = string.Format(this.ReportInputs.GetPrecision, value);

                            // AlarmDataTable is read at column itrcols - 1. Rows 0 and 1 hold the
                            // two limits, row 2 an optional channel type and row 3 an optional
                            // precision.
                            if (AlarmDataTable.Rows.Count > 2)
                            {
                                if (AlarmDataTable.Rows.Count > 3)
                                    format = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][itrcols - 1].ToString())), value);

                                // Contact channels show OFF strictly between -10 and 10 and ON
                                // strictly between 90 and 110. Any other value keeps its numeric
                                // text. Typed channels never get the alarm font.
                                if (AlarmDataTable.Rows[2][itrcols - 1].ToString() == "POT_FR_CONTACT")
                                {
                                    if (value > -10 && value < 10)
                                        format = "OFF";

                                    if (value > 90 && value < 110)
                                        format = "ON";
                                }
                                else if (AlarmDataTable.Rows[2][itrcols - 1].ToString() == "TTL_LEVEL")
                                {
                                    if (value > -10 && value < 10)
                                        format = "LOW";

                                    if (value > 90 && value < 110)
                                        format = "HIGH";
                                }
                                else
                                {
                                    // The limits may be stored in either order, and a value
                                    // outside the band between them gets the alarm font. With row
                                    // 0 = 100 and row 1 = 20, the values 105 and 15 alarm while 50
                                    // does not. A value equal to a limit never alarms.
                                    if (double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()))
                                    {
                                        if (value > double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()) || value < double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()))
                                        {
                                            font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (value < double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()) || value > double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()))
                                        {
                                            font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a type row, every channel goes through the same band
                                // check.
                                if (double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()))
                                {                                    
                                        if (value > double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()) || value < double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()))
                                        {
                                            font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }                                    
                                }
                                else
                                {
                                    if (value < double.Parse(AlarmDataTable.Rows[0][itrcols - 1].ToString()) || value > double.Parse(AlarmDataTable.Rows[1][itrcols - 1].ToString()))
                                    {
                                        font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                            }

                            // Determine cell background color
                            backgroundColor = null;
                            if (((itrRows + 1) % 5) == 0)
                                backgroundColor = ReportConstants.BLOCK_CELL_BACKGROUND;

                            // Shaded data cells use BLOCK_CELL_BACKGROUND, while the time cell of
                            // the same row uses Gainsboro.
                            ReportFormat.createCell(datatable, format, false, font, backgroundColor);    // Normal Line
                        }


                        // Fixed-header mode writes one page at a time. When the record count
                        // reaches the page budget, or the last sample is reached, the rows so far
                        // are added and the body rows are cleared while the header stays.
                        // SetMargins then starts the next page.
                        if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                        {
                            // For any change in the current value of rowscount, reset the rowcount with default value
                            if (nRecordcount >= nRowCount || BatchDataTable.Rows.Count == (itrRows + 1))
                            {
                                document.Add(datatable);
                                datatable.DeleteBodyRows();

                                // No page break after the final sample. The next group's
                                // SetMargins call provides it.
                                if (!(BatchDataTable.Rows.Count == (itrRows + 1)))
                                    SetMargins(document);

                                // The budget returns to a full page while bannerDay carries over,
                                // so a new page gets no date banner unless the day changes.
                                nRowCount = maxRecordPerPage;
                                nRecordcount = 0;
                            }
                        }
                    }


                    // In the other modes the whole table is added once, and iText splits it across
                    // pages and repeats the header row.
                    if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                        document.Add(datatable);

                    // Advances past this group's channels. Only the last group can be narrower,
                    // and the loop ends right after it.
                    recordIndex += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    #endregion DataReport_PDF_Format_3
}
