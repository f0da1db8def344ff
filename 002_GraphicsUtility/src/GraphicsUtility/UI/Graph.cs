/*
 * Shows a borderless, full-screen window that plots a DataTable as a ZedGraph line or bar chart,
 * with a DotNetBar ribbon for saving, printing, zooming, axis transfer, channel selection and
 * alarms. The constructor only stores the tables, title, chart type and online flag. The Load
 * handler builds the chart control, the LineChart or BarChart wrapper and the pane styling. Chart
 * actions check chartType, forward to whichever wrapper exists, then refresh the control.
 * channelOnOff holds one flag per channel column and is shared by channel selection and the alarm
 * menu, whose entry i maps to zero-based channel i - 1.
 */
using GraphicsUtility.CLASS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

namespace GraphicsUtility.UI
{
    public partial class Graph : Form
    {
        #region Fields

        /// <summary>
        /// Created in Graph_Load, docked into graphPanel, and used as the target for image export,
        /// printing and every Refresh after a chart change.
        /// </summary>
        private ZedGraphControl chartControl;
        /// <summary>
        /// The ZedGraph pane of chartControl, read after the chart wrapper is built; all styling
        /// and the alarm clearing in editAlarmOnItems act on it.
        /// </summary>
        private GraphPane chartArea;
        private MasterPane masterPane;
        private DataTable dataDataTable;
        private DataTable alarmDataTable;
        /// <summary>
        /// Optional; null when the five-argument constructor is used, which selects the LineChart
        /// constructor without markers and changes the legend sizing rule.
        /// </summary>
        private DataTable markerDataTable;
        /// <summary>
        /// Only the wrapper matching chartType is created in Graph_Load and the other stays null,
        /// so each use sits behind a chartType check.
        /// </summary>
        private LineChart lineChart;
        private BarChart barChart;

        private string graphTitle;
        private GraphConstants.ChartType chartType;
        /// <summary>
        /// Only decides whether the Transfer Axis button is enabled: disabled when online, enabled
        /// otherwise.
        /// </summary>
        private bool graphOnline;
        /// <summary>
        /// One flag per channel, indexed by data column index minus one, with true meaning shown;
        /// replaced wholesale by the wrapper's selectChannels result.
        /// </summary>
        private BitArray channelOnOff;

        #endregion

        #region DotNetBar Fields

        private IContainer components;
        private DevComponents.DotNetBar.PanelEx panelEx;
        private DevComponents.DotNetBar.RibbonBar ribbonBar4;
        private DevComponents.DotNetBar.RibbonBar zoomInRibbonBar;
        private DevComponents.DotNetBar.ButtonItem bothAxisZoomInButtonItem;
        private DevComponents.DotNetBar.ButtonItem xAxisZoomInButtonItem;
        private DevComponents.DotNetBar.RibbonBar ribbonBar2;
        private DevComponents.DotNetBar.ButtonItem saveTSButton;
        private DevComponents.DotNetBar.ButtonItem printTSButton;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private DevComponents.DotNetBar.ComboBoxItem comboBoxItem1;
        private DevComponents.DotNetBar.RibbonControl ribbonControl;
        private DevComponents.DotNetBar.RibbonPanel zoomOptionRibbonPanel;
        private DevComponents.DotNetBar.RibbonPanel graphUtilityRibbonPanel;
        private DevComponents.DotNetBar.RibbonTabItem graphUtilityRibbonTabItem;
        private DevComponents.DotNetBar.RibbonTabItem zoomOptionRibbonTabItem;
        private DevComponents.DotNetBar.RibbonBar zoomOutRibbonBar;
        private DevComponents.DotNetBar.ButtonItem bothAxisZoomOutButtonItem;
        private DevComponents.DotNetBar.ButtonItem xAxisZoomOutButtonItem;
        private DevComponents.DotNetBar.ButtonItem yAxisZoomInButtonItem;
        private DevComponents.DotNetBar.ButtonItem yAxisZoomOutButtonItem;
        private DevComponents.DotNetBar.ButtonItem transferAxisTSButton;
        private TableLayoutPanel tableLayoutPanel1;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanel1;
        private DevComponents.DotNetBar.PanelEx graphPanel;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.DotNetBar.ButtonItem alarmTSButtonItem;
        private DevComponents.DotNetBar.ButtonItem selectChannelsTSButtonItem;
        private DevComponents.DotNetBar.RibbonBar ribbonBar1;
        private DevComponents.DotNetBar.ButtonItem propertiesTSButton;
        private DevComponents.DotNetBar.ButtonItem exitTSButton;

        #endregion

        /// <summary>
        /// Chains to the full constructor with a null marker table.
        /// </summary>
        public Graph(DataTable dataDataTable, DataTable alarmDataTable, string graphTitle, GraphConstants.ChartType chartType, bool online) : this(dataDataTable, alarmDataTable, null, graphTitle, chartType, online)
        {
        }

