/*
 * Shows a logged data table as a ZedGraph chart in a full-screen form, with a menu bar, a toolbar
 * and a right-click menu that all call the same save, print, properties and zoom handlers. The
 * constructor keeps the table model, and the Load handler sizes the bars to the screen and then
 * calls chartLoad. chartLoad calls makeSeries, which builds the control, axes and alarm bands, and
 * then adds one curve for each selected column within the model's date filter. The zoom handlers
 * share the current and original axis limits kept in fields; setMinMaxX, setMinMaxY and
 * setMinMaxY2 fill those fields, and zoom-in narrows them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using LMView.Properties;
using GraphicsUtility.UI;
using ZedGraph;

namespace LMView;
public partial class LMGraph : Form
{
    /// <summary>
    /// Supplies FILE_NAME for the chart title; it may be null, in which case the title is empty.
    /// </summary>
    private LittleMasterMain littleMasterMain;
    /// <summary>
    /// Source of the rows, selected columns, date filter and alarm limits for every chart step.
    /// </summary>
    private LittleMasterDataTable littleMasterTableModel;
    /// <summary>
    /// Bound to the same table model and used only for the per-column minimum and maximum when Y
    /// ranges are computed.
    /// </summary>
    private LittleMasterTableGridView littleMasterTableGridView;
    /// <summary>
    /// Created in makeSeries rather than InitializeComponent, so it is null until chartLoad has
    /// run.
    /// </summary>
    private ZedGraphControl chart1;
    private GraphPane chartArea1;
    private MasterPane masterPane;
    /// <summary>
    /// Holds the curve for column 1, the Celsius temperature, when that column is selected.
    /// </summary>
    public LineItem dateTimeSeries;
    public LineItem tempCSeries;
    public LineItem humSeries;
    public LineItem tempFSeries;
    public LineItem tempKSeries;
    public LineItem dewCSeries;
    public LineItem dewFSeries;
    public string strChartArea;
    /// <summary>
    /// Column indices of the table; the switches in chartLoad use the same numbers as literals.
    /// </summary>
    private const int DATE_AND_TIME_FIELD = 0;
    private const int TEMPERATURE_DEGC_FIELD = 1;
    private const int HUMIDITY_FIELD = 2;
    private const int TEMPERATURE_DEGF_FIELD = 3;
    private const int TEMPERATURE_DEGK_FIELD = 4;
    private const int DEW_POINT_DEGC_FIELD = 5;
    private const int DEW_POINT_DEGF_FIELD = 6;
    /// <summary>
    /// Alarm limits read once in the constructor; makeSeries and the setMinMax methods read the
    /// model again directly.
    /// </summary>
    private double alarmTempHigh;
    private double alarmTempLow;
    private double alarmHumHigh;
    private double alarmHumLow;
    /// <summary>
    /// Current axis limits, changed by zoom-in and reset by zoom-out.
    /// </summary>
    private double minvalY;
    private double maxvalY;
    private double minvalY2;
    private double maxvalY2;
    private double minvalX;
    private double maxvalX;
    /// <summary>
    /// Limits as first computed, saved so a zoom-out on the X axis can return to them.
    /// </summary>
    private double orgMinX;
    private double orgMaxX;
    private double orgMinY;
    private double orgMaxY;
    private double orgMinY2;
    private double orgMaxY2;
    /// <summary>
    /// When either flag is set, ZoomOut and ZoomOutAll pop the zoom stack of every pane in
    /// masterPane instead of chartArea1 alone.
    /// </summary>
    private bool _isSynchronizeXAxes = false;
    private bool _isSynchronizeYAxes = false;
    private IContainer components = null;
    private MenuStrip menuStripLMGraph;
    private ToolStripMenuItem graphMenuItem;
    private ToolStripMenuItem saveGraphMenuItem;
    private ToolStripMenuItem printGraphMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem graphPropertiespMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem zoomOptionsMenuItem;
    private ToolStripMenuItem zoomInMenuItem;
    private ToolStripMenuItem zoomOutMenuItem;
    private ToolStripMenuItem bothAxisZoomInToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem xAxisZoomInToolStripMenuItem;
    private ToolStripMenuItem yAxisZoomInToolStripMenuItem;
    private ToolStripMenuItem bothAxisZoomOutBothAxisMenuItem;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem xAxisZoomOutToolStripMenuItem1;
    private ToolStripMenuItem yAxisZoomOutToolStripMenuItem1;
    private ToolStrip toolStripLMGraph;
    private ToolStripButton saveGraphButton;
    private ToolStripButton printGraphButton;
    private ToolStripLabel space1Label;
    private ToolStripButton zoomInBothAxisButton;
    private ToolStripButton zoomOutBothAxisButton;
    private ToolStripLabel space2Label;
    private ToolStripButton graphPropertiesButton;
    private ToolStripButton exitButton;
    private ContextMenuStrip contextMenuLMGraph;
    private ToolStripMenuItem propertiesMenuItem;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem saveAsToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripMenuItem printToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem zoomInToolStripMenuItem;
    private ToolStripMenuItem zoomOutToolStripMenuItem;
    private ToolStripMenuItem bothAxisToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripMenuItem xAxisToolStripMenuItem;
    private ToolStripMenuItem yAxisToolStripMenuItem;
    private ToolStripMenuItem bothAxisToolStripMenuItem1;
    private ToolStripSeparator toolStripMenuItem10;
    private ToolStripMenuItem xAxisToolStripMenuItem1;
    private ToolStripMenuItem yAxisToolStripMenuItem1;

    /// <summary>
    /// The table model must be ready here, since its alarm limits are read at once and the grid
    /// view is bound to it.
    /// </summary>
    public LMGraph(LittleMasterMain littleMasterMain, LittleMasterDataTable lmTableMode)
    {
        this.InitializeComponent();
        this.littleMasterMain = littleMasterMain;
        this.littleMasterTableModel = lmTableMode;
        this.littleMasterTableGridView = new LittleMasterTableGridView();
        this.littleMasterTableGridView.setLittleMasterTableModel(this.littleMasterTableModel);
        // Sizes the form to the whole screen it is on, then pins it to the top-left corner.
        this.SetBounds(Screen.GetBounds((Control)this).X, Screen.GetBounds((Control)this).Y, Screen.GetBounds((Control)this).Width, Screen.GetBounds((Control)this).Height);
        this.Location = new Point(0, 0);
        this.alarmTempHigh = this.littleMasterTableModel.getAlarmTempHigh();
        this.alarmTempLow = this.littleMasterTableModel.getAlarmTempLow();
        this.alarmHumHigh = this.littleMasterTableModel.getAlarmHumHigh();
        this.alarmHumLow = this.littleMasterTableModel.getAlarmHumLow();
    }

    private void LMGraph_Load(object sender, EventArgs e)
    {
        // Scales the menu height from 24 px on a 1024-px-high screen; a 768-px screen gives
        // 768*24/1024 = 18 px.
        int height1 = Screen.GetBounds((Control)this).Height * 24 / 1024;
        ((ToolStrip)this.menuStripLMGraph).Height = height1;
        // Icon size scales from 47 px at 1280 px wide; 1920 px gives 1920*47/1280 = 70 px, with
        // the toolbar 3 px taller than its icons.
        int num = Screen.GetBounds((Control)this).Width * 47 / 1280;
        ((Control)this.toolStripLMGraph).Height = num + 3;
        this.toolStripLMGraph.ImageScalingSize = new Size(num, num);
        ((ToolStripItem)this.saveGraphButton).Size = new Size(num, num);
        ((ToolStripItem)this.printGraphButton).Size = new Size(num, num);
        ((ToolStripItem)this.space1Label).Size = new Size(num, num);
        ((ToolStripItem)this.zoomInBothAxisButton).Size = new Size(num, num);
        ((ToolStripItem)this.zoomOutBothAxisButton).Size = new Size(num, num);
        ((ToolStripItem)this.space2Label).Size = new Size(num, num);
        ((ToolStripItem)this.graphPropertiesButton).Size = new Size(num, num);
        ((ToolStripItem)this.exitButton).Size = new Size(num, num);
        // A failed chart build is reported and logged, and loading of the form goes on.
        try
        {
            this.chartLoad();
        }
        catch (Exception ex)
        {
            MyMessageBox.ShowBox("Error during chart load.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            Logger.Log(ex.Message);
        }
        ((Control)this.chart1).Location = new Point(0, ((Control)this.menuStripLMGraph).Height + ((Control)this.toolStripLMGraph).Height);
        ((Control)this.chart1).Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height - (((Control)this.menuStripLMGraph).Height + ((Control)this.toolStripLMGraph).Height));
        // Wired here rather than in InitializeComponent because chart1 exists only after
        // chartLoad.
        this.chart1.MouseUp += new MouseEventHandler(this.showContextMenuLMGraph);
    }

    /// <summary>
    /// Saves the chart image in the format picked in the dialog's filter list.
    /// </summary>
    private void saveGraphMenuItem_Click(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        ((FileDialog)saveFileDialog).Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
        if (((CommonDialog)saveFileDialog).ShowDialog() == DialogResult.OK)
        {
            ImageFormat format = ImageFormat.Png;
            // FilterIndex counts from 1, so index 1 (PNG) and any other value keep the PNG
            // default.
            if (((FileDialog)saveFileDialog).FilterIndex == 2)
                format = ImageFormat.Gif;
            else if (((FileDialog)saveFileDialog).FilterIndex == 3)
                format = ImageFormat.Jpeg;
            else if (((FileDialog)saveFileDialog).FilterIndex == 4)
                format = ImageFormat.Tiff;
            else if (((FileDialog)saveFileDialog).FilterIndex == 5)
                format = ImageFormat.Bmp;
            // OpenFile opens the chosen path for writing, so an existing file of that name is
            // replaced.
            Stream stream = saveFileDialog.OpenFile();
            if (stream != null)
            {
                this.chart1.GetImage().Save(stream, format);
                stream.Close();
            }
        }
    }

    private void printGraphMenuItem_Click(object sender, EventArgs e)
    {
        // Takes the print document from the chart control, so what is printed is that control's
        // rendering of the chart.
        PrintDocument printDocument = this.chart1.PrintDocument;
        try
        {
            if (printDocument != null)
            {
                PageSetupDialog pageSetupDialog = new PageSetupDialog();
                pageSetupDialog.Document = (PrintDocument) printDocument;
                // Printing needs two confirmations, page setup and then the printer dialog;
                // cancelling either one stops without printing.
                if (((CommonDialog) pageSetupDialog).ShowDialog() == DialogResult.OK)
                {
                    printDocument.PrinterSettings = pageSetupDialog.PrinterSettings;
                    printDocument.DefaultPageSettings = pageSetupDialog.PageSettings;
                    PrintDialog printDialog = new PrintDialog();
                    printDialog.Document = (PrintDocument) printDocument;
                    if (((CommonDialog) printDialog).ShowDialog() == DialogResult.OK)
                        printDocument.Print();
                }
            }
        }
        catch (Exception ex)
        {
            MyMessageBox.ShowBox("Error printing.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            Logger.Log(ex.Message);
        }
    }

    private void exitButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void exitMenuItem_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void graphPropertiesButton_Click(object sender, EventArgs e)
    {
        // The properties window gets the live control, pane and model, so its changes act on this
        // chart; it is shown modeless.
        GraphProperties graphProperties = new GraphProperties(this.chart1, this.chartArea1, this.littleMasterTableModel);
        ((Control) graphProperties).Show();
    }

    /// <summary>
    /// Builds a new chart control through makeSeries and then fills one point list for each
    /// selected data column.
    /// </summary>
    public void chartLoad()
    {
        this.makeSeries();
        PointPairList points1 = new PointPairList();
        PointPairList points2 = new PointPairList();
        PointPairList points3 = new PointPairList();
        PointPairList points4 = new PointPairList();
        PointPairList points5 = new PointPairList();
        PointPairList points6 = new PointPairList();
        // Rows whose time falls outside the model's filter window, bounds included, are skipped.
        for (int index = 0; index < this.littleMasterTableModel.getDataLength(); ++index)
        {
            DateTime valueAt = (DateTime) this.littleMasterTableModel.getValueAt(index, 0);
            if (valueAt.Ticks >= this.littleMasterTableModel.filterMinDateTime.Ticks && valueAt.Ticks <= this.littleMasterTableModel.filterMaxDateTime.Ticks)
            {
                foreach (int colmun in this.littleMasterTableModel.getColmunList())
                {
                    // XDate turns the row time into a day count held as a double, the X value that
                    // the date axis expects.
                    double valuePair = (double) new XDate((DateTime) this.littleMasterTableModel.getValueAt(index, 0));
                    double num;
                    switch (colmun)
                    {
                        case 1:
                            // The unboxing cast needs each cell to hold a boxed double; any other
                            // type throws and ends up in the Load error box.
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points1.Add(valuePair, num);
                            break;
                        case 2:
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points2.Add(valuePair, num);
                            break;
                        // Column 3 (Fahrenheit) fills points4 and column 4 (Kelvin) fills points3;
                        // the curve switch below pairs them the same way.
                        case 3:
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points4.Add(valuePair, num);
                            break;
                        case 4:
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points3.Add(valuePair, num);
                            break;
                        case 5:
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points5.Add(valuePair, num);
                            break;
                        case 6:
                            num = (double) this.littleMasterTableModel.getValueAt(index, colmun);
                            points6.Add(valuePair, num);
                            break;
                    }
                }
            }
        }
        string tag = "Default";
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            // Adds one curve for each selected column; LineItem fields of columns not in the list
            // are not assigned here.
            switch (colmun)
            {
                case 1:
                    this.dateTimeSeries = this.chartArea1.AddCurve("Temperature (C)", (IPointList) points1, Color.Red, SymbolType.Default);
                    this.dateTimeSeries.Line.Width = 2f;
                    break;
                case 2:
                    this.humSeries = this.chartArea1.AddCurve("Humidity (%RH)", (IPointList) points2, Color.Blue, SymbolType.Default);
                    this.humSeries.Line.Width = 2f;
                    // Humidity is drawn against the right-hand Y2 axis, while every temperature
                    // and dew point curve shares the left Y axis.
                    this.humSeries.IsY2Axis = true;
                    break;
                case 3:
                    this.tempFSeries = this.chartArea1.AddCurve("Temperature (F)", (IPointList) points4, Color.Green, SymbolType.Default);
                    this.tempFSeries.Line.Width = 2f;
                    break;
                case 4:
                    this.tempKSeries = this.chartArea1.AddCurve("Temperature (K)", (IPointList) points3, Color.Yellow, SymbolType.Default);
                    this.tempKSeries.Line.Width = 2f;
                    break;
                case 5:
                    this.dewCSeries = this.chartArea1.AddCurve("Dew Point (C)", (IPointList) points5, Color.Orange, SymbolType.Default);
                    this.dewCSeries.Line.Width = 2f;
                    break;
                case 6:
                    this.dewFSeries = this.chartArea1.AddCurve("Dew Point (F)", (IPointList) points6, Color.Aqua, SymbolType.Default);
                    this.dewFSeries.Line.Width = 2f;
                    break;
            }
        }
        this.chartArea1.XAxis.Type = AxisType.Date;
        this.chartArea1.XAxis.Scale.Format = Constants.DATE_AND_TIME_FORMAT;
        // Makes ZedGraph recompute the axes now that the curves and the date scale type are set.
        this.chart1.AxisChange();
    }

    /// <summary>
    /// Creates the control and styles the pane, axes and alarm bands; each call makes a fresh
    /// control and adds it to the form.
    /// </summary>
    private void makeSeries()
    {
        this.chart1 = new ZedGraphControl();
        this.chartArea1 = this.chart1.GraphPane;
        // The master pane gets the form size; ZoomOut and ZoomOutAll go through its pane list only
        // when a synchronize flag is set.
        this.masterPane = new MasterPane("", (RectangleF) new Rectangle(0, 0, this.Size.Width, this.Size.Height));
        this.chartArea1.Title.Text = Path.GetFileName(this.littleMasterMain == null ? "" : this.littleMasterMain.FILE_NAME);
        this.chartArea1.Title.FontSpec.Family = "Arial";
        this.chartArea1.Title.FontSpec.Size = 12f;
        this.chartArea1.Title.FontSpec.FontColor = Color.Black;
        this.chartArea1.Title.FontSpec.IsBold = true;
        this.chartArea1.Legend.Position = LegendPos.BottomCenter;
        this.chartArea1.Legend.FontSpec.Family = "Arial";
        this.chartArea1.Legend.FontSpec.Size = 8f;
        this.chartArea1.Legend.Border.IsVisible = false;
        this.chartArea1.Legend.Fill.IsVisible = false;
        this.chartArea1.Fill = new Fill(Color.White, Color.Bisque, 45f);
        this.chartArea1.Border.Color = Color.DarkOrange;
        this.chartArea1.Border.Style = DashStyle.Solid;
        this.chartArea1.Border.Width = 2f;
        ZedGraph.Chart chart = this.chartArea1.Chart;
        Fill fill = new Fill(Color.White, Color.SlateGray, 45f);
        chart.Fill = fill;
        this.chartArea1.Chart.Border.Color = Color.Gray;
        this.chartArea1.Chart.Border.Style = DashStyle.Solid;
        this.chartArea1.Chart.Border.Width = 2f;
        this.chartArea1.XAxis.Title.Text = "Date & Time";
        this.chartArea1.XAxis.Title.FontSpec.Family = "Arial";
        this.chartArea1.XAxis.Title.FontSpec.Size = 12f;
        this.chartArea1.XAxis.Title.FontSpec.IsBold = true;
        this.chartArea1.XAxis.Scale.FontSpec.Family = "Trebuchet MS";
        this.chartArea1.XAxis.Scale.FontSpec.Size = 8.25f;
        this.chartArea1.XAxis.Scale.FontSpec.IsBold = false;
        this.chartArea1.XAxis.Color = Color.Gray;
        // Must run before the two lines below, which read the minvalX and maxvalX it sets.
        this.setMinMaxX();
        this.chartArea1.XAxis.Scale.Min = this.minvalX;
        this.chartArea1.XAxis.Scale.Max = this.maxvalX;
        this.chartArea1.XAxis.IsVisible = true;
        // The left axis is set up only when a column other than 0 and 2 is selected, since only
        // such columns are plotted on it.
        if (!this.CheckOnlyHumidity())
        {
            this.chartArea1.YAxis.Title.Text = "Temperature";
            this.chartArea1.YAxis.Title.FontSpec.Family = "Arial";
            this.chartArea1.YAxis.Title.FontSpec.Size = 12f;
            this.chartArea1.YAxis.Title.FontSpec.IsBold = true;
            this.chartArea1.YAxis.Scale.FontSpec.Family = "Trebuchet MS";
            this.chartArea1.YAxis.Scale.FontSpec.Size = 8.25f;
            this.chartArea1.YAxis.Scale.FontSpec.IsBold = false;
            this.chartArea1.YAxis.Color = Color.Gray;
            this.setMinMaxY();
            // The cast to long truncates toward zero: a limit of -3.7 becomes -3 and 27.9 becomes
            // 27.
            this.chartArea1.YAxis.Scale.Min = (double) (long) this.minvalY;
            this.chartArea1.YAxis.Scale.Max = (double) (long) this.maxvalY;
            this.chartArea1.YAxis.IsVisible = true;
        }
        // The humidity axis is set up each time column 2 appears in the list.
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            if (colmun == 2)
            {
                this.chartArea1.Y2Axis.Title.Text = "Humidity";
                this.chartArea1.Y2Axis.Title.FontSpec.Family = "Arial";
                this.chartArea1.Y2Axis.Title.FontSpec.Size = 12f;
                this.chartArea1.Y2Axis.Title.FontSpec.IsBold = true;
                this.chartArea1.Y2Axis.Scale.FontSpec.Family = "Trebuchet MS";
                this.chartArea1.Y2Axis.Scale.FontSpec.Size = 8.25f;
                this.chartArea1.Y2Axis.Scale.FontSpec.IsBold = false;
                this.chartArea1.Y2Axis.Color = Color.Gray;
                this.setMinMaxY2();
                this.chartArea1.Y2Axis.Scale.Min = (double) (long) this.minvalY2;
                this.chartArea1.Y2Axis.Scale.Max = (double) (long) this.maxvalY2;
                this.chartArea1.Y2Axis.IsVisible = true;
            }
        }
        double tempAlarmHigh = this.littleMasterTableModel.getAlarmTempHigh();
        double tempAlarmLow = this.littleMasterTableModel.getAlarmTempLow();
        // The box's X is a fraction of the chart width (0 to 1 spans all of it) and its Y is a
        // temperature scale value; its top sits at the high alarm and its height is high minus
        // low, so limits 10 and 30 shade 10 to 30.
        BoxObj boxObj1 = new BoxObj(0.0, tempAlarmHigh, 1.0, tempAlarmHigh - tempAlarmLow, Color.Empty, Color.FromArgb(150, Color.LightBlue));
        boxObj1.Fill = new Fill(Color.White, Color.FromArgb(200, Color.LightBlue), 45f);
        boxObj1.ZOrder = ZOrder.E_BehindCurves;
        boxObj1.IsClippedToChartRect = true;
        boxObj1.Location.CoordinateFrame = CoordType.XChartFractionYScale;
        this.chartArea1.GraphObjList.Add((GraphObj) boxObj1);
        // The label is anchored at the left edge and the band's top; the coordinate frame set
        // below replaces the one in this constructor.
        TextObj textObj1 = new TextObj("Temprature : " + tempAlarmLow.ToString() + " to " + tempAlarmHigh.ToString(), 0.0, tempAlarmHigh, CoordType.AxisXYScale, AlignH.Left, AlignV.Top);
        textObj1.FontSpec.Fill.IsVisible = false;
        textObj1.FontSpec.Border.IsVisible = false;
        textObj1.FontSpec.Size = 8f;
        textObj1.FontSpec.IsBold = false;
        textObj1.FontSpec.IsItalic = true;
        textObj1.Location.CoordinateFrame = CoordType.XChartFractionYScale;
        textObj1.IsClippedToChartRect = true;
        this.chartArea1.GraphObjList.Add((GraphObj) textObj1);
        // The humidity band and label are added only when column 2 is selected, and are placed on
        // the Y2 scale.
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            if (colmun == 2)
            {
                double humAlarmHigh = this.littleMasterTableModel.getAlarmHumHigh();
                double humAlarmLow = this.littleMasterTableModel.getAlarmHumLow();
                BoxObj boxObj2 = new BoxObj(0.0, humAlarmHigh, 1.0, humAlarmHigh - humAlarmLow, Color.Empty, Color.FromArgb(150, Color.LightPink));
                boxObj2.Fill = new Fill(Color.White, Color.FromArgb(200, Color.LightPink), 45f);
                boxObj2.ZOrder = ZOrder.E_BehindCurves;
                boxObj2.IsClippedToChartRect = true;
                boxObj2.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;
                this.chartArea1.GraphObjList.Add((GraphObj) boxObj2);
                // Anchored at the right edge (fraction 1.0) and right-aligned, so it does not
                // overlap the temperature label at the left.
                TextObj textObj2 = new TextObj("Humidity : " + humAlarmLow.ToString() + " to " + humAlarmHigh.ToString(), 1.0, humAlarmHigh, CoordType.AxisXYScale, AlignH.Right, AlignV.Top);
                textObj2.FontSpec.Fill.IsVisible = false;
                textObj2.FontSpec.Border.IsVisible = false;
                textObj2.FontSpec.Size = 8f;
                textObj2.FontSpec.IsBold = false;
                textObj2.FontSpec.IsItalic = true;
                textObj2.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;
                textObj2.IsClippedToChartRect = true;
                this.chartArea1.GraphObjList.Add((GraphObj) textObj2);
            }
        }
        // Scroll bars let a zoomed view be panned; IsAutoScrollRange lets their range follow the
        // data.
        this.chart1.IsShowHScrollBar = true;
        this.chart1.IsShowVScrollBar = true;
        this.chart1.IsAutoScrollRange = true;
        this.chart1.IsShowPointValues = true;
        // Tooltips over points come from MyPointValueHandler; then the control is placed below the
        // bars and added to the form.
        this.chart1.PointValueEvent += new ZedGraphControl.PointValueHandler(this.MyPointValueHandler);
        ((Control) this.chart1).Location = new Point(0, ((Control) this.menuStripLMGraph).Height + ((Control) this.toolStripLMGraph).Height);
        ((Control) this.chart1).Size = new Size(((Control) this).Width, ((Control) this).Height - ((Control) this.menuStripLMGraph).Height - ((Control) this.toolStripLMGraph).Height);
        ((Control)this).Controls.Add((Control)(object)this.chart1);
    }

    /// <summary>
    /// Lowest of the grid view's column minimums over the selected columns, leaving out the time
    /// column 0 and humidity column 2. With no such column it returns double.MaxValue.
    /// </summary>
    private double getMinimumValueY()
    {
        double num1 = double.MaxValue;
        double minimum = 0.0;
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            if (colmun != 0 && colmun != 2)
            {
                minimum = this.littleMasterTableGridView.getMinimum(colmun);
                if (minimum < num1)
                    num1 = minimum;
            }
        }
        return num1;
    }

    /// <summary>
    /// Highest column maximum over the same columns as getMinimumValueY; with no such column it
    /// returns double.MinValue.
    /// </summary>
    private double getMaximumValueY()
    {
        double num1 = double.MinValue;
        double maximum = 0.0;
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            if (colmun != 0 && colmun != 2)
            {
                maximum = this.littleMasterTableGridView.getMaximum(colmun);
                if (maximum > num1)
                    num1 = maximum;
            }
        }
        return num1;
    }

    private void zoomInBothAxisButton_Click(object sender, EventArgs e)
    {
        this.bothAxisZoomInToolStripMenuItem_Click(sender, e);
    }

    /// <summary>
    /// Resets both axes to their full ranges by running the X and Y zoom-out handlers in turn.
    /// </summary>
    private void zoomOutBothAxisButton_Click(object sender, EventArgs e)
    {
        this.xAxisZoomOutToolStripMenuItem1_Click(sender, e);
        this.yAxisZoomOutToolStripMenuItem1_Click(sender, e);
    }

    private void bothAxisZoomInToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.xAxisZoomInToolStripMenuItem_Click(sender, e);
        this.yAxisZoomInToolStripMenuItem_Click(sender, e);
    }

    private void bothAxisZoomOutBothAxisMenuItem_Click(object sender, EventArgs e)
    {
        this.xAxisZoomOutToolStripMenuItem1_Click(sender, e);
        this.yAxisZoomOutToolStripMenuItem1_Click(sender, e);
    }

    /// <summary>
    /// Cuts a quarter of the range off each end while keeping its center: 0..100 becomes 25..75,
    /// and a second click gives 37.5..62.5.
    /// </summary>
    private void xAxisZoomInToolStripMenuItem_Click(object sender, EventArgs e)
    {
        double num1 = this.minvalX + 0.25 * (this.maxvalX - this.minvalX);
        double num2 = this.maxvalX - 0.25 * (this.maxvalX - this.minvalX);
        this.minvalX = num1;
        this.maxvalX = num2;
        this.chartArea1.XAxis.Scale.Min = this.minvalX;
        this.chartArea1.XAxis.Scale.Max = this.maxvalX;
        ((Control) this.chart1).Refresh();
    }

    /// <summary>
    /// Same quarter cut as on X, with the results rounded through the current culture's fixed-point
    /// format before they are stored.
    /// </summary>
    private void yAxisZoomInToolStripMenuItem_Click(object sender, EventArgs e)
    {
        double num1 = this.minvalY + 0.25 * (this.maxvalY - this.minvalY);
        double num2 = this.maxvalY - 0.25 * (this.maxvalY - this.minvalY);
        this.minvalY = double.Parse(string.Format("{0:F}", (object) num1));
        this.maxvalY = double.Parse(string.Format("{0:F}", (object) num2));
        this.chartArea1.YAxis.Scale.Min = this.minvalY;
        this.chartArea1.YAxis.Scale.Max = this.maxvalY;
        // The Y2 humidity axis is zoomed along with Y only when getSupportedSensors returns 'B'.
        if (this.littleMasterTableModel.getSupportedSensors() == 'B')
        {
            double num3 = this.minvalY2 + 0.25 * (this.maxvalY2 - this.minvalY2);
            double num4 = this.maxvalY2 - 0.25 * (this.maxvalY2 - this.minvalY2);
            this.minvalY2 = double.Parse(string.Format("{0:F}", (object) num3));
            this.maxvalY2 = double.Parse(string.Format("{0:F}", (object) num4));
            this.chartArea1.Y2Axis.Scale.Min = this.minvalY2;
            this.chartArea1.Y2Axis.Scale.Max = this.maxvalY2;
        }
        ((Control) this.chart1).Refresh();
    }

    /// <summary>
    /// Restores the X range saved by setMinMaxX, not the range after any earlier zoom.
    /// </summary>
    private void xAxisZoomOutToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        this.minvalX = this.orgMinX;
        this.maxvalX = this.orgMaxX;
        this.chartArea1.XAxis.Scale.Min = this.orgMinX;
        this.chartArea1.XAxis.Scale.Max = this.orgMaxX;
        ((Control) this.chart1).Refresh();
    }

    /// <summary>
    /// Recomputes the Y limits from the data rather than reading the saved ones; unlike makeSeries,
    /// they are applied without truncation to whole numbers.
    /// </summary>
    private void yAxisZoomOutToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        this.setMinMaxY();
        this.chartArea1.YAxis.Scale.Min = this.minvalY;
        this.chartArea1.YAxis.Scale.Max = this.maxvalY;
        if (this.littleMasterTableModel.getSupportedSensors() == 'B')
        {
            this.setMinMaxY2();
            this.chartArea1.Y2Axis.Scale.Min = this.minvalY2;
            this.chartArea1.Y2Axis.Scale.Max = this.maxvalY2;
        }
        ((Control) this.chart1).Refresh();
    }

    /// <summary>
    /// Zooms out the selected ranges one level 
    /// </summary>
    public void ZoomOut()
    {
        // Nothing to undo without a pane or with an empty zoom stack.
        if (this.chartArea1 == null || this.chartArea1.ZoomStack.IsEmpty)
            return;
        ZoomState.StateType type = this.chartArea1.ZoomStack.Top.Type;
        new ZoomState(this.chartArea1, type);
        ZoomState zoomState = (ZoomState) null;
        // With synchronization on, every pane in masterPane pops one level, so their views stay
        // matched.
        if (this._isSynchronizeXAxes || this._isSynchronizeYAxes)
        {
            foreach (GraphPane pane in this.masterPane.PaneList)
            {
                ZoomState zoomState1 = pane.ZoomStack.Pop(pane);
                if (pane == this.chartArea1)
                    zoomState = zoomState1;
            }
        }
        else
            zoomState = this.chartArea1.ZoomStack.Pop(this.chartArea1);
        this.Refresh();
    }

    /// <summary>
    /// Zooms out the selected ranges to the full un-zoomed state 
    /// </summary>
    public void ZoomOutAll()
    {
        // Same checks as ZoomOut, but PopAll empties the stack and returns each pane to its first
        // saved state.
        if (this.chartArea1 == null || this.chartArea1.ZoomStack.IsEmpty)
            return;
        ZoomState.StateType type = this.chartArea1.ZoomStack.Top.Type;
        new ZoomState(this.chartArea1, type);
        ZoomState zoomState = (ZoomState) null;
        if (this._isSynchronizeXAxes || this._isSynchronizeYAxes)
        {
            foreach (GraphPane pane in this.masterPane.PaneList)
            {
                ZoomState zoomState1 = pane.ZoomStack.PopAll(pane);
                if (pane == this.chartArea1)
                    zoomState = zoomState1;
            }
        }
        else
            zoomState = this.chartArea1.ZoomStack.PopAll(this.chartArea1);
        this.Refresh();
    }
    /// <summary>
    /// This function evaluates the minimum and maximum values for X axis
    /// </summary>
    private void setMinMaxX()
    {
        // The X range is padded by one sample interval at each end, so the first and last points
        // do not sit on the chart border. It reads the first two and last two rows inside the date
        // filter that chartLoad plots, so the table needs at least two rows.
        // Example: rows at 10:00 and 10:05, and last rows at 10:55 and 11:00, give 09:55 to 11:05.
        int first = 0, last = this.littleMasterTableModel.getDataLength() - 1;
        // Skips rows before the filter start, but stops at last-1 so that two rows are always left
        // to measure the interval from.
        while (first < last - 1 && (DateTime) this.littleMasterTableModel.getValueAt(first, 0) < this.littleMasterTableModel.filterMinDateTime)
            ++first;
        while (last > first + 1 && (DateTime) this.littleMasterTableModel.getValueAt(last, 0) > this.littleMasterTableModel.filterMaxDateTime)
            --last;
        double num1 = (double) new XDate((DateTime) this.littleMasterTableModel.getValueAt(first, 0));
        double valuePair = (double) new XDate((DateTime) this.littleMasterTableModel.getValueAt(first + 1, 0));
        // Pads by one sample interval in XDate day units; a 5-minute spacing is 5/1440 of a day.
        this.minvalX = num1 - (valuePair - num1);
        double num2 = (double) new XDate((DateTime) this.littleMasterTableModel.getValueAt(last, 0));
        double num3 = (double) new XDate((DateTime) this.littleMasterTableModel.getValueAt(last - 1, 0));
        this.maxvalX = num2 + (num2 - num3);
        // Saved so that the X zoom-out can return to this padded range.
        this.orgMinX = this.minvalX;
        this.orgMaxX = this.maxvalX;
    }

    /// <summary>
    /// Pads the temperature data by 5 units and then widens to take in the alarm band: data 12..28
    /// with alarms 10..30 gives 7..33, and data 18..22 gives 10..30.
    /// </summary>
    private void setMinMaxY()
    {
        this.minvalY = this.getMinimumValueY() - 5.0;
        this.maxvalY = this.getMaximumValueY() + 5.0;
        this.minvalY = this.minvalY < this.littleMasterTableModel.getAlarmTempLow() ? this.minvalY : this.littleMasterTableModel.getAlarmTempLow();
        this.maxvalY = this.maxvalY > this.littleMasterTableModel.getAlarmTempHigh() ? this.maxvalY : this.littleMasterTableModel.getAlarmTempHigh();
        this.orgMinY = this.minvalY;
        this.orgMaxY = this.maxvalY;
    }

    /// <summary>
    /// Same padding and widening as setMinMaxY, for the humidity column 2 and the humidity alarm
    /// limits.
    /// </summary>
    private void setMinMaxY2()
    {
        this.minvalY2 = this.littleMasterTableGridView.getMinimum(2) - 5.0;
        this.maxvalY2 = this.littleMasterTableGridView.getMaximum(2) + 5.0;
        this.minvalY2 = this.minvalY2 < this.littleMasterTableModel.getAlarmHumLow() ? this.minvalY2 : this.littleMasterTableModel.getAlarmHumLow();
        this.maxvalY2 = this.maxvalY2 > this.littleMasterTableModel.getAlarmHumHigh() ? this.maxvalY2 : this.littleMasterTableModel.getAlarmHumHigh();
        this.orgMinY2 = this.minvalY2;
        this.orgMaxY2 = this.maxvalY2;
    }
    private void showContextMenuLMGraph(object sender, MouseEventArgs e)
    {
        // Only the right button opens the menu, at the click point relative to the control that
        // raised the event.
        if (e.Button != MouseButtons.Right)
            return;
        ((ToolStripDropDown) this.contextMenuLMGraph).Show((Control) sender, e.X, e.Y);
    }

    /// <summary>
    /// This handler and the ones below let the context menu and the Graph Properties item reuse the
    /// same handlers as the toolbar and menu bar.
    /// </summary>
    private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.graphPropertiesButton_Click(sender, e);
    }

    private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.saveGraphMenuItem_Click(sender, e);
    }

    private void printToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.printGraphMenuItem_Click(sender, e);
    }

    private void bothAxisToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.bothAxisZoomInToolStripMenuItem_Click(sender, e);
    }

    private void xAxisToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.xAxisZoomInToolStripMenuItem_Click(sender, e);
    }

    private void yAxisToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.yAxisZoomInToolStripMenuItem_Click(sender, e);
    }

    private void bothAxisToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        this.bothAxisZoomOutBothAxisMenuItem_Click(sender, e);
    }

    private void xAxisToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        this.xAxisZoomOutToolStripMenuItem1_Click(sender, e);
    }

    private void yAxisToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        this.yAxisZoomOutToolStripMenuItem1_Click(sender, e);
    }

    /// <summary>
    /// Returns the control built by makeSeries, so it is null before chartLoad has run.
    /// </summary>
    public ZedGraphControl getChart()
    {
        return this.chart1;
    }

    /// <summary>
    /// True when the selected columns are only time and humidity, and also when the list is empty;
    /// makeSeries then skips the left axis.
    /// </summary>
    private bool CheckOnlyHumidity()
    {
        foreach (int colmun in this.littleMasterTableModel.getColmunList())
        {
            if (colmun != 2 && colmun != 0)
                return false;
        }
        return true;
    }

    // Tooltip of a point: its series, its time in the configured format and its value.
    private string MyPointValueHandler(ZedGraphControl control, GraphPane pane, CurveItem curve, int iPt)
    {
        PointPair point = curve[iPt];
        // The point's X holds an XDate day count, so it is converted back to a DateTime before it
        // is formatted.
        return curve.Label.Text + "\n" + XDate.XLDateToDateTime(point.X).ToString(Constants.DATE_AND_TIME_FORMAT) + "\n" + point.Y.ToString();
    }

    /// <summary>
    /// Adds an item to the control's context menu whose click runs AddBetaPoint.
    /// </summary>
    private void MyContextMenuBuilder(
      ZedGraphControl control,
      ContextMenuStrip menuStrip,
      Point mousePt,
      ZedGraphControl.ContextMenuObjectState objState)
    {
        ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
        ((ToolStripItem) toolStripMenuItem).Name = "add-beta";
        ((ToolStripItem) toolStripMenuItem).Tag = (object) "add-beta";
        ((ToolStripItem) toolStripMenuItem).Text = "Add a new Beta Point";
        ((ToolStripItem) toolStripMenuItem).Click += new EventHandler(this.AddBetaPoint);
        ((ToolStrip) menuStrip).Items.Add((ToolStripItem) toolStripMenuItem);
    }

    /// <summary>
    /// Appends a point to the curve labelled "Beta" when that curve's points can be edited, and
    /// otherwise does nothing.
    /// </summary>
    private void AddBetaPoint(object sender, EventArgs args)
    {
        IPointListEdit points = this.chart1.GraphPane.CurveList["Beta"].Points as IPointListEdit;
        if (points == null)
            return;
        // X steps by 5 for each existing point, and Y follows a sine with amplitude 16*13.5 = 216:
        // with 5 points the new point is (25, 216*sin(pi/3) ≈ 187.1).
        double num1 = (double) points.Count * 5.0;
        double num2 = Math.Sin((double) points.Count * 3.1415926535897931 / 15.0) * 16.0 * 13.5;
        points.Add(num1, num2);
        // Rescales the axes for the new point and then redraws.
        this.chart1.AxisChange();
        ((Control) this.chart1).Refresh();
    }

    /// <summary>
    /// Disposes the designer container, which owns the context menu.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the menu bar, toolbar and context menu and wires their clicks; the sizes set here are
    /// replaced by the screen scaling in LMGraph_Load, which is hooked here as well.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = (IContainer) new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof (LMGraph));
        this.menuStripLMGraph = new MenuStrip();
        this.graphMenuItem = new ToolStripMenuItem();
        this.saveGraphMenuItem = new ToolStripMenuItem();
        this.printGraphMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem1 = new ToolStripSeparator();
        this.graphPropertiespMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem2 = new ToolStripSeparator();
        this.exitMenuItem = new ToolStripMenuItem();
        this.zoomOptionsMenuItem = new ToolStripMenuItem();
        this.zoomInMenuItem = new ToolStripMenuItem();
        this.bothAxisZoomInToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem3 = new ToolStripSeparator();
        this.xAxisZoomInToolStripMenuItem = new ToolStripMenuItem();
        this.yAxisZoomInToolStripMenuItem = new ToolStripMenuItem();
        this.zoomOutMenuItem = new ToolStripMenuItem();
        this.bothAxisZoomOutBothAxisMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem4 = new ToolStripSeparator();
        this.xAxisZoomOutToolStripMenuItem1 = new ToolStripMenuItem();
        this.yAxisZoomOutToolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripLMGraph = new ToolStrip();
        this.saveGraphButton = new ToolStripButton();
        this.printGraphButton = new ToolStripButton();
        this.space1Label = new ToolStripLabel();
        this.zoomInBothAxisButton = new ToolStripButton();
        this.zoomOutBothAxisButton = new ToolStripButton();
        this.space2Label = new ToolStripLabel();
        this.graphPropertiesButton = new ToolStripButton();
        this.exitButton = new ToolStripButton();
        this.contextMenuLMGraph = new ContextMenuStrip(this.components);
        this.propertiesMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem6 = new ToolStripSeparator();
        this.saveAsToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem7 = new ToolStripSeparator();
        this.printToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem8 = new ToolStripSeparator();
        this.zoomInToolStripMenuItem = new ToolStripMenuItem();
        this.bothAxisToolStripMenuItem = new ToolStripMenuItem();
        this.toolStripMenuItem9 = new ToolStripSeparator();
        this.xAxisToolStripMenuItem = new ToolStripMenuItem();
        this.yAxisToolStripMenuItem = new ToolStripMenuItem();
        this.zoomOutToolStripMenuItem = new ToolStripMenuItem();
        this.bothAxisToolStripMenuItem1 = new ToolStripMenuItem();
        this.toolStripMenuItem10 = new ToolStripSeparator();
        this.xAxisToolStripMenuItem1 = new ToolStripMenuItem();
        this.yAxisToolStripMenuItem1 = new ToolStripMenuItem();
        ((ToolStrip) this.menuStripLMGraph).SuspendLayout();
        ((Control) this.toolStripLMGraph).SuspendLayout();
        ((Control) this.contextMenuLMGraph).SuspendLayout();
        this.SuspendLayout();
        ((ToolStrip) this.menuStripLMGraph).BackColor = Color.White;
        ((ToolStrip) this.menuStripLMGraph).Items.AddRange(new ToolStripItem[2]
        {
      (ToolStripItem) this.graphMenuItem,
      (ToolStripItem) this.zoomOptionsMenuItem
        });
        ((Control) this.menuStripLMGraph).Location = new Point(0, 0);
        ((Control) this.menuStripLMGraph).Name = "menuStripLMGraph";
        ((Control) this.menuStripLMGraph).Size = new Size(606, 24);
        ((Control) this.menuStripLMGraph).TabIndex = 0;
        ((Control) this.menuStripLMGraph).Text = "menuStripLMGraph";
        ((ToolStripDropDownItem) this.graphMenuItem).DropDownItems.AddRange(new ToolStripItem[6]
        {
      (ToolStripItem) this.saveGraphMenuItem,
      (ToolStripItem) this.printGraphMenuItem,
      (ToolStripItem) this.toolStripMenuItem1,
      (ToolStripItem) this.graphPropertiespMenuItem,
      (ToolStripItem) this.toolStripMenuItem2,
      (ToolStripItem) this.exitMenuItem
        });
        ((ToolStripItem) this.graphMenuItem).Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        ((ToolStripItem) this.graphMenuItem).Name = "graphMenuItem";
        ((ToolStripItem) this.graphMenuItem).Size = new Size(99, 20);
        ((ToolStripItem) this.graphMenuItem).Text = "&Graph Utilities";
        ((ToolStripItem) this.saveGraphMenuItem).Name = "saveGraphMenuItem";
        ((ToolStripItem) this.saveGraphMenuItem).Size = new Size(170, 22);
        ((ToolStripItem) this.saveGraphMenuItem).Text = "&Save Graph";
        ((ToolStripItem) this.saveGraphMenuItem).Click += new EventHandler(this.saveGraphMenuItem_Click);
        ((ToolStripItem) this.printGraphMenuItem).Name = "printGraphMenuItem";
        ((ToolStripItem) this.printGraphMenuItem).Size = new Size(170, 22);
        ((ToolStripItem) this.printGraphMenuItem).Text = "&Print Graph";
        ((ToolStripItem) this.printGraphMenuItem).Click += new EventHandler(this.printGraphMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem1).Name = "toolStripMenuItem1";
        ((ToolStripItem) this.toolStripMenuItem1).Size = new Size(167, 6);
        ((ToolStripItem) this.graphPropertiespMenuItem).Name = "graphPropertiespMenuItem";
        ((ToolStripItem) this.graphPropertiespMenuItem).Size = new Size(170, 22);
        ((ToolStripItem) this.graphPropertiespMenuItem).Text = "G&raph Properties";
        ((ToolStripItem) this.graphPropertiespMenuItem).Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem2).Name = "toolStripMenuItem2";
        ((ToolStripItem) this.toolStripMenuItem2).Size = new Size(167, 6);
        ((ToolStripItem) this.exitMenuItem).Name = "exitMenuItem";
        ((ToolStripItem) this.exitMenuItem).Size = new Size(170, 22);
        ((ToolStripItem) this.exitMenuItem).Text = "E&xit";
        ((ToolStripItem) this.exitMenuItem).Click += new EventHandler(this.exitMenuItem_Click);
        ((ToolStripDropDownItem) this.zoomOptionsMenuItem).DropDownItems.AddRange(new ToolStripItem[2]
        {
      (ToolStripItem) this.zoomInMenuItem,
      (ToolStripItem) this.zoomOutMenuItem
        });
        ((ToolStripItem) this.zoomOptionsMenuItem).Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        ((ToolStripItem) this.zoomOptionsMenuItem).Name = "zoomOptionsMenuItem";
        ((ToolStripItem) this.zoomOptionsMenuItem).Size = new Size(97, 20);
        ((ToolStripItem) this.zoomOptionsMenuItem).Text = "&Zoom Options";
        ((ToolStripDropDownItem) this.zoomInMenuItem).DropDownItems.AddRange(new ToolStripItem[4]
        {
      (ToolStripItem) this.bothAxisZoomInToolStripMenuItem,
      (ToolStripItem) this.toolStripMenuItem3,
      (ToolStripItem) this.xAxisZoomInToolStripMenuItem,
      (ToolStripItem) this.yAxisZoomInToolStripMenuItem
        });
        ((ToolStripItem) this.zoomInMenuItem).Name = "zoomInMenuItem";
        ((ToolStripItem) this.zoomInMenuItem).Size = new Size(129, 22);
        ((ToolStripItem) this.zoomInMenuItem).Text = "Zoom &In";
        ((ToolStripItem) this.bothAxisZoomInToolStripMenuItem).Name = "bothAxisZoomInToolStripMenuItem";
        ((ToolStripItem) this.bothAxisZoomInToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.bothAxisZoomInToolStripMenuItem).Text = "&Both Axis";
        ((ToolStripItem) this.bothAxisZoomInToolStripMenuItem).Click += new EventHandler(this.bothAxisZoomInToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem3).Name = "toolStripMenuItem3";
        ((ToolStripItem) this.toolStripMenuItem3).Size = new Size(124, 6);
        ((ToolStripItem) this.xAxisZoomInToolStripMenuItem).Name = "xAxisZoomInToolStripMenuItem";
        ((ToolStripItem) this.xAxisZoomInToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.xAxisZoomInToolStripMenuItem).Text = "&X Axis";
        ((ToolStripItem) this.xAxisZoomInToolStripMenuItem).Click += new EventHandler(this.xAxisZoomInToolStripMenuItem_Click);
        ((ToolStripItem) this.yAxisZoomInToolStripMenuItem).Name = "yAxisZoomInToolStripMenuItem";
        ((ToolStripItem) this.yAxisZoomInToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.yAxisZoomInToolStripMenuItem).Text = "&Y Axis";
        ((ToolStripItem) this.yAxisZoomInToolStripMenuItem).Click += new EventHandler(this.yAxisZoomInToolStripMenuItem_Click);
        ((ToolStripDropDownItem) this.zoomOutMenuItem).DropDownItems.AddRange(new ToolStripItem[4]
        {
      (ToolStripItem) this.bothAxisZoomOutBothAxisMenuItem,
      (ToolStripItem) this.toolStripMenuItem4,
      (ToolStripItem) this.xAxisZoomOutToolStripMenuItem1,
      (ToolStripItem) this.yAxisZoomOutToolStripMenuItem1
        });
        ((ToolStripItem) this.zoomOutMenuItem).Name = "zoomOutMenuItem";
        ((ToolStripItem) this.zoomOutMenuItem).Size = new Size(129, 22);
        ((ToolStripItem) this.zoomOutMenuItem).Text = "Zoom &Out";
        ((ToolStripItem) this.bothAxisZoomOutBothAxisMenuItem).Name = "bothAxisZoomOutBothAxisMenuItem";
        ((ToolStripItem) this.bothAxisZoomOutBothAxisMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.bothAxisZoomOutBothAxisMenuItem).Text = "&Both Axis";
        ((ToolStripItem) this.bothAxisZoomOutBothAxisMenuItem).Click += new EventHandler(this.bothAxisZoomOutBothAxisMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem4).Name = "toolStripMenuItem4";
        ((ToolStripItem) this.toolStripMenuItem4).Size = new Size(124, 6);
        ((ToolStripItem) this.xAxisZoomOutToolStripMenuItem1).Name = "xAxisZoomOutToolStripMenuItem1";
        ((ToolStripItem) this.xAxisZoomOutToolStripMenuItem1).Size = new Size(127, 22);
        ((ToolStripItem) this.xAxisZoomOutToolStripMenuItem1).Text = "&X Axis";
        ((ToolStripItem) this.xAxisZoomOutToolStripMenuItem1).Click += new EventHandler(this.xAxisZoomOutToolStripMenuItem1_Click);
        ((ToolStripItem) this.yAxisZoomOutToolStripMenuItem1).Name = "yAxisZoomOutToolStripMenuItem1";
        ((ToolStripItem) this.yAxisZoomOutToolStripMenuItem1).Size = new Size(127, 22);
        ((ToolStripItem) this.yAxisZoomOutToolStripMenuItem1).Text = "&Y Axis";
        ((ToolStripItem) this.yAxisZoomOutToolStripMenuItem1).Click += new EventHandler(this.yAxisZoomOutToolStripMenuItem1_Click);
        ((ToolStrip) this.toolStripLMGraph).BackColor = Color.WhiteSmoke;
        ((ToolStrip) this.toolStripLMGraph).GripStyle = ToolStripGripStyle.Hidden;
        ((ToolStrip) this.toolStripLMGraph).ImageScalingSize = new Size(43, 43);
        ((ToolStrip) this.toolStripLMGraph).Items.AddRange(new ToolStripItem[8]
        {
      (ToolStripItem) this.saveGraphButton,
      (ToolStripItem) this.printGraphButton,
      (ToolStripItem) this.space1Label,
      (ToolStripItem) this.zoomInBothAxisButton,
      (ToolStripItem) this.zoomOutBothAxisButton,
      (ToolStripItem) this.space2Label,
      (ToolStripItem) this.graphPropertiesButton,
      (ToolStripItem) this.exitButton
        });
        ((Control) this.toolStripLMGraph).Location = new Point(0, 24);
        ((Control) this.toolStripLMGraph).Name = "toolStripLMGraph";
        ((Control) this.toolStripLMGraph).Size = new Size(606, 50);
        ((Control) this.toolStripLMGraph).TabIndex = 1;
        ((Control) this.toolStripLMGraph).Text = "toolStripLMGraph";
        ((ToolStripItem) this.saveGraphButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.saveGraphButton).Image = (Image) Resources.Save;
        ((ToolStripItem) this.saveGraphButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.saveGraphButton).Name = "saveGraphButton";
        ((ToolStripItem) this.saveGraphButton).Size = new Size(47, 47);
        ((ToolStripItem) this.saveGraphButton).Text = "Save Graph";
        ((ToolStripItem) this.saveGraphButton).Click += new EventHandler(this.saveGraphMenuItem_Click);
        ((ToolStripItem) this.printGraphButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.printGraphButton).Image = (Image) Resources.Printer;
        ((ToolStripItem) this.printGraphButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.printGraphButton).Name = "printGraphButton";
        ((ToolStripItem) this.printGraphButton).Size = new Size(47, 47);
        ((ToolStripItem) this.printGraphButton).Text = "Print Graph";
        ((ToolStripItem) this.printGraphButton).Click += new EventHandler(this.printGraphMenuItem_Click);
        ((ToolStripItem) this.space1Label).Name = "space1Label";
        ((ToolStripItem) this.space1Label).Size = new Size(37, 47);
        ((ToolStripItem) this.space1Label).Text = "          ";
        ((ToolStripItem) this.zoomInBothAxisButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.zoomInBothAxisButton).Image = (Image) Resources.Zoom_in;
        ((ToolStripItem) this.zoomInBothAxisButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.zoomInBothAxisButton).Name = "zoomInBothAxisButton";
        ((ToolStripItem) this.zoomInBothAxisButton).Size = new Size(47, 47);
        ((ToolStripItem) this.zoomInBothAxisButton).Text = "Zoom In Both Axis";
        ((ToolStripItem) this.zoomInBothAxisButton).Click += new EventHandler(this.zoomInBothAxisButton_Click);
        ((ToolStripItem) this.zoomOutBothAxisButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.zoomOutBothAxisButton).Image = (Image) Resources.Zoom_out;
        ((ToolStripItem) this.zoomOutBothAxisButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.zoomOutBothAxisButton).Name = "zoomOutBothAxisButton";
        ((ToolStripItem) this.zoomOutBothAxisButton).Size = new Size(47, 47);
        ((ToolStripItem) this.zoomOutBothAxisButton).Text = "Zoom Out Both Axis";
        ((ToolStripItem) this.zoomOutBothAxisButton).Click += new EventHandler(this.zoomOutBothAxisButton_Click);
        ((ToolStripItem) this.space2Label).Name = "space2Label";
        ((ToolStripItem) this.space2Label).Size = new Size(37, 47);
        ((ToolStripItem) this.space2Label).Text = "          ";
        ((ToolStripItem) this.graphPropertiesButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.graphPropertiesButton).Image = (Image) Resources.Properties;
        ((ToolStripItem) this.graphPropertiesButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.graphPropertiesButton).Name = "graphPropertiesButton";
        ((ToolStripItem) this.graphPropertiesButton).Size = new Size(47, 47);
        ((ToolStripItem) this.graphPropertiesButton).Text = "Graph Properties";
        ((ToolStripItem) this.graphPropertiesButton).Click += new EventHandler(this.graphPropertiesButton_Click);
        ((ToolStripItem) this.exitButton).DisplayStyle = ToolStripItemDisplayStyle.Image;
        ((ToolStripItem) this.exitButton).Image = (Image) Resources.Exit;
        ((ToolStripItem) this.exitButton).ImageTransparentColor = Color.Magenta;
        ((ToolStripItem) this.exitButton).Name = "exitButton";
        ((ToolStripItem) this.exitButton).Size = new Size(47, 47);
        ((ToolStripItem) this.exitButton).Text = "Exit";
        ((ToolStripItem) this.exitButton).Click += new EventHandler(this.exitButton_Click);
        ((Control) this.contextMenuLMGraph).Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
        ((ToolStrip) this.contextMenuLMGraph).Items.AddRange(new ToolStripItem[8]
        {
      (ToolStripItem) this.propertiesMenuItem,
      (ToolStripItem) this.toolStripMenuItem6,
      (ToolStripItem) this.saveAsToolStripMenuItem,
      (ToolStripItem) this.toolStripMenuItem7,
      (ToolStripItem) this.printToolStripMenuItem,
      (ToolStripItem) this.toolStripMenuItem8,
      (ToolStripItem) this.zoomInToolStripMenuItem,
      (ToolStripItem) this.zoomOutToolStripMenuItem
        });
        ((Control) this.contextMenuLMGraph).Name = "contextMenuLMGraph";
        ((Control) this.contextMenuLMGraph).Size = new Size(134, 132);
        ((ToolStripItem) this.propertiesMenuItem).Name = "propertiesMenuItem";
        ((ToolStripItem) this.propertiesMenuItem).Size = new Size(133, 22);
        ((ToolStripItem) this.propertiesMenuItem).Text = "Properties";
        ((ToolStripItem) this.propertiesMenuItem).Click += new EventHandler(this.propertiesToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem6).Name = "toolStripMenuItem6";
        ((ToolStripItem) this.toolStripMenuItem6).Size = new Size(130, 6);
        ((ToolStripItem) this.saveAsToolStripMenuItem).Name = "saveAsToolStripMenuItem";
        ((ToolStripItem) this.saveAsToolStripMenuItem).Size = new Size(133, 22);
        ((ToolStripItem) this.saveAsToolStripMenuItem).Text = "Save As";
        ((ToolStripItem) this.saveAsToolStripMenuItem).Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem7).Name = "toolStripMenuItem7";
        ((ToolStripItem) this.toolStripMenuItem7).Size = new Size(130, 6);
        ((ToolStripItem) this.printToolStripMenuItem).Name = "printToolStripMenuItem";
        ((ToolStripItem) this.printToolStripMenuItem).Size = new Size(133, 22);
        ((ToolStripItem) this.printToolStripMenuItem).Text = "Print";
        ((ToolStripItem) this.printToolStripMenuItem).Click += new EventHandler(this.printToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem8).Name = "toolStripMenuItem8";
        ((ToolStripItem) this.toolStripMenuItem8).Size = new Size(130, 6);
        ((ToolStripDropDownItem) this.zoomInToolStripMenuItem).DropDownItems.AddRange(new ToolStripItem[4]
        {
      (ToolStripItem) this.bothAxisToolStripMenuItem,
      (ToolStripItem) this.toolStripMenuItem9,
      (ToolStripItem) this.xAxisToolStripMenuItem,
      (ToolStripItem) this.yAxisToolStripMenuItem
        });
        ((ToolStripItem) this.zoomInToolStripMenuItem).Name = "zoomInToolStripMenuItem";
        ((ToolStripItem) this.zoomInToolStripMenuItem).Size = new Size(133, 22);
        ((ToolStripItem) this.zoomInToolStripMenuItem).Text = "Zoom In";
        ((ToolStripItem) this.bothAxisToolStripMenuItem).Name = "bothAxisToolStripMenuItem";
        ((ToolStripItem) this.bothAxisToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.bothAxisToolStripMenuItem).Text = "Both Axis";
        ((ToolStripItem) this.bothAxisToolStripMenuItem).Click += new EventHandler(this.bothAxisToolStripMenuItem_Click);
        ((ToolStripItem) this.toolStripMenuItem9).Name = "toolStripMenuItem9";
        ((ToolStripItem) this.toolStripMenuItem9).Size = new Size(124, 6);
        ((ToolStripItem) this.xAxisToolStripMenuItem).Name = "xAxisToolStripMenuItem";
        ((ToolStripItem) this.xAxisToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.xAxisToolStripMenuItem).Text = "X Axis";
        ((ToolStripItem) this.xAxisToolStripMenuItem).Click += new EventHandler(this.xAxisToolStripMenuItem_Click);
        ((ToolStripItem) this.yAxisToolStripMenuItem).Name = "yAxisToolStripMenuItem";
        ((ToolStripItem) this.yAxisToolStripMenuItem).Size = new Size(127, 22);
        ((ToolStripItem) this.yAxisToolStripMenuItem).Text = "Y Axis";
        ((ToolStripItem) this.yAxisToolStripMenuItem).Click += new EventHandler(this.yAxisToolStripMenuItem_Click);
        ((ToolStripDropDownItem) this.zoomOutToolStripMenuItem).DropDownItems.AddRange(new ToolStripItem[4]
        {
      (ToolStripItem) this.bothAxisToolStripMenuItem1,
      (ToolStripItem) this.toolStripMenuItem10,
      (ToolStripItem) this.xAxisToolStripMenuItem1,
      (ToolStripItem) this.yAxisToolStripMenuItem1
        });
        ((ToolStripItem) this.zoomOutToolStripMenuItem).Name = "zoomOutToolStripMenuItem";
        ((ToolStripItem) this.zoomOutToolStripMenuItem).Size = new Size(133, 22);
        ((ToolStripItem) this.zoomOutToolStripMenuItem).Text = "Zoom Out";
        ((ToolStripItem) this.bothAxisToolStripMenuItem1).Name = "bothAxisToolStripMenuItem1";
        ((ToolStripItem) this.bothAxisToolStripMenuItem1).Size = new Size(127, 22);
        ((ToolStripItem) this.bothAxisToolStripMenuItem1).Text = "Both Axis";
        ((ToolStripItem) this.bothAxisToolStripMenuItem1).Click += new EventHandler(this.bothAxisToolStripMenuItem1_Click);
        ((ToolStripItem) this.toolStripMenuItem10).Name = "toolStripMenuItem10";
        ((ToolStripItem) this.toolStripMenuItem10).Size = new Size(124, 6);
        ((ToolStripItem) this.xAxisToolStripMenuItem1).Name = "xAxisToolStripMenuItem1";
        ((ToolStripItem) this.xAxisToolStripMenuItem1).Size = new Size(127, 22);
        ((ToolStripItem) this.xAxisToolStripMenuItem1).Text = "X Axis";
        ((ToolStripItem) this.xAxisToolStripMenuItem1).Click += new EventHandler(this.xAxisToolStripMenuItem1_Click);
        ((ToolStripItem) this.yAxisToolStripMenuItem1).Name = "yAxisToolStripMenuItem1";
        ((ToolStripItem) this.yAxisToolStripMenuItem1).Size = new Size(127, 22);
        ((ToolStripItem) this.yAxisToolStripMenuItem1).Text = "Y Axis";
        ((ToolStripItem) this.yAxisToolStripMenuItem1).Click += new EventHandler(this.yAxisToolStripMenuItem1_Click);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(606, 287);
        this.Controls.Add((Control) this.toolStripLMGraph);
        this.Controls.Add((Control) this.menuStripLMGraph);
        this.Icon = (Icon) resources.GetObject("$this.Icon");
        this.MainMenuStrip = this.menuStripLMGraph;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LMGraph";
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.Text = "LittleMaster Graph";
        this.Load += new EventHandler(this.LMGraph_Load);
        ((ToolStrip) this.menuStripLMGraph).ResumeLayout(false);
        ((ToolStrip) this.menuStripLMGraph).PerformLayout();
        ((Control) this.toolStripLMGraph).ResumeLayout(false);
        ((Control) this.toolStripLMGraph).PerformLayout();
        ((Control) this.contextMenuLMGraph).ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
