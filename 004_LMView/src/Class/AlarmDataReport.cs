namespace LMView.Class
{
    /// <summary>
    /// Base of the alarm data report; GetInstance picks the PDF layout from the template.
    /// </summary>
    abstract class AlarmDataReport : ReportTypes
    {
        private string strReportName = "Alarm Data Report";

        /// <summary>
        /// Formats 3 and 4 share one layout. Non-PDF formats return null.
        /// </summary>
        internal static AlarmDataReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new AlarmDataReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new AlarmDataReport_PDF_Format_2();
                else
                    return new AlarmDataReport_PDF_Format_3();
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
            get { return ReportConstants.ReportType.ALARM_DATA_REPORT; }
        }
    }
}
