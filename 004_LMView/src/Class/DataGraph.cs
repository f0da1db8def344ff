/*
 * Abstract base for data-graph reports, holding the graph image size, page margins and report
 * name. Its static GetInstance chooses a concrete PDF graph writer from the global template and
 * industry settings. SanitizeForGraph gives subclasses a copy of the batch data in which "OVER"
 * and "UNDER" readings become NaN before plotting.
 */
using iTextSharp.text;
using System.Data;
using ZedGraph;

namespace LMView.Class
{
    abstract class DataGraph : ReportTypes
    {
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };

        private string strReportName = "Data Graph";

        /// <summary>
        /// Default size of 750 wide by 375 high; the subclasses' SetMargins overwrite it with 550
        /// by 350 for a combined report on a portrait page.
        /// </summary>
        private int iWidth = 750;
        private int iHeight = 375;

        public int Width
        {
            get
            {
                return iWidth;
            }
            set
            {
                iWidth = value;
            }
        }
        public int Height
        {
            get
            {
                return iHeight;
            }
            set
            {
                iHeight = value;
            }
        }
        public float[] Margins
        {
            get
            {
                return fPageMargins;
            }
            set
            {
                fPageMargins = value;
            }
        }
        /// <summary>
        /// Defaults to "Data Graph"; in a combined report the subclasses print this name as the
        /// section title.
        /// </summary>
        public override string ReportName
        {
            get
            {
                return strReportName;
            }
            set
            {
                strReportName = value;
            }
        }
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.DATA_GRAPH;
            }
        }

        internal abstract override void Generate(Document document);

        /// <summary>
        /// Returns null for a non-PDF format or a template outside FORMAT_1 to FORMAT_4, so callers
        /// must check for null. FORMAT_1, FORMAT_3 and FORMAT_4 make the same choice:
        /// DataGraph_PDF_Format_1_3 for the Rubber industry and DataGraph_PDF_Format_1 for any
        /// other. FORMAT_2 always uses DataGraph_PDF_Format_2.
        /// </summary>
        internal static DataGraph GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataGraph_PDF_Format_1_3();
                    else
                        return new DataGraph_PDF_Format_1();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new DataGraph_PDF_Format_2();
                else if(ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataGraph_PDF_Format_1_3();
                    else
                        return new DataGraph_PDF_Format_1();
                }
            }

            return null;            
        }

        /// <summary>
        /// Returns a COPY of src with NON-TIME columns replaced by double.NaN
        /// wherever the cell is OVER or UNDER.
        /// The column named "Date And Time" is treated as time.
        /// </summary>
        protected static DataTable SanitizeForGraph(DataTable src)
        {
            // Null input gives null, which the graph writers pass straight on to getGraph.
            if (src == null) return null;

            DataTable clean = src.Copy();

            foreach (DataColumn col in clean.Columns)
            {
                if (col.ColumnName == "Date And Time")
                    continue;

                // Compares the text form of each cell, so only the exact upper-case strings match;
                // the source table itself is never modified.
                foreach (DataRow r in clean.Rows)
                {
                    string v = r[col]?.ToString();
                    if (v == "OVER" || v == "UNDER")
                        r[col] = double.NaN;
                }
            }

            // Accepting the edits leaves the copy with no pending row changes.
            clean.AcceptChanges();
            return clean;
        }
    }
}
