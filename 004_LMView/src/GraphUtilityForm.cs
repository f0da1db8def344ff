/*
 * Plots batch and alarm data as a date-based line chart in a maximized window using ZedGraph, then
 * lays marker points over it and offers a ribbon of chart tools. The constructor builds only the
 * menu and panels. The chart itself is created in the Load handler after the copied tables have
 * unparseable cells replaced by "NaN", and is then formatted and given its marker curves. The
 * chart field stays null until that handler reaches getGraph successfully, so each tool checks it
 * first. Ribbon buttons change the shared GraphPane and then call AxisChange and Invalidate to
 * rescale and repaint.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Linq;
using LMView.Properties;
using ZedGraph;
using GraphicsUtility.CLASS;
using GraphicsUtility.UI;

namespace LMView
{
    public class GraphUtilityForm : Form
    {
        /// <summary>
        /// Copies of the caller's batch and alarm tables, scrubbed on load, so the caller's
        /// tables keep their OVER and UNDER text.
        /// </summary>
        private readonly DataTable batchDataTable;
        private readonly DataTable alarmDataTable;
        /// <summary>
        /// Kept as passed rather than copied, and only read by AddMarkers, which looks up its "Tag
        /// Name" and "Date And Time" columns and takes values from column index 2 onward.
        /// </summary>
        private readonly DataTable markerDataTable;
        /// <summary>
        /// Only handed on to the GraphProperties dialog.
        /// </summary>
        private readonly LittleMasterDataTable lmTableModel;

        /// <summary>
        /// Snapshots of the plot-area and whole-pane fills taken in FormatChart; while they are
        /// null, RestorePlotBackground leaves the fills alone.
        /// </summary>
        private ZedGraph.Fill savedChartFill;
        private ZedGraph.Fill savedPaneFill;

        /// <summary>
        /// Null until the Load handler gets a control back from getGraph.
        /// </summary>
        private ZedGraphControl chart;
        private Panel chartPanel;
        /// <summary>
        /// Hidden until a menu item is clicked; its contents are replaced on every click.
        /// </summary>
        private Panel ribbonPanel;

        public GraphUtilityForm(DataTable batchDataTable,
                                DataTable alarmDataTable,
                                DataTable markerDataTable,
                                LittleMasterDataTable lmTableModel)
        {
            this.batchDataTable  = batchDataTable == null ? null : batchDataTable.DefaultView.ToTable();
            this.alarmDataTable  = alarmDataTable == null ? null : alarmDataTable.DefaultView.ToTable();
            this.markerDataTable = markerDataTable;
            this.lmTableModel    = lmTableModel;

            Text = "Graph";
            WindowState   = FormWindowState.Maximized;
            StartPosition = FormStartPosition.CenterScreen;

            // Panels must exist before Load runs, because the handler adds the chart into
            // chartPanel.
            BuildLayout();

            // Building the chart in Load means failures end in the message box below instead of
            // escaping from the constructor.
            Load += GraphUtilityForm_Load;
        }

        private void GraphUtilityForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Column 0 of each table is left as it is; every later column is checked.
                ScrubNonNumericForGraph(batchDataTable, 1);
                ScrubNonNumericForGraph(alarmDataTable, 1);

                // No marker table is passed; markers are drawn separately
                GraphicsUtility.CLASS.Graph graph = new GraphicsUtility.CLASS.Graph();
                // No marker table is given here, so the only marker curves are the ones AddMarkers
                // builds from markerDataTable.
                chart = graph.getGraph(batchDataTable, alarmDataTable, null, "", GraphConstants.ChartType.LINE, false);
                chart.Dock = DockStyle.Fill;
                chartPanel.Controls.Add(chart);

                // Formatting runs before the markers so the fill snapshot is taken first;
                // AddMarkers then finishes with its own AxisChange so the scales include the
                // marker points.
                FormatChart();
                AddMarkers();
            }
            catch (Exception ex)
            {
                // The full exception text is shown. If getGraph itself threw, chart stays null and
                // every tool returns at once; a later failure leaves the chart already in the
                // panel.
                MessageBox.Show("Invalid data, cannot generate graph. [BUILD-CHECK-V2]\r\n" + ex, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// For each row, each cell from startColumn on is turned into a string and parsed first
        /// with the current culture, then with the invariant one; a cell that fails both becomes
        /// the string "NaN". For example, "OVER" fails both and is replaced. A null or DBNull cell
        /// converts to an empty string, fails, and is also replaced. A null table is ignored.
        /// </summary>
        private static void ScrubNonNumericForGraph(DataTable table, int startColumn)
        {
            if (table == null) return;

            for (int r = 0; r < table.Rows.Count; r++)
            {
                for (int c = startColumn; c < table.Columns.Count; c++)
                {
                    string raw = Convert.ToString(table.Rows[r][c]);

                    double v;
                    bool ok = double.TryParse(raw, NumberStyles.Any, CultureInfo.CurrentCulture, out v)
                           || double.TryParse(raw, NumberStyles.Any, CultureInfo.InvariantCulture, out v);

                    if (!ok)
                        table.Rows[r][c] = "NaN";
                }
            }

            // Commits the replacements so the rows no longer carry pending edits.
            table.AcceptChanges();
        }

        private void BuildLayout()
        {
            MenuStrip topMenu = new MenuStrip();
            topMenu.BackColor = Color.FromArgb(72, 72, 72);
            topMenu.ForeColor = Color.White;

            ToolStripMenuItem graphUtilityItem = new ToolStripMenuItem("Graph Utility");
            ToolStripMenuItem zoomItem = new ToolStripMenuItem("Zoom Option");

            // Each click rebuilds the ribbon from scratch rather than toggling a stored one.
            graphUtilityItem.Click += (sender, args) => ShowGraphUtilityRibbon();
            zoomItem.Click += (sender, args) => ShowZoomRibbon();

            topMenu.Items.Add(graphUtilityItem);
            topMenu.Items.Add(zoomItem);
            MainMenuStrip = topMenu;

            ribbonPanel = new Panel();
            ribbonPanel.Dock = DockStyle.Top;
            // Tall enough for the 82-pixel buttons made by CreateButton.
            ribbonPanel.Height = 98;
            ribbonPanel.BackColor = Color.FromArgb(210, 215, 221);
            ribbonPanel.Visible = false;

            chartPanel = new Panel();
            chartPanel.Dock = DockStyle.Fill;

            // Docking is laid out from the last-added control backwards, so the menu takes the top
            // edge, the ribbon sits below it and the chart panel fills the rest. Adding them in a
            // different order changes which control gets the space first.
            Controls.Add(chartPanel);
            Controls.Add(ribbonPanel);
            Controls.Add(topMenu);
        }

        private void ShowGraphUtilityRibbon()
        {
            // Removes whichever ribbon was shown before, so the Graph Utility and Zoom buttons
            // never appear together.
            ribbonPanel.Controls.Clear();
            ribbonPanel.Visible = true;

            ToolStrip ribbon = CreateRibbonToolStrip();
            ribbon.Items.Add(CreateButton("Save", Resources.Save, SaveGraph));
            ribbon.Items.Add(CreateButton("Print", Resources.Printer, PrintGraph));
            ribbon.Items.Add(CreateButton("Transfer Axis", Resources.graphType, TransferAxis));
            ribbon.Items.Add(CreateButton("Select Channels", Resources.Graph, SelectChannels));
            ribbon.Items.Add(CreateButton("Graph Properties", Resources.Properties, GraphProperties));
            ribbon.Items.Add(CreateButton("Exit", Resources.Exit, (s, e) => Close()));

            ribbonPanel.Controls.Add(ribbon);
            ribbonPanel.BringToFront();
        }

        private void ShowZoomRibbon()
        {
            ribbonPanel.Controls.Clear();
            ribbonPanel.Visible = true;

            ToolStrip ribbon = CreateRibbonToolStrip();

            // A factor of 0.5 halves the visible range (zoom in); the 2.0 buttons below double it
            // (zoom out).
            ribbon.Items.Add(CreateButton("Both Axis", Resources.Zoom_in, (s, e) => Zoom(0.5, true, true)));
            ribbon.Items.Add(CreateButton("X Axis", Resources.Zoom_in, (s, e) => Zoom(0.5, true, false)));
            ribbon.Items.Add(CreateButton("Y Axis", Resources.Zoom_in, (s, e) => Zoom(0.5, false, true)));

            ribbon.Items.Add(new ToolStripSeparator());

            ribbon.Items.Add(CreateButton("Both Axis", Resources.Zoom_out, (s, e) => Zoom(2.0, true, true)));
            ribbon.Items.Add(CreateButton("X Axis", Resources.Zoom_out, (s, e) => Zoom(2.0, true, false)));
            ribbon.Items.Add(CreateButton("Y Axis", Resources.Zoom_out, (s, e) => Zoom(2.0, false, true)));

            ribbonPanel.Controls.Add(ribbon);
            ribbonPanel.BringToFront();
        }

        private ToolStrip CreateRibbonToolStrip()
        {
            ToolStrip ribbon = new ToolStrip();
            ribbon.Dock = DockStyle.Fill;
            ribbon.GripStyle = ToolStripGripStyle.Hidden;
            // Icons are scaled to 42 by 42 pixels inside the fixed-size buttons.
            ribbon.ImageScalingSize = new Size(42, 42);
            ribbon.BackColor = ribbonPanel.BackColor;
            return ribbon;
        }

        private ToolStripButton CreateButton(string text, Image image, EventHandler clickHandler)
        {
            ToolStripButton button = new ToolStripButton(text, image);
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            // AutoSize must be off for the fixed width and height below to take effect.
            button.AutoSize = false;
            button.Width = 104;
            button.Height = 82;
            button.Click += clickHandler;
            return button;
        }

        /// <summary>
        /// Returns a copy of the marker table's columns without any rows, or null when there is no
        /// marker table.
        /// </summary>
        private DataTable GetEmptyMarkerTable()
        {
            return markerDataTable == null ? null : markerDataTable.Clone();
        }

        private void FormatChart()
        {
            if (chart == null) return;
            GraphPane pane = chart.GraphPane;
            pane.Title.Text = Text;

            // X values are ZedGraph date numbers, shown day-month-year with the time and turned
            // upright so long labels don't overlap.
            pane.XAxis.Type = AxisType.Date;
            pane.XAxis.Title.Text = "Date And Time";
            pane.XAxis.Scale.Format = "dd-MM-yyyy HH:mm";
            pane.XAxis.Scale.FontSpec.Angle = 90;
            pane.XAxis.Scale.FontSpec.Size = 8;

            if (pane.YAxis.Title != null)
                pane.YAxis.Title.Text = "";

            // Clones are stored so that later changes to the live fills don't alter the snapshot.
            savedChartFill = pane.Chart.Fill.Clone();
            savedPaneFill = pane.Fill.Clone();

            // AxisChange recomputes the scale ranges from the curve data; Invalidate makes the
            // control repaint.
            chart.AxisChange();
            chart.Invalidate();
        }

        private void RestorePlotBackground()
        {
            if (chart == null) return;

            GraphPane pane = chart.GraphPane;

            if (savedChartFill != null)
                pane.Chart.Fill = savedChartFill.Clone();

            if (savedPaneFill != null)
                pane.Fill = savedPaneFill.Clone();

            chart.AxisChange();
            chart.Invalidate();
        }

        private void AddMarkers()
        {
            if (chart == null || markerDataTable == null) return;

            GraphPane pane = chart.GraphPane;

            // three series
            PointPairList alarmSetList = new PointPairList();    // Temp Alarm set
            PointPairList alarmResetList = new PointPairList();  // Temp Alarm reset
            PointPairList manualList = new PointPairList();      // Manual Tag

            // A row is skipped when its tag is blank, its time doesn't match
            // Constants.DATE_AND_TIME_FORMAT exactly, or none of its value columns parses.
            foreach (DataRow row in markerDataTable.Rows)
            {
                string tag = Convert.ToString(row["Tag Name"]);
                if (string.IsNullOrWhiteSpace(tag)) continue;

                DateTime dt;
                if (!DateTime.TryParseExact(Convert.ToString(row["Date And Time"]),
                    Constants.DATE_AND_TIME_FORMAT, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out dt))
                {
                    continue;
                }

                double yVal = 0.0;
                bool found = false;
                // The Y value is the first column from index 2 on that parses as an invariant
                // number. For example, cells "", "23.4", "25.0" give 23.4.
                for (int c = 2; c < markerDataTable.Columns.Count; c++)
                {
                    if (double.TryParse(Convert.ToString(row[c]), NumberStyles.Float,
                        CultureInfo.InvariantCulture, out yVal))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) continue;

                // The XDate number matches the Date-type X axis set in FormatChart, so markers
                // line up with the data curves.
                double xVal = new ZedGraph.XDate(dt);

                string tagUpper = tag.Trim().ToUpper();

                // The tag is trimmed and upper-cased first, so "a3" counts as a set marker and
                // "B12" as a reset marker. "AB" and a lone "A" fail the letter-then-digit test and
                // fall through to manual tags.
                if (tagUpper.Length >= 2 && tagUpper[0] == 'A' && char.IsDigit(tagUpper[1]))
                {
                    // "A1 to A4" style tags -> Temp Alarm set
                    alarmSetList.Add(xVal, yVal);
                }
                else if (tagUpper.Length >= 2 && tagUpper[0] == 'B' && char.IsDigit(tagUpper[1]))
                {
                    // "B1 to B4" style tags -> Temp Alarm reset
                    alarmResetList.Add(xVal, yVal);
                }
                else
                {
                    // everything else -> Manual Tag
                    manualList.Add(xVal, yVal);
                }
            }

            // Empty lists are skipped by AddMarkerCurve, so no legend entry appears for a group
            // with no points.
            AddMarkerCurve(pane, "Temp Alarm set", alarmSetList,   Color.Blue);
            AddMarkerCurve(pane, "Temp Alarm Reset", alarmResetList, Color.Green);
            AddMarkerCurve(pane, "Manual Tag",      manualList,     Color.Black);

            chart.AxisChange();
            chart.Invalidate();
        }

        private void AddMarkerCurve(GraphPane pane, string name, PointPairList pts, Color color)
        {
            if (pts == null || pts.Count == 0) return;

            // Hidden lines and filled diamonds draw each point as a separate marker with no
            // connecting line.
            LineItem curve = pane.AddCurve(name, pts, color, SymbolType.Diamond);
            curve.Line.IsVisible = false;
            curve.Symbol.Fill = new Fill(color);
            curve.Symbol.Size = 7f;
        }

        private void SaveGraph(object sender, EventArgs e)
        {
            if (chart == null) return;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;

                // FilterIndex counts from 1; index 1 keeps PNG. The format follows the chosen
                // filter, not the file name, so picking Jpeg saves JPEG data even under a .png
                // name.
                System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                if (dlg.FilterIndex == 2) format = System.Drawing.Imaging.ImageFormat.Gif;
                else if (dlg.FilterIndex == 3) format = System.Drawing.Imaging.ImageFormat.Jpeg;
                else if (dlg.FilterIndex == 4) format = System.Drawing.Imaging.ImageFormat.Tiff;
                else if (dlg.FilterIndex == 5) format = System.Drawing.Imaging.ImageFormat.Bmp;

                // GetImage renders the current chart to a bitmap, which the using block disposes
                // once it is saved.
                using (Image image = chart.GetImage())
                {
                    image.Save(dlg.FileName, format);
                }
            }
        }

        private void PrintGraph(object sender, EventArgs e)
        {
            if (chart == null) return;

            System.Drawing.Printing.PrintDocument doc = chart.PrintDocument;
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = doc;
                // Printing happens only when the dialog is confirmed; it uses the settings chosen
                // in the dialog.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    doc.Print();
            }
        }

        private void TransferAxis(object sender, EventArgs e)
        {
            // The ribbon is hidden even when the method returns early below.
            ribbonPanel.Visible = false;

            if (chart == null || chart.GraphPane.CurveList.Count == 0) return;

            Form dialog = new Form();
            dialog.Text = "Transfer Axis";
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;

            DataGridView grid = new DataGridView();
            grid.Location = new Point(12, 12);
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.ColumnHeadersHeight = 28;
            grid.RowTemplate.Height = 30;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;

            DataGridViewTextBoxColumn colCh = new DataGridViewTextBoxColumn();
            colCh.HeaderText = "Channels";
            colCh.Name = "colCh";
            colCh.ReadOnly = true;
            colCh.FillWeight = 150;

            DataGridViewCheckBoxColumn colY2 = new DataGridViewCheckBoxColumn();
            colY2.HeaderText = "Y2 Axis";
            colY2.Name = "colY2";
            colY2.FillWeight = 90;
            colY2.TrueValue = true;
            colY2.FalseValue = false;

            grid.Columns.Add(colCh);
            grid.Columns.Add(colY2);

            foreach (CurveItem curve in chart.GraphPane.CurveList)
            {
                int rowIndex = grid.Rows.Add();
                // Line breaks in curve labels become spaces so each channel fits on one grid line.
                grid.Rows[rowIndex].Cells["colCh"].Value = curve.Label.Text.Replace("\n", " ");
                grid.Rows[rowIndex].Cells["colY2"].Value = curve.IsY2Axis;
                // The row keeps the curve itself, so the OK pass writes back without matching
                // labels.
                grid.Rows[rowIndex].Tag = curve;
            }

            // Height is 30 pixels for the header plus 30 per curve plus 4; three curves give 124
            // pixels.
            grid.Size = new Size(320, (30 + grid.Rows.Count * 30) + 4);

            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;

            int buttonTop = grid.Bottom + 10;
            btnOk.Location = new Point(grid.Left, buttonTop);
            btnCancel.Location = new Point(grid.Left + 170, buttonTop);

            dialog.Controls.Add(grid);
            dialog.Controls.Add(btnOk);
            dialog.Controls.Add(btnCancel);
            dialog.AcceptButton = btnOk;
            dialog.CancelButton = btnCancel;
            dialog.ClientSize = new Size(grid.Right + 12, buttonTop + 34);

            grid.EndEdit();
            // EndEdit is called again after the dialog closes so a checkbox still in edit mode
            // counts its last click.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                grid.EndEdit();

                GraphPane pane = chart.GraphPane;
                bool anyY2 = false;

                foreach (DataGridViewRow row in grid.Rows)
                {
                    CurveItem curve = row.Tag as CurveItem;
                    if (curve == null)
                        continue;

                    // A null cell counts as unchecked.
                    bool y2 = row.Cells["colY2"].Value != null && Convert.ToBoolean(row.Cells["colY2"].Value);
                    curve.IsY2Axis = y2;
                    // Index 0 puts the curve on the first axis of whichever side it now uses.
                    curve.YAxisIndex = 0;

                    if (y2)
                        anyY2 = true;
                }

                // The Y2 axis is shown only while at least one curve is assigned to it; Cancel
                // leaves every curve as it was.
                pane.Y2Axis.IsVisible = anyY2;
                
                chart.AxisChange();
                chart.Invalidate();
            }
        }


            /// <summary>
            /// Shows the same kind of dialog as TransferAxis, with the checkbox turning each
            /// curve's visibility on or off instead of choosing its axis.
            /// </summary>
            private void SelectChannels(object sender, EventArgs e)
        {
            ribbonPanel.Visible = false;

            if (chart == null || chart.GraphPane.CurveList.Count == 0) return;

            Form dialog = new Form();
            dialog.Text = "Select Channels";
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;

            DataGridView grid = new DataGridView();
            grid.Location = new Point(12, 12);
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.ColumnHeadersHeight = 28;
            grid.RowTemplate.Height = 30;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;

            DataGridViewTextBoxColumn colCh = new DataGridViewTextBoxColumn();
            colCh.HeaderText = "Channels";
            colCh.Name = "colCh";
            colCh.ReadOnly = true;
            colCh.FillWeight = 140;

            DataGridViewCheckBoxColumn colOn = new DataGridViewCheckBoxColumn();
            colOn.HeaderText = "On / Off";
            colOn.Name = "colOn";
            colOn.FillWeight = 80;
            colOn.TrueValue = true;
            colOn.FalseValue = false;

            grid.Columns.Add(colCh);
            grid.Columns.Add(colOn);

            foreach (CurveItem curve in chart.GraphPane.CurveList)
            {
                int rowIndex = grid.Rows.Add();
                grid.Rows[rowIndex].Cells["colCh"].Value = curve.Label.Text.Replace("\n", " ");
                grid.Rows[rowIndex].Cells["colOn"].Value = curve.IsVisible;
                grid.Rows[rowIndex].Tag = curve;

            }

            // Same height rule as TransferAxis: 30 for the header, 30 per curve, plus 4.
            grid.Size = new Size(300, (30 + grid.Rows.Count * 30) + 4);

            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;

            int buttonTop = grid.Bottom + 10;

            btnOk.Location = new Point(grid.Left, buttonTop);
            btnCancel.Location = new Point(grid.Left + 160, buttonTop);

            dialog.Controls.Add(grid);
            dialog.Controls.Add(btnOk);
            dialog.Controls.Add(btnCancel);
            dialog.AcceptButton = btnOk;
            dialog.CancelButton = btnCancel;
            dialog.ClientSize = new Size(grid.Right + 12, buttonTop + 34);

            grid.EndEdit();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                grid.EndEdit();

                foreach (DataGridViewRow row in grid.Rows)
                {
                    CurveItem curve = row.Tag as CurveItem;
                    if (curve == null)
                        continue;

                    // A null cell counts as off, hiding the curve.
                    bool on = row.Cells["colOn"].Value != null && Convert.ToBoolean(row.Cells["colOn"].Value);
                    curve.IsVisible = on;
                    
                }

                chart.AxisChange();
                chart.Invalidate();
            }
        }

        private void GraphProperties(object sender, EventArgs e)
        {
            if (chart == null) return;

            ribbonPanel.Visible = false;

            // Opens modally and edits the live chart and pane directly; lmTableModel is passed
            // through unchanged.
            GraphProperties props = new GraphProperties(chart, chart.GraphPane, lmTableModel);
            props.StartPosition = FormStartPosition.CenterParent;
            props.ShowDialog(this);

            // Runs after the dialog closes, so any fill the dialog left on the pane or plot area
            // is replaced by the snapshot from FormatChart.
            RestorePlotBackground();
        }

        /// <summary>
        /// Only the primary Y axis is zoomed; the Y2 axis keeps its range.
        /// </summary>
        private void Zoom(double factor, bool xAxis, bool yAxis)
        {
            if (chart == null) return;

            Scale xScale = chart.GraphPane.XAxis.Scale;
            Scale yScale = chart.GraphPane.YAxis.Scale;

            if (xAxis) ZoomScale(xScale, factor);
            if (yAxis) ZoomScale(yScale, factor);

            chart.AxisChange();
            chart.Invalidate();
        }

        /// <summary>
        /// Keeps the centre and scales the span. With Min 0 and Max 100, factor 0.5 gives 25 to 75
        /// and factor 2.0 gives -50 to 150. On the date axis the same arithmetic works in date
        /// units. Assigning Min and Max turns off ZedGraph's automatic range for this scale, so the
        /// next AxisChange keeps the new limits.
        /// </summary>
        private void ZoomScale(Scale scale, double factor)
        {
            double center = (scale.Min + scale.Max) / 2.0;
            double halfRange = ((scale.Max - scale.Min) * factor) / 2.0;
            scale.Min = center - halfRange;
            scale.Max = center + halfRange;
        }
    }
}
