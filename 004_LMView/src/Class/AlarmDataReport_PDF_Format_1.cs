/*
 * Renders batch alarm readings as a single PDF table. It has a time column and one column per
 * channel, a grey date row at each change of day, every fifth reading shaded, and values outside
 * their channel's two alarm limits drawn in the alarm font. SetMargins picks portrait or landscape
 * A4 from the channel count and sets the per-chunk record budget in maxRecordPerPage. It then
 * either writes a centred title for a combined report or starts a new page. Generate calls it
 * first, and again after each chunk it writes when fixed headers are on, so every chunk opens a
 * fresh page under the repeated header row.
 */
using System;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using LMView;
using System.Globalization;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;

namespace LMView.Class
{
    class AlarmDataReport_PDF_Format_1 : AlarmDataReport
    {
        /// <summary>
        /// Readings allowed per chunk before Generate flushes the table. SetMargins overwrites it
        /// with 43 for landscape or 73 for portrait before Generate reads it.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private void SetMargins(iTextSharp.text.Document document)
        {

            float pageWidth = document.PageSize.Width;
            float pageHeigth = document.PageSize.Height;

            // Column 0 of BatchAlarmDataTable is the timestamp, so Columns.Count - 1 is the
            // channel count. Having more channels than the portrait limit switches the page to
            // landscape.
            if (BatchAlarmDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 43;
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                // Margins are fractions of the page width and height read above, before the new
                // size is set. In iTextSharp, both the size and the margins apply from the next
                // page onward.
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 73;
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            }
            // A combined report keeps writing on the current page under a centred title. A
            // standalone report breaks to a new page, so the size and margins chosen above take
            // effect there.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph modeTitleParagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                modeTitleParagraph.SetAlignment("CENTER");
                document.Add(modeTitleParagraph);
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
                Chapter firstChapter = new Chapter("", 1);

                firstChapter.NumberDepth = 0;
                Section firstSection = firstChapter.AddSection("", 0);
                int rows = BatchAlarmDataTable.Rows.Count;
                int columns = BatchAlarmDataTable.Columns.Count;
                
                // There is one PDF column per data column: the time column plus one per channel.
                PdfPTable table = new PdfPTable(columns);
                table.WidthPercentage = 98;//wish to fill page width
                table.HorizontalAlignment = 1;
                table.SpacingBefore = 3;
                // The first row is the header. iTextSharp repeats it at the top of every page the
                // table spans, and DeleteBodyRows leaves it in place.
                table.HeaderRows = 1;
                
                string[] columnNames = new string[columns];

                columnNames[0] = "Time";
                for (int channelCount = 1; channelCount < columns; channelCount++)
                {
                    // Table column i is described by ChannelDataTable column i - 1. The header
                    // cell stacks that channel's name, tag and unit on three lines.
                    columnNames[channelCount] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][channelCount - 1].ToString() + " \n " +
                                                ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][channelCount - 1].ToString() + " \n " +
                                                ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][channelCount - 1].ToString();

                    
                }


                ReportFormat.createTableHeaders(table, columnNames);


                DateTime currentDateTime = new DateTime();
                // -1 matches no day, so the first reading always gets a separator row.
                int currentday = -1;

                // pageRecord counts readings in the current chunk. pageRecordMaxCount starts at
                // the page budget and shrinks as date rows take space.
                int pageRecordMaxCount = maxRecordPerPage; int pageRecord = 0;

                for (int rowCount = 0; rowCount < BatchAlarmDataTable.Rows.Count; rowCount++)
                {
                    pageRecord++;

                    // Column 0 must match DATE_TIME_FORMAT exactly in the invariant culture. A
                    // mismatch throws, which ends the whole report in the catch below.
                    currentDateTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[rowCount][0].ToString(), 
                                                                ReportConstants.DATE_TIME_FORMAT,
                                                                System.Globalization.CultureInfo.InvariantCulture);

                    string date = null;
                    // A separator is added whenever the date differs from the previous row's.
                    if ((int)(currentDateTime.Ticks / TimeSpan.TicksPerDay) != currentday)
                    {
                        // Whole days since DateTime.MinValue serve as the day key, so 23:59 on one
                        // day and 00:01 on the next give different keys.
                        date = currentDateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        Chunk chunck = new Chunk(date, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase phrase = new Phrase(chunck);
                        PdfPCell cell1 = new PdfPCell(phrase);
                        cell1.BackgroundColor = new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                        cell1.Border = 0;
                        cell1.HorizontalAlignment = 1;
                        cell1.Colspan = columns;
                        table.AddCell(cell1);
                        currentday = (int)(currentDateTime.Ticks / TimeSpan.TicksPerDay);
                        // Each date row charges two readings against the chunk budget. In portrait
                        // the first chunk opens with a date row, so it flushes after 71 readings
                        // if the day does not change again.
                        pageRecordMaxCount = pageRecordMaxCount - 2;
                    }


                    date = currentDateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // Readings are counted from 1 here, so the 5th, 10th, 15th and so on get the
                    // block background and the rest have no colour.
                    Color color = (rowCount + 1) % 5 == 0 ?
                                 ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;

                    ReportFormat.createCell(table, date, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, color, 0, 1,
                                   5, 8f);
                    
                    #region "CREATE CELL FOR CHANNEL DATA"
                    for (int columnCount = 1; columnCount < columns; columnCount++)
                    {
                        double value = double.Parse(BatchAlarmDataTable.Rows[rowCount][columnCount].ToString());
                        Font valueFont = ReportConstants.DATA_TABLE_TEXT_FONT;
                        // AlarmDataTable rows 0 and 1 hold the channel's two limits in either
                        // order, and the larger acts as the upper bound. A value is flagged only
                        // when strictly outside the range between them: with limits 10 and 50, 5
                        // and 60 are flagged while 10 and 50 are not.
                        if (double.Parse(AlarmDataTable.Rows[1][columnCount - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][columnCount - 1].ToString()))
                        {
                            if (value > double.Parse(AlarmDataTable.Rows[0][columnCount - 1].ToString()) || value < double.Parse(AlarmDataTable.Rows[1][columnCount - 1].ToString()))
                            {
                                valueFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }
                        else
                        {
                            if (value < double.Parse(AlarmDataTable.Rows[0][columnCount - 1].ToString()) || value > double.Parse(AlarmDataTable.Rows[1][columnCount - 1].ToString()))
                            {
                                valueFont = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                            }
                        }


                        // GetPrecision is used as a composite format string, so it must contain a
                        // {0} placeholder; for example, "{0:F2}" renders 3.14159 as 3.14.
                        date = string.Format(ReportInputs.GetPrecision, value);

                        color = (rowCount + 1) % 5 == 0 ?
                                 ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;

                        ReportFormat.createCell(table, date, false, valueFont, color, 0, 1,
                                   5, 8f);
                    }
                    #endregion

                    #region "Create Fixed header," //AddHeaderToEveryPage

                    if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                    {
                        // The last reading always flushes, so no rows are left in the table, and
                        // SetMargins is skipped after it so no further page is started. currentday
                        // is not reset, so a new chunk opens without a date row unless the day
                        // changes.
                        if (pageRecord >= pageRecordMaxCount || BatchAlarmDataTable.Rows.Count == rowCount + 1)
                        {
                            document.Add(table);
                            table.DeleteBodyRows();
                            if (BatchAlarmDataTable.Rows.Count != rowCount + 1) SetMargins(document);
                            pageRecordMaxCount = maxRecordPerPage;
                            pageRecord = 0;
                        }
                    }
                    #endregion
                }

                // Without chunked output, the whole table is added once and iTextSharp splits it
                // across pages, repeating the header row.
                if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(table);

            }
            catch (Exception ex)
            {
                // Any parse or PDF error stops the report here and is only logged. Chunks already
                // added to the document remain.
                ReportLogger.Write("AlarmDataReport_PDF_Format_1 @ Generate() Exception : " + ex.ToString());
            }
        }
    }
}
