/*
 * Writes a lethality report into an iTextSharp PDF document: per-channel lethality values over
 * time as tables, then a bar graph, a parameter table and a formula. Generate stores the document
 * and runs up to two passes, F0/Fh and then Fd. Before each pass it loads that pass's Z value,
 * base temperature and calculation temperature into the shared fields. GenerateReport turns those
 * into per-channel series through BatchChannelStatistics and writes table pages of at most 20
 * channels each. It then calls generateF0Graph, which reads the same fields for its parameter
 * table. Any exception in a pass is logged, and that pass stops.
 */
using System;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;
using System.Globalization;
namespace LMView.Class
{
    class LethalityHoldTimeReport_PDF_Format_2:LethalityHoldTimeReport
    {
        int maxRecordPerPage = ReportConstants.MAX_RECORDS_PER_PAGE;
        /// <summary>
        /// Set by Generate and used afterwards by SetMargins, GenerateReport and generateF0Graph,
        /// so those methods depend on Generate having run first.
        /// </summary>
        Document document = null;

        /// <summary>
        /// Parameters for the pass being generated; Generate overwrites them before each pass, so
        /// the graph's parameter table shows the values of the current pass.
        /// </summary>
        double dZValue , dBaseTemperature , dCalculationTemperature;

        /// <summary>
        /// Picks the orientation and margins for the next table block, then either writes a centred
        /// title (combined report) or starts a new page.
        /// </summary>
        private void SetMargins()
        {
            // Resets the shared static page width to 20 channels, which GenerateReport uses to
            // split channels into blocks.
            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;
            // Width and height are read before SetPageSize below, so the margin fractions are
            // multiplied by the size that was in effect before this call.
            float fWidth = document.PageSize.Width;
            float fHeight = document.PageSize.Height;

            // Landscape is used when the channel table has more columns than a portrait page is
            // set to hold.
            if (this.ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4.Rotate());

                document.SetMargins(fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    fHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(iTextSharp.text.PageSize.A4);
                document.SetMargins(fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                    fWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                    fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                    fHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }

            // A combined report gets the report name as a centred heading between blank lines
            // instead of a page break.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph topic = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                topic.SetAlignment("CENTER");
                document.Add(topic);
                document.Add(new Paragraph("\n"));
            }
            else
            {
                // The new page picks up the size and margins set above; the empty paragraph
                // follows it.
                document.NewPage();
                document.Add(new Paragraph(""));
            }
        }
        /// <summary>
        /// Runs the F0/Fh pass and then the Fd pass, each only when its flag is set; with neither
        /// flag nothing is written. Each pass has its own Z value and temperatures.
        /// </summary>
        internal override void Generate(Document document)
        {
            this.document = document;

            ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE = 20;

            if (this.ReportInputs.IsF0FhReport)
            {
                dZValue = this.ReportInputs.ZValue;
                dBaseTemperature = this.ReportInputs.BaseTemperature;
                dCalculationTemperature = this.ReportInputs.CalculationTemperature; 

                GenerateReport(true);
            }

            if (this.ReportInputs.IsFdReport)
            {
                dZValue = this.ReportInputs.ZValueForFd;
                dBaseTemperature = this.ReportInputs.BaseTemperatureForFd;
                dCalculationTemperature = this.ReportInputs.CalculationTemperatureForFd;

                GenerateReport(false);
            }
        }

