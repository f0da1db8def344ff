/*
 * Defines the shared base for alarm reports: a fixed report type, a changeable name and page
 * margins, and a factory that picks the concrete PDF renderer from the global template setting.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using GraphicsUtility;
using GraphicsUtility.UI;
using ZedGraph;
using GraphicsUtility.CLASS;

namespace LMView.Class
{
    /// <summary>
    /// This class shows alarm report
    /// </summary>
    internal abstract class AlarmReport : ReportTypes
    {
        //page margin configuration, left, right , top, bottom
        private float[] fPageMargins = new float[] { .08f, .03f, .02f, .02f };
        private string strReportName = "Alarm Report";
         
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Returns the Format_1 or Format_2 renderer for those templates and the Format_3 renderer
        /// for both FORMAT_3 and FORMAT_4; a non-PDF format or any other template yields null.
        /// </summary>
        internal static AlarmReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new AlarmReport_PDF_Format_1();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new AlarmReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3)
                    return new AlarmReport_PDF_Format_3();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new AlarmReport_PDF_Format_3();
            }
            return null;
        }

        /// <summary>
        /// inject in page margin settings
        /// left, right , top, bottom
        /// </summary>        
        internal float[] Margins
        {
            // The getter returns the array itself, so changing its elements changes this report's
            // margins.
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }

        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        /// <summary>
        /// Always ALARM_REPORT, whatever the output format.
        /// </summary>
        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.ALARM_REPORT; }
        }

    }
}
