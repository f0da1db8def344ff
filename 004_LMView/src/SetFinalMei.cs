/*
 * A dialog that writes a final MEI and serial number to a connected device and records the result.
 * The constructor looks up the device record named by the selected product code. It fills the
 * sensor, memory and store-interval combos from either the Transit or the Oval enums, chosen by
 * that record's device type, and pre-fills the product code with the next serial number. The
 * read-only week and year boxes change only through arrow buttons, which step once on press and
 * then repeat from 100 ms timers while held. Set Final MEI checks the connection and the inputs,
 * builds an MEI string and sends it through a modbus user-defined function; on a non-error reply
 * it updates the mapping, saves a FinalMei record and closes.
 */
using com.dalrodor.lmview.ado;
using System;
using System.Windows.Forms;
using static LMView.CommonFunctions;
using static LMView.JobCardConstants;

namespace LMView
{
    public partial class SetFinalMei : Form
    {
        private String downloadedLMFile;
        /// <summary>
        /// Device record loaded in the constructor. Its device_type picks the Transit or Oval
        /// enums, and its final_serial_number and lmview_test_record_id are written after a
        /// successful send.
        /// </summary>
        private IdMapping objIdMapping;

        //For year value
        private int minYear = 0;
        /// <summary>
        /// Two-digit year range; txtYear_TextChanged adds 2000 to get the calendar year.
        /// </summary>
        private int maxYear = 99;
        //For week value
        private int minWeek = 1;
        /// <summary>
        /// Not fixed: txtYear_TextChanged recomputes it for each year, so validation and
        /// wrap-around use the selected year's last week number.
        /// </summary>
        private int maxWeek = 53;
        /// <summary>
        /// Year repeat timers. A press starts one, and its tick handler only starts stepping after
        /// startTimerOnCounter ticks.
        /// </summary>
        Timer increaseTimerYear = new Timer();
        Timer decreaseTimerYear = new Timer();
        private int increaseYearCounter = 0;
        private int decreaseYearCounter = 0;
        /// <summary>
        /// Delay before auto-repeat. With a 100 ms interval, ticks 1 to 5 only count, so the sixth
        /// tick (about 600 ms after the press) is the first repeat. The press itself has already
        /// stepped once.
        /// </summary>
        private int startTimerOnCounter = 5;

        Timer increaseTimerWeek = new Timer();
        Timer decreaseTimerWeek = new Timer();
        private int increaseWeekCounter = 0;
        private int decreaseWeekCounter = 0;

        //Product Code
        private int minProductCode = 0;
        /// <summary>
        /// Matches the four-digit product code that SetFinalSerialNumber produces and
        /// ValidateUserSelection requires.
        /// </summary>
        private int maxProductCode = 9999;
        private CommonFunctions objCommonFunctions = new CommonFunctions();
        public SetFinalMei()
        {
            // Must run first, since the following lines read and write controls it creates.
            InitializeComponent();
            lblDeviceId.Text = JobCardConstants.SelectedProductCode;
            IdMappingADO objMappingAdo = new IdMappingADO();
            // The selected code must contain the separator, because element 1 is read. The second
            // part is passed first, then the first part.
            string[] arrDeviceIdValues = lblDeviceId.Text.Split(JobCardConstants.cSeprator);
            objIdMapping = objMappingAdo.GetDeviceRecord(arrDeviceIdValues[1].Trim(),arrDeviceIdValues[0].Trim());

            CommonFunctions.CloseOtherForms(this);
            // Must follow the lookup, because filling the combos reads objIdMapping.device_type.
            FillComboboxForFinalMEI();

            increaseTimerYear.Interval = 100;
            // mouseDown_Tick drives the year increase and mouseUp_Tick the year decrease; the
            // names do not match the buttons.
            increaseTimerYear.Tick += new EventHandler(mouseDown_Tick);
            increaseTimerYear.Enabled = false;


            decreaseTimerYear.Interval = 100;
            decreaseTimerYear.Tick += new EventHandler(mouseUp_Tick);
            decreaseTimerYear.Enabled = false;




            //Week
            increaseTimerWeek.Interval = 100;
            increaseTimerWeek.Tick += new EventHandler(increaseTimerWeek_Tick);
            increaseTimerWeek.Enabled = false;


            decreaseTimerWeek.Interval = 100;
            decreaseTimerWeek.Tick += new EventHandler(decreaseTimerWeek_Tick);
            decreaseTimerWeek.Enabled = false;

            // The next free serial is the stored maximum plus one, e.g. 41 becomes 42 and is shown
            // as "0042".
            int intMaxValue = objMappingAdo.GetMaxFinalSerialNumber();
            intMaxValue++;
            SetFinalSerialNumber(intMaxValue);
        }
        /// <summary>
        /// Zero-pads by digit count to four characters: 7 gives "0007" and 123 gives "0123". A
        /// value of five or more digits matches no case, so the box keeps its previous text.
        /// </summary>
        private void SetFinalSerialNumber(int serial_number)
        {
            int serialNumberLength = serial_number.ToString().Length;
            switch (serialNumberLength)
            {
                case 1:
                    txtProductCode.Text = "000" + serial_number.ToString();
                    break;

                case 2:
                    txtProductCode.Text = "00" + serial_number.ToString() ;
                    break;
                case 3:
                    txtProductCode.Text = "0" + serial_number.ToString();
                    break;
                case 4:
                    txtProductCode.Text = serial_number.ToString();
                    break;
            }
        }

