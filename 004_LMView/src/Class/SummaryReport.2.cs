/*
 * Builds the PDF summary report by laying out BatchDataTable as iTextSharp tables. Channels are
 * split into blocks of at most MAXIMUM_CHANNELS_FOR_PAGE columns, and each row shows a time, one
 * value per channel, a shaded band on every fifth record and a date row whenever the day changes.
 * Generate drives the work: for each channel block it calls SetMargins, builds the header row from
 * ChannelDataTable, then walks every BatchDataTable row, formatting values and choosing the alarm
 * font from AlarmDataTable. SetMargins writes the field maxRecordPerPage, which Generate reads as
 * its page budget, and also writes the shared static block width. The second class does the same
 * but adds Quality and Batch No columns, matched to each row by timestamp from
 * QualityBatchDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Globalization;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;

namespace LMView.Class
{
    /// <summary>
    /// Lays the report out as a time column followed by channel value columns. Generate is the
    /// entry point, and it calls SetMargins before each page it starts.
    /// </summary>
    internal class SummaryReport_PDF_Format_3 : SummaryReport
    {

        /// <summary>
        /// Rows-per-page budget used by fixed-header paging. SetMargins overwrites it with 43
        /// (landscape) or 66 (portrait) before Generate first reads it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        Chapter dataChapter = null;
        Section dataSection = null;
        #region

        /// <summary>
        /// Prepares the next page by choosing orientation and row budget and setting margins. A
        /// standalone report then starts a new page, while a combined report stays on the current
        /// page and writes the report name as a title. Generate calls it at the start of each
        /// channel block and after each fixed-header page flush.
        /// </summary>
        void SetMargins(Document document)
        {
            // Writes the shared static that Generate uses for block width. Because it is static,
            // the value stays at 20 for any other code reading ReportConstants after this call.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20 ; 
            // Width and height are read before SetPageSize below, so the margin fractions are
            // scaled by the page size in effect when this is called, not by the size being set.
            Single x = document.PageSize.Width;
            Single y = document.PageSize.Height;
            // The test counts all BatchDataTable columns, timestamp included, rather than the
            // current block alone. As a result, every channel block of one report gets the same
            // orientation.
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                // In iTextSharp, the page size and margins set on a Document apply to pages opened
                // after the call, not to the page already in progress.
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(x * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], x * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    y * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], y * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 66;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(x * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], x * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    y * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], y * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            // Combined reports keep flowing on the current page and mark each block with the
            // report name, whereas standalone reports start each block on a fresh page.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph preface = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);

                preface.SetAlignment("CENTER");
                document.Add(preface);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));

            }
        }

        #endregion

        #region Generate
        /// <summary>
        /// This function is used to generate the summary report.
        /// </summary>
        /// <param name="document">Input document of type Document</param>
        internal override void Generate(Document document)
        {
            // Any exception ends this report and is passed on to the caller; whatever was already
            // added to the document
            // stays. Examples are a timestamp or value that fails to parse, or a missing alarm
            // row.
            try
            {
                int chNo;
                // Channel block count is rounded up: (columns - 1) channels divided by the block
                // width. For example, with width 20 and 46 columns, DivRem(45, 20) gives 2
                // remainder 5, so there are 3 blocks. A table holding only the timestamp column
                // gives 0 blocks and nothing is written. The width is read here before the first
                // SetMargins call sets it.
                int noChannelPage = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out chNo);
                if (chNo > 0)
                    noChannelPage++;
                int offSet = 1; // the first column of the batchtable is date time stamp

                // Each pass renders one block of channels across all rows, and offSet points at
                // the block's first BatchDataTable column.
                for (int j = 0; j < noChannelPage; j++)
                {
                    SetMargins(document);
                    Chapter dataChapter = new Chapter("", 1);
                    dataChapter.NumberDepth = 0;
                    Section section = dataChapter.AddSection("", 0);
                    int noRows = BatchDataTable.Rows.Count;
                    int noCols = BatchDataTable.Columns.Count;

                    // Works out how many channel columns this block holds. With more than one
                    // block's worth of channels, every block but the last is full and the last
                    // takes the rest: 45 channels give 20, 20 and 5, and exactly 20 channels give
                    // one full block. With fewer channels than the width, the single block holds
                    // them all, which is the column count minus the timestamp.
                    if (((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE) > 0)
                    {
                        if ((j + 1) == noChannelPage)
                            noCols = BatchDataTable.Columns.Count - 1 - (j * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            noCols = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        noCols--;
                    }

                    // The extra column holds the time stamp, to the left of the channel columns.
                    PdfPTable dataTable = new PdfPTable(noCols + 1);
                    dataTable.WidthPercentage = 98;
                    dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.SpacingBefore = 3;
                    // Data headers    
                    dataTable.HeaderRows = 1;
                    // With HeaderRows = 1, the first row added becomes the header, which
                    // iTextSharp repeats at the top of each page the table spills onto.
                    // DeleteBodyRows below also keeps this row.
                    string[] dataHeaders = new string[noCols + 1];
                    dataHeaders[0] = "\n Time \n";

                    int heading = 1;
                    // Each channel header joins four ChannelDataTable rows (device, name, tag,
                    // unit) with line breaks. ChannelDataTable has one column per channel from
                    // zero, so BatchDataTable column i maps to column i - 1 there.
                    for (int i = offSet; i < noCols + offSet; i++)
                        dataHeaders[heading++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() + " \n " +
                            this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() +
                            " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();


                    // The header must be added before any data cell, so that it is the table's
                    // first row.
                    ReportFormat.createTableHeaders(dataTable, dataHeaders);

                    // Data content
                    DateTime prevDate = new DateTime();
                    // -1 matches no day, so the first row always gets a date row. After that,
                    // a date row is added whenever the date differs from the previous row's.
                    int bannerDay = -1;
                    // Page budget for the current page. Date rows take slots from it, and it is
                    // reset after every flush.
                    int minRecords = maxRecordPerPage;
                    int recCount = 0;
                    // recNo runs over all rows in every block, so each channel block repeats every
                    // timestamp with the same date rows and shading.
                    for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                    {
                        recCount++;
                        prevDate = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        string value = null;

                        // Ticks / TicksPerDay is the whole-day count since the start of DateTime,
                        // so rows on the same calendar day share a number whatever their time.
                        // bannerDay is not reset by a page flush, so a page that continues the
                        // same day starts without a date row.
                        if ((int)(prevDate.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                        {
                            value = prevDate.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                            Chunk ch = new Chunk(value, ReportConstants.DATA_TABLE_HEADER_FONT);

                            Phrase p = new Phrase(ch);
                            PdfPCell cell = new PdfPCell(p);
                            cell.BackgroundColor = new iTextSharp.text.Color(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                            cell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;

                            // The date row spans the full table width, so its span must equal the
                            // table's column count.
                            cell.Colspan = noCols + 1;
                            dataTable.AddCell(cell);
                            bannerDay =
                                (int)(prevDate.Ticks / TimeSpan.TicksPerDay);
                            // A date row uses two slots of the page budget. For example, in
                            // portrait the budget is 66, and a new day at the first row leaves 64
                            // records for that page.
                            minRecords -= 2;
                        }

                        // The time is formatted with the current culture, unlike the date row,
                        // which uses the invariant culture.
                        value = prevDate.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        // Every fifth record (recNo 4, 9, 14, ...) is shaded, counted over all
                        // rows rather than per page or per day. When unshaded, the time cell
                        // passes Color.Empty, while the value cells below pass null.
                        System.Drawing.Color? bgColor = (recNo + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : System.Drawing.Color.Empty;

                        ReportFormat.createCell(dataTable, value, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                            bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                        for (int offSet1 = offSet; offSet1 < noCols + offSet; offSet1++)
                        {
                            // Parsed with the current culture, so the stored number text must use
                            // that culture's decimal separator.
                            double value1 = double.Parse(BatchDataTable.Rows[recNo][offSet1].ToString());

                            iTextSharp.text.Font datafont = ReportConstants.DATA_TABLE_TEXT_FONT;

                            // Default text uses the report-wide format string. Row 3 of
                            // AlarmDataTable, when present, replaces it with a per-channel
                            // precision.
                            string text3 = string.Format(ReportInputs.GetPrecision, value1);

                            // AlarmDataTable is read by row: rows 0 and 1 are two limits, row 2 a
                            // channel kind and row 3 a precision, each with one column per channel
                            // (offSet1 - 1). With exactly three rows, the kind is checked but the
                            // default precision is kept. With two or fewer rows, every channel
                            // gets the limit test.
                            if (AlarmDataTable.Rows.Count > 2)
                            {
                                if (AlarmDataTable.Rows.Count > 3)
                                    text3 = string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][offSet1 - 1].ToString())), value1);

                                // Contact channels show OFF for values strictly between -10 and
                                // 10, and ON strictly between 90 and 110. Anything else, including
                                // exactly 10 or 90, keeps the numeric text, and these channels
                                // never get the alarm font.
                                if (AlarmDataTable.Rows[2][offSet1 - 1].ToString() == "POT_FR_CONTACT")
                                {
                                    if (value1 > -10d && value1 < 10d)
                                        text3 = "OFF";
                                    if (value1 > 90d && value1 < 110d)
                                        text3 = "ON";
                                }
                                else if (AlarmDataTable.Rows[2][offSet1 - 1].ToString() == "TTL_LEVEL")
                                {
                                    // Same bands as the contact case, shown as LOW and HIGH.
                                    if (value1 > -10d && value1 < 10d)
                                        text3 = "LOW";
                                    if (value1 > 90d && value1 < 110d)
                                        text3 = "HIGH";
                                }
                                else
                                {
                                    // The limits may come in either order: the smaller is the low
                                    // bound and the larger the high bound, and a value strictly
                                    // outside them gets the alarm font. For example, row 0 = 30
                                    // and row 1 = 10 alarm 35 and 5 but not 10 or 30, and the
                                    // swapped order gives the same result. Equal limits alarm
                                    // every value except that one.
                                    if (double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()))
                                    {
                                        if (value1 > double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 < double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                        {
                                            datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (value1 < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 > double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                        {
                                            datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Same band test as above, applied to every channel when
                                // AlarmDataTable has no kind row.
                                if (double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()))
                                {
                                    if (value1 > double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 < double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                    {
                                        datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    if (value1 < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 > double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                    {
                                        datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                            }
                            bgColor = (recNo + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : default(System.Drawing.Color?);
                            ReportFormat.createCell(dataTable, text3, false, datafont, bgColor, iTextSharp.text.Rectangle.NO_BORDER,
                                Element.ALIGN_CENTER, 5, 8f);

                        }
                        // Fixed-header paging applies only to standalone reports: the table is
                        // written in page-sized pieces, each started by SetMargins. The single &
                        // evaluates both sides but gives the same result as &&.
                        if (!ReportInputs.IsCombineReport & ReportInputs.IsFixedHeader == true)
                        {
                            // Flushes when the page budget is used up or at the block's last row.
                            // For example, in landscape the budget is 43; if the first row opens a
                            // day, records 1 to 41 go on page one.
                            if (recCount >= minRecords || BatchDataTable.Rows.Count == recNo + 1)
                            {
                                document.Add(dataTable);
                                // Clears the rows just written but keeps the header row, so the
                                // same table object carries the header onto the next page.
                                dataTable.DeleteBodyRows();
                                // After the last row, no page is started here, because the next
                                // block's SetMargins call does that.
                                if (BatchDataTable.Rows.Count != recNo + 1)
                                    SetMargins(document);
                                // The budget resets to a full page. A date row on the next record
                                // then takes its two slots from the new page.
                                minRecords = maxRecordPerPage;
                                recCount = 0;
                            }
                        }
                    }
                    // Combined or free-flowing reports add the whole block in one piece, and
                    // iTextSharp breaks it across pages, repeating the header row. In fixed-header
                    // mode, every row was already written by the flushes above.
                    if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                        document.Add(dataTable);

                    // Moves to the first column of the next block, using the width SetMargins has
                    // set by this point.
                    offSet += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }


            }
            catch (Exception)
            {
                // throw; rethrows the caught exception with its original stack trace.
                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Inheriting the functionality of SummaryReport class by SummaryReport_PDF_Format_3_3 class to generate summary report with quality and batch columns into PDF Document.
    /// </summary>
    internal class SummaryReport_PDF_Format_3_3 : SummaryReport
    {

        /// <summary>
        /// Same page budget as the class above. Each instance keeps its own copy, set by its own
        /// SetMargins.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        Chapter dataChapter = null;
        Section dataSection = null;
        #region

        /// <summary>
        /// Identical to the SetMargins above, including the write to the shared block width, so
        /// either class leaves MAXIMUM_CHANNELS_FOR_PAGE at 20.
        /// </summary>
        void SetMargins(Document document)
        {
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20 ; 
            Single x = document.PageSize.Width;
            Single y = document.PageSize.Height;
            // Orientation depends on BatchDataTable columns only. The Quality and Batch No columns
            // this class adds do not count toward the landscape threshold.
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(x * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], x * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    y * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], y * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 66;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(x * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], x * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    y * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], y * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph preface = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);

                preface.SetAlignment("CENTER");
                document.Add(preface);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));

            }
        }

        #endregion

        #region Generate
        /// <summary>
        /// This function is used to generate the summary report with quality and batch columns.
        /// </summary>
        /// <param name="document">Input document of type Document</param>
        internal override void Generate(Document document)
        {
            try
            {
                int chNo;
                // Block count works as in the class above: channels only, rounded up, with the
                // timestamp column left out.
                int noChannelPage = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out chNo);
                if (chNo > 0)
                    noChannelPage++;
                int offSet = 1; // the first column of the batchtable is date time stamp

                for (int j = 0; j < noChannelPage; j++)
                {
                    SetMargins(document);
                    Chapter dataChapter = new Chapter("", 1);
                    dataChapter.NumberDepth = 0;
                    Section section = dataChapter.AddSection("", 0);
                    int noRows = BatchDataTable.Rows.Count;
                    int noCols = BatchDataTable.Columns.Count;

                    // Channels per block are split as above, and the three leading columns are
                    // added on top of every block.
                    if (((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE) > 0)
                    {
                        if ((j + 1) == noChannelPage)
                            noCols = BatchDataTable.Columns.Count - 1 - (j * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            noCols = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        noCols--;
                    }

                    // Three leading columns, Quality, Batch No and Time, sit before the channel
                    // columns. The header array, date-row span and cells per row all use this same
                    // + 3.
                    PdfPTable dataTable = new PdfPTable(noCols + 3);
                    dataTable.WidthPercentage = 98;
                    dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.SpacingBefore = 3;
                    // Data headers    
                    dataTable.HeaderRows = 1;
                    string[] dataHeaders = new string[noCols + 3];
                    dataHeaders[0] = "Quality";
                    dataHeaders[1] = "Batch No";
                    dataHeaders[2] = "Time";
                    int heading = 3;
                    // Channel headers start at index 3, after the three fixed headers, while
                    // ChannelDataTable is still indexed by channel (i - 1).
                    for (int i = offSet; i < noCols + offSet; i++)
                        dataHeaders[heading++] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() + " \n " +
                            this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() +
                            " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1].ToString();

                    ReportFormat.createTableHeaders(dataTable, dataHeaders);

                    // Data content
                    DateTime prevDate = new DateTime();
                    // Reset for each channel block, so every block starts with a date row.
                    int bannerDay = -1;
                    int minRecords = maxRecordPerPage;
                    int recCount = 0;
                    for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                    {
                        recCount++;
                        prevDate = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                        string value = null;

                        // Date rows work as in the class above, spanning all noCols + 3 columns
                        // and taking two budget slots.
                        if ((int)(prevDate.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                        {
                            value = prevDate.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                            Chunk ch = new Chunk(value, ReportConstants.DATA_TABLE_HEADER_FONT);

                            Phrase p = new Phrase(ch);
                            PdfPCell cell = new PdfPCell(p);
                            cell.BackgroundColor = new iTextSharp.text.Color(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                            cell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;

                            cell.Colspan = noCols + 3;
                            dataTable.AddCell(cell);
                            bannerDay =
                                (int)(prevDate.Ticks / TimeSpan.TicksPerDay);
                            minRecords -= 2;
                        }

                        value = prevDate.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        // The same shading value is shared by the quality, batch and time cells of
                        // the row.
                        System.Drawing.Color? bgColor = (recNo + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : System.Drawing.Color.Empty;

                        // Finds QualityBatchDataTable rows whose parsed column 0 has the same
                        // ticks as this batch row's timestamp; a null table gives an empty list.
                        // Because parsed values are compared, timestamps written differently but
                        // parsing to the same instant still match. A quality row whose timestamp
                        // does not fit DATE_TIME_FORMAT throws.
                        List<DataRow> lstDr = (QualityBatchDataTable?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>()).Where(drow => DateTime.ParseExact(drow[0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks == DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks).ToList();
                        // Only the first match is used: column 1 fills Quality and column 2 fills
                        // Batch No, and later matches with the same timestamp are ignored.
                        if (lstDr.Count > 0)
                        {
                            ReportFormat.createCell(dataTable, lstDr[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                            ReportFormat.createCell(dataTable, lstDr[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                        }
                        else
                        {
                            // With no match, two empty cells keep the row aligned under the
                            // header. Without them, every later cell would shift two columns left,
                            // since PdfPTable fills cells in order.
                            ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                            ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                        }

                        // The time cell comes third, after quality and batch.
                        ReportFormat.createCell(dataTable, value, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                bgColor, iTextSharp.text.Rectangle.NO_BORDER, Element.ALIGN_CENTER, 5, 8f);
                        // Value cells follow the same rules as the class above for precision,
                        // contact and TTL text, and alarm font, reading AlarmDataTable column
                        // offSet1 - 1.
                        for (int offSet1 = offSet; offSet1 < noCols + offSet; offSet1++)
                        {
                            double value1 = double.Parse(BatchDataTable.Rows[recNo][offSet1].ToString());

                            iTextSharp.text.Font datafont = ReportConstants.DATA_TABLE_TEXT_FONT;

                            string text3 = string.Format(ReportInputs.GetPrecision, value1);

                            if (AlarmDataTable.Rows.Count > 2)
                            {
                                if (AlarmDataTable.Rows.Count > 3)
                                    text3 = string.Format(ReportConstants.GetPrecision(int.Parse(this.AlarmDataTable.Rows[3][offSet1 - 1].ToString())), value1);

                                // Contact and TTL text apply only strictly inside (-10, 10) or
                                // (90, 110); other values keep the number.
                                if (AlarmDataTable.Rows[2][offSet1 - 1].ToString() == "POT_FR_CONTACT")
                                {
                                    if (value1 > -10d && value1 < 10d)
                                        text3 = "OFF";
                                    if (value1 > 90d && value1 < 110d)
                                        text3 = "ON";
                                }
                                else if (AlarmDataTable.Rows[2][offSet1 - 1].ToString() == "TTL_LEVEL")
                                {
                                    if (value1 > -10d && value1 < 10d)
                                        text3 = "LOW";
                                    if (value1 > 90d && value1 < 110d)
                                        text3 = "HIGH";
                                }
                                else
                                {
                                    // Either limit order defines the same band, and a value
                                    // strictly outside it gets the alarm font.
                                    if (double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()))
                                    {
                                        if (value1 > double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 < double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                        {
                                            datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                    else
                                    {
                                        if (value1 < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 > double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                        {
                                            datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With no kind row, every channel gets the band test.
                                if (double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()))
                                {
                                    if (value1 > double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 < double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                    {
                                        datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    if (value1 < double.Parse(this.AlarmDataTable.Rows[0][offSet1 - 1].ToString()) || value1 > double.Parse(this.AlarmDataTable.Rows[1][offSet1 - 1].ToString()))
                                    {
                                        datafont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                            }
                            bgColor = (recNo + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : default(System.Drawing.Color?);
                            ReportFormat.createCell(dataTable, text3, false, datafont, bgColor, iTextSharp.text.Rectangle.NO_BORDER,
                                Element.ALIGN_CENTER, 5, 8f);

                        }
                        // Fixed-header paging works as above. The budget counts records and date
                        // rows, not the extra columns.
                        if (!ReportInputs.IsCombineReport & ReportInputs.IsFixedHeader == true)
                        {
                            if (recCount >= minRecords || BatchDataTable.Rows.Count == recNo + 1)
                            {
                                document.Add(dataTable);
                                // Keeps the header row of Quality, Batch No, Time and channels for
                                // the next page.
                                dataTable.DeleteBodyRows();
                                if (BatchDataTable.Rows.Count != recNo + 1)
                                    SetMargins(document);
                                minRecords = maxRecordPerPage;
                                recCount = 0;
                            }
                        }
                    }
                    // Outside fixed-header mode, the whole block is added once here.
                    if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                        document.Add(dataTable);

                    // The next block starts MAXIMUM_CHANNELS_FOR_PAGE columns further right in
                    // BatchDataTable.
                    offSet += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }


            }
            catch (Exception)
            {
                // throw; rethrows the caught exception unchanged, keeping its stack trace.
                throw;
            }
        }
        #endregion
    }
}
