/*
 * Builds a batch report as CSV bytes in three parts: a header block of batch fields with start and
 * stop times, three header rows describing each channel, and one line per row of BatchDataTable.
 * GenerateReport first checks that BatchInfo, DeviceInfo, BatchDataTable and ChannelDataTable are
 * set. It then writes through a StreamWriter into a MemoryStream and returns the stream's bytes.
 * Values are formatted with the precision from ReportInputs unless AlarmDataTable gives a
 * per-channel precision, and contact or TTL channels print words for readings near 0 or 100. A
 * null result means validation failed or an exception was logged.
 */
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Globalization;

namespace LMView.Class
{
    public class CSVReport : ReportGenerator
    {
        /// <summary>
        /// Supplies the precision pattern and text encoding read by GenerateReport. It is created
        /// in the constructor and returned by ReportInputs().
        /// </summary>
        private ReportInputs objReportInputs;
        private DataTable dtMinMaxDataTable = null;

        /// <summary>
        /// Set by ValidateInputs only when a check fails, so it keeps the last failure text even
        /// after a later run passes.
        /// </summary>
        private string strMessage = "";

        /// <summary>
        /// BatchInfo and DeviceInfo start as new objects, so validation then depends on the caller
        /// setting BatchDataTable and ChannelDataTable before GenerateReport.
        /// </summary>
        public CSVReport()
        {
            BatchInfo = new BatchInfo();
            DeviceInfo = new List<DeviceInfo>();
            objReportInputs = new ReportInputs();
        }

        public void SetMinMaxDataTable(DataTable dtMinMaxDataTable)
        {
            this.dtMinMaxDataTable = dtMinMaxDataTable;
        }

        /// <summary>
        /// The CSV output has no stage, format, header/footer or observation sections, so these
        /// accessors return null and callers must allow for that.
        /// </summary>
        public override List<StageInfo> GetStageInfo()
        {
            return null;
        }

        public override ReportFormat GetReportFormat()
        {
            return null;
        }

        public override ReportInputs ReportInputs()
        {
            return objReportInputs;
        }

        public override Header_Footer GetHeader_Footer()
        {
            return null;
        }

        public override ObservationConclusion GetObservationConclustion()
        {
            return null;
        }

        public override string ReportImagePath
        {
            get;
            set;
        }

        public override string ReportImageWebPath
        {
            get;
            set;
        }

        public override ReportTypes ReportTypes(ReportConstants.ReportType reportType)
        {
            // global:: is needed because inside this class the bare name ReportTypes means this
            // method, not the class whose factory is called. The format is always CSV here.
            return global::LMView.Class.ReportTypes.GetInstance(reportType, ReportConstants.ReportFormat.CSV);
        }

        /// <summary>
        /// Checks run in this order and stop at the first null, leaving that object's message in
        /// strMessage.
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
            else if (ChannelDataTable == null)
            {
                strMessage = "Channel DataTable class object not initialized.";
                return false;
            }

            return true;
        }