        /// <summary>
        /// The data table must have at least one column, because channelOnOff is sized
        /// Columns.Count - 1 and BitArray rejects a negative length.
        /// </summary>
        public Graph(DataTable dataDataTable, DataTable alarmDataTable, DataTable markerDataTable, string graphTitle, GraphConstants.ChartType chartType, bool online)
        {
            InitializeComponent();
            // Takes the size of the screen that holds the form, then the next line moves it to
            // point (0, 0).
            this.SetBounds(Screen.GetBounds(this).X, Screen.GetBounds(this).Y, Screen.GetBounds(this).Width, Screen.GetBounds(this).Height);
            this.Location = new Point(0, 0);
            this.dataDataTable = dataDataTable;
            this.alarmDataTable = alarmDataTable;
            this.markerDataTable = markerDataTable;
            this.graphTitle = graphTitle;
            this.chartType = chartType;
            this.graphOnline = online;

            // The first column is not counted as a channel; for example, 5 columns give 4 flags,
            // all initially true, so every channel starts visible.
            channelOnOff = new BitArray(dataDataTable.Columns.Count - 1, true);
        }

        /// <summary>
        /// The order matters: the wrapper is built on chartControl before its GraphPane is read,
        /// styling runs before AxisChange, and the alarm menu is filled only once the form has
        /// loaded.
        /// </summary>
        private void Graph_Load(object sender, EventArgs e)
        {
            // Replaces the Windows7Blue style set in InitializeComponent with the style
            // GraphConstants supplies.
            styleManager.ManagerStyle = GraphConstants.setStyleManager();

            // create a control and add it to the form
            this.chartControl = new ZedGraphControl();

            // If chartType matches neither value, both wrappers stay null, and later chart actions
            // either skip or throw.
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                if (markerDataTable == null)
                {
                    lineChart = new LineChart(this.chartControl, dataDataTable, alarmDataTable);
                }
                else
                {
                    lineChart = new LineChart(this.chartControl, dataDataTable, alarmDataTable, markerDataTable);
                }
            }
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                barChart = new BarChart(this.chartControl, dataDataTable, alarmDataTable);
            }

            // The pane is read after the wrapper constructor, so the styling below applies to
            // whatever pane the control holds at that point.
            this.chartArea = chartControl.GraphPane;
            this.masterPane = new MasterPane("", new RectangleF(0, 0, this.graphPanel.Size.Width, this.graphPanel.Size.Height));

            setChartProperties();
            setChartAreaProperties();
            setChartAreaTitle();
            setChartLegend();
            // Scroll bars with an automatic range let the user pan after zooming.
            chartControl.IsShowHScrollBar = true;
            chartControl.IsShowVScrollBar = true;
            chartControl.IsAutoScrollRange = true;

            if (graphOnline == true)
            {
                transferAxisTSButton.Enabled = false;
            }
            else
            {
                transferAxisTSButton.Enabled = true;
            }

            // Recalculates the axis scales from the curves now on the pane, before the control is
            // shown.
            chartControl.AxisChange();
            chartControl.Dock = DockStyle.Fill;
            // Enables point tooltips; their text comes from MyPointValueHandler, hooked up below.
            chartControl.IsShowPointValues = true;

            this.graphPanel.Controls.Add(chartControl);

            chartControl.PointValueEvent += new ZedGraphControl.PointValueHandler(MyPointValueHandler);

