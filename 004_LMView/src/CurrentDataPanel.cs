/*
 * Builds and refreshes a live-reading view inside the right-hand pane of a SplitContainer: a
 * temperature gauge, a humidity gauge on two-channel devices, a battery progress bar with its
 * label, and a device-time label. The constructor sizes per-channel arrays from the device's
 * channel count and takes alarm bounds from the batch configuration; getCurrentDataPanel then
 * creates the controls and turns those bounds into gauge ranges, so it must run before
 * setCurrentValues. setCurrentValues picks readings from the incoming array through dataIndexes,
 * updates battery and time through helpers that marshal onto the UI thread when needed, and
 * appends a CSV row when saving is switched on through setSave and CSVFile. Right-clicking a gauge
 * opens a menu where the user can type a new minimum and maximum for that gauge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manometers;

namespace LMView
{
    public class CurrentDataPanel
    {
        /// <summary>
        /// Fonts for the time label and the battery label; the gauges are given their own font in
        /// getCurrentDataPanel.
        /// </summary>
        private Font subTitleFont = new Font("Comic Sans MS", 20, FontStyle.Regular);
        private Font valueFont = new Font("Times New Roman", 18, FontStyle.Regular);
        private Font tickFont = new Font("Comic Sans MS", 12, FontStyle.Regular);

        /// <summary>
        /// Each array maps a display slot (0 = temperature gauge, 1 = humidity gauge) to an index
        /// in the array passed to setCurrentValues; new int[1] holds a single zero, so Celsius
        /// temperature is read from index 0, Fahrenheit from index 3 and humidity from index 1,
        /// while ONLY_HUMIDITY puts index 1 into slot 0.
        /// </summary>
        private static int[] ONLY_TEMP_WITH_CENT = new int[1];
        private static int[] ONLY_TEMP_WITH_FARH = new int[] { 3 };
        private static int[] BOTH_WITH_CENT = new int[] { 0, 1 };
        private static int[] BOTH_WITH_FARH = new int[] { 3, 1 };
        private static int[] ONLY_HUMIDITY = new int[] { 1 };

        /// <summary>
        /// Delegate types that let each setter helper below call itself again through
        /// Control.Invoke when it runs off the control's thread.
        /// </summary>
        private delegate void SetTextCallback(string text);
        private delegate void SetIntCallback(int value);
        private delegate void SetColorCallback(Color color);
        private delegate void SetVisibleCallback(bool bVisible);

        private LittleMasterDevice littleMasterDevice;
        private BatchConfiguration config;
        private SplitContainer splitContainer;
        private Label timeTitleLabel = new Label();
        private Label timeLabel = new Label();
        private double currentBatteryVoltage;
        /// <summary>
        /// Highest and lowest alarm set point per channel, sized to the channel count;
        /// getCurrentDataPanel pads them to form the gauge ranges.
        /// </summary>
        private double[] alarmsHigh;
        private double[] alarmsLow;
        /// <summary>
        /// One unit label per channel; a length of 2 is what creates the humidity gauge and makes
        /// setCurrentValues update it.
        /// </summary>
        private string[] units;
        private int[] dataIndexes;
        private double[] currentData;
        Thermometer thermometer;
        Thermometer humidity;
        ProgressBar batteryLevelProgressBar;
        Label batteryValueLabel;
        private int panelWidth;
        private int panelHeight;
        /// <summary>
        /// Set through CSVFile and setSave; while bSaveData is true, every setCurrentValues call
        /// writes one line to csvSW.
        /// </summary>
        private StreamWriter csvSW;
        private bool bSaveData = false;

        /// <summary>
        /// Context-menu parts, all replaced with new objects by showMinMaxContextMenu on every
        /// right-click.
        /// </summary>
        ContextMenuStrip contextMenuMinMaxMeter;
        ToolStripMenuItem ToolStripMenuItem;
        ToolStripMenuItem hghghgToolStripMenuItem;
        ToolStripTextBox toolStripTextBoxMini;
        ToolStripMenuItem oKToolStripMenuItem;
        ToolStripTextBox toolStripTextBoxMaxi;
        ToolStripMenuItem thermometerToolStripMenuItem;
        ToolStripSeparator toolStripSeparator1;
        ToolStripSeparator toolStripMenuItem1;
        /// <summary>
        /// Which gauge the open min/max menu edits: 0 for temperature, 1 for humidity; read by
        /// oKToolStripMenuItem_Click.
        /// </summary>
        private int id = 0;

        public CurrentDataPanel(LittleMasterDevice lmDevice, BatchConfiguration bConf)
        {
            littleMasterDevice = lmDevice;
            config = bConf;
            timeTitleLabel.Text = "Reading As On : ";

            units = new string[littleMasterDevice.getNumberOfChannels()];

            alarmsHigh = new double[littleMasterDevice.getNumberOfChannels()];
            alarmsLow = new double[littleMasterDevice.getNumberOfChannels()];

            // The temperature range spans the highest and lowest set point in the temperature
            // alarm list, e.g. set points 2, 8 and 25 give low 2 and high 25; with no list both
            // bounds stay 0, and an empty list makes Max throw.
            if (config?.getlstTempAlarmConfig() != null)
            {
                Logger.Log("Channels = " + littleMasterDevice.getNumberOfChannels().ToString());
                alarmsHigh[0] = config.getlstTempAlarmConfig().Max(x => x.getSetPoint());
                alarmsLow[0] = config.getlstTempAlarmConfig().Min(x => x.getSetPoint());
            }
            // Humidity bounds are filled only on a device with exactly two channels.
            if (alarmsHigh.Length == 2)
            {
                if (config?.getlstRHAlarmConfig() != null)
                {
                    alarmsHigh[1] = config.getlstRHAlarmConfig().Max(x => x.getSetPoint());
                    alarmsLow[1] = config.getlstRHAlarmConfig().Min(x => x.getSetPoint());
                }
            }

            // Any unit other than 'C' is labelled F here.
            units[0] = ((config.getUnit() == 'C') ? ("C") : ("F"));
            if (units.Length == 2)
            {
                units[1] = "RH";
            }
        }

        /// <summary>
        /// Creates the gauges, battery bar and time label in Panel2 and places them using Panel2's
        /// size at the moment of the call; sizes are scaled against a reference width of 950
        /// pixels.
        /// </summary>
        public SplitContainer getCurrentDataPanel(SplitContainer spCon)
        {
            splitContainer = spCon;
            panelWidth = splitContainer.Panel2.Width;
            panelHeight = splitContainer.Panel2.Height;

            thermometer = new Thermometer();
            batteryLevelProgressBar = new ProgressBar();
            batteryValueLabel = new Label();
            splitContainer.SuspendLayout();

            splitContainer.Panel2.Controls.Add(timeLabel);
            splitContainer.Panel2.Controls.Add(thermometer);
            splitContainer.Panel2.Controls.Add(batteryLevelProgressBar);
            splitContainer.Panel2.Controls.Add(batteryValueLabel);

            timeTitleLabel.AutoSize = true;
            timeTitleLabel.Font = subTitleFont;
            timeTitleLabel.Location = new System.Drawing.Point(0, 50);
            timeTitleLabel.Name = "timeTitleLabel";
            timeTitleLabel.Size = new System.Drawing.Size(160, 40);
            timeTitleLabel.TabIndex = 1;
            timeTitleLabel.Text = "Reading As on ";

            timeLabel.Font = subTitleFont;
            timeLabel.Location = new System.Drawing.Point(0, 50);
            timeLabel.Name = "timeTitleLabel";
            // Height follows width, e.g. a 950-pixel panel gives a 40-pixel label.
            timeLabel.Size = new System.Drawing.Size(panelWidth, panelWidth * 40 / 950);
            timeLabel.TabIndex = 1;
            timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // Gauge side is 300/950 of the panel width with integer division, e.g. 950 gives 300
            // and 1266 gives 399.
            int size = panelWidth * 300 / 950;
            thermometer.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.0F);
            thermometer.Interval = 10F;
            // With two gauges, temperature is centred on the left quarter and humidity on the
            // right quarter; with one gauge it is centred. E.g. width 950 and size 300 put the
            // left gauge at x = 237 - 150 = 87.
            if (units.Length == 2) thermometer.Location = new System.Drawing.Point((panelWidth / 4) - (size / 2), (panelHeight / 2) - (size / 2));
            else thermometer.Location = new System.Drawing.Point((panelWidth / 2) - (size / 2), (panelHeight / 2) - (size / 2));
            // The scale extends 10 beyond each alarm bound, e.g. alarms 2 and 25 give a gauge from
            // -8 to 35.
            thermometer.Min = Convert.ToSingle(alarmsLow[0]) - Convert.ToSingle(10);
            thermometer.Max = Convert.ToSingle(alarmsHigh[0]) + Convert.ToSingle(10);
            thermometer.Name = "thermTemprature";
            thermometer.Size = new System.Drawing.Size(size, size);
            thermometer.StoredMax = 0F;
            thermometer.TabIndex = 2;
            thermometer.TextDescription = "Temprature";
            if (config.getUnit() == 'C') thermometer.TextUnit = "°C";
            if (config.getUnit() == 'F') thermometer.TextUnit = "°F";
            thermometer.Value = 0F;
            // The scale has ten divisions, e.g. -8 to 35 gives an interval of 4.3; if the span is
            // zero, both the interval and the range come from the Constants meter limits.
            float intervalValue = (thermometer.Max - thermometer.Min) / 10;
            intervalValue = intervalValue == 0 ? (Constants.METER_TEMP_HIGH - Constants.METER_TEMP_LOW) / 10 : intervalValue;
            if (thermometer.Min == thermometer.Max)
            {
                thermometer.Min = Constants.METER_TEMP_LOW;
                thermometer.Max = Constants.METER_TEMP_HIGH;
            }
            thermometer.Interval = intervalValue;
            // Needle colour is black with an alpha of 110.
            thermometer.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            // Right mouse button release opens the min/max menu for this gauge.
            thermometer.MouseUp += new MouseEventHandler(thermometer_Click);

            if (units.Length == 2)
            {
                // The humidity gauge follows the temperature gauge's rules but uses the channel 1
                // alarm bounds and the RH meter constants.
                humidity = new Thermometer();
                humidity.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.0F);
                humidity.Interval = 10F;
                humidity.Location = new System.Drawing.Point((panelWidth * 3 / 4) - (size / 2), (panelHeight / 2) - (size / 2));
                humidity.Min = Convert.ToSingle(alarmsLow[1]) - Convert.ToSingle(10);
                humidity.Max = Convert.ToSingle(alarmsHigh[1]) + Convert.ToSingle(10);
                humidity.Name = "thermHumidity";
                humidity.Size = new System.Drawing.Size(size, size);
                humidity.StoredMax = 0F;
                humidity.TabIndex = 2;
                humidity.TextDescription = "Humidity";
                humidity.TextUnit = "%RH";
                humidity.Value = 0F;
                intervalValue = (humidity.Max - humidity.Min) / 10;
                intervalValue = intervalValue == 0 ? (Constants.METER_RH_HIGH - Constants.METER_RH_LOW) / 10 : intervalValue;
                if (humidity.Min == humidity.Max)
                {
                    humidity.Min = Constants.METER_RH_LOW;
                    humidity.Max = Constants.METER_RH_HIGH;
                }
                humidity.Interval = intervalValue;
                humidity.ArrowColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));

                // The humidity gauge is created and added only here, so humidity stays null on
                // single-channel devices.
                splitContainer.Panel2.Controls.Add(humidity);
                humidity.MouseUp += new MouseEventHandler(humidity_Click);
            }

            batteryLevelProgressBar.Name = "batteryLevelProgBar";
            // The bar is 300 pixels wide and its height follows width (30 at 950); it is centred
            // horizontally, 130 pixels above the bottom of the panel.
            batteryLevelProgressBar.Size = new System.Drawing.Size(300, panelWidth * 30 / 950);
            batteryLevelProgressBar.Location = new System.Drawing.Point(panelWidth/2 - batteryLevelProgressBar.Width/2, panelHeight - 130);
            batteryLevelProgressBar.TabIndex = 3;
            batteryLevelProgressBar.Minimum = 0;
            batteryLevelProgressBar.Maximum = 100;
            batteryLevelProgressBar.Value = 0;
            batteryLevelProgressBar.Style = ProgressBarStyle.Blocks;

            batteryValueLabel.AutoSize = true;
            // The label sits 10 pixels to the right of the bar's right edge, on the same row.
            batteryValueLabel.Location = new System.Drawing.Point(panelWidth / 2 + batteryLevelProgressBar.Width / 2 + 10, panelHeight - 130);
            batteryValueLabel.Name = "battery";
            batteryValueLabel.Size = new System.Drawing.Size(35, panelWidth * 30 / 950);
            batteryValueLabel.TabIndex = 4;
            batteryValueLabel.Font = tickFont;

            // Picks dataIndexes now; setCurrentValues reads readings through it.
            setUnit();

            // On the LMDispo device type the time and battery widgets are hidden.
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                timeTitleLabel.Visible = false;
                timeLabel.Visible = false;
                batteryLevelProgressBar.Visible = false;
                batteryValueLabel.Visible = false;
            }

            return splitContainer;
        }

        /// <summary>
        /// Chooses the index map from the device's capability, the configured unit and the channel
        /// count: a device without temperature shows humidity only, and any unit other than 'F'
        /// uses the Celsius indices. E.g. 'F' on two channels gives {3, 1}, so the temperature
        /// gauge reads index 3 and the humidity gauge index 1.
        /// </summary>
        public void setUnit()
        {
            if (!littleMasterDevice.SupportsTemperature())
            {
                dataIndexes = ONLY_HUMIDITY;
                Console.Write("Only Humidity");
            }
            else
            {
                switch (config.getUnit())
                {
                    case 'C':
                        dataIndexes = (littleMasterDevice.getNumberOfChannels() == 1) ? (ONLY_TEMP_WITH_CENT) : (BOTH_WITH_CENT);
                        Logger.Log("Centigrade " + littleMasterDevice.getNumberOfChannels().ToString());
                        break;
                    case 'F':
                        dataIndexes = (littleMasterDevice.getNumberOfChannels() == 1) ? (ONLY_TEMP_WITH_FARH) : (BOTH_WITH_FARH);
                        Logger.Log("Humidity " + littleMasterDevice.getNumberOfChannels().ToString());
                        break;
                    default:
                        dataIndexes = (littleMasterDevice.getNumberOfChannels() == 1) ? (ONLY_TEMP_WITH_CENT) : (BOTH_WITH_CENT);
                        Logger.Log("Pressure/None unit " + littleMasterDevice.getNumberOfChannels().ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the readings, refreshes the battery and time widgets, sets each gauge through
        /// dataIndexes and appends a CSV row when saving is on. The array must hold every index in
        /// dataIndexes, e.g. at least four values in Fahrenheit mode.
        /// </summary>
        public void setCurrentValues(double[] currentData)
        {
            String strDataTime = "";
            double percentBattery = 0;
            try
            {
                this.currentData = currentData;
                currentBatteryVoltage = littleMasterDevice.getCurrentBatteryVoltage();
                // The percentage is linear between the minimum and maximum voltage, e.g. min 2.4,
                // max 3.0 and current 2.7 give 50; a result of zero or less is shown as 10 and
                // anything above 100 is capped at 100.
                percentBattery = ((currentBatteryVoltage - littleMasterDevice.getMinBatteryVoltage()) * 100) / (littleMasterDevice.getMaxBatteryVoltage() - littleMasterDevice.getMinBatteryVoltage());
                if (percentBattery <= 0) percentBattery = 10;
                if (percentBattery > 100) percentBattery = 100;
            }
            catch (Exception)
            {
                throw;
            }

            // With zero or negative voltage the battery widgets are hidden and the time is not
            // read, so a CSV row then starts with an empty time field followed by a comma.
            if (currentBatteryVoltage <= 0)
            {
                batteryLevelProgressBarVisible(false);
                batteryValueLabelVisible(false);
            }

            if (currentBatteryVoltage > 0)
            {
                try
                {
                    batteryLevelProgressBarSetValue((int)percentBattery);
                    batteryValueLabelSetText("Battery");
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.Message);
                }
                // getLastReadingTime is treated as DateTime ticks; the same formatted text starts
                // the CSV row.
                timeLabelSetText(new DateTime(littleMasterDevice.getLastReadingTime()).ToString("dd-MMM-yyyy  HH:mm:ss"));
                strDataTime = new DateTime(littleMasterDevice.getLastReadingTime()).ToString("dd-MMM-yyyy  HH:mm:ss").ToString();
                // Bar colour: red at or below the minimum voltage, yellow up to the mid voltage,
                // green above it.
                if (currentBatteryVoltage <= littleMasterDevice.getMinBatteryVoltage())
                {
                    batteryLevelProgressBarForeColor(System.Drawing.Color.Red);
                }
                if (currentBatteryVoltage > littleMasterDevice.getMinBatteryVoltage() && currentBatteryVoltage <= littleMasterDevice.getMidBatteryVoltage())
                {
                    batteryLevelProgressBarForeColor(System.Drawing.Color.Yellow);
                }
                if (currentBatteryVoltage > littleMasterDevice.getMidBatteryVoltage())
                {
                    batteryLevelProgressBarForeColor(System.Drawing.Color.Green);
                }
            }

            // Slot 0 drives the temperature gauge and slot 1 the humidity gauge; each gauge's
            // description text is replaced by its reading, and the reading is appended to the row,
            // e.g. Fahrenheit on two channels gives time,currentData[3],currentData[1].
            for (int i = 0; i < units.Length; i++)
            {
                if (i == 0)
                {
                    thermometer.Value = (float)currentData[dataIndexes[i]];
                    thermometer.TextDescription = currentData[dataIndexes[i]].ToString();
                    strDataTime = strDataTime + "," + currentData[dataIndexes[i]].ToString();
                }
                if (i == 1)
                {
                    humidity.Value = (float)currentData[dataIndexes[i]];
                    humidity.TextDescription = currentData[dataIndexes[i]].ToString();
                    strDataTime = strDataTime + "," + currentData[dataIndexes[i]].ToString();
                }
            }
            // Write followed by NewLine gives one row per call; the writer must be supplied
            // through CSVFile before setSave is turned on.
            if (bSaveData)
            {
                csvSW.Write(strDataTime);
                csvSW.Write(csvSW.NewLine);
            }
        }

        /// <summary>
        /// Off the owning thread, Invoke runs this same method again on the control's thread and
        /// waits for it; on that thread the label text is set directly. The helpers below follow
        /// the same pattern.
        /// </summary>
        private void batteryValueLabelSetText(string text)
        {
            if (batteryValueLabel.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(batteryValueLabelSetText);
                batteryValueLabel.Invoke(d, new object[] { text });
            }
            else
            {
                batteryValueLabel.Text = text;
            }
        }

        private void batteryLevelProgressBarSetValue(int value)
        {
            if (batteryLevelProgressBar.InvokeRequired)
            {
                SetIntCallback d = new SetIntCallback(batteryLevelProgressBarSetValue);
                batteryLevelProgressBar.Invoke(d, new object[] { value });
            }
            else
            {
                batteryLevelProgressBar.Value = value;
            }
        }

        private void timeLabelSetText(string text)
        {
            if (timeLabel.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(timeLabelSetText);
                timeLabel.Invoke(d, new object[] { text });
            }
            else
            {
                // Shown text always begins with "Device Time : ".
                timeLabel.Text = "Device Time : " + text;
            }
        }

        private void batteryLevelProgressBarForeColor(Color color)
        {
            if (batteryLevelProgressBar.InvokeRequired)
            {
                SetColorCallback d = new SetColorCallback(batteryLevelProgressBarForeColor);
                batteryLevelProgressBar.Invoke(d, new object[] { color });
            }
            else
            {
                batteryLevelProgressBar.ForeColor = color;
            }
        }

        private void batteryLevelProgressBarVisible(bool bVisible)
        {
            if (batteryLevelProgressBar.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(batteryLevelProgressBarVisible);
                batteryLevelProgressBar.Invoke(d, new object[] { bVisible });
            }
            else
            {
                batteryLevelProgressBar.Visible = bVisible;
            }
        }

        private void batteryValueLabelVisible(bool bVisible)
        {
            if (batteryValueLabel.InvokeRequired)
            {
                SetVisibleCallback d = new SetVisibleCallback(batteryValueLabelVisible);
                batteryValueLabel.Invoke(d, new object[] { bVisible });
            }
            else
            {
                batteryValueLabel.Visible = bVisible;
            }
        }

        private void thermometer_ControlRemoved(object sender, ControlEventArgs e)
        {
            MessageBox.Show("control remove");
        }

        /// <summary>
        /// On a right-click, the menu has to be built first because it creates the items filled
        /// next; the title and boxes are filled with the temperature gauge's current range, and id
        /// 0 tells the OK handler which gauge to change.
        /// </summary>
        public void thermometer_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                id = 0;
                showMinMaxContextMenu();
                thermometerToolStripMenuItem.Text = "Temprature";
                toolStripTextBoxMini.Text = thermometer.Min.ToString();
                toolStripTextBoxMaxi.Text = thermometer.Max.ToString();
                contextMenuMinMaxMeter.Show((Control)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// Same as thermometer_Click for the humidity gauge, with id 1.
        /// </summary>
        public void humidity_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                id = 1;
                showMinMaxContextMenu();
                thermometerToolStripMenuItem.Text = "Humidity";
                toolStripTextBoxMini.Text = humidity.Min.ToString();
                toolStripTextBoxMaxi.Text = humidity.Max.ToString();
                contextMenuMinMaxMeter.Show((Control)sender, e.X, e.Y);
            }
        }
        /// <summary>
        /// Builds a new menu on every call, replacing the previous objects: title, separator,
        /// Minimum and Maximum submenus each holding one text box, separator, then OK, whose Click
        /// is wired to oKToolStripMenuItem_Click.
        /// </summary>
        private void showMinMaxContextMenu()
        {
            this.contextMenuMinMaxMeter = new System.Windows.Forms.ContextMenuStrip();
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hghghgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxMini = new System.Windows.Forms.ToolStripTextBox();
            this.oKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxMaxi = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.thermometerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();

            this.contextMenuMinMaxMeter.SuspendLayout();
            // 
            // contextMenuMinMaxMeter
            // 
            this.contextMenuMinMaxMeter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            // The order in this array is the order shown in the menu.
            this.contextMenuMinMaxMeter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thermometerToolStripMenuItem,
            this.toolStripSeparator1,
            this.ToolStripMenuItem,
            this.hghghgToolStripMenuItem,
            this.toolStripMenuItem1,
            this.oKToolStripMenuItem});
            this.contextMenuMinMaxMeter.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.contextMenuMinMaxMeter.Name = "contextMenuMinMaxMeter";
            this.contextMenuMinMaxMeter.ShowImageMargin = false;
            this.contextMenuMinMaxMeter.Size = new System.Drawing.Size(149, 126);
            this.contextMenuMinMaxMeter.Text = "MinMaxMeter";
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMini});
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItem.Text = "Minimum";

            // 
            // hghghgToolStripMenuItem
            // 
            this.hghghgToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMaxi});
            this.hghghgToolStripMenuItem.Name = "hghghgToolStripMenuItem";
            this.hghghgToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hghghgToolStripMenuItem.Text = "Maximum";
            this.toolStripTextBoxMini.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxMini.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.toolStripTextBoxMini.Name = "toolStripTextBoxMini";
            this.toolStripTextBoxMini.Size = new System.Drawing.Size(100, 21);
            // 
            // oKToolStripMenuItem
            // 
            this.oKToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.oKToolStripMenuItem.Name = "oKToolStripMenuItem";
            this.oKToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.oKToolStripMenuItem.Text = "OK";
            this.oKToolStripMenuItem.Click += new EventHandler(oKToolStripMenuItem_Click);
            // 
            // toolStripTextBoxMaxi
            // 
            this.toolStripTextBoxMaxi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolStripTextBoxMaxi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.toolStripTextBoxMaxi.Name = "toolStripTextBoxMaxi";
            this.toolStripTextBoxMaxi.Size = new System.Drawing.Size(100, 21);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // thermometerToolStripMenuItem
            // 
            this.thermometerToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.thermometerToolStripMenuItem.Name = "thermometerToolStripMenuItem";
            this.thermometerToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.thermometerToolStripMenuItem.BackColor = System.Drawing.Color.SkyBlue;
            this.thermometerToolStripMenuItem.Text = "Thermometer";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
            // 
            // MinMaxMeter
            // 
            this.contextMenuMinMaxMeter.ResumeLayout(false);
        }

        /// <summary>
        /// Parses both boxes with the current culture's number format; text that is not a number,
        /// or a minimum not below the maximum, shows a message and leaves the gauge unchanged.
        /// </summary>
        private void oKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            float min = 0, max = 0;
            try
            {
                min = float.Parse(toolStripTextBoxMini.Text);
            }
            catch
            {
                MyMessageBox.ShowBox("Please give valid numeric value.", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            try
            {
                max = float.Parse(toolStripTextBoxMaxi.Text);
            }
            catch
            {
                MyMessageBox.ShowBox("Please give valid numeric value.", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            if (min >= max)
            {
                MyMessageBox.ShowBox("Minimum value can not be grater than or equal \nto Maximum value.", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            else
            {
                // The gauge chosen by id gets the new range split into ten equal intervals, e.g. 0
                // and 50 give an interval of 5.
                if (id == 0)
                {
                    thermometer.Min = min;
                    thermometer.Max = max;

                    thermometer.Max = max;
                    thermometer.Interval = (max - min) / 10;
                }

                if (id == 1)
                {
                    humidity.Min = min;
                    humidity.Max = max;

                    humidity.Max = max;
                    humidity.Interval = (max - min) / 10;

                }
            }

        }

        /// <summary>
        /// Write-only switch; while true, each setCurrentValues call writes a row to the writer
        /// given through CSVFile.
        /// </summary>
        public bool setSave { set { bSaveData = value; } }
        /// <summary>
        /// Supplies the CSV writer; this class writes to it but never flushes or closes it.
        /// </summary>
        public StreamWriter CSVFile { set { csvSW = value; } }
    }
}
