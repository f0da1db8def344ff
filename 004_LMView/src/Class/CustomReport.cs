/*
 * Writes custom report tables into a PDF with iTextSharp. GetInstance picks a layout class from
 * the global ReportConstants.REPORT_TEMPLATES, and the caller then passes an open Document to
 * Generate(Document). That method sets page orientation and margins, writes a header row from the
 * column captions and one text cell per value, shading rows marked TAG gray and every fifth other
 * row with the block colour. In combined reports the title and table are added straight to the
 * document, otherwise the table goes into an unnumbered chapter. Format_2 adds an alarm-tag layout
 * that spreads channel columns over several tables, and every layout logs errors instead of
 * rethrowing them.
 */
using System;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;
using System.Globalization;
using Process = System.Diagnostics.Process;
using Color = System.Drawing.Color;
using System.Windows.Forms;
namespace LMView.Class
{
    /// <summary>
    /// Base for the custom layouts: holds the margin fractions and report name, and fixes the
    /// report type; subclasses supply the table layout.
    /// </summary>
    abstract class CustomReport : ReportTypes
    {
        /// <summary>
        /// Four margin fractions; the Margins setter keeps the caller's array itself, not a copy.
        /// </summary>
        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Custom Report";

        internal abstract override void Generate(Document document);


        /// <summary>
        /// Only PDF is handled, and any other format or an unlisted template returns null, so
        /// callers must check the result. FORMAT_3 and FORMAT_4 share one class.
        /// </summary>
        internal static CustomReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new CustomReport_PDF_Format_1();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new CustomReport_PDF_Format_2();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                    ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new CustomReport_PDF_Format_3(); 

            }
            return null;
        }

        public float[] Margins
        {
            set
            {
                fPageMargins = value;
            }
            get
            {
                return fPageMargins;
            }
        }

        public override string ReportName
        {
            set
            {
                this.strReportName = value;
            }
            get
            {
                return this.strReportName;
            }
        }

        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.CUSTOM_REPORT;
            }
        }
    }

    /// <summary>
    /// Renders the whole data table as one table, the first column included.
    /// </summary>
    class CustomReport_PDF_Format_1 : CustomReport
    {
        /// <summary>
        /// Set by SetMargins to 45 in landscape and 75 in portrait.
        /// </summary>
        private int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;

        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            // Column 0 is left out of the channel count, so landscape is chosen only when more
            // than MAXIMUM_CHANNELS_FOR_PORTRAIT further columns exist. Margins are fractions of
            // the width and height read at the start of this method.
            if (CustomDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                maxRecordPerPage = 45;
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                         width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                         height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                         height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                maxRecordPerPage = 75;
                document.SetPageSize(PageSize.A4);
                document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                            width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                            height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                            height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // A combined report writes its centred title here between blank paragraphs; the
            // standalone path writes no title here.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));

            }

        }

        /// <summary>
        /// Callers must use Generate(Document); this overload throws NotSupportedException.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }

        internal override void Generate(Document document)
        {
            try
            {
                // Must run before any content, because it sets page size and margins and, in
                // combined mode, writes the title first.
                SetMargins(document);
                // Number depth 0 hides the chapter number; the section is only used in standalone
                // mode.
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section1 = chapter.AddSection("", 0);

                int rowCount = CustomDataTable.Rows.Count;
                int columnCount = CustomDataTable.Columns.Count;

                PdfPTable table = new PdfPTable(columnCount);
                table.WidthPercentage = 98;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3;
                // HeaderRows = 1 makes iTextSharp repeat the caption row on each page the table
                // spans.
                table.HeaderRows = 1;


                //Create Headers
                string[] headers = new string[columnCount];
                for (int i = 0; i < columnCount; i++)
                {
                    headers[i] = CustomDataTable.Columns[i].Caption;
                }
                ReportFormat.createTableHeaders(table, headers);

                //Create Table
                int tableLineCount = 1;
                for (int i = 0; i < rowCount; i++)
                {
                    Color? blockCellColor = null;
                    // A row whose first cell is exactly "TAG" is gray and does not advance the
                    // stripe counter. The counter is post-incremented, so the 5th, 10th and 15th
                    // other rows get BLOCK_CELL_BACKGROUND. Example: rows A, TAG, B, C, D, E shade
                    // only E, the fifth row that is not a TAG row.
                    if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                        blockCellColor = Color.Gray;
                    else
                        blockCellColor = tableLineCount++ % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : (Color?)null;
                    for (int j = 0; j < columnCount; j++)
                    {
                        string val = CustomDataTable.Rows[i][j].ToString();
                        // Values are written as the text from ToString; no number formatting
                        // happens here.
                        ReportFormat.createCell(table, val, false, ReportConstants.DATA_TABLE_TEXT_FONT, blockCellColor, 0, 1, 5, 8);

                    }
                }


                // In combined mode the table goes straight into the document and the chapter is
                // dropped.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(table);
                }
                else
                {
                    section1.Add(table);
                    document.Add(chapter);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the page size, margins or title may already
                // be in the document without a table.
                ReportLogger.Write("CustomReport_PDF_Format_1 @ Generate() Exception : " + ex.ToString());
            }
        }
    }

    /// <summary>
    /// Same table layout as Format_1 with a blank line before the table, plus a paged tag layout
    /// chosen when ReportName is "Tags".
    /// </summary>
    class CustomReport_PDF_Format_2 : CustomReport
    {

        private void SetMargins(Document document)
        {
            // Sets the shared static to 20 channels per page on each call; GenerateDataTagReport
            // divides the channels by this value, and any other reader of the static sees it too.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            // Unlike Format_1, this compares the full column count, first column included.
            if (CustomDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                         width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                         height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                         height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
             }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                            width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                            height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                            height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
             }
            // GenerateDataTagReport calls this once per page, so in combined mode each page of
            // channels gets the title.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph title = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                title.SetAlignment("CENTER");
                document.Add(title);
                document.Add(new Paragraph("\n"));
            }


        }

        internal override void Generate(Document document)
        {
            // Only the exact name "Tags" takes the tag layout, which sets its own margins page by
            // page.
            if (ReportName == "Tags")
            {
                GenerateDataTagReport(document);
                return;
            }

            try
            {
                SetMargins(document);
                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;
                Section section1 = chapter.AddSection("", 0);

                int rowCount = CustomDataTable.Rows.Count;
                int columnCount = CustomDataTable.Columns.Count;

                PdfPTable table = new PdfPTable(columnCount);
                table.WidthPercentage = 98;
                table.HorizontalAlignment = Element.ALIGN_CENTER;
                table.SpacingBefore = 3;
                table.HeaderRows = 1;


                //Create Headers
                string[] headers = new string[columnCount];
                for (int i = 0; i < columnCount; i++)
                {
                    headers[i] = CustomDataTable.Columns[i].Caption;
                }
                ReportFormat.createTableHeaders(table, headers);

                //Create Table
                int tableLineCount = 1;
                for (int i = 0; i < rowCount; i++)
                {
                    Color? blockCellColor = null;
                    if (CustomDataTable.Rows[i][0].ToString() == "TAG")
                        blockCellColor = Color.Gray;
                    else
                        blockCellColor = tableLineCount++ % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : (Color?)null;
                    for (int j = 0; j < columnCount; j++)
                    {
                        string val = CustomDataTable.Rows[i][j].ToString();
                        ReportFormat.createCell(table, val, false, ReportConstants.DATA_TABLE_TEXT_FONT, blockCellColor, 0, 1, 5, 8);

                    }
                }

                if (ReportInputs.IsCombineReport)
                {
                    document.Add(table);
                }
                else
                {

                    // The blank paragraph spaces the table from the section start, in standalone
                    // mode only.
                    section1.Add(new Paragraph(" "));
                    section1.Add(table);
                    document.Add(chapter);
                }

            }
            catch (Exception ex)
            {
                ReportLogger.Write("CustomReport_PDF_Format_2 @ Generate() Exception : " + ex.ToString());
            }
        }


        private void GenerateDataTagReport(Document document)
        {
            try
            {
                int reminder;
                // Columns 0 and 1 hold the alarm number and the time, and the rest are channels,
                // split into pages of MAXIMUM_CHANNELS_FOR_PAGE with any remainder on one more
                // page. Example: 45 columns give 43 channels; at 20 per page DivRem gives 2
                // remainder 3, so 3 pages. With no channel columns there are 0 pages and nothing
                // is written.
                int numberOfPages = Math.DivRem(CustomDataTable.Columns.Count - 2,
                    ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out reminder);
                if (reminder > 0)
                    numberOfPages++;
                // Table column of the first channel on the current page, moved on by one page
                // width at the bottom of the loop.
                int startIndex = 2;
                for (int i = 0; i < numberOfPages; i++)
                {
                    SetMargins(document);
                    Chapter chapter = new Chapter("", 1);
                    chapter.NumberDepth = 0;
                    Section section1 = chapter.AddSection("", 0);

                    //Add Tag Descriptions Table
                    section1.Add(new Paragraph("Tags and its description", ReportConstants.DATA_TABLE_HEADER_FONT));
                    // The legend goes in the section, which is written only in standalone mode.
                    section1.Add(new Paragraph("A1,A2,A3,A4 : Temperature Alarm has triggered;         B1,B2,B3,B4 : Temperature alarm is restored;", ReportConstants.DATA_TABLE_TEXT_FONT));

                    #region PAR/High temperature range devices
                    // The humidity legend appears only when devices are known, any device is not
                    // temperature-only and IncludeHumidity is set.
                    if (DeviceInfo != null && DeviceInfo.Count > 0)
                    {
                        if (DeviceInfo.TrueForAll(d => Constants.IsTemperatureOnlyProduct(d.ProductCode)))
                        {

                        }
                        else if (IncludeHumidity)
                        {
                            section1.Add(new Paragraph("A5,A6,A7,A8 : Humidity Alarm has triggered;                B5,B6,B7,B8 : Humidity alarm is restored;", ReportConstants.DATA_TABLE_TEXT_FONT));
                        }
                    }
                    #endregion
                
                    section1.Add(new Paragraph("Tag : Special Tag entered by the user.", ReportConstants.DATA_TABLE_TEXT_FONT));

                    int rowCount = CustomDataTable.Rows.Count;
                    int columnCount =CustomDataTable.Columns.Count;
                    // With at least one page's worth of channels, every page but the last shows
                    // MAXIMUM_CHANNELS_FOR_PAGE columns and the last shows the rest: 43 channels
                    // on page index 2 give 43 - 2 × 20 = 3, and exactly 40 give 20 on the second
                    // page. With fewer channels, one page shows them all.
                    if ((CustomDataTable.Columns.Count - 2) /  ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if (i + 1 == numberOfPages)
                            columnCount = CustomDataTable.Columns.Count - 2 - i * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;//To Handle Out Of Index Error When Only One Channels Found. Error Because of ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE - 1
                        else
                            columnCount = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        columnCount -= 2;//To eliminate the first two columns
                    }
                    // Two extra columns for the alarm number and the time.
                    PdfPTable table = new PdfPTable(columnCount + 2);
                    table.WidthPercentage = 100;
                    table.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.SpacingBefore = 3;
                    table.HeaderRows = 1;

                    //Create Headers
                    string[] headers = new string[columnCount + 2];
                    headers[0] = "Alarm No.";
                    headers[1] = "Time";
                    int headerIndex = 2;
                    // Captions come from this page's slice of channel columns.
                    for (int j = startIndex; j < columnCount + startIndex; j++)
                    {
                        headers[headerIndex++] = CustomDataTable.Columns[j].Caption;
                    }
                    ReportFormat.createTableHeaders(table, headers);
                    //Create Table 
                    DateTime temp = new DateTime();
                    // A banner row is emitted whenever the date differs from the previous
                    // row's, so consecutive rows on one date share a banner. The tracker resets
                    // per page, so each page opens with a banner.
                    DateTime? previousDate = null;
                    int tableLineCount = 1;
                    for (int j = 0; j < rowCount; j++)
                    {
                        // Every row of the data table appears on every page, carrying only that
                        // page's channel columns; column 1 must parse with DATE_TIME_FORMAT or the
                        // whole report stops at the catch.
                        temp = (DateTime)DateTime.ParseExact(CustomDataTable.Rows[j][1].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);

                        // The date-only format is the part of DATE_TIME_FORMAT before its first
                        // space, so the date must come first in that format.
                        string[] dateTimeSplitter = ReportConstants.DATE_TIME_FORMAT.Split(' ');

                        string colValue = null;
                        if (temp.Date != previousDate)
                        {
                            colValue = temp.ToString(dateTimeSplitter[0], CultureInfo.InvariantCulture);

                            Chunk chunk = new Chunk(colValue, ReportConstants.DATA_TABLE_HEADER_FONT);
                            Phrase phrase = new Phrase(chunk);
                            PdfPCell cell = new PdfPCell(phrase);
                            cell.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray.R,
                                System.Drawing.Color.LightGray.G, System.Drawing.Color.LightGray.B);
                            cell.Border = 0;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            // The banner spans every column of this page's table.
                            cell.Colspan = columnCount + 2;
                            table.AddCell(cell);
                            previousDate = temp.Date;
                        }
                        // No format provider is given here, so the time text follows the current
                        // culture.
                        colValue = temp.ToString(ReportConstants.TIME_STAMP_FORMAT);

                        Color? blockCellColor = null;
                        if (CustomDataTable.Rows[j][0].ToString() == "TAG")
                            blockCellColor = Color.Gray;
                        else
                            blockCellColor = tableLineCount++ % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : (Color?)null;
                        // Column 0 is written as it stands, so TAG rows show TAG under Alarm No.
                        ReportFormat.createCell(table, CustomDataTable.Rows[j][0].ToString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, blockCellColor, 0, 1, 5, 8);
                        ReportFormat.createCell(table, colValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, blockCellColor, 0, 1, 5, 8);
                        for (int k = startIndex; k < columnCount + startIndex; k++)
                        {
                            string val = CustomDataTable.Rows[j][k].ToString();
                            ReportFormat.createCell(table, val, false, ReportConstants.DATA_TABLE_TEXT_FONT, blockCellColor, 0, 1, 5, 8);

                        }
                    }
                    // In combined mode only the table is added, so the legend paragraphs in the
                    // section are not written.
                    if (ReportInputs.IsCombineReport)
                    {
                        document.Add(table);
                    }
                    else
                    {
                        section1.Add(table);
                        document.Add(chapter);
                    }

                    // Moves to the next slice of channel columns for the next page.
                    startIndex += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so pages already added stay in the document.
                ReportLogger.Write("CustomReport @ GenerateDataTagReport() Exception : " + ex.ToString());
            }
        }

        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
