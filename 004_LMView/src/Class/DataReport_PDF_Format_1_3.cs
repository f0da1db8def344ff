/*
 * Lists batch records as one PDF table with two leading columns, Quality and Batch No, then the
 * time and one column per channel. The two leading values come from QualityBatchDataTable, found
 * by matching each record's timestamp text. A grey banner row is added at each change of calendar
 * day. Channel values are shown in the alarm font when they lie outside the channel's two limits.
 * SetMargins sets orientation and the records-per-page budget and either titles the report or
 * starts a page. A standalone fixed-header report is written page by page; otherwise the table is
 * added once.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace LMView.Class
{
    class DataReport_PDF_Format_1_3 : DataReport
    {
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;


        private void SetMargins(Document document)
        {
            // Read before SetPageSize changes the page, so the margins scale with the page size on
            // entry.
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            // Only channels count here: Columns.Count minus the timestamp column. The Quality and
            // Batch No columns do not affect the landscape choice.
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

                // Two extra columns precede the time and channel columns. Example: 4 batch columns
                // (time plus 3 channels) give 6 table columns: Quality, Batch No, Time and the 3
                // channels.
                PdfPTable table = new PdfPTable(col + 2);
                table.WidthPercentage = 98;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3;
                table.HeaderRows = 1;

                string[] headers = new string[col + 2];

                headers[0] = "Quality";
                headers[1] = "Batch No";
                headers[2] = "Time";

                // Channel i takes name, tag and unit from ChannelDataTable column i - 1 and goes
                // into header slot i + 2, after the three fixed headers.
                for (int i = 1; i < col; i++)
                {
                    headers[i + 2] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() +
                        " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() +
                        " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1];

                }

                ReportFormat.createTableHeaders(table, headers);

                DateTime dt = new DateTime();
                // Day numbers are never negative, so -1 forces a banner before the first record.
                int bannerDay = -1;

                int rowsCount = maxRecordPerPage;

                int recordCount = 0;

                for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                {
                    recordCount++;

                    // Column 0 must match DATE_TIME_FORMAT exactly or ParseExact throws. The same
                    // text is the key for the quality lookup below.
                    dt = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                    string cellData = null;

                    // Whole days since 1 January 0001. When this differs from the previous
                    // record's value, a grey banner spanning all col + 2 columns is inserted and
                    // two slots of the page budget are used.
                    if ((int)(dt.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                    {
                        cellData = dt.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                        Chunk dayName = new Chunk(cellData, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase phrase = new Phrase(dayName);
                        PdfPCell dayNameCell = new PdfPCell(phrase);
                        dayNameCell.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                        dayNameCell.Border = 0;
                        dayNameCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        dayNameCell.Colspan = col + 2;
                        table.AddCell(dayNameCell);

                        bannerDay = (int)(dt.Ticks / TimeSpan.TicksPerDay);

                        rowsCount -= 2;

                    }

                    cellData = dt.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // Shading follows the record number across the report, not the page. Records
                    // 5, 10, 15 (recNo 4, 9, 14) are grey.
                    System.Drawing.Color? cellBackgroundColor = ((recNo + 1) % 5 == 0) ? System.Drawing.Color.Gainsboro : null;

                    // Two cells are added on every path, blank when there is no quality table or
                    // no match. Each row therefore fills col + 2 cells and the columns stay
                    // aligned.
                    if (QualityBatchDataTable != null)
                    {
                        // Matches on the text of column 0 in both tables, so timestamps must be
                        // written identically. Each record scans the whole quality table.
                        var filteredList = QualityBatchDataTable.Rows.Cast<DataRow>().Where(a => a[0].ToString() == BatchDataTable.Rows[recNo][0].ToString()).ToList();
                        if (filteredList.Count > 0)
                        {
                            // Only the first match is used: its column 1 goes under Quality and
                            // column 2 under Batch No.
                            ReportFormat.createCell(table, filteredList[0][1].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);
                            ReportFormat.createCell(table, filteredList[0][2].ToString(), false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);
                        }
                        else
                        {
                            ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);
                            ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);
                        }
                    }
                    else
                    {
                        ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);
                        ReportFormat.createCell(table, "", false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);

                    }


                    // The time fills the third cell, after the quality and batch cells, matching
                    // the header order.
                    ReportFormat.createCell(table, cellData, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);

                    for (int col1 = 1; col1 < col; col1++)
                    {
                        // Every channel value is parsed as a double in the current culture. Text
                        // such as UNDER or OVER throws here and ends the report.
                        double value = Double.Parse(BatchDataTable.Rows[recNo][col1].ToString());

                        Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                        // Rows 0 and 1 of AlarmDataTable are the two limits for channel col1 - 1,
                        // in either order; a value outside the span between them gets the alarm
                        // font. Example: row 0 = 10, row 1 = 50: 55 is flagged, 20 is not.
                        if (double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()))
                        {
                            if (value > double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()) || value < double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;

                            }
                        }
                        else
                        {
                            if (value < double.Parse(AlarmDataTable.Rows[0][col1 - 1].ToString()) || value > double.Parse(AlarmDataTable.Rows[1][col1 - 1].ToString()))
                            {
                                font = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        // GetPrecision is the format string, and the value fills its {0}.
                        string tableData = String.Format(ReportInputs.GetPrecision, value);

                        ReportFormat.createCell(table, tableData, false, font, cellBackgroundColor, 0, 1, 5, 8);

                    }

                    // Standalone fixed-header reports are written in page-sized chunks. The other
                    // modes add the whole table after the loop and let iText break it.
                    if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                    {
                        if (recordCount >= rowsCount || BatchDataTable.Rows.Count == (recNo + 1))
                        {
                            document.Add(table);

                            // Body rows are dropped but the header row stays for the next chunk.
                            table.DeleteBodyRows();
                            // A new page is started only when records remain.
                            if (BatchDataTable.Rows.Count != (recNo + 1))
                                SetMargins(document);

                            // The day is kept, so a continuation page has no banner unless the
                            // day changes.
                            rowsCount = maxRecordPerPage;
                            recordCount = 0;
                        }
                    }

                }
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
