namespace GraphicsUtility.UI
{
    public partial class GraphProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private static readonly object[] colorNames = new object[] {
            "White", "Blue", "Yellow", "Red", "Green", "Gray", "Transparent", "Black", "DarkGray",
            "AliceBlue", "Linen", "Pink", "Lime", "WhiteSmoke", "MidnightBlue", "Bisque", "DarkOrange", "SlateGray"};
        private static readonly object[] lineStyleNames = new object[] {
            "NotSet", "Dash", "DashDot", "DashDotDot", "Dot", "Solid"};
        private static readonly object[] lineWidths = new object[] { "1", "2", "3", "4", "5" };

        /// <summary>
        /// Builds the dialog in code: tabs Title, Plot (X, Y and Y2 axis) and Appearance (chart,
        /// chart area, series), with OK and Cancel below.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.highlighter = new DevComponents.DotNetBar.Validator.Highlighter();
            this.panelEx = new DevComponents.DotNetBar.PanelEx();
            this.tabControl = new DevComponents.DotNetBar.TabControl();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();

            this.panelEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx.Controls.Add(this.tabControl);
            this.tabControl.Location = new System.Drawing.Point(6, 6);
            this.tabControl.Size = new System.Drawing.Size(508, 400);
            Place(this.panelEx, this.btnOK, "OK", 340, 418, 80);
            Place(this.panelEx, this.btnCancel, "Cancel", 430, 418, 80);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // Title
            this.tabTitle = AddTab(this.tabControl, this.titleTabItem = new DevComponents.DotNetBar.TabItem(), "Title");
            this.groupPanel1 = (DevComponents.DotNetBar.Controls.GroupPanel)Place(this.tabTitle, new DevComponents.DotNetBar.Controls.GroupPanel(), "Title", 8, 8, 480, 150);
            Place(this.groupPanel1, this.label4 = new DevComponents.DotNetBar.LabelX(), "Show", 12, 22, 80);
            Place(this.groupPanel1, this.ckbShowTitle = new System.Windows.Forms.CheckBox(), "Show title", 100, 20, 200);
            Place(this.groupPanel1, this.label1 = new DevComponents.DotNetBar.LabelX(), "Text", 12, 52, 80);
            Place(this.groupPanel1, this.textBoxTitleText = new DevComponents.DotNetBar.Controls.TextBoxX(), "", 100, 50, 250);
            AddFontAndColorRows(this.groupPanel1, 80, this.label2 = new DevComponents.DotNetBar.LabelX(), this.textBoxTitleFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.btnTitleSelectFont = new DevComponents.DotNetBar.ButtonX(),
                this.label3 = new DevComponents.DotNetBar.LabelX(), this.textBoxTitleColor = new DevComponents.DotNetBar.Controls.TextBoxX(), this.btnTitleSelectColor = new DevComponents.DotNetBar.ButtonX());
            this.btnTitleSelectFont.Click += new System.EventHandler(this.btnTitleSelectFont_Click);
            this.btnTitleSelectColor.Click += new System.EventHandler(this.btnTitleSelectColor_Click);

            // Plot: one tab per axis
            this.tabPlot = AddTab(this.tabControl, this.plotTabItem = new DevComponents.DotNetBar.TabItem(), "Plot");
            this.groupBoxPlot = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupBoxPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPlot.Controls.Add(this.groupBoxPlot);
            this.tabControlPlot = new DevComponents.DotNetBar.TabControl();
            this.tabControlPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPlot.Controls.Add(this.tabControlPlot);