        private void FinalMei_Load(object sender, EventArgs e)
        {

        }

        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            // Connecting is delegated to the main LMView form instance; this form holds no
            // connection itself.
            CurrentFomInstance.GetLmView().ConnectDevice();
        }

        #region SET WORK ORDER NUMBER CONDITION
        /// <summary>
        /// Gathers every problem into one message rather than stopping at the first, shows it, and
        /// returns true only when the message stays empty.
        /// </summary>
        private bool ValidateUserSelection()
        {
            string strValidationMsg = "";
            
            IdMappingADO objIdMappingADO = new IdMappingADO();
            enumProducts enmDeviceType= CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text);
            // The type's enum description is converted to an integer and back, so the description
            // must be numeric or this line throws.
            string strDeviceType= System.Convert.ToInt32(CommonFunctions.GetEnumDescription(enmDeviceType)).ToString(); 
            // The candidate serial is week, year and product text joined, e.g. "20" + "10" +
            // "0042" gives "20100042". The check runs before the numeric checks below.
            bool isDeviceExists = objIdMappingADO.IsDeviceExistsForFinalSerialNumber(txtWeek.Text + txtYear.Text + txtProductCode.Text,strDeviceType.ToString());
            if (isDeviceExists)
            {
                strValidationMsg += "\nSelected serial number is already assigned to another device.";
            }
            try
            {
                int intYear = System.Convert.ToInt32(txtYear.Text);
                if (intYear < minYear || intYear > maxYear)
                {
                    strValidationMsg = strValidationMsg + "\nPlease enter year value between " + minYear.ToString() + " and " + maxYear.ToString() + ".";
                }
            }
            catch (Exception exce)
            {
                strValidationMsg += "\nYear value must be numeric.";
            }
            try
            {
                int intWeek = System.Convert.ToInt32(txtWeek.Text);
                if (intWeek < minWeek || intWeek > maxWeek)
                {
                    strValidationMsg = strValidationMsg + "\nPlease enter week value between " + minWeek.ToString() + " and " + maxWeek.ToString() + ".";
                }
            }
            catch (Exception exce)
            {
                strValidationMsg += "\nWeek value must be numeric.";
            }


