/*
 * Base type for interval calculation reports. It holds default page margins and a report name, and
 * its static GetInstance returns the PDF subclass that matches the global REPORT_TEMPLATES
 * setting. Subclasses provide the Document-based Generate.
 */
using System.Windows.Forms ;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LMView.Class
{
    abstract class IntervalCalculationsReport : ReportTypes
    {
        /// <summary>
        /// Four page margins, each a fraction of the page size.
        /// </summary>
        private float[] fPageMargins = { 0.08F, 0.03F, 0.02F, 0.02F };
        private string strReportName = "Interval Calculations";
       
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Returns null for any format other than PDF, and for templates other than FORMAT_1 to
        /// FORMAT_4, so callers must check the result. FORMAT_3 and FORMAT_4 share the same class.
        /// </summary>
        internal static IntervalCalculationsReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new IntervalCalculationsReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new IntervalCalculationsReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                    ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new IntervalCalculationsReport_PDF_Format_3();
            }
            return null;
        }

        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }
       
        public override string ReportName
        { 
            get { return strReportName; } 
            set { strReportName = value; } 
        }

        /// <summary>
        /// A fixed value with no setter, reporting AVERAGE_SUMMARY_REPORT for every subclass.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT; }
        }
    }
}
