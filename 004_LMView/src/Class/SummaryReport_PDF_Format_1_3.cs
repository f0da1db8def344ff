/*
 * Renders batch data as a PDF table with one row per timestamp: quality and batch number, the
 * time, and one formatted value per channel, with out-of-limit values drawn in an alarm font.
 * SetMargins chooses portrait or landscape from the channel count and sets the page's row budget.
 * It then either writes a title (combined report) or starts a new page. Generate builds the table
 * and inserts a grey banner whenever the calendar day changes. In fixed-header mode it flushes the
 * table page by page, calling SetMargins again between flushes; otherwise it adds the table once
 * at the end.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Color = System.Drawing.Color;
using Rectangle = iTextSharp.text.Rectangle;

namespace LMView.Class
{
    class SummaryReport_PDF_Format_1_3 : SummaryReport
    {
        /// <summary>
        /// Row budget for one page; SetMargins overwrites it with 73 (portrait) or 43 (landscape)
        /// before Generate reads it.
        /// </summary>
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private void SetMargins(iTextSharp.text.Document document)
        {
            // Width and height are read before SetPageSize, so the margins are fractions of the
            // page size on entry, not of the size chosen below; in iText the new size and margins
            // apply from the next page.
            float DOCUMENT_WIDTH = document.PageSize.Width;
            float DOCUMENT_HEIGHT = document.PageSize.Height;

            // Column 0 of BatchDataTable holds the timestamp, so Count - 1 is the channel count;
            // e.g. 10 columns means 9 channels, and landscape is used only when 9 exceeds
            // MAXIMUM_CHANNELS_FOR_PORTRAIT.
            if ((BatchDataTable.Columns.Count - 1) > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());

                document.SetMargins(DOCUMENT_WIDTH * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], DOCUMENT_WIDTH * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                   DOCUMENT_HEIGHT * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], DOCUMENT_HEIGHT * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4);

                document.SetMargins(DOCUMENT_WIDTH * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],  DOCUMENT_WIDTH * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                   DOCUMENT_HEIGHT * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], DOCUMENT_HEIGHT * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // A combined report keeps writing on the current page under a centered report title; a
            // standalone report starts a new page instead.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph pgTitle = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                pgTitle.SetAlignment("CENTER");
                document.Add(pgTitle);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }

        internal override void Generate(iTextSharp.text.Document document)
        {
            try
            {
                SetMargins(document);
                Chapter dataChap = new Chapter("", 1);
                dataChap.NumberDepth = 0;
                Section dataSection = dataChap.AddSection("", 0);
                int totalRecord = this.BatchDataTable.Rows.Count;
                int totalClm = this.BatchDataTable.Columns.Count;
                // Three leading columns (Quality, Batch No, Time) plus one per channel; totalClm
                // counts the timestamp column, so a 5-column BatchDataTable gives 4 channels and a
                // 7-column table.
                PdfPTable dataTable = new PdfPTable(totalClm + 2);
                dataTable.WidthPercentage = 98;
                dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable.SpacingBefore = 3;
                // One header row, which iText repeats at the top of every page the table spans.
                dataTable.HeaderRows = 1;
                string[] headers = new string[totalClm + 2];
                headers[0] = "Quality";
                headers[1] = "Batch No";
                headers[2] = "Time";
                for (int clm = 1; clm < totalClm; clm++)
                {
                    // Each channel header has three lines (name, tag, unit) taken from column clm
                    // - 1 of ChannelDataTable, which has no timestamp column and so is offset by
                    // one.
                    headers[clm + 2] = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][clm - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][clm - 1].ToString() + " \n " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][clm - 1].ToString();
                }
                this.ReportFormat.createTableHeaders(dataTable, headers);

                DateTime date = new DateTime();
                // bannerDay starts at -1 so the first row always gets a day banner.
                int bannerDay = -1, remainDataRecords = this.maxRecordPerPage, tablePage = 0;
                for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                {
                    tablePage++;
                    // Column 0 must match DATE_TIME_FORMAT exactly; ParseExact throws otherwise
                    // and the exception leaves Generate through the rethrow.
                    date = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string weekDate = null;
                    // Ticks / TicksPerDay is the whole-day number, so a banner is added only when
                    // a row falls on a different calendar day from the last banner.
                    if ((int)(date.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                    {
                        weekDate = date.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk weekDaten = new Chunk(weekDate, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase phrase = new Phrase(weekDaten);
                        PdfPCell weekDayCell = new PdfPCell(phrase);
                        weekDayCell.BackgroundColor = new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                        weekDayCell.Border = Rectangle.NO_BORDER;
                        weekDayCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        weekDayCell.Colspan = totalClm + 2;
                        dataTable.AddCell(weekDayCell);
                        bannerDay = (int)(date.Ticks / TimeSpan.TicksPerDay);
                        // A banner counts as two rows against the page budget; e.g. in portrait, a
                        // first page that starts with a banner holds 73 - 2 = 71 data rows.
                        remainDataRecords -= 2;
                    }

                    string s = date.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // Every fifth row (recNo 4, 9, 14, ...) gets BLOCK_CELL_BACKGROUND, banding
                    // the table in blocks of five.
                    Color? bgColor = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                    //for qualitity batchdata read quality on value of current timestamp
                    if (this.QualityBatchDataTable != null)
                    {
                        // Quality rows are matched by identical timestamp text in column 0.
                        // Columns 1 and 2 of the first match fill Quality and Batch No. The whole
                        // quality table is scanned for each batch row.
                        List<DataRow> quality = this.QualityBatchDataTable.Rows.Cast<DataRow>().Where(a => a[0].ToString() == this.BatchDataTable.Rows[recNo][0].ToString()).ToList();
                        if (quality.Count > 0)
                        {
                            this.ReportFormat.createCell(dataTable, quality[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                            this.ReportFormat.createCell(dataTable, quality[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                        }
                        else
                        {
                            // Two blank cells keep the row aligned under the Quality and Batch No
                            // headers when no quality row matches.
                            this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                            this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                        }
                    }
                    else
                    {
                        this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                        this.ReportFormat.createCell(dataTable, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                    }
                    this.ReportFormat.createCell(dataTable, s, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, bgColor, 0, 1, 5, 8);
                    for (int clm = 1; clm < totalClm; clm++)
                    {
                        double val = double.Parse(BatchDataTable.Rows[recNo][clm].ToString());
                        iTextSharp.text.Font fontToSet = ReportConstants.DATA_TABLE_TEXT_FONT;
                        // Rows 0 and 1 of AlarmDataTable hold a channel's two limits in either
                        // order, and this test decides which one is the upper limit. With limits
                        // 30 and 10, the values 35 and 5 get the alarm font and 20 does not. When
                        // both limits are equal, the else branch flags every value that differs
                        // from that limit.
                        if (double.Parse(this.AlarmDataTable.Rows[1][clm - 1].ToString()) < double.Parse(this.AlarmDataTable.Rows[0][clm - 1].ToString()))
                        {
                            if (val > double.Parse(this.AlarmDataTable.Rows[0][clm - 1].ToString()) || val < double.Parse(this.AlarmDataTable.Rows[1][clm - 1].ToString()))
                            {
                                fontToSet = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (val < double.Parse(this.AlarmDataTable.Rows[0][clm - 1].ToString()) || val > double.Parse(this.AlarmDataTable.Rows[1][clm - 1].ToString()))
                            {
                                fontToSet = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        // GetPrecision is the composite format string and val is its {0} argument.
                        var strData = string.Format(this.ReportInputs.GetPrecision, val);
                        // Same five-row banding as above, but other rows get a null colour instead
                        // of Color.Empty.
                        bgColor = ((recNo + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : new Color?();
                        this.ReportFormat.createCell(dataTable, strData, false, fontToSet, bgColor, 0, 1, 5, 8);
                    }
                    // Fixed-header mode writes the table in page-sized slices, each of which
                    // starts a page with its own header row.
                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {
                        // tablePage counts rows since the last flush. A slice is written when that
                        // count reaches the remaining budget or at the last row.
                        if (tablePage >= remainDataRecords || (this.BatchDataTable.Rows.Count == recNo + 1))
                        {
                            document.Add(dataTable);
                            // DeleteBodyRows keeps the header row, so the same table object is
                            // refilled for the next page.
                            dataTable.DeleteBodyRows();
                            // SetMargins is skipped after the final slice, so no empty page
                            // follows it. bannerDay is not reset, so a new page opens with a
                            // banner only if its first row starts a new day.
                            if (!(this.BatchDataTable.Rows.Count == recNo + 1))
                                SetMargins(document);
                            remainDataRecords = this.maxRecordPerPage;
                            tablePage = 0;
                        }
                    }
                }
                // Combined and non-fixed-header reports add the whole table once, and iText breaks
                // it across pages.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                {
                    document.Add(dataTable);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