            this.tabDomainAxis = AddTab(this.tabControlPlot, this.tabItemDomainAxis = new DevComponents.DotNetBar.TabItem(), "Domain Axis");
            this.tabControl1 = AddAxisPage(this.tabDomainAxis, this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel(), this.groupBoxOther = new DevComponents.DotNetBar.Controls.GroupPanel(),
                this.labelX1 = new DevComponents.DotNetBar.LabelX(), this.textBoxDomainAxisTitle = new DevComponents.DotNetBar.Controls.TextBoxX(),
                this.labelX2 = new DevComponents.DotNetBar.LabelX(), this.textBoxDomainAxisFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.bottonDomainAxisSelFont = new DevComponents.DotNetBar.ButtonX(),
                this.labelX3 = new DevComponents.DotNetBar.LabelX(), this.textBoxDomainAxisColor = new DevComponents.DotNetBar.Controls.TextBoxX(), this.buttonDomainAxisSelColor = new DevComponents.DotNetBar.ButtonX());
            this.tabDomainTick = AddTickPage(this.tabControl1, this.tabItemDomainTick = new DevComponents.DotNetBar.TabItem(),
                this.ckbShowTickLabel = new DevComponents.DotNetBar.Controls.CheckBoxX(), this.ckbShowTickMarks = new DevComponents.DotNetBar.Controls.CheckBoxX(),
                this.label8 = new DevComponents.DotNetBar.LabelX(), this.textBoxDomainTickFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.buttonDomainTickSelFont = new DevComponents.DotNetBar.ButtonX());
            this.bottonDomainAxisSelFont.Click += new System.EventHandler(this.bottonDomainAxisSelFont_Click);
            this.buttonDomainAxisSelColor.Click += new System.EventHandler(this.buttonDomainAxisSelColor_Click);
            this.ckbShowTickLabel.CheckedChanged += new System.EventHandler(this.ckbShowTickLabel_CheckedChanged);
            this.buttonDomainTickSelFont.Click += new System.EventHandler(this.buttonDomainTickSelFont_Click);

            this.tabRangeY = AddTab(this.tabControlPlot, this.tabItemRangeY = new DevComponents.DotNetBar.TabItem(), "Range Axis Y");
            this.tabControl2 = AddAxisPage(this.tabRangeY, this.groupPanel4 = new DevComponents.DotNetBar.Controls.GroupPanel(), this.groupPanel3 = new DevComponents.DotNetBar.Controls.GroupPanel(),
                this.labelX5 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeYTitle = new DevComponents.DotNetBar.Controls.TextBoxX(),
                this.labelX6 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeYFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.buttonRangeYSelFont = new DevComponents.DotNetBar.ButtonX(),
                this.labelX7 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeYColor = new DevComponents.DotNetBar.Controls.TextBoxX(), this.buttonRangeYSelColor = new DevComponents.DotNetBar.ButtonX());
            this.tabControlPanel1 = AddTickPage(this.tabControl2, this.tabItem1 = new DevComponents.DotNetBar.TabItem(),
                this.ckbRangeYShowTickLabel = new DevComponents.DotNetBar.Controls.CheckBoxX(), this.ckbRangeYTickMarks = new DevComponents.DotNetBar.Controls.CheckBoxX(),
                this.labelX4 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeYTickFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.buttonRangeTickSelFont = new DevComponents.DotNetBar.ButtonX());
            this.tabRangeYRange = AddRangePage(this.tabControl2, this.tabItemRangeYRange = new DevComponents.DotNetBar.TabItem(), this.ckbAutoAdjustRangeY = new DevComponents.DotNetBar.Controls.CheckBoxX(),
                this.label13 = new DevComponents.DotNetBar.LabelX(), this.textBoxMiniRangeY = new DevComponents.DotNetBar.Controls.TextBoxX(),
                this.label14 = new DevComponents.DotNetBar.LabelX(), this.textBoxMaxiRangeY = new DevComponents.DotNetBar.Controls.TextBoxX());
            this.buttonRangeYSelFont.Click += new System.EventHandler(this.buttonRangeYSelFont_Click);
            this.buttonRangeYSelColor.Click += new System.EventHandler(this.buttonRangeYSelColor_Click);
            this.ckbRangeYShowTickLabel.CheckedChanged += new System.EventHandler(this.ckbRangeYShowTickLabel_CheckedChanged);
            this.buttonRangeTickSelFont.Click += new System.EventHandler(this.buttonRangeYTickSelFont_Click);
            this.ckbAutoAdjustRangeY.CheckedChanged += new System.EventHandler(this.ckbAutoAdjustRangeY_CheckedChanged);