        /// <summary>
        /// Computes lethality series, writes them as table blocks of up to
        /// MAXIMUM_CHANNELS_FOR_PAGE channels, then appends the graph section. bISF0FhReport
        /// chooses the F0/Fh or Fd wording and formula.
        /// </summary>
        private void GenerateReport(bool bISF0FhReport)
        {
            ChannelStatistics[] selectedChannelsF0Statistics = null;
            try
            {
                BatchChannelStatistics batchChannelStatistics = null;

                // The statistics are built from the filtered batch table when filtered calculation
                // is on, and from the full batch table otherwise.
                if (this.ReportInputs.IsFilteredF0Calculation)
                    batchChannelStatistics = new BatchChannelStatistics(this.FilteredBatchDataTable, this.SelectedChannels);
                else
                    batchChannelStatistics = new BatchChannelStatistics(this.BatchDataTable, this.SelectedChannels);
                batchChannelStatistics.setZValue(dZValue);

                // Individual mode sets temperatures per channel; otherwise the whole-batch flag is
                // passed along with each value.
                if (this.ReportInputs.IsF0FDCalcIndividual)
                {
                    batchChannelStatistics.setIndividualBaseTemperature(dBaseTemperature);
                    batchChannelStatistics.setIndividualF0CalculationTemperature(dCalculationTemperature);
                }
                else
                {
                    batchChannelStatistics.setBaseTemperature(dBaseTemperature, this.ReportInputs.IsHoleBatchF0Calculation);
                    batchChannelStatistics.setF0CalculationTemperature(dCalculationTemperature, this.ReportInputs.IsHoleBatchF0Calculation);
                }
                selectedChannelsF0Statistics = batchChannelStatistics.getF0DataChannelStatistics();
                // When no statistics come back, no table and no graph are written for this pass.
                if (selectedChannelsF0Statistics == null)
                    return;
                int iRemainder=0;
                // The first batch column holds time, so channel count is Columns.Count - 1. The
                // count is rounded up to whole blocks: 45 channels give 45/20 = 2 remainder 5, so
                // 3 blocks of 20, 20 and 5.
                int iDivisor = Math.DivRem((this.BatchDataTable.Columns.Count - 1), ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE, out iRemainder);

                if (iRemainder > 0)
                    iDivisor++;
                // One-based index of the first channel in the current block; it advances by 20 per
                // block and maps to ChannelDataTable column index displayColmNo - 1.
                int displayColmNo = 1;
                for (int i = 0; i < iDivisor; i++)
                {


                    // A chapter with NumberDepth 0 prints no chapter number; it is used only on
                    // the fixed-header path further below.
                    iTextSharp.text.Chapter chapter = new iTextSharp.text.Chapter("", 1);

                    chapter.NumberDepth = 0;
                    Section section = chapter.AddSection("", 0);

                    SetMargins();
                    int iRows = 0;
                    // Individual mode can give series of different lengths, so the row count is
                    // the longest. Otherwise every series has the length of the first.
                    if (this.ReportInputs.IsF0FDCalcIndividual)
                        iRows = getNoOfDataRows(selectedChannelsF0Statistics);
                    else
                        iRows = selectedChannelsF0Statistics[0].getF0Values().Length;

                    int columns = this.BatchDataTable.Columns.Count;
                    // With fewer than 20 channels, every channel fits in one block. Otherwise the
                    // last block gets the leftover: for 45 channels and i = 2, 45 - 40 = 5.
                    if ((this.BatchDataTable.Columns.Count - 1) / ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE > 0)
                    {
                        if (i + 1 == iDivisor)
                            columns = this.BatchDataTable.Columns.Count - 1 - (i * ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE);
                        else
                            columns = ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                    }
                    else
                    {
                        columns -= 1;
                    }

                    // Creating Table
                    PdfPTable reportTable = new PdfPTable(columns + 1);
                    // The table has one time column plus one column per channel in this block.
                    // HeaderRows = 1 repeats the header row on each PDF page the table spans.
                    reportTable.WidthPercentage = 98;
                    reportTable.HorizontalAlignment = 1;//Element.ALIGN_CENTER
                    reportTable.SpacingBefore = 3;
                    reportTable.HeaderRows = 1;
                    string[] strHeaders = new string[columns + 1];
                    strHeaders[0] = "\n Time \n";
                    int strCount = 1; ;
                    for (int j = displayColmNo; j < columns + displayColmNo; j++)
                    {
                        // Each header stacks the device and channel name from ChannelDataTable,
                        // followed by the unit "minute".
                        strHeaders[strCount++] = (this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][j - 1]).ToString() +
                        "\n" + ((this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][j - 1]).ToString() + "\n" + "minute");

                    }
                    this.ReportFormat.createTableHeaders(reportTable, strHeaders);

                    DateTime dtTime = new DateTime();
                    int iPreviousDate = -1;
                    for (int k = 0; k < iRows; k++)
                    {
                        // Row times are not read per row. Each is the first timestamp plus (k + F0
                        // start index) times the gap between the first two rows. For 10:00:00 and
                        // 10:00:30 with start index 4, k = 0 gives 10:02:00. A table with fewer
                        // than two rows makes the Rows[1] lookup throw, and the catch below logs
                        // it.
                        if (this.ReportInputs.IsFilteredF0Calculation)
                            dtTime = new DateTime(DateTime.ParseExact(this.FilteredBatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, 
                                CultureInfo.InvariantCulture).Ticks + (k + batchChannelStatistics.getF0DataStartIndex()) * (DateTime.ParseExact(this.FilteredBatchDataTable.Rows[1][0].ToString(),
                                ReportConstants.DATE_TIME_FORMAT, 
                                CultureInfo.InvariantCulture).Ticks - DateTime.ParseExact(this.FilteredBatchDataTable.Rows[0][0].ToString(), 
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));
                        else
                            dtTime = new DateTime(DateTime.ParseExact(this.BatchDataTable.Rows[0][0].ToString(), 
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks + (k + batchChannelStatistics.getF0DataStartIndex())
                                *(DateTime.ParseExact(this.BatchDataTable.Rows[1][0].ToString(), 
                                ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks - 
                                DateTime.ParseExact(this.BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, 
                                CultureInfo.InvariantCulture).Ticks));

                        string strTime = null ;
                        // A full-width date band is added whenever the date changes. The first
                        // row always gets one, because -1 matches no day number.
                        if ((int)(dtTime.Ticks / TimeSpan.TicksPerDay) != iPreviousDate)
                        {
                            // The date band is formatted with the invariant culture; its cell
                            // spans the time column and all channel columns of this block.
                            strTime = dtTime.ToString(ReportConstants.DATE_STAMP_FORMAT,CultureInfo.InvariantCulture);
                        Chunk chunk = new Chunk(strTime , ReportConstants.DATA_TABLE_HEADER_FONT);
                        PdfPCell cell = new PdfPCell(new Phrase(chunk));
                        cell.BackgroundColor = new iTextSharp.text.BaseColor(
                            System.Drawing.Color.LightGray.R,
                            System.Drawing.Color.LightGray.G,
                            System.Drawing.Color.LightGray.B);
                        cell.Border = 0;
                        cell.HorizontalAlignment = 1; //0= Left, 1=Centre, 2=Right
                        cell.Colspan = columns + 1;
                        reportTable.AddCell(cell);
                        // Day number as whole days of ticks; the next band appears only when this
                        // changes.
                        iPreviousDate = (int)(dtTime.Ticks / TimeSpan.TicksPerDay);
                        }

                        // Each data row starts with its time-of-day cell on a light gray
                        // background.
                        strTime = dtTime.ToString(ReportConstants.TIME_STAMP_FORMAT);
                        this.ReportFormat.createCell(reportTable, strTime , false,
                            ReportConstants.DATA_TABLE_TEXT_FONT, System.Drawing.Color.LightGray, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                        //Adding all the chanele info into sheet one by one.
                        for (int data = displayColmNo; data < columns + displayColmNo; data++)
                        {
                            var f0Values = selectedChannelsF0Statistics[data - 1].getF0Values();
                            // A channel whose series is shorter than iRows gets blank cells for
                            // the missing rows. Values are formatted with the user's precision
                            // string.
                            string str = (k < f0Values.Length) ? string.Format(ReportInputs.GetPrecision, f0Values[k]) : "";
                            // Rows 5, 10, 15 and so on (k = 4, 9, 14) get the block background;
                            // other rows get Color.Empty.
                            System.Drawing.Color? backgroundColor = new System.Drawing.Color?(((k + 1) % 5 == 0) ? ReportConstants.BLOCK_CELL_BACKGROUND : System.Drawing.Color.Empty);
                            this.ReportFormat.createCell(reportTable, str, false,
                                ReportConstants.DATA_TABLE_TEXT_FONT, backgroundColor, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING);
                        }

                    }
                    // The table goes straight into the document for combined reports or when the
                    // header is not fixed; otherwise it is wrapped in the numberless chapter.
                    if (this.ReportInputs.IsCombineReport || (!this.ReportInputs.IsFixedHeader))
                    {
                        document.Add(reportTable);
                    }
                    else
                    {
                        section.Add(new Paragraph(" "));
                        section.Add(reportTable);
                        document.Add(chapter);
                    }
                    displayColmNo += ReportConstants.MAXIMUM_CHANNELS_FOR_PAGE;
                }
                
                // The graph section is written once, after all table blocks of this pass.
                generateF0Graph(bISF0FhReport, selectedChannelsF0Statistics);
            }
            catch (Exception ex)
            {
                ReportLogger.Write("LethalityHoldTimeReport_PDF_Format_2 @ GenerateReport() Exception : " + ex.ToString());
            }
        }
        /// <summary>
        /// Returns the longest lethality series length across channels, or 0 for an empty array.
        /// </summary>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {
            int iRows = 0;
            foreach (ChannelStatistics channelF0Statistics in selectedChannelsF0Statistics)
            {
                int iRows1 = channelF0Statistics.getF0Values().Length;
                if (iRows1 > iRows)
                    iRows = iRows1;
            }
            return iRows;
        }

        /// <summary>
        /// Builds the lethality bar chart, the parameter table and the formula text for one pass.
        /// Chart and formula images are rendered to PNG in memory and embedded in the PDF.
        /// </summary>
        private void generateF0Graph(bool bISF0FhReport, ChannelStatistics[] channelStatistics)
        {
            ZedGraphControl zedGraphControl;
            zedGraphControl = new ZedGraphControl();
            GraphPane graphPane = zedGraphControl.GraphPane;
            graphPane.Title.Text = "Lethality Graph";
            graphPane.XAxis.Title.Text = "Channels";
            graphPane.YAxis.Title.Text = "Lethality Value";
            double[] dblValues = new double[channelStatistics.Length];
            string[] strLables = new string[channelStatistics.Length];

            for (int index = 0; index < channelStatistics.Length; index++)
            {
                // One bar per channel, using each channel's total lethality value. Labels use the
                // channel number from the ChannelDataTable column at the same index, so both
                // arrays have to be in the same channel order.
                dblValues[index] = channelStatistics[index].getF0Value();
                strLables[index] = "Ch " + this.ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][index].ToString();
            }
            BarItem bar = graphPane.AddBar("Curve", null, dblValues, System.Drawing.Color.Blue);
            // Make the bar fill solid
            bar.Bar.Fill.Type = ZedGraph.FillType.Solid;
            // A text axis puts one label under each bar, rotated 90 degrees so long lists stay
            // readable.
            graphPane.XAxis.MajorTic.IsBetweenLabels = true;
            graphPane.XAxis.Scale.FontSpec.Angle = 90;
            graphPane.XAxis.Scale.TextLabels = strLables;
            graphPane.XAxis.Type = ZedGraph.AxisType.Text;

            zedGraphControl.BackColor = System.Drawing.Color.White;
            zedGraphControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            graphPane.Legend.IsVisible = false;
            graphPane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.White,
                System.Drawing.Color.FromArgb(255, 255, 166), 90F);
            graphPane.Fill = new ZedGraph.Fill(System.Drawing.Color.FromArgb(250, 250, 255));

