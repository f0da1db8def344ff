/*
 * Lays batch records out as one PDF table: a time column, then one column per channel, with a grey
 * banner row wherever the calendar day changes. Values outside a channel's two alarm limits are
 * shown in the alarm font. SetMargins picks portrait or landscape A4 and the records-per-page
 * budget, then either writes the report title or starts a new page. Generate calls it first and
 * again before each continuation page. In a standalone fixed-header report the table is written
 * and emptied page by page; otherwise it is added whole at the end.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Globalization;

namespace LMView.Class
{
    class DataReport_PDF_Format_1 : DataReport
    {
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;


        /// <summary>
        /// Chooses the orientation and record budget, then prepares the page. A combined report
        /// gets the report name as a centred title on the current page; a standalone report moves
        /// to a new page.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Width and height are read before SetPageSize, so the margin fractions apply to the
            // page size in effect on entry, not to the size chosen below.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            // Column 0 is the timestamp, so Columns.Count - 1 is the channel count. More channels
            // than the portrait limit switch to rotated A4 with 43 records per page.
            if (BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));

            }
            else
            {
                document.NewPage();
                document.Add(new Paragraph(""));
            }

        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);

                Chapter dataChaptor = new Chapter("", 1);
                dataChaptor.NumberDepth = 0;
                Section dataSection = dataChaptor.AddSection("", 0);


                int rows = BatchDataTable.Rows.Count;
                int col = BatchDataTable.Columns.Count;

                PdfPTable table = new PdfPTable(col);
                table.WidthPercentage = 98;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3;
                // The first row is the header; iText repeats it on each page the table spans, and
                // DeleteBodyRows keeps it.
                table.HeaderRows = 1;

                string[] headers = new string[col];

                headers[0] = "Time";

                // Batch column i takes its name, tag and unit from ChannelDataTable column i - 1,
                // stacked on three lines. Example: 4 batch columns give Time plus ChannelDataTable
                // columns 0, 1 and 2.
                for (int i = 1; i < col; i++)
                {
                    headers[i] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() +
                        " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() +
                        " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1];

                }

                ReportFormat.createTableHeaders(table, headers);

                DateTime dt = new DateTime();
                // Day numbers are never negative, so -1 forces a banner before the first record.
                int bannerDay = -1;

                // Records still allowed on the current page; each day banner uses two of them.
                int rowsCount = maxRecordPerPage;

                int recordCount = 0;

                for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                {
                    recordCount++;

                    // Column 0 must match DATE_TIME_FORMAT exactly, or ParseExact throws and the
                    // report stops.
                    dt = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    string cellData = null;

                    // Ticks / TicksPerDay is the whole-day count since 1 January 0001. Records at
                    // 23:59 and at 00:01 the next day differ by one, so a banner is added between
                    // them.
                    if ((int)(dt.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                    {
                        cellData = dt.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk dayName = new Chunk(cellData, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase phrase = new Phrase(dayName);
                        PdfPCell dayNameCell = new PdfPCell(phrase);
                        dayNameCell.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                        dayNameCell.Border = 0;
                        dayNameCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        dayNameCell.Colspan = col;
                        table.AddCell(dayNameCell);

                        bannerDay = (int)(dt.Ticks / TimeSpan.TicksPerDay);

                        // Example: a portrait page whose first record opens a day is flushed after
                        // 71 records instead of 73.
                        rowsCount -= 2;

                    }

                    cellData = dt.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // Every fifth record of the whole report is shaded (recNo 4, 9, 14, ...); the
                    // count does not restart on a new page.
                    System.Drawing.Color? cellBackgroundColor = ((recNo + 1) % 5 == 0) ? System.Drawing.Color.Gainsboro : null;

                    ReportFormat.createCell(table, cellData, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);

                    for (int col1 = 1; col1 < col; col1++)
                    {
                        Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                        string tableData;
                        String data = BatchDataTable.Rows[recNo][col1].ToString();

                        // Readings stored as text starting with UNDER or OVER are printed
                        // unchanged and skip the numeric parse and the alarm check.
                        if (data.StartsWith("UNDER") || data.StartsWith("OVER"))
                        {
                            tableData = data;
                        }
                        else
                        {
                            double value = Double.Parse(data);
                            // AlarmDataTable rows 0 and 1 hold a channel's two limits in either
                            // order, and both branches flag a value outside the span between them.
                            // Example: row 0 = 50, row 1 = 10: 60 and 5 get the alarm font, 30
                            // does not.
                            if (double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()))
                            {
                                if (value > double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()) || value < double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()))
                                    font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                            else
                            {
                                if (value < double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()) || value > double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()))
                                    font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                            tableData = String.Format(ReportInputs.GetPrecision, value);
                        }

                        ReportFormat.createCell(table, tableData, false, font, cellBackgroundColor, 0, 1, 5, 8);

                    }

                    // Only a standalone fixed-header report is written in chunks here; in the
                    // other modes the single table is added after the loop.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {
                        // A chunk is written when the budget is used up or at the last record, so
                        // a partial final page is still output.
                        if (recordCount >= rowsCount || BatchDataTable.Rows.Count == (recNo + 1))
                        {
                            document.Add(table);

                            table.DeleteBodyRows();
                            // The report is standalone here, so SetMargins takes its new-page
                            // branch. It is not called after the final record, so no further page
                            // is started.
                            if (BatchDataTable.Rows.Count != (recNo + 1))
                                SetMargins(document);

                            // The day is kept, so a continuation page has no banner unless the
                            // day changes.
                            rowsCount = maxRecordPerPage;
                            recordCount = 0;
                        }
                    }

                }
                // With no records in a standalone fixed-header report, neither this line nor the
                // loop adds the table.
                if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                    document.Add(table);

            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
