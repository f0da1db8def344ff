using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LMView.Class
{
    /// <summary>
    /// Builds the report as one HTML string: the title part first, then each stage's report types
    /// in list order, then the observations and conclusions. Header/footer output is not produced
    /// in this format.
    /// </summary>
    public class HTMLReport : ReportGenerator
    {
        /// <summary>
        /// Report Images Path.
        /// </summary>
        private string sImagePath = "";

        /// <summary>
        /// Error Message.
        /// </summary>
        private string strMessage = "";

        /// <summary>
        /// A collection of Class Objects that holds the Stage Values like Start Time, End Time, Interval.
        /// </summary>
        private List<StageInfo> lstStageInfo;

        /// <summary>
        /// A Class Object that holds the Report Format Properties.
        /// </summary>
        private ReportFormat objReportFormat;

        /// <summary>
        /// A Class Object that holds the Report Inputs Properties.
        /// </summary>
        private ReportInputs objReportInputs;

        /// <summary>
        /// A Class Object that holds the Header/Footer Properties.
        /// </summary>
        private Header_Footer objHeaderFotter;

        /// <summary>
        /// A Class Object that holds the Observation Conclusion Properties.
        /// </summary>
        private ObservationConclusion objObservationConclustion;

        /// <summary>
        /// A collection of Class Objects that holds the Batch and Alarm DataTable, Report Type accroding to its Stage Values like Start Time, End Time, Interval.
        /// </summary>
        private List<Stage> lstStage;

        /// <summary>
        /// HTMLReport constructor that initializes the all Class Objects.
        /// </summary>
        public HTMLReport()
        {
            BatchInfo = new BatchInfo();
            DeviceInfo = new List<DeviceInfo>();
            lstStageInfo = new List<StageInfo>();
            objReportFormat = new ReportFormat();
            objReportInputs = new ReportInputs();
            // Header_Footer is still obtained here even though GetHeader_Footer below returns null
            // for this format.
            objHeaderFotter = Header_Footer.GetInstance();
            objObservationConclustion = ObservationConclusion.GetInstance(ReportConstants.ReportFormat.HTML);
        }

        public override List<StageInfo> GetStageInfo() { return lstStageInfo; }

        public override ReportFormat GetReportFormat() { return objReportFormat; }

        public override ReportInputs ReportInputs() { return objReportInputs; }

        /// <summary>
        /// Not supported for HTMLReport.
        /// </summary>
        /// <returns>null</returns>
        public override Header_Footer GetHeader_Footer() { return null; }

        public override ObservationConclusion GetObservationConclustion() { return objObservationConclustion; }

        /// <summary>
        /// Report Image Path.
        /// </summary>
        public override string ReportImagePath
        {
            get { return sImagePath; }
            set
            {
                // The setter creates an Images subfolder under the given path and stores the
                // subfolder, ending in a separator. For example, assigning "Reports" reads back as
                // "Reports\Images\". Assigning the value read back adds another Images level.
                sImagePath = value;

                if (!Directory.Exists(sImagePath + "\\Images"))
                    Directory.CreateDirectory(sImagePath + "\\Images");

                sImagePath += "\\Images\\";
            }
        }

        /// <summary>
        /// Report Image Web Path.
        /// </summary>
        public override string ReportImageWebPath { get; set; }

        /// <summary>
        /// Get Instance for perticuler report type.
        /// </summary>
        /// <param name="reportType">Report Type</param>
        /// <returns>an object of type ReportTypes</returns>
        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.HTML);
        }

        /// <summary>
        /// Validates the Inputs.
        /// </summary>
        /// <returns>true when validation is success</returns>
        private bool ValidateInputs()
        {
            // Checks run in this order, and only the first missing object is recorded in
            // strMessage. BatchAlarmDataTable and AcknowledgeAlarmDataTable are not checked here.
            if (BatchInfo == null)
            {
                strMessage = "BatchInfo class object not initialized.";
                return false;
            }
            else if (DeviceInfo == null)
            {
                strMessage = "DeviceInfo class object not initialized.";
                return false;
            }
            else if (BatchDataTable == null)
            {
                strMessage = "Batch DataTable object not initialized.";
                return false;
            }
            else if (AlarmDataTable == null)
            {
                strMessage = "Alarm DataTable object not initialized.";
                return false;
            }
            else if (ChannelDataTable == null)
            {
                strMessage = "Channel DataTable class object not initialized.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Generate HTML Document.
        /// </summary>
        /// <returns>byte array of Generated HTML Document</returns>
        public override byte[] GenerateReport()
        {
            // Returns null without logging when a required input is missing; the reason stays only
            // in strMessage.
            if (!ValidateInputs())
                return null;

            ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------");

            // Stages are rebuilt from lstStageInfo on every call.
            List<Stage> lstStage = SetStages();
            string sFileContent = "";

            TitleReport oTitleReport = TitleReport.GetInstance(ReportConstants.ReportFormat.HTML);
            oTitleReport.BatchInfo = BatchInfo;
            oTitleReport.DeviceInfo = DeviceInfo;
            oTitleReport.ReportFormat = objReportFormat;
            oTitleReport.ReportInputs = objReportInputs;
            sFileContent += oTitleReport.Generate();

            foreach (Stage objStage in lstStage)
            {
                // The ReportTypes objects come from the StageInfo list and are updated in place,
                // so they keep these inputs after generation.
                foreach (ReportTypes objReportType in objStage.ReportTypes)
                {
                    objReportType.BatchInfo = BatchInfo;
                    objReportType.DeviceInfo = DeviceInfo;
                    objReportType.BatchDataTable = objStage.BatchDataTable;
                    objReportType.AlarmDataTable = objStage.AlarmDataTable;
                    objReportType.BatchAlarmDataTable = objStage.BatchAlarmDataTable;
                    objReportType.ChannelDataTable = objStage.ChannelDataTable;
                    objReportType.AcknowledgeAlarmDataTable = objStage.AcknowledgeAlarmDataTable;
                    objReportType.FilteredBatchDataTable = FilteredBatchDataTable;
                    objReportType.MKTDataTable = MKTDataTable;
                    objReportType.CustomDataTable = CustomDataTable;
                    objReportType.MarkerDataTable = MarkerDataTable;
                    objReportType.EventDataTable = EventDataTable;
                    objReportType.AudittrailDataTable = AudittrailDataTable;
                    objReportType.AnnotationDataTable = AnnotationDataTable;
                    objReportType.QualityBatchDataTable = QualityBatchDataTable;
                    objReportType.ReportFormat = objReportFormat;
                    objReportType.ReportInputs = objReportInputs;
                    objReportType.Stage = objStage;
                    objReportType.ReportImagePath = ReportImagePath;
                    objReportType.ReportImageWebPath = ReportImageWebPath;                    

                    // A failing report type is logged and left out; the remaining types and stages
                    // are still appended.
                    try 
                    {
                        ReportLogger.Write("HTMLReport @ Generate() ------------------------" + objReportType.ReportName);
                        
                        sFileContent += objReportType.Generate(); 
                    }
                    catch (Exception er) 
                    {
                        ReportLogger.Write("HTMLReport @ GenerateReport() Exception : " + er.ToString());
                    }
                }
            }
            sFileContent += objObservationConclustion.Generate();

            ReportLogger.Write("HTMLReport @ Generate() ------------------------ sFileContent.Length = " + sFileContent.Length);

            byte[] htmlByteArray = Encoding.UTF8.GetBytes(sFileContent);

            if (htmlByteArray == null)
                ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------ Return Null");
            else
                ReportLogger.Write("HTMLReport @ GenerateReport() ------------------------ Return " + htmlByteArray.Length.ToString() + " bytes");

            return htmlByteArray;
        }

        /// <summary>
        /// Prepares the Stage.
        /// </summary>
        /// <returns>a collection of Class Objects that holds the Batch and Alarm DataTable, Report Type accroding to its Stage Values like Start Time, End Time, Interval.</returns>
        private List<Stage> SetStages()
        {
            lstStage = new List<Stage>();

            foreach (StageInfo objStageInfo in lstStageInfo)
            {
                Stage objStage = new Stage();
                objStage.StartTime = objStageInfo.StartTime;
                objStage.EndTime = objStageInfo.EndTime;
                objStage.Interval = objStageInfo.Interval;
                objStage.Note = objStageInfo.Note;
                // Every stage points at the same DataTable instances (DataTable is a reference
                // type), not at per-stage copies. Start time, end time and interval travel with
                // the stage.
                objStage.BatchDataTable = BatchDataTable;
                objStage.AlarmDataTable = AlarmDataTable;
                objStage.BatchAlarmDataTable = BatchAlarmDataTable;                
                objStage.ChannelDataTable = ChannelDataTable;
                objStage.AcknowledgeAlarmDataTable = AcknowledgeAlarmDataTable;
                objStage.ReportTypes = objStageInfo.ReportTypes;
                lstStage.Add(objStage);
            }

            return lstStage;
        }
    }
}
