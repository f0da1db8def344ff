/*
 * Renders one statistics row per batch record into an iText PdfPTable and writes the whole table
 * to the PDF document in one step. Generate first calls SetMargins, which sets the margins and, in
 * combined reports, writes the report title. Then, for each record, it parses the timestamp from
 * column 0, adds a date band when the day changes, and asks one shared BatchRecordStatistics
 * instance to compute that row. It then emits eleven cells in header order. Max-Min, Max-Avg and
 * Avg-Min are derived here from the returned values, and any NaN result is printed as "--".
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

using ConfigParams = LMView.Class.ReportConstants;

namespace LMView.Class
{
    /// <summary>
    /// Statistics table with no paging of its own: 11 columns and one row per timed record. A
    /// full-width date band row is added whenever the date changes. Header row 0 repeats
    /// wherever iText splits the table across pages.
    /// </summary>
    class StatisticalCalculationsReport_PDF_Format_2 : StatisticalCalculationsReport
    {
        /// <summary>
        /// function to set page margin and size in case of landscape
        /// </summary>
        /// <param name="document"></param>
        private void SetMargins(Document document)
        {

            // Margins are fractions of the current page size. For example, a fraction of 0.05 on a
            // 600-point width gives a 30-point margin.
            float iwidth = document.PageSize.Width;
            float iheight = document.PageSize.Height;
            // iText applies new margins from the next page onward, so this call does not move
            // content already placed on the current page.
            document.SetMargins(iwidth * Margins[ConfigParams.RIGHT_MARGIN_INDEX], iwidth * Margins[ConfigParams.RIGHT_MARGIN_INDEX],
                                   iheight * Margins[ConfigParams.TOP_MARGIN_INDEX], iheight * Margins[ConfigParams.BOTTOM_MARGIN_INDEX]);
            
            // Only combined reports get a centred title with a blank paragraph above and below it.
            // Standalone reports get nothing here, and this method never starts a new page.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
            Paragraph para = new Paragraph(ReportName, ConfigParams.TITLE_PAGE_TOPIC_FONT);
            para.SetAlignment("CENTER");
            document.Add(para);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// The order is fixed: margins and title first, then the header row, then one group of
        /// eleven cells per record, and finally a single add of the finished table. Exceptions are
        /// rethrown unchanged.
        /// </summary>
        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);
                // The chapter has an empty title and NumberDepth 0, so no chapter number is
                // printed. It and its section only carry the table when the report is standalone.
                iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);
                chapter.NumberDepth = 0;
                iTextSharp.text.Section section = chapter.AddSection("", 0);

                // With zero rows the loop does not run, and only the header row is written.
                int ndrow = BatchDataTable.Rows.Count;

                // This count must equal the number of header strings and the number of cells added
                // per record (one time cell plus ten values). Otherwise cells would shift into the
                // wrong columns. The date band spans all ndCol columns.
                int ndCol = 11;
                //create table object
                PdfPTable datatable = new PdfPTable(ndCol);
                datatable.WidthPercentage = 98;
                datatable.HorizontalAlignment = Element.ALIGN_CENTER;
                datatable.SpacingBefore = 3f;
                datatable.HeaderRows = 1;
                //create table headers

                string[] tableHeaders = new string[] { "Time", "Minimum", "Min Channel", "Maximum", "Max Channel", 
                                                        "Max-Min", "Average","Std. Dev.", "Max-Avg", 
                                                        "Avg-Min", "Cycle Time"};
                                                       
                ReportFormat.createTableHeaders(datatable, tableHeaders); 
                
                
                DateTime timestamp = new DateTime();

                // -1 matches no day number, so the first record always opens with a date
                // band.
                int bannerDay = -1;

                // Both start values are overwritten in each record before they are read, so they
                // never reach the output.
                double MaximumValue = Double.MinValue;
                double MinimumValue = Double.MaxValue;
                double value;
                string strValue = null;
                
                // One instance serves all rows. compute(irow) must run before the getters in each
                // iteration, because the getters are read straight after it for the same row.
                BatchRecordStatistics BatchRecordStats = new BatchRecordStatistics(
                                                            BatchDataTable, ChannelDataTable, SelectedChannels);
                
                
                //Generate record for each time interval
                for (int irow = 0; irow < ndrow; irow++)
                {
                    // Column 0 must match DATE_TIME_FORMAT exactly under the invariant culture. A
                    // mismatch throws FormatException, which the catch block rethrows.
                    timestamp = DateTime.ParseExact(
                   BatchDataTable.Rows[irow][0].ToString(),
                   ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
                    string strTimestamp = null;

                    // The band is added only when this record's date differs from the previous
                    // record's.
                    if ((int)(timestamp.Ticks / TimeSpan.TicksPerDay) != bannerDay)
                    {
                        // The day number is Ticks divided by TicksPerDay, that is, whole days
                        // since 1 January of year 1. For example, 23:59 and 00:01 on the next day
                        // differ by one, so a band is added between them.
                        strTimestamp = timestamp.ToString(ConfigParams.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                        // The band text uses the header font on a LightGray background with no
                        // border, centred across the row.
                        Chunk chunk = new Chunk(strTimestamp, ConfigParams.DATA_TABLE_HEADER_FONT);
                        PdfPCell cell = new PdfPCell(new Phrase(chunk));
                        cell.BackgroundColor = new iTextSharp.text.BaseColor(
                                  System.Drawing.Color.LightGray.R,
                                  System.Drawing.Color.LightGray.G,
                                  System.Drawing.Color.LightGray.B);
                        cell.Border = Rectangle.NO_BORDER;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        // This fixes the band's leading at 12 points, with no multiplied leading
                        // added.
                        cell.SetLeading(12, 0);
                        // Spanning every column makes the band fill a whole row, so the record's
                        // time cell starts on a fresh row.
                        cell.Colspan = ndCol;
                        datatable.AddCell(cell);
                        
                        // Storing the day here makes later records of the same date skip the band.
                        // The int cast cannot overflow, because the largest DateTime is about 3.65
                        // million days.
                        bannerDay = (int)(timestamp.Ticks / TimeSpan.TicksPerDay);
                    }

                    // No culture is passed here, so the time text follows the current culture,
                    // unlike the date band above.
                    strTimestamp = timestamp.ToString(ConfigParams.TIME_STAMP_FORMAT);

                    // Time Stamp.
                    ReportFormat.createCell(datatable, strTimestamp, false, ConfigParams.DATA_TABLE_TIME_STAMP_FONT, 
                                                System.Drawing.Color.LightGray, 0, 1, 5, ConfigParams.REPORT_TABLE_LEADING);
                    

                    //Compute Minimum,Maximum,Average,Standard deviaton,
                    //Max-Min,Max-Avg,Avg-Min,Cycle Time                     
                    BatchRecordStats.compute(irow);

                    // Block Cell Background color.
                    System.Drawing.Color? CellBackgroundColor = new System.Drawing.Color?(((irow + 1) % 5 == 0)
                                                                          ? ConfigParams.BLOCK_CELL_BACKGROUND
                                                                          : System.Drawing.Color.Empty);
                    

                    //Minimum value,  channel name(s) of   minimum value channel(s)
                    //Maximum value,  channel name(s) of   maximum value channel(s), 
                    // Maximum - minimum value
                    strValue = null;
                    // A NaN from the statistics object is printed as "--"; every numeric column
                    // below follows the same rule. Otherwise the value is formatted with the
                    // report's precision format string.
                    value = BatchRecordStats.getMinVal(); 
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    // The value and channel-name cells are added in the same order as the headers:
                    // Minimum, then Min Channel.
                    ReportFormat.createCell(datatable, strValue, false,
                           ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                          ConfigParams.REPORT_TABLE_LEADING);

                    ReportFormat.createCell(datatable, BatchRecordStats.getMinChannelsString(), false,
                                ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                              ConfigParams.REPORT_TABLE_LEADING);
                    // This keeps the row's minimum, even if it is NaN. NaN carries through the
                    // subtractions, so Max-Min and Avg-Min then also print "--".
                    MinimumValue = value; 
                    
                    // The same variable is reused for the maximum; its previous content is already
                    // saved in MinimumValue.
                    value = BatchRecordStats.getMaxVal(); 
                    if (!Double.IsNaN(value)) 
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                     ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                  ConfigParams.REPORT_TABLE_LEADING);

                    ReportFormat.createCell(datatable, BatchRecordStats.getMaxChannelsString(), false,
                             ConfigParams.DATA_TABLE_TEXT_FONT,
                                          CellBackgroundColor, 0, 1, 5, ConfigParams.REPORT_TABLE_LEADING);

                    // The maximum is saved because the Max-Min and Max-Avg columns both need it.
                    MaximumValue = value;
                    // Example: a minimum of 20.5 and a maximum of 23.0 give 2.5.
                    value = MaximumValue - MinimumValue;
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                                 ConfigParams.REPORT_TABLE_LEADING); 
                    
                     //Average, Std. Dev, Max-Avg, Avg-Min
                    double avgValue = BatchRecordStats.getAverage(); 
                    // The average is held in its own variable because the Max-Avg and Avg-Min
                    // columns reuse it after value has been overwritten.
                    if (!Double.IsNaN(avgValue)) 
                        strValue = String.Format(ReportInputs.GetPrecision, avgValue); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                    ConfigParams.REPORT_TABLE_LEADING);

                    // Standard deviation comes straight from the statistics object and only passes
                    // through the NaN check.
                    value = BatchRecordStats.getStdDev(); 
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                    ConfigParams.REPORT_TABLE_LEADING);

                    // Example: a maximum of 23.0 and an average of 21.7 give 1.3.
                    value = MaximumValue - avgValue;
                    if (!Double.IsNaN(value))
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                    ConfigParams.REPORT_TABLE_LEADING);

                    // Example: an average of 21.7 and a minimum of 20.5 give 1.2.
                    value = avgValue - MinimumValue;
                    if (!Double.IsNaN(value)) 
                        strValue = String.Format(ReportInputs.GetPrecision, value); 
                    else
                        strValue = "--"; 
                    ReportFormat.createCell(datatable, strValue, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                    ConfigParams.REPORT_TABLE_LEADING);


                    //Cycle Time
                    timestamp = new DateTime(irow == 0 ? 0 : irow *
                                                             (DateTime.ParseExact(
                           BatchDataTable.Rows[1]
                           [0].ToString(),
                           ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks -
                           DateTime.ParseExact(
                           BatchDataTable.Rows[0]
                           [0].ToString(),
                           ConfigParams.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));

                    // Cycle time is irow times the gap between rows 0 and 1, in ticks, held as a
                    // DateTime counted from day zero and formatted as a time. Every step is taken
                    // to equal that first gap. Example: a 30-second gap makes row 4 show two
                    // minutes. The first row always shows zero.
                    string tempCycleTimeString = timestamp.ToString(ConfigParams.TIME_STAMP_FORMAT);
                    // The cycle-time cell is the eleventh and last cell of the row. Because the
                    // conditional operator evaluates only the chosen branch, a one-row table never
                    // reads Rows[1]. If row 1 is earlier than row 0, the tick count is negative,
                    // and the DateTime constructor throws.
                    ReportFormat.createCell(datatable, tempCycleTimeString, false,
                    ConfigParams.DATA_TABLE_TEXT_FONT, CellBackgroundColor, 0, 1, 5,
                    ConfigParams.REPORT_TABLE_LEADING);
                    
                }

                // Only in standalone mode do the chapter and section built at the start get
                // written; in combined mode the table follows the title directly.
                if (ReportInputs.IsCombineReport) // In case of cobine report , the table need not be added in the respective section.                
                    document.Add(datatable);
                else
                {
                    section.Add(datatable);
                    // Adding the chapter writes its section, and with it the table. iText splits
                    // the table across pages as needed.
                    document.Add(chapter);
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Only the Document-based overload produces output; this string-returning form always
        /// throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
