/*
 * Tests build ZedGraph charts with GraphicsUtility's getGraph builder and its forms, feeding them
 * DataTables from Readings and Alarms. They then check the curves, axis labels, scales, colours
 * and rendered pixels. Ribbon buttons open their dialogs modally, so WhenShown arms a WinForms
 * timer before the click and answers the dialog from inside its modal loop. Find locates ribbon
 * buttons by their text, and Field reads private controls by reflection. Tests that depend on
 * culture switch the thread culture and restore it in finally.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GraphicsUtility.UI;
using Xunit;
using ZedGraph;

namespace LMView.Tests.Graphics
{
    /// <summary>
    /// Charts of GraphicsUtility drawn headless (under Xvfb): the getGraph builder, the
    /// GraphProperties dialog and the UI.Graph ribbon form.
    /// </summary>
    [Collection("Graphics")]
    public class GraphTests
    {
        /// <summary>
        /// These are the colours the tests expect on the Ch 1 and Ch 2 curves; the pixel checks and
        /// the colour assertions in GraphProperties rely on them.
        /// </summary>
        private static readonly Color Channel1 = Color.FromArgb(0, 0, 255);
        private static readonly Color Channel2 = Color.FromArgb(255, 0, 0);

        /// <summary>
        /// Readings as LMView holds them: text "dd-MM-yyyy HH:mm:ss" in column 0 (day 5, so a
        /// month-first parse would fail), one text column per channel.
        /// </summary>
        private static DataTable Readings()
        {
            DataTable data = new DataTable();
            data.Columns.Add("Date And Time");
            data.Columns.Add("Ch 1");
            data.Columns.Add("Ch 2");
            // Five rows run from 10:00 to 10:04, with Ch 1 going 20 to 24 and Ch 2 going 50.5 to
            // 54.5, so row 4 of Ch 2 is the 54.5 that the line chart test checks.
            for (int i = 0; i < 5; i++)
            {
                // Building "10:0" + i gives valid minutes only while i stays below 10.
                // InvariantCulture keeps the dot in "50.5" whatever the thread culture is.
                data.Rows.Add("05-01-2024 10:0" + i + ":00", (20 + i).ToString(CultureInfo.InvariantCulture), (50.5 + i).ToString(CultureInfo.InvariantCulture));
            }
            return data;
        }

        /// <summary>Row 0 low limits, row 1 high limits, one column per channel.</summary>
        private static DataTable Alarms(params double[][] rows)
        {
            DataTable alarm = new DataTable();
            alarm.Columns.Add("Ch 1", typeof(double));
            alarm.Columns.Add("Ch 2", typeof(double));
            // Each row needs at least two values, row[0] for Ch 1 and row[1] for Ch 2. For
            // example, Alarms({10,0},{15,0}) gives Ch 1 a low limit of 10 and a high limit of 15,
            // and gives Ch 2 zero for both.
            foreach (double[] row in rows)
            {
                alarm.Rows.Add(row[0], row[1]);
            }
            return alarm;
        }

        private static T Field<T>(object owner, string name)
        {
            // Only fields declared on the runtime type are found. An unknown name makes GetField
            // return null, and GetValue then throws.
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Every pixel is checked with GetPixel until the first exact ARGB match, which is up to
        /// 280,000 calls for a 700×400 image.
        /// </summary>
        private static bool HasColor(Bitmap image, Color color)
        {
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                    if (image.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void LineChartDrawsCurvesAlarmBandAndMarkersInAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US reads "05-01-2024" month first as May 1, so the assertion on January 5 below
            // only passes if the builder parses day first.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                DataTable marker = new DataTable();
                marker.Columns.Add("Date And Time");
                marker.Columns.Add("Ch 1");
                marker.Columns.Add("Ch 2");
                // This single marker row has 22 for Ch 1 at 10:02 and an empty Ch 2 cell; the test
                // expects it to become one extra curve labelled "Tag" with diamond symbols.
                marker.Rows.Add("05-01-2024 10:02:00", "22", "");

                // Ch 2's limits are both 0 here, and only one LineObj is expected in GraphObjList.
                ZedGraphControl chart = new GraphicsUtility.CLASS.Graph().getGraph(Readings(), Alarms(new[] { 10.0, 0.0 }, new[] { 15.0, 0.0 }), marker, "Batch", GraphConstants.ChartType.LineChart, true);
                chart.Size = new Size(700, 400);
                GraphPane pane = chart.GraphPane;

                Assert.Equal("Batch", pane.Title.Text);
                Assert.Equal(new[] { "Ch 1", "Ch 2", "Tag" }, pane.CurveList.Select(c => c.Label.Text).ToArray());
                // XLDate is a day count stored as a double, so the comparison uses six decimal
                // places.
                Assert.Equal(new XDate(2024, 1, 5, 10, 0, 0).XLDate, pane.CurveList[0].Points[0].X, 6);
                Assert.Equal(54.5, pane.CurveList[1].Points[4].Y);
                Assert.Equal(SymbolType.Diamond, ((LineItem)pane.CurveList[2]).Symbol.Type);
                Assert.Single(pane.GraphObjList.OfType<LineObj>());

                // The alarm band of channel 1 (10 to 15) is drawn darker than the plot around it.
                Bitmap image = (Bitmap)chart.GetImage();
                Assert.True(HasColor(image, Channel1) && HasColor(image, Channel2));
                // 10:03:30 falls between two readings, 12.5 is the middle of Ch 1's 10 to 15 band,
                // and 35 lies between the two curves, clear of both. GeneralTransform maps these
                // scale values to pixels of the image rendered at 700×400.
                double x = new XDate(2024, 1, 5, 10, 3, 30).XLDate;
                PointF inBand = pane.GeneralTransform(x, 12.5, CoordType.AxisXYScale);
                PointF outside = pane.GeneralTransform(x, 35, CoordType.AxisXYScale);
                // The red component inside the band must be at least 16 lower than it is outside.
                Assert.True(image.GetPixel((int)inBand.X, (int)inBand.Y).R + 15 < image.GetPixel((int)outside.X, (int)outside.Y).R);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MultipleGraphIsDrawnAsLines()
        {
            // Here the marker table is null and the title is empty.
            ZedGraphControl chart = new GraphicsUtility.CLASS.Graph().getGraph(Readings(), Alarms(new[] { 10.0, 40.0 }, new[] { 30.0, 60.0 }), null, "", GraphConstants.ChartType.MULTIPLE_GRAPH, false);
            Assert.Equal(2, chart.GraphPane.CurveList.OfType<LineItem>().Count());
        }

        [Fact]
        public void BarChartShowsLastReadingPerChannel()
        {
            DataTable data = new DataTable();
            data.Columns.Add("Date And Time", typeof(DateTime));
            data.Columns.Add("Ch 1", typeof(double));
            data.Columns.Add("Ch 2", typeof(double));
            // These columns are typed DateTime and double rather than text. The last row, 25 and
            // 61, is what the bars are expected to show.
            data.Rows.Add(new DateTime(2024, 1, 13), 21.0, 40.0);
            data.Rows.Add(new DateTime(2024, 1, 14), 25.0, 61.0);

            ZedGraphControl chart = new GraphicsUtility.CLASS.Graph().getGraph(data, Alarms(new[] { 10.0, 40.0 }, new[] { 30.0, 60.0 }), "Now", GraphConstants.ChartType.BarChart);
            chart.Size = new Size(500, 400);
            BarItem bars = (BarItem)chart.GraphPane.CurveList.Single();

            Assert.Equal(new[] { 25.0, 61.0 }, Enumerable.Range(0, bars.Points.Count).Select(i => bars.Points[i].Y).ToArray());
            Assert.Equal(new[] { "Ch 1", "Ch 2" }, chart.GraphPane.XAxis.Scale.TextLabels);
            Assert.True(HasColor((Bitmap)chart.GetImage(), Color.FromArgb(200, 149, 210)));

            // On the ribbon form, a channel turned off stays off when the dialog is then cancelled.
            using (GraphicsUtility.UI.Graph form = new GraphicsUtility.UI.Graph(data, Alarms(new[] { 10.0, 40.0 }, new[] { 30.0, 60.0 }), "Now", GraphConstants.ChartType.BarChart, false))
            {
                form.Show();
                Application.DoEvents();
                GraphPane pane = Field<ZedGraphControl>(form, "chartControl").GraphPane;
                // WhenShown has to be armed before the click, because PerformClick does not return
                // until the modal dialog closes.
                WhenShown<SelectChannels>(ToggleFirstRowAndConfirm);
                Find<Button>(form, "Select Channels").PerformClick();
                // Opening the dialog a second time and cancelling it must leave Ch 1 removed, so
                // only Ch 2 remains, with its single bar at 61.
                WhenShown<SelectChannels>(dialog => ((Button)dialog.CancelButton).PerformClick());
                Find<Button>(form, "Select Channels").PerformClick();
                Assert.Equal(new[] { "Ch 2" }, pane.XAxis.Scale.TextLabels);
                Assert.Equal(61.0, pane.CurveList["Channels"].Points[0].Y);
                Assert.Equal(1, pane.CurveList["Channels"].Points.Count);
            }
        }

        [Fact]
        public void GraphPropertiesAppliesTitleRangeAndSeriesColour()
        {
            // A comma-decimal locale: the range boxes still take "." as the decimal separator.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal separator, yet "-10.5" typed below must still
            // become -10.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ApplyTitleRangeAndSeriesColour();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void ApplyTitleRangeAndSeriesColour()
        {
            ZedGraphControl chart = new GraphicsUtility.CLASS.Graph().getGraph(Readings(), Alarms(new[] { 10.0, 40.0 }, new[] { 30.0, 60.0 }), "Batch", GraphConstants.ChartType.LineChart);
            GraphPane pane = chart.GraphPane;

            // The DataTable constructor, as GraphUtilityForm opens it.
            using (GraphProperties form = new GraphProperties(chart, pane, Readings()))
            {
                form.Show();
                Application.DoEvents();
                Field<TextBox>(form, "textBoxTitleText").Text = "Freezer 3";
                Field<CheckBox>(form, "ckbAutoAdjustRangeY").Checked = false;
                Field<TextBox>(form, "textBoxMiniRangeY").Text = "-10.5";
                Field<TextBox>(form, "textBoxMaxiRangeY").Text = "80";
                // The test expects the OK handler to copy this box's back colour onto the Ch 2
                // curve while Ch 1 keeps Channel1.
                Field<TextBox[]>(form, "arrTextBoxSeries")[1].BackColor = Color.Green;
                Field<Button>(form, "btnOK").PerformClick();
            }

            Assert.Equal("Freezer 3", pane.Title.Text);
            Assert.Equal(-10.5, pane.YAxis.Scale.Min);
            Assert.Equal(80, pane.YAxis.Scale.Max);
            Assert.Equal(Color.Green, pane.CurveList["Ch 2"].Color);
            Assert.Equal(Channel1, pane.CurveList["Ch 1"].Color);
        }

        /// <summary>Acts on the dialog of type T as soon as it is shown, from within its modal loop.</summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            // A Forms timer ticks on this thread's message queue, which the dialog's modal loop
            // keeps pumping, so the tick can find the dialog once it is shown.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.Cast<Form>().OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // The timer is stopped before act runs, so a later tick cannot act on the same
                // dialog a second time while act is still running.
                timer.Stop();
                act(dialog);
            };
            timer.Start();
        }

        /// <summary>Unchecks the first row of a check-list dialog and confirms it.</summary>
        private static void ToggleFirstRowAndConfirm(Form dialog)
        {
            DataGridView grid = dialog.Controls.OfType<DataGridView>().Single();
            // Column 1 holds the row's bool check state, and the cast throws if the cell is null.
            grid.Rows[0].Cells[1].Value = !(bool)grid.Rows[0].Cells[1].Value;
            dialog.AcceptButton.PerformClick();
        }

        /// <summary>The first visible control of type T with the given text, depth first.</summary>
        private static T Find<T>(Control root, string text) where T : Control
        {
            // The search is depth first and returns the first match. Children of a control that
            // does not match are still searched, but Visible is false for any control whose parent
            // is hidden.
            foreach (Control child in root.Controls)
            {
                if (child is T && child.Text == text && child.Visible) return (T)child;
                T found = Find<T>(child, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void RibbonFormSelectsChannelsTransfersAxisAndZooms()
        {
            using (GraphicsUtility.UI.Graph form = new GraphicsUtility.UI.Graph(Readings(), Alarms(new[] { 10.0, 40.0 }, new[] { 30.0, 60.0 }), "Batch", GraphConstants.ChartType.LineChart, false))
            {
                form.Show();
                Application.DoEvents();
                GraphPane pane = Field<ZedGraphControl>(form, "chartControl").GraphPane;
                Assert.Equal(2, pane.CurveList.Count);

                // Toggling the first row, Ch 1, moves that channel onto the Y2 axis and makes the
                // Y2 axis visible.
                WhenShown<TransferAxis>(ToggleFirstRowAndConfirm);
                Find<Button>(form, "Transfer Axis").PerformClick();
                Assert.True(pane.CurveList["Ch 1"].IsY2Axis);
                Assert.True(pane.Y2Axis.IsVisible);

                // Unchecking Ch 1 here leaves only Ch 2 plotted.
                WhenShown<SelectChannels>(ToggleFirstRowAndConfirm);
                Find<Button>(form, "Select Channels").PerformClick();
                Assert.Equal(new[] { "Ch 2" }, pane.CurveList.Select(c => c.Label.Text).ToArray());

                // The text must match exactly, including the mnemonic '&'. DoEvents handles the
                // messages from the click before the Zoom In controls are searched.
                Find<Button>(form, "Zoom &Option").PerformClick();
                Application.DoEvents();
                double width = pane.XAxis.Scale.Max - pane.XAxis.Scale.Min;
                // Zooming in on both axes is expected to halve the X range, which is compared to
                // six decimal places.
                Find<Button>(Find<Control>(form, "Zoom In"), "Both Axis").PerformClick();
                Assert.Equal(width / 2, pane.XAxis.Scale.Max - pane.XAxis.Scale.Min, 6);
            }
        }
    }
}