            // The code must be non-empty, numeric, within 0 to 9999 and exactly four characters.
            // "42" passes the range check but fails the length check, while "0042" passes both.
            if (txtProductCode.Text=="")
            {
                strValidationMsg += "\nPlease enter product code.";
            }
            else
            {
                try
                {
                    int intProductCode = System.Convert.ToInt32(txtProductCode.Text);
                    if (intProductCode < minProductCode || intProductCode > maxProductCode)
                    {
                        strValidationMsg = strValidationMsg + "\nPlease enter product code between " + minProductCode.ToString() + " and " + maxProductCode.ToString() + ".";
                    }
                    if (txtProductCode.Text.Length != 4)
                    {
                        strValidationMsg += "\nProduct code must have 4 digits.";
                    }
                }
                catch (Exception exce)
                {
                    strValidationMsg += "\nPlease enter valid product code.";
                }
            }
            // Items come from enum descriptions, so only a member whose description is exactly
            // "Select" counts as an unmade choice.
            if(cmbMemory.SelectedItem.ToString()=="Select")
                strValidationMsg += "Please select memory.\n";
            if (cmbStoreInterval.SelectedItem.ToString() == "Select")
                strValidationMsg += "Please select store interval.\n";
            if (txtWorkOrderNumber.Text == "")
                strValidationMsg += "Please enter work order number.\n";
            if (strValidationMsg == "")
                return true;
            else
            {
                MessageBox.Show(strValidationMsg);
                return false;
            }          
        }

        private void btnSetFinalMEI_Click(object sender, EventArgs e)
        {
            // Both the general connection check and a non-null device object on the main form are
            // required before anything is validated or sent.
            if (!CommonFunctions.CheckDeviceIsConnected() || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
            {
                MessageBox.Show("Error : C0005\nError Communicating With Device.");
            }
            else
            {
                bool blnIsValid = ValidateUserSelection();
                if (blnIsValid)
                {
                    // Uses the same device_type mapping as FillComboboxForFinalMEI, so the enums
                    // parsed here are the ones that filled the combos.
                    enumProducts enmDeviceType= GetEnumValueFromDescription<enumProducts>(objIdMapping.device_type.ToString());
                    string strMemory, strStoreInterval, strSensor;
                    if (enmDeviceType == enumProducts.Transit)
                    {
                        // Memory and interval combos hold description strings, which are mapped
                        // back to enum values. GetHashCode on an int-based enum yields its numeric
                        // value, so each code becomes a digit string.
                        strMemory = GetEnumValueFromDescription<enumTransitMemory>(cmbMemory.SelectedItem.ToString()).GetHashCode().ToString();
                        strStoreInterval = GetEnumValueFromDescription<enumTransitStoreInterval>(cmbStoreInterval.SelectedItem.ToString()).GetHashCode().ToString();
                        // The sensor combo is data-bound to enum values, so SelectedItem is
                        // already the enum and is cast directly.
                        strSensor = ((enumTransitSensor)cmdSensor.SelectedItem).GetHashCode().ToString();

                    }

                    else
                    {
                        strMemory = GetEnumValueFromDescription<enumOvalMemory>(cmbMemory.SelectedItem.ToString()).GetHashCode().ToString();
                        strStoreInterval = GetEnumValueFromDescription<enumOvalStoreInterval>(cmbStoreInterval.SelectedItem.ToString()).GetHashCode().ToString();
                        strSensor = ((enumOvalSensor)cmdSensor.SelectedItem).GetHashCode().ToString();

                    }
                   
                    IdMappingADO objIdMappingADO = new IdMappingADO();
                    modbus objModbus = new modbus();

                    string strExactMei = "", strTempMei = "";
                    int Product = System.Convert.ToInt32(txtProductCode.Text);

                    strExactMei = CommonFunctions.ConvertStringToAsciiString(enmDeviceType.GetHashCode().ToString());
                    strTempMei = enmDeviceType.GetHashCode().ToString();
                    // Keeps the first three digits of the device type value, so that value needs
                    // at least three digits. For example, type 1234 with sensor 2, memory 3 and
                    // interval 1 gives "123" + "2" + "3" + "1" = "123231".
                    strTempMei = strTempMei.Substring(0, 3);
                    strTempMei = strTempMei + strSensor + strMemory + strStoreInterval;

                    strExactMei = CommonFunctions.ConvertStringToAsciiString(strTempMei);
                    string strFinalSerialNumber = CommonFunctions.CreateSerialNumber(Product);
                    string strQuery = CommonFunctions.CreateFinalMEI(strExactMei, strFinalSerialNumber);
                    // Everything from the byte conversion through saving is guarded. Any exception
                    // restores the cursor and reports that the MEI was not set.
                    try
                    {
                        byte[] dataByte = CommonFunctions.ToByteArray(strQuery);
                        // The message box blocks, so the send starts only after the operator
                        // acknowledges the prompt.
                        MessageBox.Show("Press Temp button on device.");
                        this.Cursor = Cursors.WaitCursor;
                        bool blnIsError = false;
                        string strReadResponse = "response";
                        strReadResponse = objModbus.UserDefinedFunction(dataByte);
                        // A reply starting with "02" counts as an error. An empty reply and any
                        // other reply both count as success.
                        if (strReadResponse != "")
                            blnIsError = strReadResponse.StartsWith("02");
                        else if (strReadResponse == "")
                            blnIsError = false;
                        if (!blnIsError)
                        {
                            // The mapping is updated before the FinalMei record is saved. The
                            // success message and Close follow whatever the two save calls return.
                            objIdMapping.final_serial_number = strFinalSerialNumber;
                            bool blnIsRecordSaved = objIdMappingADO.UpdateMeiMappingByFinalSerialNumber(objIdMapping);

                            FinalMeiADO objFinalMeiADO = new FinalMeiADO();
                            FinalMei objFinalMei = new FinalMei();
                            objFinalMei.final_mei_datetime = DateTime.Now;
                            objFinalMei.final_mei_query = strQuery;
                            // The stored serial pairs the MEI code string with the serial, e.g.
                            // "123231 - " followed by the serial text.
                            objFinalMei.final_serial_number = strTempMei + " - " + strFinalSerialNumber;
                            objFinalMei.workoder_number = txtWorkOrderNumber.Text;
                            objFinalMei.lmview_test_record_id = objIdMapping.lmview_test_record_id;
                            bool blnIsSaved = objFinalMeiADO.SaveFinalMeiRecord(objFinalMei);

                            // The serial shown uses the first four digits of the device type
                            // value, and the product code uses the first three plus the sensor
                            // code, so the type value needs four digits here.
                            DialogResult result = MessageBox.Show("Test information saved and MEI set successfully with \nSerial Number = " + enmDeviceType.GetHashCode().ToString().Substring(0,4) + " - " + strFinalSerialNumber + " and \nProduct Code = " + enmDeviceType.GetHashCode().ToString().Substring(0, 3) + strSensor + " - " + strMemory + strStoreInterval + "\nRemove device cable and reconnects for further testing.");
                            // The form closes only on success; after an error reply it stays open
                            // for another attempt.
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("Final MEI not set.");
                        }
                        this.Cursor = Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("Final MEI not set.");
                    }

                }
            }

        }
        #endregion

        /// <summary>
        /// Transit devices get the Transit enums; every other device type falls through to the Oval
        /// enums.
        /// </summary>
        private void FillComboboxForFinalMEI()
        {
            enumProducts enmProductType = CommonFunctions.GetEnumValueFromDescription<enumProducts>(objIdMapping.device_type.ToString());
            if (enmProductType == enumProducts.Transit)
            {
                SelectTransitMemorySendorAndStoreInterval();
                return;
            }
            SelectOvalMemorySendorAndStoreInterval();
        }

        /// <summary>
        /// Clears before refilling so a repeated call does not duplicate entries. The sensor combo
        /// is data-bound, so it is reset through DataSource rather than Items.Clear, which WinForms
        /// rejects on a bound combo.
        /// </summary>
        private void SelectOvalMemorySendorAndStoreInterval()
        {
            if (cmbStoreInterval.Items.Count > 0)
                cmbStoreInterval.Items.Clear();
            if (cmbMemory.Items.Count > 0)
                cmbMemory.Items.Clear();
            if (cmdSensor.Items.Count > 0)
                cmdSensor.DataSource = null;
            
            // Items are added in Enum.GetNames order as description strings, which the click
            // handler maps back with GetEnumValueFromDescription.
            string[] arrMemoryArray = Enum.GetNames(typeof(enumOvalMemory));
            for (int intMemory = 0; intMemory < arrMemoryArray.Length; intMemory++)
                cmbMemory.Items.Add(CommonFunctions.GetEnumDescription((enumOvalMemory)Enum.Parse(typeof(enumOvalMemory), arrMemoryArray[intMemory])));

            string[] arrStoreIntervalArray = Enum.GetNames(typeof(enumOvalStoreInterval));
            for (int intInterval = 0; intInterval < arrStoreIntervalArray.Length; intInterval++)
                cmbStoreInterval.Items.Add(CommonFunctions.GetEnumDescription((enumOvalStoreInterval)Enum.Parse(typeof(enumOvalStoreInterval), arrStoreIntervalArray[intInterval])));

            cmdSensor.DataSource = System.Enum.GetValues(typeof(enumOvalSensor));
            // Setting index 0 on each combo requires every enum to have at least one member. It
            // also keeps SelectedItem non-null for validation; the combos are DropDownList, since
            // Mono's DropDown combo drops its SelectedIndex when an open list is picked with Return.
            cmdSensor.SelectedIndex = 0;
            cmbMemory.SelectedIndex = 0;
            cmbStoreInterval.SelectedIndex = 0;
        }
        /// <summary>
        /// Mirrors the Oval version with the Transit enums; the two must stay in step for the click
        /// handler's parsing to match.
        /// </summary>
        private void SelectTransitMemorySendorAndStoreInterval()
        {
            if (cmbStoreInterval.Items.Count > 0)
                cmbStoreInterval.Items.Clear();
            if (cmbMemory.Items.Count > 0)
                cmbMemory.Items.Clear();
            if (cmdSensor.Items.Count > 0)
                cmdSensor.DataSource = null;

            string[] arrMemoryArray = Enum.GetNames(typeof(enumTransitMemory));
             for (int intMemory = 0; intMemory < arrMemoryArray.Length; intMemory++)
                cmbMemory.Items.Add(CommonFunctions.GetEnumDescription((enumTransitMemory)Enum.Parse(typeof(enumTransitMemory), arrMemoryArray[intMemory])));

            string[] arrStoreIntervalArray = Enum.GetNames(typeof(enumTransitStoreInterval));
            for (int intInterval = 0; intInterval < arrStoreIntervalArray.Length; intInterval++)
                cmbStoreInterval.Items.Add(CommonFunctions.GetEnumDescription((enumTransitStoreInterval)Enum.Parse(typeof(enumTransitStoreInterval), arrStoreIntervalArray[intInterval])));

            cmdSensor.DataSource = System.Enum.GetValues(typeof(enumTransitSensor));
            cmdSensor.SelectedIndex = 0;
            cmbMemory.SelectedIndex = 0;
            cmbStoreInterval.SelectedIndex = 0;
        }
        /// <summary>
        /// A press that arrives while the timer runs is ignored. Otherwise the year steps once at
        /// once, the tick count restarts and repeating begins; MouseUp stops it.
        /// </summary>
        private void btnYearIncrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (increaseTimerYear.Enabled == true)
                return;
            IncreaseData();
            increaseYearCounter = 0;
            increaseTimerYear.Enabled = true;
        }

        private void btnYearIncrement_MouseUp(object sender, MouseEventArgs e)
        {
            increaseTimerYear.Enabled = false;
        }

        /// <summary>
        /// Same press-then-repeat pattern as the increment button, driving DecreaseData through its
        /// own timer and counter.
        /// </summary>
        private void btnYearDecrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (decreaseTimerYear.Enabled == true)
                return;
            DecreaseData();
            decreaseYearCounter = 0;
            decreaseTimerYear.Enabled = true;
        }

        private void btnYearDecrement_MouseUp(object sender, MouseEventArgs e)
        {
            decreaseTimerYear.Enabled = false;
        }

        /// <summary>
        /// Week version of the press-then-repeat pattern. Each of the four buttons has its own
        /// timer and counter, so holding two at once runs both.
        /// </summary>
        private void btnWeekIncrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (increaseTimerWeek.Enabled == true)
                return;
            IncreaseWeekData();
            increaseWeekCounter = 0;
            increaseTimerWeek.Enabled = true;
        }

        private void btnWeekIncrement_MouseUp(object sender, MouseEventArgs e)
        {
            increaseTimerWeek.Enabled = false;
        }

        private void btnWeekDecrement_MouseUp(object sender, MouseEventArgs e)
        {
            decreaseTimerWeek.Enabled = false;
        }

        private void btnWeekDecrement_MouseDown(object sender, MouseEventArgs e)
        {
            if (decreaseTimerWeek.Enabled == true)
                return;
            DecreaseWeekData();
            decreaseWeekCounter = 0;
            decreaseTimerWeek.Enabled = true;
        }
        /// <summary>
        /// Wraps from maxWeek to minWeek only on exact equality; empty text leaves the week
        /// unchanged. The assigned text is padded to two digits by txtWeek_TextChanged, so 8 + 1
        /// shows as "09".
        /// </summary>
        private void IncreaseWeekData()
        {
            if (txtWeek.Text != "")
            {
                int intWeek = System.Convert.ToInt32(txtWeek.Text);
                if (intWeek == maxWeek)
                {
                    txtWeek.Text = minWeek.ToString();
                }
                else
                {
                    txtWeek.Text = System.Convert.ToString(intWeek + 1);
                }
            }
        }
        /// <summary>
        /// Wraps from 99 to 0. txtYear_TextChanged then pads the result to "00" and recomputes
        /// maxWeek.
        /// </summary>
        private void IncreaseData()
        {
            if (txtYear.Text != "")
            {
                int intValue = System.Convert.ToInt32(txtYear.Text);
                if (intValue == maxYear)
                {
                    txtYear.Text = minYear.ToString();
                }
                else
                {
                    intValue++;
                    txtYear.Text = System.Convert.ToString(intValue);
                }
            }
        }

        /// <summary>
        /// Wraps from 0 to 99 and pads below ten itself, so 10 becomes "09".
        /// </summary>
        private void DecreaseData()
        {
            if (txtYear.Text != "")
            {
                int intValue = 0;
                intValue = System.Convert.ToInt32(txtYear.Text);
                if (intValue == minYear)
                {
                    txtYear.Text = maxYear.ToString();
                }
                else
                {
                    intValue--;
                    if (intValue < 10)
                        txtYear.Text = "0" + intValue.ToString();
                    else
                        txtYear.Text = intValue.ToString();
                }
            }
        }
        /// <summary>
        /// Wraps from week 1 to the current maxWeek, e.g. 1 becomes 53 when maxWeek is 53.
        /// </summary>
        private void DecreaseWeekData()
        {
            if (txtWeek.Text != "")
            {
                int intWeek = System.Convert.ToInt32(txtWeek.Text);
                if (intWeek == minWeek)
                {
                    txtWeek.Text = maxWeek.ToString();
                }
                else
                {
                    txtWeek.Text = System.Convert.ToString(intWeek - 1);
                }
            }
        }

        private void txtWeek_TextChanged(object sender, EventArgs e)
        {
            // Any non-numeric or empty text throws here, since the arrows always write numbers but
            // the designer text is also parsed.
            int intValue = System.Convert.ToInt32(txtWeek.Text);
            // Pads single digits, e.g. "5" becomes "05". The padded text raises the event again
            // but parses to the same value and writes the same text.
            if (intValue < 10)
            {
                txtWeek.Text = "0" + intValue.ToString();
            }
        }

        /// <summary>
        /// Pads the year to two digits, then sets maxWeek from the current culture's calendar as
        /// the week of 31 December, using the first-four-day, Monday-start rule. For example, "10"
        /// means 31 December 2010.
        /// </summary>
        private void txtYear_TextChanged(object sender, EventArgs e)
        {
            int intYear = System.Convert.ToInt32(txtYear.Text);
            if (intYear < 10)
            {
                txtYear.Text = "0" + intYear.ToString();
            }
            intYear = 2000 + intYear;
            DateTime dtVal = new DateTime(intYear, 12, 31);
            maxWeek = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dtVal, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }
        /// <summary>
        /// Counts ticks since the press and steps the week only once the count passes
        /// startTimerOnCounter.
        /// </summary>
        private void increaseTimerWeek_Tick(object sender, EventArgs e)
        {
            increaseWeekCounter++;
            if (increaseWeekCounter > startTimerOnCounter)
            {
                IncreaseWeekData();
            }
        }
        private void decreaseTimerWeek_Tick(object sender, EventArgs e)
        {
            decreaseWeekCounter++;
            if (decreaseWeekCounter > startTimerOnCounter)
            {
                DecreaseWeekData();
            }
        }

        /// <summary>
        /// Year increase repeat, counted the same way as the week timers.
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
        /// Year decrease repeat, counted the same way as the week timers.
        /// </summary>
        private void mouseUp_Tick(object sender, EventArgs e)
        {
            decreaseYearCounter++;
            if (decreaseYearCounter > startTimerOnCounter)
            {
                DecreaseData();
            }
        }
    }
}
