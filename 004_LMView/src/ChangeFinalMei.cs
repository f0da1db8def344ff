/*
 * A Windows Forms screen for choosing a device record and writing its final MEI (a code built from
 * product type, sensor, memory and store interval) to the connected device. The list box is filled
 * from IdMappingADO.GetAllIds, filtered by device type, by week and year, or showing all, and
 * picking an entry fills the week, year and four-digit code boxes and highlights the matching
 * device-type button. Submit validates those boxes and calls SetParametersAsPerFinalSerialNumber,
 * which loads objIdMapping and enables the final MEI group. The Set Final MEI and Calibration
 * Certificate buttons depend on that loaded record. Any change to the selection, or any press of
 * an arrow button, disables the group again, so Submit must run again before a write. The arrow
 * buttons repeat their step while held down, driven by 100 ms timers.
 */
using LMView.Properties;
using GraphicsUtility;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.dalrodor.lmview.ado;


namespace LMView
{
    public class ChangeFinalMei : Form
    {
        private String downloadedLMFile;
        /// <summary>
        /// Set by SetParametersAsPerFinalSerialNumber whenever a record is found, whether or not it
        /// is scrapped, and read by btnSetFinalMEI_Click and btnCalibrationCertificate_Click; it
        /// stays null until the first successful lookup.
        /// </summary>
        private IdMapping objIdMapping;

        /// <summary>
        /// Two-digit year range. IncreaseData and DecreaseData wrap between these bounds, and
        /// ValidateUserSelection rejects values outside them.
        /// </summary>
        int minYear = 0;
        int maxYear = 99;

        /// <summary>
        /// maxWeek starts at 53 and is recomputed by txtYear_TextChanged from the chosen year; the
        /// week arrows wrap at it and validation checks against it.
        /// </summary>
        int minWeek = 1;
        int maxWeek = 53;

        /// <summary>
        /// The literal 0000 is just 0; the four-digit rule is enforced separately by a length check
        /// in ValidateUserSelection.
        /// </summary>
        int minProductCode = 0000;
        int maxProductCode = 9999;



        private GroupBox grpBoxFinalMei;
        private ComboBox cmbStoreInterval;
        private ComboBox cmbMemory;
        private Label label33;
        private Label label34;
        private Button btnSetFinalMEI;
        private Button btnConnectDevice;
        private ListBox listBox1;
        private GroupBox groupBox1;
        private Label label1;
        private Panel panel2;
        private Button btnWeekDecrement;
        private Button btnWeekIncrement;
        private Panel panel1;
        private Button btnYearDecrement;
        private Button btnYearIncrement;
        private Label label5;
        private Label label4;
        private Button btnSubmit;
        private TextBox txtProductCode;
        private TextBox txtYear;
        private TextBox txtWeek;
        private GroupBox grboxDeviceType;
        private Button btnTempWithDisplay;
        private Button btnTempWithRH;
        private Button btnTempWithoutDisplay;
        private Button btnTransit;
        private Button btnAll;
        /// <summary>
        /// Hold-to-repeat: MouseDown steps once and enables the timer, each tick bumps the matching
        /// counter, and ticks only step once the counter passes startTimerOnCounter; MouseUp
        /// disables the timer.
        /// </summary>
        private Timer increaseTimerYear = new System.Windows.Forms.Timer();
        private Timer decreaseTimerYear = new System.Windows.Forms.Timer();
        private int increaseYearCounter = 0;
        private int decreaseYearCounter = 0;

        private Timer increaseTimerWeek = new System.Windows.Forms.Timer();
        private Timer decreaseTimerWeek = new System.Windows.Forms.Timer();
        private int increaseWeekCounter = 0;
        private int decreaseWeekCounter = 0;

        /// <summary>
        /// With the 100 ms interval, a counter above 5 means the first repeat comes on the 6th
        /// tick, about 600 ms after the press, and then every 100 ms.
        /// </summary>
        private int startTimerOnCounter = 5;
        private IContainer components = null;
        private ComboBox cmdSensor;
        private Label label2;
        private Button btnCalibrationCertificate;
        private CommonFunctions objCommonFunctions=new CommonFunctions();

        public ChangeFinalMei()
        {
            InitializeComponent();
            LoadGui();
        }

        /// <summary>
        /// Setting SelectedItem raises listBox1_SelectedIndexChanged, which fills the week, year
        /// and code boxes from the entry. The lookup that follows then uses those values, or the
        /// boxes' current text if the serial is not in the list.
        /// </summary>
        public ChangeFinalMei(String serialNumber)
        {
            InitializeComponent();
            LoadGui();
            if (listBox1.Items.Contains(serialNumber))
            {
                listBox1.SelectedItem=serialNumber;
            }
            SetParametersAsPerFinalSerialNumber();
        }

        /// <summary>
        /// The Tag values must be set before anything calls GetSelectedDeviceType or
        /// listBox1_SelectedIndexChanged, because both read device types back from the buttons'
        /// Tag.
        /// </summary>
        public void LoadGui()
        {
            btnTempWithDisplay.Tag = JobCardConstants.enumProducts.TempWithDisplay;
            btnTempWithoutDisplay.Tag = JobCardConstants.enumProducts.TempWithoutDisplay;
            btnTempWithRH.Tag = JobCardConstants.enumProducts.TempWithRhAndDisplay;
            btnTransit.Tag = JobCardConstants.enumProducts.Transit;

            SetGuiForProductSelectionChanged();


            // The increase-year timer is handled by mouseDown_Tick and the decrease-year timer by
            // mouseUp_Tick; the names do not match direction, so follow the wiring here.
            increaseTimerYear.Interval = 100;
            increaseTimerYear.Tick += new EventHandler(mouseDown_Tick);//Timer will tick every 100 ms
            increaseTimerYear.Enabled = false;

            decreaseTimerYear.Interval = 100;
            decreaseTimerYear.Tick += new EventHandler(mouseUp_Tick);//Timer will tick every 100 ms
            decreaseTimerYear.Enabled = false;


            increaseTimerWeek.Interval = 100;
            increaseTimerWeek.Tick += new EventHandler(increaseTimerWeek_Tick);//Timer will tick every 100 ms
            increaseTimerWeek.Enabled = false;

            decreaseTimerWeek.Interval = 100;
            decreaseTimerWeek.Tick += new EventHandler(decreaseTimerWeek_Tick);//Timer will tick every 100 ms
            decreaseTimerWeek.Enabled = false;

            // The list starts out unfiltered, showing every record that has a final serial number.
            FillGridView();

            CommonFunctions.CloseOtherForms(this);
        }

        private void FinalMei_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Connecting is delegated to the main LMView window; this form only reads
        /// littleMasterMain.littleMasterDevice afterwards.
        /// </summary>
        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            CurrentFomInstance.GetLmView().ConnectDevice();
        }

