/*
 * Writes an MKT table on a portrait A4 page. A header row and the activation-energy row come
 * first, followed by one row per channel column with its name, mean kinetic temperature and unit.
 * Does nothing when MKTDataTable is null, and logs any exception instead of throwing.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    class MKTReport_PDF_Format_1 : MKTReport
    {
        /// <summary>
        /// Always portrait A4. Unlike the lethality report, it starts no new page here; a combined
        /// report gets a centred title between blank lines.
        /// </summary>
        private void SetMargins(Document document)
        {
            
            // Width and height are read before SetPageSize, so the margins are computed from the
            // size that was in effect before.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            document.SetPageSize(iTextSharp.text.PageSize.A4);
            document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph topic = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                topic.SetAlignment("CENTER");
                document.Add(topic);
                document.Add(new Paragraph("\n"));
            }
        }
       
        internal override void Generate(Document document)
        {
            if (this.MKTDataTable == null)
                return;
            try
            {
                SetMargins(document);

                Chapter chapter = new Chapter("", 1);
                chapter.NumberDepth = 0;

                Section section = chapter.AddSection("", 0);

                // Three columns throughout: Parameter, Value and Unit, relabelled for the channel
                // rows further below.
                int iColms = 3;
                iTextSharp.text.pdf.PdfPTable parameterTable = new iTextSharp.text.pdf.PdfPTable(iColms);
                parameterTable.WidthPercentage = 65;
                parameterTable.HorizontalAlignment = 1;//Element.ALIGN_CENTER
                parameterTable.SpacingBefore = 3;

                iTextSharp.text.pdf.PdfPTable parameterforcalculateKTable = new iTextSharp.text.pdf.PdfPTable(iColms);
                parameterforcalculateKTable.WidthPercentage = 65;
                parameterforcalculateKTable.HorizontalAlignment = 1;//Element.ALIGN_CENTER

                // Dark gray header row with the parameter column titles.
                this.ReportFormat.createCell(parameterTable, "Parameter", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                this.ReportFormat.createCell(parameterTable, "Value", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                this.ReportFormat.createCell(parameterTable, "Unit", true,
                    ReportConstants.DATA_TABLE_HEADER_FONT, System.Drawing.Color.Gray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);

                // The activation energy row shows the raw input value with its unit label.
                this.ReportFormat.createCell(parameterTable, "Activation Energy", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                this.ReportFormat.createCell(parameterTable, this.ReportInputs.ActivityEnergy.ToString(), false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);
                this.ReportFormat.createCell(parameterTable, "K Cal/mol", false,
                    ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 3);

                // A light gray sub-header starts the per-channel section and reuses the three
                // columns as Channel No, Value and Unit.
                this.ReportFormat.createCell(parameterTable, "Channel No", true,
                    ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                this.ReportFormat.createCell(parameterTable, "Value", true,
                    ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);
                this.ReportFormat.createCell(parameterTable, "Unit", true,
                    ReportConstants.TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 0, 1, 5, -1, 3);

                // Each MKTDataTable column is one channel, matched by index to the
                // ChannelDataTable column that holds its name and unit.
                for (int iColumn = 0; iColumn < this.MKTDataTable.Columns.Count; iColumn++)
                {
                    double dMKT = calculateMKT(iColumn);
                    this.ReportFormat.createCell(parameterTable,
                        this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][iColumn].ToString(), false,
                        ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    // The MKT is already rounded to two decimals, and it is printed with two
                    // decimals.
                    this.ReportFormat.createCell(parameterTable, string.Format("{0:F}", dMKT), false,
                        ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                    this.ReportFormat.createCell(parameterTable,
                        this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][iColumn].ToString(), false,
                        ReportConstants.TABLE_TEXT_FONT, null, 0, 1, 5, -1, 3);
                }

                // Combined reports add the table directly; otherwise it goes in through a
                // numberless chapter so it begins as its own chapter.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(parameterTable);
                }
                else
                {
                    section.Add(parameterTable);
                    document.Add(chapter);
                }
            }
            catch (Exception e)
            {
                ReportLogger.Write("MKTReport_PDF_Format_1 @ Generate() Exception : " + e.ToString());
            }
        }

        /// <summary>
        /// Only the Document overload produces output; this overload always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
