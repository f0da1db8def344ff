/*
 * Builds the interval-calculations part of a PDF report as two tables. The first is a statistics
 * table with one row per channel and one column per ChannelStatisticsParameter. The second is a
 * five-column summary naming the channels with the lowest minimum, highest maximum, lowest average
 * and highest average. Generate first calls SetMargins, which sizes the margins and, for a
 * combined report, writes a centred title; it then computes statistics through
 * BatchChannelStatistics from the inherited batch, alarm and channel tables. Column i of
 * ChannelDataTable and entry i of the statistics array are read as the same channel, so both must
 * share one order; any exception goes to ReportLogger instead of the caller.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;

namespace LMView.Class
{
    class IntervalCalculationsReport_PDF_Format_1: IntervalCalculationsReport
    {
       /// <summary>
       /// Margins holds fractions of the page size, not points: a factor of 0.05 on a
       /// 595-point-wide page gives a 29.75-point side margin. The top and bottom factors are
       /// multiplied by the page height instead.
       /// </summary>
       private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            // Sets the margins of the document
            document.SetMargins(pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX], pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX],
                                pageHeight * Margins[ReportConstants.TOP_MARGIN_INDEX], pageHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]);
            // Only a combined report gets its title here, because in that mode the tables are
            // added straight to the document and the chapter, whose title is empty anyway, is
            // never used.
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
            // Catches and ignores any exception that occurs during the generation of the PDF document.
            try
            {
                // Sets the document margins
                SetMargins(document);
	//Variables
                Chapter statisticsChapter = new Chapter( "" , 1 );
				// A number depth of 0 keeps iTextSharp from printing a chapter number in front of
				// the empty title; the section below is created with depth 0 for the same reason.
				statisticsChapter.NumberDepth = 0;
			    Section statisticsSection = statisticsChapter.AddSection ( ""  , 0 );

                // One column per statistics parameter plus a leading Channel column; with six enum
                // values, for example, the table gets seven columns.
                int tableColumns = Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)).Length + 1;
                int tableRowCount = this.SelectedChannels.Length + 1;
                PdfPTable dataTable = new PdfPTable(tableColumns);
                dataTable.WidthPercentage = 65;
                dataTable.HorizontalAlignment = Element.ALIGN_CENTER;
                dataTable.SpacingBefore = 3;
                // Headers follow the enum's declaration order, which is the same order the row
                // loop below walks, so each value lands under its own label.
                string[] headers = new string[tableColumns];
                int j = 0;
                headers[j++] = "Channel";
                foreach (ReportConstants.ChannelStatisticsParameter recordParameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                {
                    headers[j++] = ReportConstants.getChannelStatisticsLabel(recordParameter);
                }
                this.ReportFormat.createTableHeaders(dataTable, headers);
                // The returned array is indexed by the same position as the ChannelDataTable
                // columns read below; if it is shorter than that column count,
                // channelStatistics[i] throws and the catch logs it.
                BatchChannelStatistics batchChannelStatistics = new BatchChannelStatistics(this.BatchDataTable, this.AlarmDataTable, SelectedChannels);
                ChannelStatistics[] channelStatistics = batchChannelStatistics.getFullBatchChannelStatistics();
                // Each column of ChannelDataTable is one channel and its rows hold channel
                // attributes at fixed indices from ReportConstants. One PDF row is one name cell
                // followed by one cell per parameter, so every row has exactly tableColumns cells.
                for (int i = 0; i < this.ChannelDataTable.Columns.Count; i++)
                {
                    string channelName = this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();
                    this.ReportFormat.createCell(dataTable, channelName, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, ReportConstants.REPORT_TABLE_LEADING);
                    foreach (ReportConstants.ChannelStatisticsParameter parameter in Enum.GetValues(typeof(ReportConstants.ChannelStatisticsParameter)))
                    {
                        // The two time parameters come back as numbers holding DateTime ticks, so
                        // they are cast to long and printed with DATE_TIME_FORMAT in the invariant
                        // culture; every other value goes through the precision string from
                        // ReportInputs, used as a composite format.
                        string message = "";
                        // If the current paramter being added to the report is a date/time paramter
                        // convert it to a date/time string.
 
                        if (parameter == ReportConstants.ChannelStatisticsParameter.MINIMUM_VALUE_TIME ||
                           parameter == ReportConstants.ChannelStatisticsParameter.MAXIMUM_VALUE_TIME)
                            message = new DateTime((long)channelStatistics[i].getParameterValue(parameter)).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        else
                        message = String.Format(this.ReportInputs.GetPrecision, channelStatistics[i].getParameterValue(parameter));
                        this.ReportFormat.createCell(dataTable, message, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, ReportConstants.REPORT_TABLE_LEADING);
                    }
                }
                
                // The data table goes into the section in both modes, but the section reaches the
                // document only in the non-combined branch at the end.
                statisticsSection.Add(new iTextSharp.text.Paragraph(" "));
                statisticsSection.Add(dataTable);



                //new addtion for calculating avg min cell 

                double minValue= channelStatistics[0].getMinVal();
                // The scan is seeded with channel 0 and compares with strict < and >, so on a tie
                // the earlier channel wins: minimums 2.0, 1.5, 1.5 leave indexMinSumm at 1. With
                // an empty statistics array these first reads throw, the catch logs it, and
                // neither table reaches the document.
                double maxValue = channelStatistics[0].getMaxVal();
                double minAver = channelStatistics[0].getAverage();
                double maxAver = channelStatistics[0].getAverage();
                int indexMinSumm = 0,indexMaxSumm = 0; //index of channel having minimum min value and maximum max value across all channels
                int indexMinAver = 0, indexMaxAver = 0; //index of channel having minimum and maximum average across all channels
                //calculate min and max
                for (int i = 1; i < channelStatistics.Length; ++i)
                {
                    if (channelStatistics[i].getMinVal() < minValue)
                    {
                        minValue = channelStatistics[i].getMinVal();
                        indexMinSumm = i;
                    }
                    if (channelStatistics[i].getMaxVal() > maxValue)
                    {
                        maxValue = channelStatistics[i].getMaxVal();
                        indexMaxSumm = i;
                    }
                    // Averages are tracked apart from the extremes, so the four winners can be up
                    // to four different channels.
                    if (channelStatistics[i].getAverage() < minAver)
                    {
                        minAver = channelStatistics[i].getAverage();
                        indexMinAver = i;
                    }
                    if (channelStatistics[i].getAverage() > maxAver)
                    {
                        maxAver = channelStatistics[i].getAverage();
                        indexMaxAver = i;
                    }
                }

                // These counts now describe the summary table: a label column plus four result
                // columns, and a header row plus four data rows.
                tableRowCount=5;
                tableColumns=5;     //number of columns in table 
                PdfPTable avgTable = new PdfPTable(tableColumns);
                avgTable.WidthPercentage = 75; //width of table as a percentage
                avgTable.HorizontalAlignment = Element.ALIGN_CENTER;// table position on the summary page
                avgTable.SpacingBefore = 3;
                //retrieve channel number,tag evc.
                int channelNumberMin = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMinSumm].ToString());
                // These four values, with the one parsed just above, feed only the console lines
                // below and do not change the PDF; int.Parse throws FormatException when a
                // channel-number cell is not an integer, and the catch logs that.
                int channelNumberMax = int.Parse(this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMaxSumm].ToString());
                int channelIndexAverMin = channelStatistics[indexMinAver].getChannelIndex(); 
                int channelIndexAverMax = channelStatistics[indexMaxAver].getChannelIndex();
                //header values
                headers = new string[tableColumns];
                // Cells are placed row by row, so after this header every group of five createCell
                // calls forms one row: a label, then Summary Min, Summary Max, Average Min and
                // Average Max, in the same order as these headers.
                headers[0] = ".";
                headers[1]= "Summary Min";
                headers[2]= "Summary Max";
                headers[3]= "Average Min";
                headers[4]= "Average Max";
                this.ReportFormat.createTableHeaders(avgTable, headers);
               
                //adding rows
                //Channel number row
                this.ReportFormat.createCell(avgTable,"Channel No.", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8, 1);
                // Channel numbers and tags are read from ChannelDataTable at the winning
                // statistics index, which again relies on both sharing one channel order.
                this.ReportFormat.createCell(avgTable,"Ch "+this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMinSumm].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8, 1);
                this.ReportFormat.createCell(avgTable,"Ch "+this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMaxSumm].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8, 1);
                this.ReportFormat.createCell(avgTable,"Ch "+this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMinAver].ToString(), false,ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8, 1);
                this.ReportFormat.createCell(avgTable, "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMaxAver].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8, 1); 

                //Channel Tag

                this.ReportFormat.createCell(avgTable,"Channel Tag", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable,this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][indexMinSumm].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable,this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][indexMaxSumm].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][indexMinAver].ToString(), false,ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELTAG_INDEX][indexMaxAver].ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);

                //row of observed value
                this.ReportFormat.createCell(avgTable, "Value", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_UNDEFINED, 8);
                // Each value is read again from the winning channel's statistics and formatted
                // with the same precision string as the main table.
                this.ReportFormat.createCell(avgTable, string.Format(this.ReportInputs.GetPrecision, channelStatistics[indexMinSumm].getMinVal()), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, string.Format(this.ReportInputs.GetPrecision, channelStatistics[indexMaxSumm].getMaxVal()), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);     
                this.ReportFormat.createCell(avgTable, string.Format(this.ReportInputs.GetPrecision,channelStatistics[indexMinAver].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, string.Format(this.ReportInputs.GetPrecision, channelStatistics[indexMaxAver].getAverage()), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);

                //row for date and time

                this.ReportFormat.createCell(avgTable, "Time", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_UNDEFINED, 8);
                // Minimum and maximum times are tick counts turned into DateTime and printed like
                // the main table's times.
                this.ReportFormat.createCell(avgTable, new DateTime(channelStatistics[indexMinSumm].getMinValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, new DateTime(channelStatistics[indexMaxSumm].getMaxValueTime()).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture), false, ReportConstants.TABLE_TEXT_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8); 
                // The average columns get "--" in place of a time, which keeps this last row at
                // five cells so it lines up with the header.
                this.ReportFormat.createCell(avgTable, "--", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);
                this.ReportFormat.createCell(avgTable, "--", false, ReportConstants.TABLE_HEADER_FONT, null, Element.ALIGN_LEFT, 1,
                                       Element.ALIGN_BOTTOM, 8);

                // Console output for diagnosis only; nothing here is written to the PDF.
                Console.Out.WriteLine("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");

                Console.Out.WriteLine(channelNumberMin);
                Console.Out.WriteLine(channelNumberMax);
                Console.Out.WriteLine(channelIndexAverMin);
                Console.Out.WriteLine(channelIndexAverMax);


                Console.Out.WriteLine(channelStatistics.Length);

                // In a combined report both tables are added directly after the heading from
                // SetMargins. Otherwise both tables enter the document through the chapter.
                if (this.ReportInputs.IsCombineReport)
                {
                    // In this branch the chapter and its section are never added, so the data
                    // table placed in the section earlier appears only once.
                    document.Add(dataTable);
                    document.Add(avgTable);
                }


                else
                {
                    // The summary joins the data table in the section, and the chapter is added
                    // last so both are written together.
                    statisticsSection.Add(avgTable);
                    document.Add(statisticsChapter);

                }


            }


            // A problem in generating the report is written to the report log.
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is logged and not rethrown, so
                // the caller carries on and anything already added, such as the combined-report
                // title, stays in the document.
                ReportLogger.Write("IntervalCalculationsReport_PDF_Format_1 @ Generate() Exception : " + ex.ToString());
            }
        }

        #endregion

        #endregion
}
}
