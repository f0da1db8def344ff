/*
 * Base for summary reports. It holds the page margin fractions, the report name and a fixed report
 * type, plus alarm and batch data lists for subclasses to fill and read. GetInstance picks the
 * subclass from the output format and the configured template. Generate(Document) is left abstract
 * for each format to implement.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ConfigParams = LMView.Class.ReportConstants;

namespace LMView.Class
{
    abstract class SummaryReport : ReportTypes
    {
        //Get the singleton instance based on the report template

        internal static SummaryReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // A new object is created on each call. Only the PDF format combined with the FORMAT_2
            // template yields an instance.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                {
                    return new SummaryReport_PDF_Format_2();
                }
            }

            // Any other format or template combination returns null, so callers must check the
            // result.
            return null;
        }
        internal abstract override void Generate(Document document);

        //Page Margins( Left,rgithtTop,Bottom)
        private float[] fPageMargins = { 0.08f, 0.03f, .02f, .02f };
        /// <summary>
        /// This exposes the margin fractions array itself. Callers can replace the whole array or
        /// change its elements.
        /// </summary>
        public float[] Margins
        {
            get { return fPageMargins; }
            set { fPageMargins = value; }
        }

        //Report Name
        private string strReportName = "Summary Report";
        public override string ReportName
        {
            get { return strReportName; }
            set { strReportName = value; }
        }

        //Report Type
        public override ReportConstants.ReportType ReportType
        {
            get { return ReportConstants.ReportType.DATA_REPORT; }
        }

        // Report data
        internal List<AlarmConfiguration> TempAlarmInfo { get; set; }
        /// <summary>
        /// Relative-humidity alarm settings, filled and read outside this class.
        /// </summary>
        internal List<AlarmConfiguration> RHAlarmInfo { get; set; }
        internal List<BatchData> lstBatchData1 { get; set; }
        /// <summary>
        /// Tagged batch records, kept separate from the main batch list above.
        /// </summary>
        internal List<BatchData> lstTaggedData1 { get; set; }
    }
}