            this.tabRangeY2 = AddTab(this.tabControlPlot, this.tabItemRangeY2 = new DevComponents.DotNetBar.TabItem(), "Range Axis Y2");
            this.tabControl3 = AddAxisPage(this.tabRangeY2, this.groupPanel6 = new DevComponents.DotNetBar.Controls.GroupPanel(), this.groupPanel5 = new DevComponents.DotNetBar.Controls.GroupPanel(),
                this.labelX11 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeY2Title = new DevComponents.DotNetBar.Controls.TextBoxX(),
                this.labelX12 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeY2Font = new DevComponents.DotNetBar.Controls.TextBoxX(), this.btnRangeY2SelFont = new DevComponents.DotNetBar.ButtonX(),
                this.labelX13 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeY2Color = new DevComponents.DotNetBar.Controls.TextBoxX(), this.btnRangeY2SelColor = new DevComponents.DotNetBar.ButtonX());
            this.tabControlPanel3 = AddTickPage(this.tabControl3, this.tabItem3 = new DevComponents.DotNetBar.TabItem(),
                this.ckbRangeY2ShowTickLabel = new DevComponents.DotNetBar.Controls.CheckBoxX(), this.ckbRangeY2TickMarks = new DevComponents.DotNetBar.Controls.CheckBoxX(),
                this.labelX10 = new DevComponents.DotNetBar.LabelX(), this.textBoxRangeY2TickFont = new DevComponents.DotNetBar.Controls.TextBoxX(), this.btnRangeY2SelTickLabelFont = new DevComponents.DotNetBar.ButtonX());
            this.tabControlPanel2 = AddRangePage(this.tabControl3, this.tabItem2 = new DevComponents.DotNetBar.TabItem(), this.ckbAutoAdjustRangeY2 = new DevComponents.DotNetBar.Controls.CheckBoxX(),
                this.labelX8 = new DevComponents.DotNetBar.LabelX(), this.textBoxMiniRangeY2 = new DevComponents.DotNetBar.Controls.TextBoxX(),
                this.labelX9 = new DevComponents.DotNetBar.LabelX(), this.textBoxMaxiRangeY2 = new DevComponents.DotNetBar.Controls.TextBoxX());
            this.btnRangeY2SelFont.Click += new System.EventHandler(this.btnRangeY2SelFont_Click);
            this.btnRangeY2SelColor.Click += new System.EventHandler(this.btnRangeY2SelColor_Click);
            this.ckbRangeY2ShowTickLabel.CheckedChanged += new System.EventHandler(this.ckbRangeY2ShowTickLabel_CheckedChanged);
            this.btnRangeY2SelTickLabelFont.Click += new System.EventHandler(this.btnRangeY2SelTickLabelFont_Click);
            this.ckbAutoAdjustRangeY2.CheckedChanged += new System.EventHandler(this.ckbAutoAdjustRangeY2_CheckedChanged);

            // Appearance: chart (pane and legend), chart area, series
            this.tabAppearance = AddTab(this.tabControl, this.tabItemAppearance = new DevComponents.DotNetBar.TabItem(), "Appearance");
            this.tabControl4 = new DevComponents.DotNetBar.TabControl();
            this.tabControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabAppearance.Controls.Add(this.tabControl4);