            // Bar values are printed with the user's precision format; AxisChange then recomputes
            // the scales for the new data.
            BarItem.CreateBarLabels(graphPane, false, ReportInputs.GetPrecisions);

            zedGraphControl.AxisChange();

            int width = 520;
            int height = 300;
            try
            {
                // If the control cannot be resized, the method returns and adds no graph, table or
                // formula.
                zedGraphControl.Width = width;
                zedGraphControl.Height = height;
            }
            catch
            {
                return;
            }

            iTextSharp.text.Image image = null;
            try
            {
                System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
                // The control is drawn to a bitmap, saved as PNG and loaded as an iTextSharp
                // image; if this fails, image stays null.
                zedGraphControl.GetImage().Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                image = iTextSharp.text.Image.GetInstance(pngStream.ToArray());
            }
            catch (Exception)
            {
            }

            iTextSharp.text.Chapter chapterSplGraph = new iTextSharp.text.Chapter("", 0);

            chapterSplGraph.NumberDepth = 0;
            Section sectionSplGraph = chapterSplGraph.AddSection("", 0);

            Paragraph graphPara2 = new Paragraph("\n");
            sectionSplGraph.Add(graphPara2);
            sectionSplGraph.Add(image);

            // Landscape pages, chosen by the same test as SetMargins, get a larger indent for the
            // graph section.
            if (this.ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                sectionSplGraph.Indentation = 60;
            else
                sectionSplGraph.Indentation = 10;

            //Creating statistics table
            int? noOfRows = 3;
            int? noOfColms = 2;
            // Two columns by three rows: label and value for the base temperature, Z value and
            // calculation temperature of this pass.
            Table tableStatistics = new Table(Convert.ToInt32(noOfColms), Convert.ToInt32(noOfRows));
            tableStatistics.Padding = 3;
            tableStatistics.TableFitsPage = true;
            tableStatistics.Width = 50;
            tableStatistics.Padding = 0;
            tableStatistics.Alignment = Element.ALIGN_CENTER;
            tableStatistics.Border = 0;
            this.ReportFormat.createCell(tableStatistics, "Base Temperature   ", false,
                ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8);
            this.ReportFormat.createCell(tableStatistics, string.Format(ReportInputs.GetPrecision, dBaseTemperature), false,
                ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8);
            this.ReportFormat.createCell(tableStatistics, "Z Value   ", false,
               ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8);
            this.ReportFormat.createCell(tableStatistics, string.Format(ReportInputs.GetPrecision, dZValue), false,
               ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8);
            this.ReportFormat.createCell(tableStatistics, "Lethality Calculation Temp.   ", false,
               ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8);
            this.ReportFormat.createCell(tableStatistics,string.Format(ReportInputs.GetPrecision,dCalculationTemperature) , false,
               ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8);
            
            sectionSplGraph.Add(tableStatistics);
            graphPara2 = new Paragraph("\n\n");
            sectionSplGraph.Add(graphPara2);

            Section sectionFormula = chapterSplGraph.AddSection("", 0);
            sectionFormula.Indentation = 0;
            Paragraph Para1;

            if (bISF0FhReport)
                Para1 = new Paragraph("Formula for Lethality or Sterilization :");
            else
                Para1 = new Paragraph("Formula for Depyrogenation :");

            iTextSharp.text.Image LethalityFormula = null;
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                // The formula image is F0 or Fh for the F0/Fh pass, depending on IsF0Report, and
                // Fd otherwise.
                ReportConstants.WriteFormulaImage(bISF0FhReport ? (ReportInputs.IsF0Report ? ReportConstants.strF0FormulaName : ReportConstants.strFhFormulaName) : ReportConstants.strFdFormulaName, ms);
                LethalityFormula = iTextSharp.text.Image.GetInstance(ms.GetBuffer());
            }
            catch (Exception)
            {
            }