            addAlarmOnItems();
        }

        /// <summary>
        /// Fills the inner plotting rectangle with a 45-degree gray gradient, lighter for bar
        /// charts than for line charts, and draws a 2-pixel solid gray border.
        /// </summary>
        private void setChartProperties()
        {
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                chartArea.Chart.Fill = new Fill(Color.FromArgb(234, 234, 234), Color.FromArgb(210, 210, 210), 45f);
            }
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                chartArea.Chart.Fill = new Fill(Color.FromArgb(204, 204, 204), Color.FromArgb(180, 180, 180), 45f);
            }
            chartArea.Chart.Border.Color = Color.Gray;
            chartArea.Chart.Border.Style = DashStyle.Solid;
            chartArea.Chart.Border.Width = 2;
        }

        /// <summary>
        /// Same scheme as setChartProperties, but for the whole pane around the plotting rectangle,
        /// again lighter for bar charts.
        /// </summary>
        private void setChartAreaProperties()
        {
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                chartArea.Fill = new Fill(Color.FromArgb(242, 242, 242), Color.FromArgb(220, 220, 220), 45f);
            }
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                chartArea.Fill = new Fill(Color.FromArgb(220, 220, 220), Color.FromArgb(199, 199, 199), 45f);
            }
            chartArea.Border.Color = Color.Gray;
            chartArea.Border.Style = DashStyle.Solid;
            chartArea.Border.Width = 2;
        }

        private void setChartAreaTitle()
        {
            chartArea.Title.Text = graphTitle;
            chartArea.Title.FontSpec.Family = "Arial";
            chartArea.Title.FontSpec.Size = 12f;
            chartArea.Title.FontSpec.FontColor = Color.Black;
            chartArea.Title.FontSpec.IsBold = true;
        }

        /// <summary>
        /// Shrinks the legend font when many entries are expected. With markers, the two tables'
        /// column counts are added: 6 data plus 3 marker columns give 9, which is over 8, so size
        /// 5. Without markers, 8 data columns still give size 8.
        /// </summary>
        private void setChartLegend()
        {
            chartArea.Legend.Position = ZedGraph.LegendPos.Bottom;
            chartArea.Legend.FontSpec.Family = "Arial";
            if (markerDataTable != null)
            {
                if ((dataDataTable.Columns.Count + markerDataTable.Columns.Count) > 8)
                {
                    chartArea.Legend.FontSpec.Size = 5f;
                }
                else
                {
                    chartArea.Legend.FontSpec.Size = 8f;
                }
            }
            else
            {
                if (dataDataTable.Columns.Count > 8)
                {
                    chartArea.Legend.FontSpec.Size = 5f;
                }
                else
                {
                    chartArea.Legend.FontSpec.Size = 8f;
                }
            }
            chartArea.Legend.Border.IsVisible = false;
            chartArea.Legend.Fill.IsVisible = false;
        }

        #region Events

        private void saveTSButton_Click(object sender, EventArgs e)
        {
            this.saveGraph();
        }

        private void printTSButton_Click(object sender, EventArgs e)
        {
            this.printGraph();
        }

        private void exitTSButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens a modeless GraphProperties window over the same control and pane, handing it the
        /// line items or the bar item so it can edit them in place.
        /// </summary>
        private void propertiesTSButton_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                GraphProperties graphProperties = new GraphProperties(this.chartControl, chartArea, lineChart.getLineItems());
                graphProperties.Show();
            }
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                GraphProperties graphProperties = new GraphProperties(this.chartControl, chartArea, barChart.getBarItem());
                graphProperties.Show();
            }
        }

        /// <summary>
        /// Only line charts support axis transfer; for a bar chart this just refreshes.
        /// </summary>
        private void transferAxisTSButton_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.transferAxis();
            }

            this.chartControl.Refresh();
        }

        /// <summary>
        /// Zoom buttons act only on line charts; for a bar chart each zoom handler just refreshes.
        /// </summary>
        private void bothAxisZoomInButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.xAxisZoomIn();
                lineChart.yAxisZoomIn();
            }
            this.chartControl.Refresh();
        }

        private void xAxisZoomInButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.xAxisZoomIn();
            }
            this.chartControl.Refresh();
        }

        private void yAxisZoomInButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.yAxisZoomIn();
            }
            this.chartControl.Refresh();
        }

        private void bothAxisZoomOutButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.xAxisZoomOut();
                lineChart.yAxisZoomOut();
            }
            this.chartControl.Refresh();
        }

        private void xAxisZoomOutButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.xAxisZoomOut();
            }
            this.chartControl.Refresh();
        }

        private void yAxisZoomOutButtonItem_Click(object sender, EventArgs e)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.yAxisZoomOut();
            }
            this.chartControl.Refresh();
        }
        #endregion

        #region Functions

        /// <summary>
        /// Exports the current chart image in the format chosen from the filter list.
        /// </summary>
        private void saveGraph()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FilterIndex is one-based. Index 1, or any value not matched below, keeps PNG;
                // for example, picking the "*.jpg" entry gives index 3 and Jpeg.
                ImageFormat fileFormat = ImageFormat.Png;
                if (saveFileDialog.FilterIndex == 2)
                {
                    fileFormat = ImageFormat.Gif;
                }
                else if (saveFileDialog.FilterIndex == 3)
                {
                    fileFormat = ImageFormat.Jpeg;
                }
                else if (saveFileDialog.FilterIndex == 4)
                {
                    fileFormat = ImageFormat.Tiff;
                }
                else if (saveFileDialog.FilterIndex == 5)
                {
                    fileFormat = ImageFormat.Bmp;
                }

                // The stream is closed right after the image is written; a null stream shows the
                // error box instead.
                Stream stream = saveFileDialog.OpenFile();
                if (stream != null)
                {
                    this.chartControl.GetImage().Save(stream, fileFormat);
                    stream.Close();
                }
                else
                {
                    MessageBox.Show("Error Saving Graph.", "Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Runs page setup and then the print dialog on the control's PrintDocument, and prints
        /// only if both dialogs return OK.
        /// </summary>
        private void printGraph()
        {
            PrintDocument pd = this.chartControl.PrintDocument;
            try
            {
                if (pd != null)
                {
                    PageSetupDialog psd = new PageSetupDialog();
                    psd.Document = pd;

                    if (psd.ShowDialog() == DialogResult.OK)
                    {
                        // Copies the page setup choices into the document so the print dialog and
                        // Print use them.
                        pd.PrinterSettings = psd.PrinterSettings;
                        pd.DefaultPageSettings = psd.PageSettings;

                        PrintDialog dlg = new PrintDialog();
                        dlg.Document = pd;

                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            pd.Print();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the dialogs or printing is reported in a message box, and its
                // message is written to the console.
                MessageBox.Show("Error printing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Entry 0 is "Alarm Off", and entries 1..n are the channels for data columns 1..n. For 5
        /// columns this adds "Alarm Off" plus Channel 1 to Channel 4, so entry i always lines up
        /// with channelOnOff[i - 1].
        /// </summary>
        private void addAlarmOnItems()
        {
            DevComponents.DotNetBar.ButtonItem channelOpt;
            // append an alarm off item to the ribbon bar listing
            channelOpt = new DevComponents.DotNetBar.ButtonItem();
            channelOpt.Text = "Alarm Off";
            channelOpt.OptionGroup = "alarm";
            channelOpt.Click += new EventHandler(alarmOff);
            alarmTSButtonItem.SubItems.Add(channelOpt);
            // Starts at 1 to skip the first column, matching the size of channelOnOff.
            for (int i = 1; i < dataDataTable.Columns.Count; i++)
            {
                channelOpt = new DevComponents.DotNetBar.ButtonItem();
                channelOpt.Text = "Channel " + i + ", Ch " + i;
                channelOpt.OptionGroup = "alarm";
                channelOpt.Click += new EventHandler(alarmOn);
                alarmTSButtonItem.SubItems.Add(channelOpt);
            }

        }

        /// <summary>
        /// Hides the alarm entries of channels that channel selection turned off, using the same i
        /// to i - 1 mapping as addAlarmOnItems. If "Alarm Off" is checked, it also clears the
        /// pane's graph object list.
        /// </summary>
        private void editAlarmOnItems()
        {
            // Index 0 is "Alarm Off" and always stays visible.
            for (int i = 1; i < alarmTSButtonItem.SubItems.Count; i++)
            {
                if (channelOnOff[i - 1] == true)
                {
                    alarmTSButtonItem.SubItems[i].Visible = true;
                }
                else
                {
                    alarmTSButtonItem.SubItems[i].Visible = false;
                }
            }
            if (((DevComponents.DotNetBar.ButtonItem)alarmTSButtonItem.SubItems[0]).Checked == true)
                chartArea.GraphObjList.Clear();
        }

        /// <summary>
        /// Scans every channel entry and calls setAlarmOn with the zero-based channel index for
        /// each checked entry; for example, a checked entry 2 gives setAlarmOn(1).
        /// </summary>
        private void alarmOn(object sender, EventArgs ea)
        {
            for (int i = 1; i < alarmTSButtonItem.SubItems.Count; i++)
            {
                DevComponents.DotNetBar.ButtonItem channelItem = (DevComponents.DotNetBar.ButtonItem)alarmTSButtonItem.SubItems[i];
                if (channelItem.Checked == true)
                {
                    if (chartType == GraphConstants.ChartType.LineChart)
                    {
                        lineChart.setAlarmOn(i - 1);
                    }
                    if (chartType == GraphConstants.ChartType.BarChart)
                    {
                        barChart.setAlarmOn(i - 1);
                    }
                }
            }

            this.chartControl.Refresh();
        }

        /// <summary>
        /// Hooked to the "Alarm Off" entry; it tells the active wrapper to turn alarms off, then
        /// redraws.
        /// </summary>
        private void alarmOff(object sender, EventArgs ea)
        {
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.setAlarmOff();
            }
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                barChart.setAlarmOff();
            }

            this.chartControl.Refresh();
        }

        /// <summary>
        /// The wrapper's selectChannels returns the new on/off flags, which replace channelOnOff
        /// before the alarm menu is updated to match.
        /// </summary>
        private void selectChannelsTSButtonItem_Click(object sender, EventArgs e)
        {

            if (chartType == GraphConstants.ChartType.LineChart)
            {
                channelOnOff = lineChart.selectChannels();
            }
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                channelOnOff = barChart.selectChannels();
            }

            editAlarmOnItems();

            this.chartControl.Refresh();
        }

        /// <summary>
        /// Tooltip of the point under the mouse: the curve label, then the channel name on a bar
        /// chart or the time on a line chart, then the value.
        /// </summary>
        private string MyPointValueHandler(ZedGraphControl control, GraphPane pane, CurveItem curve, int iPt)
        {
            PointPair point = curve[iPt];
            string xText;
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                // On a bar chart the X axis uses text labels, so the label at the point index
                // names the channel.
                xText = pane.XAxis.Scale.TextLabels[iPt];
            }
            else
            {
                // Line chart X values are ZedGraph XDate numbers, converted to DateTime for
                // display.
                xText = XDate.XLDateToDateTime(point.X).ToString(GraphConstants.DATE_AND_TIME_FORMAT);
            }
            return curve.Label.Text + "\n" + xText + "\n" + point.Y;
        }

        /// <summary>
        /// Replaces the stored table and passes it to the active wrapper. channelOnOff and the
        /// alarm menu keep the channel count from construction.
        /// </summary>
        public void updateDataTable(DataTable dataTable)
        {
            dataDataTable = dataTable;
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                lineChart.updateDataTable(dataDataTable);
            }
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                barChart.updateDataTable(dataDataTable);
            }
        }

        /// <summary>
        /// A click adds the alarm entries only when the list is still empty.
        /// </summary>
        private void alarmTSButtonItem_Click(object sender, EventArgs e)
        {
            if (alarmTSButtonItem.SubItems.Count == 0)
            {
                addAlarmOnItems();
            }
        }
        #endregion

        #region DotNetBar Component

        /// <summary>
        /// Disposes the components container, which holds the style manager, when called from
        /// Dispose().
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon with two tabs, "Graph Utility" and "Zoom Option", docked at the top,
        /// and graphPanel filling the rest to host the chart. The zoom panel starts hidden until
        /// its tab is selected, and each button's Click is wired to its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx = new DevComponents.DotNetBar.PanelEx();
            this.graphPanel = new DevComponents.DotNetBar.PanelEx();
            this.ribbonControl = new DevComponents.DotNetBar.RibbonControl();
            this.graphUtilityRibbonPanel = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBar1 = new DevComponents.DotNetBar.RibbonBar();
            this.propertiesTSButton = new DevComponents.DotNetBar.ButtonItem();
            this.exitTSButton = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar4 = new DevComponents.DotNetBar.RibbonBar();
            this.transferAxisTSButton = new DevComponents.DotNetBar.ButtonItem();
            this.alarmTSButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.selectChannelsTSButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBar2 = new DevComponents.DotNetBar.RibbonBar();
            this.saveTSButton = new DevComponents.DotNetBar.ButtonItem();
            this.printTSButton = new DevComponents.DotNetBar.ButtonItem();
            this.zoomOptionRibbonPanel = new DevComponents.DotNetBar.RibbonPanel();
            this.zoomOutRibbonBar = new DevComponents.DotNetBar.RibbonBar();
            this.bothAxisZoomOutButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.xAxisZoomOutButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.yAxisZoomOutButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.zoomInRibbonBar = new DevComponents.DotNetBar.RibbonBar();
            this.bothAxisZoomInButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.xAxisZoomInButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.yAxisZoomInButtonItem = new DevComponents.DotNetBar.ButtonItem();
            this.graphUtilityRibbonTabItem = new DevComponents.DotNetBar.RibbonTabItem();
            this.zoomOptionRibbonTabItem = new DevComponents.DotNetBar.RibbonTabItem();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.comboBoxItem1 = new DevComponents.DotNetBar.ComboBoxItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.expandablePanel1 = new DevComponents.DotNetBar.ExpandablePanel();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.panelEx.SuspendLayout();
            this.ribbonControl.SuspendLayout();
            this.graphUtilityRibbonPanel.SuspendLayout();
            this.zoomOptionRibbonPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.expandablePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx
            // 
            this.panelEx.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx.Controls.Add(this.graphPanel);
            this.panelEx.Controls.Add(this.ribbonControl);
            this.panelEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx.Location = new System.Drawing.Point(0, 0);
            this.panelEx.Name = "panelEx";
            this.panelEx.Size = new System.Drawing.Size(866, 549);
            this.panelEx.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx.Style.GradientAngle = 90;
            this.panelEx.TabIndex = 20;
            // 
            // graphPanel
            // 
            this.graphPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.graphPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.graphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphPanel.Location = new System.Drawing.Point(0, 154);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(866, 395);
            this.graphPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.graphPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.graphPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.graphPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.graphPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.graphPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.graphPanel.Style.GradientAngle = 90;
            this.graphPanel.TabIndex = 26;
            // 
            // ribbonControl
            // 
            this.ribbonControl.BackgroundStyle.Class = "";
            this.ribbonControl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonControl.CaptionVisible = true;
            this.ribbonControl.Controls.Add(this.graphUtilityRibbonPanel);
            this.ribbonControl.Controls.Add(this.zoomOptionRibbonPanel);
            this.ribbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl.Expanded = false;
            this.ribbonControl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.graphUtilityRibbonTabItem,
            this.zoomOptionRibbonTabItem});
            this.ribbonControl.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ribbonControl.Size = new System.Drawing.Size(866, 154);
            this.ribbonControl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonControl.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
            this.ribbonControl.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
            this.ribbonControl.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
            this.ribbonControl.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
            this.ribbonControl.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
            this.ribbonControl.SystemText.QatDialogAddButton = "&Add >>";
            this.ribbonControl.SystemText.QatDialogCancelButton = "Cancel";
            this.ribbonControl.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
            this.ribbonControl.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
            this.ribbonControl.SystemText.QatDialogOkButton = "OK";
            this.ribbonControl.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl.SystemText.QatDialogRemoveButton = "&Remove";
            this.ribbonControl.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
            this.ribbonControl.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
            this.ribbonControl.TabGroupHeight = 14;
            this.ribbonControl.TabIndex = 25;
            this.ribbonControl.Text = "ribbonControl1";
            // 
            // graphUtilityRibbonPanel
            // 
            this.graphUtilityRibbonPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.graphUtilityRibbonPanel.Controls.Add(this.ribbonBar1);
            this.graphUtilityRibbonPanel.Controls.Add(this.ribbonBar4);
            this.graphUtilityRibbonPanel.Controls.Add(this.ribbonBar2);
            this.graphUtilityRibbonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphUtilityRibbonPanel.Location = new System.Drawing.Point(0, 53);
            this.graphUtilityRibbonPanel.Name = "graphUtilityRibbonPanel";
            this.graphUtilityRibbonPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.graphUtilityRibbonPanel.Size = new System.Drawing.Size(866, 99);
            this.graphUtilityRibbonPanel.Style.Class = "";
            this.graphUtilityRibbonPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.graphUtilityRibbonPanel.StyleMouseDown.Class = "";
            this.graphUtilityRibbonPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.graphUtilityRibbonPanel.StyleMouseOver.Class = "";
            this.graphUtilityRibbonPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.graphUtilityRibbonPanel.TabIndex = 1;
            // 
            // ribbonBar1
            // 
            this.ribbonBar1.AutoOverflowEnabled = true;
            this.ribbonBar1.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar1.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar1.BackgroundStyle.Class = "";
            this.ribbonBar1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar1.ContainerControlProcessDialogKey = true;
            this.ribbonBar1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.propertiesTSButton,
            this.exitTSButton});
            this.ribbonBar1.Location = new System.Drawing.Point(543, 6);
            this.ribbonBar1.Name = "ribbonBar1";
            this.ribbonBar1.Size = new System.Drawing.Size(212, 87);
            this.ribbonBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonBar1.TabIndex = 15;
            this.ribbonBar1.Text = "Properties";
            this.ribbonBar1.TitleStyle.Class = "";
            this.ribbonBar1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar1.TitleStyleMouseOver.Class = "";
            this.ribbonBar1.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // propertiesTSButton
            // 
            this.propertiesTSButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.propertiesTSButton.FixedSize = new System.Drawing.Size(105, 65);
            this.propertiesTSButton.Image = global::GraphicsUtility.Properties.Resources.Properties;
            this.propertiesTSButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.propertiesTSButton.Name = "propertiesTSButton";
            this.propertiesTSButton.SubItemsExpandWidth = 14;
            this.propertiesTSButton.Text = "Graph &Properties";
            this.propertiesTSButton.Click += new System.EventHandler(this.propertiesTSButton_Click);
            // 
            // exitTSButton
            // 
            this.exitTSButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.exitTSButton.FixedSize = new System.Drawing.Size(100, 65);
            this.exitTSButton.Image = global::GraphicsUtility.Properties.Resources.Exit;
            this.exitTSButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.exitTSButton.Name = "exitTSButton";
            this.exitTSButton.SubItemsExpandWidth = 14;
            this.exitTSButton.Text = "E&xit";
            this.exitTSButton.Click += new System.EventHandler(this.exitTSButton_Click);
            // 
            // ribbonBar4
            // 
            this.ribbonBar4.AutoOverflowEnabled = true;
            this.ribbonBar4.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar4.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar4.BackgroundStyle.Class = "";
            this.ribbonBar4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar4.ContainerControlProcessDialogKey = true;
            this.ribbonBar4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonBar4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.transferAxisTSButton,
            this.alarmTSButtonItem,
            this.selectChannelsTSButtonItem});
            this.ribbonBar4.Location = new System.Drawing.Point(224, 6);
            this.ribbonBar4.Name = "ribbonBar4";
            this.ribbonBar4.Size = new System.Drawing.Size(313, 87);
            this.ribbonBar4.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonBar4.TabIndex = 14;
            this.ribbonBar4.Text = "Channels";
            this.ribbonBar4.TitleStyle.Class = "";
            this.ribbonBar4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar4.TitleStyleMouseOver.Class = "";
            this.ribbonBar4.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // transferAxisTSButton
            // 
            this.transferAxisTSButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.transferAxisTSButton.FixedSize = new System.Drawing.Size(100, 65);
            this.transferAxisTSButton.Image = global::GraphicsUtility.Properties.Resources.Transfer_Axis;
            this.transferAxisTSButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.transferAxisTSButton.Name = "transferAxisTSButton";
            this.transferAxisTSButton.SubItemsExpandWidth = 14;
            this.transferAxisTSButton.Text = "Transfer Axis";
            this.transferAxisTSButton.Click += new System.EventHandler(this.transferAxisTSButton_Click);
            // 
            // alarmTSButtonItem
            // 
            this.alarmTSButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.alarmTSButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.alarmTSButtonItem.Image = global::GraphicsUtility.Properties.Resources.Alarm;
            this.alarmTSButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.alarmTSButtonItem.Name = "alarmTSButtonItem";
            this.alarmTSButtonItem.SubItemsExpandWidth = 14;
            this.alarmTSButtonItem.Text = "Alarm On";
            this.alarmTSButtonItem.Click += new System.EventHandler(this.alarmTSButtonItem_Click);
            // 
            // selectChannelsTSButtonItem
            // 
            this.selectChannelsTSButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.selectChannelsTSButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.selectChannelsTSButtonItem.Image = global::GraphicsUtility.Properties.Resources.SelectChannels;
            this.selectChannelsTSButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.selectChannelsTSButtonItem.Name = "selectChannelsTSButtonItem";
            this.selectChannelsTSButtonItem.SubItemsExpandWidth = 14;
            this.selectChannelsTSButtonItem.Text = "Select Channels";
            this.selectChannelsTSButtonItem.Click += new System.EventHandler(this.selectChannelsTSButtonItem_Click);
            // 
            // ribbonBar2
            // 
            this.ribbonBar2.AutoOverflowEnabled = true;
            this.ribbonBar2.BackgroundMouseOverStyle.Class = "";
            this.ribbonBar2.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.BackgroundStyle.Class = "";
            this.ribbonBar2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.ContainerControlProcessDialogKey = true;
            this.ribbonBar2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ribbonBar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.saveTSButton,
            this.printTSButton});
            this.ribbonBar2.Location = new System.Drawing.Point(6, 6);
            this.ribbonBar2.Name = "ribbonBar2";
            this.ribbonBar2.Size = new System.Drawing.Size(212, 87);
            this.ribbonBar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonBar2.TabIndex = 12;
            this.ribbonBar2.Text = "Utilities";
            this.ribbonBar2.TitleStyle.Class = "";
            this.ribbonBar2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonBar2.TitleStyleMouseOver.Class = "";
            this.ribbonBar2.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // saveTSButton
            // 
            this.saveTSButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.saveTSButton.FixedSize = new System.Drawing.Size(100, 65);
            this.saveTSButton.Image = global::GraphicsUtility.Properties.Resources.Save;
            this.saveTSButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.saveTSButton.Name = "saveTSButton";
            this.saveTSButton.RibbonWordWrap = false;
            this.saveTSButton.SubItemsExpandWidth = 14;
            this.saveTSButton.Text = "Save";
            this.saveTSButton.Click += new System.EventHandler(this.saveTSButton_Click);
            // 
            // printTSButton
            // 
            this.printTSButton.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.printTSButton.FixedSize = new System.Drawing.Size(100, 65);
            this.printTSButton.Image = global::GraphicsUtility.Properties.Resources.Printer;
            this.printTSButton.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.printTSButton.Name = "printTSButton";
            this.printTSButton.RibbonWordWrap = false;
            this.printTSButton.SubItemsExpandWidth = 14;
            this.printTSButton.Text = "&Print";
            this.printTSButton.Click += new System.EventHandler(this.printTSButton_Click);
            // 
            // zoomOptionRibbonPanel
            // 
            this.zoomOptionRibbonPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.zoomOptionRibbonPanel.Controls.Add(this.zoomOutRibbonBar);
            this.zoomOptionRibbonPanel.Controls.Add(this.zoomInRibbonBar);
            this.zoomOptionRibbonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoomOptionRibbonPanel.Location = new System.Drawing.Point(0, 53);
            this.zoomOptionRibbonPanel.Name = "zoomOptionRibbonPanel";
            this.zoomOptionRibbonPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.zoomOptionRibbonPanel.Size = new System.Drawing.Size(866, 99);
            this.zoomOptionRibbonPanel.Style.Class = "";
            this.zoomOptionRibbonPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOptionRibbonPanel.StyleMouseDown.Class = "";
            this.zoomOptionRibbonPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOptionRibbonPanel.StyleMouseOver.Class = "";
            this.zoomOptionRibbonPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOptionRibbonPanel.TabIndex = 2;
            this.zoomOptionRibbonPanel.Visible = false;
            // 
            // zoomOutRibbonBar
            // 
            this.zoomOutRibbonBar.AutoOverflowEnabled = true;
            this.zoomOutRibbonBar.BackgroundMouseOverStyle.Class = "";
            this.zoomOutRibbonBar.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOutRibbonBar.BackgroundStyle.Class = "";
            this.zoomOutRibbonBar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOutRibbonBar.ContainerControlProcessDialogKey = true;
            this.zoomOutRibbonBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bothAxisZoomOutButtonItem,
            this.xAxisZoomOutButtonItem,
            this.yAxisZoomOutButtonItem});
            this.zoomOutRibbonBar.Location = new System.Drawing.Point(328, 6);
            this.zoomOutRibbonBar.Name = "zoomOutRibbonBar";
            this.zoomOutRibbonBar.Size = new System.Drawing.Size(316, 87);
            this.zoomOutRibbonBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.zoomOutRibbonBar.TabIndex = 26;
            this.zoomOutRibbonBar.Text = "Zoom Out";
            this.zoomOutRibbonBar.TitleStyle.Class = "";
            this.zoomOutRibbonBar.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomOutRibbonBar.TitleStyleMouseOver.Class = "";
            this.zoomOutRibbonBar.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // bothAxisZoomOutButtonItem
            // 
            this.bothAxisZoomOutButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.bothAxisZoomOutButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.bothAxisZoomOutButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_out;
            this.bothAxisZoomOutButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.bothAxisZoomOutButtonItem.Name = "bothAxisZoomOutButtonItem";
            this.bothAxisZoomOutButtonItem.SubItemsExpandWidth = 14;
            this.bothAxisZoomOutButtonItem.Text = "Both Axis";
            this.bothAxisZoomOutButtonItem.Click += new System.EventHandler(this.bothAxisZoomOutButtonItem_Click);
            // 
            // xAxisZoomOutButtonItem
            // 
            this.xAxisZoomOutButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.xAxisZoomOutButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.xAxisZoomOutButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_outX;
            this.xAxisZoomOutButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.xAxisZoomOutButtonItem.Name = "xAxisZoomOutButtonItem";
            this.xAxisZoomOutButtonItem.SubItemsExpandWidth = 14;
            this.xAxisZoomOutButtonItem.Text = "X Axis";
            this.xAxisZoomOutButtonItem.Click += new System.EventHandler(this.xAxisZoomOutButtonItem_Click);
            // 
            // yAxisZoomOutButtonItem
            // 
            this.yAxisZoomOutButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.yAxisZoomOutButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.yAxisZoomOutButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_outY;
            this.yAxisZoomOutButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.yAxisZoomOutButtonItem.Name = "yAxisZoomOutButtonItem";
            this.yAxisZoomOutButtonItem.SubItemsExpandWidth = 14;
            this.yAxisZoomOutButtonItem.Text = "Y Axis";
            this.yAxisZoomOutButtonItem.Click += new System.EventHandler(this.yAxisZoomOutButtonItem_Click);
            // 
            // zoomInRibbonBar
            // 
            this.zoomInRibbonBar.AutoOverflowEnabled = true;
            this.zoomInRibbonBar.BackgroundMouseOverStyle.Class = "";
            this.zoomInRibbonBar.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomInRibbonBar.BackgroundStyle.Class = "";
            this.zoomInRibbonBar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomInRibbonBar.ContainerControlProcessDialogKey = true;
            this.zoomInRibbonBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.bothAxisZoomInButtonItem,
            this.xAxisZoomInButtonItem,
            this.yAxisZoomInButtonItem});
            this.zoomInRibbonBar.Location = new System.Drawing.Point(6, 6);
            this.zoomInRibbonBar.Name = "zoomInRibbonBar";
            this.zoomInRibbonBar.Size = new System.Drawing.Size(316, 87);
            this.zoomInRibbonBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.zoomInRibbonBar.TabIndex = 13;
            this.zoomInRibbonBar.Text = "Zoom In";
            this.zoomInRibbonBar.TitleStyle.Class = "";
            this.zoomInRibbonBar.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.zoomInRibbonBar.TitleStyleMouseOver.Class = "";
            this.zoomInRibbonBar.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // bothAxisZoomInButtonItem
            // 
            this.bothAxisZoomInButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.bothAxisZoomInButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.bothAxisZoomInButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_in;
            this.bothAxisZoomInButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.bothAxisZoomInButtonItem.Name = "bothAxisZoomInButtonItem";
            this.bothAxisZoomInButtonItem.SubItemsExpandWidth = 14;
            this.bothAxisZoomInButtonItem.Text = "Both Axis";
            this.bothAxisZoomInButtonItem.Click += new System.EventHandler(this.bothAxisZoomInButtonItem_Click);
            // 
            // xAxisZoomInButtonItem
            // 
            this.xAxisZoomInButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.xAxisZoomInButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.xAxisZoomInButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_inX;
            this.xAxisZoomInButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.xAxisZoomInButtonItem.Name = "xAxisZoomInButtonItem";
            this.xAxisZoomInButtonItem.SubItemsExpandWidth = 14;
            this.xAxisZoomInButtonItem.Text = "X Axis";
            this.xAxisZoomInButtonItem.Click += new System.EventHandler(this.xAxisZoomInButtonItem_Click);
            // 
            // yAxisZoomInButtonItem
            // 
            this.yAxisZoomInButtonItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.yAxisZoomInButtonItem.FixedSize = new System.Drawing.Size(100, 65);
            this.yAxisZoomInButtonItem.Image = global::GraphicsUtility.Properties.Resources.Zoom_inY;
            this.yAxisZoomInButtonItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.yAxisZoomInButtonItem.Name = "yAxisZoomInButtonItem";
            this.yAxisZoomInButtonItem.SubItemsExpandWidth = 14;
            this.yAxisZoomInButtonItem.Text = "Y Axis";
            this.yAxisZoomInButtonItem.Click += new System.EventHandler(this.yAxisZoomInButtonItem_Click);
            // 
            // graphUtilityRibbonTabItem
            // 
            this.graphUtilityRibbonTabItem.Checked = true;
            this.graphUtilityRibbonTabItem.Name = "graphUtilityRibbonTabItem";
            this.graphUtilityRibbonTabItem.Panel = this.graphUtilityRibbonPanel;
            this.graphUtilityRibbonTabItem.Text = "Graph &Utility";
            // 
            // zoomOptionRibbonTabItem
            // 
            this.zoomOptionRibbonTabItem.Name = "zoomOptionRibbonTabItem";
            this.zoomOptionRibbonTabItem.Panel = this.zoomOptionRibbonPanel;
            this.zoomOptionRibbonTabItem.Text = "Zoom &Option";
            // 
            // styleManager
            // 
            this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Windows7Blue;
            // 
            // comboBoxItem1
            // 
            this.comboBoxItem1.DropDownHeight = 106;
            this.comboBoxItem1.Name = "comboBoxItem1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.radioButton5, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.radioButton6, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // radioButton5
            // 
            this.radioButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton5.AutoSize = true;
            this.radioButton5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton5.Location = new System.Drawing.Point(153, 64);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(43, 13);
            this.radioButton5.TabIndex = 6;
            this.radioButton5.TabStop = true;
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButton6.AutoSize = true;
            this.radioButton6.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton6.Location = new System.Drawing.Point(103, 64);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(43, 13);
            this.radioButton6.TabIndex = 7;
            this.radioButton6.TabStop = true;
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // labelX6
            // 
            this.labelX6.BackgroundStyle.Class = "";
            this.labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX6.Location = new System.Drawing.Point(145, 4);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(42, 14);
            this.labelX6.TabIndex = 4;
            this.labelX6.Text = "Y2 Axis ";
            this.labelX6.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // expandablePanel1
            // 
            this.expandablePanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.expandablePanel1.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.LeftToRight;
            this.expandablePanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.expandablePanel1.Controls.Add(this.tableLayoutPanel1);
            this.expandablePanel1.Location = new System.Drawing.Point(0, 0);
            this.expandablePanel1.Name = "expandablePanel1";
            this.expandablePanel1.Size = new System.Drawing.Size(200, 100);
            this.expandablePanel1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanel1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanel1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanel1.Style.GradientAngle = 90;
            this.expandablePanel1.TabIndex = 0;
            this.expandablePanel1.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanel1.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanel1.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanel1.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expandablePanel1.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanel1.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanel1.TitleStyle.GradientAngle = 90;
            this.expandablePanel1.TitleText = "Title Bar";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "comboItem1";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "comboItem2";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "comboItem3";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "comboItem4";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "comboItem5";
            // 
            // Graph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(866, 549);
            this.Controls.Add(this.panelEx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Graph";
            this.Text = "Graph";
            this.Load += new System.EventHandler(this.Graph_Load);
            this.panelEx.ResumeLayout(false);
            this.ribbonControl.ResumeLayout(false);
            this.ribbonControl.PerformLayout();
            this.graphUtilityRibbonPanel.ResumeLayout(false);
            this.zoomOptionRibbonPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.expandablePanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        } 
        #endregion
    }
}
