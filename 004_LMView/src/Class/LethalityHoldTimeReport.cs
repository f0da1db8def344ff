/*
 * Abstract base for lethality hold-time reports: it picks a concrete PDF layout from the global
 * template setting and holds the page-margin fractions, report name and fixed report type that its
 * subclasses use.
 */
namespace LMView.Class
{
    abstract class LethalityHoldTimeReport : ReportTypes
    {
        /// <summary>
        /// Only PDF is handled: FORMAT_1 yields the Format_1 class, FORMAT_2, FORMAT_3 and FORMAT_4
        /// all share Format_2, and any other format or template returns null, which callers must
        /// check.
        /// </summary>
        internal static LethalityHoldTimeReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new LethalityHoldTimeReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2 ||
                            ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 ||
                                ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new LethalityHoldTimeReport_PDF_Format_2();
            }
            return null;
        }
        internal abstract override void Generate(iTextSharp.text.Document document);

        /// <summary>
        /// Page margins as fractions of page size, read through the ReportConstants margin indices.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Lethality Calculations";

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

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.F0_FH_REPORT; }
        }
    }
}
