using System;
using System.Collections.Generic;
using System.Data;

namespace LMView.Class
{
    /// <summary>
    /// Base of the report generators (PDFReport, HTMLReport, CSVReport): the caller sets the batch,
    /// the tables and the choices, then calls GenerateReport for the file content.
    /// </summary>
    public abstract class ReportGenerator
    {
        public abstract List<StageInfo> GetStageInfo();
        public abstract ReportFormat GetReportFormat();
        public abstract ReportInputs ReportInputs();
        public abstract Header_Footer GetHeader_Footer();
        public abstract ObservationConclusion GetObservationConclustion();
        public abstract string ReportImagePath { get; set; }
        public abstract string ReportImageWebPath { get; set; }

        /// <summary>
        /// The section of that type in this generator's format, or null where there is none.
        /// </summary>
        public abstract ReportTypes ReportTypes(ReportConstants.ReportType reportType);

        /// <summary>
        /// The report as file content, or null when an input is missing.
        /// </summary>
        public abstract byte[] GenerateReport();

        #region inputs

        public BatchInfo BatchInfo { get; set; }
        public List<DeviceInfo> DeviceInfo { get; set; }
        public AuditTrailInfo AuditTrailInfo { get; set; }

        public DataTable BatchDataTable { get; set; }
        public DataTable AlarmDataTable { get; set; }
        public DataTable BatchAlarmDataTable { get; set; }
        public DataTable ChannelDataTable { get; set; }
        public DataTable AcknowledgeAlarmDataTable { get; set; }
        public DataTable FilteredBatchDataTable { get; set; }
        public DataTable MKTDataTable { get; set; }
        public DataTable CustomDataTable { get; set; }
        public DataTable MarkerDataTable { get; set; }
        public DataTable EventDataTable { get; set; }
        public DataTable AudittrailDataTable { get; set; }
        public DataTable AnnotationDataTable { get; set; }
        public DataTable QualityBatchDataTable { get; set; }

        public List<AlarmConfiguration> TempAlarmConfig { get; set; }
        public List<AlarmConfiguration> RHAlarmConfig { get; set; }
        public List<BatchData> lstBatchData1 { get; set; }
        public List<BatchData> lstTaggedData1 { get; set; }
        public List<LMDevice> lstEnabledDevice { get; set; }
        public DateTime dtFilterMinDateTime { get; set; }
        public DateTime dtFilterMaxDateTime { get; set; }
        public Constants.enumDataUnit strTempUnitType { get; set; }
        public Constants.enumDataUnit strRHUnitType { get; set; }
        public bool IncludeHumidity { get; set; }

        #endregion
    }
}