            this.tabPageChart = AddTab(this.tabControl4, this.tabItemPageChart = new DevComponents.DotNetBar.TabItem(), "Chart");
            this.groupBoxAppChart = AddBorderGroup(this.tabPageChart,
                this.label21 = new DevComponents.DotNetBar.LabelX(), this.ckbAppBackColor = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.label22 = new DevComponents.DotNetBar.LabelX(), this.ckbAppBorderLineStyle = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.label23 = new DevComponents.DotNetBar.LabelX(), this.ckbAppBorderLineColor = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.label24 = new DevComponents.DotNetBar.LabelX(), this.ckbAppBorderLineWidth = new DevComponents.DotNetBar.Controls.ComboBoxEx());
            Place(this.tabPageChart, this.labelX20 = new DevComponents.DotNetBar.LabelX(), "Legend", 8, 180, 80);
            Place(this.tabPageChart, this.ckbLegendDisplay = new System.Windows.Forms.CheckBox(), "Show legend", 120, 178, 200);
            Place(this.tabPageChart, this.labelX21 = new DevComponents.DotNetBar.LabelX(), "Legend font", 8, 210, 100);
            Place(this.tabPageChart, this.textBoxLegendFont = new DevComponents.DotNetBar.Controls.TextBoxX(), "", 120, 208, 220);
            Place(this.tabPageChart, this.btnSelectLegFont = new DevComponents.DotNetBar.ButtonX(), "Select...", 350, 207, 80);
            this.textBoxLegendFont.Enabled = false;
            this.btnSelectLegFont.Click += new System.EventHandler(this.btnSelectLegFont_Click);

            this.tabPageChartArea = AddTab(this.tabControl4, this.tabItemPageChartArea = new DevComponents.DotNetBar.TabItem(), "Chart Area");
            this.groupBoxChartArea = AddBorderGroup(this.tabPageChartArea,
                this.labelX15 = new DevComponents.DotNetBar.LabelX(), this.ckbChartAreaBackColor = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.labelX16 = new DevComponents.DotNetBar.LabelX(), this.ckbChartAreaBorderStyle = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.labelX17 = new DevComponents.DotNetBar.LabelX(), this.ckbChartAreaBorderColor = new DevComponents.DotNetBar.Controls.ComboBoxEx(),
                this.labelX14 = new DevComponents.DotNetBar.LabelX(), this.ckbChartAreaBorderWidth = new DevComponents.DotNetBar.Controls.ComboBoxEx());

            // Series: Load adds one row per series to the 4-column table (name, colour swatch,
            // "Select..." button, symbol or fill combo).
            this.tabPageSeries = AddTab(this.tabControl4, this.tabItemPageSeries = new DevComponents.DotNetBar.TabItem(), "Series");
            this.tabPageSeries.AutoScroll = true;
            this.groupBoxSeriesColor = (DevComponents.DotNetBar.Controls.GroupPanel)Place(this.tabPageSeries, new DevComponents.DotNetBar.Controls.GroupPanel(), "Series", 8, 8, 460, 60);
            this.groupBoxSeriesColor.AutoSize = true;
            Place(this.groupBoxSeriesColor, this.labelX18 = new DevComponents.DotNetBar.LabelX(), "Series", 10, 18, 106);
            Place(this.groupBoxSeriesColor, this.labelColor = new DevComponents.DotNetBar.LabelX(), "Color", 116, 18, 106);
            Place(this.groupBoxSeriesColor, this.labelX19 = new DevComponents.DotNetBar.LabelX(), "", 222, 18, 106);
            Place(this.groupBoxSeriesColor, this.labelSymbol = new DevComponents.DotNetBar.LabelX(), "Symbol", 328, 18, 106);
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel.ColumnCount = 4;
            for (int i = 0; i < 4; i++)
            {
                this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            }
            Place(this.groupBoxSeriesColor, this.tableLayoutPanel, null, 6, 40, 430);

