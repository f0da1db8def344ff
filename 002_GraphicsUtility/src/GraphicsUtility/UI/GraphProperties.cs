/*
 * Lets a user edit the appearance of a ZedGraph pane in a dialog: its title, X, Y and Y2 axes,
 * legend, fills, borders and series colors. A constructor stores the control and the pane, plus
 * either line curves or one bar item, and the chart type decides which series rows Load builds.
 * Load copies the pane's current text, FontSpec objects, scale bounds and border and fill values
 * into the controls and the font fields. The font and color button handlers then replace or edit
 * those fields through FontDialog and ColorDialog and refresh their display boxes. The checkbox
 * handlers copy their state into the show and auto-adjust flags, which hold the pending settings
 * together with the font fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using ZedGraph;

namespace GraphicsUtility.UI
{
    public partial class GraphProperties : Form
    {
        /// <summary>
        /// Default fonts for each titled element. Load overwrites each of these with the FontSpec
        /// read from the pane, so the defaults only hold until the form loads.
        /// </summary>
        private FontSpec titleFont = new FontSpec("Arial", 12, Color.Black, true, false, false);                
        private FontSpec titleAxisXFont = new FontSpec("Arial", 12, Color.Black, true, false, false);
        /// <summary>
        /// The show flags mirror the tick-label checkboxes and change only through their
        /// CheckedChanged handlers.
        /// </summary>
        private Boolean labelAxisXShow = true;
        private FontSpec titleLabelAxisXFont = new FontSpec("Trebuchet MS", 8.25f, Color.Black, true, false, false);
        private FontSpec titleAxisYFont = new FontSpec("Arial", 12, Color.Black, true, false, false);
        private Boolean labelAxisYShow = true;                
        private FontSpec titleLabelAxisYFont = new FontSpec("Trebuchet MS", 8.25f, Color.Black, true, false, false);
        /// <summary>
        /// While true, the Y min and max boxes stay disabled. The Y2 flag below works the same way
        /// for its own boxes.
        /// </summary>
        private Boolean bYAutoAdjust = true;
        private FontSpec titleAxisY2Font = new FontSpec("Arial", 12, Color.Black, true, false, false);
        private Boolean labelAxisY2Show = true;
        private FontSpec titleLabelAxisY2Font = new FontSpec("Trebuchet MS", 8.25f, Color.Black, true, false, false);
        private Boolean bY2AutoAdjust = true;
        private FontSpec legendFont = new FontSpec("Arial", 8, Color.Black, false, false, false);

        /// <summary>
        /// Builds the series list from the pane itself. OfType keeps only LineItem curves, so any
        /// other curve kind on the pane gets no row. The dataTable argument is only stored.
        /// </summary>
        public GraphProperties(ZedGraphControl chart, GraphPane chartArea, DataTable dataTable)
        {
            InitializeComponent();
            this.chart = chart;
            this.chartArea = chartArea;
            this.dataTable = dataTable;
            // chartType stays LineChart here, so Load lists the pane's line curves.
            this.lineItems = chartArea.CurveList.OfType<LineItem>().ToArray();
        }

        /// <summary>
        /// The caller chooses the curves. Array order sets row order, and index i ties each row's
        /// text box, button and combo to lineItems[i].
        /// </summary>
        public GraphProperties(ZedGraphControl chart, GraphPane chartArea, LineItem[] lineItems)
        {
            InitializeComponent();
            this.chart = chart;
            this.chartArea = chartArea;
            this.lineItems = lineItems;
            this.chartType = GraphConstants.ChartType.LineChart;
        }

        /// <summary>
        /// Only this constructor sets barItem, and the BarChart branch of Load dereferences it.
        /// </summary>
        public GraphProperties(ZedGraphControl chart, GraphPane chartArea, BarItem barItem)
        {
            InitializeComponent();
            this.chart = chart;
            this.chartArea = chartArea;
            this.barItem = barItem;
            this.chartType = GraphConstants.ChartType.BarChart;
        }

        /// <summary>
        /// Fills every control from the pane's current state, then builds one series row per line
        /// curve or a single row for the bar item.
        /// </summary>
        private void GraphProperties_Load(object sender, EventArgs e)
        {
            this.styleManager.ManagerStyle = GraphConstants.setStyleManager();

            // These boxes are display-only. Font and color change only through the Select buttons,
            // whose handlers rewrite the box text and color.
            textBoxTitleFont.Enabled = false;
            textBoxTitleColor.Enabled = false;

            if (chartArea.Title.IsVisible)
            {
                ckbShowTitle.Checked = true;
            }
            else
            {
                ckbShowTitle.Checked = false;
            }
            textBoxTitleText.Text = chartArea.Title.Text;
            // Stores the pane's own FontSpec object in the field. The color handlers later set
            // FontColor on that same object.
            titleFont = chartArea.Title.FontSpec;
            // The display format is family, one style word, then size, for example "Arial, Bold,
            // 12".
            textBoxTitleFont.Text = titleFont.Family.ToString() + ", " + this.getFontStyle(titleFont) + ", " + titleFont.Size;
            textBoxTitleColor.BackColor = titleFont.FontColor;

            textBoxDomainAxisFont.Enabled = false;
            textBoxDomainAxisColor.Enabled = false;
            textBoxDomainTickFont.Enabled = false;
            textBoxDomainAxisTitle.Text = chartArea.XAxis.Title.Text;
            titleAxisXFont = chartArea.XAxis.Title.FontSpec;
            textBoxDomainAxisFont.Text = titleAxisXFont.Family.ToString() + ", " + this.getFontStyle(titleAxisXFont) + ", " + titleAxisXFont.Size;
            textBoxDomainAxisColor.BackColor = titleAxisXFont.FontColor;
            
            this.ckbShowTickLabel.Checked = chartArea.XAxis.Scale.IsVisible;
            // The tick-mark checkbox is always checked here. It is not read from the pane.
            this.ckbShowTickMarks.Checked = true;
            titleLabelAxisXFont = chartArea.XAxis.Scale.FontSpec;
            textBoxDomainTickFont.Text = titleLabelAxisXFont.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisXFont) + ", " + titleLabelAxisXFont.Size;

            textBoxRangeYFont.Enabled = false;
            textBoxRangeYColor.Enabled = false;
            textBoxRangeYTickFont.Enabled = false;
            // The min and max boxes start disabled to match auto-adjust, which is checked a few
            // lines below.
            textBoxMiniRangeY.Enabled = false;
            textBoxMaxiRangeY.Enabled = false;
            textBoxRangeYTitle.Text = chartArea.YAxis.Title.Text;
            titleAxisYFont = chartArea.YAxis.Title.FontSpec;
            textBoxRangeYFont.Text = titleAxisYFont.Family.ToString() + ", " + this.getFontStyle(titleAxisYFont) + ", " + titleAxisYFont.Size;
            textBoxRangeYColor.BackColor = titleAxisYFont.FontColor;

            this.ckbRangeYShowTickLabel.Checked = chartArea.YAxis.Scale.IsVisible;
            this.ckbRangeYTickMarks.Checked = true;
            titleLabelAxisYFont = chartArea.YAxis.Scale.FontSpec;
            textBoxRangeYTickFont.Text = titleLabelAxisYFont.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisYFont) + ", " + titleLabelAxisYFont.Size;

            // Auto-adjust is always checked on load, whatever the pane's scale currently uses. The
            // min and max boxes still show the scale's present values, with "." as the decimal
            // separator that btnOK_Click parses.
            ckbAutoAdjustRangeY.Checked = true;
            textBoxMiniRangeY.Text = chartArea.YAxis.Scale.Min.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxMaxiRangeY.Text = chartArea.YAxis.Scale.Max.ToString(System.Globalization.CultureInfo.InvariantCulture);

            textBoxRangeY2Font.Enabled = false;
            textBoxRangeY2Color.Enabled = false;
            textBoxRangeY2TickFont.Enabled = false;
            textBoxMiniRangeY2.Enabled = false;
            textBoxMaxiRangeY2.Enabled = false;
            textBoxRangeY2Title.Text = chartArea.Y2Axis.Title.Text;
            titleAxisY2Font = chartArea.Y2Axis.Title.FontSpec;
            textBoxRangeY2Font.Text = titleAxisY2Font.Family.ToString() + ", " + this.getFontStyle(titleAxisY2Font) + ", " + titleAxisY2Font.Size;
            textBoxRangeY2Color.BackColor = titleAxisY2Font.FontColor;

            this.ckbRangeY2ShowTickLabel.Checked = chartArea.Y2Axis.Scale.IsVisible;
            this.ckbRangeY2TickMarks.Checked = true;
            titleLabelAxisY2Font = chartArea.Y2Axis.Scale.FontSpec;
            textBoxRangeY2TickFont.Text = titleLabelAxisY2Font.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisY2Font) + ", " + titleLabelAxisY2Font.Size;

            ckbAutoAdjustRangeY2.Checked = true;
            textBoxMiniRangeY2.Text = chartArea.Y2Axis.Scale.Min.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxMaxiRangeY2.Text = chartArea.Y2Axis.Scale.Max.ToString(System.Globalization.CultureInfo.InvariantCulture);


            // These values come from the pane-level Fill and Border. The Chart values further down
            // describe the inner plotting rectangle instead.
            ckbAppBackColor.Text = chartArea.Fill.Color.Name;
            ckbAppBorderLineStyle.Text = chartArea.Border.Style.ToString();
            ckbAppBorderLineColor.Text = chartArea.Border.Color.Name;
            // Invariant culture gives a "." decimal separator, matching the scale bounds above.
            ckbAppBorderLineWidth.Text = chartArea.Border.Width.ToString(System.Globalization.CultureInfo.InvariantCulture);

            ckbLegendDisplay.Checked = chartArea.Legend.IsVisible;
            legendFont = chartArea.Legend.FontSpec;
            textBoxLegendFont.Text = legendFont.Family.ToString() + ", " + this.getFontStyle(legendFont) + ", " + legendFont.Size;

            ckbChartAreaBackColor.Text = chartArea.Chart.Fill.Color.Name;
            ckbChartAreaBorderStyle.Text = chartArea.Chart.Border.Style.ToString();
            ckbChartAreaBorderColor.Text = chartArea.Chart.Border.Color.Name;
            ckbChartAreaBorderWidth.Text = chartArea.Chart.Border.Width.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (this.chartType == GraphConstants.ChartType.LineChart)
            {
                // The panel gets one row more than there are curves. Its height is 35 per row plus
                // 25, so 3 curves give RowCount 4 and height 4 * 35 + 25 = 165.
                tableLayoutPanel.RowCount = (lineItems.Length + 1);
                tableLayoutPanel.Height = (lineItems.Length + 1) * 35 + 25;
                tableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                // These arrays run parallel to lineItems. selectSeriesColor finds a row by looking
                // up index i in arrButtonSeries.
                this.arrTextBoxSeries = new TextBoxX[lineItems.Length];
                this.arrButtonSeries = new ButtonX[lineItems.Length];
                this.arrCmbSymbol = new ComboBoxEx[lineItems.Length];
                for (int i = 0; i < lineItems.Length; i++)
                {
                    LineItem lineItem = lineItems[i];
                    RowStyle rs = new RowStyle(SizeType.Absolute, 35);
                    this.tableLayoutPanel.RowStyles.Add(rs);
                    // Each curve adds four controls in this order: label, color box, button,
                    // symbol combo. The TableLayoutPanel places each added control in its next
                    // free cell.
                    DevComponents.DotNetBar.LabelX label = new DevComponents.DotNetBar.LabelX();
                    label.Text = lineItem.Label.Text;
                    label.Anchor = AnchorStyles.None;
                    label.Height = 20;
                    label.Width = 100;
                    this.tableLayoutPanel.Controls.Add(label);

                    TextBoxX textBoxSeries = new TextBoxX();
                    // The text box serves as a color swatch showing the curve's current color.
                    textBoxSeries.BackColor = lineItem.Color;
                    textBoxSeries.Anchor = AnchorStyles.None;
                    textBoxSeries.Height = 20;
                    textBoxSeries.Width = 100;
                    arrTextBoxSeries[i] = textBoxSeries;
                    this.tableLayoutPanel.Controls.Add(textBoxSeries);

                    ButtonX buttonSeries = new ButtonX();
                    buttonSeries.Text = "Select...";
                    buttonSeries.Anchor = AnchorStyles.None;
                    buttonSeries.Height = 20;
                    buttonSeries.Width = 100;
                    // Every row's button shares one handler, which tells rows apart by the sender
                    // reference.
                    buttonSeries.Click += new EventHandler(selectSeriesColor);
                    arrButtonSeries[i] = buttonSeries;
                    this.tableLayoutPanel.Controls.Add(buttonSeries);

                    ComboBoxEx cmBoxSymbol = new ComboBoxEx();
                    // The combo starts with the current symbol type's text. The items below are
                    // the choices offered.
                    cmBoxSymbol.Text = lineItem.Symbol.Type.ToString();
                    cmBoxSymbol.Anchor = AnchorStyles.None;
                    cmBoxSymbol.Height = 20;
                    cmBoxSymbol.Width = 100;
                    cmBoxSymbol.Items.AddRange(new object[] {
                            "None",
                            "Circle",
                            "Diamond",
                            "HDash",
                            "Plus",
                            "Square",
                            "Star",
                            "Triangle Down",
                            "VDash",
                            "XCross"});
                    arrCmbSymbol[i] = cmBoxSymbol;
                    this.tableLayoutPanel.Controls.Add(cmBoxSymbol);
                }
            }
            // The bar layout uses a single row at a fixed height of 75, since only one BarItem is
            // handled.
            if (this.chartType == GraphConstants.ChartType.BarChart)
            {
                // In this layout the last column holds the fill type instead of a symbol.
                labelSymbol.Text = "Fill Type";
                tableLayoutPanel.RowCount = 1;
                tableLayoutPanel.Height = 75;
                tableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
                RowStyle rs = new RowStyle(SizeType.Absolute, 35);
                this.tableLayoutPanel.RowStyles.Add(rs);
                DevComponents.DotNetBar.LabelX label = new DevComponents.DotNetBar.LabelX();
                label.Text = this.barItem.Label.Text;
                label.Anchor = AnchorStyles.None;
                label.Height = 20;
                label.Width = 100;
                tableLayoutPanel.Controls.Add(label);

                // Kept in a field, not an array, because selectSeriesColor writes the picked color
                // into this one box.
                this.textBoxSeries = new TextBoxX();
                textBoxSeries.BackColor = barItem.Color;
                textBoxSeries.Anchor = AnchorStyles.None;                
                textBoxSeries.Height = 20;
                textBoxSeries.Width = 100;
                tableLayoutPanel.Controls.Add(textBoxSeries);

                ButtonX buttonSeries = new ButtonX();
                buttonSeries.Text = "Select...";
                buttonSeries.Anchor = AnchorStyles.None;
                buttonSeries.Height = 20;
                buttonSeries.Width = 100;
                buttonSeries.Click += new EventHandler(selectSeriesColor);
                tableLayoutPanel.Controls.Add(buttonSeries);

                // Stored in a field so its selection can be read after Load. It starts with the
                // bar fill's current type name.
                cmbFillType = new ComboBoxEx();
                cmbFillType.Text = barItem.Bar.Fill.Type.ToString();
                cmbFillType.Anchor = AnchorStyles.None;
                cmbFillType.Height = 20;
                cmbFillType.Width = 100;
                cmbFillType.Items.AddRange(new object[] {
                            "None",
                            "Solid",
                            "Brush",
                            "GradientByColorValue",
                            "GradientByX",
                            "GradientByY",
                            "GradientByZ"});
                tableLayoutPanel.Controls.Add(cmbFillType);
                
            }
        }

        /// <summary>
        /// Opens a ColorDialog for the row whose button was clicked and previews the result in that
        /// row's text box.
        /// </summary>
        private void selectSeriesColor(object sender, EventArgs e)
        {
            // With no braces, this if governs the whole for loop below it.
            if(chartType == GraphConstants.ChartType.LineChart)
            for(int i = 0; i < lineItems.Length; i++)
            {
                // Reference comparison, so only the row that owns the clicked button opens a
                // dialog.
                if(sender == arrButtonSeries[i])
                {
                    ColorDialog dlg = new ColorDialog();                    
                    // On cancel, the swatch keeps its previous color.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {                        
                        arrTextBoxSeries[i].BackColor = dlg.Color;                        
                    }
                }
            }
            // The bar layout has only one button, so no lookup is needed.
            if (this.chartType == GraphConstants.ChartType.BarChart)
            {
                ColorDialog dlg = new ColorDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxSeries.BackColor = dlg.Color;
                }
            }
        }

        /// <summary>
        /// Returns one style word by priority: Bold, then Italic, then Underline, else Regular. For
        /// example, a bold italic font yields "Bold".
        /// </summary>
        private String getFontStyle(FontSpec fs)
        {
            if (fs.IsBold)
            {
                return "Bold";
            }
            else if (fs.IsItalic)
            {
                return "Italic";
            }
            else if (fs.IsUnderline)
            {
                return "Underline";
            }
            return "Regular";
        }

        /// <summary>
        /// Uses the same priority as getFontStyle to build the single FontStyle that seeds each
        /// FontDialog. For example, bold plus underline gives FontStyle.Bold.
        /// </summary>
        private System.Drawing.FontStyle setFontStyle(FontSpec fs)
        {
            if (fs.IsBold)
            {
                return FontStyle.Bold;
            }
            else if (fs.IsItalic)
            {
                return FontStyle.Italic;
            }
            else if (fs.IsUnderline)
            {
                return FontStyle.Underline;
            }
            return FontStyle.Regular;
        }

        private void btnTitleSelectFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog with the current title font so the user starts from the present
            // setting.
            dlg.Font = new System.Drawing.Font(titleFont.Family.ToString(), titleFont.Size, this.setFontStyle(titleFont));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Replaces the field with a new FontSpec built from the dialog's family name
                // (GetName(0) asks for the language-neutral name), size and style flags.
                titleFont = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            // The refresh runs even on cancel, which simply redisplays the unchanged font.
            textBoxTitleFont.Text = titleFont.Family.ToString() + ", " + this.getFontStyle(titleFont) + ", " + titleFont.Size;
        }

        private void btnTitleSelectColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();            
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Sets FontColor on the existing FontSpec object, which after Load is the one read
                // from the pane's title.
                titleFont.FontColor = dlg.Color;
            }
            // The swatch always shows the field's color, so a cancelled dialog leaves it as it
            // was.
            textBoxTitleColor.BackColor = titleFont.FontColor;
        }

        private void bottonDomainAxisSelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Follows the same pattern as the title font, applied to the X axis title.
            dlg.Font = new System.Drawing.Font(titleAxisXFont.Family.ToString(), titleAxisXFont.Size, this.setFontStyle(titleAxisXFont));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The selected font replaces titleAxisXFont outright. The display line below then
                // re-reads it.
                titleAxisXFont = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxDomainAxisFont.Text = titleAxisXFont.Family.ToString() + ", " + this.getFontStyle(titleAxisXFont) + ", " + titleAxisXFont.Size;
        }

        private void buttonDomainAxisSelColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Edits the FontColor of the object held in titleAxisXFont. After Load, that is
                // the X axis title's FontSpec.
                titleAxisXFont.FontColor = dlg.Color;
            }
            textBoxDomainAxisColor.BackColor = titleAxisXFont.FontColor;
        }

        private void ckbShowTickLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Only the flag changes here. The pane itself is not touched by this handler.
            labelAxisXShow = this.ckbShowTickLabel.Checked;
        }

        private void buttonDomainTickSelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog from the X tick-label font, which Load took from the X scale.
            dlg.Font = new System.Drawing.Font(titleLabelAxisXFont.Family.ToString(), titleLabelAxisXFont.Size, this.setFontStyle(titleLabelAxisXFont));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                titleLabelAxisXFont = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxDomainTickFont.Text = titleLabelAxisXFont.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisXFont) + ", " + titleLabelAxisXFont.Size;
        }

        private void buttonRangeYSelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog from the Y axis title font, which Load took from the pane's YAxis.
            dlg.Font = new System.Drawing.Font(titleAxisYFont.Family.ToString(), titleAxisYFont.Size, this.setFontStyle(titleAxisYFont));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                titleAxisYFont = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxRangeYFont.Text = titleAxisYFont.Family.ToString() + ", " + this.getFontStyle(titleAxisYFont) + ", " + titleAxisYFont.Size;
        }

        private void buttonRangeYSelColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Edits the FontColor of the object held in titleAxisYFont, as the X and title
                // color handlers do for theirs.
                titleAxisYFont.FontColor = dlg.Color;
            }
            textBoxRangeYColor.BackColor = titleAxisYFont.FontColor;
        }

        private void ckbRangeYShowTickLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the Y tick-label checkbox state into labelAxisYShow.
            labelAxisYShow = this.ckbRangeYShowTickLabel.Checked;
        }

        private void buttonRangeYTickSelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog from the Y tick-label font, which Load took from the Y scale.
            dlg.Font = new System.Drawing.Font(titleLabelAxisYFont.Family.ToString(), titleLabelAxisYFont.Size, this.setFontStyle(titleLabelAxisYFont));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                titleLabelAxisYFont = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxRangeYTickFont.Text = titleLabelAxisYFont.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisYFont) + ", " + titleLabelAxisYFont.Size;
        }

        /// <summary>
        /// When checked, the min and max boxes are disabled. Unchecking it enables them so the user
        /// can type fixed bounds.
        /// </summary>
        private void ckbAutoAdjustRangeY_CheckedChanged(object sender, EventArgs e)
        {
            // The flag and the boxes' Enabled state stay in step because both are set here from
            // the same Checked value.
            bYAutoAdjust = this.ckbAutoAdjustRangeY.Checked;
            if (bYAutoAdjust)
            {
                textBoxMiniRangeY.Enabled = false;
                textBoxMaxiRangeY.Enabled = false;
            }
            else
            {
                textBoxMiniRangeY.Enabled = true;
                textBoxMaxiRangeY.Enabled = true;
            }
        }

        private void btnRangeY2SelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog from the Y2 axis title font, which Load took from the pane's
            // Y2Axis.
            dlg.Font = new System.Drawing.Font(titleAxisY2Font.Family.ToString(), titleAxisY2Font.Size, this.setFontStyle(titleAxisY2Font));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                titleAxisY2Font = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxRangeY2Font.Text = titleAxisY2Font.Family.ToString() + ", " + this.getFontStyle(titleAxisY2Font) + ", " + titleAxisY2Font.Size;
        }

        private void btnRangeY2SelColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Edits the FontColor of the object held in titleAxisY2Font.
                titleAxisY2Font.FontColor = dlg.Color;
            }
            textBoxRangeY2Color.BackColor = titleAxisY2Font.FontColor;
        }

        private void ckbRangeY2ShowTickLabel_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the Y2 tick-label checkbox state into labelAxisY2Show.
            labelAxisY2Show = this.ckbRangeY2ShowTickLabel.Checked;
        }

        private void btnRangeY2SelTickLabelFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            // Seeds the dialog from the Y2 tick-label font, which Load took from the Y2 scale.
            dlg.Font = new System.Drawing.Font(titleLabelAxisY2Font.Family.ToString(), titleLabelAxisY2Font.Size, this.setFontStyle(titleLabelAxisY2Font));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The selected font replaces titleLabelAxisY2Font. The display box below is
                // refreshed whether or not the dialog was confirmed.
                titleLabelAxisY2Font = new FontSpec(dlg.Font.FontFamily.GetName(0), dlg.Font.Size, Color.Black, dlg.Font.Bold, dlg.Font.Italic, dlg.Font.Underline);
            }
            textBoxRangeY2TickFont.Text = titleLabelAxisY2Font.Family.ToString() + ", " + this.getFontStyle(titleLabelAxisY2Font) + ", " + titleLabelAxisY2Font.Size;
        }
    }
}