        /// <summary>
        /// Order of checks: device connected, connected device matches the selected record, both
        /// combos chosen. Then the code is built, written with modbus UserDefinedFunction, and on
        /// success the mapping is updated and a FinalMei row is saved.
        /// </summary>
        private void btnSetFinalMEI_Click(object sender, EventArgs e)
        {
            bool answer = CommonFunctions.CheckDeviceIsConnected();
            // Both the connection check and a non-null device object are required, because later
            // steps read the serial and product code from littleMasterDevice.
            if (!answer || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
            {
                MessageBox.Show("Error : C0005\nError Communicating With Device.");
            }
            else
            {
                answer = CheckConnectedDeviceIsSameAsSelectedDevice();
                if (!answer)
                {
                    MessageBox.Show("Selected serial number does not match with serial number of connected device.");
                    //Device connected to Pc is not same as Selected serial number.
                    //Please connect selected device to pc to write.
                }
                else
                {
                    String s = "";

                    // "Select" is the placeholder added by FillComboboxForFinalMEI. Both messages
                    // can build up, so the user sees every missing choice at once.
                    if(this.cmbMemory.SelectedItem.ToString()=="Select")
                        s = "Please select memory.\n";
                    if (this.cmbStoreInterval.SelectedItem.ToString() == "Select")
                        s +="Please select store interval.\n";
                    if (s == "")
                    {
                        // The product type comes from the loaded objIdMapping's device_type
                        // description, not from the highlighted device-type button.
                        JobCardConstants.enumProducts objSelectedCellType = CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumProducts>(objIdMapping.device_type.ToString());

                        String memory, storeInterval, sensor;
                        
                        // Memory and interval are found by their description text, and the sensor
                        // is cast directly because cmdSensor is bound to enum values. Each is
                        // turned into text with GetHashCode, which for an Int32-based enum is its
                        // numeric value.
                        if (objSelectedCellType == JobCardConstants.enumProducts.Transit)
                        {
                            memory = CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumTransitMemory>(this.cmbMemory.SelectedItem.ToString()).GetHashCode().ToString();
                            storeInterval = CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumTransitStoreInterval>(this.cmbStoreInterval.SelectedItem.ToString()).GetHashCode().ToString();
                            sensor =  ((JobCardConstants.enumTransitSensor)this.cmdSensor.SelectedItem).GetHashCode().ToString();
                        }
                        else
                        {
                            memory= CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumOvalMemory>(this.cmbMemory.SelectedItem.ToString()).GetHashCode().ToString();
                            storeInterval =CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumOvalStoreInterval>(this.cmbStoreInterval.SelectedItem.ToString()).GetHashCode().ToString() ;
                            sensor = ((JobCardConstants.enumOvalSensor)this.cmdSensor.SelectedItem).GetHashCode().ToString();
                        }

                     
                        IdMappingADO objIdMappingADO = new IdMappingADO();


                        modbus myModbus = new modbus();
                        String cellType = "";
                        String cellCode = "";

                        cellType = CommonFunctions.ConvertStringToAsciiString(objSelectedCellType.GetHashCode().ToString());

                        // cellCode is the first three characters of the type's numeric text
                        // followed by the sensor, memory and interval digits. Example: type
                        // "1234", sensor "1", memory "2", interval "3" gives "123" + "123" =
                        // "123123". The type text needs at least three characters.
                        cellCode = objSelectedCellType.GetHashCode().ToString().Substring(0, 3);
                        cellCode =cellCode + sensor + memory + storeInterval;

                        // The ASCII form of cellCode is what CreateFinalMEI receives, together
                        // with the serial number read from the device.
                        cellType = CommonFunctions.ConvertStringToAsciiString(cellCode);

                        String accountName = CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.getSerialNumber();
                        String strEventData = CommonFunctions.CreateFinalMEI(cellType, accountName);
                        try
                        {
                            // The operator prompt comes before UserDefinedFunction is called, and
                            // the wait cursor is set for the duration of the write.
                            Byte[] messageText = CommonFunctions.ToByteArray(strEventData);
                            MessageBox.Show("Press Temp button on device.");
                            this.Cursor = Cursors.WaitCursor;


                            bool writeFailed = false;
                            String responce = "response";
                            // Only a response starting with "02" counts as a failed write. An
                            // empty response and any other text are both treated as success.
                            responce = myModbus.UserDefinedFunction(messageText);
                            if (responce != "")
                                writeFailed = responce.StartsWith("02");
                            else if (responce == "")
                                writeFailed = false;

                            if (!writeFailed)
                            {
                                // The saved FinalMei.final_serial_number has the form "cellCode -
                                // serial". SetParametersAsPerFinalSerialNumber and
                                // btnCalibrationCertificate_Click later split it on
                                // JobCardConstants.cSeprator and read cellCode back from the first
                                // piece, so the format must stay as is.
                                objIdMapping.final_serial_number = accountName;
                                Boolean isMeiUpdated = objIdMappingADO.UpdateMeiMappingByFinalSerialNumber(objIdMapping);
                                FinalMei objFinalMei = new FinalMei();
                                objFinalMei.final_mei_datetime = DateTime.Now;
                                objFinalMei.final_mei_query = strEventData;
                                objFinalMei.final_serial_number = cellCode + " - " + accountName;
                                objFinalMei.lmview_test_record_id = objIdMapping.lmview_test_record_id;
                                FinalMeiADO objFinalMeiADO = new FinalMeiADO();
                                Boolean isSaved = objFinalMeiADO.SaveFinalMeiRecord(objFinalMei);
                                // The message shows the serial as the first four characters of the
                                // type number plus the device serial. It shows the product code as
                                // the first three characters plus the sensor, then " - ", memory
                                // and interval.
                                System.Windows.Forms.DialogResult resultDialogResult = MessageBox.Show("Test information saved and MEI set successfully with \nSerial Number = " + objSelectedCellType.GetHashCode().ToString().Substring(0, 4) + " - " + accountName + " and \nProduct Code = " + objSelectedCellType.GetHashCode().ToString().Substring(0, 3) +sensor+" - "+memory+storeInterval + "\nRemove device cable and reconnects for further testing.", "", System.Windows.Forms.MessageBoxButtons.OK);
                                this.Close();
                            }
                            else
                            {
                                MessageBox.Show("Final MEI not set.");
                            }
                            this.Cursor = Cursors.Default;
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Final MEI not set.");
                        }
                    }
                    else
                        MessageBox.Show(s);
                }
            }



        }

        /// <summary>
        /// Resets memory and store interval to a "Select" placeholder followed by the list for the
        /// product family; Transit uses its own lists and every other type shares MEMORY and
        /// STORE_INTERVAL. The sensor combo is not touched here.
        /// </summary>
        private void FillComboboxForFinalMEI(JobCardConstants.enumProducts deviceType)
        {
            cmbMemory.Items.Clear();
            cmbStoreInterval.Items.Clear();
            cmbMemory.Items.Add("Select");
            cmbStoreInterval.Items.Add("Select");

            if (deviceType == JobCardConstants.enumProducts.Transit)
            {
                for (int i = 0; i < JobCardConstants.TRANSIT_MEMORY.Count; i++)
                    cmbMemory.Items.Add(JobCardConstants.TRANSIT_MEMORY[i]);

                for (int i = 0; i < JobCardConstants.TRANSIT_STORE_INTERVAL.Count; i++)
                    cmbStoreInterval.Items.Add(JobCardConstants.TRANSIT_STORE_INTERVAL[i]);

            }
            else
            {
                for (int i = 0; i < JobCardConstants.MEMORY.Count; i++)
                    cmbMemory.Items.Add(JobCardConstants.MEMORY[i]);

                for (int i = 0; i < JobCardConstants.STORE_INTERVAL.Count; i++)
                    cmbStoreInterval.Items.Add(JobCardConstants.STORE_INTERVAL[i]);

            }
            cmbMemory.SelectedItem = "Select";
            cmbStoreInterval.SelectedItem = "Select";
        }

        /// <summary>
        /// Looks up the record for the current week+year+code and type number, and returns false
        /// when it has no final serial. Both compared strings carry the same device_type prefix, so
        /// the result depends only on whether the device's serial equals the stored final serial.
        /// </summary>
        private bool CheckConnectedDeviceIsSameAsSelectedDevice()
        {
            JobCardConstants.enumProducts connectedProductCode = (JobCardConstants.enumProducts)Enum.Parse(typeof(JobCardConstants.enumProducts), CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.getProductCode());
            IdMappingADO objIdMappingADO = new IdMappingADO();
            // The lookup key joins the three boxes without separators. For example, week "20",
            // year "10" and code "7567" give "20107567".
            IdMapping objMapping = objIdMappingADO.GetDeviceRecordForFinalSerialNumber(txtWeek.Text + txtYear.Text + txtProductCode.Text, GetDeviceTypeNumber());

            if (objMapping.final_serial_number == null || objMapping.final_serial_number == "")
                return false;
            else
            {
                String selDevice = objMapping.device_type.ToString() + " - " + CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.getSerialNumber();
                String deviceDetail = objMapping.device_type.ToString() + " - " + objMapping.final_serial_number;

                bool answer = selDevice.Equals(deviceDetail);

                if (answer)
                    return true;
                else
                    return false;

            }

        }

        /// <summary>
        /// SetControlsBackground must run before GetDeviceTypeNumber and GetSelectedDeviceType,
        /// because both find the chosen type by looking for the button painted with selectedColor.
        /// </summary>
        private void btnDeviceType_Click(object sender, EventArgs e)
        {
            Button objButton = (Button)sender;
            SetControlsBackground(objButton);
            SetGuiForProductSelectionChanged();
            FillGridViewForSelectedDeviceType(GetDeviceTypeNumber());
            FillComboboxForFinalMEI(GetSelectedDeviceType());

        }

        /// <summary>
        /// Keeps records whose device_type text equals DeviceType and whose final serial is not
        /// empty, each listed as "type - final serial" after a leading "Select" entry. Selecting
        /// "Select" raises listBox1_SelectedIndexChanged, which disables the MEI group.
        /// </summary>
        private void FillGridViewForSelectedDeviceType(String DeviceType)
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();
            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objLstIds = objIdMappingADO.GetAllIds();
            listBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (IdMapping objMapping in objLstIds)
            {
                if (objMapping.device_type.ToString() == DeviceType && objMapping.final_serial_number!= "")
                {
                    listBox1.Items.Add(objMapping.device_type.ToString() + " - " + objMapping.final_serial_number);
                }
            }
            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// Round-trips the enum's description through Convert.ToInt32, so the description must be
        /// numeric. Leading zeros are dropped, for example "007" becomes "7".
        /// </summary>
        private String GetDeviceTypeNumber()
        {
            return Convert.ToInt32(CommonFunctions.GetEnumDescription(GetSelectedDeviceType())).ToString();
        }

        /// <summary>
        /// Disabling the group forces a fresh Submit before Set Final MEI or Calibration
        /// Certificate can be used.
        /// </summary>
        private void SetGuiForProductSelectionChanged()
        {
            grpBoxFinalMei.Enabled = false;
        }
        /// <summary>
        /// Returns the Tag of the first control in the device-type group painted with
        /// selectedColor. If none is highlighted, it returns Transit.
        /// </summary>
        private JobCardConstants.enumProducts GetSelectedDeviceType()
        {

            JobCardConstants.enumProducts selectedProduct = JobCardConstants.enumProducts.Transit;
            for (int i = 0; i < grboxDeviceType.Controls.Count; i++)
            {
                if (grboxDeviceType.Controls[i].BackColor == JobCardConstants.selectedColor)
                {
                    selectedProduct = (JobCardConstants.enumProducts)grboxDeviceType.Controls[i].Tag;
                    break;
                }
            }
            return selectedProduct;
        }

        /// <summary>
        /// Paints the clicked button with selectedColor and every sibling in the same parent with
        /// deselectedColor, so at most one device type is highlighted at a time.
        /// </summary>
        private void SetControlsBackground(Button objButton)
        {
            for (int i = 0; i < objButton.Parent.Controls.Count; i++)
            {
                if (objButton == objButton.Parent.Controls[i])
                    objButton.Parent.Controls[i].BackColor = JobCardConstants.selectedColor;
                else
                    objButton.Parent.Controls[i].BackColor = JobCardConstants.deselectedColor;
            }
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            FillGridView();
        }

        /// <summary>
        /// Same as FillGridViewForSelectedDeviceType but without a type filter: every record with a
        /// non-empty final serial is listed.
        /// </summary>
        private void FillGridView()
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();
            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objLstIds = objIdMappingADO.GetAllIds();
            listBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (IdMapping objMapping in objLstIds)
            {
                if ( objMapping.final_serial_number != "")
                {
                    listBox1.Items.Add(objMapping.device_type.ToString() + " - " + objMapping.final_serial_number);
                }
            }
            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// The Enabled guard ignores a second MouseDown while already repeating. The counter is
        /// reset so the repeat delay starts fresh from this press.
        /// </summary>
        private void btnYearIncrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (increaseTimerYear.Enabled)
                return;
            SetGuiForProductSelectionChanged();
            IncreaseData();
            increaseYearCounter = 0;
            increaseTimerYear.Enabled = true;
        }

