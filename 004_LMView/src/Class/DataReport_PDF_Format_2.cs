/*
 * Lays batch data out as PDF tables split by channel. Channels are taken in groups of
 * MAXIMUM_CHANNELS_FOR_PAGE, and each group gets its own table that repeats every record's time
 * and shows that group's values. Each group starts with SetMargins, which sets the group size to
 * 20, picks portrait or landscape A4 and a record budget from the batch's total column count, and
 * titles the report or starts a new page. Values print with the configured precision, or as text
 * for UNDER/OVER readings, always in the normal font. GetDataTables separately splits a batch
 * table into smaller DataTables that each repeat the time column.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    class DataReport_PDF_Format_2 : DataReport
    {
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;


        private void SetMargins(Document document)
        {
            // Sets the group size to 20 on every call. Generate computes its group count before
            // the first call, so that count uses the value held on entry, while the column split
            // inside the loop sees 20.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;

            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;

            // Compares the full column count, time column included, with the portrait limit. The
            // result is the same for every channel group, so all groups share one orientation.
            if (BatchDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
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
                maxRecordPerPage = 66;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // Combined report: centred report-name title on the current page. Otherwise a new
            // page, so each channel group of a standalone report starts on its own page.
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
                int remainedChannels;
                // Number of channel groups, rounded up. Example: 46 columns are 45 channels; with
                // groups of 20, DivRem gives 2 remainder 5, so 3 groups. With only the time column
                // the result is 0 and nothing is rendered.
                int remainedPages = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out remainedChannels);

                if (remainedChannels > 0)
                    remainedPages++;

                // 1-based index of the first batch column in the current group; column 0 is the
                // time.
                int channelNo = 1;

                for (int j = 0; j < remainedPages; j++)
                {
                    SetMargins(document);

                    Chapter dataChaptor = new Chapter("", 1);
                    dataChaptor.NumberDepth = 0;
                    Section dataSection = dataChaptor.AddSection("", 0);


                    int rows = BatchDataTable.Rows.Count;
                    int col = BatchDataTable.Columns.Count;

                    // Example with 46 columns and groups of 20: j = 0 and j = 1 take 20 channels
                    // each, and j = 2 takes 46 - 1 - 40 = 5. With exactly 20 channels the single
                    // group is also the last and takes 20.
                    if ((BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {

                        if (j + 1 == remainedPages)
                            col = BatchDataTable.Columns.Count - 1 - (j * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            col = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        // Fewer channels than one group, so the table holds every channel:
                        // Columns.Count minus the time column.
                        col--;
                    }

                    PdfPTable table = new PdfPTable(col + 1);
                    table.WidthPercentage = 98;
                    table.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.SpacingBefore = 3;
                    table.HeaderRows = 1;

                    string[] headers = new string[col + 1];

                    headers[0] = "\n Time \n";

                    int headerNo = 1;

                    // Header slots 1..col take channels channelNo to channelNo + col - 1. Each
                    // uses ChannelDataTable column i - 1, with device, name, tag and unit on four
                    // lines.
                    for (int i = channelNo; i < (col + channelNo); i++)
                    {
                        headers[headerNo++] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() +
                            " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() +
                            " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][i - 1].ToString() +
                            " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i - 1];

                    }

                    ReportFormat.createTableHeaders(table, headers);

                    DateTime dt = new DateTime();
                    int bannerDay = -1;

                    int rowsCount = maxRecordPerPage;

                    int recordCount = 0;

                    // Each group lists every record again, so the same times appear once per
                    // channel group.
                    for (int recNo = 0; recNo < BatchDataTable.Rows.Count; recNo++)
                    {
                        recordCount++;

                        dt = DateTime.ParseExact(BatchDataTable.Rows[recNo][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                        string dateFormat = ReportConstants.DATE_TIME_FORMAT;

                        // The banner uses only the part of DATE_TIME_FORMAT before its first
                        // space.
                        string[] formatArray = dateFormat.Split(' ');

                        string cellData = null;

                        // Whole-day count from ticks. bannerDay is reset for each group, so every
                        // group's table begins with a banner.
                        if ((int)(dt.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                        {
                            cellData = dt.ToString(formatArray[0], System.Globalization.CultureInfo.InvariantCulture);
                            Chunk dayName = new Chunk(cellData, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase phrase = new Phrase(dayName);
                            PdfPCell dayNameCell = new PdfPCell(phrase);
                            dayNameCell.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R, System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                            dayNameCell.Border = 0;
                            dayNameCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            dayNameCell.Colspan = col + 1;
                            table.AddCell(dayNameCell);

                            bannerDay = (int)(dt.Ticks / TimeSpan.TicksPerDay);

                            rowsCount -= 2;

                        }

                        cellData = dt.ToString(ReportConstants.TIME_STAMP_FORMAT);

                        // recNo runs over all records, so records 5, 10, 15, ... are shaded alike
                        // in every group.
                        System.Drawing.Color? cellBackgroundColor = ((recNo + 1) % 5 == 0) ? System.Drawing.Color.Gainsboro : null;

                        ReportFormat.createCell(table, cellData, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, cellBackgroundColor, 0, 1, 5, 8);

                        for (int col1 = channelNo; col1 < (col + channelNo); col1++)
                        {
                            Font font = ReportConstants.DATA_TABLE_TEXT_FONT;

                            String tableData = "-";

                            // Readings stored as UNDER/OVER text are printed as is. Everything
                            // else must parse as a double in the current culture.
                            if (BatchDataTable.Rows[recNo][col1].ToString().StartsWith("UNDER") || BatchDataTable.Rows[recNo][col1].ToString().StartsWith("OVER"))
                            {
                                tableData = BatchDataTable.Rows[recNo][col1].ToString();
                            }
                            else
                            {
                                double value = Double.Parse(BatchDataTable.Rows[recNo][col1].ToString());
                                tableData = String.Format(ReportInputs.GetPrecision, value);
                            }

                            ReportFormat.createCell(table, tableData, false, font, cellBackgroundColor, 0, 1, 5, 8);

                        }

                        if (!ReportInputs.IsCombineReport && ReportInputs.IsFixedHeader)
                        {
                            // Flush when the budget is used or at the last record; the header row
                            // survives DeleteBodyRows for the next page.
                            if (recordCount >= rowsCount || BatchDataTable.Rows.Count == (recNo + 1))
                            {
                                document.Add(table);

                                table.DeleteBodyRows();
                                // A new page is started only if records remain; the next group's
                                // own SetMargins call starts its page.
                                if (BatchDataTable.Rows.Count != (recNo + 1))
                                    SetMargins(document);

                                // The day is kept, so a continuation page has no banner unless
                                // the day changes.
                                rowsCount = maxRecordPerPage;
                                recordCount = 0;
                            }
                        }

                    }
                    if (ReportInputs.IsCombineReport || !ReportInputs.IsFixedHeader)
                        document.Add(table);

                    // Always advances by a full group. Only the last group can be smaller, so no
                    // channel is skipped.
                    channelNo += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }


            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private iTextSharp.text.Chapter dataChapter = null;
        private iTextSharp.text.Section dataSection = null;

        /// <summary>
        /// Splits a batch table column-wise into tables that each begin with a copy of column 0
        /// (name, type, caption), followed by a run of channel columns, copying every row by column
        /// name. A table with no more than MAXIMUM_CHANNELS_FOR_PAGE channels is put in the list as
        /// the same instance.
        /// </summary>
        private List<DataTable> GetDataTables(DataTable batchDataTable)
        {

            List<DataTable> dataTables = new List<DataTable>();

            if (batchDataTable.Columns.Count > (ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE + 1))
            {
                int j = 0;
                DataTable tempTable = new DataTable();
                DataColumn dtCol1 = new DataColumn(batchDataTable.Columns[0].ColumnName, batchDataTable.Columns[0].DataType);
                dtCol1.Caption = batchDataTable.Columns[0].Caption;
                tempTable.Columns.Add(dtCol1);
                for (int columnNumber = 1; columnNumber < batchDataTable.Columns.Count; columnNumber++)
                {
                    // j counts the channel columns already in tempTable and is checked before
                    // adding, so a chunk closes after MAXIMUM_CHANNELS_FOR_PAGE + 1 channels.
                    // Example with 20: 45 channels give columns 1-21, 22-42 and 43-45, each with
                    // the time column.
                    if (j > ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE)
                    {
                        foreach (DataRow batchDataRow in batchDataTable.Rows)
                        {
                            DataRow tempDataRow = tempTable.NewRow();
                            foreach (DataColumn tempRow in tempTable.Columns)
                            {
                                tempDataRow[tempRow.ColumnName] = batchDataRow[tempRow.ColumnName];
                            }
                            tempTable.Rows.Add(tempDataRow);
                        }

                        dataTables.Add(tempTable);

                        // The new chunk starts with its own time column, so every chunk can be
                        // read alone.
                        tempTable = new DataTable();
                        dtCol1 = new DataColumn(batchDataTable.Columns[0].ColumnName, batchDataTable.Columns[0].DataType);
                        dtCol1.Caption = batchDataTable.Columns[0].Caption;
                        tempTable.Columns.Add(dtCol1);
                        j = 0;
                    }

                    dtCol1 = new DataColumn(batchDataTable.Columns[columnNumber].ColumnName, batchDataTable.Columns[columnNumber].DataType);
                    dtCol1.Caption = batchDataTable.Columns[columnNumber].Caption;
                    tempTable.Columns.Add(dtCol1);

                    j++;
                }

                // Writes the final, partial chunk; after any reset the loop adds a column, so j is
                // at least 1 here.
                if (j > 0)
                {
                    foreach (DataRow batchDataRow in batchDataTable.Rows)
                    {
                        DataRow tempDataRow = tempTable.NewRow();
                        foreach (DataColumn tempRow in tempTable.Columns)
                        {
                            tempDataRow[tempRow.ColumnName] = batchDataRow[tempRow.ColumnName];
                        }
                        tempTable.Rows.Add(tempDataRow);
                    }
                    dataTables.Add(tempTable);
                }
            }
            else
                dataTables.Add(batchDataTable);

            return dataTables;
        }
    }
}
