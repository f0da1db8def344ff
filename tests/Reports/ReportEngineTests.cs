/*
 * Drives the PDF, CSV and HTML report generators through one shared Fill helper and checks the
 * text each one produces. It also checks BatchChannelStatistics directly against hand-worked
 * minimum, maximum, average, MKT and F0 figures. Fill sets the template and date format, loads the
 * ReportData tables and two devices, and adds one stage holding the requested sections. A test may
 * then change the template, tables or stage before it calls GenerateReport. PDF output is turned
 * into text by ReportData.PdfText and searched by substring and regular expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using LMView.Class;
using Xunit;

namespace LMView.Tests.Reports
{
    /// <summary>
    /// The report engine (Class.PDFReport, CSVReport, HTMLReport) on the LMView template, and the
    /// statistics its sections print. The engine's settings are process-wide statics, so these
    /// tests run one at a time.
    /// </summary>
    [Collection("Reports")]
    public class ReportEngineTests
    {
        /// <summary>
        /// Each call resets the template to FORMAT_2 and the date format, so a test that wants
        /// another template must change it after Fill. The sections array is only read inside the
        /// stage branch, so a null array works only when GetStageInfo returns null.
        /// </summary>
        private static T Fill<T>(T report, ReportConstants.ReportType[] sections) where T : ReportGenerator
        {
            new ReportFormat().SetReportTemplates(ReportConstants.ReportTemplates.FORMAT_2);
            new ReportFormat().SetDateTimeFormat("dd-MM-yyyy HH:mm:ss");
            // Start and stop are given as ticks five minutes apart, matching the filter range and
            // the stage set below.
            report.BatchInfo = new BatchInfo { BatchName = "Batch-7", OperatorName = "op1",
                BatchStartTime = ReportData.Start.Ticks, BatchStopTime = ReportData.Start.AddMinutes(5).Ticks };
            report.BatchInfo.Field1 = new KeyValuePair<string, string>("Operator Name", "op1");
            report.BatchInfo.Field2 = new KeyValuePair<string, string>("Product Code", "410040");
            report.BatchInfo.Field3 = new KeyValuePair<string, string>("Serial Number", "LM1001");
            report.BatchInfo.Field4 = new KeyValuePair<string, string>("Version", "1.0");
            report.BatchInfo.Field5 = new KeyValuePair<string, string>("Store Interval", "60 s");
            report.BatchInfo.Field6 = new KeyValuePair<string, string>("Unit", "C");
            report.BatchDataTable = ReportData.Batch();
            // The filtered table is the same object as the batch table, so a test that edits
            // BatchDataTable rows also changes what the filtered sections print.
            report.FilteredBatchDataTable = report.BatchDataTable;
            // The alarm section gets its own fresh copy of the batch readings rather than sharing
            // the table above.
            report.BatchAlarmDataTable = ReportData.Batch();
            report.AlarmDataTable = ReportData.Alarm();
            report.ChannelDataTable = ReportData.Channel();
            report.MKTDataTable = ReportData.MKT();
            report.lstEnabledDevice = ReportData.Devices();
            // Temperature alarm limits come from the first enabled device, and the humidity alarm
            // list stays empty.
            report.TempAlarmConfig = report.lstEnabledDevice[0].BatchConfiguration.getlstTempAlarmConfig();
            report.RHAlarmConfig = new List<AlarmConfiguration>();
            report.strTempUnitType = Constants.enumDataUnit.Temp_C;
            report.dtFilterMinDateTime = ReportData.Start;
            report.dtFilterMaxDateTime = ReportData.Start.AddMinutes(5);
            report.ReportInputs().ReportTitle = "Cold Room Study";
            report.ReportInputs().CompanyName = "Acme Labs";
            // Only a report that keeps a stage list gets a stage. That stage covers the whole five
            // minutes and adds the sections in array order, so the PDF's section order follows the
            // array.
            if (report.GetStageInfo() != null)
            {
                StageInfo stage = new StageInfo { Note = "Default", StartTime = ReportData.Start, EndTime = ReportData.Start.AddMinutes(5), Interval = 1,
                    ReportTypes = new List<ReportTypes>() };
                foreach (ReportConstants.ReportType section in sections)
                    stage.ReportTypes.Add(report.ReportTypes(section));
                report.GetStageInfo().Add(stage);
            }
            return report;
        }

        [Fact]
        public void PdfReportPrintsItsSectionsInOrderWithTheBatchFigures()
        {
            Class.PDFReport report = Fill(new Class.PDFReport(), new[] {
                ReportConstants.ReportType.SUMMARY_REPORT, ReportConstants.ReportType.DATA_REPORT, ReportConstants.ReportType.ALARM_REPORT,
                ReportConstants.ReportType.AVERAGE_REPORT, ReportConstants.ReportType.MKT_REPORT, ReportConstants.ReportType.DATA_GRAPH });
            report.GetObservationConclustion().Observation = "Readings stayed in range";
            report.GetObservationConclustion().Conclusion = "Study accepted";

            byte[] pdf = report.GenerateReport();

            // A PDF ends with the %%EOF marker, so apart from trailing whitespace this shows the
            // document was written through to its end.
            Assert.EndsWith("%%EOF", Encoding.ASCII.GetString(pdf).TrimEnd());
            string text = ReportData.PdfText(pdf);
            // Starting at -1 makes the first search begin at index 0. Each heading must then be
            // found after the previous one, so an absent or reordered heading fails.
            int position = -1;
            // The summary shares the first page, so it shows by its table, not by a page header.
            foreach (string heading in new[] { "Index", "Serial No.", "Data Report", "Alarm Report", "Statistical Calculations", "MKT Calculations",
                "Data Graph", "Readings stayed in range", "Study accepted" })
            {
                int next = text.IndexOf(heading, position + 1, StringComparison.Ordinal);
                Assert.True(next > position, heading + " missing or out of order:\n" + text);
                position = next;
            }
            // The index points at the pages, a reading and a row's spread show, and the MKT of the
            // rising channel matches the hand computation.
            Assert.Matches(@"4\s+MKT Calculations\s+5", text);
            // At 10:04 channel 1 reads 28 and channel 2 reads 25.
            Assert.Matches(@"10:04:00\s+28.00\s+25.00", text);
            // At 10:00 the readings 20 and 25 give min 20 on Ch 1, max 25 on Ch 2, spread 5,
            // average 22.5 and standard deviation 2.5.
            Assert.Matches(@"10:00:00\s+20.00\s+Ch 1\s+25.00\s+Ch 2\s+5.00\s+22.50\s+2.50", text);
            // The MKT is printed in Celsius and again, 273.15 higher, in kelvin, each to two
            // decimals.
            Assert.Contains(string.Format("{0:0.00}", ReportData.HandMKT(ReportData.Channel1)), text);
            Assert.Contains(string.Format("{0:0.00}", ReportData.HandMKT(ReportData.Channel1) + 273.15), text);
        }

        [Fact]
        public void DataReportOpensADateBannerForADayOneWeekLater()
        {
            Class.PDFReport report = Fill(new Class.PDFReport(), new[] { ReportConstants.ReportType.DATA_REPORT });
            // Rows from index 3 on move a week ahead, each at its index in minutes. Row 3
            // therefore reads 12-03-2024 10:03:00 instead of 05-03-2024 10:03:00, and that change
            // of date is what should open the new banner.
            DateTime later = ReportData.Start.AddDays(7);
            for (int i = 3; i < report.BatchDataTable.Rows.Count; i++)
                report.BatchDataTable.Rows[i][0] = later.AddMinutes(i).ToString("dd-MM-yyyy HH:mm:ss");
            // The chained assignment widens both the stage end and the filter maximum, so the
            // moved rows stay inside the report range.
            report.GetStageInfo()[0].EndTime = report.dtFilterMaxDateTime = later.AddMinutes(5);

            string text = ReportData.PdfText(report.GenerateReport());

            Assert.Matches(@"12-03-2024\s+10:03:00", text);
        }

        [Fact]
        public void CombinedIntervalCalculationsPrintTheChannelTableAndTheSummary()
        {
            // An empty section array leaves the stage empty, so only the section added below
            // prints.
            Class.PDFReport report = Fill(new Class.PDFReport(), new ReportConstants.ReportType[0]);
            // Fill set FORMAT_2, so the template is switched here, after Fill, for this test only.
            new ReportFormat().SetReportTemplates(ReportConstants.ReportTemplates.FORMAT_1);
            report.GetStageInfo()[0].ReportTypes.Add(report.ReportTypes(ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT));
            report.ReportInputs().IsCombineReport = true;

            string text = ReportData.PdfText(report.GenerateReport());

            // Ch 1's row reads min 20 at 10:00, max 30 at 10:05 and average 25.
            Assert.Matches(@"Ch 1\s+20.00\s+10:00:00\s+30.00\s+10:05:00\s+25.00", text);
            Assert.Contains("Summary Min", text);
        }

        [Fact]
        public void StabilityIsTheSpreadOverTimeAndUniformityTheSpreadAcrossChannels()
        {
            Class.PDFReport report = Fill(new Class.PDFReport(), new[] { ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT });

            string text = ReportData.PdfText(report.GenerateReport());

            // Record averages run 22.5 to 27.5 (stability 5); both channels average 25 (uniformity 0).
            Assert.Matches(@"27.50\s+22.50\s+5.00\s+25.00\s+25.00\s+0.00", text);
        }

        [Fact]
        public void SummaryHasHumidityColumnsWhenAnyLoggerRecordsHumidity()
        {
            Class.PDFReport report = Fill(new Class.PDFReport(), new[] { ReportConstants.ReportType.SUMMARY_REPORT });
            // Giving the second device the humidity logger's product code makes one of the two
            // loggers record humidity, and that is enough for the humidity columns to appear.
            report.lstEnabledDevice[1].ProductCode = "411040";
            report.IncludeHumidity = true;

            string text = ReportData.PdfText(report.GenerateReport());

            // The first logger is temperature-only; the second's humidity still gets its columns.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(text, "Time of Min").Count);
        }

        [Fact]
        public void CsvReportWritesTheBatchHeaderChannelsAndReadings()
        {
            CSVReport report = Fill(new CSVReport(), null);

            // The UTF-8 text may start with a byte-order mark, which is trimmed before splitting.
            // Both CRLF and LF end a line and empty entries are kept, so the fixed indices below
            // count blank lines too.
            string[] lines = Encoding.UTF8.GetString(report.GenerateReport()).TrimStart('\uFEFF').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

            Assert.Equal("BATCH NAME :  , Batch-7", lines[0]);
            Assert.Equal("PRODUCT CODE :  , 410040", lines[2]);
            Assert.Equal("START DATE AND TIME :  , 05-03-2024 10:00:00", lines[7]);
            // The header rows carry a trailing separator after the last device; the reading rows
            // do not.
            Assert.Equal("Date Time, LM1001, LM1002, ", lines[10]);
            Assert.Equal(", Ch 1, Ch 2, ", lines[11]);
            Assert.Equal(", Temperature (C), Temperature (C), ", lines[12]);
            Assert.Equal("05-03-2024 10:04:00,28.00,25.00", lines[18]);
        }

        [Fact]
        public void HtmlReportGivesAPageWithTheTitleAndSections()
        {
            Class.HTMLReport report = Fill(new Class.HTMLReport(), new[] { ReportConstants.ReportType.STABILITY_UNIFORMITY_REPORT });
            report.GetObservationConclustion().Conclusion = "Study accepted";

            string html = Encoding.UTF8.GetString(report.GenerateReport());

            Assert.StartsWith("<html>", html);
            Assert.Contains("<title>Cold Room Study</title>", html);
            Assert.Contains("<h1>Acme Labs</h1>", html);
            // The ampersand in the section title is escaped as &amp;.
            Assert.Contains("<h2>Stability &amp; Uniformity</h2>", html);
            // 10:02 reads 24 and 25: min 24, max 25, average 24.5, deviation 0.5.
            Assert.Contains("<td>05-03-2024 10:02:00</td><td align=\"right\">24</td><td align=\"right\">25</td><td align=\"right\">24.00</td><td align=\"right\">25.00</td><td align=\"right\">24.50</td><td align=\"right\">0.50</td>", html);
            // The conclusion is the last element in the body.
            Assert.EndsWith("<p>Study accepted</p>\n</body>\n</html>\n", html);
        }

        [Fact]
        public void ChannelStatisticsMatchAHandComputation()
        {
            // A BitArray of two set bits enables both channels, and the alarm table gives each
            // channel its low and high limits.
            ChannelStatistics[] statistics = new BatchChannelStatistics(ReportData.Batch(), ReportData.Alarm(), new BitArray(2, true)).getFullBatchChannelStatistics();

            Assert.Equal(2, statistics.Length);
            Assert.Equal(20.0, statistics[0].getMinVal());
            Assert.Equal(30.0, statistics[0].getMaxVal());
            // Nine decimal places of tolerance absorb floating-point rounding in the average.
            Assert.Equal(25.0, statistics[0].getAverage(), 9);
            // getMKTVal is compared with the hand MKT rounded to two decimals, so the statistics
            // round their MKT to that precision.
            Assert.Equal(Math.Round(ReportData.HandMKT(ReportData.Channel1), 2), statistics[0].getMKTVal(), 9);
            Assert.Equal(25.0, statistics[1].getMKTVal(), 9);
            // Neither channel's alarm low lies above its high, so min and max keep their places.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 5, 0).Ticks, statistics[0].getMaxValueTime());

            // A reading the device did not log (NaN) counts in neither the sum nor the count.
            DataTable gap = ReportData.Batch();
            // Row 2, column 2 is channel 2 at 10:02, which reads 25 in the HTML test. Because the
            // dropped reading equals the average, leaving it out of both the sum and the count
            // keeps 25. Counting it while adding nothing to the sum would pull the average below
            // 25.
            gap.Rows[2][2] = "NaN";
            Assert.Equal(25.0, new BatchChannelStatistics(gap, ReportData.Alarm(), new BitArray(2, true)).getFullBatchChannelStatistics()[1].getAverage(), 9);
        }

        [Fact]
        public void F0AddsOnePerMinuteAt121_1AndOnlyInsideTheHoldPeriod()
        {
            // One channel with six readings one minute apart from the start: one below the base,
            // three at 121.1, a drop to 111.1, then 121.1 again.
            DataTable batch = new DataTable();
            batch.Columns.Add("Date And Time");
            batch.Columns.Add("c1");
            double[] readings = { 100.0, 121.1, 121.1, 121.1, 111.1, 121.1 };
            for (int i = 0; i < readings.Length; i++)
                batch.Rows.Add(ReportData.Start.AddMinutes(i).ToString("dd-MM-yyyy HH:mm:ss"), readings[i].ToString(CultureInfo.CurrentCulture));

            // This constructor takes no alarm table, and one set bit enables the single channel.
            BatchChannelStatistics statistics = new BatchChannelStatistics(batch, new BitArray(1, true));
            statistics.setZValue(10.0);
            // With Z 10 and base 121.1, each minute at 121.1 adds 10^((121.1 - 121.1) / 10) = 1 to
            // F0.
            statistics.setBaseTemperature(121.1, false);

            // The hold period is the first run of readings that reach the base, minutes 1 to 3.
            // The 111.1 reading ends it and the 121.1 at minute 5 is not counted, so F0 is 3.
            ChannelStatistics hold = statistics.getHoldTimeChannelStatistics()[0];
            Assert.Equal(ReportData.Start.AddMinutes(1).Ticks, hold.getHoldStartTime());
            Assert.Equal(ReportData.Start.AddMinutes(3).Ticks, hold.getHoldStopTime());
            Assert.Equal(121.1, hold.getMinVal(), 9);
            // The minimum's time is read from the hold period's own row, not from the batch's first.
            Assert.Equal(ReportData.Start.AddMinutes(1).Ticks, hold.getMinValueTime());
            Assert.Equal(3.0, hold.getF0Value(), 9);

            statistics.setF0CalculationTemperature(121.1, false);
            ChannelStatistics f0 = statistics.getF0DataChannelStatistics()[0];
            // F0 data starts at row 1, the first reading at 121.1, and adds up to 1, 2 and 3 over
            // the three hold minutes. Rounding to nine places absorbs floating-point error in the
            // powers of ten.
            Assert.Equal(1, statistics.getF0DataStartIndex());
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, Array.ConvertAll(f0.getF0Values(), v => Math.Round(v, 9)));

            // No reading reaches 130, so there is no hold period and the hold statistics are null.
            statistics.setBaseTemperature(130.0, false);
            Assert.Null(statistics.getHoldTimeChannelStatistics());
        }
    }
}
