/*
 * Abstract base for the observation-and-conclusion report section. It holds the two texts, a
 * report name and a margins array, always reports its type as OBSERVATION_CONCLUSION, and picks a
 * PDF or HTML subclass through GetInstance.
 */
using iTextSharp.text;

namespace LMView.Class
{
    public abstract class ObservationConclusion : ReportTypes
    {
        #region Objects

        private float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Observation Conclusion";

        #endregion

        #region Virtual Functions

        /// <summary>
        /// Each format subclass writes Observation and Conclusion into the given iTextSharp
        /// document.
        /// </summary>
        internal abstract override void Generate(Document document);

        #endregion

        /// <summary>
        /// PDF and HTML have an implementation; any other format returns null, so callers must
        /// check the result.
        /// </summary>
        internal static ObservationConclusion GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                return new ObservationConclusion_PDF_Format_1();
            }
            else if (reportFormat == ReportConstants.ReportFormat.HTML)
                return new ObservationConclusion_HTML_Format_1();
            else
                return null;
        }

        #region "CLASS PROPERTIES"

        public float[] Margins
        {
            get { return fPageMargins; }
            set { this.fPageMargins = value; }
        }

        /// <summary>
        /// Defaults to "Observation Conclusion". The PDF subclass prints it as a centred page title
        /// in combined reports.
        /// </summary>
        public override string ReportName
        {
            get { return strReportName; }
            set { this.strReportName = value; }
        }

        public string Observation { get; set; }

        public string Conclusion { get; set; }

        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.OBSERVATION_CONCLUSION; }
        }

        #endregion
    }
}
