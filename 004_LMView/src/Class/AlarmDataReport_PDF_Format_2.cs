/*
 * Renders batch alarm readings as a series of PDF tables, each holding the time column and at most
 * MAXIMUM_CHANNELS_FOR_PAGE channels, followed by a line chart of the same data. Generate splits
 * the channels into groups. For each group it calls SetMargins, builds a header of device, name,
 * tag and unit, and writes every reading with date separators, fifth-row shading and alarm fonts.
 * Standalone reports are written in page-sized chunks, each followed by a fresh SetMargins. A
 * failure in one group is logged and the next group still runs, and GenerateGraph runs last, using
 * SetGraphMargins to choose the chart page's orientation.
 */
using System;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using LMView;
using System.Windows.Forms;

using System.Globalization;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;

namespace LMView.Class
{
    class AlarmDataReport_PDF_Format_2 : AlarmDataReport
    {
        /// <summary>
        /// Readings per chunk. SetMargins sets it to 43 for landscape or 66 for portrait before any
        /// table is built.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        private void SetMargins(iTextSharp.text.Document document)
        {
            // Writes the shared ReportConstants value that Generate uses to size channel groups
            // and advance pageChannelIndex. Each call sets it to 20 channels per table.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;

            float pageWidth = document.PageSize.Width;
            float pageHeigth = document.PageSize.Height;

            // Orientation depends on the total channel count, not on the channels in the current
            // group, so all groups of one report share the same orientation.
            if (BatchAlarmDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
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
            // Combined reports continue on the current page under a centred title. Standalone
            // reports break to a new page, which is where iTextSharp applies the size and margins
            // chosen above.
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
                int remainder=0;
                // This is ceiling division of the channel count by the group size: 45 channels
                // with 20 per group give 2 remainder 5, so Pages becomes 3. The count is taken
                // from BatchDataTable, while the widths and indexes below use BatchAlarmDataTable.
                int Pages = Math.DivRem(BatchDataTable.Columns.Count - 1, ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out remainder);

                if (remainder > 0) Pages++;

                // Holds the 1-based BatchAlarmDataTable column of the first channel in the current
                // group. It advances by the group size after each group, giving 1, 21 and 41 for
                // three groups.
                int pageChannelIndex = 1;

                for (int pageNo = 0; pageNo < Pages; pageNo++)
                {

                    SetMargins(document);

                    try
                    {
                        Chapter firstChapter = new Chapter("", 1);
                        firstChapter.NumberDepth = 0;
                        Section firstSection = firstChapter.AddSection("", 0);
                        int rows = BatchAlarmDataTable.Rows.Count;
                        int columns = BatchAlarmDataTable.Columns.Count;



                        // Integer division is nonzero once there are at least as many channels as
                        // one group holds. In that case every group but the last gets the full
                        // group size and the last gets the rest; with 45 channels that is 20, 20
                        // and 5. With fewer channels, the single group takes all of them, and the
                        // decrement drops the time column from the count.
                        if ((BatchAlarmDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                        {
                            if (pageNo + 1 == Pages)
                                columns = (BatchAlarmDataTable.Columns.Count - 1) - (pageNo * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                            else
                                columns = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;

                        }
                        else
                        {
                            columns--;
                            
                        }

                        // The extra column is for time, so table column k shows data column
                        // pageChannelIndex + k - 1.
                        PdfPTable table = new PdfPTable(columns + 1);

                        table.WidthPercentage = 98;//wish to fill page width
                        table.HorizontalAlignment = 1;
                        table.SpacingBefore = 3;
                        table.HeaderRows = 1;


                        string[] columnNames = new string[columns + 1];
                        columnNames[0] = "Time";

                        int pageCount = 1;
                        // pageCount fills header slots 1 to columns while channelCount walks this
                        // group's data columns. ChannelDataTable column channelCount - 1 describes
                        // data column channelCount, and the device name is added as a fourth
                        // header line.
                        for (int channelCount = pageChannelIndex; channelCount < columns + pageChannelIndex; channelCount++)
                        {
                            columnNames[pageCount++] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][channelCount - 1].ToString() + " \n " +
                                                        ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][channelCount - 1].ToString() + " \n " +
                                                        ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][channelCount - 1].ToString() + " \n " +
                                                        ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][channelCount - 1].ToString();

                           
                        }
                        
                       
                        ReportFormat.createTableHeaders(table, columnNames);

                        DateTime currentDateTime = new DateTime();
                        // This is reset for each group, so every group's table starts with a date
                        // row for its first reading.
                        int currentday = -1;

                        // The chunk budget restarts for each group, and each date row below takes
                        // two off it; in portrait, 66 becomes 64 after the first date row.
                        int pageRecordMaxCount = maxRecordPerPage; int pageRecord = 0;

                        for (int rowCount = 0; rowCount < BatchAlarmDataTable.Rows.Count; rowCount++)
                        {
                            pageRecord++;

                            // Each group parses every reading's timestamp again, so all groups
                            // list the same rows. A timestamp not in DATE_TIME_FORMAT throws into
                            // the group's catch and ends that group.
                            currentDateTime = DateTime.ParseExact(BatchAlarmDataTable.Rows[rowCount][0].ToString(),
                                                                        ReportConstants.DATE_TIME_FORMAT,
                                                                        System.Globalization.CultureInfo.InvariantCulture);

                            string date = null;
                            if ((int)(currentDateTime.Ticks / TimeSpan.TicksPerDay) != currentday)
                            {
                                date = currentDateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                                Chunk chunck = new Chunk(date, ReportConstants.DATA_TABLE_HEADER_FONT);
                                Phrase phrase = new Phrase(chunck);
                                PdfPCell cell1 = new PdfPCell(phrase);
                                cell1.BackgroundColor = new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                                cell1.Border = 0;
                                cell1.HorizontalAlignment = 1;
                                // The date row spans the time column and every channel of this
                                // group.
                                cell1.Colspan = columns + 1;
                                table.AddCell(cell1);
                                currentday = (int)(currentDateTime.Ticks / TimeSpan.TicksPerDay);
                                pageRecordMaxCount = pageRecordMaxCount - 2;
                            }


                            date = currentDateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                            // Shading is keyed to the reading's position in the full row list
                            // (5th, 10th and so on), so the shaded rows line up across groups.
                            Color color = (rowCount + 1) % 5 == 0 ?
                                         ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                            ReportFormat.createCell(table, date, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, color, 0, 1,
                                           5, 8f);
                            #region "CREATE CELL FOR CHANNEL DATA"

                            for (int columnCount = pageChannelIndex; columnCount < columns + pageChannelIndex; columnCount++)
                            {
                                double value = double.Parse(BatchAlarmDataTable.Rows[rowCount][columnCount].ToString());
                                Font valueFont = ReportConstants.DATA_TABLE_TEXT_FONT;

                                // Rows 0 and 1 of AlarmDataTable are the channel's two limits in
                                // either order. A value is flagged when strictly outside the range
                                // between them; for example, limits 50 and 10 flag 60 and 5 but
                                // not 50.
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


                                // GetPrecision is applied to the value as a composite format
                                // string.
                                date = string.Format(ReportInputs.GetPrecision, value);

                                color = (rowCount + 1) % 5 == 0 ?
                                         ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;

                                ReportFormat.createCell(table, date, false, valueFont, color, 0, 1,
                                           5, 8f);
                            }
                            #endregion


                            #region "Create Fixed header," //AddHeaderToEveryPage

                            // Standalone reports are flushed in chunks here regardless of
                            // IsFixedHeader. The final reading always triggers a flush, and
                            // SetMargins is not called after it, so the next group's own
                            // SetMargins starts its page.
                            if (!this.ReportInputs.IsCombineReport)
                            {
                                if (pageRecord >= pageRecordMaxCount || BatchAlarmDataTable.Rows.Count == rowCount + 1)
                                {
                                    document.Add(table);
                                    // DeleteBodyRows keeps the header row, so the next chunk
                                    // starts with the same channel headings.
                                    table.DeleteBodyRows();
                                    if (!(BatchAlarmDataTable.Rows.Count == rowCount + 1)) SetMargins(document);

                                    pageRecordMaxCount = maxRecordPerPage;
                                    pageRecord = 0;
                                }
                            }
                            #endregion
                        }

                        // A combined report's table has not been flushed, so it is added whole
                        // here and iTextSharp repeats its header row across pages.
                        if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader) document.Add(table);

                        // Advancing here and in the catch keeps each group tied to its own
                        // channels even when an earlier group failed.
                        pageChannelIndex = pageChannelIndex + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    catch (Exception ex)
                    {
                        ReportLogger.Write("AlarmDataReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
                        pageChannelIndex = pageChannelIndex + ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                }
                
            }
            catch (Exception ex)
            {
                ReportLogger.Write("AlarmDataReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
            }
            

            // This call sits outside both try blocks, so the chart is attempted even when table
            // generation failed.
            GenerateGraph(document);
           
        }

        /// <summary>
        /// Chart pages default to landscape A4; only a combined report whose channel count fits
        /// portrait switches back to portrait. Margins again scale the page size read on entry,
        /// before the new size is set.
        /// </summary>
        private void SetGraphMargins(iTextSharp.text.Document document)
        {

            float pageWidth = document.PageSize.Width;
            float pageHeigth = document.PageSize.Height;

            document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
            document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // Standalone reports get no title or page break here. The chapter that GenerateGraph
            // adds starts the new page, since an iTextSharp Chapter begins on a fresh page.
            if (this.ReportInputs.IsCombineReport)
            {
                if (!(BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT))
                {
                    document.SetPageSize(iTextSharp.text.PageSize.A4);
                    document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                        pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                        pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                        pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                }

                document.Add(new Paragraph("\n"));

                Paragraph modeTitleParagraph = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                modeTitleParagraph.SetAlignment("CENTER");
                document.Add(modeTitleParagraph);

                document.Add(new Paragraph("\n"));
            }
        }
        internal void GenerateGraph(Document document)
        {
            SetGraphMargins(document);

            try
            {
                // getGraph receives the readings and the alarm limits together and returns a
                // ZedGraph control, which is sized here to 700 by 350 before rendering.
                GraphicsUtility.CLASS.Graph graph = new GraphicsUtility.CLASS.Graph();

                ZedGraph.ZedGraphControl mychart = null;

                mychart = graph.getGraph(this.BatchAlarmDataTable, this.AlarmDataTable, "", GraphicsUtility.UI.GraphConstants.ChartType.LineChart);
                mychart.Height = 350;
                mychart.Width = 700;

                // The control is rendered to PNG in memory and the bytes are handed to iTextSharp
                // as an image, so no file is written.
                System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
                mychart.GetImage().Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                iTextSharp.text.Image pdfImage = iTextSharp.text.Image.GetInstance(pngStream.ToArray());


                Chapter chapter11 = new Chapter("", 1);
                chapter11.NumberDepth = 0;
                Section section12 = chapter11.AddSection("", 0);

                Chapter chapter_gap = new Chapter("", 1);
                chapter_gap.NumberDepth = 0;
                Section section_gap = chapter_gap.AddSection("", 0);


              
                // A combined report places the chart straight after the preceding content. A
                // standalone report puts it in an indented section of an unnumbered chapter, then
                // adds the empty chapter_gap chapter after it.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(pdfImage);
                }
                else
                {
                    section12.Add(pdfImage);
                    section12.Indentation = 50;
                    document.Add(chapter11);
                    document.Add(chapter_gap);
                }
            }
            catch (Exception ex)
            {
                // Chart errors are only logged. Table pages already written stay in the document.
                ReportLogger.Write("AlarmDataReport_PDF_Format_2 @ GenerateGraph() Exception : " + ex.ToString());
            }
        }

    }
}
