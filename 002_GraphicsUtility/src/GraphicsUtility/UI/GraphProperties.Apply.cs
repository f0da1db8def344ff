/*
 * Backs the OK and Cancel buttons of a ZedGraph properties dialog, and maps combo box text to
 * drawing values. btnOK_Click calls validateField first and, only if it passes, copies the
 * dialog's current control values into the pane held in chartArea: titles, fonts, tick label
 * visibility, Y ranges, fills, borders, legend and per-series styling. After that it redraws the
 * chart and closes the form. Font fields such as legendFont and the flag bY2AutoAdjust are set by
 * other handlers and are read only when OK is pressed. Text from the combo boxes is turned into
 * colours, dash styles, symbols and fill types through switch lookups that fall back to a default
 * for unknown text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using static GraphicsUtility.UI.GraphConstants;

namespace GraphicsUtility.UI
{
    public partial class GraphProperties : Form
    {
        #region Uh Oh

        /// <summary>
        /// The flag, not the checkbox, is what btnOK_Click reads to decide whether to write the
        /// typed Y2 bounds. Disabling the range boxes does not exempt them from validateField,
        /// which still requires numeric text in them.
        /// </summary>
        private void ckbAutoAdjustRangeY2_CheckedChanged(object sender, System.EventArgs e)
        {
            bY2AutoAdjust = ckbAutoAdjustRangeY2.Checked;
            if (bY2AutoAdjust)
            {
                textBoxMiniRangeY2.Enabled = false;
                textBoxMaxiRangeY2.Enabled = false;
            }
            else
            {
                textBoxMiniRangeY2.Enabled = true;
                textBoxMaxiRangeY2.Enabled = true;
            }
        }

        /// <summary>
        /// Nothing reaches chartArea unless validateField passes; on failure the dialog stays open
        /// with focus on the rejected box. Running validation first means the Parse calls below
        /// only see text IsNumeric accepted.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (validateField())
            {
                // Setup Title Properties
                if (ckbShowTitle.Checked)
                {
                    chartArea.Title.IsVisible = true;
                    chartArea.Title.Text = "";
                    chartArea.Title.Text = textBoxTitleText.Text;
                    chartArea.Title.FontSpec = titleFont;
                }
                else chartArea.Title.IsVisible = false;

                // Setup Domain
                chartArea.XAxis.Title.Text = textBoxDomainAxisTitle.Text;
                chartArea.XAxis.Title.FontSpec = titleAxisXFont;

                // Only the X scale labels are toggled; the axis title set above is applied
                // whatever the checkbox says.
                if (ckbShowTickLabel.Checked) chartArea.XAxis.Scale.IsVisible = true;
                else
                {
                    chartArea.XAxis.Scale.IsVisible = false;
                }

                chartArea.XAxis.Scale.FontSpec = titleLabelAxisXFont;

                // Setup Left Y Axis Range
                chartArea.YAxis.Title.Text = textBoxRangeYTitle.Text;
                chartArea.YAxis.Title.FontSpec = titleAxisYFont;

                if (ckbRangeYShowTickLabel.Checked)
                {
                    chartArea.YAxis.Scale.IsVisible = true;
                }
                else
                {
                    chartArea.YAxis.Scale.IsVisible = false;
                }

                chartArea.YAxis.Scale.FontSpec = titleLabelAxisYFont;

                // With auto adjust off, the typed bounds replace the scale's Min and Max, for
                // example min "0" and max "12.5" give 0.0 and 12.5. With it on, the Y scale bounds
                // are not touched here at all.
                if (!bYAutoAdjust)
                {
                    // Parsed as IsNumeric checked it in validateField, so "." is the decimal
                    // separator whatever the user's locale.
                    chartArea.YAxis.Scale.Min = ParseNumeric(textBoxMiniRangeY.Text);
                    chartArea.YAxis.Scale.Max = ParseNumeric(textBoxMaxiRangeY.Text);
                    // Redraws with the new bounds; a final Refresh after every setting follows
                    // anyway.
                    chart.Refresh();
                }

                // Setup Right Y Axis Range
                chartArea.Y2Axis.Title.Text = textBoxRangeY2Title.Text;
                chartArea.Y2Axis.Title.FontSpec = titleAxisY2Font;

                if (ckbRangeY2ShowTickLabel.Checked) chartArea.Y2Axis.Scale.IsVisible = true;
                else
                {
                    chartArea.Y2Axis.Scale.IsVisible = false;
                }

                chartArea.Y2Axis.Scale.FontSpec = titleLabelAxisY2Font;

                if (!bY2AutoAdjust)
                {
                    chartArea.Y2Axis.Scale.Min = ParseNumeric(textBoxMiniRangeY2.Text);
                    chartArea.Y2Axis.Scale.Max = ParseNumeric(textBoxMaxiRangeY2.Text);
                    chart.Refresh();
                }

                // Setup Application
                chartArea.Fill = new Fill(Color.FromArgb(220, 220, 220), GetColor(ckbAppBackColor.Text), 45.0f);
                chartArea.Border.Style = GetChartDashStyle(ckbAppBorderLineStyle.Text);
                chartArea.Border.Color = GetColor(ckbAppBorderLineColor.Text);
                // Parsed as IsNumeric checked it, so a width such as "1.5" is taken as it is.
                chartArea.Border.Width = float.Parse(ckbAppBorderLineWidth.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo);

                // Legend visibility follows the checkbox directly; the font is whatever
                // btnSelectLegFont_Click last stored.
                chartArea.Legend.IsVisible = ckbLegendDisplay.Checked;
                chartArea.Legend.FontSpec = legendFont;

                // Setup ChartArea
                chartArea.Chart.Fill = new Fill(Color.FromArgb(204, 204, 204), GetColor(ckbChartAreaBackColor.Text), 45.0f);
                chartArea.Chart.Border.Style = GetChartDashStyle(ckbChartAreaBorderStyle.Text);
                chartArea.Chart.Border.Color = GetColor(ckbChartAreaBorderColor.Text);
                chartArea.Chart.Border.Width = float.Parse(ckbChartAreaBorderWidth.Text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo);

                // Series i takes its colour from the back colour of arrTextBoxSeries[i] and its
                // symbol from arrCmbSymbol[i], so both arrays must hold at least lineItems.Length
                // entries or an IndexOutOfRangeException is thrown.
                if (chartType == ChartType.LineChart)
                {
                    for (int i = 0; i < lineItems.Length; i++)
                    {
                        lineItems[i].Color = arrTextBoxSeries[i].BackColor;

                        // A new black-outlined symbol replaces the series' old one, and its size
                        // is then forced to 2 for every series.
                        lineItems[i].Symbol = new Symbol(setSymbol(arrCmbSymbol[i].Text), Color.Black);
                        lineItems[i].Symbol.Size = 2F;
                    }
                }

                // A bar chart has a single barItem; unknown fill text in cmbFillType becomes Solid
                // through setFillType.
                if (chartType == ChartType.BarChart)
                {
                    barItem.Color = textBoxSeries.BackColor;
                    barItem.Bar.Fill.Type = setFillType(cmbFillType.Text);
                }

                // Close is called without setting a DialogResult, so the changes are carried only
                // by the objects modified above.
                chart.Refresh();

                Close();
            }
        }

        /// <summary>
        /// validate data field
        /// </summary>
        /// <returns>
        /// True if the value in data field is good;
        /// False if the value in data field has a problem.
        /// </returns>
        private bool validateField()
        {
            // Checks run in a fixed order and stop at the first failure with one message box. For
            // range errors the focus always goes to the maximum box, even when the minimum is the
            // bad one.
            if (!IsNumeric(textBoxMaxiRangeY.Text) || !IsNumeric(textBoxMiniRangeY.Text))
            {
                MessageBox.Show("Range Y Minimum and Maximum must be numeric.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                textBoxMaxiRangeY.Focus();
                return false;
            }

            if (!IsNumeric(textBoxMaxiRangeY2.Text) || !IsNumeric(textBoxMiniRangeY2.Text))
            {
                MessageBox.Show("Range Y2 Minimum and Maximum must be numeric.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                textBoxMaxiRangeY2.Focus();
                return false;
            }

            // The order check applies only when the auto adjust checkbox is unchecked, and equal
            // bounds fail because of <=: min "10", max "10" is rejected. NumberStyles.Any allows
            // exponents, so min "1e2" and max "200" pass.
            if (!ckbAutoAdjustRangeY.Checked && (ParseNumeric(textBoxMaxiRangeY.Text) <= ParseNumeric(textBoxMiniRangeY.Text)))
            {
                MessageBox.Show("Minimum range shall be less than Maximum range.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                textBoxMaxiRangeY.Focus();
                return false;
            }

            if (!ckbAutoAdjustRangeY2.Checked && (ParseNumeric(textBoxMaxiRangeY2.Text) <= ParseNumeric(textBoxMiniRangeY2.Text)))
            {
                MessageBox.Show("Minimum range shall be less than Maximum range.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                textBoxMaxiRangeY2.Focus();
                return false;
            }

            // Border widths only have to be numeric; zero or negative text such as "-3" passes
            // this check.
            if (!IsNumeric(ckbAppBorderLineWidth.Text))
            {
                MessageBox.Show("Chart border width must be numeric.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                ckbAppBorderLineWidth.Focus();
                return false;
            }

            if (!IsNumeric(ckbChartAreaBorderWidth.Text))
            {
                MessageBox.Show("ChartArea border width must be numeric.",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                ckbChartAreaBorderWidth.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes without writing anything to chartArea or chart; font fields changed by the font
        /// buttons stay on this form instance.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Maps a combo box colour name to a Color. A colour with no name is shown by Load as its
        /// ARGB in hex (for example "ffc7c7c7") and maps back to itself; any other text, including
        /// empty text, falls back to White.
        /// </summary>
        private Color GetColor(string color)
        {
            switch (color)
            {
                case "White":
                    return Color.White;
                case "Blue":
                    return Color.Blue;
                case "Yellow":
                    return Color.Yellow;
                case "Red":
                    return Color.Red;
                case "Green":
                    return Color.Green;
                case "Gray":
                    return Color.Gray;
                case "Transparent":
                    return Color.Transparent;
                case "Black":
                    return Color.Black;
                case "DarkGray":
                    return Color.DarkGray;
                case "AliceBlue":
                    return Color.AliceBlue;
                case "Linen":
                    return Color.Linen;
                case "Pink":
                    return Color.Pink;
                case "Lime":
                    return Color.Lime;
                case "WhiteSmoke":
                    return Color.WhiteSmoke;
                case "MidnightBlue":
                    return Color.MidnightBlue;
                case "Bisque":
                    return Color.Bisque;
                case "DarkOrange":
                    return Color.DarkOrange;
                case "SlateGray":
                    return Color.SlateGray;
                default:
                    int argb;
                    // HexNumber parsing lets eight hex digits set the sign bit, so "ffc7c7c7"
                    // becomes a negative int that FromArgb reads as alpha 255 and red, green and
                    // blue each 199.
                    if (int.TryParse(color, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out argb))
                    {
                        return Color.FromArgb(argb);
                    }
                    return Color.White;
            }
        }

        /// <summary>
        /// "NotSet" maps to DashStyle.Custom. Any unlisted text, null included, falls to Solid, the
        /// same as "Solid" itself.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle GetChartDashStyle(string style)
        {
            switch (style)
            {
                case "NotSet":
                    return System.Drawing.Drawing2D.DashStyle.Custom;
                case "Dash":
                    return System.Drawing.Drawing2D.DashStyle.Dash;
                case "DashDot":
                    return System.Drawing.Drawing2D.DashStyle.DashDot;
                case "DashDotDot":
                    return System.Drawing.Drawing2D.DashStyle.DashDotDot;
                case "Dot":
                    return System.Drawing.Drawing2D.DashStyle.Dot;
                case "Solid":
                    return System.Drawing.Drawing2D.DashStyle.Solid;
                default:
                    return System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }

        /// <summary>
        /// Both "Triangle Down" and "TriangleDown" give TriangleDown. "Default" maps to
        /// UserDefined, while any unlisted text gives SymbolType.Default.
        /// </summary>
        private SymbolType setSymbol(string symbol)
        {
            switch (symbol)
            {
                case "Circle": return SymbolType.Circle;
                case "Diamond": return SymbolType.Diamond;
                case "HDash": return SymbolType.HDash;
                case "Default": return SymbolType.UserDefined;
                case "Plus": return SymbolType.Plus;
                case "Square": return SymbolType.Square;
                case "Star": return SymbolType.Star;
                case "Triangle": return SymbolType.Triangle;
                case "Triangle Down": return SymbolType.TriangleDown;
                case "None": return SymbolType.None;
                case "TriangleDown": return SymbolType.TriangleDown;
                case "VDash": return SymbolType.VDash;
                case "XCross": return SymbolType.XCross;
                default: return SymbolType.Default;
            }
        }

        /// <summary>
        /// Unlisted text, null included, falls back to Solid, the same result as the "Solid" entry.
        /// </summary>
        private FillType setFillType(string fillType)
        {
            switch (fillType)
            {
                case "None": return FillType.None;
                case "Solid": return FillType.Solid;
                case "Brush": return FillType.Brush;
                case "GradientByColorValue": return FillType.GradientByColorValue;
                case "GradientByX": return FillType.GradientByX;
                case "GradientByY": return FillType.GradientByY;
                case "GradientByZ": return FillType.GradientByZ;
                default: return FillType.Solid;
            }
        }

        /// <summary>
        /// Convert.ToString turns null into empty text, which fails to parse and returns false.
        /// NumberStyles.Any with invariant formatting also accepts whitespace, signs, exponents,
        /// parentheses and ',' as a group separator, so "1,5" counts as 15 and "(5)" as -5.
        /// </summary>
        public static bool IsNumeric(Object Expression)
        {
            bool isNum;

            double retNum;

            isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Parses text that IsNumeric accepted, with the same culture and styles.
        /// </summary>
        private static double ParseNumeric(string text)
        {
            return Double.Parse(text, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The dialog opens on the current legend family, size and style, rebuilt as a Font through
        /// setFontStyle. On OK a new FontSpec is made, always coloured black, with the chosen bold,
        /// italic and underline flags. The text box is rewritten whether or not the dialog was
        /// confirmed, and the font reaches the chart only when btnOK_Click applies it.
        /// </summary>
        private void btnSelectLegFont_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.Font = new Font(legendFont.Family.ToString(), legendFont.Size, setFontStyle(legendFont));
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                legendFont = new FontSpec(fontDialog.Font.FontFamily.GetName(0), fontDialog.Font.Size, Color.Black,
                    fontDialog.Font.Bold, fontDialog.Font.Italic, fontDialog.Font.Underline);
            }
            textBoxLegendFont.Text = legendFont.Family.ToString() + ", " + getFontStyle(legendFont) + ", " + legendFont.Size;
        }

        #endregion
    }
}
