using System;
using System.Collections.Generic;

namespace LMView.Class
{
    /// <summary>
    /// Abstract class to generate title information of a report. 
    /// </summary>
    public abstract class TitleReport
    {

        #region data members & properties

        /// <summary>
        /// It is of type float[]. Default value of {0.08f, 0.03f, 0.02f, 0.02f}
        /// </summary>
        float[] fPageMargins = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        /// <summary>
        /// Version number of a report
        /// </summary>
        long lVersionNo = -1;

        /// <summary>
        /// It is of type string
        /// </summary>
        string strReportName = "";

        #endregion
        #region class constructor & functions
        /// <summary>
        /// Constructor to create a new instance of TitleReport.
        /// </summary>
        protected TitleReport()
        {
        }

        /// <summary>
        /// It returns an instance of type TitleReport.
        /// </summary>
        /// <param name="reportFormat">Enum variable of type ReportFormat</param>
        /// <returns>An instance of type TitleReport</returns>
        internal static TitleReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            // PDF output has title pages, HTML a title part. Any other format, or a template not
            // listed, returns null, so callers must allow for null.
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                // The template comes from the shared REPORT_TEMPLATES setting, not from the
                // argument. Every template uses the one title page class there is.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new TitleReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new TitleReport_PDF_Format_2();
                else if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new TitleReport_PDF_Format_2();
            }
            else if (reportFormat == ReportConstants.ReportFormat.HTML)
                return new TitleReport_HTML_Format_1();
            return null;
        }
        #endregion

        #region properties
        /// <summary>
        /// Getter and setter to access PDF page margins
        /// </summary>
        public Single[] Margins
        {
            // Stores the caller's array itself, so later changes to that array also change these
            // margins.
            set { fPageMargins = value; }
            get { return fPageMargins; }
        }

        /// <summary>
        /// Getter and setter to access name of the batch or summary report
        /// </summary>
        public string ReportName
        {
            // Empty string until set, not null.
            set { strReportName = value; }
            get { return strReportName; }
        }

        /// <summary>
        /// Represents batch information such as Start time, stop time, batchno etc of a report
        /// </summary>
        internal BatchInfo BatchInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Represents device information such as serial number of a report
        /// </summary>
        internal List<DeviceInfo> DeviceInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Represents alarm configurations of temp channels of a report
        /// </summary>
        internal List<AlarmConfiguration> TempAlarmInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Represents alarm configurations of rh channels of a report
        /// </summary>
        internal List<AlarmConfiguration> RHAlarmInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the list of batch data
        /// </summary>
        internal List<BatchData> lstBatchData1
       {
            get;
           set;
        }

        /// <summary>
        /// Represents the list of tagged data
        /// </summary>
        internal List<BatchData> lstTaggedData1
        {
            get;
            set;
        }

        /// <summary>
        /// dtFilterMinDateTime represents the DateTime in the minmum data range
        /// </summary>
        internal DateTime dtFilterMinDateTime
        {
            // With dtFilterMaxDateTime, this gives the data range. Both are DateTime.MinValue
            // until set.
            get;
            set;
        }

        /// <summary>
        /// dtFilterMaxDateTime represents the DateTime in the maximam data range
        /// </summary>
        internal DateTime dtFilterMaxDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Represents audit information of a report
        /// </summary>
        internal AuditTrailInfo AuditTrailInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets reference to report format class.
        /// </summary>
        internal ReportFormat ReportFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Information such as report inputs
        /// </summary>
        internal ReportInputs ReportInputs
        {
            get;
            set;
        }

        #endregion

        #region member functions
        /// <summary>
        /// Abstract function that is implemented by sub classes for generating
        /// page and data information 
        /// </summary>
        internal abstract void Generate(iTextSharp.text.Document document);

        /// <summary>
        /// The title part as HTML; title pages without an HTML form throw NotSupportedException.
        /// </summary>
        internal virtual string Generate()
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
