/*
 * Builds a PDF report with iTextSharp in memory from batch, alarm and channel data grouped into
 * stages. Callers fill the objects returned by the getters and the inherited table properties,
 * then call GenerateReport. GenerateReport checks the inputs, and SetStages turns each StageInfo
 * into a Stage that shares those tables. Each stage's sections are then written into one document,
 * optionally after a title page, with one header/footer object updated for each section, and the
 * observation conclusion follows. The page on which each section starts is recorded, and unless
 * the report is combined or skips its index, an index document is built from those pages and
 * merged in front of the body; audit-trail reports take a separate path.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace LMView.Class
{
    public class PDFReport:ReportGenerator
    {
        /// <summary>
        /// Filled by callers through GetStageInfo; SetStages turns each entry into a Stage, in list
        /// order.
        /// </summary>
        private List<StageInfo> lstStageInfo;

        private ReportFormat objReportFormat;

        private ReportInputs objReportInputs;

        private Header_Footer objHeaderFooter;

        private ObservationConclusion objObservationConclustion;

        /// <summary>
        /// Rebuilt by every SetStages call; setFristPageMargin reads its first entry, so SetStages
        /// must run before it.
        /// </summary>
        private List<Stage> lstStage;

        /// <summary>
        /// Holds the message of the first failed check in ValidateInputs; GenerateReport logs it
        /// before returning null.
        /// </summary>
        private string strMessage = "";

        /// <summary>
        /// BatchInfo and DeviceInfo start as empty objects rather than null, so ValidateInputs
        /// fails on them only if a caller later sets them to null.
        /// </summary>
        public PDFReport()
        {
            BatchInfo = new BatchInfo();
            DeviceInfo = new List<DeviceInfo>();
            AuditTrailInfo = new AuditTrailInfo();
            lstStageInfo = new List<StageInfo>();
            objReportFormat = new ReportFormat();
            objReportInputs = new ReportInputs();
            objHeaderFooter = Header_Footer.GetInstance();
            objObservationConclustion = ObservationConclusion.GetInstance(ReportConstants.ReportFormat.PDF);
        }

        /// <summary>
        /// These getters hand out the live objects, so callers configure the report by changing
        /// what they return before calling GenerateReport.
        /// </summary>
        public override List<StageInfo> GetStageInfo() { return lstStageInfo; }

        public override ReportFormat GetReportFormat() { return objReportFormat; }

        public override ReportInputs ReportInputs() { return objReportInputs; }

        public override Header_Footer GetHeader_Footer() { return objHeaderFooter; }

        public override ObservationConclusion GetObservationConclustion() { return objObservationConclustion; }

        /// <summary>
        /// A plain stored value here; unlike the HTMLReport setter, no Images folder is created and
        /// nothing is appended to the path.
        /// </summary>
        public override string ReportImagePath { get; set; }
        public override string ReportImageWebPath { get; set; }

         /// <summary>
        /// Get Instance for perticuler report type.
        /// </summary>
        /// <param name="reportType">Report Type</param>
        /// <returns>an object of type ReportTypes</returns>
        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            // Asks the shared factory for the PDF version of the requested section type.
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.PDF);
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first null table or object, recording
        /// its message in strMessage.
        /// </summary>
        private bool ValidateInputs()
        {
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
            else if (BatchAlarmDataTable == null)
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

        public override byte[] GenerateReport()
        {
            // The audit-trail path returns before ValidateInputs, so it does not need the batch,
            // alarm or channel tables.
            if ( objReportInputs.IsAuditTrailDLLReport)
                return GenerateAuditTrailReport();

            ReportLogger.Write("PDFReport @ GenerateReport() ------------------------");

            if (!ValidateInputs())
            {
                ReportLogger.Write("PDFReport @ ValidationInputs() False : " + strMessage);
                return null;
            }

            lstStage = SetStages();
            // Maps each section's index title to the page where that section starts in the body,
            // before any index page is added.
            Dictionary<string, int> dicIndexList = new Dictionary<string, int>();

            MemoryStream msReport = new MemoryStream();
            Document document = new Document();
            PdfWriter writer = PdfWriter.GetInstance(document, msReport);
            writer.SetLinearPageMode();
            // CloseStream set to false keeps msReport open after document.Close, so its bytes can
            // still be read and merged afterwards.
            writer.CloseStream = false;

            // The page event helper gets the shared header/footer object; its IsReportInfoOn flag
            // is switched on further down, before the sections or after them, depending on
            // ReportInfoOnPage.
            ReportUtilityEventHelper reportUtilityEventHelper = new ReportUtilityEventHelper();
            reportUtilityEventHelper.IsSecureVersion = objReportInputs.IsSecureVersion;

            reportUtilityEventHelper.HeaderFooter = objHeaderFooter;

            writer.PageEvent = reportUtilityEventHelper;

            try
            {
                objHeaderFooter.BatchDataTable = BatchDataTable;
                objHeaderFooter.BatchInfo = BatchInfo;
                objHeaderFooter.GetDeviceInfo = DeviceInfo;
                objHeaderFooter.ReportInputs = objReportInputs;

                // Without a title page, the first page must already have the first section's size,
                // margins and header name, so these are set before Open.
                if (objReportInputs.IsTittlePageSkip)
                {
                    setFristPageMargin(document);

                    // With no stages, or a first stage with no sections, the header keeps whatever
                    // ReportName it already had.
                    if (lstStage.Count > 0)
                    {
                        if (lstStage[0].ReportTypes.Count > 0)
                        {
                            objHeaderFooter.ReportName = lstStage[0].ReportTypes[0].ReportName;

                        }
                    }
                    objHeaderFooter.SetHeader(document);
                    objHeaderFooter.SetFooter(document);
                    document.Open();
                }
                else 
                {
                    // With a title page, the document opens at the default size, and the title
                    // section also gets the alarm settings, tagged data and filter range.
                    document.Open();
                    objHeaderFooter.SetHeader(document);
                    objHeaderFooter.SetFooter(document);                
                    TitleReport oTitleReport = TitleReport.GetInstance(ReportConstants.ReportFormat.PDF);
                    oTitleReport.BatchInfo = BatchInfo;
                    oTitleReport.DeviceInfo = DeviceInfo;
                    oTitleReport.ReportFormat = objReportFormat;
                    oTitleReport.ReportInputs = objReportInputs;
                    oTitleReport.TempAlarmInfo = TempAlarmConfig;
                    oTitleReport.RHAlarmInfo = RHAlarmConfig;
                    oTitleReport.lstBatchData1 = lstBatchData1;
                    oTitleReport.lstTaggedData1 = lstTaggedData1;
                    oTitleReport.dtFilterMinDateTime = dtFilterMinDateTime;
                    oTitleReport.dtFilterMaxDateTime = dtFilterMaxDateTime;
                    oTitleReport.Generate(document);                    
                }

                // With AllPage the flag is on before any section is written, so the report info is
                // on from the first section onward; combined reports never set the flag.
                if (!objReportInputs.IsCombineReport && objHeaderFooter.IsFixedPageFooterWithReportInfo && objHeaderFooter.ReportInfoOnPage == ReportConstants.ReportInfoOn.AllPage)
                    reportUtilityEventHelper.IsReportInfoOn = true;

                foreach (Stage objStage in lstStage)
                {
                    // In combined reports, graph sections are moved to the end of each stage's
                    // list, and the header is not set again for each section; only its note and
                    // name change.
                    if (objReportInputs.IsCombineReport)
                        objStage.ReportTypes = UpdateStageReportTypes(objStage.ReportTypes);
                    foreach (ReportTypes objReportType in objStage.ReportTypes)
                    {
                        objHeaderFooter.StageNote = objStage.Note;
                        objHeaderFooter.ReportName = objReportType.ReportName;
                        if (!objReportInputs.IsCombineReport)
                            objHeaderFooter.SetHeader(document);

                        // The entry points to the next page: with the writer on page 3, the index
                        // shows 4. A repeated key makes Add throw, which ends generation through
                        // the catch below.
                        string sIndexKey = GetIndexKey(objStage, objReportType);
                        dicIndexList.Add(sIndexKey, writer.PageNumber + 1);

                        // If the page number is the same after Generate, the section added no page
                        // of its own and its entry is dropped: 5 before and 5 after removes it,
                        // while 5 before and 7 after keeps the entry at 6.
                        int iPageNumber = writer.PageNumber;

                        if (objReportInputs.IsAuditTrailDLLReport)
                            objReportType.AudittrailDataTable = AudittrailDataTable;
                        else
                        {
                            // Each section gets the report-wide settings and tables, plus the
                            // batch, alarm, channel and acknowledge tables held by its own stage.
                            objReportType.BatchInfo = BatchInfo;
                            objReportType.DeviceInfo = DeviceInfo;
                            objReportType.lstEnabledDevices = lstEnabledDevice;
                            objReportType.strRHUnitType = strRHUnitType;
                            objReportType.strTempUnitType = strTempUnitType;
                            objReportType.TempAlarmInfo = TempAlarmConfig;
                            objReportType.RHAlarmInfo = RHAlarmConfig;
                            objReportType.IncludeHumidity = IncludeHumidity;
                            objReportType.dtFilterMinDateTime = dtFilterMinDateTime;
                            objReportType.dtFilterMaxDateTime = dtFilterMaxDateTime;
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
                        }
                        objReportType.ReportFormat = objReportFormat;
                        objReportType.ReportInputs = objReportInputs;
                        objReportType.Generate(document);

                        int iNewPageNumber = writer.PageNumber;
                        if (iPageNumber == iNewPageNumber)
                            dicIndexList.Remove(sIndexKey);
                    }
                }

                // The observation conclusion follows the last section under its own header name.
                objHeaderFooter.ReportName = "Observation Conclusion";
                if (!objReportInputs.IsCombineReport)
                    objHeaderFooter.SetHeader(document);
                objObservationConclustion.ReportInputs = objReportInputs;
                objObservationConclustion.Generate(document);

                // With LastPage the flag is switched on only after all content is written, so it
                // applies only to the page that is still open when the document closes.
                if (!objReportInputs.IsCombineReport && objHeaderFooter.IsFixedPageFooterWithReportInfo && objHeaderFooter.ReportInfoOnPage == ReportConstants.ReportInfoOn.LastPage)
                    reportUtilityEventHelper.IsReportInfoOn = true;
            }
            catch (Exception er)
            {
                if(!objReportInputs.IsAutoGenerated)
                    MessageBox.Show("Error during generate report.\r\n" + er.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReportLogger.Write("PDFReport @ GenerateReport() Exception : " + er.ToString());
            }
            finally
            {
                // Close runs in every case, which finishes the last page and leaves the complete
                // body in msReport.
                document.Close();
            }

            byte[] pdfByteArray = null;
            // Combined reports and reports that skip the index return the body alone; otherwise an
            // index document is built from dicIndexList and merged in front of the body.
            if (objReportInputs.IsCombineReport || objReportInputs.IsIndexSkip)
            {
                pdfByteArray = msReport.ToArray();
            }
            else
            {
                MemoryStream msIndex = generateIndexPage(dicIndexList);
                MemoryStream msCombine = combinePdfFiles(msIndex, msReport);
                pdfByteArray = msCombine.ToArray();
            }

            if (pdfByteArray == null)
                ReportLogger.Write("PDFReport @ GenerateReport() ------------------------ Return Null");
            else
                ReportLogger.Write("PDFReport @ GenerateReport() ------------------------ Return " + pdfByteArray.Length.ToString() + " bytes");

            return pdfByteArray;
        }

        /// <summary>
        /// Index key of a section: the report name, or "name - note" unless the note is "Default".
        /// </summary>
        private static string GetIndexKey(Stage objStage, ReportTypes objReportType)
        {
            // Example: a section named "Alarm Report" in a stage with note "Stage 1" gets the key
            // "Alarm Report - Stage 1". Two sections with the same name and note produce the same
            // key.
            return objStage.Note == "Default" ? objReportType.ReportName : objReportType.ReportName + " - " + objStage.Note;
        }

        /// <summary>
        /// Throws, rather than returning null, when the audit trail table is missing. Errors while
        /// writing the body are shown and logged as in GenerateReport, and whatever was written is
        /// returned.
        /// </summary>
        private byte[] GenerateAuditTrailReport()
        {
            // ValidateInputs is not used here; only the audit trail table is required, and this
            // exception goes out through GenerateReport to its caller.
            if (AudittrailDataTable == null)
                throw new Exception("AuditTrail DataTable is null.");

            // In this mode SetStages leaves the stages' batch and alarm tables unset.
            lstStage = SetStages();
            Dictionary<string, int> dicIndexList = new Dictionary<string, int>();
            MemoryStream msReport = new MemoryStream();
            Document document = new Document();
            PdfWriter writer = PdfWriter.GetInstance(document, msReport);
            writer.SetLinearPageMode();
            writer.CloseStream = false;
            ReportUtilityEventHelper reportUtilityEventHelper = new ReportUtilityEventHelper();
            writer.PageEvent = reportUtilityEventHelper;

            // Unlike GenerateReport, the document opens before the header and footer are set,
            // there is no option to skip the title page, the header is set again for every
            // section, and no observation conclusion is added.
            document.Open();
            try
            {
                objHeaderFooter.BatchDataTable = BatchDataTable;
                objHeaderFooter.BatchInfo = BatchInfo;
                objHeaderFooter.GetDeviceInfo = DeviceInfo;
                objHeaderFooter.AuditTrailInfo = AuditTrailInfo;
                objHeaderFooter.ReportInputs = objReportInputs;
                objHeaderFooter.SetFooter(document);
                objHeaderFooter.SetHeader(document);

                TitleReport oTitleReport = TitleReport.GetInstance(ReportConstants.ReportFormat.PDF);
                oTitleReport.BatchInfo = BatchInfo;
                oTitleReport.DeviceInfo = DeviceInfo;
                oTitleReport.AuditTrailInfo = AuditTrailInfo;
                oTitleReport.ReportFormat = objReportFormat;
                oTitleReport.ReportInputs = objReportInputs;
                oTitleReport.Generate(document);

                foreach (Stage objStage in lstStage)
                {
                    foreach (ReportTypes objReportType in objStage.ReportTypes)
                    {
                        objHeaderFooter.StageNote = objStage.Note;
                        objHeaderFooter.ReportName = objReportType.ReportName;
                        objHeaderFooter.SetHeader(document);

                        string sIndexKey = GetIndexKey(objStage, objReportType);
                        dicIndexList.Add(sIndexKey, writer.PageNumber + 1);

                        int iPageNumber = writer.PageNumber;

                        objReportType.AudittrailDataTable = AudittrailDataTable;
                        objReportType.ReportFormat = objReportFormat;
                        objReportType.ReportInputs = objReportInputs;
                        objReportType.Generate(document);
                        
                        int iNewPageNumber = writer.PageNumber;

                        if (iPageNumber == iNewPageNumber)
                            dicIndexList.Remove(sIndexKey);
                    }
                }                
            }
            catch (Exception er)
            {
                if (!objReportInputs.IsAutoGenerated)
                    MessageBox.Show("Error during generate report.\r\n" + er.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReportLogger.Write("PDFReport @ GenerateAuditTrailReport() Exception : " + er.ToString());
            }
            finally
            {
                document.Close();
            }

            // The index is built and merged in every case; the flags below only choose which bytes
            // are returned.
            MemoryStream msIndex = generateIndexPage(dicIndexList);
            MemoryStream msCombine = combinePdfFiles(msIndex, msReport);
            byte[] pdfByteArray = null;
            if (objReportInputs.IsCombineReport || objReportInputs.IsIndexSkip)
                pdfByteArray = msReport.ToArray();
            else
                pdfByteArray = msCombine.ToArray();

            return pdfByteArray;
        }

        /// <summary>
        /// Each Stage copies the timing and note from its StageInfo and holds references to, rather
        /// than copies of, the StageInfo's ReportTypes list and the report-wide tables. So every
        /// stage gets the same tables, and in audit-trail mode it gets none.
        /// </summary>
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
                if (!objReportInputs.IsAuditTrailDLLReport)
                {
                    objStage.BatchDataTable = BatchDataTable;
                    objStage.AlarmDataTable = AlarmDataTable;
                    objStage.BatchAlarmDataTable = BatchAlarmDataTable;
                    objStage.ChannelDataTable = ChannelDataTable;
                    objStage.AcknowledgeAlarmDataTable = AcknowledgeAlarmDataTable;
                }
                objStage.ReportTypes = objStageInfo.ReportTypes;
                lstStage.Add(objStage);
            }

            return lstStage;
        }

        /// <summary>
        /// Builds an A4 document with one table in its own stream: a centred Index heading row, a
        /// gray row of column titles, and one numbered row per dictionary entry in enumeration
        /// order. Any exception is swallowed, and the stream is returned with whatever was written.
        /// </summary>
        private MemoryStream generateIndexPage(Dictionary<string, int> dicIndexList)
        {
            MemoryStream ms = new MemoryStream();
            try 
            {
                Document document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, ms);
                writer.SetLinearPageMode();
                writer.CloseStream = false;

                float fPageWidth = document.PageSize.Width;
                float fPageHeight = document.PageSize.Height;
                // Margins are fractions of the page size taken from ReportConstants: left and
                // right from the width, top and bottom from the height.
                document.SetMargins(fPageWidth * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fPageWidth * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    fPageHeight * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    fPageHeight * ReportConstants.TITLE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);

                document.Open();

                // NumberDepth 0 keeps the chapter from printing a number. The same blank paragraph
                // is added three times to leave space at the top.
                Chapter chapIndex = new Chapter("", 1);
                chapIndex.NumberDepth = 0;
                Section secIndex = chapIndex.AddSection("", 0);
                Paragraph paraIndex = new Paragraph("      ");
                secIndex.Add(paraIndex);
                secIndex.Add(paraIndex);
                secIndex.Add(paraIndex);

                // Two extra rows hold the heading and the column titles, so three entries make
                // five rows.
                int rowCount = dicIndexList.Count + 2;
                int colCount = 3;
                Table tableIndex = new Table(colCount, rowCount);
                tableIndex.Padding = 3;
                tableIndex.TableFitsPage = true;
                tableIndex.Width = 90;
                tableIndex.SetAlignment("CENTER");

                // With a width of 90, each narrow column is 1350 / 100 = 13 in integer division
                // and the middle one is 90 - 26 = 64, giving widths of 13, 64 and 13.
                int iSrNoWidth = (int)(tableIndex.Width * 15) / 100;
                int iContentWidth = (int)tableIndex.Width - (iSrNoWidth * 2);
                int[] iColumnWidth = new int[] { iSrNoWidth, iContentWidth, iSrNoWidth };
                tableIndex.SetWidths(iColumnWidth);

                Cell hdrCell = new Cell(new Phrase("Index", ReportConstants.INDEX_HEADER_FONT));
                hdrCell.Colspan = 3;
                // Alignment 1 centres the heading across all three columns.
                hdrCell.HorizontalAlignment = 1;
                tableIndex.AddCell(hdrCell);

                objReportFormat.createCell(tableIndex, "Sr.No.", true, ReportConstants.INDEX_TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 1, 1, 1, 10f);
                objReportFormat.createCell(tableIndex, "Contents", true, ReportConstants.INDEX_TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 1, 1, 1, 10f);
                objReportFormat.createCell(tableIndex, "Page No.", true, ReportConstants.INDEX_TABLE_HEADER_FONT, System.Drawing.Color.LightGray, 1, 1, 1, 10f);

                int iRecordNo = 1;
                
                foreach(KeyValuePair<string ,int> kvp in dicIndexList)
                {
                    string sReportName = kvp.Key;
                    int iPageNumber = kvp.Value;

                    // The post-increment numbers the rows from 1.
                    objReportFormat.createCell(tableIndex, (iRecordNo++).ToString() ?? "", false, ReportConstants.INDEX_TABLE_FONT,null, 1, 1, 1, 10f);
                    objReportFormat.createCell(tableIndex, sReportName, false, ReportConstants.INDEX_TABLE_FONT, null, 1, 0, 1, 10f);
                    objReportFormat.createCell(tableIndex, iPageNumber.ToString() ?? "", false, ReportConstants.INDEX_TABLE_FONT, null, 1, 1, 1, 10f);
                }                

                secIndex.Add(tableIndex);
                document.Add(chapIndex);
                document.Close();
            }
            catch(Exception)
            {
            }
            return ms;
        }

        /// <summary>
        /// Merges two PDF documents into a new stream, with the first argument's pages first;
        /// GenerateReport passes the index stream there, so the index comes first. Each input is
        /// rewound, because its writer left it at the end, and is disposed once read. Null is
        /// returned on any exception.
        /// </summary>
        private MemoryStream combinePdfFiles(MemoryStream msReport, MemoryStream msIndex)
        {
            MemoryStream[] msArray = new MemoryStream[2];
            msArray[0] = msReport;
            msArray[1] = msIndex;

            try 
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    PdfCopyFields copyFields = new PdfCopyFields(stream);

                    foreach (MemoryStream ms in msArray)
                    {
                        ms.Position = 0;
                        copyFields.AddDocument(new PdfReader(ms));
                        ms.Dispose();
                    }

                    copyFields.Close();
                    return stream;
                }
            }
            catch (Exception) 
            {
            }
            return null;
        }

        /// <summary>
        /// A stable split: non-graph sections keep their order, and every DATA_GRAPH section is
        /// appended after them in its own order, so [DATA_GRAPH, ALARM_REPORT, MKT_REPORT] becomes
        /// [ALARM_REPORT, MKT_REPORT, DATA_GRAPH]. A new list is returned, so the list the stage
        /// held before is left unchanged.
        /// </summary>
        private List<ReportTypes> UpdateStageReportTypes(List<ReportTypes> lstReportType)
        {
            List<ReportTypes> lstNewReportType = new List<ReportTypes>();
            List<ReportTypes> lstDataGraph = new List<ReportTypes>();

            foreach (ReportTypes objReportType in lstReportType)
            {
                if (objReportType.ReportType == ReportConstants.ReportType.DATA_GRAPH)
                    lstDataGraph.Add(objReportType);
                else
                    lstNewReportType.Add(objReportType);
            }

            lstNewReportType.AddRange(lstDataGraph);
            return lstNewReportType;
        }

        /// <summary>
        /// Sets the page size and margins from the type of the first section of the first stage, so
        /// the first page matches that section when there is no title page. With no stages or no
        /// sections nothing changes, and the default page is kept.
        /// </summary>
        private void setFristPageMargin(Document document) 
        {
            if (lstStage.Count > 0)
            {
                if (lstStage[0].ReportTypes.Count > 0)
                {
                    ReportConstants.ReportType enType = lstStage[0].ReportTypes[0].ReportType;


                    // These section types get portrait A4.
                    if (enType == ReportConstants.ReportType.ALARM_REPORT
                            || enType == ReportConstants.ReportType.MKT_REPORT
                            || enType == ReportConstants.ReportType.AVERAGE_REPORT
                            || enType == ReportConstants.ReportType.AUDITTRAIL_REPORT
                            || enType == ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT
                            || enType == ReportConstants.ReportType.EVENT_REPORT
                            || enType == ReportConstants.ReportType.CUSTOM_REPORT
                            || enType == ReportConstants.ReportType.OBSERVATION_CONCLUSION)
                    {
                        document.SetPageSize(PageSize.A4);
                        document.SetMargins(document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                    }
                    else if (enType == ReportConstants.ReportType.DATA_GRAPH)
                    {
                        // Graph sections get landscape A4.
                        document.SetPageSize(PageSize.A4.Rotate());
                        document.SetMargins(document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                        document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                        document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                    }
                    else
                    {
                        // For other types the table width decides: the first section gets its
                        // stage's batch table, and if its column count minus one is above
                        // MAXIMUM_CHANNELS_FOR_PORTRAIT the page is landscape, otherwise portrait.
                        lstStage[0].ReportTypes[0].BatchDataTable = lstStage[0].BatchDataTable;
                        if (BatchDataTable != null && lstStage[0].ReportTypes[0].BatchDataTable.Columns.Count - 1 > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                        {
                            document.SetPageSize(PageSize.A4.Rotate());
                            document.SetMargins(document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                            document.PageSize.Width * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                        }
                        else
                        {
                            document.SetPageSize(PageSize.A4);
                            document.SetMargins(document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                            document.PageSize.Width * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                            document.PageSize.Height * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                        }
                    }
                }
            }
        }       
    }
}
