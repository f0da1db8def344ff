/*
 * Builds the PDF lethality hold-time report: for each requested lethality kind (F0/Fh and/or Fd),
 * it tabulates per-minute lethality values per channel, then adds a bar chart of each channel's
 * total, a settings table and the formula legend. Generate stores the document and loads the Z
 * value and the base and calculation temperatures into fields. It then calls GenerateReport, which
 * computes channel statistics, lays out the page and builds the table, then calls generateF0Graph.
 * generateF0Graph reads the same fields, so the fields must be set before each GenerateReport
 * call. Failures inside GenerateReport are logged and swallowed, so one failing report kind does
 * not stop the other.
 */
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZedGraph;
using System;
using System.Globalization;
using System.IO;

namespace LMView.Class
{
    /// <summary>
    /// Writes into the document passed to Generate, which becomes shared state for every private
    /// method here.
    /// </summary>
    class LethalityHoldTimeReport_PDF_Format_1 : LethalityHoldTimeReport
    {
        private Document document;
        /// <summary>
        /// Lethality parameters for the report kind being generated; Generate overwrites them
        /// before each GenerateReport run.
        /// </summary>
        private double dZValue;
        private double dBaseTemperature;
        private double dCalculationTemperature;

        /// <summary>
        /// Picks the page orientation and margins before any content is added, and in a combined
        /// report adds the centered report title.
        /// </summary>
        private void SetMargins()
        {
            float pageWidth = document.PageSize.Width;
            float pageHeight = document.PageSize.Height;
            // When there are more channel columns than fit in portrait, A4 is rotated to
            // landscape.
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                // Margins are fractions of the page dimensions; the index constants pick the left,
                // right, top and bottom fractions from the landscape table.
                document.SetMargins(pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
                
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX],
                                    pageWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX],
                                    pageHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            // In a combined report there are no chapters, so the report name is written as a
            // centered heading between blank lines.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(new Paragraph("\n"));
                Paragraph reportName = new Paragraph(ReportName, ReportConstants.TITLE_PAGE_TOPIC_FONT);
                reportName.SetAlignment("CENTER");
                document.Add(reportName);
                document.Add(new Paragraph("\n"));
            }
        }

        /// <summary>
        /// Both flags may be set, giving an F0/Fh report followed by an Fd report in the same
        /// document, each with its own parameters.
        /// </summary>
        internal override void Generate(Document document)
        {
            this.document = document;
            if (ReportInputs.IsF0FhReport)
            {
                dZValue = ReportInputs.ZValue;
                dBaseTemperature = ReportInputs.BaseTemperature;
                dCalculationTemperature = ReportInputs.CalculationTemperature;

                GenerateReport(true);
            }
            if (ReportInputs.IsFdReport)
            {
                dZValue = ReportInputs.ZValueForFd;
                dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;

                GenerateReport(false);
            }
        }
        
        /// <summary>
        /// bISF0FhReport is true for the F0/Fh pass and false for the Fd pass; it only changes the
        /// graph's formula text and image.
        /// </summary>
        private void GenerateReport(bool bISF0FhReport)
        {
            try
            {
                // Chapter number display is switched off with NumberDepth 0, so the chapter and
                // its section print no numbering.
                var f0Chapter = new Chapter("", 1);
                f0Chapter.NumberDepth = 0;
                iTextSharp.text.Section f0Section = f0Chapter.AddSection("", 0);

                BatchChannelStatistics f0BatchChannelStats = null;
                // Statistics come from the filtered batch table or the full one, and the timestamp
                // calculation below must read the same table.
                if (ReportInputs.IsFilteredF0Calculation)
                    f0BatchChannelStats = new BatchChannelStatistics(FilteredBatchDataTable, SelectedChannels);
                else
                    f0BatchChannelStats = new BatchChannelStatistics(BatchDataTable, SelectedChannels);
                f0BatchChannelStats.setZValue(dZValue);
                // In individual mode each channel gets its own base and calculation temperature;
                // otherwise the whole-batch flag is passed along with the values.
                if (ReportInputs.IsF0FDCalcIndividual)
                {
                    f0BatchChannelStats.setIndividualBaseTemperature(dBaseTemperature);
                    f0BatchChannelStats.setIndividualF0CalculationTemperature(dCalculationTemperature);
                }
                else
                {
                    f0BatchChannelStats.setBaseTemperature(dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);
                    f0BatchChannelStats.setF0CalculationTemperature(dCalculationTemperature, ReportInputs.IsHoleBatchF0Calculation);
                }
                ChannelStatistics[] selectedChannelsF0Statistics = f0BatchChannelStats.getF0DataChannelStatistics();
                // With no statistics the method returns before SetMargins, so nothing is added to
                // the document for this report kind.
                if (selectedChannelsF0Statistics == null)
                    return;
                SetMargins();

                int nNoOfDataRows = 0;
                // Individual mode can give channels different series lengths, so the row count is
                // the longest series; otherwise the first channel's length is used for all.
                if (ReportInputs.IsF0FDCalcIndividual)
                    nNoOfDataRows = getNoOfDataRows(selectedChannelsF0Statistics);
                else
                    nNoOfDataRows = selectedChannelsF0Statistics[0].getF0Values().Length;

                // One extra column on the left holds the time of each row.
                int noOfcolumns = ChannelDataTable.Columns.Count + 1;
                PdfPTable table = new PdfPTable(noOfcolumns);
                table.WidthPercentage = 98;
                table.HorizontalAlignment = 1;
                table.SpacingBefore = 3.0f;
                // One header row is declared, so iTextSharp repeats the header line at the top of
                // each page the table spans.
                table.HeaderRows = 1;
                string[] headerTitles = new string[noOfcolumns];
                headerTitles[0] = "\n Time \n";

                iTextSharp.text.Chunk phraseKey;
                for (int i = 1; i < noOfcolumns; i++)
                {
                    // Each channel header stacks the device name, channel name and unit from fixed
                    // rows of ChannelDataTable; column i-1 of that table feeds table column i.
                    headerTitles[i] = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_DEVICE_INDEX][i - 1].ToString() +
                                              "\n" + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i - 1].ToString() +
                                              "\nminute";
                }
                ReportFormat.createTableHeaders(table, headerTitles);

                // Timestamps are not read per row; each is rebuilt from the first sample time plus
                // a whole number of sampling intervals.
                DateTime timeStamp;
                int prevDayIndex = -1;
                // The interval is the tick difference between the first two rows. For example,
                // with rows at 10:00:00 and 10:01:00 and a statistics start index of 5, row i = 2
                // gets 10:00 + 7 × 1 minute = 10:07:00. The source table needs at least two rows.
                for (int i = 0; i < nNoOfDataRows; i++)
                {
                    if (ReportInputs.IsFilteredF0Calculation)
                        timeStamp = new DateTime(DateTime.ParseExact(FilteredBatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks 
                            + (i + f0BatchChannelStats.getF0DataStartIndex()) * (DateTime.ParseExact(FilteredBatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks - DateTime.ParseExact(FilteredBatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));
                    else
                        timeStamp = new DateTime(DateTime.ParseExact(BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks
                            + (i + f0BatchChannelStats.getF0DataStartIndex()) * (DateTime.ParseExact(BatchDataTable.Rows[1][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks - DateTime.ParseExact(BatchDataTable.Rows[0][0].ToString(), ReportConstants.DATE_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks));

                    string strTimeStamp = null;

                    // A day header is inserted whenever this row's date differs from the
                    // previous row's. The first row always gets one because prevDayIndex starts at
                    // -1.
                    if ((int)(timeStamp.Ticks / TimeSpan.TicksPerDay) != prevDayIndex)
                    {
                        // generate the day stamp data for every new day
                        strTimeStamp = timeStamp.ToString(ReportConstants.DATE_STAMP_FORMAT, CultureInfo.InvariantCulture);

                        // The day banner spans every column, has a light gray fill and no border,
                        // and is centered (alignment 1).
                        phraseKey = new iTextSharp.text.Chunk(strTimeStamp, ReportConstants.DATA_TABLE_HEADER_FONT);
                        PdfPCell dayCell = new PdfPCell(new Phrase(phraseKey));
                        dayCell.BackgroundColor = new iTextSharp.text.BaseColor(
                            System.Drawing.Color.LightGray.R,
                            System.Drawing.Color.LightGray.G,
                            System.Drawing.Color.LightGray.B);

                        dayCell.Border = 0;
                        dayCell.HorizontalAlignment = 1;
                        dayCell.Colspan = noOfcolumns;
                        table.AddCell(dayCell);

                        // Whole days since DateTime's zero point, matching the comparison above.
                        prevDayIndex = (int)(timeStamp.Ticks / TimeSpan.TicksPerDay);
                    }
                    // generate time stamp data for every single min
                    strTimeStamp = timeStamp.ToString(ReportConstants.TIME_STAMP_FORMAT);

                    // The time-of-day cell is written before the channel cells, so it lands in the
                    // first column of each row.
                    ReportFormat.createCell(table, strTimeStamp, false, ReportConstants.DATA_TABLE_TEXT_FONT, System.Drawing.Color.LightGray,
                                                                            0, 1, 5, ReportConstants.REPORT_TABLE_LEADING); 

                    // generate data for selected channels
                    foreach (ChannelStatistics channelStat in selectedChannelsF0Statistics)
                    {
                        // A channel whose series is shorter than the row count gets an empty cell
                        // rather than a value; values are formatted with the user-selected
                        // precision format.
                        string channelData = i < channelStat.getF0Values().Length ? String.Format(ReportInputs.GetPrecision, channelStat.getF0Values()[i]) : "";
                        // Every fifth data row (i = 4, 9, 14 …, shown as rows 5, 10, 15) is shaded
                        // to make blocks of five minutes; the other rows get Color.Empty.
                        System.Drawing.Color? dataCellColour = new System.Drawing.Color?(((i + 1) % 5 == 0 ? ReportConstants.BLOCK_CELL_BACKGROUND : System.Drawing.Color.Empty));
                        ReportFormat.createCell(table, channelData, false, ReportConstants.DATA_TABLE_TEXT_FONT, dataCellColour, 0, 1, 5,
                                                ReportConstants.REPORT_TABLE_LEADING); ;
                    }
                }

                // In a combined report the table goes directly into the document; otherwise it is
                // wrapped in the numberless chapter after a blank line.
                if (ReportInputs.IsCombineReport)
                {
                    document.Add(table);
                }
                else
                {
                    f0Section.Add(new Paragraph(" "));
                    f0Section.Add(table);
                    document.Add(f0Chapter);
                }
                // The graph is only produced when the table step succeeds, because an earlier
                // exception skips this call.
                generateF0Graph(bISF0FhReport, selectedChannelsF0Statistics);
            }
            catch (System.Exception ex)
            {
                // The exception is logged and not rethrown, so the caller carries on with the next
                // report kind.
                ReportLogger.Write("LethalityHoldTimeReport_PDF_Format_1 @ GenerateReport() Exception : " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the longest per-channel lethality series; an empty array gives 0 rows.
        /// </summary>
        private int getNoOfDataRows(ChannelStatistics[] selectedChannelsF0Statistics)
        {
            int nNoOfDataRows = 0;
            foreach (ChannelStatistics channelF0Stat in selectedChannelsF0Statistics)
            {
                int nCurrValue = channelF0Stat.getF0Values().Length;
                if (nCurrValue > nNoOfDataRows)
                    nNoOfDataRows = nCurrValue;
            }
            return nNoOfDataRows;
        }

        /// <summary>
        /// Renders a ZedGraph bar chart of each channel's accumulated lethality to a PNG and places
        /// it in a new chapter. It then adds a table of the parameters used and the formula
        /// heading, image and variable legend.
        /// </summary>
        private void generateF0Graph(bool bISF0FhReport, ChannelStatistics[] channelStatistics)
        {
            ZedGraphControl zedGraphControl = new ZedGraphControl();
            GraphPane f0Pane = zedGraphControl.GraphPane;
            f0Pane.Title.Text = "Lethality Graph";
            f0Pane.XAxis.Title.Text = "Channels";
            f0Pane.YAxis.Title.Text = "Lethality Value";

            // One bar per channel statistic; the label takes the channel number from the same
            // column position in ChannelDataTable.
            double[] f0Values = new double[channelStatistics.Length];
            String[] labels = new String[channelStatistics.Length];
            for (int i = 0; i < channelStatistics.Length; i++)
            {
                f0Values[i] = channelStatistics[i].getF0Value();
                labels[i] = "Ch " + ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][i];
            }

            // A null x array lets ZedGraph place bars by index, and the text axis set below maps
            // those positions to the channel labels.
            BarItem curve = f0Pane.AddBar("Curve", null, f0Values, System.Drawing.Color.Blue);
            curve.Bar.Fill.Type = FillType.Solid;

            f0Pane.XAxis.MajorTic.IsBetweenLabels = true;
            // Labels are turned 90 degrees so many channel names fit under the bars.
            f0Pane.XAxis.Scale.FontSpec.Angle = 90;
            f0Pane.XAxis.Scale.TextLabels = labels;
            f0Pane.XAxis.Type = AxisType.Text;
            zedGraphControl.BackColor = System.Drawing.Color.White;
            zedGraphControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            f0Pane.Legend.IsVisible = false;
            // The chart area gets a vertical gradient (angle 90) from white to pale yellow, and
            // the outer pane a flat off-white.
            f0Pane.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.FromArgb(255, 255, 166), 90f);
            f0Pane.Fill = new Fill(System.Drawing.Color.FromArgb(250, 250, 255));

            // Here "f0" is the .NET numeric format string (fixed point, no decimals) for the
            // labels above the bars, not the lethality name.
            BarItem.CreateBarLabels(f0Pane, false, "f0");

            // AxisChange recalculates the axis scales after the data and labels are set; it must
            // run before the image is taken.
            zedGraphControl.AxisChange();

            int graphWidth = 500;
            int graphHeight = 250;

            // If the control cannot be sized, the method returns and none of the graph chapter,
            // settings or formula is added.
            try
            {
                zedGraphControl.Width = graphWidth;
                zedGraphControl.Height = graphHeight;
            }
            catch
            {
                return;
            }

            iTextSharp.text.Image graphImage = null;
            try
            {
                // The chart is saved as PNG into memory and reloaded as an iTextSharp image; on
                // failure graphImage stays null.
                System.IO.MemoryStream pngStream = new System.IO.MemoryStream();
                zedGraphControl.GetImage().Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                graphImage = iTextSharp.text.Image.GetInstance(pngStream.ToArray());
            }
            catch (Exception)
            {
            }

            var graphChapter = new Chapter("", 0);
            graphChapter.NumberDepth = 0;
            iTextSharp.text.Section graphSection = graphChapter.AddSection("", 0);
            Paragraph temp = new Paragraph("\n");
            graphSection.Add(temp);
            graphSection.Add(graphImage);

            // Landscape pages are wider, so the graph section is indented more there to sit nearer
            // the center.
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
                graphSection.Indentation = 60f;
            else
                graphSection.Indentation = 10f;

            const int NO_OF_ROWS = 3;
            const int NO_OF_COLUMNS = 2;
            // A two-column table holds three label/value pairs: base temperature, Z value and
            // calculation temperature, all from the fields set by Generate.
            iTextSharp.text.Table fOTemperatureSettings = new iTextSharp.text.Table(NO_OF_COLUMNS, NO_OF_ROWS);
            fOTemperatureSettings.Padding = 3f;
            fOTemperatureSettings.TableFitsPage = true;
            fOTemperatureSettings.Width = 50f;
            fOTemperatureSettings.Padding = 0f;
            fOTemperatureSettings.Alignment = 1;
            fOTemperatureSettings.Border = 0;

            ReportFormat.createCell(fOTemperatureSettings, "Base Temperature", false,
                                                            ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            // Values use the same precision format as the data table cells.
            ReportFormat.createCell(fOTemperatureSettings, String.Format(ReportInputs.GetPrecision, dBaseTemperature),
                                                    false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            ReportFormat.createCell(fOTemperatureSettings, "Z Value", false, 
                                                            ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(fOTemperatureSettings, String.Format(ReportInputs.GetPrecision, dZValue), false, 
                                                            ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);

            ReportFormat.createCell(fOTemperatureSettings, "Lethality Calculation Temp.", false,
                                                            ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8f);
            ReportFormat.createCell(fOTemperatureSettings, String.Format(ReportInputs.GetPrecision, dCalculationTemperature), false,
                                                            ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8f);
            graphSection.Add(fOTemperatureSettings);

            temp = new Paragraph("\n\n");
            graphSection.Add(temp);

            // The formula heading, image and legend each get their own section so the image and
            // legend can be indented by 50 while the heading stays at 0.
            iTextSharp.text.Section formulaSection = graphChapter.AddSection("", 0);
            formulaSection.Indentation = 0f;
            Paragraph paragraph;
            if (bISF0FhReport)
                paragraph = new Paragraph("Formula for Lethality or Sterilization :");
            else
                paragraph = new Paragraph("Formula for Depyrogenation :");

            iTextSharp.text.Image formulaImage = null;
            try
            {
                MemoryStream formulaStream = new System.IO.MemoryStream();
                // The F0/Fh pass picks the F0 or Fh formula image from IsF0Report, and the Fd pass
                // always uses the Fd image; a failure leaves formulaImage null.
                ReportConstants.WriteFormulaImage(bISF0FhReport ? (ReportInputs.IsF0Report ? ReportConstants.strF0FormulaName : ReportConstants.strFhFormulaName) : ReportConstants.strFdFormulaName, formulaStream);
                formulaImage = iTextSharp.text.Image.GetInstance(formulaStream.GetBuffer());
            }
            catch (Exception)
            {
            }
            iTextSharp.text.Section imageSection = graphChapter.AddSection("", 0);
            imageSection.Indentation = 50f;
            iTextSharp.text.Section parameterSection = graphChapter.AddSection("", 0);
            parameterSection.Indentation = 50f;

            string infoData = "\n\n";
            // The legend's first line names the value being defined, chosen by the same three
            // cases as the formula image; the remaining lines are shared.
            if (bISF0FhReport && ReportInputs.IsF0Report)
                infoData += "Where,   F0 = number of equivalent minutes of steam sterilization at given base \n                       temperature.\n";
            else if (bISF0FhReport && !ReportInputs.IsF0Report)
                infoData += "Where,   Fh = number of equivalent minutes of heat sterilization at given base \n                       temperature.\n";
            else
                infoData += "Where,   Fd = number of equivalent minutes of steam depyrogenation at given base \n                       temperature.\n";
            infoData += "                dt = the time interval between successive temperature measurements in second.\n                ta = the observed temperature at that particular time in °C.\n                tb = base temperature in °C.\n     \t           Z  = it is measured in °C, and is the reciprocal of the slope of the thermal \n                       death curve for the target microorganism or spore.";

            Paragraph parameterInfo = new Paragraph(infoData);

            // In a combined report only the heading, formula image and legend are added to the
            // document; the graph chapter, which holds the chart and settings table, is added only
            // in the else branch.
            if (ReportInputs.IsCombineReport)
            {
                document.Add(paragraph);
                document.Add(formulaImage);
                document.Add(parameterInfo);
            }
            else
            {
                formulaSection.Add(paragraph);
                imageSection.Add(formulaImage);
                parameterSection.Add(parameterInfo);

                document.Add(graphChapter);
            }
        }
    }
}