            Section imgSectionFormula = chapterSplGraph.AddSection("", 0);
            imgSectionFormula.Indentation = 50;
            Section valueSectionFormula = chapterSplGraph.AddSection("", 0);
            valueSectionFormula.Indentation = 50;

            string strValue = "\n\n"; 
            // The first legend line names F0, Fh or Fd to match the formula image chosen above.
            if(bISF0FhReport && this.ReportInputs.IsF0Report)
                strValue += "Where,   F0 = number of equivalent minutes of steam sterilization at given base \n" 
                + "                       temperature.\n";
            else if (bISF0FhReport && !this.ReportInputs.IsF0Report)
                strValue +="Where,   Fh = number of equivalent minutes of heat sterilization at given base \n"
                           +"                       temperature.\n";
            else
                strValue += "Where,   Fd = number of equivalent minutes of steam depyrogenation at given base \n" 
                            + "                       temperature.\n";
                // This statement is appended in every case, because the else above covers only the
                // single statement before it.
                strValue += "                dt = the time interval between successive temperature measurements in second.\n"
                         + "                ta = the observed temperature at that particular time in °C.\n"
                         + "                tb = base temperature in °C.\n     \t           Z  = it is measured in °C, and is the reciprocal of the slope of the thermal \n"
                         + "                       death curve for the target microorganism or spore.";                                    
            Paragraph valuePara = new Paragraph(strValue);

            // A combined report writes the formula parts straight into the document, so the graph
            // chapter is not added there. Otherwise all sections go in through the chapter.
            if (this.ReportInputs.IsCombineReport)
            {
                document.Add(Para1);
                document.Add(LethalityFormula);
                document.Add(valuePara);
            }
            else
            {
                sectionFormula.Add(Para1);
                imgSectionFormula.Add(LethalityFormula);
                valueSectionFormula.Add(valuePara);

                document.Add(chapterSplGraph);
            }
        }
        /// <summary>
        /// Only the Document overload produces output; this overload always throws.
        /// </summary>
        internal override string Generate()
        {
            throw new NotSupportedException();
        }
    }
}
