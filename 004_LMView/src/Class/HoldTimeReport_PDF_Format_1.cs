/*
 * Builds the hold time pages of a PDF report with iTextSharp. Generate sets page size and margins
 * from the channel count. It reads the display precision, and the Z value and temperatures for Fh
 * or Fd reports. It then calls generateHoldTimeReport and generateHoldTimeConclusionPage in that
 * order. The first method adds a per-channel statistics table and a summary of hold-time and
 * lethality extremes, and it creates the BatchChannelStatistics object the second method reuses.
 * The second adds an acceptance-criteria table, a formula image, and conclusion and comment
 * sections. Channel columns of ChannelDataTable are matched by position to entries of the
 * statistics array.
 */
using System;
using System.Drawing;

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;

namespace LMView.Class
{
    // HOLD TIME REPORT :
    // This class generates the PDF document on the pre-defined format.
    // Used for Hold Time Report.
    class HoldTimeReport_PDF_Format_1 : HoldTimeReport
    {
        /// <summary>
        /// Target document, stored by Generate so that SetMargins and both page builders can add to
        /// it.
        /// </summary>
        Document document = null;

        /// <summary>
        /// Composite format string from ReportInputs.GetPrecision; each use passes it to
        /// String.Format with one value, so it must hold a {0} placeholder.
        /// </summary>
        string dataDisplayFormat;
        bool bISF0Report = false;
        /// <summary>
        /// Lethality parameters handed to BatchChannelStatistics; they stay 0.0 unless Generate
        /// finds an Fh or Fd report.
        /// </summary>
        double dZValue = 0.0, dBaseTemperature = 0.0, dCalculationTemperature = 0.0;

        /// <summary>
        /// Created in generateHoldTimeReport and read again in generateHoldTimeConclusionPage,
        /// which must therefore run second.
        /// </summary>
        private BatchChannelStatistics batchChannelStatistics = null;

