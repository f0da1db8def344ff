namespace LMView.Class
{
    /// <summary>
    /// Base of the hold time report; GetInstance picks the PDF layout from the template.
    /// </summary>
    abstract class HoldTimeReport : ReportTypes
    {
        private string strReportName = "Hold Time Report";

        /// <summary>
        /// Formats 2, 3 and 4 share one layout. Non-PDF formats return null.
        /// </summary>
        internal static HoldTimeReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new HoldTimeReport_PDF_Format_1();
                else
                    return new HoldTimeReport_PDF_Format_2();
            }
            return null;
        }

        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.HOLD_TIME_REPORT; }
        }
    }
}
