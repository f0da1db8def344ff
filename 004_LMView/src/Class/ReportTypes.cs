/*
 * Shared base for report sections: one factory hands each report type to that type's own
 * GetInstance, and a set of inputs is filled by the generator before Generate runs. A section
 * writes itself either into an iTextSharp document or as an HTML string, and the format decides
 * which class is chosen. Every input starts unset (null, false or DateTime.MinValue) until the
 * generator assigns it, and each section reads only the inputs it needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    /// <summary>
    /// Base of every report section. The generators (PDFReport, HTMLReport) fill the inputs below
    /// and then call Generate once per section.
    /// </summary>
    public abstract class ReportTypes
    {
        /// <summary>
        /// Backing field for SelectedChannels; null means no selection has been made.
        /// </summary>
        private BitArray selectedChannels;

        /// <summary>
        /// Writes the section into the PDF document.
        /// </summary>
        internal abstract void Generate(iTextSharp.text.Document document);

        /// <summary>
        /// Returns the section as HTML. Sections without an HTML form throw NotSupportedException.
        /// </summary>
        internal virtual string Generate()
        {
            // The default refuses, so a PDF-only section asked for HTML fails loudly instead of
            // adding nothing.
            throw new NotSupportedException();
        }

        public virtual string ReportName { get; set; }

        public abstract ReportConstants.ReportType ReportType { get; }

        /// <summary>
        /// Returns the section class for the type and format, or null where none exists (for
        /// example ALARM_DATA_GRAPH, AUDITTRAIL_REPORT, or a format a section does not offer).
        /// </summary>
        internal static ReportTypes GetInstance(ReportConstants.ReportType reportType, ReportConstants.ReportFormat reportFormat)
        {
            // Some types map to differently named classes (AVERAGE_REPORT to
            // StatisticalCalculationsReport, AVERAGE_SUMMARY_REPORT to IntervalCalculationsReport,
            // F0_FH_REPORT to LethalityHoldTimeReport), and the called GetInstance may still
            // return null for a format, as HoldTimeReport does for anything but PDF.
            switch (reportType)
            {
                case ReportConstants.ReportType.DATA_REPORT:
                    return DataReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.DATA_GRAPH:
                    return DataGraph.GetInstance(reportFormat);
                case ReportConstants.ReportType.ALARM_REPORT:
                    return AlarmReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.ALARM_DATA_REPORT:
                    return AlarmDataReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.AVERAGE_REPORT:
                    return StatisticalCalculationsReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT:
                    return IntervalCalculationsReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT:
                    return StabilityUniformityReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.MKT_REPORT:
                    return MKTReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.F0_FH_REPORT:
                    return LethalityHoldTimeReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.HOLD_TIME_REPORT:
                    return HoldTimeReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.CUSTOM_REPORT:
                    return CustomReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.OBSERVATION_CONCLUSION:
                    return ObservationConclusion.GetInstance(reportFormat);
                case ReportConstants.ReportType.EVENT_REPORT:
                    return EventReport.GetInstance(reportFormat);
                case ReportConstants.ReportType.SUMMARY_REPORT:
                    return SummaryReport.GetInstance(reportFormat);
            }
            // Any type without a case above ends here, so callers must check for null before
            // calling Generate.
            return null;
        }

        #region inputs

        internal BatchInfo BatchInfo { get; set; }
        internal List<DeviceInfo> DeviceInfo { get; set; }
        internal List<LMDevice> lstEnabledDevices { get; set; }
        internal Constants.enumDataUnit strTempUnitType { get; set; }
        internal Constants.enumDataUnit strRHUnitType { get; set; }
        internal List<AlarmConfiguration> TempAlarmInfo { get; set; }
        internal List<AlarmConfiguration> RHAlarmInfo { get; set; }
        internal bool IncludeHumidity { get; set; }
        internal bool IsGraphWithMarker { get; set; }
        /// <summary>
        /// These two stay DateTime.MinValue until the generator assigns them.
        /// </summary>
        internal DateTime dtFilterMinDateTime { get; set; }
        internal DateTime dtFilterMaxDateTime { get; set; }

        /// <summary>
        /// The tables are shared objects rather than copies, so a section that changes a table's
        /// rows changes them for later sections too.
        /// </summary>
        internal DataTable BatchDataTable { get; set; }
        internal DataTable AlarmDataTable { get; set; }
        internal DataTable BatchAlarmDataTable { get; set; }
        internal DataTable ChannelDataTable { get; set; }
        internal DataTable AcknowledgeAlarmDataTable { get; set; }
        internal DataTable FilteredBatchDataTable { get; set; }
        internal DataTable MKTDataTable { get; set; }
        internal DataTable CustomDataTable { get; set; }
        internal DataTable MarkerDataTable { get; set; }
        internal DataTable EventDataTable { get; set; }
        internal DataTable AudittrailDataTable { get; set; }
        internal DataTable AnnotationDataTable { get; set; }
        internal DataTable QualityBatchDataTable { get; set; }

        /// <summary>
        /// Stage is left null unless the generator assigns it.
        /// </summary>
        internal ReportFormat ReportFormat { get; set; }
        internal ReportInputs ReportInputs { get; set; }
        internal Stage Stage { get; set; }
        internal string ReportImagePath { get; set; }
        internal string ReportImageWebPath { get; set; }

        /// <summary>
        /// The channels (batch columns 1..n) the statistics cover. Until set, every channel of
        /// the batch table.
        /// </summary>
        internal BitArray SelectedChannels
        {
            get
            {
                // The fallback is built anew on every read, with one bit per channel column; five
                // batch columns give four true bits. Changing a bit in it therefore has no lasting
                // effect, so a selection must be assigned. With no batch table as well, the result
                // is null, which BatchRecordStatistics treats as every channel.
                if (selectedChannels == null && BatchDataTable != null)
                    return new BitArray(BatchDataTable.Columns.Count - 1, true);
                return selectedChannels;
            }
            // Assigning null restores the all-channels fallback.
            set { selectedChannels = value; }
        }

        #endregion
    }
}