        /// <summary>
        /// Chooses A4 landscape when there are more channel columns than
        /// ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT, else A4 portrait, and sets margins as
        /// fractions of the page size.
        /// </summary>
        private void SetMargins()
        {
            // Width and height are read before SetPageSize, so the margins scale with the page
            // size the document had on entry, not the rotated one.
            float iWidth = document.PageSize.Width;
            float iHeight = document.PageSize.Height;
            if (ChannelDataTable.Columns.Count > ReportConstants.MAXIMUM_CHANNELS_FOR_PORTRAIT)
            {
                document.SetPageSize(PageSize.A4.Rotate());
                document.SetMargins(iWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], iWidth * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX], iHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], iHeight * ReportConstants.LANDSCAPE_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
            else
            {
                document.SetPageSize(PageSize.A4);
                document.SetMargins(iWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.LEFT_MARGIN_INDEX], iWidth * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.RIGHT_MARGIN_INDEX], iHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.TOP_MARGIN_INDEX], iHeight * ReportConstants.PORTRAIT_PAGE_MARGINS[ReportConstants.BOTTOM_MARGIN_INDEX]);
            }
        }
        /// <summary>
        /// Entry point; the document must be supplied here, because the parameterless overload
        /// below only throws.
        /// </summary>
        internal override void Generate(Document document)
        {
            // Any exception, for example from int.Parse or long.Parse on report data, is rethrown
            // unchanged to the caller.
            try
            {
                this.document = document;
                SetMargins();

                dataDisplayFormat = ReportInputs.GetPrecision;

                // Fh settings come first; if both flags are set, the Fd block below runs later and
                // its values win.
                if (ReportInputs.IsF0FhReport)
                {
                    dZValue = ReportInputs.ZValue;
                    dBaseTemperature = ReportInputs.BaseTemperature;
                    dCalculationTemperature = ReportInputs.CalculationTemperature;
                }
                if (ReportInputs.IsFdReport)
                {
                    dZValue = ReportInputs.ZValueForFd;
                    dBaseTemperature = ReportInputs.BaseTemperatureForFd;
                    dCalculationTemperature = ReportInputs.CalculationTemperatureForFd;
                }


                // Hold Time Report.
                generateHoldTimeReport();

                // Hold Time Conclusions and hold Time Comments.
                generateHoldTimeConclusionPage();
            }
            catch (Exception)
            {
                throw;
            }
        }

        // Generate Hold Time Report Page
        private void generateHoldTimeReport()
        {
            //********************** Create the empty Chapter ********************************

            Chapter chapter = new Chapter(new Paragraph(""), 1);
            // A depth of 0 keeps iTextSharp from printing a chapter number before the empty title.
            chapter.NumberDepth = 0;

            Section section = chapter.AddSection(new Paragraph(""), 0);

            //*********************************************************************************
            // Increment one column for "Channel Description" column.

            int col = Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)).Length + 1;
            // Each column of ChannelDataTable is one channel; its rows hold fields such as name
            // and number.
            int row = ChannelDataTable.Columns.Count;

            int[] colWidth = { 10, 12, 12, 10, 10, 10, 10, 10, 10 };

            // One column per statistics parameter plus the leading "Channel" column.
            PdfPTable mainMsg = new PdfPTable(col);
            mainMsg.WidthPercentage = 100;
            mainMsg.HorizontalAlignment = Element.ALIGN_CENTER;
            // Marks the first row as header so iTextSharp repeats it when the table breaks across
            // pages.
            mainMsg.HeaderRows = 1;

            // First Create the header part.
            string[] tableHeaders = new string[col];

            // p walks tableHeaders in enum order so that the headers line up with the data cells
            // written in the same order below.
            int p = 0;
            tableHeaders[p++] = "Channel";
            foreach (ReportConstants.HoldTimeStatisticsParameter Type in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
            {
                // The lethality column is titled by report type: F0 if IsF0Report, else Fh if
                // IsF0FhReport, else Fd.
                if (Type == ReportConstants.HoldTimeStatisticsParameter.F0_VALUE)
                {
                    if (ReportInputs.IsF0Report)
                        tableHeaders[p++] = "F0 Value";
                    else if (ReportInputs.IsF0FhReport)
                        tableHeaders[p++] = "Fh Value";
                    else
                        tableHeaders[p++] = "Fd Value";
                }
                else
                {
                    tableHeaders[p++] = ReportConstants.getHoldTimeStatisticsLabel(Type);
                }
            }
            ReportFormat.createTableHeaders(mainMsg, tableHeaders);

            // Statistics are computed from the batch data for the selected channels, after the Z
            // value and base temperature are set.
            batchChannelStatistics = new BatchChannelStatistics(BatchDataTable, SelectedChannels);
            batchChannelStatistics.setZValue(this.dZValue);
            batchChannelStatistics.setBaseTemperature(this.dBaseTemperature, ReportInputs.IsHoleBatchF0Calculation);

            // To display the descriptions of the selected channels.
            ChannelStatistics[] dataArray = batchChannelStatistics.getHoldTimeChannelStatistics();
            // With no statistics, the method returns before the chapter is added, so this page is
            // left out.
            if (dataArray == null)
                return;

            // dataArray[i] is taken to belong to channel column i, so the array needs at least as
            // many entries as there are columns.
            for (int i = 0; i < ChannelDataTable.Columns.Count; i++)
            {
                // Channel description cell, read from the name row of this channel's column.
                string fieldDescription = ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNAME_INDEX][i].ToString();
                ReportFormat.createCell(mainMsg, fieldDescription, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 0.5f);
                foreach (ReportConstants.HoldTimeStatisticsParameter dataType in Enum.GetValues(typeof(ReportConstants.HoldTimeStatisticsParameter)))
                {
                    string strValue = "";
                    // Hold start, stop and duration are stored as ticks and turned into a DateTime
                    // for formatting. For example, 36,000,000,000 ticks is one hour past
                    // 0001-01-01 00:00.
                    if (dataType == ReportConstants.HoldTimeStatisticsParameter.HOLD_START_TIME || dataType == ReportConstants.HoldTimeStatisticsParameter.HOLD_STOP_TIME || dataType == ReportConstants.HoldTimeStatisticsParameter.HOLD_DURATION)
                        strValue = new DateTime((long)dataArray[i].getParameterValue(dataType)).ToString(ReportConstants.getHoldTimeStatisticsFormat(dataType));
                    else
                        strValue = String.Format(ReportConstants.getHoldTimeStatisticsFormat(dataType), dataArray[i].getParameterValue(dataType));
                    ReportFormat.createCell(mainMsg, strValue, false, ReportConstants.DATA_TABLE_TEXT_FONT, null, 0, 1, 5, ReportConstants.REPORT_TABLE_LEADING, 0.5f);
                }
            }

            // A blank paragraph adds space above the table.
            section.Add(new Paragraph(" "));
            section.Add(mainMsg);

            // Seeds both extremes from entry 0, which requires a non-empty array. The strict
            // comparisons keep the first channel on ties; for minima 120.5, 119.8 and 119.8, index
            // ends at 1.
            double minVal = dataArray[0].getMinVal();
            double maxVal = dataArray[0].getMaxVal();
            int index = 0, indexMax = 0;
            for (int index1 = 0; index1 < dataArray.Length; ++index1)
            {
                if (dataArray[index1].getMinVal() < minVal)
                {
                    minVal = dataArray[index1].getMinVal();
                    index = index1;

                }
                if (dataArray[index1].getMaxVal() > maxVal)
                {
                    maxVal = dataArray[index1].getMaxVal();
                    indexMax = index1;
                }
            }
            // Same scan over getF0Value, giving the lowest and highest lethality and the position
            // of each.
            double minLethalityVal = dataArray[0].getF0Value();
            double maxLethalityVal = dataArray[0].getF0Value();
            int minLethalityIndex = 0, maxLethalityIndex = 0;
            for (int index1 = 0; index1 < dataArray.Length; ++index1)
            {
                if (dataArray[index1].getF0Value() < minLethalityVal)
                {
                    minLethalityVal = dataArray[index1].getF0Value();
                    minLethalityIndex = index1;

                }
                if (dataArray[index1].getF0Value() > maxLethalityVal)
                {
                    maxLethalityVal = dataArray[index1].getF0Value();
                    maxLethalityIndex = index1;
                }
            }
            col = 5;
            row = 2;
            // Two-column summary table of label and value cells.
            PdfPTable rangeMsg = new PdfPTable(row);
            rangeMsg.WidthPercentage = 50;
            rangeMsg.HorizontalAlignment = Element.ALIGN_CENTER;
            rangeMsg.SpacingBefore = 3.0f;

            // Positions found above are turned into channel numbers from the number row. int.Parse
            // throws if that cell is not an integer.
            int chMin = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][index].ToString());
            int chMax = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][indexMax].ToString());
            int Lethalitychmin = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][minLethalityIndex].ToString());
            int LethalityChmax = int.Parse(ChannelDataTable.Rows[ReportConstants.CHANNELDATATABLE_CHANNELNUMBER_INDEX][maxLethalityIndex].ToString());

            // Each summary row is a header-font label followed by a value; the value shows the
            // channel where it was found.
            ReportFormat.createCell(rangeMsg, "Hold Time Min. ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
            ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, minVal) + " at Ch " + chMin.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            ReportFormat.createCell(rangeMsg, "Hold Time Max. ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
            ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, maxVal) + " at Ch " + chMax.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            ReportFormat.createCell(rangeMsg, "Hold Time Max. Deviation ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
            // Deviation is the highest maximum minus the lowest minimum across channels, such as
            // 122.1 − 119.8 = 2.3; no channel is named for it.
            ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, maxVal - minVal), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            // Lethality labels use the same F0, then Fh, else Fd choice as the table header.
            if (ReportInputs.IsF0Report)
            {
                ReportFormat.createCell(rangeMsg, "Min. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, minLethalityVal) + " at Ch " + Lethalitychmin.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, "Max. Lethality (F0) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, maxLethalityVal) + " at Ch " + LethalityChmax.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            }
            else if (ReportInputs.IsF0FhReport)
            {
                ReportFormat.createCell(rangeMsg, "Min. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, minLethalityVal) + " at Ch " + Lethalitychmin.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, "Max. Lethality (Fh) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, maxLethalityVal) + " at Ch " + LethalityChmax.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            }
            else
            {
                ReportFormat.createCell(rangeMsg, "Min. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, minLethalityVal) + " at Ch " + Lethalitychmin.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, "Max. Lethality (Fd) ", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 2, -1, 8.0f);
                ReportFormat.createCell(rangeMsg, " " + String.Format(dataDisplayFormat, maxLethalityVal) + " at Ch " + LethalityChmax.ToString(), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 0, -1, 8.0f);
            }
            section.Add(rangeMsg);
            // The chapter is added only after all its sections are filled.
            document.Add(chapter);
        }


        /// <summary>
        /// Builds the acceptance summary page. It relies on batchChannelStatistics, which
        /// generateHoldTimeReport creates.
        /// </summary>
        private void generateHoldTimeConclusionPage()
        {
            //********************** Create the empty Chapter ********************************
            Chapter chapter = new Chapter(new Paragraph(""), 1);
            chapter.NumberDepth = 0;

            Section section = chapter.AddSection(new Paragraph(""), 0);
            Paragraph paragraph = new Paragraph("      ");
            //*********************************************************************************

            ChannelStatistics[] dataArray = batchChannelStatistics.getHoldTimeChannelStatistics();
            // Returns without adding the chapter when no statistics are available.
            if (dataArray == null)
                return;

            double minVal = dataArray[0].getMinVal();
            double maxVal = dataArray[0].getMaxVal();
            int index = 0, indexMax = 0;
            // The scans start at 1 because entry 0 already seeds the extremes; ties keep the
            // earlier channel.
            for (int i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].getMinVal() < minVal)
                {
                    minVal = dataArray[i].getMinVal();
                    index = i;

                }
                if (dataArray[i].getMaxVal() > maxVal)
                {
                    maxVal = dataArray[i].getMaxVal();
                    indexMax = i;
                }
            }
            double minLethalityVal = dataArray[0].getF0Value();
            double maxLethalityVal = dataArray[0].getF0Value();
            int minLethalityIndex = 0, maxLethalityIndex = 0;
            for (int i = 1; i < dataArray.Length; i++)
            {
                if (dataArray[i].getF0Value() < minLethalityVal)
                {
                    minLethalityVal = dataArray[i].getF0Value();
                    minLethalityIndex = i;

                }
                if (dataArray[i].getF0Value() > maxLethalityVal)
                {
                    maxLethalityVal = dataArray[i].getF0Value();
                    maxLethalityIndex = i;
                }
            }

            // Start, stop and duration come from the channel with the lowest lethality, not from
            // the channels of the temperature extremes.
            long duration = dataArray[minLethalityIndex].getHoldDuration();
            long startTime = dataArray[minLethalityIndex].getHoldStartTime();
            long stopTime = dataArray[minLethalityIndex].getHoldStopTime();

            int col = 3;
            //**************************************************************************
            // Achieved
            PdfPTable First = new PdfPTable(col);
            // Three columns: parameter name, acceptance criterion from ReportInputs, and measured
            // value.
            First.WidthPercentage = 60;
            First.HorizontalAlignment = Element.ALIGN_CENTER;
            First.SpacingBefore = 0.0f;
            First.HeaderRows = 1;

            // First Create the header part.
            string[] firstMsg = new string[3];
            firstMsg[0] = "Parameter";
            firstMsg[1] = "Acceptance Criteria";
            firstMsg[2] = "Actual Value";
            ReportFormat.createTableHeaders(First, firstMsg);

            String strValue = null;

            //1
            ReportFormat.createCell(First, "Sterilization Temperature Min.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // A NaN criterion or measured value is shown as "-NA-" instead of a formatted number.
            strValue = Double.IsNaN(ReportInputs.SterilizationTemperatureMin) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMin);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            strValue = Double.IsNaN(minVal) ? "-NA-" : String.Format(dataDisplayFormat, minVal);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //2
            ReportFormat.createCell(First, "Sterilization Temperature Max.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            strValue = Double.IsNaN(ReportInputs.SterilizationTemperatureMax) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.SterilizationTemperatureMax);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            strValue = Double.IsNaN(maxVal) ? "-NA-" : String.Format(dataDisplayFormat, maxVal);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //3
            ReportFormat.createCell(First, "Sterilization Start Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // No acceptance criterion exists for start and stop times, so that column is always
            // "-NA-".
            strValue = "-NA-";
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            // Ticks are formatted with the invariant culture, so the output does not depend on the
            // machine's regional settings.
            strValue = new DateTime(startTime).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //4
            ReportFormat.createCell(First, "Sterilization Stop Time", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            strValue = "-NA-";
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            strValue = new DateTime(stopTime).ToString(ReportConstants.DATE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //5
            DateTime htime = new DateTime(0);
            ReportFormat.createCell(First, "Sterilization Total Time Min.", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // A missing or empty hold time prints " -NA- "; otherwise the string is parsed as
            // whole minutes, and long.Parse throws on other text.
            if(ReportInputs.SterilizationHoldTime != null && ReportInputs.SterilizationHoldTime != "")
            {
                // Minutes are turned into ticks: "15" gives 15 × 60 × 10,000,000 = 9,000,000,000
                // ticks, shown through a DateTime as 00:15:00 past midnight.
                long ticks = long.Parse(ReportInputs.SterilizationHoldTime) * 60 * TimeSpan.TicksPerSecond;
                htime = new DateTime(ticks);
                ReportFormat.createCell(First, htime.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            }
            else
            {
                ReportFormat.createCell(First, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            }
            // The measured total is the hold duration of the lowest-lethality channel, formatted
            // the same way.
            htime = new DateTime(duration);
            ReportFormat.createCell(First, htime.ToString(ReportConstants.TIME_STAMP_FORMAT), false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //6
            ReportFormat.createCell(First, "Minimum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // The minimum lethality row compares ReportInputs.F0_FhValueMin with the lowest
            // channel lethality.
            strValue = Double.IsNaN(ReportInputs.F0_FhValueMin) ? "-NA-" : String.Format(dataDisplayFormat, ReportInputs.F0_FhValueMin);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            strValue = Double.IsNaN(minLethalityVal) ? "-NA-" : String.Format(dataDisplayFormat, minLethalityVal);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //7
            ReportFormat.createCell(First, "Maximum Lethality Value", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // No maximum lethality criterion is read, so the acceptance cell is fixed at " -NA- ".
            ReportFormat.createCell(First, " -NA- ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            strValue = Double.IsNaN(maxLethalityVal) ? "-NA-" : String.Format(dataDisplayFormat, maxLethalityVal);
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);

            //8
            ReportFormat.createCell(First, "Control Channel", false, ReportConstants.TABLE_HEADER_FONT, null, 0, 0, -1, 8.0f);
            // The control channel row only has placeholder cells.
            strValue = " -NA- ";
            ReportFormat.createCell(First, strValue, false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);
            ReportFormat.createCell(First, "  ", false, ReportConstants.TABLE_TEXT_FONT, null, 0, 1, -1, 8.0f);


            // The same paragraph instance made at the top of the method adds blank space after the
            // table.
            section.Add(new Paragraph(" "));
            section.Add(First);
            section.Add(paragraph);

            // Add Formula Image
            Section secFormula = chapter.AddSection(new Paragraph("Formula for Lethality :"), 0);
            paragraph = new Paragraph("\n\n");
            iTextSharp.text.Image image = null;
            try
            {
                MemoryStream ms = new MemoryStream();
                // The formula picture is written into a memory stream. Any non-F0 report, Fd
                // included, uses the Fh formula name.
                ReportConstants.WriteFormulaImage(ReportInputs.IsF0Report ? ReportConstants.strF0FormulaName : ReportConstants.strFhFormulaName, ms);
                // Any failure while writing or loading the image is caught and ignored, so image
                // stays null.
                image = iTextSharp.text.Image.GetInstance(ms.GetBuffer());
            }
            catch (Exception ex)
            {

            }

            // Without an image, the formula section has only its heading and the blank lines
            // below.
            if (image != null)
            {
                secFormula.Add(image);
                image.IndentationLeft = 80;
            }
            secFormula.Add(paragraph);
            // Add 
            Section secConclusions = chapter.AddSection(new Paragraph("Conclusion :"), 0);
            // One blank paragraph is added five times, leaving space under the conclusion heading.
            paragraph = new Paragraph("      ");
            secConclusions.Add(paragraph);
            secConclusions.Add(paragraph);
            secConclusions.Add(paragraph);
            secConclusions.Add(paragraph);
            secConclusions.Add(paragraph);

            // Comments
            Section comments = chapter.AddSection(new Paragraph("Comments : "), 0);

            // The comments section has only its heading, and the whole chapter is added to the
            // document at the end.
            document.Add(chapter);
        }

        /// <summary>
        /// The parameterless overload only throws, so callers must use Generate(Document).
        /// </summary>
        internal override string Generate()
        {
            throw new NotImplementedException();
        }
    }
}
