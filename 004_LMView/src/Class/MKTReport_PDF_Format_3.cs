/*
 * Adds a Mean Kinetic Temperature table for every column of MKTDataTable to an iTextSharp PDF
 * document. Generate sets an A4 page with portrait margins and builds a three-column table opened
 * by a Parameter/Value/Unit heading and an activation energy row. The heading row repeats on each
 * page the table spans. Each channel then adds a name and unit heading plus MKT rows in °C, °F and
 * K, formatted with that channel's precision when AlarmDataTable provides one. A combined report
 * adds the table under a centred title, while a standalone report wraps it in an unnumbered
 * chapter; errors are logged and swallowed.
 */
using System;
using AuditTrail;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace LMView.Class
{
    class MKTReport_PDF_Format_3 : MKTReport
    {
        /// <summary>
        /// The fractions are applied to the width and height the document had before it is switched
        /// to A4, with width for left and right and height for top and bottom.
        /// </summary>
        private void SetMargins(Document document)
        {
            float width = document.PageSize.Width;
            float height = document.PageSize.Height;
            document.SetPageSize(PageSize.A4);
            document.SetMargins(width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                             width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                             height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            // Only combined reports get the report name as a centred title with a blank line on
            // each side.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph paragraph_PageTitle = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                paragraph_PageTitle.SetAlignment("CENTER");
                document.Add(paragraph_PageTitle);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(iTextSharp.text.Document document)
        {
            // With no table the method returns before touching margins or content.
            if (MKTDataTable == null)
                return;
            try
            {
                SetMargins(document);

                Chapter MKTChapter = new Chapter("", 1);
                Section MKTSection;
                // NumberDepth 0 with empty titles suppresses iTextSharp's chapter and section
                // numbering.
                MKTChapter.NumberDepth = 0;
                MKTSection = MKTChapter.AddSection("", 0);

                PdfPTable MKTTable_Top = new PdfPTable(3);
                MKTTable_Top.WidthPercentage = 65;
                MKTTable_Top.HorizontalAlignment = Element.ALIGN_CENTER;
                MKTTable_Top.SpacingBefore = 3;
                // HeaderRows = 1 makes iTextSharp repeat the first row (Parameter, Value, Unit) at
                // the top of each page the table spans.
                MKTTable_Top.HeaderRows = 1;

                ReportFormat.createCell(MKTTable_Top, "Parameter", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "Value", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "Unit", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);

                ReportFormat.createCell(MKTTable_Top, "Activation Energy", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, (ReportInputs.ActivityEnergy).ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "K Cal/mol", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);

                // Declared outside the loop, but all three are reassigned for every channel before
                // they are used.
                string strdegc, strdegf, strdegk;

                #region "create data cell"
                for (int i = 0; i < MKTDataTable.Columns.Count; i++)
                {
                    // Name and unit are split from the caption at its newline. A caption without
                    // one throws on index 1, and because the table is added only after the loop,
                    // nothing of it reaches the document.
                    string ChannelName = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[0];
                    string ChannelUnit = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[1];

                    // calculateMKT is inherited from MKTReport, and its result is treated as
                    // degrees Celsius.
                    double mkt = calculateMKT(i);


                    double mktDegC = mkt;
                    // Example: 25 °C gives 77.00 °F here and 298.15 K on the next line.
                    double mktDegF = (mkt * 1.8) + 32;
                    double mktDegK = mkt + 273.15;


                    // Set MKT precision
                     strdegc = string.Format("{0:F}", mktDegC);
                     // These defaults use {0:F}, which takes the current culture's default number
                     // of decimals, and they remain in place when AlarmDataTable has no row 3.
                     strdegf = string.Format("{0:F}", mktDegF);
                     strdegk = string.Format("{0:F}", mktDegK);
                    // Row 3 holds an integer per channel that ReportConstants.GetPrecision turns
                    // into a format string. Column i matches MKTDataTable column i directly, and
                    // the same precision is used for all three units. An entry that is not an
                    // integer throws and is logged by the catch below.
                    if(AlarmDataTable.Rows.Count>3)
                    {
                        strdegc = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())), mktDegC);
                        strdegf = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())), mktDegF);
                        strdegk = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][i].ToString())), mktDegK);
                    }


                    // Each channel adds four rows of three cells: a light-grey name and unit
                    // heading, then the °C, °F and K values.
                    ReportFormat.createCell(MKTTable_Top, ChannelName, true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, "", true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, ChannelUnit, true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);

                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, strdegc, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg C", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);

                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, strdegf, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg F", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, strdegk, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg K", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                }
                #endregion


                // A combined report adds the bare table below the title from SetMargins; otherwise
                // the table is placed in the section and the chapter is added.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(MKTTable_Top);
                }
                else
                {
                    MKTSection.Add(MKTTable_Top);
                    document.Add(MKTChapter);
                }
            }
            catch (Exception e)
            {
                ReportLogger.Write("MKTReport_PDF_Format_3 @ Generate() Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// Only PDF output through a Document is supported by this class.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
