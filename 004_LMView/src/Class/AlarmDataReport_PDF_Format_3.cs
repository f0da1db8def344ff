/*
 * Renders a batch's alarm data as a PDF table of timestamped readings, where values outside a
 * channel's two alarm limits use the alarm font, and can also draw the same data as a chart image.
 * Generate splits the channel columns into slices of up to MAXIMUM_CHANNELS_FOR_PAGE channels. For
 * each slice it calls SetMargins to set the page orientation and either start a new page or write
 * the combined-report title, then builds the table. A grey date band separates rows whenever the
 * day changes. In fixed-header mode the table is flushed to the document every maxRecordPerPage
 * rows, with SetMargins called between flushes; otherwise the table is added whole.
 */
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;
namespace LMView.Class
{
    class AlarmDataReport_PDF_Format_3 : AlarmDataReport
    {
        /// <summary>
        /// Prepares the page for the next table slice. When the channel count (columns minus the
        /// time column) exceeds MAXIMUM_CHANNELS_FOR_PORTRAIT, it picks landscape A4 with 43 rows
        /// per page; otherwise it picks portrait A4 with 66 rows. It then writes the centred title
        /// for a combined report or forces a new page for a standalone one. Generate calls it once
        /// per slice and again after each fixed-header flush.
        /// </summary>
        private void SetMargins(Document document)
        {
            // Assigns the shared static slice width that Generate uses to size each slice and to
            // advance to the next one.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            if (BatchAlarmDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                // Fewer rows fit on a landscape page, so the fixed-header flush in Generate
                // happens after 43 records instead of 66.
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
            // A combined report shares its pages with other content, so it gets a centred title
            // instead of a page break.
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
        /// Writes one table per column slice. Example: with 45 channel columns and a slice width of
        /// 20, DivRem gives 2 remainder 5, which rounds up to 3 slices of 20, 20 and 5 channels
        /// starting at columns 1, 21 and 41. An exception inside one slice is logged and skipped so
        /// later slices still render; any other exception is logged and ends the method without
        /// rethrowing.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                int modValue;
                // The slice count is the channel count divided by the slice width, rounded up by
                // the remainder check below; zero channels give zero slices and no output.
                int pageCountDouble = Math.DivRem(
                    BatchDataTable.Columns.Count - 1,
                    ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE,
                    out modValue);
                if (modValue > 0)
                    pageCountDouble++;
                //this is the index for the different spaced columns from the BatchDataTable
                int pageColumnCounter = 1;
                for (int pageIndex = 0; pageIndex < pageCountDouble; pageIndex++)
                {
                    SetMargins(document);
                    try
                    {
                        Chapter chapter = new Chapter("", 1);
                        chapter.NumberDepth = 0;

                        Section part = chapter.AddSection("", 0);
                        int rowCount = BatchAlarmDataTable.Rows.Count;
                        int columnCount = BatchAlarmDataTable.Columns.Count;
                        // With at least one full slice of channels, every slice takes the slice
                        // width and the last takes what remains (45 - 2 * 20 = 5 in the example).
                        // With fewer channels than one slice, every column except time goes on the
                        // single slice.
                        if ((BatchAlarmDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                        {
                            //if page is the last one in the list then 
                            // assign the rest of the columns 
                            if (pageIndex + 1 == pageCountDouble)
                                columnCount = (BatchAlarmDataTable.Columns.Count - 1) - (pageIndex * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                            else
                                columnCount = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                        }
                        else
                        {
                            columnCount--; // -1 for testTime
                        }
                        PdfPTable pdfDataTable = new PdfPTable(columnCount + 1);
                        pdfDataTable.WidthPercentage = 98;
                        pdfDataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                        pdfDataTable.SpacingBefore = 3;
                        // Marking the first row as header makes iText repeat it on every page the
                        // table spans, and DeleteBodyRows leaves it in place for the next flush.
                        pdfDataTable.HeaderRows = 1;
                        //set the column count to be 1 more for the first cell
                        string[] titles = new string[columnCount + 1];

                        titles[0] = "Time";
                        int titleIndex = 1;
                        // colCounter indexes BatchAlarmDataTable, whose column 0 is time;
                        // ChannelDataTable has no time column, hence colCounter - 1. Each title
                        // stacks device, channel name, tag and unit on separate lines.
                        for (int colCounter = pageColumnCounter; colCounter < columnCount + pageColumnCounter; colCounter++)
                        {
                            titles[titleIndex++] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][colCounter - 1].ToString() + " \n " +
                                    ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][colCounter - 1].ToString() + " \n " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][colCounter - 1].ToString() + " \n " +
                                    ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][colCounter - 1].ToString();
                                   
                        }
                        ReportFormat.createTableHeaders(pdfDataTable, titles);
                        DateTime time = new DateTime();
                        // -1 is never a day number, so the first row always gets a date band.
                        int bannerDay = -1;

                        // recordCounter is the row limit for the current page in fixed-header mode
                        // and drops by 2 for each date band; recordIndex counts rows since the
                        // last flush.
                        int recordCounter = maxRecordPerPage;
                        int recordIndex = 0;
                       

                        //add a breaking factor for the number of lines
                        for (int row = 0; row < BatchAlarmDataTable.Rows.Count; row++)
                        {
                            recordIndex++;
                            // Column 0 must parse exactly in DATE_TIME_FORMAT; a failure throws
                            // and abandons the rest of this slice through the slice catch below.
                            time = DateTime.ParseExact(BatchAlarmDataTable.Rows[row][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                            string timeData = null;
                            Color rowColor;

                            // A date band spanning all columns is added whenever the date
                            // differs from the previous row's.
                            if ((int)(time.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                            {
                                // Ticks divided by TicksPerDay is the whole-day number, so a band
                                // appears on the first row and again at each change of date,
                                // spanning all columns of the slice.
                                timeData = time.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);
                                Chunk chunckText = new Chunk(timeData,
                                    ReportConstants.DATA_TABLE_HEADER_FONT);
                                Phrase phraseText = new Phrase(chunckText);
                                PdfPCell headerRow = new PdfPCell(phraseText);
                                headerRow.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R,
                                    System.Drawing.Color.LightGray.G,
                                    System.Drawing.Color.LightGray.B);
                                headerRow.Border = 0;
                                headerRow.HorizontalAlignment = Element.ALIGN_CENTER;
                                headerRow.Colspan = columnCount + 1;
                                pdfDataTable.AddCell(headerRow);
                                bannerDay = (int)(time.Ticks / TimeSpan.TicksPerDay);
                                //take off 2 lines because incase the next page break time line bumps onto next page
                                recordCounter -= 2;
                            }
                            timeData = time.ToString(ReportConstants.TIME_STAMP_FORMAT);
                            //check if the line is a block or normal line
                            rowColor = (row + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                            // The time cell and the value cells share the same shading: the 5th,
                            // 10th, 15th row and so on (row index 4, 9, 14) gets
                            // BLOCK_CELL_BACKGROUND.
                            ReportFormat.createCell(pdfDataTable, timeData, false,
                                ReportConstants.DATA_TABLE_TIME_STAMP_FONT,
                                rowColor, 0, 1, 5, 8f);
                            for (int col = pageColumnCounter; col < columnCount + pageColumnCounter; col++)
                            {
                                double colData = double.Parse(BatchAlarmDataTable.Rows[row][col].ToString());
                                Font textFontt = ReportConstants.DATA_TABLE_TEXT_FONT;

                                // Alarm rows 0 and 1 hold this channel's two limits in either
                                // order, and both branches flag a value lying outside the range
                                // between them. Example: limits 30 and 10 take this branch, so 35
                                // (above 30) or 5 (below 10) use the alarm font while 20 does not.
                                if (double.Parse(AlarmDataTable.Rows[1][col - 1].ToString()) < double.Parse(AlarmDataTable.Rows[0][col - 1].ToString()))
                                {
                                    if (colData > double.Parse(AlarmDataTable.Rows[0][col - 1].ToString()) ||
                                        colData < double.Parse(AlarmDataTable.Rows[1][col - 1].ToString()))
                                    {
                                        textFontt = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                else
                                {
                                    // Here row 0 holds the lower or equal limit; with equal
                                    // limits, every value other than that limit is flagged.
                                    if (colData < double.Parse(AlarmDataTable.Rows[0][col - 1].ToString()) ||
                                        colData > double.Parse(AlarmDataTable.Rows[1][col - 1].ToString()))
                                    {
                                        textFontt = ReportConstants.DATA_TABLE_ALARM_TEXT_FONT;
                                    }
                                }
                                // The default number format comes from the report inputs; when the
                                // alarm table has a fourth row, that row's per-channel integer
                                // selects the precision instead.
                                string strDataValue = string.Format(this.ReportInputs.GetPrecision,colData);
                                if (AlarmDataTable.Rows.Count > 3)
                                    strDataValue = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][col - 1].ToString())), colData);

                                rowColor = (row + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                                ReportFormat.createCell(pdfDataTable, strDataValue, false, textFontt, rowColor, 0, 1, 5, 8f);
                            }

                            // Fixed-header paging applies only to a standalone report; the table
                            // is flushed once recordIndex reaches recordCounter, or on the last
                            // row.
                            if (!this.ReportInputs.IsCombineReport && this.ReportInputs.IsFixedHeader)
                            {

                                if (recordIndex >= recordCounter || BatchAlarmDataTable.Rows.Count == row + 1)
                                {
                                    // After the flush only the header row remains, so the next
                                    // page starts with titles. SetMargins is skipped after the
                                    // final row so that no new page is started with nothing to
                                    // follow.
                                    document.Add(pdfDataTable);
                                    pdfDataTable.DeleteBodyRows();
                                    if (BatchAlarmDataTable.Rows.Count != row + 1)
                                        SetMargins(document);
                                    recordCounter = maxRecordPerPage;
                                    recordIndex = 0;
                                }
                            }
                        }
                        // Without fixed-header paging, the whole slice is added as one table and
                        // iText breaks it across pages.
                        if (this.ReportInputs.IsCombineReport || !this.ReportInputs.IsFixedHeader)
                            document.Add(pdfDataTable);
                        //top up the column index for the next multiple 
                        pageColumnCounter += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    catch (Exception ex)
                    { 
                        ReportLogger.Write("AlarmDataReport_PDF_Format_3 @ Generate(Document) slice " + pageIndex + " Exception : " + ex.ToString());
                        // The column index still advances so that the next slice starts at its own
                        // channels.
                        pageColumnCounter += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                }
            }
            catch (Exception ex)
            {
                ReportLogger.Write("AlarmDataReport_PDF_Format_3 @ Generate(Document) Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Only the Document overload is supported; this string form always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets up the page for the chart. It uses landscape A4 by default and switches to portrait
        /// in a combined report when the channel count fits MAXIMUM_CHANNELS_FOR_PORTRAIT. Only a
        /// combined report gets the centred title, and unlike SetMargins no new page is forced.
        /// </summary>
        private void SetGraphMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            document.SetPageSize(PageSize.A4.Rotate());
            document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (this.ReportInputs.IsCombineReport)
            {
                if (BatchDataTable.Columns.Count - 1 <= ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                {
                    document.SetPageSize(PageSize.A4);
                    document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                            pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                            pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                            pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                }
                document.Add(new Paragraph("\n"));

                Paragraph para = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                para.SetAlignment("CENTER");

                document.Add(para);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Draws the batch alarm data as a 700 by 350 pixel chart image. Markers are drawn only
        /// when a non-empty marker table exists and IsGraphWithMarker is set; if drawing with
        /// markers throws, the error is logged and the chart is redrawn without them. Any other
        /// failure is logged and the graph is left out.
        /// </summary>
        internal void GenerateGraph(Document document)
        {
            SetGraphMargins(document);
            try
            {
                GraphicsUtility.CLASS.Graph graph = new GraphicsUtility.CLASS.Graph();
                ZedGraph.ZedGraphControl graphControl = null;
                if (MarkerDataTable == null || !IsGraphWithMarker || MarkerDataTable.Rows.Count == 0)
                {
                    graphControl = graph.getGraph(BatchAlarmDataTable, AlarmDataTable, (DataTable)null, "",
                        default(GraphConstants.ChartType), false);
                }
                else
                {
                    try
                    {
                        graphControl = graph.getGraph(BatchAlarmDataTable, AlarmDataTable, MarkerDataTable, "",
                            default(GraphConstants.ChartType), true);
                    }
                    catch (Exception ex)
                    {
                        ReportLogger.Write("AlarmDataReport_PDF_Format_3 Marker Error : " + ex.ToString());
                        graphControl = graph.getGraph(BatchAlarmDataTable, AlarmDataTable, (DataTable)null, "",
                            default(GraphConstants.ChartType), false);
                    }
                }
                graphControl.Height = 350;
                graphControl.Width = 700;
                // The chart is rendered to PNG in memory and the bytes are passed to iText as an
                // image.
                System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
                graphControl.GetImage().Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                Image graphImage = iTextSharp.text.Image.GetInstance(pngStream.ToArray());

                // Chapters with empty titles and NumberDepth 0 show no heading or number. The
                // section indents the image by 50, and because iText starts each chapter on a new
                // page, the empty chapter after it keeps later content off the graph's page.
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section part = chapter.AddSection("", 0);

                Chapter emptyChapter = new Chapter("", 1);
                emptyChapter.NumberDepth = 0;
                Section emptyPart = emptyChapter.AddSection("", 0);

                // A combined report places the image inline after its title, with no chapters.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(graphImage);
                }
                else
                {
                    part.Add(graphImage);
                    part.Indentation = 50;
                    document.Add(chapter);
                    document.Add(emptyChapter);
                }
            }
            catch (Exception ex)
            {
                ReportLogger.Write("AlarmDataReport_PDF_Format_3 @ Generate() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Rows per page before a fixed-header flush; it starts at MAX_RECORDS_PER_PAGE and is
        /// replaced by 43 or 66 on each SetMargins call.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
    }
}
