/*
 * Builds table cells for iTextSharp PDF reports and lets callers change the report settings stored
 * in ReportConstants. The setters are instance methods but write static fields, so every
 * ReportFormat instance and every later report sees the result. For PdfPTable, a chain of
 * createCell overloads fills in defaults step by step and ends in one method that configures and
 * adds the cell. A separate pair of methods builds cells for the older Table type, where
 * createTableHeaders also closes the header section.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using static LMView.Class.ReportConstants;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace LMView.Class
{
    public class ReportFormat
    {

        /// <summary>
        /// Holds no state: every setting lives in static fields of ReportConstants.
        /// </summary>
        public ReportFormat()
        {


        }

        public void SetReportTemplates(ReportTemplates reportTemplate)
        {
            REPORT_TEMPLATES = reportTemplate;
        }

        /// <summary>
        /// The arguments go in the order left, right, top, bottom, matching the ReportConstants
        /// margin indexes. Each call stores a new array rather than changing the old one.
        /// </summary>
        public void SetTitlePageMargins(float fLeft, float fRight, float fTop, float fBottom)
        {
            TITLE_PAGE_MARGINS = new float[] { fLeft, fRight, fTop, fBottom };
        }

        public void SetPortraitPageMargins(float fLeft, float fRight, float fTop, float fBottom)
        {
            PORTRAIT_PAGE_MARGINS = new float[] { fLeft, fRight, fTop, fBottom };
        }

        public void SetLandscapePageMargins(float fLeft, float fRight, float fTop, float fBottom)
        {
            LANDSCAPE_PAGE_MARGINS = new float[] { fLeft, fRight, fTop, fBottom };
        }

        /// <summary>
        /// The value is stored as given, with no check; zero or a negative number is kept as it is.
        /// </summary>
        public void SetMaximumChannelsForPortrait(int iValue)
        {
            MAXIMUM_CHANNELS_FOR_PORTRAIT = iValue;
        }

        public void SetMaxRecordsPerPage(int iValue)
        {
            MAX_RECORDS_PER_PAGE = iValue;
        }

        /// <summary>
        /// These colours go into ReportConstants. The header helpers below pass Color.Gray and
        /// Color.LightGray directly, so these setters do not change the header rows those helpers
        /// build.
        /// </summary>
        public void SetHeaderCellBackground(Color objColor)
        {
            HEADER_CELL_BACKGROUND = objColor;
        }
        public void SetBlockCellBackground(Color objColor)
        {
            BLOCK_CELL_BACKGROUND = objColor;
        }
        public void SetTimestampCellBackground(Color objColor)
        {
            TIMESTAMP_CELL_BACKGROUND = objColor;
        }

        /// <summary>
        /// Sets only the date pattern. A later SetDateTimeFormat call replaces it with the date
        /// part of its own pattern.
        /// </summary>
        public void SetDateStampFormat(string sFormat)
        {
            DATE_STAMP_FORMAT = sFormat;
        }

        public void SetTimeStampFormat(string sFormat)
        {
            TIME_STAMP_FORMAT = sFormat;
        }

        /// <summary>
        /// The full pattern is stored first. For "dd-MM-yyyy HH:mm:ss", the split gives
        /// "dd-MM-yyyy" as the date stamp, and TIME_STAMP_FORMAT is not touched. A pattern with no
        /// space becomes the date stamp whole.
        /// </summary>
        public void SetDateTimeFormat(string sFormat)
        {
            try
            {
                ReportConstants.DATE_TIME_FORMAT = sFormat;
                // Split always returns at least one element for a non-null string, so the length
                // test holds. A null sFormat is stored as null, then Split throws, and the catch
                // leaves DATE_STAMP_FORMAT as it was.
                string[] DATE_TIME = sFormat.Split(new char[] { ' ' });
                if (DATE_TIME.Length > 0) ReportConstants.DATE_STAMP_FORMAT = DATE_TIME[0];
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Adds one header cell per name, in order, on a gray background. Because header is true,
        /// each cell's height is fixed by its number of lines.
        /// </summary>
        internal void createTableHeaders(PdfPTable table, string[] headerNames)
        {
            foreach (string headerName in headerNames)
            {
                createCell(table, headerName, true, ReportConstants.DATA_TABLE_HEADER_FONT, Color.Gray, Rectangle.NO_BORDER, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE, -1f);
            }
        }

        /// <summary>
        /// The first group of names gets gray cells and the second group light gray, all added as
        /// one run of cells in the table.
        /// </summary>
        internal void createTableHeadersWithTwoCOlor(PdfPTable table, string[] headerNames1, string[] headerNames2)
        {
            foreach (string headerName in headerNames1)
            {
                createCell(table, headerName, true, ReportConstants.DATA_TABLE_HEADER_FONT, Color.Gray, Rectangle.NO_BORDER, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE, -1f);
            }
            foreach (string headerName in headerNames2)
            {
                createCell(table, headerName, true, ReportConstants.DATA_TABLE_HEADER_FONT, Color.LightGray, Rectangle.NO_BORDER, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE, -1f);
            }
        }

        /// <summary>
        /// Plain cell: no background, no border, centred, default leading.
        /// </summary>
        internal void createCell(PdfPTable table, string value, bool header, Font font)
        {
            createCell(table, value, header, font, null);
        }

        /// <summary>
        /// With no background colour given, the cell has no fill.
        /// </summary>
        internal void createCell(PdfPTable table, string value, bool header, Font font, Color? background)
        {
            createCell(table, value, header, font, background, Rectangle.NO_BORDER, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE);
        }

        internal void createCell(PdfPTable table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign)
        {
            createCell(table, value, header, font, background, border, hAlign, vAlign, -1f);
        }

        /// <summary>
        /// Passes padding 0 and a span of one, so every overload above this one also produces cells
        /// with zero padding.
        /// </summary>
        internal void createCell(PdfPTable table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign, float leading)
        {
            createCell(table, value, header, font, background, border, hAlign, vAlign, leading, 0, 1);
        }

        /// <summary>
        /// This is the only overload in the chain that lets the caller choose the padding; the span
        /// is still one.
        /// </summary>
        internal void createCell(PdfPTable table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign, float leading, float padding)
        {
            createCell(table, value, header, font, background, border, hAlign, vAlign, leading, padding, 1);
        }

        /// <summary>
        /// A value of -1 for hAlign or vAlign, or -1f for leading, leaves the iTextSharp default in
        /// place. Header height is 15 per line of text: "Channel\nUnit" splits into 2 lines, which
        /// gives 30. Only RGB is copied into the PDF colour; a fully transparent colour such as
        /// Color.Empty means no background, like null. A null value
        /// throws at the Split, before any cell is added.
        /// </summary>
        internal void createCell(iTextSharp.text.pdf.PdfPTable table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign, float leading, float padding, int colSpan)
        {
            int iHeaderLines = value.Split("\n".ToCharArray()).Length;
            PdfPCell cell = new PdfPCell(new Phrase(value, font));
            if (background != null && background.Value.A != 0) cell.BackgroundColor = new iTextSharp.text.BaseColor(background.Value.R, background.Value.G, background.Value.B);
            cell.Border = border;
            if (hAlign > -1) cell.HorizontalAlignment = hAlign;
            if (vAlign > -1) cell.VerticalAlignment = vAlign;
            if (leading > -1f) cell.SetLeading(leading, 0f);
            if (header) cell.FixedHeight = 15f * iHeaderLines;
            cell.Colspan = colSpan;
            // Padding is always assigned, so the value from the caller, or 0 from the shorter
            // overloads, replaces iTextSharp's own default.
            cell.Padding = padding;
            table.AddCell(cell);
        }

        /// <summary>
        /// EndHeaders marks the cells added so far as the table's header, so this must run before
        /// any data cells are added to the table.
        /// </summary>
        internal void createTableHeaders(Table table, string[] headerNames)
        {
            foreach(string headerName in headerNames)
            {
                createCell(table, headerName, true, ReportConstants.DATA_TABLE_HEADER_FONT, Color.Gray, Rectangle.NO_BORDER, Element.ALIGN_CENTER, Element.ALIGN_MIDDLE, -1f);
            }
            table.EndHeaders();
        }

        /// <summary>
        /// Unlike the PdfPTable version, hAlign is assigned even when it is -1. Padding and span
        /// are not set, so the Table's own defaults apply.
        /// </summary>
        internal void createCell(Table table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign, float leading)
        {
            Chunk chunk = new iTextSharp.text.Chunk(value, font);
            Cell cell = new iTextSharp.text.Cell(chunk);
            if (header) cell.Header = header;
            if (background != null && background.Value.A != 0) cell.BackgroundColor = new iTextSharp.text.BaseColor(background.Value.R, background.Value.G, background.Value.B);
            cell.Border = border;
            cell.HorizontalAlignment = hAlign;
            if (vAlign > -1) cell.VerticalAlignment = vAlign;
            if (leading > -1f) cell.Leading = leading;
            table.AddCell(cell);
        }

        /// <summary>
        /// Configures and adds the cell the same way as createCell(Table, ...), then returns that
        /// same Cell instance to the caller.
        /// </summary>
        internal Cell _createCell(Table table, string value, bool header, Font font, Color? background, int border, int hAlign, int vAlign, float leading)
        {
            Chunk chunk = new Chunk(value, font);
            Cell cell = new Cell(chunk);
            if (header) cell.Header = header;
            if (background != null && background.Value.A != 0) cell.BackgroundColor = new iTextSharp.text.BaseColor(background.Value.R, background.Value.G, background.Value.B);
            cell.Border = border;
            cell.HorizontalAlignment = hAlign;
            if (vAlign > -1) cell.VerticalAlignment = vAlign;
            if (leading > -1f) cell.Leading = leading;
            table.AddCell(cell);
            return cell;
        }
    }
}
