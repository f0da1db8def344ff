/*
 * Builds the per-channel statistics table of the interval-calculations PDF report, with a shaded
 * device row above each run of channels from the same device. Generate calls SetMargins first,
 * then cleans the batch table in place, replacing every non-blank value that parses as a number in
 * neither the current nor the invariant culture with "NaN". BatchChannelStatistics then computes
 * the statistics from that cleaned table. Output row i pairs column i of ChannelDataTable with
 * entry i of the statistics array, and exceptions are rethrown to the caller.
 */
using System;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace LMView.Class
{
    class IntervalCalculationsReport_PDF_Format_2: IntervalCalculationsReport
    {
       /// <summary>
       /// Margin factors are fractions of the page width and height; in a combined report the
       /// report title is written here, centred between blank lines, because the chapter is not
       /// used in that mode.
       /// </summary>
       private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            // Sets the margins of the document
            document.SetMargins(pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                                pageHeight * Margins[ReportConstants.TOP_MARGIN_INDEX], pageHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new iTextSharp.text.Paragraph("\n"));
                iTextSharp.text.Paragraph header = new iTextSharp.text.Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                header.SetAlignment("CENTER");
                document.Add(header);
                document.Add(new iTextSharp.text.Paragraph("\n"));
            }

        }

        #region GeneralInformationReport Methods

        #region Creating and Generating PDF Document

        /// <summary>
        /// Creates the PDF document format, and generates the document based on the chosen inputs.
        /// </summary>
        internal override void Generate(Document document)
        {
            // Any exception that occurs during the generation of the PDF document is passed on to the caller.
            try
            {
                // Sets the document margins
                SetMargins(document);
                
                // dt refers to the same DataTable object as BatchDataTable, so the "NaN"
                // replacements below change that shared table for any later reader, not a copy.
                DataTable dt = this.BatchDataTable;
                for (int rowIndex=0; rowIndex<dt.Rows.Count; ++rowIndex) {
                    for (int columnIndex=1; columnIndex<dt.Columns.Count; ++columnIndex) {
                        // the column index is start with 1 because 0 is used for displating field
                        string value = Convert.ToString(dt.Rows[rowIndex][columnIndex]);
                       
                        // Convert.ToString turns DBNull into an empty string, so missing values
                        // are skipped here and keep their original content.
                        if(String.IsNullOrWhiteSpace(value))
                        {
                            continue;
                        }
                       
                        double doubleValue = 0;
                        // The current culture is tried first, then the invariant one: text such as
                        // "12.5" that fails under the current culture can still pass under the
                        // invariant one, while "abc" fails both and becomes "NaN".
                        bool isValidDouble = Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out doubleValue);

                        if(!isValidDouble)
                        {
                            isValidDouble = Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out doubleValue);
                        }
                        
                        if (!isValidDouble)
                            dt.Rows[rowIndex][columnIndex] = "NaN";

                    }
                }
                // Commits the edits so that every row's state is Unchanged again.
                dt.AcceptChanges();
                

                Chapter statisticsChapter = new Chapter( "" , 1 );
                // A number depth of 0 keeps iTextSharp from printing a chapter number before the
                // empty title.
                statisticsChapter.NumberDepth = 0;
                Section statisticsSection = statisticsChapter.AddSection ( ""  , 0 ); 


                // One column per statistics parameter plus the leading Channel column, in the same
                // enum order the row loop below uses.
                int tableColumns = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;
                int tableRowCount = this.SelectedChannels.Length + 1;
                PdfPTable dataTable = new PdfPTable(tableColumns);
                dataTable.WidthPercentage = 65;
                dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable.SpacingBefore = 3;
                string[] headers = new string[tableColumns];
                int j = 0;

                headers[j++] = "Channel";

                foreach (ReportConstants.ChannelStatisticsParameter recordParameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    headers[j++] = ReportConstants.getChannelStatisticsLabel(recordParameter);
                }
                this.ReportFormat.createTableHeaders(dataTable, headers);

                // Statistics are computed from the cleaned table dt, after the non-numeric cells
                // were replaced.
                BatchChannelStatistics batchChannelStatistics = new BatchChannelStatistics(dt, this.AlarmDataTable , SelectedChannels);
                ChannelStatistics[] channelStatistics = batchChannelStatistics.getFullBatchChannelStatistics();

                // Starting from an empty name gives the first channel a device row unless its
                // device name is empty too. A device row is emitted whenever the device differs
                // from the previous column's, so devices ordered A, A, B, A produce three device
                // rows.
                string deviceName = "";
                for (int i = 0; i < this.ChannelDataTable.Columns.Count; i++)
                {
                  
                    string currentDeviceName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i].ToString();
                    
                    if (currentDeviceName != deviceName) {
                        this.ReportFormat.createCell(dataTable, currentDeviceName, true, ReportConstants.DATA_TABLE_HEADER_FONT,
                            new System.Drawing.Color?(System.Drawing.Color.LightGray), Element.ALIGN_LEFT, 1,
                            Element.ALIGN_BOTTOM, 
                            ReportConstants.REPORT_TABLE_LEADING, 3, 8);
                        
                        deviceName = currentDeviceName;
                    }
                    
                    string channelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();
                    this.ReportFormat.createCell(dataTable, channelName, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(System.Drawing.Color?), Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, ReportConstants.REPORT_TABLE_LEADING, 1);
                    foreach (ReportConstants.ChannelStatisticsParameter parameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {
                        string message = "";
                        // If the current paramter being added to the report is a date/time paramter
                        // convert it to a date/time string.
                        if (parameter == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME ||
                           parameter == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                            message = new DateTime((long)channelStatistics[i].getParameterValue(parameter)).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            message = String.Format(this.ReportInputs.GetPrecision, channelStatistics[i].getParameterValue(parameter)); 

                        // When a channel's unit text is exactly "Humidity (%RH)", only its MKT
                        // cell shows "-" instead of the computed value; its other parameters still
                        // print normally.
                        if (this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELUNIT_INDEX][i].ToString() == "Humidity (%RH)")
                        {
                            if (parameter == ReportConstants.ChannelStatisticsParameter.MKT)
                            {
                                message = "-";
                            }
                        }

                        this.ReportFormat.createCell(dataTable, message, false, ReportConstants.DATA_TABLE_TEXT_FONT, default(System.Drawing.Color?), Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, ReportConstants.REPORT_TABLE_LEADING, 1);
                    }
                }

                // In a combined report the table follows the title written by SetMargins;
                // otherwise it enters the document through the chapter, which is left unused in
                // the combined case.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(dataTable);
                }
                else
                {
                    statisticsSection.Add(dataTable);
                    document.Add(statisticsChapter);
                }
            }
         
            // If there was a problem in generating the report, the exception is passed on to the caller.
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        #endregion

        #endregion
     
}

}