        /// <summary>
        /// Releasing the button stops the repeat; the value stays where the last step left it.
        /// </summary>
        private void btnYearIncrement_MouseUp(object sender, MouseEventArgs e)
        {
            increaseTimerYear.Enabled = false;
        }

        private void btnYearDecrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (decreaseTimerYear.Enabled)
                return;
            SetGuiForProductSelectionChanged();
            DecreaseData();
            decreaseYearCounter = 0;
            decreaseTimerYear.Enabled = true;
        }

        private void btnYearDecrement_MouseUp(object sender, MouseEventArgs e)
        {
            decreaseTimerYear.Enabled = false;
        }

        /// <summary>
        /// Pads one-digit years, for example "5" becomes "05", then sets maxWeek to the week number
        /// of 31 December of 2000+year under first-four-day weeks starting Monday. Example: year
        /// "20" gives 31 Dec 2020 and maxWeek 53.
        /// </summary>
        private void txtYear_TextChanged(object sender, EventArgs e)
        {
            int year = Convert.ToInt32(txtYear.Text);
            if (year < 10)
            {
                txtYear.Text = "0"+year.ToString();
            }
            year = 2000 + year;
            DateTime dt = new DateTime(year, 12, 31);
            maxWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Works like the year arrows: one immediate step, then increaseTimerWeek repeats the step
        /// after the hold delay.
        /// </summary>
        private void btnWeekIncrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (increaseTimerWeek.Enabled)
                return;
            SetGuiForProductSelectionChanged();
            IncreaseWeekData();
            increaseWeekCounter = 0;
            increaseTimerWeek.Enabled = true;
        }

        /// <summary>
        /// Stops the week-up repeat when the button is released.
        /// </summary>
        private void btnWeekIncrement_MouseUp(object sender, MouseEventArgs e)
        {
            increaseTimerWeek.Enabled = false;
        }

        /// <summary>
        /// Stops the week-down repeat when the button is released.
        /// </summary>
        private void btnWeekDecrement_MouseUp(object sender, MouseEventArgs e)
        {
            decreaseTimerWeek.Enabled = false;
        }

        /// <summary>
        /// Mirrors btnWeekIncrement_MouseDown for the downward direction, driven by
        /// decreaseTimerWeek.
        /// </summary>
        private void btnWeekDecrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (decreaseTimerWeek.Enabled)
                return;
            SetGuiForProductSelectionChanged();
            DecreaseWeekData();
            decreaseWeekCounter = 0;
            decreaseTimerWeek.Enabled = true;
        }

        /// <summary>
        /// Gathers every problem into one message, each starting on a new line, and returns true
        /// only when there are none.
        /// </summary>
        private Boolean ValidateUserSelection()
        {
            String s = "";
            try
            {
                int year = Convert.ToInt32(txtYear.Text);
                if (year < minYear || year > maxYear)
                {
                    s = s + "\nPlease enter year value between " + minYear.ToString() + " and " + maxYear.ToString() + ".";
                }
            }
            catch (Exception)
            {
                s = s + "\nYear value must be numeric.";
            }

            try
            {
                int week = Convert.ToInt32(txtWeek.Text);
                if (week < minWeek || week > maxWeek)
                {
                    s = s + "\nPlease enter week value between " + minWeek.ToString() + " and " + maxWeek.ToString() + ".";
                }
            }
            catch (Exception)
            {
                s = s + "\nWeek value must be numeric.";
            }

            try
            {
                // An empty code adds this message, and Convert.ToInt32("") then throws, so "enter
                // valid product code" is added as well.
                if (txtProductCode.Text == "")
                {
                    s = s + "\nPlease enter product code.";
                }

                int productCode = Convert.ToInt32(txtProductCode.Text);
                if (productCode < minProductCode || productCode > maxProductCode)
                {
                    s = s + "\nPlease enter product code between " + minProductCode.ToString() + " and " + maxProductCode.ToString() + ".";
                }

                // Range and length are both checked. "75" passes the range but fails the length;
                // "0075" passes both, with value 75 and length 4.
                if (txtProductCode.Text.Length != 4)
                {
                    s = s + "\nProduct code must have 4 digits.";
                }

            }
            catch (Exception)
            {
                s = s + "\nPlease enter valid product code.";
            }

            if (s == "")
                return true;
            else
            {
                MessageBox.Show(s);
                return false;
            }
        }

        /// <summary>
        /// The lookup runs only after validation passes; the MEI group is disabled first and
        /// re-enabled only if the lookup succeeds and the user confirms.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (ValidateUserSelection())
            {
                SetGuiForProductSelectionChanged();
                SetParametersAsPerFinalSerialNumber();
            }
        }

        /// <summary>
        /// Key is week+year+code with the type number. No record: message only. A scrapped record:
        /// message, and the group stays disabled. Otherwise, after the user confirms, earlier
        /// FinalMei rows preselect the combos, and the group is enabled whether or not such rows
        /// exist.
        /// </summary>
        private void SetParametersAsPerFinalSerialNumber()
        {
            IdMappingADO objIdMappingADO = new IdMappingADO();
            Boolean answer = objIdMappingADO.IsDeviceExistsForFinalSerialNumber(txtWeek.Text + txtYear.Text + txtProductCode.Text, GetDeviceTypeNumber());

            if (!answer)
            {
                System.Windows.Forms.DialogResult dialogResult = MessageBox.Show("Device does not exists with selected final serial number.", "Info", MessageBoxButtons.OKCancel);
            }
            else
            {

                objIdMapping = objIdMappingADO.GetDeviceRecordForFinalSerialNumber(txtWeek.Text + txtYear.Text + txtProductCode.Text, GetDeviceTypeNumber());

                if (objIdMapping.scrap)
                {

                    MessageBox.Show("Its a scraped device.", "Info", MessageBoxButtons.OK);
                }
                else
                {

                    System.Windows.Forms.DialogResult dialogResult = MessageBox.Show("Device already exists. Do you want to Continue testing ...", "Info", MessageBoxButtons.OKCancel);
                    if (dialogResult == DialogResult.OK)
                    {

                        FinalMeiADO objFinalMeiADO = new FinalMeiADO();
                        List<FinalMei> lstLMViewTestRecordIds = new List<FinalMei>();
                        lstLMViewTestRecordIds = objFinalMeiADO.GetIdsByTestRecordId(objIdMapping.lmview_test_record_id);

                        if (lstLMViewTestRecordIds.Count > 0)
                        {
                            // Reads back the cellCode written by btnSetFinalMEI_Click. From
                            // "123123 - serial", the first piece "123123 " gives sensor 1 (index
                            // 3), memory 2 (index 4) and interval 3 (index 5). Each value must
                            // therefore be a single digit.
                            String[] strData = lstLMViewTestRecordIds[0].final_serial_number.Split(JobCardConstants.cSeprator);
                            int sensorType = Convert.ToInt32(strData[0].Substring(3, 1));
                            int memory = Convert.ToInt32(strData[0].Substring(4, 1));
                            int storeInterval = Convert.ToInt32(strData[0].Substring(5, 1));

                            JobCardConstants.enumProducts objSelectedCellType = CommonFunctions.GetEnumValueFromDescription<JobCardConstants.enumProducts>(objIdMapping.device_type.ToString());
                            if (objSelectedCellType == JobCardConstants.enumProducts.Transit)
                            {
                                SelectTransitMemorySendorAndStoreInterval(sensorType, memory, storeInterval);
                            }
                            else
                            {
                                SelectOvalMemorySendorAndStoreInterval(sensorType, memory, storeInterval);
                            }
                        }
                        this.grpBoxFinalMei.Enabled = true;

                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds the memory and interval combos from the oval enums' descriptions, with no
        /// "Select" placeholder, and binds the sensor combo to the enum values. It then selects the
        /// items matching the saved digits.
        /// </summary>
        private void SelectOvalMemorySendorAndStoreInterval(int sensorType, int memory, int storeInterval)
        {
            if (cmbStoreInterval.Items.Count > 0) cmbStoreInterval.Items.Clear();
            if (cmbMemory.Items.Count > 0) cmbMemory.Items.Clear();
            // The sensor combo is unbound before DataSource is replaced below.
            if (cmdSensor.Items.Count > 0) cmdSensor.DataSource = null;

            String[] EventNamearray = Enum.GetNames(typeof(JobCardConstants.enumOvalMemory));
            for (int counter = 0; counter < EventNamearray.Length; counter++)
            {
                cmbMemory.Items.Add(CommonFunctions.GetEnumDescription((JobCardConstants.enumOvalMemory)Enum.Parse(typeof(JobCardConstants.enumOvalMemory), EventNamearray[counter])));
            }

            EventNamearray = Enum.GetNames(typeof(JobCardConstants.enumOvalStoreInterval));
            for (int counter = 0; counter < EventNamearray.Length; counter++)
            {
                cmbStoreInterval.Items.Add(CommonFunctions.GetEnumDescription((JobCardConstants.enumOvalStoreInterval)Enum.Parse(typeof(JobCardConstants.enumOvalStoreInterval), EventNamearray[counter])));
            }
            
            cmdSensor.DataSource = Enum.GetValues(typeof(JobCardConstants.enumOvalSensor));

            // The sensor combo holds enum values, so it is selected by casting; the other two hold
            // description strings, so they are selected by the description text.
            cmdSensor.SelectedItem = (JobCardConstants.enumOvalSensor)sensorType;
            cmbMemory.SelectedItem = CommonFunctions.GetEnumDescription((JobCardConstants.enumOvalMemory)memory);
            cmbStoreInterval.SelectedItem = CommonFunctions.GetEnumDescription((JobCardConstants.enumOvalStoreInterval)storeInterval);

        }

        /// <summary>
        /// Same as SelectOvalMemorySendorAndStoreInterval but using the Transit enums, matching the
        /// Transit branch in btnSetFinalMEI_Click.
        /// </summary>
        private void SelectTransitMemorySendorAndStoreInterval(int sensorType, int memory, int storeInterval)
        {
            if (cmbStoreInterval.Items.Count > 0) cmbStoreInterval.Items.Clear();
            if (cmbMemory.Items.Count > 0) cmbMemory.Items.Clear();
            if (cmdSensor.Items.Count > 0) cmdSensor.DataSource = null;


            String[] EventNamearray = Enum.GetNames(typeof(JobCardConstants.enumTransitMemory));
            for (int counter = 0; counter < EventNamearray.Length; counter++)
            {
                cmbMemory.Items.Add(CommonFunctions.GetEnumDescription((JobCardConstants.enumTransitMemory)Enum.Parse(typeof(JobCardConstants.enumTransitMemory), EventNamearray[counter])));
            }

            EventNamearray = Enum.GetNames(typeof(JobCardConstants.enumTransitStoreInterval));
            for (int counter = 0; counter < EventNamearray.Length; counter++)
            {
                cmbStoreInterval.Items.Add(CommonFunctions.GetEnumDescription((JobCardConstants.enumTransitStoreInterval)Enum.Parse(typeof(JobCardConstants.enumTransitStoreInterval), EventNamearray[counter])));
            }
            cmdSensor.DataSource = Enum.GetValues(typeof(JobCardConstants.enumTransitSensor));

            cmdSensor.SelectedItem = (JobCardConstants.enumTransitSensor)sensorType;
            cmbMemory.SelectedItem = CommonFunctions.GetEnumDescription((JobCardConstants.enumTransitMemory)memory);
            cmbStoreInterval.SelectedItem = CommonFunctions.GetEnumDescription((JobCardConstants.enumTransitStoreInterval)storeInterval);
        }

        /// <summary>
        /// Repeat tick for the week-up arrow; it only steps once the hold delay in
        /// startTimerOnCounter has passed.
        /// </summary>
        private void increaseTimerWeek_Tick(object sender, EventArgs e)
        {
            increaseWeekCounter++;
            if (increaseWeekCounter > startTimerOnCounter)
            {
                IncreaseWeekData();
            }
        }

        /// <summary>
        /// Repeat tick for the week-down arrow; it follows the same delay rule as
        /// increaseTimerWeek_Tick.
        /// </summary>
        private void decreaseTimerWeek_Tick(object sender, EventArgs e)
        {
            decreaseWeekCounter++;
            if (decreaseWeekCounter > startTimerOnCounter)
            {
                DecreaseWeekData();
            }
        }

        /// <summary>
        /// Despite its name, this is the tick handler of decreaseTimerYear, wired in LoadGui.
        /// </summary>
        private void mouseUp_Tick(object sender, EventArgs e)
        {
            decreaseYearCounter++;
            if (decreaseYearCounter > startTimerOnCounter)
            {
                DecreaseData();
            }
        }

        /// <summary>
        /// Wraps maxWeek to minWeek, for example 53 becomes 1, which txtWeek_TextChanged pads to
        /// "01" before the list refresh reads the box.
        /// </summary>
        private void IncreaseWeekData()
        {
            int week = Convert.ToInt32(txtWeek.Text);
            if (week == maxWeek)
            {
                txtWeek.Text = minWeek.ToString();
            }
            else
            {
                txtWeek.Text = Convert.ToString(week + 1);
            }
            FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
        }

        /// <summary>
        /// Wraps 99 to 0, which txtYear_TextChanged shows as "00" and uses to recompute maxWeek for
        /// 2000; the list is then refreshed.
        /// </summary>
        private void IncreaseData()
        {
            int year = Convert.ToInt32(txtYear.Text);
            if (year == maxYear)
            {
                txtYear.Text = minYear.ToString();
            }
            else
            {
                year++;
                txtYear.Text = Convert.ToString(year);
            }
            FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
        }

        /// <summary>
        /// Tick handler of increaseTimerYear: steps the year up once the hold delay has passed.
        /// </summary>
        private void mouseDown_Tick(object sender, EventArgs e)
        {
            increaseYearCounter++;
            if (increaseYearCounter > startTimerOnCounter)
            {
                IncreaseData();
            }
        }

        /// <summary>
        /// Lists records whose internal_serial_number starts with week+year and that have a final
        /// serial. Example: week "05" and year "21" match internal serials starting "0521". This
        /// depends on the TextChanged padding having already run.
        /// </summary>
        private void FillGridViewForSelectedWeek(String Week, String Year)
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();
            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objLstIds = objIdMappingADO.GetAllIds();
            listBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (IdMapping objMapping in objLstIds)
            {
                if (objMapping.internal_serial_number.StartsWith(Week + Year) && objMapping.final_serial_number!="")
                {
                    listBox1.Items.Add(objMapping.device_type.ToString() + " - " + objMapping.final_serial_number);
                }
            }
            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// Wraps 0 to 99; the list refresh follows as in IncreaseData.
        /// </summary>
        private void DecreaseData()
        {
            int year = Convert.ToInt32(txtYear.Text);
            if (year == minYear)
            {
                txtYear.Text = maxYear.ToString();
            }
            else
            {
                year--;
                txtYear.Text = Convert.ToString(year);
            }
            FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
        }

        /// <summary>
        /// Wraps 1 to the current maxWeek, which depends on the chosen year.
        /// </summary>
        private void DecreaseWeekData()
        {
            int week = Convert.ToInt32(txtWeek.Text);
            if (week == minWeek)
            {
                txtWeek.Text = maxWeek.ToString();
            }
            else
            {
                txtWeek.Text = Convert.ToString(week - 1);
            }
            FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
        }

        /// <summary>
        /// Splits the chosen entry into the device-type highlight and the year, week and code
        /// boxes. It does not look the record up; Submit must be pressed for that.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetGuiForProductSelectionChanged();
            String data = listBox1.SelectedItem.ToString();
            label1.Text=listBox1.SelectedItem.ToString();
            if (data != "Select")
            {
                for (int counter = 0; counter < grboxDeviceType.Controls.Count; counter++)
                {
                    // A button is matched by comparing its Tag text with the type returned by
                    // GetDeviceTypeFromProductCode for the list entry.
                    if (grboxDeviceType.Controls[counter].Tag.ToString() == Convert.ToString(CommonFunctions.GetDeviceTypeFromProductCode(data)))
                    {
                        Button objButton = (Button)grboxDeviceType.Controls[counter];
                        SetControlsBackground(objButton);
                        break;
                    }
                }

                String StoreId = CommonFunctions.GetProductCodeFromStoreId(data);
                // Year is set before week, so its TextChanged recomputes maxWeek for the new year
                // before the week value arrives.
                txtYear.Text = CommonFunctions.GetYearFromProductCode(StoreId);
                txtWeek.Text = CommonFunctions.GetWeekFromProductCode(StoreId);
                txtProductCode.Text= CommonFunctions.GetStoreIdFromProductCode(StoreId);
            }
        }

        /// <summary>
        /// Opens the certificate dialog with "typeNumber - week+year+code" and the cellCode from
        /// the first saved FinalMei row of the loaded record. Any exception, such as no record
        /// loaded or no saved rows, ends the handler without a message.
        /// </summary>
        private void btnCalibrationCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                String prodCode = GetDeviceTypeNumber() + " - " + txtWeek.Text + txtYear.Text + txtProductCode.Text;
                FinalMeiADO objFinalMeiADO = new FinalMeiADO();
                List<FinalMei> lstLMViewTestRecordIds = new List<FinalMei>();
                lstLMViewTestRecordIds = objFinalMeiADO.GetIdsByTestRecordId(objIdMapping.lmview_test_record_id);

                String finalMeiText = lstLMViewTestRecordIds[0].final_serial_number;
                String[] strData = finalMeiText.Split(JobCardConstants.cSeprator);
                String finalSerialNumber = strData[0].Trim();
                CalibrationCertificate accountSetting = new CalibrationCertificate(prodCode, finalSerialNumber);
                accountSetting.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pads one-digit weeks, for example "7" becomes "07", so that week+year keys and prefixes
        /// keep fixed widths.
        /// </summary>
        private void txtWeek_TextChanged(object sender, EventArgs e)
        {
            int week = Convert.ToInt32(txtWeek.Text);
            if (week < 10)
            {
                txtWeek.Text = "0" + week.ToString();
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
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
        /// The week and year boxes are disabled, so only the arrow buttons change them. Their
        /// TextChanged handlers are attached after the initial "10" and "20" are set, so maxWeek
        /// keeps its initial 53 until the year first changes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeFinalMei));
            this.grpBoxFinalMei = new System.Windows.Forms.GroupBox();
            this.btnCalibrationCertificate = new System.Windows.Forms.Button();
            this.cmdSensor = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSetFinalMEI = new System.Windows.Forms.Button();
            this.cmbStoreInterval = new System.Windows.Forms.ComboBox();
            this.cmbMemory = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.btnConnectDevice = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWeekDecrement = new System.Windows.Forms.Button();
            this.btnWeekIncrement = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnYearDecrement = new System.Windows.Forms.Button();
            this.btnYearIncrement = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.txtProductCode = new System.Windows.Forms.TextBox();
            this.txtYear = new System.Windows.Forms.TextBox();
            this.txtWeek = new System.Windows.Forms.TextBox();
            this.grboxDeviceType = new System.Windows.Forms.GroupBox();
            this.btnTempWithDisplay = new System.Windows.Forms.Button();
            this.btnTempWithRH = new System.Windows.Forms.Button();
            this.btnTempWithoutDisplay = new System.Windows.Forms.Button();
            this.btnTransit = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.grpBoxFinalMei.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grboxDeviceType.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxFinalMei
            // 
            this.grpBoxFinalMei.BackColor = System.Drawing.Color.Silver;
            this.grpBoxFinalMei.Controls.Add(this.btnCalibrationCertificate);
            this.grpBoxFinalMei.Controls.Add(this.cmdSensor);
            this.grpBoxFinalMei.Controls.Add(this.label2);
            this.grpBoxFinalMei.Controls.Add(this.btnSetFinalMEI);
            this.grpBoxFinalMei.Controls.Add(this.cmbStoreInterval);
            this.grpBoxFinalMei.Controls.Add(this.cmbMemory);
            this.grpBoxFinalMei.Controls.Add(this.label33);
            this.grpBoxFinalMei.Controls.Add(this.label34);
            this.grpBoxFinalMei.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpBoxFinalMei.Location = new System.Drawing.Point(39, 431);
            this.grpBoxFinalMei.Name = "grpBoxFinalMei";
            this.grpBoxFinalMei.Size = new System.Drawing.Size(805, 311);
            this.grpBoxFinalMei.TabIndex = 71;
            this.grpBoxFinalMei.TabStop = false;
            this.grpBoxFinalMei.Text = "Set Final MEI";
            // 
            // btnCalibrationCertificate
            // 
            this.btnCalibrationCertificate.BackColor = System.Drawing.Color.Black;
            this.btnCalibrationCertificate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalibrationCertificate.ForeColor = System.Drawing.Color.White;
            this.btnCalibrationCertificate.Location = new System.Drawing.Point(426, 194);
            this.btnCalibrationCertificate.Name = "btnCalibrationCertificate";
            this.btnCalibrationCertificate.Size = new System.Drawing.Size(270, 48);
            this.btnCalibrationCertificate.TabIndex = 94;
            this.btnCalibrationCertificate.Text = "Calibration Certificate";
            this.btnCalibrationCertificate.UseVisualStyleBackColor = false;
            this.btnCalibrationCertificate.Click += new System.EventHandler(this.btnCalibrationCertificate_Click);
            // 
            // cmdSensor
            // 
            this.cmdSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSensor.FormattingEnabled = true;
            this.cmdSensor.Location = new System.Drawing.Point(381, 36);
            this.cmdSensor.Name = "cmdSensor";
            this.cmdSensor.Size = new System.Drawing.Size(188, 32);
            this.cmdSensor.TabIndex = 84;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(220, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 24);
            this.label2.TabIndex = 85;
            this.label2.Text = "Sensor  :  ";
            // 
            // btnSetFinalMEI
            // 
            this.btnSetFinalMEI.BackColor = System.Drawing.Color.Black;
            this.btnSetFinalMEI.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFinalMEI.ForeColor = System.Drawing.Color.White;
            this.btnSetFinalMEI.Location = new System.Drawing.Point(102, 194);
            this.btnSetFinalMEI.Name = "btnSetFinalMEI";
            this.btnSetFinalMEI.Size = new System.Drawing.Size(287, 48);
            this.btnSetFinalMEI.TabIndex = 83;
            this.btnSetFinalMEI.Text = "Set Final MEI";
            this.btnSetFinalMEI.UseVisualStyleBackColor = false;
            this.btnSetFinalMEI.Click += new System.EventHandler(this.btnSetFinalMEI_Click);
            // 
            // cmbStoreInterval
            // 
            this.cmbStoreInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbStoreInterval.FormattingEnabled = true;
            this.cmbStoreInterval.Location = new System.Drawing.Point(381, 132);
            this.cmbStoreInterval.Name = "cmbStoreInterval";
            this.cmbStoreInterval.Size = new System.Drawing.Size(188, 32);
            this.cmbStoreInterval.TabIndex = 55;
            // 
            // cmbMemory
            // 
            this.cmbMemory.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMemory.FormattingEnabled = true;
            this.cmbMemory.Location = new System.Drawing.Point(381, 85);
            this.cmbMemory.Name = "cmbMemory";
            this.cmbMemory.Size = new System.Drawing.Size(188, 32);
            this.cmbMemory.TabIndex = 16;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Location = new System.Drawing.Point(211, 88);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(115, 24);
            this.label33.TabIndex = 50;
            this.label33.Text = "Memory  :  ";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Location = new System.Drawing.Point(164, 135);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(156, 24);
            this.label34.TabIndex = 52;
            this.label34.Text = "Store Interval  : ";
            // 
            // btnConnectDevice
            // 
            this.btnConnectDevice.BackColor = System.Drawing.Color.Black;
            this.btnConnectDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConnectDevice.ForeColor = System.Drawing.Color.White;
            this.btnConnectDevice.Location = new System.Drawing.Point(687, 12);
            this.btnConnectDevice.Name = "btnConnectDevice";
            this.btnConnectDevice.Size = new System.Drawing.Size(157, 48);
            this.btnConnectDevice.TabIndex = 82;
            this.btnConnectDevice.Text = "Connect Device";
            this.btnConnectDevice.UseVisualStyleBackColor = false;
            this.btnConnectDevice.Click += new System.EventHandler(this.btnConnectDevice_Click);
            // 
            // listBox1
            // 
            this.listBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 24;
            this.listBox1.Location = new System.Drawing.Point(859, 66);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(286, 676);
            this.listBox1.TabIndex = 85;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBox1.AutoSize = true;
            this.groupBox1.BackColor = System.Drawing.Color.Silver;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnSubmit);
            this.groupBox1.Controls.Add(this.txtProductCode);
            this.groupBox1.Controls.Add(this.txtYear);
            this.groupBox1.Controls.Add(this.txtWeek);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(40, 262);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(805, 153);
            this.groupBox1.TabIndex = 84;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Product Code : ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(179, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Controls.Add(this.btnWeekDecrement);
            this.panel2.Controls.Add(this.btnWeekIncrement);
            this.panel2.Location = new System.Drawing.Point(149, 86);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(92, 44);
            this.panel2.TabIndex = 18;
            // 
            // btnWeekDecrement
            // 
            this.btnWeekDecrement.BackColor = System.Drawing.Color.Black;
            this.btnWeekDecrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnWeekDecrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWeekDecrement.ForeColor = System.Drawing.Color.White;
            this.btnWeekDecrement.Image = ((System.Drawing.Image)(resources.GetObject("btnWeekDecrement.Image")));
            this.btnWeekDecrement.Location = new System.Drawing.Point(47, 3);
            this.btnWeekDecrement.Name = "btnWeekDecrement";
            this.btnWeekDecrement.Size = new System.Drawing.Size(42, 39);
            this.btnWeekDecrement.TabIndex = 16;
            this.btnWeekDecrement.UseVisualStyleBackColor = false;
            this.btnWeekDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnWeekDecrement_MouseDown);
            this.btnWeekDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnWeekDecrement_MouseUp);
            // 
            // btnWeekIncrement
            // 
            this.btnWeekIncrement.BackColor = System.Drawing.Color.Black;
            this.btnWeekIncrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnWeekIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWeekIncrement.ForeColor = System.Drawing.Color.White;
            this.btnWeekIncrement.Image = global::LMView.Properties.Resources.ColorPickerUpArrow;
            this.btnWeekIncrement.Location = new System.Drawing.Point(3, 3);
            this.btnWeekIncrement.Name = "btnWeekIncrement";
            this.btnWeekIncrement.Size = new System.Drawing.Size(42, 39);
            this.btnWeekIncrement.TabIndex = 15;
            this.btnWeekIncrement.UseVisualStyleBackColor = false;
            this.btnWeekIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnWeekIncrement_MouseDown);
            this.btnWeekIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnWeekIncrement_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.btnYearDecrement);
            this.panel1.Controls.Add(this.btnYearIncrement);
            this.panel1.Location = new System.Drawing.Point(324, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(92, 44);
            this.panel1.TabIndex = 17;
            // 
            // btnYearDecrement
            // 
            this.btnYearDecrement.BackColor = System.Drawing.Color.Black;
            this.btnYearDecrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnYearDecrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYearDecrement.ForeColor = System.Drawing.Color.White;
            this.btnYearDecrement.Image = ((System.Drawing.Image)(resources.GetObject("btnYearDecrement.Image")));
            this.btnYearDecrement.Location = new System.Drawing.Point(47, 3);
            this.btnYearDecrement.Name = "btnYearDecrement";
            this.btnYearDecrement.Size = new System.Drawing.Size(42, 39);
            this.btnYearDecrement.TabIndex = 16;
            this.btnYearDecrement.UseVisualStyleBackColor = false;
            this.btnYearDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnYearDecrement_MouseDown);
            this.btnYearDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnYearDecrement_MouseUp);
            // 
            // btnYearIncrement
            // 
            this.btnYearIncrement.BackColor = System.Drawing.Color.Black;
            this.btnYearIncrement.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnYearIncrement.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYearIncrement.ForeColor = System.Drawing.Color.White;
            this.btnYearIncrement.Image = global::LMView.Properties.Resources.ColorPickerUpArrow;
            this.btnYearIncrement.Location = new System.Drawing.Point(3, 3);
            this.btnYearIncrement.Name = "btnYearIncrement";
            this.btnYearIncrement.Size = new System.Drawing.Size(42, 39);
            this.btnYearIncrement.TabIndex = 15;
            this.btnYearIncrement.UseVisualStyleBackColor = false;
            this.btnYearIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnYearIncrement_MouseDown);
            this.btnYearIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnYearIncrement_MouseUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(86, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 24);
            this.label5.TabIndex = 20;
            this.label5.Text = "Week";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(253, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 24);
            this.label4.TabIndex = 14;
            this.label4.Text = "Year";
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.Color.Black;
            this.btnSubmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.ForeColor = System.Drawing.Color.White;
            this.btnSubmit.Location = new System.Drawing.Point(545, 80);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(150, 48);
            this.btnSubmit.TabIndex = 9;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // txtProductCode
            // 
            this.txtProductCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtProductCode.Location = new System.Drawing.Point(440, 81);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.Size = new System.Drawing.Size(95, 49);
            this.txtProductCode.TabIndex = 8;
            this.txtProductCode.Text = "7567";
            // 
            // txtYear
            // 
            this.txtYear.Enabled = false;
            this.txtYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtYear.Location = new System.Drawing.Point(257, 82);
            this.txtYear.Name = "txtYear";
            this.txtYear.Size = new System.Drawing.Size(61, 49);
            this.txtYear.TabIndex = 14;
            this.txtYear.Text = "10";
            this.txtYear.TextChanged += new System.EventHandler(this.txtYear_TextChanged);
            // 
            // txtWeek
            // 
            this.txtWeek.Enabled = false;
            this.txtWeek.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeek.Location = new System.Drawing.Point(90, 83);
            this.txtWeek.Name = "txtWeek";
            this.txtWeek.Size = new System.Drawing.Size(53, 49);
            this.txtWeek.TabIndex = 17;
            this.txtWeek.Text = "20";
            this.txtWeek.TextChanged += new System.EventHandler(this.txtWeek_TextChanged);
            // 
            // grboxDeviceType
            // 
            this.grboxDeviceType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.grboxDeviceType.BackColor = System.Drawing.Color.Silver;
            this.grboxDeviceType.Controls.Add(this.btnTempWithDisplay);
            this.grboxDeviceType.Controls.Add(this.btnTempWithRH);
            this.grboxDeviceType.Controls.Add(this.btnTempWithoutDisplay);
            this.grboxDeviceType.Controls.Add(this.btnTransit);
            this.grboxDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grboxDeviceType.Location = new System.Drawing.Point(40, 66);
            this.grboxDeviceType.Name = "grboxDeviceType";
            this.grboxDeviceType.Size = new System.Drawing.Size(804, 179);
            this.grboxDeviceType.TabIndex = 83;
            this.grboxDeviceType.TabStop = false;
            this.grboxDeviceType.Text = "Select Device Type : ";
            // 
            // btnTempWithDisplay
            // 
            this.btnTempWithDisplay.BackColor = System.Drawing.Color.Gray;
            this.btnTempWithDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTempWithDisplay.ForeColor = System.Drawing.Color.White;
            this.btnTempWithDisplay.Location = new System.Drawing.Point(485, 32);
            this.btnTempWithDisplay.Name = "btnTempWithDisplay";
            this.btnTempWithDisplay.Size = new System.Drawing.Size(287, 48);
            this.btnTempWithDisplay.TabIndex = 3;
            this.btnTempWithDisplay.Text = "Temp With Display  (403153)";
            this.btnTempWithDisplay.UseVisualStyleBackColor = false;
            this.btnTempWithDisplay.Click += new System.EventHandler(this.btnDeviceType_Click);
            // 
            // btnTempWithRH
            // 
            this.btnTempWithRH.BackColor = System.Drawing.Color.Gray;
            this.btnTempWithRH.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTempWithRH.ForeColor = System.Drawing.Color.White;
            this.btnTempWithRH.Location = new System.Drawing.Point(190, 107);
            this.btnTempWithRH.Name = "btnTempWithRH";
            this.btnTempWithRH.Size = new System.Drawing.Size(287, 48);
            this.btnTempWithRH.TabIndex = 6;
            this.btnTempWithRH.Text = "Temp With RH  (403154)";
            this.btnTempWithRH.UseVisualStyleBackColor = false;
            this.btnTempWithRH.Click += new System.EventHandler(this.btnDeviceType_Click);
            // 
            // btnTempWithoutDisplay
            // 
            this.btnTempWithoutDisplay.BackColor = System.Drawing.Color.Black;
            this.btnTempWithoutDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTempWithoutDisplay.ForeColor = System.Drawing.Color.White;
            this.btnTempWithoutDisplay.Location = new System.Drawing.Point(192, 32);
            this.btnTempWithoutDisplay.Name = "btnTempWithoutDisplay";
            this.btnTempWithoutDisplay.Size = new System.Drawing.Size(287, 48);
            this.btnTempWithoutDisplay.TabIndex = 2;
            this.btnTempWithoutDisplay.Text = "Temp WithOut Display (403152)";
            this.btnTempWithoutDisplay.UseVisualStyleBackColor = false;
            this.btnTempWithoutDisplay.Click += new System.EventHandler(this.btnDeviceType_Click);
            // 
            // btnTransit
            // 
            this.btnTransit.BackColor = System.Drawing.Color.Gray;
            this.btnTransit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTransit.ForeColor = System.Drawing.Color.White;
            this.btnTransit.Location = new System.Drawing.Point(483, 107);
            this.btnTransit.Name = "btnTransit";
            this.btnTransit.Size = new System.Drawing.Size(287, 48);
            this.btnTransit.TabIndex = 5;
            this.btnTransit.Text = "Transit  (403155)";
            this.btnTransit.UseVisualStyleBackColor = false;
            this.btnTransit.Click += new System.EventHandler(this.btnDeviceType_Click);
            // 
            // btnAll
            // 
            this.btnAll.BackColor = System.Drawing.Color.Black;
            this.btnAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAll.ForeColor = System.Drawing.Color.White;
            this.btnAll.Location = new System.Drawing.Point(859, 12);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(287, 48);
            this.btnAll.TabIndex = 86;
            this.btnAll.Text = "All";
            this.btnAll.UseVisualStyleBackColor = false;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // ChangeFinalMei
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1178, 742);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grboxDeviceType);
            this.Controls.Add(this.btnConnectDevice);
            this.Controls.Add(this.grpBoxFinalMei);
            this.Name = "ChangeFinalMei";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FinalMei";
            this.Load += new System.EventHandler(this.FinalMei_Load);
            this.grpBoxFinalMei.ResumeLayout(false);
            this.grpBoxFinalMei.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grboxDeviceType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
