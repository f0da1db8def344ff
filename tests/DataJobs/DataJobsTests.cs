/*
 * Exercises the main window's data, report and graph jobs on a batch loaded by MainWindowFixture.
 * It compares what the window shows or writes with figures computed here from the fixture's
 * devices. Every touch of a form goes through fx.Run on the window's thread. Steps that open a
 * blocking dialog are started with BeginInvoke or fx.Post, and the dialog is then answered with
 * fx.CloseMessageBox, fx.Save or WaitForm. The helpers find grid rows by time, list the timestamps
 * in a window, pick the temperatures inside the table's filter, and hold reference MKT and dew
 * point formulas for checking the window's numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LMView.Tests.DataJobs
{
    /// <summary>
    /// The data, report and graph jobs of the main window on the stand-ins' batch, each started by
    /// its own handler as the menu or toolbar starts it. Each test reopens the batch first; the
    /// figures expected come from the file's own readings.
    /// </summary>
    [Collection("Database")]
    public class DataJobsTests : IClassFixture<MainWindowFixture>
    {
        /// <summary>
        /// Grid column names: the device serial, a newline, then the quantity and its unit; T is
        /// temperature, H is humidity.
        /// </summary>
        private const string T1 = "SIM00001\nTemperature (C)", H1 = "SIM00001\nHumidity (%RH)", T2 = "SIM00002\nTemperature (C)", H2 = "SIM00002\nHumidity (%RH)";
        private readonly MainWindowFixture fx;
        private readonly global::LMView.LMView window;
        private readonly LMDevice d1, d2;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts on a freshly reopened
        /// batch in the shared window.
        /// </summary>
        public DataJobsTests(MainWindowFixture fx)
        {
            this.fx = fx;
            window = fx.Window;
            d1 = fx.Devices[0];
            d2 = fx.Devices[1];
            fx.Open(fx.LmPath);
        }

        // A copy of the grid's table, taken on the window's thread.
        private DataTable Grid()
        {
            // Copy detaches the result, so later changes to the window's table do not alter what
            // the test inspects.
            return fx.Run(() => window.littleMasterTable().Copy());
        }

        private static double Num(object cell)
        {
            // Parses with the current culture, so cells written with that culture's decimal
            // separator read back.
            return double.Parse(cell.ToString(), CultureInfo.CurrentCulture);
        }

        private static string Time(DateTime time)
        {
            // Formats a time the way the Date And Time column holds it, so rows can be matched by
            // string.
            return time.ToString(Constants.DATE_AND_TIME_FORMAT);
        }

        private static DataRow Row(DataTable grid, DateTime time)
        {
            // Single throws unless exactly one row has that time, so a missing or duplicated row
            // fails the test.
            return grid.Rows.Cast<DataRow>().Single(r => (string)r["Date And Time"] == Time(time));
        }

        // The reading times of both devices from..to, one row each, in order.
        private List<string> Times(DateTime from, DateTime to)
        {
            // Distinct merges times that both devices share, since the grid shows one row per
            // time; both bounds are inclusive.
            return fx.Devices.SelectMany(d => d.BatchDateTime).Where(t => t >= from && t <= to).Distinct().OrderBy(t => t).Select(Time).ToList();
        }

        // The device's temperatures inside the data table's filter window.
        private double[] Temperatures(LMDevice device)
        {
            DateTime from = fx.Run(() => window.getLittleMasterTableModel().filterMinDateTime), to = fx.Run(() => window.getLittleMasterTableModel().filterMaxDateTime);
            // BatchData[0] is the temperature series, and index k pairs it with BatchDateTime[k];
            // both filter bounds are inclusive.
            return device.BatchData[0].Where((t, k) => device.BatchDateTime[k] >= from && device.BatchDateTime[k] <= to).ToArray();
        }

        // ΔH/R over -ln(mean(exp(-ΔH/RT))), in °C.
        private static double Mkt(double energy, double[] temperatures)
        {
            // The gas constant in kJ/(mol·K), so energy is in kJ/mol; 83.144 gives ΔH/R = 10000 K.
            // For constant readings c the log undoes the exponential and the result is c itself.
            double r = 0.0083144;
            double mean = temperatures.Average(c => Math.Exp(-energy / (r * (c + 273.15))));
            return energy / r / -Math.Log(mean) - 273.15;
        }

        // The dew point in °C: 1 / (1/(T + 273.15) - ln(RH/100)/5420) - 273.15.
        private static double DewPoint(double celsius, double humidity)
        {
            // At 100 %RH the log term is 0 and the dew point equals the temperature; lower
            // humidity makes the denominator larger and the dew point lower.
            return 1 / (1 / (celsius + 273.15) - Math.Log(humidity / 100) / 5420) - 273.15;
        }

        [Fact]
        public void OpenBatchFillsGridMinMaxAndDeviceTreeWhoseTicksAndOrderRebuildIt()
        {
            DataTable grid = Grid();
            DateTime from = fx.Run(() => window.getLittleMasterTableModel().filterMinDateTime), to = fx.Run(() => window.getLittleMasterTableModel().filterMaxDateTime);
            Assert.True(d1.BatchData[0].Length > 700, "13 hours of readings");
            // The grid must list exactly the distinct reading times inside the filter, in order,
            // with none missing or extra.
            Assert.Equal(Times(from, to), grid.Rows.Cast<DataRow>().Select(r => (string)r["Date And Time"]));
            Assert.Equal(new[] { "Sr.No", "Date And Time", T1, H1, T2, H2 }, grid.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The third argument is a precision, so values must agree to two decimal places.
            Assert.Equal(d1.BatchData[0][1], Num(Row(grid, d1.BatchDateTime[1])[T1]), 2);
            Assert.Equal(d1.BatchData[1][1], Num(Row(grid, d1.BatchDateTime[1])[H1]), 2);
            Assert.Equal(d2.BatchData[0][5], Num(Row(grid, d2.BatchDateTime[5])[T2]), 2);
            // Each column is headed serial, operator and unit, and the header row holds the three
            // lines inside its border (Mono draws the text 2 pixels inside the row).
            fx.Run(() =>
            {
                DataGridView dataGrid = (DataGridView)MainWindowFixture.Field(window, "dataGrid");
                Assert.Equal(new[] { "SIM00001", "SIMOPER001", "Humidity (%RH)" }, dataGrid.Columns[H1].HeaderText.Split('\n'));
                Assert.True(dataGrid.ColumnHeadersHeight - 2 >= dataGrid.Columns[H1].HeaderCell.PreferredSize.Height, "the header is " + dataGrid.ColumnHeadersHeight + " high");
            });
            DataTable minMax = fx.Run(() => (DataTable)window.minMaxTable());
            // Row 0 holds the minimum and row 2 the maximum; row 5 is the MKT, filled in by the
            // MKT tests.
            Assert.Equal(6, minMax.Rows.Count);
            Assert.Equal(Temperatures(d2).Min(), Num(minMax.Rows[0][T2]), 2);
            Assert.Equal(Temperatures(d2).Max(), Num(minMax.Rows[2][T2]), 2);

            // The offline tree lists both devices ticked; unticking one and Update drops its column.
            OfflinePanel panel = fx.Run(() => ((SplitContainer)MainWindowFixture.Field(window, "splitContainer2")).Panel1.Controls.OfType<OfflinePanel>().Single());
            TreeView tree = (TreeView)MainWindowFixture.Field(panel, "advTree");
            Assert.Equal(new[] { "SIM00001", "SIM00002" }, fx.Run(() => tree.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text).ToArray()));
            // Unticks SIM00002 only in the tree; the grid changes once Update is clicked.
            fx.Run(() => tree.Nodes[1].Checked = false);
            fx.Click(panel, "btnUpdate_Click");
            Assert.Equal(new[] { "Sr.No", "Date And Time", T1, H1 }, Grid().Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            // Select All ticks both again; dragging SIM00002 to the top puts its column first.
            fx.Run(() => ((CheckBox)MainWindowFixture.Field(panel, "chkAllDevice")).Checked = false);
            // Unticked first and ticked here so the box really changes, since setting Checked to
            // its current value raises no CheckedChanged.
            fx.Run(() => ((CheckBox)MainWindowFixture.Field(panel, "chkAllDevice")).Checked = true);
            fx.Run(() =>
            {
                // Moving the node to index 0 is what a drag to the top leaves in the tree;
                // ApplyTreeOrderToData is private, so reflection calls it.
                TreeNode second = tree.Nodes[1];
                tree.Nodes.Remove(second);
                tree.Nodes.Insert(0, second);
                typeof(OfflinePanel).GetMethod("ApplyTreeOrderToData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(panel, null);
            });
            Assert.Equal(new[] { "Sr.No", "Date And Time", T2, H2, T1, H1 }, Grid().Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        // Opens a copy of the batch file with a reading's byte changed, which is refused.
        private void OpenAltered()
        {
            string altered = Path.Combine(fx.Dir, "altered.lm");
            byte[] bytes = File.ReadAllBytes(fx.LmPath);
            // XOR with 0x01 flips the lowest bit of that one byte, so the copy differs from the
            // batch file in a single bit.
            bytes[0x400 + 5] ^= 0x01;
            File.WriteAllBytes(altered, bytes);
            // BeginInvoke queues the open, so fx.Run returns while the refusal's message box is
            // up; CloseMessageBox then closes it and returns its text.
            fx.Run(() => window.BeginInvoke((Action)(() => window.openDownloadedBatch(altered))));
            Assert.Contains("Can not open selected file. File is Altered.", fx.CloseMessageBox());
        }

        [Fact]
        public void AlteredBatchFileIsRefusedAndTheLoadedBatchStays()
        {
            DataTable before = fx.Run(() => window.littleMasterTable());
            OpenAltered();
            // The same instance: the refused file left the loaded table in place rather than a
            // rebuilt one.
            Assert.Same(before, fx.Run(() => window.littleMasterTable()));
        }

        [Fact]
        public void SelectUnitsRebuildsTheGridInTheUnitsChosen()
        {
            fx.Post(window, "selectUnitForm");
            // Waits for a form that has controls and a Temperature (F) option; its controls are
            // then reached through the window's fields.
            fx.WaitForm(f => f.Controls.Count > 0 && MainWindowFixture.Descendants(f).Any(c => c.Text == "Temperature (F)"), "the unit dialog");
            fx.Run(() =>
            {
                ((RadioButton)MainWindowFixture.Field(window, "ckbTempK")).Checked = true;
                ((RadioButton)MainWindowFixture.Field(window, "chkDewPointF")).Checked = true;
                ((Button)MainWindowFixture.Field(window, "btnOk")).PerformClick();
            });
            DataTable grid = Grid();
            Assert.Equal(new[] { "Sr.No", "Date And Time", "SIM00001\nTemperature (K)", "SIM00001\nDew Point (F)", "SIM00002\nTemperature (K)", "SIM00002\nDew Point (F)" },
                grid.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Kelvin is °C + 273.15; the dew point in °F is the °C dew point converted, cut to two places.
            Assert.Equal(d1.BatchData[0][1] + 273.15, Num(Row(grid, d1.BatchDateTime[1])["SIM00001\nTemperature (K)"]), 2);
            double fahrenheit = DewPoint(d1.BatchData[0][1], d1.BatchData[1][1]) * 1.8 + 32;
            // Cutting to two places lowers a value by less than 0.01, e.g. 50.4567 becomes 50.45,
            // so the grid value must lie in [f - 0.01, f]; 1e-9 absorbs double rounding.
            Assert.InRange(Num(Row(grid, d1.BatchDateTime[1])["SIM00001\nDew Point (F)"]), fahrenheit - 0.01, fahrenheit + 1e-9);
        }

        [Fact]
        public void FilterTableDataKeepsOnlyTheReadingsInTheWindowChosen()
        {
            fx.Post(window, "filterTabularDataButton_Click");
            Form filter = fx.WaitForm(f => f is FilterTableData, "the filter dialog");
            DateTimePicker start = (DateTimePicker)MainWindowFixture.Field(filter, "startDateTimePicker"), end = (DateTimePicker)MainWindowFixture.Field(filter, "endDateTimePicker");
            // The pickers open on the whole batch's span, kept here to check the reset below.
            DateTime batchStart = fx.Run(() => start.Value), batchEnd = fx.Run(() => end.Value);
            // An end before the start is refused: both pickers go back to the whole batch.
            fx.Run(() =>
            {
                start.Value = d1.BatchDateTime[2];
                end.Value = d1.BatchDateTime[1];
                // Queued so fx.Run returns before OK's message box blocks the window's thread.
                filter.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(filter, "buttonOK")).PerformClick()));
            });
            Assert.Contains("End time can not be earlier than Start time.", fx.CloseMessageBox());
            MainWindowFixture.Wait(() => fx.Run(() => start.Value == batchStart && end.Value == batchEnd), "the pickers were not reset to the batch");
            fx.Run(() =>
            {
                ((DateTimePicker)MainWindowFixture.Field(filter, "startDateTimePicker")).Value = d1.BatchDateTime[1];
                ((DateTimePicker)MainWindowFixture.Field(filter, "endDateTimePicker")).Value = d1.BatchDateTime[2];
                ((Button)MainWindowFixture.Field(filter, "buttonOK")).PerformClick();
            });
            DataTable grid = Grid();
            // Only the times between the two readings, inclusive, remain, and the table's filter
            // start moves to the first of them.
            Assert.Equal(Times(d1.BatchDateTime[1], d1.BatchDateTime[2]), grid.Rows.Cast<DataRow>().Select(r => (string)r["Date And Time"]));
            Assert.Equal(d1.BatchDateTime[1], fx.Run(() => window.getLittleMasterTableModel().filterMinDateTime));
            // The graph the HTML report prints (LittleMasterReport.printChart) spans the window,
            // padded by one interval at each end.
            ZedGraph.Scale x = fx.Run(() =>
            {
                // A graph built on the table's model; chartLoad must run before the axis scale is
                // read.
                LMGraph graph = new LMGraph(window.littleMasterMain, window.getLittleMasterTableModel());
                graph.chartLoad();
                return graph.getChart().GraphPane.XAxis.Scale;
            });
            // XDate holds days as a double, so the span between the readings is the padding: min =
            // first - span, max = last + span, to nine places.
            double first = new ZedGraph.XDate(d1.BatchDateTime[1]), last = new ZedGraph.XDate(d1.BatchDateTime[2]);
            Assert.Equal(first - (last - first), x.Min, 9);
            Assert.Equal(last + (last - first), x.Max, 9);
        }

        [Fact]
        public void CalculateMktPutsTheMktOfTheEnergyTypedIntoTheMinMaxGrid()
        {
            fx.Post(window, "calculateMKTButton_Click");
            Form dialog = fx.WaitForm(f => f is MKTCalculation, "the MKT dialog");
            // Text that is no number is refused, and the dialog stays open for another try.
            fx.Run(() =>
            {
                ((TextBox)MainWindowFixture.Field(dialog, "textBoxInputActEnergy")).Text = "abc";
                // Queued so the refusal's message box does not block fx.Run.
                dialog.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(dialog, "btnCalcMKT")).PerformClick()));
            });
            Assert.Contains("Activation Energy value must be numeric.", fx.CloseMessageBox());
            // The dialog is still visible after the refusal, so the second try uses the same
            // dialog.
            Assert.True(fx.Run(() => dialog.Visible));
            fx.Run(() =>
            {
                ((TextBox)MainWindowFixture.Field(dialog, "textBoxInputActEnergy")).Text = "1000";
                ((Button)MainWindowFixture.Field(dialog, "btnCalcMKT")).PerformClick();
            });
            DataTable minMax = fx.Run(() => (DataTable)window.minMaxTable());
            // Row 5 of the min/max table holds the MKT, here of SIM00002's temperatures inside the
            // filter.
            Assert.Equal(Mkt(1000, Temperatures(d2)), Num(minMax.Rows[5][T2]), 2);
            // The min/max grid, MKT row included, ends with its panel.
            Control grid = (Control)MainWindowFixture.Field(window, "minMaxDataGrid");
            Assert.True(fx.Run(() => grid.Bottom <= grid.Parent.Height));
            // A different energy must give a different figure, so the match above depends on the
            // value typed.
            Assert.NotEqual(Num(minMax.Rows[5][T2]), Mkt(83.144, Temperatures(d2)), 2);
        }

        [Fact]
        public void ExportToCsvWritesTheSectionsWithTheMktOfTheEnergyTyped()
        {
            string csv = Path.Combine(fx.Dir, "export.csv");
            fx.Post(window, "exportMenuItem_Click");
            // The prompt is found by its title and holds one text box and one OK button.
            Form input = fx.WaitForm(f => f.Text == "Mean Kinetic Temperature Calculation", "the activation energy prompt");
            fx.Run(() =>
            {
                MainWindowFixture.Descendants(input).OfType<TextBox>().Single().Text = "1000";
                MainWindowFixture.Descendants(input).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            // fx.Save answers the save dialog with the path, and the export then confirms with a
            // message box.
            fx.Save(csv);
            Assert.Contains("csv File Created", fx.CloseMessageBox());

            string text = File.ReadAllText(csv);
            Assert.StartsWith("Batch Name,SIMBATCH01", text);
            Assert.DoesNotContain("\0", text);
            Assert.Contains("Temperature Alarm Config", text);
            // The data rows come before the min/max rows, which repeat the time of a column's extreme.
            string reading = text.Split('\n').First(l => l.Contains("'" + Time(d1.BatchDateTime[3]) + ","));
            Assert.Equal(d1.BatchData[0][3], Num(reading.Split(new[] { "'" + Time(d1.BatchDateTime[3]) + "," }, StringSplitOptions.None)[1].Split(',')[0]), 2);
            // MKT row: header, blank, then one cell per column; SIM00002's temperature is the fifth.
            string mktLine = text.Split('\n').Single(l => l.StartsWith("MKT,"));
            // Trim strips the apostrophes around the cell before it is parsed.
            Assert.Equal(Mkt(1000, Temperatures(d2)), double.Parse(mktLine.Split(',')[4].Trim('\''), CultureInfo.CurrentCulture), 2);
            Assert.NotEqual(Mkt(83.144, Temperatures(d2)), double.Parse(mktLine.Split(',')[4].Trim('\''), CultureInfo.CurrentCulture), 2);
        }

        [Fact]
        public void PdfReportWritesTheSectionsChosenWithTheBatchNumbersAndTheFooterSet()
        {
            string pdf = Path.Combine(fx.Dir, "report.pdf");
            fx.Post(window, "PDFReportButton_Click");
            Form report = fx.WaitForm(f => f is GenerateReport, "the report dialog");

            // Header / Footer: the footer with the report information reaches the report's pages.
            fx.Run(() => report.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(report, "btnHeaderFooter")).PerformClick())));
            // The button was clicked through BeginInvoke because it opens a modal dialog, which
            // WaitForm now finds.
            Form headerFooter = fx.WaitForm(f => f is HeaderFooter, "the header/footer dialog");
            fx.Run(() =>
            {
                ((RadioButton)MainWindowFixture.Field(headerFooter, "rbtnFixedFooterWithReportGenInfo")).Checked = true;
                ((Button)MainWindowFixture.Field(headerFooter, "btnSet")).PerformClick();
            });
            fx.Run(() =>
            {
                ((TextBox)MainWindowFixture.Field(report, "txtReportTitle")).Text = "Cold Room";
                ((TextBox)MainWindowFixture.Field(report, "txtCompanyName")).Text = "Acme Labs";
                ((TextBox)MainWindowFixture.Field(report, "txtActivationEnergy")).Text = "100";
                CheckedListBox sections = (CheckedListBox)MainWindowFixture.Field(report, "lstSections");
                // Ticks every section except Alarm Report, which must then be absent from the PDF.
                for (int i = 0; i < sections.Items.Count; i++)
                    sections.SetItemChecked(i, sections.Items[i].ToString() != "Alarm Report");
                ((TextBox)MainWindowFixture.Field(report, "txtObservation")).Text = "Stayed cold";
                // Generate opens a save dialog, so the click is queued and fx.Save answers it.
                report.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(report, "btnGenerate")).PerformClick()));
            });
            fx.Save(pdf);
            Assert.Contains("Report saved to", fx.CloseMessageBox());

            // PdfText extracts the PDF's text so its layout can be checked with regular
            // expressions; \s+ spans the spaces and line breaks between cells.
            string text = Reports.ReportData.PdfText(File.ReadAllBytes(pdf));
            // The index lists each section chosen at its page, after it the title page.
            Assert.Matches(@"1\s+Summary Report\s+2\s+2\s+Data Report\s+3\s+3\s+Data Graph\s+\d+", text);
            Assert.DoesNotContain("Alarm Report", text);
            // The title page lists the batch, with its name, and the loggers.
            Assert.Matches(@"Cold Room\s+Acme Labs\s+Batch/Test Details :[^:]+: SIMOPER001[\s\S]+BATCH NAME : SIMBATCH01[\s\S]+Temperature Alarm Config", text);
            Assert.Matches(@"Data Logger Details :\s+Sr.No.\s+Serial Number\s+ID Name\s+1\s+SIM00001\s+SIMOPER001\s+2\s+SIM00002\s+SIMOPER001", text);
            // SIM00001's first reading at or after the filter start, which the report gives as the
            // starting time.
            DateTime first = d1.BatchDateTime.First(t => t >= fx.Run(() => window.getLittleMasterTableModel().filterMinDateTime));
            // The data point count is the number of SIM00001's readings inside the filter.
            Assert.Matches(@"Data Points\s+Starting Time\s+Last Record Time\s+" + Temperatures(d1).Length + @"\s+" + first.ToString("dd-MM-yyyy HH:mm:ss"), text);
            Assert.Matches(@"SIM00002\s+" + Temperatures(d2).Min().ToString("0.00") + @"\s+[^\n]*" + Temperatures(d2).Max().ToString("0.00"), text);
            Assert.Contains("SIMOPER001", text);
            Assert.Matches(d1.BatchDateTime[4].ToString("HH:mm:ss") + @"\s+" + d1.BatchData[0][4].ToString("0.00") + @"\s+" + d1.BatchData[1][4].ToString("0.00"), text);
            Assert.Contains("Stayed cold", text);
            // This footer line comes from the fixed footer with report information chosen in the
            // header/footer dialog.
            Assert.Contains("Report generated by svc_operator", text);
        }

        [Fact]
        public void GenerateHtmlReportWritesThePageWithMktAndGraph()
        {
            string html = Path.Combine(fx.Dir, "report.html");
            // From the grid's context menu.
            fx.Run(() => window.BeginInvoke((Action)(() => ((ContextMenuStrip)MainWindowFixture.Field(window, "contextMenuStrip1")).Items
                .Cast<ToolStripItem>().Single(i => i.Text == "Generate HTML Report").PerformClick())));
            // The context menu item was clicked through BeginInvoke since it opens this modal
            // dialog.
            Form form = fx.WaitForm(f => f is HTMLReport, "the HTML report dialog");
            fx.Run(() =>
            {
                ((TextBox)MainWindowFixture.Field(form, "txtBoxReportTitle")).Text = "Cold Room";
                ((TextBox)MainWindowFixture.Field(form, "txtBoxCompanyName")).Text = "Acme Labs";
                ((ComboBox)MainWindowFixture.Field(form, "cmbIsMKT")).SelectedIndex = 0;
                ((TextBox)MainWindowFixture.Field(form, "txtBoxActivationEnergy")).Text = "100";
                ((CheckBox)MainWindowFixture.Field(form, "ckbImportGraph")).Checked = true;
                // Save opens the save dialog that fx.Save answers; Report then writes the page and
                // shows the confirmation.
                form.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(form, "btnSave")).PerformClick()));
            });
            fx.Save(html);
            fx.Run(() => form.BeginInvoke((Action)(() => ((Button)MainWindowFixture.Field(form, "btnReport")).PerformClick())));
            Assert.Contains("html File Created", fx.CloseMessageBox());

            string page = File.ReadAllText(html);
            Assert.Contains("<title>Cold Room</title>", page);
            Assert.Contains("<td>SIMBATCH01", page);
            Assert.DoesNotContain("\0", page);
            // The set points of the batch's high and low alarms.
            Assert.Matches(@"<td>Temperature</td>\s*<td>35</td>\s*<td>15</td>", page);
            Assert.Matches(@"<td>Humidity</td>\s*<td>70</td>\s*<td>30</td>", page);
            Assert.Contains("<td align=\"right\">" + Time(d1.BatchDateTime[3]) + "</td>", page);
            Assert.Contains("<h2>Mean Kinetic Temperature</h2>", page);
            // The graph is written as report.png beside the page and linked by a relative path;
            // over 1000 bytes shows an image was drawn.
            Assert.Contains("<img src=\".\\report.png\"", page);
            Assert.True(new FileInfo(Path.Combine(fx.Dir, "report.png")).Length > 1000);
        }

        /// <summary>
        /// View Graph on a written file that went over range, after an altered file was refused: the
        /// graph is titled with the file shown, the OVER reading is a gap, the tables keep OVER, and
        /// Select Channels lists each channel's caption on one line.
        /// </summary>
        [Fact]
        public void ViewGraphDrawsACurvePerColumnAndLeavesOverInTheTables()
        {
            const string over = "LM000001\nTemperature (C)";
            // Opens the over-range file, then has an altered file refused, so the graph must still
            // show over.lm.
            fx.Open(fx.OverPath);
            OpenAltered();
            fx.Run(() => ((ToolStripItem)MainWindowFixture.Field(window, "viewGraphButton")).PerformClick());
            Form graph = fx.WaitForm(f => f is GraphUtilityForm, "the graph window");
            ZedGraph.ZedGraphControl chart = null;
            // Polls until the graph form's chart field is set, since it can be filled after the
            // form appears.
            MainWindowFixture.Wait(() => (chart = fx.Run(() => (ZedGraph.ZedGraphControl)MainWindowFixture.Field(graph, "chart"))) != null, "no chart");
            fx.Run(() =>
            {
                Assert.Equal("over.lm", chart.GraphPane.Title.Text);
                // Only the over-range file's curves have four points; two are expected.
                ZedGraph.CurveItem[] curves = chart.GraphPane.CurveList.Where(c => c.Points.Count == 4).ToArray();
                Assert.Equal(2, curves.Length);
                // The OVER reading is drawn as a gap, which ZedGraph marks with NaN or
                // PointPair.Missing, so the line breaks there instead of showing a number.
                Assert.True(double.IsNaN(curves[0].Points[2].Y) || curves[0].Points[2].Y == ZedGraph.PointPair.Missing);
                Assert.Equal(27.0, curves[0].Points[3].Y);
                Assert.Equal(41.0, curves[1].Points[1].Y);
            });
            fx.Post(graph, "SelectChannels");
            Form channels = fx.WaitForm(f => f.Text == "Select Channels", "Select Channels");
            fx.Run(() =>
            {
                DataGridView list = MainWindowFixture.Descendants(channels).OfType<DataGridView>().Single();
                Assert.Equal(new[] { "LM000001 OPERATOR1 Temperature (C)", "LM000001 OPERATOR1 Humidity (%RH)" },
                    list.Rows.Cast<DataGridViewRow>().Take(2).Select(r => (string)r.Cells["colCh"].Value));
                MainWindowFixture.Descendants(channels).OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
            });
            // Cancel hides the dialog; the wait ends once it is no longer visible.
            MainWindowFixture.Wait(() => fx.Run(() => !channels.Visible), "Select Channels did not close");
            fx.Run(() => graph.Close());
            // The gap exists only in the graph: row 2 of both the grid copy and the model still
            // holds the text OVER.
            Assert.Equal("OVER", Grid().Rows[2][over]);
            Assert.Equal("OVER", fx.Run(() => window.getLittleMasterTableModel().Rows[2][over]));
        }

        [Fact]
        public void PdfTwinOfTheHtmlReportWritesSectionsDataAndMkt()
        {
            string pdf = Path.Combine(fx.Dir, "twin.pdf");
            fx.Run(() =>
            {
                // Built directly on the window's thread, with its title, energy, MKT flag, footer,
                // reviewer and both tables set before print writes the file.
                LittleMasterPDFReport report = new LittleMasterPDFReport(pdf, window);
                report.setReportTitle("Cold Room");
                report.setCompanyName("Acme Labs");
                report.setMkt(100);
                report.setActivationEnergy(100);
                report.setMKT(true);
                report.isEditFooter(true);
                report.setReviewedBy("Rita");
                report.setLittleMasterTable(window.littleMasterTable());
                report.setMinMaxTable(window.minMaxTable());
                report.print();
            });
            string text = Reports.ReportData.PdfText(File.ReadAllBytes(pdf));
            foreach (string part in new[] { "Device Information", "Batch Parameters", "Alarm Set Points", "Observations", "Mean Kinetic Temperature", "Data Table", "Reviewed By : Rita" })
                Assert.Contains(part, text);
            // A reading's time must appear, so the data table section was printed.
            Assert.Contains(d1.BatchDateTime[2].ToString("HH:mm:ss"), text);
        }
    }
}
