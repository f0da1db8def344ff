/*
 * A Windows Forms screen where an operator identifies a device by type, week, two-digit year and
 * four-digit product code, then either fires an MEI onto a new device or resumes testing an
 * existing one at its recorded stage. The constructor loads settings from an XML file into the
 * static JobCardConstants, seeds week and year from today's date, and fills the list box with
 * devices that have no final serial number yet. The chosen device type is held only as the
 * background colour of a button in grboxDeviceType and is read back through GetSelectedDeviceType.
 * The internal serial number is rebuilt each time by joining the week, year and product code text.
 * Most actions first call SetGuiForProductSelectionChanged to disable the action buttons, then
 * re-enable only what the next step allows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using com.dalrodor.lmview.ado;
using System.IO;
using System.Xml;
using System.Globalization;

namespace LMView
{
    public partial class LMJobCard_New : Form
    {   
        

        /// <summary>
        /// These bounds serve both the wrapping spinners and ValidateUserSelection; maxWeek is
        /// recalculated by txtYear_TextChanged whenever the year changes, so 53 is only its
        /// starting value.
        /// </summary>
        int minYear = 0;
        int maxYear = 99;
        int minWeek = 1;
        int maxWeek = 53;
        int minProductCode = 0;
        int maxProductCode = 9999;

        /// <summary>
        /// Number of timer ticks a spinner button must be held before auto-repeat starts. With the
        /// 100 ms interval set in GenerateGUI, the counter first exceeds 5 on the sixth tick, so
        /// repeating begins about 0.6 s after the press and then steps every 100 ms.
        /// </summary>
        int startTimerOnCounter = 5;
        
        /// <summary>
        /// The year timers run only between MouseDown and MouseUp on their buttons; the matching
        /// counters count ticks since the press so the delay above can be applied.
        /// </summary>
        Timer increaseTimerYear = new Timer();
        Timer decreaseTimerYear = new Timer();
        int increaseYearCounter = 0;
        int decreaseYearCounter = 0;
        

        /// <summary>
        /// Week spinner timers and counters follow the same press-and-hold scheme as the year ones.
        /// </summary>
        Timer increaseTimerWeek = new Timer();
        Timer decreaseTimerWeek = new Timer();
        int increaseWeekCounter = 0;
        int decreaseWeekCounter = 0;
        bool bExist;

        DataView objDataView;
        JobCardConstants.enumProducts selectedDeviceType;

        /// <summary>
        /// Order matters: the LMView instance is registered first so btnConnectDevice_Click can
        /// reach it, InitializeComponent must create the controls before anything touches them, and
        /// ReadXMLFile must fill JobCardConstants (MEI strings, limits, SerialNumber) before
        /// GenerateGUI and the list use them. An exception thrown by ReadXMLFile propagates out of
        /// the constructor.
        /// </summary>
        public LMJobCard_New(LMView ObjLmView)
        {
            CurrentFomInstance.SetLmView(ObjLmView);
            InitializeComponent();
            ReadXMLFile();
            GenerateGUI();
            FillGridView();

            // The red "SVN Locked ..." label is hidden when GetLockStatus returns true and shown
            // when it returns false.
            LockADO objLockADO = new LockADO();
            bool locked = objLockADO.GetLockStatus();

            if (locked)
                lblLocked.Visible = false;
            else
                lblLocked.Visible = true;


        }

        /// <summary>
        /// Seeds week and year from today, tags each device-type button with its enum value,
        /// disables the action buttons and wires the four spinner timers. Week numbering uses weeks
        /// that start on Monday, with week 1 being the first week that has at least four days in
        /// the new year.
        /// </summary>
        private void GenerateGUI()
        {
            int year = Convert.ToInt32(txtYear.Text);
            DateTime dt = DateTime.Now;

            int w1 = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(
                dt,
                CalendarWeekRule.FirstFourDayWeek,
                DayOfWeek.Monday);

            // Takes the last two digits of the four-digit year, e.g. 2024 gives
            // "2024".Substring(2, 2) = "24". Setting Text raises txtYear_TextChanged, which sets
            // maxWeek for that year; setting txtWeek raises txtWeek_TextChanged, which pads single
            // digits, so week 5 shows as "05".
            txtYear.Text = Convert.ToString(dt.Year).Substring(2, 2);
            txtWeek.Text = w1.ToString();


            // GetSelectedDeviceType casts these Tags and listBox1_SelectedIndexChanged calls
            // ToString on them, so every control in grboxDeviceType needs a Tag.
            btnTempWithDisplay.Tag = JobCardConstants.enumProducts.TempWithDisplay;

            btnTempWithoutDisplay.Tag = JobCardConstants.enumProducts.TempWithoutDisplay;

            btnTempWithRH.Tag = JobCardConstants.enumProducts.TempWithRhAndDisplay;

            btnTransit.Tag = JobCardConstants.enumProducts.Transit;

            SetGuiForProductSelectionChanged();

            // mouseDown_Tick raises the year and mouseUp_Tick lowers it; each timer starts
            // disabled and is switched on only by its button's MouseDown handler.
            increaseTimerYear.Interval = 100;
            increaseTimerYear.Tick += new EventHandler(mouseDown_Tick);
            increaseTimerYear.Enabled = false;

            decreaseTimerYear.Interval = 100;
            decreaseTimerYear.Tick += new EventHandler(mouseUp_Tick);
            decreaseTimerYear.Enabled = false;

            increaseTimerWeek.Interval = 100;
            increaseTimerWeek.Tick += new EventHandler(increaseTimerWeek_Tick);
            increaseTimerWeek.Enabled = false;

            decreaseTimerWeek.Interval = 100;
            decreaseTimerWeek.Tick += new EventHandler(decreaseTimerWeek_Tick);
            decreaseTimerWeek.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the list from every IdMapping whose final_serial_number is empty, showing each
        /// as "&lt;device_type&gt; - &lt;internal_serial_number&gt;", e.g. type 2 with serial
        /// "07240015" gives "2 - 07240015". A "Select" placeholder is always added first and left
        /// selected.
        /// </summary>
        private void FillGridView()
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();

            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objGetAllIds = objIdMappingADO.GetAllIds();

            listBox1.SelectionMode = SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (var objIdMapping in objGetAllIds)
            {
                if (objIdMapping.final_serial_number == "")
                {
                    listBox1.Items.Add(objIdMapping.device_type.ToString() + " - " + objIdMapping.internal_serial_number);
                }
            }

            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// Keeps only devices whose internal serial begins with the week text followed by the year
        /// text, matching the week+year+code layout used by GetSelectedProductCode. With week "07"
        /// and year "24", "07240015" is kept and "08240015" is dropped. Devices that already have a
        /// final serial number are always excluded.
        /// </summary>
        private void FillGridViewForSelectedWeek(string Week, string Year)
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();

            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objGetAllIds = objIdMappingADO.GetAllIds();

            listBox1.SelectionMode = SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (var objIdMapping in objGetAllIds)
            {
                if (objIdMapping.internal_serial_number.StartsWith(Week + Year) && objIdMapping.final_serial_number=="")
                {
                    listBox1.Items.Add(objIdMapping.device_type.ToString() + " - " + objIdMapping.internal_serial_number);
                }
            }
            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// Compares the stored device_type's string form with the plain integer string from
        /// GetDeviceTypeNumber, so both sides are decimal digits with no padding.
        /// </summary>
        private void FillGridViewForSelectedDeviceType(string DeviceType)
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();

            IdMappingADO objIdMappingADO = new IdMappingADO();
            List<IdMapping> objGetAllIds = objIdMappingADO.GetAllIds();

            listBox1.SelectionMode = SelectionMode.One;
            listBox1.Items.Add("Select");
            foreach (var objIdMapping in objGetAllIds)
            {
                if (objIdMapping.device_type.ToString() == DeviceType && objIdMapping.final_serial_number == "")
                {
                    listBox1.Items.Add(objIdMapping.device_type.ToString() + " - " + objIdMapping.internal_serial_number);
                }
            }
            listBox1.SelectedItem = "Select";
        }

        /// <summary>
        /// Each tick handler counts ticks since the press and changes the value only once the count
        /// passes startTimerOnCounter. A quick click therefore changes the value exactly once,
        /// through the MouseDown handler, while a long hold keeps repeating.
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

        private void mouseUp_Tick(object sender, EventArgs e)
        {
            decreaseYearCounter++;

            if (decreaseYearCounter > startTimerOnCounter)
            {
                DecreaseData();
            }
        }

        /// <summary>
        /// Wraps from maxWeek back to minWeek. For example, in a year where maxWeek is 52, week 52
        /// becomes 1, which txtWeek_TextChanged then shows as "01". The list is refiltered for the
        /// new week. Empty text leaves everything unchanged, and non-numeric text makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void IncreaseWeekData()
        {
            if (txtWeek.Text != "")
            {
                int iData = Convert.ToInt32(txtWeek.Text);
                if (iData == maxWeek)
                {
                    txtWeek.Text = minWeek.ToString();
                }
                else
                {
                    txtWeek.Text = Convert.ToString(iData + 1);
                }
                FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
            }
        }

        /// <summary>
        /// Wraps the year from 99 to 0, which txtYear_TextChanged then pads to "00". Otherwise it
        /// adds one, e.g. "24" becomes 25. The list is then refiltered for the current week and the
        /// new year.
        /// </summary>
        private void IncreaseData()
        {
            if (txtYear.Text != "")
            {
                int iData = Convert.ToInt32(txtYear.Text);
                if (iData == maxYear)
                {
                    txtYear.Text = minYear.ToString();
                }

                else
                {
                    iData = iData + 1;
                    txtYear.Text = Convert.ToString(iData);
                }

                

                FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
            }
        }

        private void mouseDown_Tick(object sender, EventArgs e)
        {
            increaseYearCounter++;

            if (increaseYearCounter > startTimerOnCounter)
            {
                IncreaseData();
            }
        }

        /// <summary>
        /// Wraps the year from 0 to 99 and pads results below 10 itself. For example, "10" becomes
        /// 9, which is written as "09". The list is refiltered afterwards, as in IncreaseData.
        /// </summary>
        private void DecreaseData()
        {
            if (txtYear.Text != "")
            {
                int iData = 0;
                iData = Convert.ToInt32(txtYear.Text);
                if (iData == minYear)
                {
                    txtYear.Text = maxYear.ToString();
                }
                else
                {
                    iData = iData - 1;

                    if (iData < 10)
                        txtYear.Text = "0" + iData.ToString();
                    else
                        txtYear.Text = iData.ToString();
                }
                FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
            }
        }

        /// <summary>
        /// Wraps the week from 1 up to the current maxWeek, so "01" becomes "52" or "53" depending
        /// on the year. The list is then refiltered.
        /// </summary>
        private void DecreaseWeekData()
        {
            if (txtWeek.Text != "")
            {
                int iData = Convert.ToInt32(txtWeek.Text);
                if (iData == minWeek)
                {
                    txtWeek.Text = maxWeek.ToString();
                }
                else
                {
                    txtWeek.Text = Convert.ToString(iData - 1);
                }
                FillGridViewForSelectedWeek(txtWeek.Text, txtYear.Text);
            }
        }

        /// <summary>
        /// Returns the screen to a state where nothing is decided: every button that depends on a
        /// checked device is disabled and the rework count display is cleared. It is called on
        /// nearly every input change, so buttons enabled for one device are not left on after the
        /// inputs move to another.
        /// </summary>
        private void SetGuiForProductSelectionChanged()
        {            
            btnJobCard.Enabled = false;
            btnFireMei.Enabled = false;
            btnContinueTesting.Enabled = false;
            btnScrap.Enabled = false;
            btnDefect.Enabled = false;
            lblTrailCount.Text = "----";
        }

        /// <summary>
        /// Opens ChangeFinalMei with no preselected device; btnSubmit_Click uses the overload that
        /// passes a "&lt;type&gt; - &lt;serial&gt;" string.
        /// </summary>
        private void btnNewDeviceOrExistingDevice_Click(object sender, EventArgs e)
        {
            ChangeFinalMei objChangeFinalMei = new ChangeFinalMei();
            objChangeFinalMei.ShowDialog();
        }

        /// <summary>
        /// Highlighting the clicked button is what records the device-type choice. The list is then
        /// filtered to that type.
        /// </summary>
        private void btnDeviceType_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            SetControlsBackground(btn);
            SetGuiForProductSelectionChanged();

            FillGridViewForSelectedDeviceType(GetDeviceTypeNumber());
        }

        /// <summary>
        /// Returns the Tag of the first control in grboxDeviceType whose BackColor equals
        /// JobCardConstants.selectedColor. If no control has that colour, it falls back to Transit.
        /// </summary>
        private JobCardConstants.enumProducts GetSelectedDeviceType()
        {
            JobCardConstants.enumProducts objSelectedDeviceType = JobCardConstants.enumProducts.Transit;
            for (int i = 0; i < grboxDeviceType.Controls.Count; i++)
            {
                if (grboxDeviceType.Controls[i].BackColor == JobCardConstants.selectedColor)
                {
                    objSelectedDeviceType = (JobCardConstants.enumProducts)grboxDeviceType.Controls[i].Tag;
                    break;
                }
            }
            return objSelectedDeviceType;
        }

        /// <summary>
        /// TempWithDisplay and TempWithRhAndDisplay each have their own MEI string from the XML
        /// file. Every other type, TempWithoutDisplay included, uses transit_Mei.
        /// </summary>
        private string GetMei()
        {
            string mei;
            JobCardConstants.enumProducts DeviceType = GetSelectedDeviceType();
            if (DeviceType == JobCardConstants.enumProducts.TempWithDisplay)
            {
                mei = JobCardConstants.temp_with_display_Mei;
            }
            else if (DeviceType == JobCardConstants.enumProducts.TempWithRhAndDisplay)
            {
                mei = JobCardConstants.temp_Rh_with_display_Mei;
            }
            else
            {
                mei = JobCardConstants.transit_Mei;
            }
            return mei;
        }

        /// <summary>
        /// After validation, this checks that the device is connected, asks the operator to press
        /// the device's Temp button, sends the MEI bytes over modbus, and then asks whether the MEI
        /// was set. Only a "Yes" answer creates the mapping and the first test record and unlocks
        /// the JobCard step.
        /// </summary>
        private void btnFireMei_Click(object sender, EventArgs e)
        {
            if (ValidateUserSelection())
            {
                SetGuiForProductSelectionChanged();
                Button btn = (Button)sender;

                // Recolours every sibling in gpbox_Mei, so Fire MEI shows as selected and JobCard
                // and Continue Testing show as deselected.
                SetControlsBackground(btn);
                bool deviceconnected = CommonFunctions.CheckDeviceIsConnected();

                if (!deviceconnected)
                    MessageBox.Show("Error : C0005\nError Communicating With Device.");
                else
                {
                    // Any exception from the device exchange or the database writes is caught and
                    // shown to the operator. Since the reset above ran first, all action buttons
                    // are left disabled.
                    try
                    {
                        // The prompt is modal, so the MEI is not sent until the operator closes
                        // it.
                        MessageBox.Show("Press Temp button on device.");
                        modbus objModBus = new modbus();
                        string mei = GetMei();
                        // The MEI text is converted with CommonFunctions.ToByteArray and sent
                        // through UserDefinedFunction. Whether it took effect is decided by the
                        // operator's answer to the next prompt.
                        byte[] MeiArray = CommonFunctions.ToByteArray(mei);
                        string response = objModBus.UserDefinedFunction(MeiArray);

                        // MessageBox.Show returns a DialogResult; its name string is compared with
                        // "Yes".
                        if (MessageBox.Show("Is MEI set ?", "", MessageBoxButtons.YesNo).ToString() == "Yes")
                        {
                            // The mapping is saved first, and the highest test record id is read
                            // afterwards. The new test record therefore takes the id that
                            // GetMaxTestRecord reports once the mapping exists, and it starts at
                            // the JOBCARD stage with rework 0.
                            IdMapping objIdMapping = new IdMapping();
                            // Besides returning week+year+code, this also stores "<type> -
                            // <serial>" in JobCardConstants.SelectedProductCode.
                            objIdMapping.internal_serial_number = GetSelectedProductCode();
                            // The text GetEnumDescription returns for the type must be numeric;
                            // otherwise Convert.ToInt32 throws and the catch below shows the
                            // error.
                            objIdMapping.device_type = Convert.ToInt32(CommonFunctions.GetEnumDescription(GetSelectedDeviceType()));
                            IdMappingADO objIdMappingADO = new IdMappingADO();
                            objIdMappingADO.SaveMeiMappingInfo(objIdMapping);

                            int maxID = objIdMappingADO.GetMaxTestRecord();

                            TestRecord objTestRecord = new TestRecord();
                            objTestRecord.lm_test_record_id = maxID;

                            // For an enum, GetHashCode gives its integer value, so the stage is
                            // stored as a number; ContinueTesting compares it the same way.
                            objTestRecord.current_stage = JobCardConstants.enumStage.JOBCARD.GetHashCode();
                            objTestRecord.rework_number = 0;
                            TestRecordADO objTestRecordADO = new TestRecordADO();
                            int result = objTestRecordADO.SaveTestRecord(objTestRecord);

                            // After a confirmed MEI, the next step is the job card, so firing
                            // again is blocked.
                            btnFireMei.Enabled = false;
                            btnJobCard.Enabled = true;
                            btnJobCard.Focus();

                        }
                        else
                        {
                            // On "No", only Fire MEI is re-enabled so the operator can try the
                            // write again.
                            btnFireMei.Enabled = true;
                            btnFireMei.Focus();
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error : " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Parsing the type's description and printing it again gives a plain integer string; for
        /// example, a description of "03" becomes "3". This is the form that IsDeviceExists,
        /// GetDeviceRecord and the list filter receive.
        /// </summary>
        private string GetDeviceTypeNumber()
        {

            return Convert.ToInt32(CommonFunctions.GetEnumDescription(GetSelectedDeviceType())).ToString();
        }

        /// <summary>
        /// Joins the three fields in order, e.g. "07" + "24" + "0015" = "07240015".
        /// </summary>
        private string GetSelectedProductCode()
        {
            string internalSerialNumber = (txtWeek.Text + txtYear.Text + txtProductCode.Text);
            JobCardConstants.SelectedProductCode = GetDeviceTypeNumber() + " - " + internalSerialNumber;
            return internalSerialNumber;
        }

        /// <summary>
        /// Checks year, week and product code independently and gathers every problem into one
        /// message instead of stopping at the first. Text that is not numeric makes Convert.ToInt32
        /// throw, and the catch turns that into a "must be numeric" line. The method returns true
        /// only when the message stays empty; otherwise it shows the message and returns false.
        /// </summary>
        private bool ValidateUserSelection()
        {
            string strValidation = "";

            try
            {
                int iData = (Convert.ToInt32(txtYear.Text));
                if (iData < minYear || iData > maxYear)
                {
                    strValidation = strValidation +
                        "\nPlease enter year value between " +
                        minYear.ToString() + " and " + maxYear.ToString() + ".";
                }
            }
            catch (Exception)
            {
                strValidation = strValidation + "\nYear value must be numeric.";
            }

            try
            {
                int iData = (Convert.ToInt32(txtWeek.Text));
                // The upper week limit is the current maxWeek, which depends on the selected year.
                if (iData < minWeek || iData > maxWeek)
                {
                    strValidation = strValidation +
                        "\nPlease enter week value between " +
                        minWeek.ToString() + " and " + maxWeek.ToString() + ".";
                }
            }
            catch (Exception)
            {
                strValidation = strValidation + "\nWeek value must be numeric.";
            }

            if (txtProductCode.Text == "")
            {
                strValidation = strValidation + "\nPlease enter product code.";
            }
            else
            {
                try
                {
                    // The product code must parse into the range 0 to 9999 and also be exactly
                    // four characters long. So "15" fails the length rule, "0015" passes both
                    // checks, and "-001" has four characters but fails the range check.
                    int iData = (Convert.ToInt32(txtProductCode.Text));
                    if (iData < minProductCode || iData > maxProductCode)
                    {
                        strValidation = strValidation +
                            "\nPlease enter product code between " +
                            minProductCode.ToString() + " and " + maxProductCode.ToString() + ".";

                    }

                    if (txtProductCode.Text.Length != 4)
                    {
                        strValidation = strValidation + "\nProduct code must have 4 digits.";
                    }

                }
                catch (Exception)
                {
                    strValidation = strValidation + "\nPlease enter valid product code.";
                }
            }


            if (strValidation == "")
                return true;
            else
            {
                MessageBox.Show(strValidation);
                return false;
            }
        }

        /// <summary>
        /// Marks only the given control as selected and every other child of the same parent as
        /// deselected. Because GetSelectedDeviceType reads the choice back from these colours,
        /// calling this on a type button is what commits that type.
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

        /// <summary>
        /// Looks up the week+year+code and type pair and branches three ways. An unknown device may
        /// go on to Fire MEI. A device with a final serial number may have it changed. A device
        /// that is neither finished nor scrapped shows its rework count and can resume testing.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (ValidateUserSelection())
            {
                SetGuiForProductSelectionChanged();
                IdMappingADO objIdMappingADO = new IdMappingADO();
                bool bexists = objIdMappingADO.IsDeviceExists((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());
                if (!bexists)
                {
                    // Only OK enables Fire MEI; Cancel leaves every action button disabled.
                    DialogResult d = MessageBox.Show("Device does not exists. Fire MEI and start testing ...", "Info", MessageBoxButtons.OKCancel);
                    if (d == DialogResult.OK)
                    {
                        btnFireMei.Enabled = true;
                        btnScrap.Enabled = false;
                    }
                }
                else
                {
                    IdMapping objIdMapping = objIdMappingADO.GetDeviceRecord((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());

                    // A device with a final serial number skips testing entirely; the method
                    // returns after the optional change dialog.
                    if (objIdMapping.final_serial_number != "")
                    {
                        DialogResult dr = MessageBox.Show("Final MEI is already set for device.\nDo you want to change final MEI?", "Info", MessageBoxButtons.OKCancel);
                        if (dr == DialogResult.OK)
                        {
                            ChangeFinalMei ObjChangeFinalMei = new ChangeFinalMei(GetDeviceTypeNumber() + " - " + txtWeek.Text + txtYear.Text + txtProductCode.Text);
                            ObjChangeFinalMei.ShowDialog();
                        }
                        return;
                    }

                    if (objIdMapping.scrap == true)
                    {
                        MessageBox.Show("Its a scraped device.", "Info", MessageBoxButtons.OK);
                        return;
                    }

                    // The test record is loaded and its rework count shown whatever the operator
                    // answers. OK resumes the stage at once through ContinueTesting. Either way,
                    // Defect, Continue Testing and Scrap are enabled afterwards.
                    DialogResult MessageResult = MessageBox.Show("Device already exists. Do you want to Continue testing ...", "Info", MessageBoxButtons.OKCancel);

                    TestRecord objTestRecord = new TestRecord();
                    TestRecordADO objTestRecordADO = new TestRecordADO();
                    objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
                    lblTrailCount.Text = objTestRecord.rework_number.ToString();
                    // This call is made for its side effect of setting
                    // JobCardConstants.SelectedProductCode before any stage form opens.
                    string SelectedProductCode = GetSelectedProductCode();

                    if (MessageResult == DialogResult.OK)
                    {
                        ContinueTesting(objTestRecord);
                    }

                    btnDefect.Enabled = true;
                    btnContinueTesting.Enabled = true;
                    btnScrap.Enabled = true;
                    btnContinueTesting.Focus();
                }
            }
        }

        /// <summary>
        /// Opens the job card form modally. This button is enabled only after a confirmed Fire MEI.
        /// </summary>
        private void btnJobCard_Click(object sender, EventArgs e)
        {
            SetGuiForProductSelectionChanged();
            JobcardForm ObjJobcardForm = new JobcardForm();
            ObjJobcardForm.ShowDialog();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the mapping and its test record from the current field values and opens the form
        /// for the stage that record holds.
        /// </summary>
        private void btnContinueTesting_Click(object sender, EventArgs e)
        {
            SetGuiForProductSelectionChanged();
            IdMappingADO objIdMappingADO = new IdMappingADO();
            IdMapping objIdMapping = objIdMappingADO.GetDeviceRecord((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());

            TestRecordADO objTestRecordADO = new TestRecordADO();
            TestRecord objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
            ContinueTesting(objTestRecord);
        }

        /// <summary>
        /// Chooses the stage form from current_stage. CALIBRATION and NORMAL_BATCH both open
        /// CalibrationTest, and a stage value not listed here opens nothing.
        /// </summary>
        private void ContinueTesting(TestRecord objTestRecord)
        {
            if (objTestRecord.current_stage == JobCardConstants.enumStage.JOBCARD.GetHashCode())
            {
                JobcardForm ObjJobcardForm = new JobcardForm();
                ObjJobcardForm.ShowDialog();
            }
            else if (objTestRecord.current_stage == JobCardConstants.enumStage.CALIBRATION.GetHashCode())
            {
                CalibrationTest calibrationtestForm = new CalibrationTest();
                calibrationtestForm.ShowDialog();
            }
            else if (objTestRecord.current_stage == JobCardConstants.enumStage.NORMAL_BATCH.GetHashCode())
            {
                CalibrationTest normalbatchForm = new CalibrationTest();
                normalbatchForm.ShowDialog();
            }
            else if (objTestRecord.current_stage == JobCardConstants.enumStage.RAMP_TEST.GetHashCode())
            {
                JobcardRampTest JobcardRampTestForm = new JobcardRampTest();
                JobcardRampTestForm.ShowDialog();
            }
            else if (objTestRecord.current_stage == JobCardConstants.enumStage.DAY7_TEST.GetHashCode())
            {
                Day7Test Day7TestForm = new Day7Test();
                Day7TestForm.ShowDialog();
            }
            else if (objTestRecord.current_stage == JobCardConstants.enumStage.FINAL_MEI_INFO.GetHashCode())
            {
                SetFinalMei SetFinalMeiForm = new SetFinalMei();
                SetFinalMeiForm.ShowDialog();
            }
        }

        /// <summary>
        /// A MouseDown that arrives while the timer is already running is ignored. Otherwise the
        /// value steps once right away, the counter is reset so the repeat delay starts fresh, and
        /// the timer is started; MouseUp stops it.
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
        /// Pads single-digit years, e.g. "5" becomes "05". The two digits are then read as a year
        /// in 2000 to 2099, and maxWeek is set to the week number of 31 December under the same
        /// Monday/four-day rule, so the week limit follows the chosen year.
        /// </summary>
        private void txtYear_TextChanged(object sender, EventArgs e)
        {
            int iData = Convert.ToInt32(txtYear.Text);
            if (iData < 10)
            {
                txtYear.Text = "0" + iData.ToString();
            }

            iData = 2000 + iData;

            DateTime dt = new DateTime(iData, 12, 31);

            maxWeek = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(
                dt,
                CalendarWeekRule.FirstFourDayWeek,
                DayOfWeek.Monday);
        }

        /// <summary>
        /// The week buttons use the same press-and-hold pattern as the year buttons above.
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
            if (decreaseTimerWeek.Enabled)
                return;

            SetGuiForProductSelectionChanged();
            DecreaseWeekData();
            decreaseWeekCounter = 0;
            decreaseTimerWeek.Enabled = true;
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restores the unfiltered list of devices that have no final serial number yet.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            FillGridView();
        }

        /// <summary>
        /// If the file does not exist, nothing is read and JobCardConstants keeps whatever it held
        /// before. Values come from the MEI, JOBCARD, CALIBRATION_TEST, RAMP_TEST, DAY_7_TEST,
        /// DEVICE, NORAML_TEST_AFTER_CALIBRATION and TARGET nodes. double.Parse uses the current
        /// culture, so decimal separators in the file must match it. A missing node or a value that
        /// cannot be parsed stops the remaining assignments and is rethrown as a plain Exception
        /// carrying only the message.
        /// </summary>
        private void ReadXMLFile()
        {

            string strXmlFile = JobCardConstants.XmlFilePath;

            if (File.Exists(strXmlFile))
            {

                var xmlContent = File.ReadAllText(strXmlFile);

                try
                {
                    XmlReader r = XmlReader.Create(new StringReader(xmlContent));

                    ReadXMLFile xmlReader = new ReadXMLFile(r);



                    JobCardConstants.MeiPart1 = Convert.ToString(xmlReader.ReadNodeValue("MEI", "MEI_PART1"));
                    JobCardConstants.MeiPart2 = Convert.ToString(xmlReader.ReadNodeValue("MEI", "MEI_PART2"));
                    JobCardConstants.MeiPart3 = Convert.ToString(xmlReader.ReadNodeValue("MEI", "MEI_PART3"));
                    JobCardConstants.transit_Mei = Convert.ToString(xmlReader.ReadNodeValue("MEI", "TRANSIT_WITHOUT_DISPLAY_MEI"));
                    JobCardConstants.temp_with_display_Mei = Convert.ToString(xmlReader.ReadNodeValue("MEI", "TEMP_WITH_DISPLAY_MEI"));
                    JobCardConstants.temp_Rh_with_display_Mei = Convert.ToString(xmlReader.ReadNodeValue("MEI", "TEMP_RH_WITH_DISPLAY_MEI"));
                    

                    JobCardConstants.VERSION = Convert.ToString(xmlReader.ReadNodeValue("JOBCARD", "VERSION"));
                    JobCardConstants.AssemblyCurrentMin = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "RUNTIME_CURRENT_MIN"));
                    JobCardConstants.AssemblyCurrentMax = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "RUNTIME_CURRENT_MAX"));
                    JobCardConstants.SleepCurrentDisplayOnMin = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "SLEEP_CURRENT_DISPLAY_ON_MIN"));
                    JobCardConstants.SleepCurrentDisplayOnMax = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "SLEEP_CURRENT_DISPLAY_ON_MAX"));
                    JobCardConstants.SleepCurrentDisplayOffMin = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "SLEEP_CURRENT_DISPLAY_OFF_MIN"));
                    JobCardConstants.SleepCurrentDisplayOffMax = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "SLEEP_CURRENT_DISPLAY_OFF_MAX"));
                    JobCardConstants.BatteryVoltageMin = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "BATTERY_VOLTAGE_MIN"));
                    JobCardConstants.BatteryVoltageMax = double.Parse(xmlReader.ReadNodeValue("JOBCARD", "BATTERY_VOLTAGE_MAX"));

                    JobCardConstants.calibration_alaramHiTemp = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "ALARAM_HI_TEMP"));
                    JobCardConstants.calibration_alaramLowTemp = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "ALARAM_LOW_TEMP"));
                    JobCardConstants.calibration_alarmHiRH = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "ALARAM_HI_RH"));
                    JobCardConstants.calibration_alarmLowRH = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "ALARAM_LOW_RH"));
                    JobCardConstants.calibration_interval = int.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "INTERVAL"));
                    JobCardConstants.CALIBRATION_MODE_QUERY = Convert.ToString(xmlReader.ReadNodeValue("CALIBRATION_TEST", "CALIBRATION_MODE_QUERY"));
                    JobCardConstants.CALIBRATION_MODE_RESPONSE = Convert.ToString(xmlReader.ReadNodeValue("CALIBRATION_TEST", "CALIBRATION_MODE_RESPONSE"));
                    JobCardConstants.CALIBRATION_DATA_COUNT = int.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "CALIBRATION_DATA_COUNT"));

                    JobCardConstants.DEFAULT_CALIBRATION_MULTIPLIER = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "DEFAULT_CALIBRATION_MULTIPLIER"));
                    JobCardConstants.DEFAULT_CALIBRATION_OFFSET = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "DEFAULT_CALIBRATION_OFFSET"));
                    JobCardConstants.strDefaultCalibrationQuery = Convert.ToString(xmlReader.ReadNodeValue("CALIBRATION_TEST", "DEFAULT_CALIBRATION_QUERY"));

                    JobCardConstants.CALIBRATION_UNIT = Convert.ToChar(xmlReader.ReadNodeValue("CALIBRATION_TEST", "UNIT"));
                    JobCardConstants.CALIBRATION_HOURS = double.Parse(xmlReader.ReadNodeValue("CALIBRATION_TEST", "CALIBRATION_HOURS"));

                    JobCardConstants.ramp_alaramHiTemp = double.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "ALARAM_HI_TEMP"));
                    JobCardConstants.ramp_alaramLowTemp = double.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "ALARAM_LOW_TEMP"));
                    JobCardConstants.ramp_alarmHiRH = double.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "ALARAM_HI_RH"));
                    JobCardConstants.ramp_alarmLowRH = double.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "ALARAM_LOW_RH"));
                    JobCardConstants.ramp_interval = int.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "INTERVAL"));
                    JobCardConstants.ramp_noReadings_for_transit = int.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "NUMBER_OF_READINGS_FOR_TRANSIT"));
                    JobCardConstants.ramp_noReadings_for_RhWithDisplay = int.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "NUMBER_OF_READINGS_FOR_RH_WITH_DISPALY"));
                    JobCardConstants.ramp_noReadings_for_others = int.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "NUMBER_OF_READINGS_FOR_OTHERS"));
                    JobCardConstants.RAMP_TEST_RESPONSE = Convert.ToString(xmlReader.ReadNodeValue("RAMP_TEST", "RAMP_TEST_RESPONSE"));
                    JobCardConstants.ramp_unit = Convert.ToChar(xmlReader.ReadNodeValue("RAMP_TEST", "UNIT"));
                    JobCardConstants.ramp_test_hours = double.Parse(xmlReader.ReadNodeValue("RAMP_TEST", "HOURS"));

                    JobCardConstants.day7_alaramHiTemp = double.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "ALARAM_HI_TEMP"));
                    JobCardConstants.day7_alaramLowTemp = double.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "ALARAM_LOW_TEMP"));
                    JobCardConstants.day7_alarmHiRH = double.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "ALARAM_HI_RH"));
                    JobCardConstants.day7_alarmLowRH = double.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "ALARAM_LOW_RH"));
                    JobCardConstants.day7_interval = int.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "INTERVAL"));
                    JobCardConstants.day7_unit = Convert.ToChar(xmlReader.ReadNodeValue("DAY_7_TEST", "UNIT"));
                    JobCardConstants.day7_test_total_days = int.Parse(xmlReader.ReadNodeValue("DAY_7_TEST", "TEST_DAYS"));


                    JobCardConstants.TRANSIT = Convert.ToString(xmlReader.ReadNodeValue("DEVICE", "TRANSIT"));
                    JobCardConstants.DEVICE_ERROR_RESPONSE = Convert.ToString(xmlReader.ReadNodeValue("DEVICE", "DEVICE_ERROR_RESPONSE"));
                    JobCardConstants.DEVICE_ADDRESS = Convert.ToString(xmlReader.ReadNodeValue("DEVICE", "DEVICE_ADDRESS"));
                    JobCardConstants.REWORK_COUNT = Convert.ToInt32(xmlReader.ReadNodeValue("DEVICE", "REWORK_COUNT"));

                    // Each new list is replaced straight away by the list the reader returns.
                    JobCardConstants.TRANSIT_STORE_INTERVAL = new List<int>();
                    JobCardConstants.TRANSIT_STORE_INTERVAL = xmlReader.ReadNodeValueLst("DEVICE", "TRANSIT_STORE_INTERVAL", "INTERVAL");

                    JobCardConstants.STORE_INTERVAL = new List<int>();
                    JobCardConstants.STORE_INTERVAL = xmlReader.ReadNodeValueLst("DEVICE", "STORE_INTERVAL", "INTERVAL");

                    JobCardConstants.TRANSIT_MEMORY = new List<int>();
                    JobCardConstants.TRANSIT_MEMORY = xmlReader.ReadNodeValueLst("DEVICE", "TRANSIT_MEMORY", "MEMORY");

                    JobCardConstants.MEMORY = new List<int>();
                    JobCardConstants.MEMORY = xmlReader.ReadNodeValueLst("DEVICE", "DEVICE_MEMORY", "MEMORY");

                    // Fills SerialNumber with the numeric description of every product enum value
                    // except index 0. Enum.GetValues returns the values in order of their
                    // underlying numbers, so the skipped entry is the lowest one.
                    JobCardConstants.SerialNumber = new List<int>();
                    Array objArray = Enum.GetValues(typeof(JobCardConstants.enumProducts));
                    for (int i = 1; i < objArray.Length; i++)
                    {
                        var objEnum = (JobCardConstants.enumProducts)objArray.GetValue(i);
                        var descr = CommonFunctions.GetEnumDescription(objEnum);
                        JobCardConstants.SerialNumber.Add(Convert.ToInt32(descr));
                    }
                    JobCardConstants.STANDAR_HUMIDITY_Y = xmlReader.ReadNodeValueDoubleLst("DEVICE", "STANDAR_HUMIDITY_Y", "HUMIDITY");

                    JobCardConstants.normal_batch_alaramHiTemp = double.Parse(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "ALARAM_HI_TEMP"));
                    JobCardConstants.normal_batch_alaramLowTemp = double.Parse(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "ALARAM_LOW_TEMP"));
                    JobCardConstants.normal_batch_alarmHiRH = double.Parse(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "ALARAM_HI_RH"));
                    JobCardConstants.normal_batch_alarmLowRH = double.Parse(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "ALARAM_LOW_RH"));
                    JobCardConstants.normal_batch_interval = Convert.ToInt32(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "INTERVAL"));
                    JobCardConstants.normal_batch_unit = Convert.ToChar(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "UNIT"));
                    JobCardConstants.normal_batch_display_permenant_on = Convert.ToBoolean(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "DISPLAY_PERMENANT_ON"));
                    JobCardConstants.normal_batch_hours = double.Parse(xmlReader.ReadNodeValue("NORAML_TEST_AFTER_CALIBRATION", "HOURS"));

                    // TARGET is read with the single-name overload of ReadNodeValue, unlike the
                    // section/name pairs above.
                    JobCardConstants.Target = Convert.ToInt32(xmlReader.ReadNodeValue("TARGET"));

                    
                }
                catch (Exception Exce)
                {
                    throw new Exception(Exce.Message);
                }
            }
        }

        /// <summary>
        /// For a known device, this opens the defect dialog for its test record at the current
        /// stage. Afterwards it marks the device scrapped through CommonFunctions.ScrapDevice
        /// unless the mapping already shows it as scrapped, then disables the action buttons. An
        /// unknown device only gets an instruction message.
        /// </summary>
        private void btnScrap_Click(object sender, EventArgs e)
        {
            IdMappingADO objIdMappingADO = new IdMappingADO();
            bool bexists = objIdMappingADO.IsDeviceExists((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());
            if (bexists)
            {
                IdMapping objIdMapping = new IdMapping();
                objIdMapping = objIdMappingADO.GetDeviceRecord((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());

                TestRecord objTestRecord = new TestRecord();
                TestRecordADO objTestRecordADO = new TestRecordADO();
                objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);

                LMJobCardDefect objLMJobCardDefect = new LMJobCardDefect(objIdMapping.lmview_test_record_id,
                                                (JobCardConstants.enumStage)(objTestRecord.current_stage));
                objLMJobCardDefect.ShowDialog();

                if (!(objIdMapping.scrap))
                {
                    CommonFunctions.ScrapDevice(objIdMapping.lmview_test_record_id);

                    SetGuiForProductSelectionChanged();




                }
            }
            else
            {
                MessageBox.Show("Please select the pcb id and click on button 'Continue Testing'.");
            }
        }

        private void LMJobCard_New_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reverses the list-item format: it highlights the type button whose Tag text matches the
        /// type taken from the item, then splits the serial into year, week and product code.
        /// Setting the year and week fields raises their TextChanged handlers, which pad the values
        /// and update maxWeek. Choosing "Select" only resets the action buttons.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetGuiForProductSelectionChanged();
            string selectedCode = listBox1.SelectedItem.ToString();

            label1.Text = listBox1.SelectedItem.ToString();

            if (selectedCode != "Select")
            {
                for (int i = 0; i < grboxDeviceType.Controls.Count; i++)
                {
                    // The comparison uses string forms, so the helper's result must print the same
                    // way as the enum Tag's ToString.
                    if (grboxDeviceType.Controls[i].Tag.ToString() == Convert.ToString(CommonFunctions.GetDeviceTypeFromProductCode(selectedCode)))
                    {
                        Button objButton = (Button)grboxDeviceType.Controls[i];
                        SetControlsBackground(objButton);
                        break;
                    }
                }

                string selectedProductCode = CommonFunctions.GetProductCodeFromStoreId(selectedCode);
                txtYear.Text = CommonFunctions.GetYearFromProductCode(selectedProductCode);
                txtWeek.Text = CommonFunctions.GetWeekFromProductCode(selectedProductCode);
                txtProductCode.Text = CommonFunctions.GetStoreIdFromProductCode(selectedProductCode);
            }
        }

        /// <summary>
        /// Records a defect through the dialog and shows a rework count one higher than the value
        /// loaded before the dialog; this method does not write that count back. When the count
        /// reaches REWORK_COUNT, the device is scrapped and every top-level control on the form is
        /// disabled, which also disables their children. For example, with REWORK_COUNT 3 and a
        /// stored value of 2, the count becomes 3 and the device is scrapped.
        /// </summary>
        private void btnDefect_Click(object sender, EventArgs e)
        {
            IdMappingADO objIdMappingADO = new IdMappingADO();
            bool bexists = objIdMappingADO.IsDeviceExists((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());
            if (bexists)
            {
                IdMapping objIdMapping = new IdMapping();
                objIdMapping = objIdMappingADO.GetDeviceRecord((txtWeek.Text + txtYear.Text + txtProductCode.Text), GetDeviceTypeNumber());

                TestRecord objTestRecord = new TestRecord();
                TestRecordADO objTestRecordADO = new TestRecordADO();
                objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);

                LMJobCardDefect objLMJobCardDefect = new LMJobCardDefect(objTestRecord.lm_test_record_id,
                                                (JobCardConstants.enumStage)(objTestRecord.current_stage));
                objLMJobCardDefect.ShowDialog();

                int ReworkCount = objTestRecord.rework_number + 1;

                lblTrailCount.Text = ReworkCount.ToString();

                if(ReworkCount >= JobCardConstants.REWORK_COUNT)
                {
                    CommonFunctions.ScrapDevice(objIdMapping.lmview_test_record_id);

                    foreach (Control c in this.Controls)
                        c.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Uses the LMView instance registered in the constructor.
        /// </summary>
        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            CurrentFomInstance.GetLmView().ConnectDevice();
        }

        private void btnGenerateReports_Click(object sender, EventArgs e)
        {
            GenerateTestReport objGenerateTestReport = new GenerateTestReport();
            objGenerateTestReport.ShowDialog();
        }

        /// <summary>
        /// Pads single-digit weeks, e.g. 7 becomes "07", so the week always gives a two-digit
        /// prefix in the internal serial number.
        /// </summary>
        private void txtWeek_TextChanged(object sender, EventArgs e)
        {
            int iweek = Convert.ToInt32(txtWeek.Text);
            if (iweek < 10)
            {
                txtWeek.Text = "0" + iweek.ToString();
            }

            
        }
    }
}
