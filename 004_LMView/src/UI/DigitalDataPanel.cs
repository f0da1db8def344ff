/*
 * Shows a device's latest reading as a large digital value, together with a time stamp, unit,
 * recording flag, sensor type, alarm icons and a drawn battery gauge. The constructor reads
 * per-channel alarm limits and the unit from the device's batch configuration and loads an
 * embedded digital font for the labels. getCurrentDataPanel sizes the control to the right pane of
 * a SplitContainer and adds it there. Each setCurrentValues call then updates the labels on the UI
 * thread and redraws the battery through DrawBattery, DrawVerticalBattery and MakeRoundedRect. The
 * unmanaged font memory stays allocated until Dispose frees it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using Manometers;
using com.dalrodor.util;
using LMView.Properties;

namespace LMView.UI
{

    public partial class DigitalDataPanel : UserControl
    {
        #region Member variables

        /// <summary>
        /// Source of the batch configuration, the last reading time, the recording state and the
        /// battery voltages read by the constructor and by setCurrentValues.
        /// </summary>
        private LittleMasterDevice littleMasterDevice = null;
        private delegate void SetColorCallback(Color color);
        private delegate void SetFontCallback(Font font);
        /// <summary>
        /// Holds the embedded digital font. Its memory block must outlive every Font built from
        /// Families[0], so it is released only in Dispose.
        /// </summary>
        private PrivateFontCollection fonts = new PrivateFontCollection();
        /// <summary>
        /// Unmanaged copy of the font bytes. A non-zero value tells Dispose that there is memory to
        /// free.
        /// </summary>
        private IntPtr fontMemory = IntPtr.Zero;
        private delegate void SetTextCallback(string text);
        /// <summary>
        /// Per-channel limits, sized by the device's channel count. Unconfigured entries stay at
        /// Double.MaxValue and Double.MinValue, so no reading can cross them.
        /// </summary>
        private double[] alarmsHigh = null;
        private double[] alarmsLow = null;
        private string[] units = null;
        private int[] dataIndexes = null;
        private double[] currentData = null;
        /// <summary>
        /// Written in the first try block of setCurrentValues and read by the second one to choose
        /// the battery colour.
        /// </summary>
        private double currentBatteryVoltage = 0;

        /// <summary>
        /// Channel index sets. setCurrentValues reads index 0 for a Celsius reading and index 3 for
        /// a Fahrenheit reading, and humidity limits are stored at index 1.
        /// </summary>
        private static int[] ONLY_TEMP_WITH_CENT = { 0 };
        private static int[] ONLY_TEMP_WITH_FARH = { 3 };
        private static int[] BOTH_WITH_CENT = { 0, 1 };
        private static int[] BOTH_WITH_FARH = { 3, 1 };
        private static int[] ONLY_HUMIDITY = { 1 };

        #endregion Member variables

        #region Constructor

        /// <summary>
        /// The device must be non-null and must report at least one channel, because units[0] is
        /// written without a length check.
        /// </summary>
        public DigitalDataPanel(LittleMasterDevice lmDevice)
        {
            InitializeComponent();
            littleMasterDevice = lmDevice;
            
            /// Arrange the String array for Units
            units = new string[littleMasterDevice.getNumberOfChannels()];
            /// arrage the High and Low alarms double array
            alarmsHigh = new double[littleMasterDevice.getNumberOfChannels()];
            // All three arrays share the channel count, so index 0 is temperature and index 1,
            // when present, is humidity.
            alarmsLow = new double[littleMasterDevice.getNumberOfChannels()];
                       

            // Start every channel with limits that can never be crossed. A channel with no
            // configured alarm therefore never shows an alarm icon.
            for (int i = 0; i < alarmsHigh.Length; i++)
            {
                alarmsHigh[i] = Double.MaxValue;
                alarmsLow[i] = Double.MinValue;
            }

            var tempAlarms = littleMasterDevice.getBatchConfiguration().getlstTempAlarmConfig();
            if (tempAlarms != null)
            {
                // Only the first HIGH entry sets the high limit, and only the first entry of any
                // other type sets the low limit. Later entries in the list are ignored.
                bool tempHiProcessed = false, tempLoProcessed = false;
                foreach (var alarmSetting in tempAlarms)
                {
                    // Null entries in the alarm list are skipped, not treated as errors.
                    if (alarmSetting == null)
                        continue;

                    if (alarmSetting.getAlarmType() == global::LMView.Constants.ALARM_TYPE.HIGH && !tempHiProcessed)
                    {
                        alarmsHigh[0] = alarmSetting.getSetPoint();
                        tempHiProcessed = true;
                    }
                    else if (alarmSetting.getAlarmType() != global::LMView.Constants.ALARM_TYPE.HIGH && !tempLoProcessed)
                    {
                        alarmsLow[0] = alarmSetting.getSetPoint();
                        tempLoProcessed = true;
                    }
                }
            }

            // Get Humidity Alarms
            if (alarmsHigh.Length == 2)
            {
                // Humidity limits are read only when the device has exactly two channels, so a
                // one-channel device never touches index 1.
                var humidityAlarms = littleMasterDevice.getBatchConfiguration().getlstRHAlarmConfig();
                if (humidityAlarms != null)
                {
                    // Uses the same first-wins rule as the temperature loop, writing into slot 1
                    // of each limit array.
                    bool rhHiProcessed = false, rhLoProcessed = false;
                    foreach (var alarmSetting in humidityAlarms)
                    {
                        if (alarmSetting == null)
                            continue;

                        if (alarmSetting.getAlarmType() == global::LMView.Constants.ALARM_TYPE.HIGH && !rhHiProcessed)
                        {
                            alarmsHigh[1] = alarmSetting.getSetPoint();
                            rhHiProcessed = true;
                        }
                        else if (alarmSetting.getAlarmType() != global::LMView.Constants.ALARM_TYPE.HIGH && !rhLoProcessed)
                        {
                            alarmsLow[1] = alarmSetting.getSetPoint();
                            rhLoProcessed = true;
                        }
                    }
                }
            }

            // Any unit code other than 'C' is stored as "F".
            units[0] = littleMasterDevice.getBatchConfiguration().getUnit() == 'C' ? "C" : "F";
            if (units.Length == 2)
                units[1] = "RH";

            try
            {
                //CustomFonts 

                byte[] resourceFont = Resources.DS_DIGIB;
                // The font bytes are copied into unmanaged memory because both AddMemoryFont and
                // AddFontMemResourceEx take a pointer, and the block has to stay valid while the
                // font is in use.
                IntPtr ptrFont = Marshal.AllocCoTaskMem(global::LMView.Properties.Resources.DS_DIGIB.Length);
                Marshal.Copy(resourceFont, 0, ptrFont, resourceFont.Length);

                // Receives the number of fonts that GDI installed. The value is not read
                // afterwards.
                uint dummy = 0;
                // Registers the font with GDI+ so that a FontFamily can be built from it.
                fonts.AddMemoryFont(ptrFont, global::LMView.Properties.Resources.DS_DIGIB.Length);

              

                // Also registers the same memory with GDI, since Label text is normally drawn
                // through GDI and would otherwise not find the private font.
                AddFontMemResourceEx(ptrFont, (uint)global::LMView.Properties.Resources.DS_DIGIB.Length, IntPtr.Zero, ref dummy);
                // Keeps the pointer so Dispose can free it.
                fontMemory = ptrFont;

                //Setting fonts generated from embedd resource
                Font dataFont = new Font(fonts.Families[0], 100, FontStyle.Bold);
                // Each font setter is called on the constructing thread, so it assigns the font
                // directly.
                dataFontStyle(dataFont);

                Font timeFont = new Font(fonts.Families[0], 35, FontStyle.Bold);
                timeFontStyle(timeFont);

                // The unit label shares the 35-point time font, and the batch label below shares
                // the 20-point sensor-type font.
                unitFontStyle(timeFont);
                Font sensorTypeFont = new Font(fonts.Families[0], 20, FontStyle.Bold);
                sensorTypeFontStyle(sensorTypeFont);

                batchStatusFontStyle(sensorTypeFont);
            }
            catch (Exception)
            {
            }
        }
        #endregion Constructor

        /// <summary>
        /// Redraws the gauge into picBatteryStatus1 at its current size, with a grey outline, white
        /// empty part and striped quarters.
        /// </summary>
        private void ShowPowerStatus(float percent, Color statusColor)
        {
            picBatteryStatus1.Image = DrawBattery(
                percent, picBatteryStatus1.Width, picBatteryStatus1.Height,
                Color.Transparent, Color.Gray, statusColor, Color.White, true);
        }

        /// <summary>
        /// Battery Calculation 
        /// </summary>        
        private Bitmap DrawBattery(
            float percent, int wid, int hgt,
            Color bg_color, Color outline_color,
            Color charged_color, Color uncharged_color,
            bool striped)
        {
            // Make the bitmap.
            Bitmap bm = new Bitmap(wid, hgt);

            // Draw into the bitmap.
            using (Graphics gr = Graphics.FromImage(bm))
            {
                // Rotate.
                if (wid > hgt)
                {
                    // For a landscape box, the vertical battery is drawn rotated 90 degrees and
                    // shifted right by the original width. A point (x, y) maps to (wid - y, x), so
                    // the cap ends up on the right and the charge fills from the left.
                    gr.RotateTransform(90, MatrixOrder.Append);
                    gr.TranslateTransform(wid, 0, MatrixOrder.Append);

                    // Flip the width and height 
                    // because they're about 
                    // to be rotated.
                    int tmp = wid;
                    // Swaps the sizes so DrawVerticalBattery works in the unrotated frame. For
                    // example, a 100x40 box is drawn as 40 wide by 100 high.
                    wid = hgt;
                    hgt = tmp;
                }

                DrawVerticalBattery(gr, percent, wid, hgt,
                    bg_color, outline_color,
                    charged_color, uncharged_color,
                    striped);
            }


            // Return the result.
            return bm;
        }

        /// <summary>
        /// Battery Calculation 
        /// </summary>
        private void DrawVerticalBattery(Graphics gr, float percent, int wid, int hgt, Color bg_color, Color outline_color, Color charged_color, Color uncharged_color, bool striped)
        {
            // Erase the background.
            gr.Clear(bg_color);

            // Make a high-quality drawing.
            gr.SmoothingMode = SmoothingMode.AntiAlias;

            // Create a wide pen.
            float pen_width = hgt / 20f;

            // Calculate the top area of the battery.
            RectangleF top_rect = new RectangleF(
                pen_width * 0.5f,
                pen_width * 1.5f,
                wid - pen_width,
                hgt - pen_width * 2);

            // The outline thickness scales with height: pen_width is hgt / 20, so a height of 100
            // gives 5. The body starts 1.5 pens down to leave room for the one-pen cap, and it is
            // inset half a pen so the stroke stays inside the bitmap.
            using (Pen thick_pen = new Pen(outline_color, pen_width))
            {
                // Fill the top of the battery.
                using (Brush br = new SolidBrush(uncharged_color))
                {
                    // The whole body is first painted in the uncharged colour, and the charged
                    // part is then painted over it from the bottom.
                    gr.FillRectangle(br, top_rect);
                }

                // Calculate the bottom area.
                float bottom = top_rect.Height * percent / 100f;
                // The charged height is a share of the body height. With a body 90 high and
                // percent 50, the bottom 45 units are filled.
                RectangleF bottom_rect = new RectangleF(
                    top_rect.Left,
                    top_rect.Bottom - bottom,
                    top_rect.Width,
                    bottom);

                // Fill the bottom of the battery.
                using (Brush br = new SolidBrush(charged_color))
                {
                    gr.FillRectangle(br, bottom_rect);
                }

                // Draw stripes.
                if (striped)
                {
                    // Three lines at 25, 50 and 75 percent of the body height divide the gauge
                    // into quarters.
                    for (int i = 1; i <= 3; i++)
                    {
                        float y = top_rect.Bottom - i * 0.25f * top_rect.Height;
                        gr.DrawLine(thick_pen,
                            top_rect.Left, y,
                            top_rect.Right, y);
                    }
                }

                // Draw the rest of the battery.
                gr.DrawPath(thick_pen, MakeRoundedRect(top_rect, pen_width, pen_width, true, true, true, true));

                // Draw the cap.
                RectangleF cap_rect = new RectangleF(wid / 2f - pen_width, 0, 2f * pen_width, pen_width);
                // The cap is two pens wide and centred on the body. Only its top corners are
                // rounded, so it sits flush on the body outline.
                gr.DrawPath(thick_pen, MakeRoundedRect(cap_rect, pen_width / 2f, pen_width / 2f, true, true, false, false));
            }
        }

        /// <summary>
        /// Battery Calculation 
        /// </summary>  
        private GraphicsPath MakeRoundedRect(
            RectangleF rect,
            float xradius, float yradius,
            bool round_ul, bool round_ur,
            bool round_lr, bool round_ll)
        {
            // Builds the outline clockwise from the upper left: corner arc, top edge, upper-right
            // arc, right edge, lower-right arc, bottom edge, lower-left arc, left edge. Each flag
            // set to false makes that corner square.
            PointF p1;
            PointF p2;
            GraphicsPath path = new GraphicsPath();

            if (round_ul)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Y, 2 * xradius, 2 * yradius);
                // The upper-left arc starts at 180 degrees (pointing left) and sweeps 90 degrees
                // to the top, so the top edge begins one radius in from the corner.
                path.AddArc(corner, 180, 90);
                p1 = new PointF(rect.X + xradius, rect.Y);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Y);
            }

            if (round_ur) p2 = new PointF(rect.Right - xradius, rect.Y);
            else p2 = new PointF(rect.Right, rect.Y);

            // Each edge runs between the end points of the neighbouring corners, so rounded and
            // square corners join without gaps.
            path.AddLine(p1, p2);

            if (round_ur)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * xradius, rect.Y, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 270, 90);
                p1 = new PointF(rect.Right, rect.Y + yradius);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Y);
            }

            if (round_lr) p2 = new PointF(rect.Right, rect.Bottom - yradius);
            else p2 = new PointF(rect.Right, rect.Bottom);

            path.AddLine(p1, p2);

            if (round_lr)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * xradius, rect.Bottom - 2 * yradius, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 0, 90);
                p1 = new PointF(rect.Right - xradius, rect.Bottom);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Bottom);
            }

            if (round_ll) p2 = new PointF(rect.X + xradius, rect.Bottom);
            else p2 = new PointF(rect.X, rect.Bottom);

            path.AddLine(p1, p2);

            if (round_ll)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Bottom - 2 * yradius, 2 * xradius, 2 * yradius);
                path.AddArc(corner, 90, 90);
                p1 = new PointF(rect.X, rect.Bottom - yradius);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Bottom);
            }

            if (round_ul) p2 = new PointF(rect.X, rect.Y + yradius);
            else p2 = new PointF(rect.X, rect.Y);

            path.AddLine(p1, p2);

            // Closing the figure joins the left edge back to the starting arc.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Control.Invoke needs a window handle, so this method can run only after the control has
        /// been created. The array needs index 3 when the unit is 'F' and index 0 otherwise.
        /// </summary>
        public void setCurrentValues(double[] currentData)
        {
            string strData = "";
            double batteryPercent = 0;
            double dCurrentData = Double.NaN;

			try
            {
                this.currentData = currentData;

                if (littleMasterDevice.getBatchConfiguration().getUnit() == 'F')
                    dCurrentData = this.currentData[3]; //For LMEEER always F
                else dCurrentData = this.currentData[0];

                // The label updates run synchronously on the UI thread, so this method can be
                // called from a reader thread.
                this.Invoke(new MethodInvoker(delegate
                {
                    // The device's last reading time is treated as a DateTime tick count.
                    timeLabel.Text = (new System.DateTime(littleMasterDevice.getLastReadingTime())).ToString("dd-MMM-yyyy  HH:mm:ss");

                    // The out-of-range thresholds are divided by 10 for the external device type
                    // and by 100 otherwise, and the result is then compared with the reading.
                    int dataFactor = 100;
                    if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                        dataFactor = 10;

                    if (dCurrentData <= Constants.DATA_UNDER_VALUE/dataFactor)
                    {
                        lblValue.Text = "UNDER";
                    }
                    else if (dCurrentData >= Constants.DATA_OVER_VALUE/dataFactor)
                    {
                        lblValue.Text = "OVER";
                    }
                    else
                    {
                        lblValue.Text = string.Format("{0:0.0}", dCurrentData);
                    }

                    // The shown value is always compared with the channel-0 limits. Below the low
                    // limit it turns green with the low icon, above the high limit it turns red
                    // with the high icon, and otherwise it is black with no icons.
                    if (dCurrentData < alarmsLow[0])
                    {
                        lblValue.ForeColor = Color.Green;
                        alarmPicBox.Visible = true;
                        alarmLowStatusPicBox.Visible = true;
                        alarmHighStatusPicBox.Visible = false;
                    }
                    else if (dCurrentData > alarmsHigh[0])
                    {
                        lblValue.ForeColor = Color.Red;
                        alarmPicBox.Visible = true;
                        alarmLowStatusPicBox.Visible = false;
                        alarmHighStatusPicBox.Visible = true;
                    }
                    else
                    {
                        lblValue.ForeColor = Color.Black;
                        alarmPicBox.Visible = false;
                        alarmLowStatusPicBox.Visible = false;
                        alarmHighStatusPicBox.Visible = false;
                    }

                    // The unit text is rebuilt on every reading from the live configuration, not
                    // from the units array.
                    lblUnit.Text = GetUnitLabelForDisplay(littleMasterDevice.getBatchConfiguration().getUnit());
                    if (littleMasterDevice.IsBatchRunning)
                        lblBatchStatus.Text = "REC";
                    else
                        lblBatchStatus.Text = "-";

                    lblSensorType.Text = com.dalrodor.util.GeneralUtility.GetEnumDescription(
                        littleMasterDevice.getBatchConfiguration().getTypeOfSensor());
                }));

                // Runs outside the Invoke block. Any failure from here up to the capping is
                // rethrown to the caller.
                currentBatteryVoltage = littleMasterDevice.getCurrentBatteryVoltage();

                // Maps the voltage linearly onto the min..max span. For example, with min 3.0, max
                // 4.2 and 3.6 volts, the result is (0.6 × 100) / 1.2 = 50.
                batteryPercent = ((currentBatteryVoltage - littleMasterDevice.getMinBatteryVoltage()) * 100.0) /
                                 (littleMasterDevice.getMaxBatteryVoltage() - littleMasterDevice.getMinBatteryVoltage());

                // A result at or below zero is shown as 10, and the next check caps values above
                // 100. A result between 0 and 10 passes through unchanged.
                if (batteryPercent <= 0)
                    batteryPercent = 10;

                if (batteryPercent > 100)
                    batteryPercent = 100;
          }
          catch (Exception)
          {
              throw;
          }

            // Drawing failures are logged and swallowed, so a bad battery render does not stop the
            // reading from being shown.
            try
            {
                Color statusColor = Color.LightGreen;
                // At or below the minimum voltage the gauge is red, up to the mid voltage it is
                // orange, and above that it is light green.
                if ((currentBatteryVoltage <= littleMasterDevice.getMinBatteryVoltage()))
                    statusColor = Color.Red;
                else if ((currentBatteryVoltage > littleMasterDevice.getMinBatteryVoltage() && currentBatteryVoltage <= littleMasterDevice.getMidBatteryVoltage()))
                    statusColor = Color.Orange;
                else
                    statusColor = Color.LightGreen;

                ShowPowerStatus((float)batteryPercent, statusColor);
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
            }

           
            strData = (new System.DateTime(littleMasterDevice.getLastReadingTime())).ToString("dd-MMM-yyyy  HH:mm:ss").ToString();
          }

        /// <summary>
        /// Maps the configuration's unit code to its display text. 'N' gives an empty label, and
        /// 'D', 'E', 'M' and every unknown code fall back to degrees Celsius.
        /// </summary>
        private string GetUnitLabelForDisplay(char unit)
        {
            switch (unit)
            {
                case 'C':
                    return string.Format("{0}{1}", "°", "C");
                case 'F':
                    return string.Format("{0}{1}", "°", "F");
                case 'B':
                    return "BAR";
                case 'K':
                    return "KG/CM2";
                case 'L':
                    return "LBS/IN2";
                case 'N':
                    return "";
                case 'D':
                case 'E':
                case 'M':
                default:
                    return string.Format("{0}{1}", "°", "C");
            }
        }
        /// <summary>
        /// Sizes this control to Panel2 of the given container, adds it there and returns the same
        /// container.
        /// </summary>
        public SplitContainer getCurrentDataPanel(SplitContainer splitContainer)
        {
            int mainPanelWidth = splitContainer.Panel2.Width;
            int mainPanelHeight = splitContainer.Panel2.Height;

            this.Width = mainPanelWidth;
            this.Height = mainPanelHeight;

            // The 650-wide middle column is centred by splitting the remaining width evenly. A
            // width of 1050 gives side columns of 200 each.
            int firstColumnWidth = (this.Width - 650) / 2;
            tableLayoutPanel1.ColumnStyles[0].Width = firstColumnWidth;
            tableLayoutPanel1.ColumnStyles[1].Width = 650;
            tableLayoutPanel1.ColumnStyles[2].Width = firstColumnWidth;

            // The 460-high middle row is centred in the same way. A height of 860 gives top and
            // bottom rows of 200 each.
            int firstRowHeight = (this.Height - 460) / 2;
            tableLayoutPanel1.RowStyles[0].Height = firstRowHeight;
            tableLayoutPanel1.RowStyles[1].Height = 460;
            tableLayoutPanel1.RowStyles[2].Height = firstRowHeight;


            // A box wider than tall makes DrawBattery draw the gauge lying on its side.
            picBatteryStatus1.Width = 100;
            picBatteryStatus1.Height = 40;
            splitContainer.SuspendLayout();
            splitContainer.Panel2.Controls.Add(this);



            return splitContainer;

        }
        #region Styling Fonts

        /// <summary>
        /// Each font setter marshals to the label's UI thread when called from another thread.
        /// Otherwise it assigns the font directly.
        /// </summary>
        private void dataFontStyle(Font font)
        {
            if (lblValue.InvokeRequired)
            {
                var d = new SetFontCallback(dataFontStyle);
                lblValue.Invoke(d, new object[] { font });
            }
            else
            {
                lblValue.Font = font;
            }
        }

        private void timeFontStyle(Font font)
        {
            if (timeLabel.InvokeRequired)
            {
                var d = new SetFontCallback(timeFontStyle);
                timeLabel.Invoke(d, new object[] { font });
            }
            else
            {
                timeLabel.Font = font;
            }
        }

        private void unitFontStyle(Font font)
        {
            if (lblUnit.InvokeRequired)
            {
                var d = new SetFontCallback(unitFontStyle);
                lblUnit.Invoke(d, new object[] { font });
            }
            else
            {
                lblUnit.Font = font;
            }
        }

        private void batchStatusFontStyle(Font font)
        {
            if (lblBatchStatus.InvokeRequired)
            {
                var d = new SetFontCallback(batchStatusFontStyle);
                lblBatchStatus.Invoke(d, new object[] { font });
            }
            else
            {
                lblBatchStatus.Font = font;
            }
        }

        private void sensorTypeFontStyle(Font font)
        {
            if (lblSensorType.InvokeRequired)
            {
                var d = new SetFontCallback(sensorTypeFontStyle);
                lblSensorType.Invoke(d, new object[] { font });
            }
            else
            {
                lblSensorType.Font = font;
            }
        }
        #endregion

        #region Flicker_Controller
        /// <summary>
        /// The composited extended style paints the control and its children with double buffering,
        /// which reduces flicker when labels and transparent pictures change on each reading.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;   // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        #endregion Flicker_Control

        #region Disposing
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && fontMemory != IntPtr.Zero)
            {
                fonts.Dispose();
                Marshal.FreeCoTaskMem(fontMemory);
                // Resetting the pointer stops a second Dispose call from freeing the same block
                // again.
                fontMemory = IntPtr.Zero;
            }
        }
        #endregion Disposing
    }
}
