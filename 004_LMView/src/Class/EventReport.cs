/*
 * Defines the event report type and its PDF output. The abstract EventReport holds the report
 * name, margins and type, and GetInstance maps a report format to a concrete class, returning null
 * for anything but PDF. EventReport_PDF_Format_1 writes EventDataTable as one table: its columns
 * become headers and every cell is copied as text. The table is either added straight to the
 * document when reports are combined, or wrapped in an unnumbered chapter.
 */
namespace LMView.Class
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    // iTextSharp Classes
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    #region EventReport(Abstract Repot Class)

    /// <summary>
    /// Event Report class (derived from ReportTypes class)
    /// </summary>
    abstract class EventReport : ReportTypes
    {
        /// <summary>
        /// Four margin values, returned and replaced as the same array instance by Margins.
        /// SetMargins below takes its margins from ReportConstants instead.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f }; // This is set the default margins
        private string strReportName = "Event Report";

        /// <summary>
        /// Sets the pagemargin of the report
        /// </summary>
        public float[] Margins
        {
            // Returns the field itself, so changes made through the returned array affect this
            // report.
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }

        /// <summary>
        /// Sets/Gets the name of the report
        /// </summary>
        public override string ReportName
        {            
            get{ return strReportName;}
            set{ strReportName = value;}
        }

        /// <summary>
        /// Gets report type
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.EVENT_REPORT;
            }
        }        

        /// <summary>
        /// Call the concrete report for creating a PDF
        /// </summary>
        /// <param name="document">Report file</param>
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Call EXCEL Report generation method
        /// </summary>

        /// <summary>
        /// Static method for creating instance of derived event report calss
        /// </summary>
        /// <param name="reportFormat">Report Format</param>
        /// <returns>Returns EventReport Class</returns>
        internal static EventReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {            
            // Only PDF has an event report implementation. Every other format yields null, which
            // callers must check.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                return new EventReport_PDF_Format_1();
            }
            else
                return null;
        }
    }

    #endregion EventReport(Abstract Repot Class)

    #region EventReport_PDF_Format_1

    /// <summary>
    /// Generates PDF Event Report
    /// </summary>
    class EventReport_PDF_Format_1 : EventReport
    {
        /// <summary>
        /// Set specified Page margin for the document
        /// </summary>
        /// <param name="document"></param>        
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeigth = document.PageSize.Height;
            // Event tables wider than the portrait limit switch to rotated A4. Margins scale from
            // the page size in effect before the switch.
            if (EventDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4);

                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeigth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // In combined mode the report name is printed centred between blank lines. Unlike the
            // batch reports, no new page is started for standalone output.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph para = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                para.SetAlignment("CENTER");
                document.Add(para);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Generates Event Batch Data PDF Report
        /// </summary>
        /// <param name="document">Report file</param>
        internal override void Generate(Document document)
        {            
            // A missing event table writes nothing at all, not even page setup.
            if (EventDataTable == null)
                return;
            try
            {
                SetMargins(document);
                Chapter Chapter = new Chapter("", 1);
                Chapter.NumberDepth = 0;
                Section Section = Chapter.AddSection("", 0);
                int rows = EventDataTable.Rows.Count;
                int columns = EventDataTable.Columns.Count;
                // One PDF column per event column, with no separate time column.
                PdfPTable datatable = new PdfPTable(columns);
                datatable.WidthPercentage = 98;
                datatable.HorizontalAlignment = Element.ALIGN_CENTER;
                datatable.SpacingBefore = 3;
                datatable.HeaderRows = 1;
                // For exactly four columns the last column gets twice the width of each other one
                // (relative widths 20, 20, 20, 40).
                if (columns == 4) datatable.SetWidths(new int[] { 20, 20, 20, 40 });
                string[] Headers = new string[columns];

                for (int i = 0; i < columns; i++)
                {
                    // Column captions become the header row, so they must be set on EventDataTable
                    // beforehand.
                    Headers[i] = EventDataTable.Columns[i].Caption;
                }

                ReportFormat.createTableHeaders(datatable, Headers);
                // Rows are copied in table order with no shading, since backgroundColor stays
                // null.
                if (rows > 0)
                {
                    for (int itrRows = 0; itrRows < rows; itrRows++)
                    {                        
                        // For each column in EventDataTable add a data cell to the datatable
                        System.Drawing.Color? backgroundColor = null;                        
                        for (int itrCols = 0; itrCols < columns; itrCols++)
                        {
                            string sValue = EventDataTable.Rows[itrRows][itrCols].ToString();                            
                            ReportFormat.createCell(datatable, sValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, backgroundColor);
                        }
                    }
                }
                else
                {
                    // An empty event table still gets one row of "-" placeholders so the header is
                    // not printed alone.
                    for (int itrCols = 0; itrCols < columns; itrCols++)
                    {
                        ReportFormat.createCell(datatable, "-", false, ReportConstants.DATA_TABLE_TEXT_FONT);
                    }
                }

                // Combined reports add the bare table to the current flow.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(datatable);
                }
                else
                {
                    // Standalone reports wrap the table in a chapter whose NumberDepth of 0 hides
                    // the chapter number.
                    Section.Add(datatable);
                    document.Add(Chapter);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }    

    #endregion EventReport_PDF_Format_1
}