            // Form
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 452);
            this.Controls.Add(this.panelEx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graph Properties";
            this.Load += new System.EventHandler(this.GraphProperties_Load);
            this.ResumeLayout(false);
        }

        /// <summary>Adds the control to the parent at (x, y) with the given width and text.</summary>
        private static System.Windows.Forms.Control Place(System.Windows.Forms.Control parent, System.Windows.Forms.Control control, string text, int x, int y, int width, int height = 0)
        {
            if (text != null)
            {
                control.Text = text;
            }
            control.Location = new System.Drawing.Point(x, y);
            control.Width = width;
            if (height > 0)
            {
                control.Height = height;
            }
            parent.Controls.Add(control);
            return control;
        }

        private static DevComponents.DotNetBar.TabControlPanel AddTab(DevComponents.DotNetBar.TabControl tabs, DevComponents.DotNetBar.TabItem item, string text)
        {
            DevComponents.DotNetBar.TabControlPanel panel = new DevComponents.DotNetBar.TabControlPanel();
            item.AttachedControl = panel;
            item.Text = text;
            tabs.Tabs.Add(item);
            return panel;
        }

        /// <summary>Font and colour rows: a read-only summary box and a "Select..." button each.</summary>
        private static void AddFontAndColorRows(System.Windows.Forms.Control parent, int top,
            DevComponents.DotNetBar.LabelX fontLabel, DevComponents.DotNetBar.Controls.TextBoxX font, DevComponents.DotNetBar.ButtonX fontButton,
            DevComponents.DotNetBar.LabelX colorLabel, DevComponents.DotNetBar.Controls.TextBoxX color, DevComponents.DotNetBar.ButtonX colorButton)
        {
            Place(parent, fontLabel, "Font", 12, top + 2, 80);
            Place(parent, font, "", 100, top, 250);
            Place(parent, fontButton, "Select...", 360, top - 1, 80);
            Place(parent, colorLabel, "Color", 12, top + 32, 80);
            Place(parent, color, "", 100, top + 30, 250);
            Place(parent, colorButton, "Select...", 360, top + 29, 80);
        }

        /// <summary>
        /// An axis page: the title group (text, font, colour) and a group with a tab control for
        /// the tick and range pages, which is returned.
        /// </summary>
        private static DevComponents.DotNetBar.TabControl AddAxisPage(DevComponents.DotNetBar.TabControlPanel page,
            DevComponents.DotNetBar.Controls.GroupPanel axisGroup, DevComponents.DotNetBar.Controls.GroupPanel otherGroup,
            DevComponents.DotNetBar.LabelX titleLabel, DevComponents.DotNetBar.Controls.TextBoxX title,
            DevComponents.DotNetBar.LabelX fontLabel, DevComponents.DotNetBar.Controls.TextBoxX font, DevComponents.DotNetBar.ButtonX fontButton,
            DevComponents.DotNetBar.LabelX colorLabel, DevComponents.DotNetBar.Controls.TextBoxX color, DevComponents.DotNetBar.ButtonX colorButton)
        {
            Place(page, axisGroup, "Axis", 6, 6, 460, 120);
            Place(axisGroup, titleLabel, "Title", 12, 22, 80);
            Place(axisGroup, title, "", 100, 20, 250);
            AddFontAndColorRows(axisGroup, 50, fontLabel, font, fontButton, colorLabel, color, colorButton);
            Place(page, otherGroup, "Other", 6, 130, 460, 170);
            DevComponents.DotNetBar.TabControl tabs = new DevComponents.DotNetBar.TabControl();
            tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            otherGroup.Controls.Add(tabs);
            return tabs;
        }

        private static DevComponents.DotNetBar.TabControlPanel AddTickPage(DevComponents.DotNetBar.TabControl tabs, DevComponents.DotNetBar.TabItem item,
            DevComponents.DotNetBar.Controls.CheckBoxX showLabels, DevComponents.DotNetBar.Controls.CheckBoxX showMarks,
            DevComponents.DotNetBar.LabelX fontLabel, DevComponents.DotNetBar.Controls.TextBoxX font, DevComponents.DotNetBar.ButtonX fontButton)
        {
            DevComponents.DotNetBar.TabControlPanel page = AddTab(tabs, item, "Ticks");
            Place(page, showLabels, "Show tick labels", 10, 10, 180);
            Place(page, showMarks, "Show tick marks", 200, 10, 180);
            Place(page, fontLabel, "Tick label font", 10, 42, 100);
            Place(page, font, "", 110, 40, 220);
            Place(page, fontButton, "Select...", 340, 39, 80);
            return page;
        }

        private static DevComponents.DotNetBar.TabControlPanel AddRangePage(DevComponents.DotNetBar.TabControl tabs, DevComponents.DotNetBar.TabItem item,
            DevComponents.DotNetBar.Controls.CheckBoxX autoAdjust, DevComponents.DotNetBar.LabelX minLabel, DevComponents.DotNetBar.Controls.TextBoxX min,
            DevComponents.DotNetBar.LabelX maxLabel, DevComponents.DotNetBar.Controls.TextBoxX max)
        {
            DevComponents.DotNetBar.TabControlPanel page = AddTab(tabs, item, "Range");
            Place(page, autoAdjust, "Auto adjust range", 10, 10, 200);
            Place(page, minLabel, "Minimum", 10, 42, 90);
            Place(page, min, "", 110, 40, 120);
            Place(page, maxLabel, "Maximum", 10, 72, 90);
            Place(page, max, "", 110, 70, 120);
            return page;
        }

        /// <summary>Back colour, border style, border colour and border width of a pane part.</summary>
        private static DevComponents.DotNetBar.Controls.GroupPanel AddBorderGroup(System.Windows.Forms.Control page,
            DevComponents.DotNetBar.LabelX backLabel, DevComponents.DotNetBar.Controls.ComboBoxEx back,
            DevComponents.DotNetBar.LabelX styleLabel, DevComponents.DotNetBar.Controls.ComboBoxEx style,
            DevComponents.DotNetBar.LabelX colorLabel, DevComponents.DotNetBar.Controls.ComboBoxEx color,
            DevComponents.DotNetBar.LabelX widthLabel, DevComponents.DotNetBar.Controls.ComboBoxEx width)
        {
            DevComponents.DotNetBar.Controls.GroupPanel group = (DevComponents.DotNetBar.Controls.GroupPanel)Place(page, new DevComponents.DotNetBar.Controls.GroupPanel(), "Back and Border", 8, 8, 460, 160);
            Place(group, backLabel, "Back color", 12, 24, 100);
            Place(group, back, "", 120, 22, 200);
            back.Items.AddRange(colorNames);
            Place(group, styleLabel, "Border style", 12, 56, 100);
            Place(group, style, "", 120, 54, 200);
            style.Items.AddRange(lineStyleNames);
            Place(group, colorLabel, "Border color", 12, 88, 100);
            Place(group, color, "", 120, 86, 200);
            color.Items.AddRange(colorNames);
            Place(group, widthLabel, "Border width", 12, 120, 100);
            Place(group, width, "", 120, 118, 200);
            width.Items.AddRange(lineWidths);
            return group;
        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.TabControl tabControl;
        private DevComponents.DotNetBar.TabControlPanel tabTitle;
        private DevComponents.DotNetBar.TabItem titleTabItem;
        private DevComponents.DotNetBar.TabControlPanel tabPlot;
        private DevComponents.DotNetBar.TabItem plotTabItem;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleText;
        private DevComponents.DotNetBar.LabelX label4;
        private DevComponents.DotNetBar.LabelX label3;
        private DevComponents.DotNetBar.LabelX label2;
        private DevComponents.DotNetBar.LabelX label1;
        private DevComponents.DotNetBar.ButtonX btnTitleSelectColor;
        private DevComponents.DotNetBar.ButtonX btnTitleSelectFont;
        private System.Windows.Forms.CheckBox ckbShowTitle;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxPlot;
        private DevComponents.DotNetBar.TabControl tabControlPlot;
        private DevComponents.DotNetBar.TabControlPanel tabDomainAxis;
        private DevComponents.DotNetBar.TabItem tabItemDomainAxis;
        private DevComponents.DotNetBar.TabControlPanel tabRangeY;
        private DevComponents.DotNetBar.TabItem tabItemRangeY;
        private DevComponents.DotNetBar.TabControlPanel tabRangeY2;
        private DevComponents.DotNetBar.TabItem tabItemRangeY2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.ButtonX buttonDomainAxisSelColor;
        private DevComponents.DotNetBar.ButtonX bottonDomainAxisSelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisTitle;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxOther;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabDomainTick;
        private DevComponents.DotNetBar.TabItem tabItemDomainTick;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbShowTickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainTickFont;
        private DevComponents.DotNetBar.LabelX label8;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbShowTickLabel;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.ButtonX buttonRangeTickSelFont;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeYTickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYTickFont;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeYShowTickLabel;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.ButtonX buttonRangeYSelColor;
        private DevComponents.DotNetBar.ButtonX buttonRangeYSelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYTitle;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.ButtonX buttonDomainTickSelFont;
        private DevComponents.DotNetBar.TabControlPanel tabRangeYRange;
        private DevComponents.DotNetBar.TabItem tabItemRangeYRange;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMaxiRangeY;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMiniRangeY;
        private DevComponents.DotNetBar.LabelX label13;
        private DevComponents.DotNetBar.LabelX label14;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbAutoAdjustRangeY;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMaxiRangeY2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMiniRangeY2;
        private DevComponents.DotNetBar.LabelX labelX8;
        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbAutoAdjustRangeY2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelTickLabelFont;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeY2TickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2TickFont;
        private DevComponents.DotNetBar.LabelX labelX10;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeY2ShowTickLabel;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel6;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelColor;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Color;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Font;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Title;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.LabelX labelX12;
        private DevComponents.DotNetBar.LabelX labelX13;
        private DevComponents.DotNetBar.TabControlPanel tabAppearance;
        private DevComponents.DotNetBar.TabItem tabItemAppearance;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private DevComponents.DotNetBar.TabControlPanel tabPageChart;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxAppChart;
        private DevComponents.DotNetBar.TabItem tabItemPageChart;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineWidth;
        private DevComponents.DotNetBar.LabelX label24;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineColor;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineStyle;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBackColor;
        private DevComponents.DotNetBar.LabelX label21;
        private DevComponents.DotNetBar.LabelX label22;
        private DevComponents.DotNetBar.LabelX label23;
        private DevComponents.DotNetBar.TabControlPanel tabPageSeries;
        private DevComponents.DotNetBar.TabItem tabItemPageSeries;
        private DevComponents.DotNetBar.TabControlPanel tabPageChartArea;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxChartArea;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderWidth;
        private DevComponents.DotNetBar.LabelX labelX14;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderColor;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderStyle;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBackColor;
        private DevComponents.DotNetBar.LabelX labelX15;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.LabelX labelX17;
        private DevComponents.DotNetBar.TabItem tabItemPageChartArea;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxSeriesColor;
        private DevComponents.DotNetBar.LabelX labelSymbol;
        private DevComponents.DotNetBar.Validator.Highlighter highlighter;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevComponents.DotNetBar.LabelX labelColor;
        private DevComponents.DotNetBar.LabelX labelX18;
        private DevComponents.DotNetBar.LabelX labelX19;
        private DevComponents.DotNetBar.LabelX labelX20;
        private System.Windows.Forms.CheckBox ckbLegendDisplay;
        private DevComponents.DotNetBar.LabelX labelX21;
        private DevComponents.DotNetBar.ButtonX btnSelectLegFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxLegendFont;
        private ZedGraph.ZedGraphControl chart;
        private ZedGraph.GraphPane chartArea;
        private System.Data.DataTable dataTable;
        private ZedGraph.LineItem[] lineItems;
        private ZedGraph.BarItem barItem;
        private GraphConstants.ChartType chartType;
        private DevComponents.DotNetBar.Controls.TextBoxX[] arrTextBoxSeries;
        private DevComponents.DotNetBar.ButtonX[] arrButtonSeries;
        private DevComponents.DotNetBar.Controls.ComboBoxEx[] arrCmbSymbol;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxSeries;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbFillType;
    }
}
