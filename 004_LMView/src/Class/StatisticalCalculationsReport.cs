/*
 * Produces the Statistical Calculations report. For each record of BatchDataTable it lists the
 * minimum, maximum, average and standard deviation, their differences, the channels holding the
 * extremes, and an elapsed cycle time. GetInstance picks a PDF subclass from the
 * ReportConstants.REPORT_TEMPLATES setting. The Format_1 subclass shown here sets the margins from
 * Margins, fills an 11-column table row by row from BatchRecordStatistics, and adds a date banner
 * at each change of day. In a combined report the table goes straight into the document after a
 * title; otherwise it is wrapped in an unnumbered chapter section.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html;
using System.Drawing;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    internal abstract class StatisticalCalculationsReport : ReportTypes
    {
        /// <summary>
        /// Margins as fractions of the page size. Format_1's SetMargins reads them through the
        /// index constants of ReportConstants, and the Margins property lets callers replace the
        /// whole array.
        /// </summary>
        private float[] fPageMargins = { 0.08f, 0.03f, 0.02f, 0.02f };
        private string strReportName = "Statistical Calculations";


        /// <summary>
        /// Redeclared abstract, so every concrete template must provide its own PDF output.
        /// </summary>
        internal abstract override void Generate(Document document);

        /// <summary>
        /// Only PDF is handled. FORMAT_1 and FORMAT_2 map to their own classes, FORMAT_3 and
        /// FORMAT_4 share Format_3, and any other template or format returns null.
        /// </summary>
        internal static StatisticalCalculationsReport GetInstance(ReportConstants.ReportFormat reportFormat)
        {
            if (reportFormat == ReportConstants.ReportFormat.PDF)
            {
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_1)
                    return new StatisticalCalculationsReport_PDF_Format_1();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_2)
                    return new StatisticalCalculationsReport_PDF_Format_2();
                if (ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_3 || ReportConstants.REPORT_TEMPLATES == ReportConstants.ReportTemplates.FORMAT_4)
                    return new StatisticalCalculationsReport_PDF_Format_3();
            }
            return null;
        }

        public float[] Margins
        {
            get
            {
                return fPageMargins;
            }
            set
            {
                fPageMargins = value;
            }
        }

        public override string ReportName
        {
            get
            {
                return strReportName;
            }
            set
            {
                strReportName = value;
            }
        }

        public override ReportConstants.ReportType ReportType
        {
            get
            {
                return ReportConstants.ReportType.AVERAGE_REPORT;
            }
        }
    }

    internal class StatisticalCalculationsReport_PDF_Format_1 : StatisticalCalculationsReport
    {
        /// <summary>
        /// Sets the margins as entries of Margins times the current page width and height. Only a
        /// combined report adds the title between blank paragraphs. Unlike the stability report,
        /// this method neither changes the orientation nor starts a new page.
        /// </summary>
        private void SetMargins(Document document)
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            document.SetMargins((pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX]), (pageWidth * Margins[ReportConstants.RIGHT_MARGIN_INDEX]), (pageHeight * Margins[ReportConstants.TOP_MARGIN_INDEX]), (pageHeight * Margins[ReportConstants.BOTTOM_MARGIN_INDEX]));

            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph testTitlePara = new Paragraph(this.ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                testTitlePara.SetAlignment("CENTER");
                document.Add(testTitlePara);
                document.Add(new Paragraph("\n"));
            }
        }

        internal override void Generate(Document document)
        {
            try
            {
                SetMargins(document);
                iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);
                // NumberDepth 0 hides the chapter number, and the chapter and section titles are
                // empty, so the wrapper adds no visible heading.
                chapter.NumberDepth = 0;
                iTextSharp.text.Section section = chapter.AddSection("", 0); //Data

                int rows = this.BatchDataTable.Rows.Count;
                // Eleven columns, one per header below, so each data row must add exactly eleven
                // cells.
                int columns = 11;

                PdfPTable averageTable;

                averageTable = new PdfPTable(columns);
                averageTable.WidthPercentage = 98;
                averageTable.HorizontalAlignment = Element.ALIGN_CENTER;
                averageTable.SpacingBefore = 3;
                averageTable.HeaderRows = 1;

                string[] headers = new string[] {
                    "Time",
                    "Minimum",
                    "Min Channel",
                    "Maximum",
                    "Max Channel",
                    "Max-Min",
                    "Average",
                    "Std. Dev.",
                    "Max-Avg",
                    "Avg-Min",
                    "Cycle Time"
                };
                this.ReportFormat.createTableHeaders(averageTable, headers);

                DateTime dateTime = new DateTime();
                // Day of the last date banner. -1 forces a banner before the first row.
                int bannerDay = -1;

                // One statistics object serves every row. compute must run for a row before any
                // getter below reads it.
                BatchRecordStatistics recordStatistics = new BatchRecordStatistics(this.BatchDataTable, this.ChannelDataTable, this.SelectedChannels);
                for (int rowCounter = 0; rowCounter < rows; rowCounter++)
                {
                    #region [Time]
                    dateTime = DateTime.ParseExact(this.BatchDataTable.Rows[rowCounter][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    string targetString = null;
                    // Whole-day numbers from Ticks / TicksPerDay differ only when the calendar day
                    // changes. So the banner row, which spans all eleven columns, appears before
                    // the first row and at each change of day.
                    if (((int)(dateTime.Ticks / TimeSpan.TicksPerDay) != bannerDay))
                    {
                        targetString = dateTime.ToString(ReportConstants.DATE_STAMP_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                        Chunk dateChunk = new Chunk(targetString, ReportConstants.DATA_TABLE_HEADER_FONT);
                        Phrase dateCell = new Phrase(dateChunk);
                        PdfPCell datePdfCell = new PdfPCell(dateCell);
                        datePdfCell.BackgroundColor = new iTextSharp.text.BaseColor(Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                        datePdfCell.Border = 0;
                        datePdfCell.HorizontalAlignment = Element.ALIGN_CENTER;
                        datePdfCell.Colspan = columns;
                        averageTable.AddCell(datePdfCell);
                        bannerDay = (int)(dateTime.Ticks / TimeSpan.TicksPerDay);
                    }

                    targetString = dateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    // The time cell is always light gray. Only the data cells use the
                    // every-fifth-row block colour.
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TIME_STAMP_FONT, Color.LightGray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    recordStatistics.compute(rowCounter);

                    // Rows with rowCounter 4, 9, 14, ... get the block background, and the rest
                    // get Color.Empty.
                    Color alternateRowColor = (rowCounter + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : Color.Empty;
                    #region [Minimum]
                    targetString = null;
                    double minimumCellValue = recordStatistics.getMinVal();
                    if (!double.IsNaN(minimumCellValue))
                        targetString = String.Format(this.ReportInputs.GetPrecision, (minimumCellValue));
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Min Channel]
                    // The channel text for the minimum comes from BatchRecordStatistics for the
                    // row just computed.
                    this.ReportFormat.createCell(averageTable, recordStatistics.getMinChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Maximum]
                    double maximumCellValue = recordStatistics.getMaxVal();
                    if (!double.IsNaN(maximumCellValue))
                        targetString = String.Format(this.ReportInputs.GetPrecision, (maximumCellValue));
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Max Channel]
                    this.ReportFormat.createCell(averageTable, recordStatistics.getMaxChannelsString(), false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [MaxMin]
                    // A NaN in either the minimum or the maximum makes the difference NaN, so it
                    // also prints as "--". The Max-Avg and Avg-Min columns behave the same way.
                    double maxMin = maximumCellValue - minimumCellValue;
                    if (!double.IsNaN(maxMin))
                        targetString = String.Format(this.ReportInputs.GetPrecision, maxMin);
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Average]
                    double averageCellValue = recordStatistics.getAverage();
                    if (!double.IsNaN(averageCellValue))
                        targetString = String.Format(this.ReportInputs.GetPrecision, (averageCellValue));
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Std.Dev]
                    double standardDeviation = recordStatistics.getStdDev();
                    if (!double.IsNaN(standardDeviation))
                        targetString = String.Format(this.ReportInputs.GetPrecision, standardDeviation);
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Max-Avg]
                    double max_avg = maximumCellValue - averageCellValue;
                    if (!double.IsNaN(max_avg))
                        targetString = String.Format(this.ReportInputs.GetPrecision, max_avg);
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [Avg-Min]
                    double avg_min = averageCellValue - minimumCellValue;
                    if (!double.IsNaN(avg_min))
                        targetString = String.Format(this.ReportInputs.GetPrecision, avg_min);
                    else
                        targetString = "--";
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion

                    #region [CycleTime]
                    // The step between the first two rows is taken as the cycle for every row.
                    // With rows 10 s apart, row 3 shows an elapsed 30 s, built as a DateTime and
                    // formatted with TIME_STAMP_FORMAT. With a single row the step is 0, and every
                    // row shows zero.
                    long cycleTicks = rows > 1 ? (DateTime.ParseExact(this.BatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture).Ticks - DateTime.ParseExact(this.BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture).Ticks) : 0;
                    dateTime = new DateTime(rowCounter * cycleTicks);
                    targetString = dateTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                    this.ReportFormat.createCell(averageTable, targetString, false, ReportConstants.DATA_TABLE_TEXT_FONT, alternateRowColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                    #endregion
                }

                // A combined report adds the table right after its title. A standalone report
                // places it in the section of the unnumbered chapter created above.
                if (this.ReportInputs.IsCombineReport)
                {
                    document.Add(averageTable);
                }
                else
                {
                    section.Add(averageTable);
                    document.Add(chapter);
                }
            }
            catch (Exception)
            {
                // Exceptions reach the caller unchanged, unlike the stability report, which logs
                // them and returns.
                throw;
            }
            return;
        }
    }
}
