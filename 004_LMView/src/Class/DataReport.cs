/*
 * Abstract base for tabular data reports. It holds the report name and a margin array and reports
 * its type as DATA_REPORT, while its static GetInstance picks a concrete PDF writer from the
 * global template and industry settings.
 */
using iTextSharp.text;
using ZedGraph;

namespace LMView.Class
{
    abstract class DataReport : ReportTypes
    {
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };

        private string strReportName = "Data Report";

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
        /// <summary>
        /// Fixed to DATA_REPORT, with no setter.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.DATA_REPORT;
            }
        }

        internal abstract override void Generate(Document document);

        /// <summary>
        /// Returns null for a non-PDF format, for a template outside FORMAT_1 to FORMAT_4, and for
        /// an industry other than Pharma, Tyre or Rubber under FORMAT_1, FORMAT_3 or FORMAT_4.
        /// Pharma and Tyre share a writer in each of those templates: DataReport_PDF_Format_1, or
        /// DataReport_PDF_Format_3 under FORMAT_3 and FORMAT_4. Rubber gets the matching _3
        /// variant. FORMAT_2 ignores the industry and always returns DataReport_PDF_Format_2.
        /// </summary>
        internal static DataReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Pharma)
                        return new DataReport_PDF_Format_1();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Tyre)
                        return new DataReport_PDF_Format_1();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataReport_PDF_Format_1_3();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                {
                    return new DataReport_PDF_Format_2();
                }
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                {
                    if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Pharma)
                        return new DataReport_PDF_Format_3();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Tyre)
                        return new DataReport_PDF_Format_3();
                    else if (ReportConstants.REPORT_FOR_INDUSTRY == ReportConstants.ReportForIndustry.Rubber)
                        return new DataReport_PDF_Format_3_3();
                }                
            }

            return null;            
        }
    }
}
