/*
 * Adds a Mean Kinetic Temperature table for every column of MKTDataTable to an iTextSharp PDF
 * document. Generate sets an A4 page with portrait margins and builds a three-column table. The
 * table opens with a Parameter/Value/Unit heading and an activation energy row. For each channel
 * it then adds four rows: a name and unit heading, followed by the MKT in °C, °F and K. A combined
 * report adds the table straight after a centred title; otherwise the table is wrapped in an
 * unnumbered chapter. Errors are logged, and the document keeps whatever was added before the
 * failure.
 */
using System;
using AuditTrail;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace LMView.Class
{
    class MKTReport_PDF_Format_2 : MKTReport
    {
        /// <summary>
        /// Margins are fractions of the width and height read before the switch to A4, so they
        /// follow the page size the document had on entry. Example: a fraction of 0.05 on a 595 pt
        /// wide page gives a margin of about 30 pt.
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

            // Only combined reports get the report name as a centred title with a blank line above
            // and below it.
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
            // With no table nothing is written at all, not even the margins.
            if (MKTDataTable == null)
                return;
            try
            {
                SetMargins(document);

                Chapter MKTChapter = new Chapter("", 1);
                Section MKTSection;
                // NumberDepth 0 together with empty titles keeps iTextSharp from printing chapter
                // and section numbers.
                MKTChapter.NumberDepth = 0;
                MKTSection = MKTChapter.AddSection("", 0);

                // With three columns, cells fill rows left to right in the order createCell is
                // called. Every block below therefore adds a multiple of three cells to keep rows
                // aligned.
                PdfPTable MKTTable_Top = new PdfPTable(3);
                MKTTable_Top.WidthPercentage = 65;
                MKTTable_Top.HorizontalAlignment = Element.ALIGN_CENTER;
                MKTTable_Top.SpacingBefore = 3;

                ReportFormat.createCell(MKTTable_Top, "Parameter", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "Value", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "Unit", true, ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray,
                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);

                ReportFormat.createCell(MKTTable_Top, "Activation Energy", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, (ReportInputs.ActivityEnergy).ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                ReportFormat.createCell(MKTTable_Top, "K Cal/mol", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);


                #region "create data cell"
                for (int i = 0; i < MKTDataTable.Columns.Count; i++)
                {
                    // The caption holds the name and unit separated by a newline. A caption
                    // without a newline throws on index 1; the exception is caught below, and
                    // because the table is added only after the loop, none of it reaches the
                    // document.
                    string ChannelName = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[0];
                    string ChannelUnit = MKTDataTable.Columns[i].Caption.Split("\n".ToCharArray())[1];

                    // calculateMKT comes from MKTReport, and its result is treated here as degrees
                    // Celsius.
                    double mkt = calculateMKT(i);


                    double mktDegC = mkt;
                    // Example: 25 °C gives 77.00 °F here and 298.15 K on the next line.
                    double mktDegF = (mkt * 1.8) + 32;
                    double mktDegK = mkt + 273.15;

                    // Each channel adds one light-grey heading row (name, blank, unit) and three
                    // value rows, twelve cells in all. {0:F} uses the current culture's default
                    // number of decimals.
                    ReportFormat.createCell(MKTTable_Top, ChannelName, true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, "", true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, ChannelUnit, true, ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);

                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, string.Format("{0:F}", mktDegC), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg C", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);

                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, string.Format("{0:F}", mktDegF), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg F", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "MKT", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, string.Format("{0:F}", mktDegK), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                    ReportFormat.createCell(MKTTable_Top, "Deg K", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                }
                #endregion


                // A combined report adds the bare table below the title written in SetMargins;
                // otherwise the table goes into the section and the whole chapter is added.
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
                ReportLogger.Write("MKTReport_PDF_Format_2 @ Generate() Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// This format only writes into a PDF Document, so the string overload is not supported.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