        public override byte[] GenerateReport()
        {
            // A null return means the report could not be made, which is distinct from an empty CSV.
            if (!ValidateInputs())
                return null;

            ReportLogger.Write("CSVReport @ GenerateReport() ------------------------");
            // A composite format string applied to a channel value through
            // string.Format(precision, value) when AlarmDataTable gives no per-channel precision.
            string precision = objReportInputs.GetPrecision;

            MemoryStream msPDFReport = new MemoryStream();

            // Close in the finally block flushes the writer's buffer into the stream before
            // ToArray runs. MemoryStream still allows ToArray after it is closed.
            StreamWriter csvReport = new StreamWriter(msPDFReport, objReportInputs.Encoding);

            try
            {
                //csv Header writing you can add
                //the data which you need to display in the reports

                //Writing the Header
                
                csvReport.Write("BATCH NAME :  , " + BatchInfo.BatchName);
                csvReport.Write(csvReport.NewLine);

                // Format 3 writes however many entries BatchFields holds, while other templates
                // always write the six fixed fields Field1 to Field6. Each line has the form "KEY
                // :  , value", so the label and the value land in two cells.
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3) // (Format 3)                        
                {
                    foreach (var fields in BatchInfo.BatchFields)
                    {
                        csvReport.Write(fields.Key.ToUpper() + " :  , " + fields.Value);
                        csvReport.Write(csvReport.NewLine);
                    }
                }
                else
                {
                csvReport.Write(BatchInfo.Field1.Key.ToUpper() + " :  , " + BatchInfo.Field1.Value);
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(BatchInfo.Field2.Key.ToUpper() + " :  , " + BatchInfo.Field2.Value);
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(BatchInfo.Field3.Key.ToUpper() + " :  , " + BatchInfo.Field3.Value);
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(BatchInfo.Field4.Key.ToUpper() + " :  , " + BatchInfo.Field4.Value);
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(BatchInfo.Field5.Key.ToUpper() + " :  , " + BatchInfo.Field5.Value);
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(BatchInfo.Field6.Key.ToUpper() + " :  , " + BatchInfo.Field6.Value);
                csvReport.Write(csvReport.NewLine);
                }

                // BatchStartTime and BatchStopTime are tick counts turned into DateTime values.
                // Invariant culture keeps the text independent of the machine's regional settings.
                csvReport.Write("START DATE AND TIME :  , " + new System.DateTime(BatchInfo.BatchStartTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture));
                csvReport.Write(csvReport.NewLine);
                csvReport.Write("STOP DATE AND TIME :  , " + new System.DateTime(BatchInfo.BatchStopTime).ToString(ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture));
                csvReport.Write(csvReport.NewLine);
                csvReport.Write(csvReport.NewLine);

                // Column 0 of each data row sits under the "Date Time" heading and is written as
                // is; every later column is a channel value.
                int noOfDataFields = BatchDataTable.Columns.Count; // NO. OF COLUMNS IN DATATABLE

                // Builds three header rows. Row 0 opens with "Date Time", and rows 1 and 2 open
                // with an empty cell, so channel cells line up above the data columns. Each
                // channel cell is followed by ", ", which leaves an empty trailing cell on every
                // header row.
                for (int i = 0; i < 3; i++)
                {
                    if (i == 0)
                        csvReport.Write("Date Time");

                    csvReport.Write(", ");
                    for (int x = 0; x < ChannelDataTable.Columns.Count; x++)
                    {
                        //Writing the headers of Data DataTable                       

                        if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                        {
                            if (i == 0)
                                csvReport.Write(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][x].ToString());
                            if (i == 1)
                                csvReport.Write(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][x].ToString());
                        }
                        else
                        {
                            if (i == 0)
                                csvReport.Write(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][x].ToString());
                            if (i == 1)
                                csvReport.Write(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][x].ToString());
                        }
                        if (i == 2)
                            csvReport.Write(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][x].ToString());

                        csvReport.Write(", ");
                    }
                    csvReport.Write(csvReport.NewLine);
                }
               
                csvReport.Write(csvReport.NewLine);

                foreach (DataRow dr in BatchDataTable.Rows)
                {
                    //writing the values of each column for the current row
                    for (int colCount = 0; colCount < noOfDataFields; colCount++)
                    {
                        // A DBNull cell writes nothing, but the separator below is still written,
                        // so later columns keep their place.
                        if (!System.Convert.IsDBNull(dr[colCount]))
                        {
                            if (colCount == 0)
                                csvReport.Write(dr[colCount].ToString());                            
                            else
                            {
                                // The value is parsed from the cell's text. A cell that does not
                                // parse throws, and the whole report then returns null.
                                double dRx = double.Parse(dr[colCount].ToString());
                                // This pattern from ReportInputs is the default. When
                                // AlarmDataTable has a row 3, that row's integer is passed to
                                // ReportConstants.GetPrecision and replaces it.
                                string dRs = string.Format(precision, dRx);

                                // Overwrite with the channel's own precision
                                if (AlarmDataTable.Rows.Count > 3)
                                    dRs = string.Format(ReportConstants.GetPrecision(int.Parse(AlarmDataTable.Rows[3][colCount - 1].ToString())), dRx);

                                // Row 2 of AlarmDataTable names the channel type. Its columns sit
                                // one index lower than BatchDataTable's because column 0 here is
                                // the time. For POT_FR_CONTACT, readings strictly between -10 and
                                // 10 print OFF and those strictly between 90 and 110 print ON;
                                // TTL_LEVEL prints LOW and HIGH on the same ranges. Example: 100.0
                                // prints ON, while 50.0 keeps its formatted number.
                                if (AlarmDataTable.Rows.Count > 2)
                                {
                                    if (AlarmDataTable.Rows[2][colCount - 1].ToString() == "POT_FR_CONTACT")
                                    {
                                        if (dRx > -10 && dRx < 10)
                                            dRs = "OFF";
                                        if (dRx > 90 && dRx < 110)
                                            dRs = "ON";
                                    }
                                    else if (AlarmDataTable.Rows[2][colCount - 1].ToString() == "TTL_LEVEL")
                                    {
                                        if (dRx > -10 && dRx < 10)
                                            dRs = "LOW";
                                        if (dRx > 90 && dRx < 110)
                                            dRs = "HIGH";
                                    }
                                }

                                csvReport.Write(dRs);
                            }
                        }

                        // Commas go only between columns, so data lines end without the trailing
                        // separator the header rows have.
                        if (colCount < noOfDataFields - 1)
                        {
                            csvReport.Write(",");
                        }
                    }
                    csvReport.Write(csvReport.NewLine);
                }

            }
            catch (System.Exception e)
            {
                // After an exception no partial rows are returned.
                ReportLogger.Write("CSVReport @ GenerateReport() Exception : " + e.ToString());
                // The finally block still runs before this return, closing the writer and the
                // stream.
                return null;
            }
            finally
            {
                csvReport.Close();
                msPDFReport.Close();
            }

            // Reached only when no exception occurred; the bytes are in the encoding taken from
            // ReportInputs.
            return msPDFReport.ToArray();
        }
    }
}
