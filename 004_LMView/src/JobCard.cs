/*
 * Runs the step-by-step production test record for one board, identified by the PCB ID code and
 * number typed at the top of the form. On load it reads the acceptance file, which holds the pass
 * limits. Entering a PCB ID either loads that board's job card file and locks finished steps, or
 * prepares a new card. The steps then run in order: battery and current readings, the ramp test,
 * the 7-day test, and finally the serial number. Each result goes into the job card and is checked
 * against the acceptance file. A failed check writes "true" as the card's error flag and closes
 * the form, so the next entry of that PCB ID opens a new numbered rework card, up to version 3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
    public partial class JobCard : Form
    {

        /// <summary>
        /// Pass limits parsed from the shared acceptance file in JobCard_Load; every isValid_ check
        /// goes through it, so most handlers need the load to have succeeded.
        /// </summary>
        AcceptanceFile acceptanceFile;
        /// <summary>
        /// The job card being filled in for the current board; txtBoxPCBIDNumber_Validating loads
        /// it for an existing card, and btnInsertStep1_Click creates it for a new one.
        /// </summary>
        JobCardFile jobCardFile;
        /// <summary>
        /// sPCBID is code + "-" + number, with "\n" + rework version appended when a failed card is
        /// reopened. sJobCardFile is the name an existing card was opened under and is also used to
        /// name downloaded files. sAcceptanceFile keeps the acceptance path so it can be copied
        /// into the card at the end.
        /// </summary>
        string sJobCardFile, sAcceptanceFile, sPCBID;
        /// <summary>
        /// True only while an existing, error-free card is loaded; Step 1 then skips rewriting the
        /// battery voltage data.
        /// </summary>
        bool jobCardAvailable = false;

        /// <summary>
        /// Only builds the controls; acceptanceFile stays null until the Load handler runs and
        /// jobCardFile until a PCB ID is validated or Step 1 creates the card.
        /// </summary>
        public JobCard()
        {
            InitializeComponent();
        }

        private void JobCard_Load(object sender, EventArgs e)
        {
            // Fixed location of the acceptance file on the shared job-card folder.
            sAcceptanceFile = @"\\server\LmJobCards\Standard File\AcceptanceFile.ac";
            ArrayList pcbIDCodeList;
            string acceptanceString;
            try
            {
                // The whole file is read as text and handed to AcceptanceFile to parse; any
                // exception from either call lands in the catch below.
                acceptanceString = File.ReadAllText(sAcceptanceFile);
                acceptanceFile = new AcceptanceFile(acceptanceString);
            }
            catch (Exception) // if Accetance File does not exists 
            {
                // Without the acceptance file no value can be checked, so the form tells the user
                // to log on to the server and closes itself instead of opening.
                MyMessageBox.ShowBox("Please first login on server", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                this.Close();
                // Return is needed because Close does not stop this method; without it the code
                // below would dereference the null acceptanceFile.
                return;
            }
            // The acceptance file supplies the allowed PCB ID prefixes. They are copied into the
            // combo as strings and the first is preselected, so cmbPCBIDCode.Text is never blank
            // when the ID is built.
            pcbIDCodeList = acceptanceFile.getPCBIDCode(); // Get PCBIdCode List 
            cmbPCBIDCode.Items.AddRange((string[])pcbIDCodeList.ToArray(typeof(string)));
            cmbPCBIDCode.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs when focus leaves the PCB ID number box. It decides whether this board already has
        /// a job card, and if so whether to continue it, open a rework card, or refuse the board.
        /// </summary>
        private void txtBoxPCBIDNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e) //  validate PCB ID , check it is present or not.
        {
            // A non-numeric entry is reported and focus is put back on the box; nothing else is
            // set, so sPCBID keeps its earlier value.
            if (!Constants.IsNumeric(txtBoxPCBIDNumber.Text))
            {
                MyMessageBox.ShowBox("PCB-ID is must be numeric.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                txtBoxPCBIDNumber.Focus();
                return;
            }

            // For example, code "AB" and number "12345" give "AB-12345". The number box allows at
            // most 5 characters.
            sPCBID = cmbPCBIDCode.Text + "-" + txtBoxPCBIDNumber.Text;  // create PCBID by combining PCBID Code and PCBIDNumber 
            if (isAvailable(sPCBID))  // check whether the file for given pcbid number already available or not.
            {
                jobCardAvailable = true;
                // getVersion returns 0 for the first card of a board, and 1, 2, 3 for later rework
                // cards. The card name is then the ID alone for version 0, or ID + "\n" + version.
                int version = getVersion(sPCBID);
                try // create jobcard object 
                {
                    if (version > 0)
                        sJobCardFile = sPCBID + "\n" + version.ToString();
                    else
                        sJobCardFile = sPCBID;
                    // Opening the card can fail if the file cannot be read or parsed; the form is
                    // then closed, because every later step needs this object.
                    jobCardFile = new JobCardFile(sJobCardFile);
                }
                catch (Exception ex) // if error occured while reading file
                {
                    MessageBox.Show("Error during read jobcard.\n" + ex.Message, "Error");
                    this.Close();
                    return;
                }
                // A card whose error flag is "true" failed some step; it is dropped, and the next
                // card number is prepared instead of continuing the failed one.
                if (isError()) // if error occured in testing further testing not allowed
                {
                    jobCardFile = null;
                    jobCardAvailable = false;
                    // For example, version 1 failed, so sPCBID becomes "AB-12345\n2" and Step 1
                    // will create that new card. At version 3 the board is refused and the form
                    // closes.
                    if (version < 3)
                    {
                        sPCBID = sPCBID + "\n" + (version + 1).ToString();
                    }
                    else
                    {
                        MyMessageBox.ShowBox("PCB-ID has been reworked for more than three times,\nplease scrap the PCB or get the approval from higher\nauthorities to proceed.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                        Close();
                    }
                }
                else // if no error occured data is try to insert in the form
                {
                    // An error-free existing card is shown in the form, and its stored progress
                    // decides which fields and buttons stay enabled.
                    insertDataIntoForm();
                }
            }
        }

        /// <summary>
        /// Handles Step 1 as one fixed chain. Each field is checked for earlier entries, for being
        /// numeric, and against its acceptance limit, in screen order. Any failed acceptance check
        /// closes the form before anything is written, so a card is only started when all four
        /// battery entries pass.
        /// </summary>
        private void btnInsertStep1_Click(object sender, EventArgs e)
        {

            // readyToInsert checks that every earlier field is filled; on failure this field is
            // cleared so the user re-enters it in order.
            if (!readyToInsert("ThermistorCalibrationFileNo"))
            {
                textBoxThermistorCalibrationFileNo.Text = "";
                return;
            }
            if (textBoxThermistorCalibrationFileNo.Text == "")
            {
                MyMessageBox.ShowBox("Please insert Thermistor Calibration File no.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxThermistorCalibrationFileNo.Focus();
                return;
            }
            if (!readyToInsert("BVBeforeSwitchPressed"))
            {
                textBoxBVBeforeSwitchPressed.Text = "";
                return;
            }
            if (!Constants.IsNumeric(textBoxBVBeforeSwitchPressed.Text))
            {
                MyMessageBox.ShowBox("Battery voltage is must be numeric.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxBVBeforeSwitchPressed.Focus();
                return;
            }
            // Parsing is safe here only because IsNumeric accepted the text just above.
            double BVBeforeSwitchPressed = double.Parse(textBoxBVBeforeSwitchPressed.Text);
            // If the acceptance check fails, the form closes with no card written; the acceptance
            // file methods decide any message shown.
            if (!acceptanceFile.isValid_BVBeforeSwitchPressed(BVBeforeSwitchPressed))
            {
                Close();
                return;
            }
            if (!readyToInsert("BVAfterSwitchPressed"))
            {
                textBoxBVAfterSwitchPressed.Text = "";
                return;
            }
            if (!Constants.IsNumeric(textBoxBVAfterSwitchPressed.Text))
            {
                MyMessageBox.ShowBox("Battery voltage is must be numeric.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxBVAfterSwitchPressed.Focus();
                return;
            }
            double dBVBeforeSwitchPressed = double.Parse(textBoxBVBeforeSwitchPressed.Text);
            double dBVAfterSwitchPressed = double.Parse(textBoxBVAfterSwitchPressed.Text);
            if (!acceptanceFile.isValid_BVAfterSwitchPressed(dBVAfterSwitchPressed))
            {
                Close();
                return;
            }

            // The two switch readings are also checked as a pair through the acceptance file's
            // difference rule, after each has passed its own limit.
            if (!acceptanceFile.isValid_BVDiffAfterBeforeSwitchPressed(dBVBeforeSwitchPressed, dBVAfterSwitchPressed))
            {
                Close();
                return;
            }

            if (!readyToInsert("BVBeforeInsertInLM"))
            {
                textBoxBVBeforeInsertInLM.Text = "";
                return;
            }
            if (!Constants.IsNumeric(textBoxBVBeforeInsertInLM.Text))
            {
                MyMessageBox.ShowBox("Battery voltage is must be numeric.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxBVBeforeInsertInLM.Focus();
                return;
            }
            // The local variable is reused here; from this point it holds the voltage before
            // insertion, not the before-switch reading.
            BVBeforeSwitchPressed = double.Parse(textBoxBVBeforeInsertInLM.Text);
            if (!acceptanceFile.isValid_BVBeforeInsertInLM(BVBeforeSwitchPressed))
            {
                Close();
                return;
            }
            // A new card is created under sPCBID, which may carry a "\n" rework suffix from the
            // Validating handler. The four battery entries are stored as typed text.
            if (!jobCardAvailable) // when jon card is not created previously then only we have to insert battery voltage data
            {
                jobCardFile = new JobCardFile(sPCBID);
                string ThermistorCalibvationFileNo = textBoxThermistorCalibrationFileNo.Text;
                string BVBeforeSwitchPressed1 = textBoxBVBeforeSwitchPressed.Text;
                string BVAfterSwitchPressed1 = textBoxBVAfterSwitchPressed.Text;
                string BVBeforeInsertingInLM = textBoxBVBeforeInsertInLM.Text;
                jobCardFile.writeBatteryVoltageData(ThermistorCalibvationFileNo, BVBeforeSwitchPressed1, BVAfterSwitchPressed1, BVBeforeInsertingInLM);
            }

            if (!readyToInsert("CurrentOfLM"))
            {
                textBoxCurrentOfLM.Text = "";
                return;
            }
            if (!Constants.IsNumeric(textBoxCurrentOfLM.Text))
            {
                MyMessageBox.ShowBox("Current of LM is must be numeric.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxCurrentOfLM.Focus();
                return;
            }

            // The current is written to the card before it is checked, so a failing value is still
            // recorded. The error flag then marks the card as failed and the form closes.
            string currentOfLM = textBoxCurrentOfLM.Text;
            double dCurrentOfLM = double.Parse(currentOfLM);
            jobCardFile.writeCurrentOfLMData(currentOfLM);

            if (!acceptanceFile.isValid_CurrentOfLM(dCurrentOfLM))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }
        }

        /// <summary>
        /// Returns true when any .jc file in the job-card folder belongs to this PCB ID. The part
        /// of the file name after the first newline (the rework number) is cut off before
        /// comparing, so every version of a board matches.
        /// </summary>
        private bool isAvailable(string sPCBID)  // check whether the file for given pcbid number already available or not
        {
            bool status = false;
            string[] s3 = Directory.GetFiles(@"\\server\LmJobCards\Job-Card\", "*.jc"); // read all files of current directory 
            foreach (string s11 in s3)
            {
                string fileName = Path.GetFileNameWithoutExtension(s11);
                // IndexOf > 0 also rejects a newline at position 0, so such a name is compared
                // whole.
                if (fileName.IndexOf("\n") > 0)
                {
                    fileName = fileName.Substring(0, fileName.IndexOf("\n"));
                }
                if (sPCBID == fileName)
                    return true;
            }
            return status;
        }

        /// <summary>
        /// Scans the same folder as isAvailable and returns the highest rework number found among
        /// this board's cards, or 0 when none carries a number.
        /// </summary>
        private int getVersion(string sPCBID)
        {
            bool status = false;
            string[] s3 = Directory.GetFiles(@"\\server\LmJobCards\Job-Card\", "*.jc"); // read all files of current directory 
            int version = 0;
            string name = "";
            foreach (string s11 in s3)
            {
                string fileName = Path.GetFileNameWithoutExtension(s11);
                if (fileName.IndexOf("\n") > 0)
                    name = fileName.Substring(0, fileName.IndexOf("\n"));
                else
                    name = fileName;

                if (sPCBID == name)
                {
                    try
                    {
                        // Only the single character after the first newline is read as the number,
                        // so "ID\n2" gives 2. Text that fails to parse is skipped by the empty
                        // catch, so the lookup always finishes.
                        int v = int.Parse(fileName.Substring(fileName.IndexOf("\n") + 1, 1));
                        if (v > version)
                            version = v;
                    }
                    catch
                    { }
                }
            }
            return version;
        }

        /// <summary>
        /// The error flag is stored as text; only the exact string "true" counts as failed, and any
        /// other value, including empty, means no error.
        /// </summary>
        private bool isError()
        {
            if (jobCardFile.getErrorData() == "true")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Starts the ramp test. It only runs once the Step 1 current has been entered, and when it
        /// succeeds it records the start in the card.
        /// </summary>
        private void btnStartRampTest_Click(object sender, EventArgs e)
        {
            if (textBoxCurrentOfLM.Text == "")
                return;

            // The two device types start the test differently: this type gets the ramp command
            // directly, while the other gets a batch configuration first and a checked reply.
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                string result = refObject.objModbus.RampTest();
            }
            else
            {
                Int64 currTime = DateTime.Now.Ticks;
                // Ticks are 100 ns units, so 5 minutes = 300000 ms × 10000 = 3,000,000,000 ticks;
                // the batch end and start-time argument are both set 5 minutes after now.
                Int64 later = currTime + (long)(TimeSpan.FromMinutes(5).TotalMilliseconds * 10000);
                Int64 sst = later;
                int interval = 10;
                // Depends on the product code read from the device; a code not listed in
                // getReqNoOfReadings gives 0 readings.
                int noOfReading = getReqNoOfReadings();

                double usMinLevel = 30;
                double lsMinLevel = 20;
                double upperSetOffsetT = 0;
                double lowerSetOffsetT = 0;
                // The fifth character of the product code picks the offsets set below.
                if (refObject.objLittleMasterDevice.getProductCode().Substring(4, 1) == "B")
                {
                    upperSetOffsetT = 60;
                    lowerSetOffsetT = 40;
                }
                char logicMode = 'C';
                bool immediateStart = false;

                string result;

                try
                {
                    // A failed configuration is only reported; the ramp command is still sent
                    // afterwards.
                    refObject.objLittleMasterDevice.setUpBatchConfiguration("lmoperator", "test_batch", currTime, later, sst, interval, noOfReading, logicMode, immediateStart, 1, false);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error during batch configuration.", "Error");
                }

                result = refObject.objModbus.RampTest();
                // Only this exact reply string from the device counts as a started test; anything
                // else returns before the card is marked as started.
                if (result != ":604C54")
                {
                    MyMessageBox.ShowBox("Error during Ramp test. Try again.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    return;
                }
            }
            MyMessageBox.ShowBox("Ramp test started sucessfully.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            jobCardFile.writeRampTest();
        }

        /// <summary>
        /// Maps the product code read from the device to a required number of readings. The first
        /// branch looks only at the 2 characters after position 0; the second looks at the 5
        /// characters after position 0. Unknown codes give 0.
        /// </summary>
        private int getReqNoOfReadings()
        {
            string productCode = refObject.objLittleMasterDevice.getProductCode();
            int reqNoOfReadings = 0;
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                if (productCode.Substring(1, 2) == "04")
                    reqNoOfReadings = 4000;
                if (productCode.Substring(1, 2) == "08")
                    reqNoOfReadings = 8000;
                if (productCode.Substring(1, 2) == "16")
                    reqNoOfReadings = 16000;
                if (productCode.Substring(1, 2) == "32")
                    reqNoOfReadings = 32000;
            }
            else
            {
                // For example, code "x08BTI..." gives 8000 readings, and the matching "BBI"/"DBI"
                // codes below get half as many, so "x08BBI..." gives 4000.
                if (productCode.Substring(1, 5) == "04BTI" || productCode.Substring(1, 5) == "04DTI")
                    reqNoOfReadings = 4000;
                if (productCode.Substring(1, 5) == "08BTI" || productCode.Substring(1, 5) == "08DTI")
                    reqNoOfReadings = 8000;
                if (productCode.Substring(1, 5) == "16BTI" || productCode.Substring(1, 5) == "16DTI")
                    reqNoOfReadings = 16000;
                if (productCode.Substring(1, 5) == "32BTI" || productCode.Substring(1, 5) == "32DTI")
                    reqNoOfReadings = 32000;

                if (productCode.Substring(1, 5) == "04BBI" || productCode.Substring(1, 5) == "04DBI")
                    reqNoOfReadings = 2000;
                if (productCode.Substring(1, 5) == "08BBI" || productCode.Substring(1, 5) == "08DBI")
                    reqNoOfReadings = 4000;
                if (productCode.Substring(1, 5) == "16BBI" || productCode.Substring(1, 5) == "16DBI")
                    reqNoOfReadings = 8000;
                if (productCode.Substring(1, 5) == "32BBI" || productCode.Substring(1, 5) == "32DBI")
                    reqNoOfReadings = 16000;
            }
            return reqNoOfReadings;
        }

        /// <summary>
        /// Downloads the stored data after the ramp test, compares it to the standard file for the
        /// product, and records the outcome and the device's error counters in the card.
        /// </summary>
        private void btnDownloadRampTest_Click(object sender, EventArgs e)
        {
            // Works only when the start button is disabled, which insertDataIntoForm sets when the
            // loaded card reports the ramp test started.
            if (btnStartRampTest.Enabled)
                return;

            // The download is written to the shared downloads folder, named after the job card
            // plus ".lm".
            string downloadFile = @"\\server\LmJobCards\Downloaded File\" + this.sJobCardFile + ".lm";
            string standardFile;
            try
            {
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    refObject.objLittleMasterMain.FILE_NAME = downloadFile;
                    refObject.objLittleMasterMain.download();
                }
                else
                {
                    refObject.lmView.downloadStoredBatchFromLM(downloadFile);
                }
            }
            catch (Exception)
            {
                // Any exception while downloading puts the main view offline and returns without
                // writing a result.
                MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                refObject.lmView.goOffline();
                return;
            }
            standardFile = getStandardLMFile();

            if (!RampTestResult(standardFile, downloadFile))
            {
                MyMessageBox.ShowBox("Ramp test fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                // A failed comparison is recorded as "NOT OK", the card's error flag is set, and
                // the form closes, so reopening this PCB ID leads to a rework card.
                jobCardFile.writeRampTestResult("NOT OK");
                textBoxRampTestResult.Text = "NOT OK";
                jobCardFile.updateErrorData("true");
                Close();
                return;
            }

            MyMessageBox.ShowBox("Ramp test sucessful.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            jobCardFile.writeRampTestResult("OK");
            textBoxRampTestResult.Text = "OK";
            // Disabling the download button also enables btnStart7DayTest, whose guard requires
            // this button to be disabled.
            btnDownloadRampTest.Enabled = false;
            getNoOfErrorInDeviceAfterRampTest();
        }

        /// <summary>
        /// Reads four error counters from the device in the order temperature, RH, battery, LRC. It
        /// shows them, stores them in the card, and checks each against its acceptance limit.
        /// </summary>
        private void getNoOfErrorInDeviceAfterRampTest()
        {
            int[] arrErrorData = refObject.objModbus.getErrorData();

            string sTempError = arrErrorData[0].ToString();
            string sRHError = arrErrorData[1].ToString();
            string sBatteryError = arrErrorData[2].ToString();
            string sLRCError = arrErrorData[3].ToString();

            textBoxNoErrorTempRampTest.Text = sTempError;
            textBoxNoErrorRHRampTest.Text = sRHError;
            textBoxNoErrorBatteryRampTest.Text = sBatteryError;
            textBoxNoErrorLRCRampTest.Text = sLRCError;

            // The counters are stored before being checked, so the card keeps the values even when
            // a check then fails.
            jobCardFile.WriteRampTestErrorData(sTempError, sRHError, sBatteryError, sLRCError);

            // Each failing counter sets the error flag and closes the form; the later checks still
            // run, because Close does not leave this method.
            if (!acceptanceFile.isValid_NoOfErrorInTemperatureMeasurement(sTempError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInRHMeasurement(sRHError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInBattery(sBatteryError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInLRC(sLRCError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }
        }

        /// <summary>
        /// Picks the reference .lm file in the shared standard folder with the same product-code
        /// rules as getReqNoOfReadings. An unknown code leaves only the folder path.
        /// </summary>
        private string getStandardLMFile()
        {
            string standardFile = @"\\server\LmJobCards\Standard File\";
            string productCode = refObject.objLittleMasterDevice.getProductCode();

            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                if (productCode.Substring(1, 2) == "04")
                    standardFile += "LM_D04.lm";
                if (productCode.Substring(1, 2) == "08")
                    standardFile += "LM_D08.lm";
                if (productCode.Substring(1, 2) == "16")
                    standardFile += "LM_D16.lm";
                if (productCode.Substring(1, 2) == "32")
                    standardFile += "LM_D32.lm";
            }
            else
            {
                if (productCode.Substring(1, 5) == "04BTI" || productCode.Substring(1, 5) == "04DTI")
                    standardFile += "LM_G04T.lm";
                if (productCode.Substring(1, 5) == "08BTI" || productCode.Substring(1, 5) == "08DTI")
                    standardFile += "LM_G08T.lm";
                if (productCode.Substring(1, 5) == "16BTI" || productCode.Substring(1, 5) == "16DTI")
                    standardFile += "LM_G16T.lm";
                if (productCode.Substring(1, 5) == "32BTI" || productCode.Substring(1, 5) == "32DTI")
                    standardFile += "LM_G32T.lm";

                if (productCode.Substring(1, 5) == "04BBI" || productCode.Substring(1, 5) == "04DBI")
                    standardFile += "LM_G04B.lm";
                if (productCode.Substring(1, 5) == "08BBI" || productCode.Substring(1, 5) == "08DBI")
                    standardFile += "LM_G08B.lm";
                if (productCode.Substring(1, 5) == "16BBI" || productCode.Substring(1, 5) == "16DBI")
                    standardFile += "LM_G16B.lm";
                if (productCode.Substring(1, 5) == "32BBI" || productCode.Substring(1, 5) == "32DBI")
                    standardFile += "LM_G32B.lm";
            }

            return standardFile;
        }

        /// <summary>
        /// Passes when the downloaded temperature series matches the standard one. Index 1 of the
        /// batch data holds temperatures and index 2 holds the second channel compared for the "B"
        /// products.
        /// </summary>
        private bool RampTestResult(string standardLMFile, string downloadedLMFile)
        {
            LittleMasterFileData standardLittleMaster = new LittleMasterFileData(standardLMFile);
            LittleMasterFileData downloadedLittleMaster = new LittleMasterFileData(downloadedLMFile);
            ArrayList standardLMReadings = standardLittleMaster.getBatchData();
            ArrayList downloadedLMReadings = downloadedLittleMaster.getBatchData();
            double[] standardTemperatureReadings = (double[])standardLMReadings[1];
            double[] downloadedTemperatureReadings = (double[])downloadedLMReadings[1];
            // The downloaded readings are written into the card before any comparison, so the data
            // is kept even for a failed test.
            jobCardFile.writeRampTestData(downloadedLMReadings);
            // Length rule: with 100 standard readings, a download of 90 to 100 readings passes
            // this test; 89 or fewer, or more than 100, fails.
            if (((standardTemperatureReadings.Length - 10) > downloadedTemperatureReadings.Length) || (standardTemperatureReadings.Length < downloadedTemperatureReadings.Length))
                return false;
            int noOfReadings;
            if (standardTemperatureReadings.Length < downloadedTemperatureReadings.Length)
                noOfReadings = standardTemperatureReadings.Length;
            else
                noOfReadings = downloadedTemperatureReadings.Length;


            // Readings are compared position by position with exact equality, and the first
            // mismatch fails the test.
            for (int i = 0; i < (noOfReadings - 1); i++)
            {
                if (standardTemperatureReadings[i] != downloadedTemperatureReadings[i])
                {
                    return false;
                }
            }

            // Same fifth-character test as in btnStartRampTest. Only these products also need the
            // second series to have exactly the standard's length and matching values.
            if (refObject.objLittleMasterDevice.getProductCode().Substring(4, 1) == "B")
            {
                double[] standardThermometerReadings = (double[])standardLMReadings[2];
                double[] downloadedThermometerReadings = (double[])downloadedLMReadings[2];
                if (standardThermometerReadings.Length != downloadedThermometerReadings.Length)
                    return false;
                for (int i = 0; i < (standardThermometerReadings.Length - 1); i++)
                {
                    if (standardThermometerReadings[i] != downloadedThermometerReadings[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies an existing card into the form. Finished Step 1 entries are locked, and each
        /// later button is enabled only while the card says that step has not been done, which is
        /// how a resumed session keeps the step order.
        /// </summary>
        private void insertDataIntoForm()
        {
            textBoxThermistorCalibrationFileNo.Text = jobCardFile.getThermistorCalibrationFileNo();
            textBoxBVBeforeSwitchPressed.Text = jobCardFile.getBVBeforeSwitchPressed();
            textBoxBVAfterSwitchPressed.Text = jobCardFile.getBVAfterSwitchPressed();
            textBoxBVBeforeInsertInLM.Text = jobCardFile.getBVBeforeInsertInLM();

            textBoxThermistorCalibrationFileNo.Enabled = false;
            textBoxBVBeforeSwitchPressed.Enabled = false;
            textBoxBVAfterSwitchPressed.Enabled = false;
            textBoxBVBeforeInsertInLM.Enabled = false;

            textBoxCurrentOfLM.Text = jobCardFile.getCurrentOfLMData();
            textBoxCurrentOfLM.Enabled = false;
            btnInsertStep1.Enabled = false;

            btnStartRampTest.Enabled = !jobCardFile.isRampTestStarted();
            btnDownloadRampTest.Enabled = !jobCardFile.isRampTestDownloaded();
            textBoxNoErrorTempRampTest.Text = jobCardFile.getErrorInTemperatureMeasurement_RampTest();
            textBoxNoErrorRHRampTest.Text = jobCardFile.getErrorInRHMeasurement_RampTest();
            textBoxNoErrorBatteryRampTest.Text = jobCardFile.getErrorInBattery_RampTest();
            textBoxNoErrorLRCRampTest.Text = jobCardFile.getErrorInLRC_RampTest();
            textBoxRampTestResult.Text = jobCardFile.getRampTestResult();

            btnStart7DayTest.Enabled = !jobCardFile.is7DayTestStarted();
            btnDownload7DayTest.Enabled = !jobCardFile.is7DayTestDownloaded();
            textBoxNoErrorTemp7DayTest.Text = jobCardFile.getErrorInTemperatureMeasurement_7DayTest();
            textBoxNoErrorRH7DayTest.Text = jobCardFile.getErrorInRHMeasurement_7DayTest();
            textBoxNoErrorBattery7DayTest.Text = jobCardFile.getErrorInBattery_7DayTest();
            textBoxNoErrorLRC7DayTest.Text = jobCardFile.getErrorInLRC_7DayTest();
            textBox7DayTestResult.Text = jobCardFile.get7DayTestResult();

            textBoxBVafter7DayTest.Text = jobCardFile.getBVAfter_7DayTest();
            textBoxBVafter7DayTest.Enabled = !jobCardFile.isBVAfter7DayTestInserted();

            textBoxSerialNo.Text = jobCardFile.getSerialNoOfDevice();
            textBoxSerialNo.Enabled = !jobCardFile.isSerialNoInserted();
            btnInsertSerialNo.Enabled = !jobCardFile.isSerialNoInserted();

        }

        /// <summary>
        /// Starts the 7-day test, only after a successful ramp download, and records the start in
        /// the card.
        /// </summary>
        private void btnStart7DayTest_Click(object sender, EventArgs e)
        {

            // Both guards must hold: the ramp download button must be disabled and the card must
            // store "OK" as the ramp result.
            if (btnDownloadRampTest.Enabled)
                return;
            if (jobCardFile.getRampTestResult() == "OK")
            {

                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    // For this device type the device is reset and the user is asked to reseat the
                    // battery; if the reset call returns false, the start message is shown without
                    // that prompt.
                    if (refObject.objModbus.resetDevice())
                    {
                        DialogResult answer = MyMessageBox.ShowBox("LittleMaster device reset, please remove bettary and insert again then click 'OK'.", "Reset Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                        if (answer != DialogResult.OK)
                            return;
                    }
                    MyMessageBox.ShowBox("7-Day test started wait for 7 days to complete \n7-Day test.", "Reset Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
                else
                {
                    double productCode = double.Parse(refObject.objLittleMasterDevice.getProductCode().Substring(1, 2));
                    Int64 currTime = DateTime.Now.Ticks;
                    Int64 later = currTime + (long)(TimeSpan.FromMinutes(5).TotalMilliseconds * 10000);
                    Int64 sst = later;
                    int noOfReading = getReqNoOfReadings();
                    int interval = getInterval(noOfReading);
                    // getInterval picks a spacing that fits the required count into one week
                    // (604800 s); the count is then recomputed from that spacing. For 4000
                    // readings the interval is 155 s, giving 604800 / 155 = 3901 readings.
                    noOfReading = (7 * 24 * 60 * 60) / interval;
                    double usMinLevel = 30;
                    double lsMinLevel = 20;
                    double upperSetOffsetT = 0;
                    double lowerSetOffsetT = 0;
                    if (refObject.objLittleMasterDevice.getProductCode().Substring(4, 1) == "B")
                    {
                        upperSetOffsetT = 60;
                        lowerSetOffsetT = 40;
                    }
                    char logicMode = 'C';
                    bool immediateStart = false;

                    try
                    {
                        refObject.objLittleMasterDevice.setUpBatchConfiguration("lmoperator", "test_batch", currTime, later, sst, interval, noOfReading, logicMode, immediateStart, 1, false);
                    }
                    catch (Exception)
                    {
                        // Unlike the ramp test, a failed configuration here closes the form before
                        // the card is marked as started.
                        MessageBox.Show("Error during batch configuration.", "Error");
                        Close();
                        return;
                    }
                    MyMessageBox.ShowBox("7-Day test started wait for 7 days to complete \n7-Day test.", "Reset Device", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
                jobCardFile.write7DayTest();
            }
        }

        /// <summary>
        /// Returns the first multiple of 5 seconds, up to 495, at which a week of readings drops
        /// below the required count. For 16000 readings: 35 s gives 17280, 40 s gives 15120, so the
        /// result is 40. If no step qualifies, which includes a count of 0, it returns 5.
        /// </summary>
        private int getInterval(int noOfReadings)
        {
            int interval = 5;
            for (int i = 5; i < 500; i = i + 5)
            {
                if ((7 * 24 * 60 * 60) / i < noOfReadings)
                {
                    interval = i;
                    return interval;
                }
            }
            return interval;
        }

        /// <summary>
        /// Downloads the 7-day data. The user picks the reference file from a standard device, and
        /// the result, the card update and the error counters follow as in the ramp download.
        /// </summary>
        private void btnDownload7DayTest_Click(object sender, EventArgs e)
        {
            // Same enabling rule as the ramp download: the ramp test must be marked started on the
            // loaded card.
            if (btnStartRampTest.Enabled)
                return;

            string downloadFile = @"\\server\LmJobCards\Downloaded File\" + this.sJobCardFile + "_7day.lm";
            string standardFile = "";
            if (jobCardFile.is7DayTestStarted())
            {
                // Answering No closes the form, so the standard device data can be downloaded
                // first.
                DialogResult r = MyMessageBox.ShowBox("Ensure standard device data downloaded.", "7-Day Test", MyMessageBox.MyMessageButtons.YesNo, MyMessageBox.MyMessageIcon.Question);
                if (r == DialogResult.No)
                {
                    MyMessageBox.ShowBox("Exit from here and download standard device data.", "7-Day Test", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    Close();
                    return;
                }
                MyMessageBox.ShowBox("Please select Standard Device data file.", "7-Day Test", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = "Select Standerd LM File";
                openFileDialog.FileName = "";
                openFileDialog.Filter = "LM File|*.lm";
                // If the dialog is cancelled, standardFile stays empty and is passed on as is.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    if (openFileDialog.FileName != "")
                        standardFile = openFileDialog.FileName;
                try
                {
                    if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                    {
                        refObject.objLittleMasterMain.FILE_NAME = downloadFile;
                        refObject.objLittleMasterMain.download();
                    }
                    else
                    {
                        refObject.lmView.downloadStoredBatchFromLM(downloadFile);
                    }
                }
                catch (Exception)
                {
                    // Unlike the ramp download, a communication failure here only shows the
                    // message and returns; the view is not switched offline.
                    MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    return;
                }

                if (!_7DayTestResult(standardFile, downloadFile))
                {
                    MyMessageBox.ShowBox("7-Day test fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    // A failing result is stored as "NOT OK" and the error flag is set before
                    // closing, as in the ramp download.
                    jobCardFile.write7DayTestResult("NOT OK");
                    jobCardFile.updateErrorData("true");
                    Close();
                    return;
                }

                MyMessageBox.ShowBox("7-Day test sucessful.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                jobCardFile.write7DayTestResult("OK");
                btnDownload7DayTest.Enabled = false;
                getNoOfErrorInDeviceAfter7DayTest();
            }
        }

        /// <summary>
        /// Reads both files' batch data and stores the downloaded readings in the card through
        /// write7DayTestData.
        /// </summary>
        private bool _7DayTestResult(string standardLMFile, string downloadedLMFile)
        {
            LittleMasterFileData standardLittleMaster = new LittleMasterFileData(standardLMFile);
            LittleMasterFileData downloadedLittleMaster = new LittleMasterFileData(downloadedLMFile);
            ArrayList standardLMReadings = standardLittleMaster.getBatchData();
            ArrayList downloadedLMReadings = downloadedLittleMaster.getBatchData();
            double[] standardTemperatureReadings = (double[])standardLMReadings[1];
            double[] downloadedTemperatureReadings = (double[])downloadedLMReadings[1];
            jobCardFile.write7DayTestData(downloadedLMReadings);
            int noOfReadings;
            if (standardTemperatureReadings.Length < downloadedTemperatureReadings.Length)
                noOfReadings = standardTemperatureReadings.Length;
            else
                noOfReadings = downloadedTemperatureReadings.Length;
            return true;
        }

        /// <summary>
        /// Same counter order, storage and checks as getNoOfErrorInDeviceAfterRampTest, but written
        /// to the card's 7-day fields.
        /// </summary>
        private void getNoOfErrorInDeviceAfter7DayTest()
        {
            int[] arrErrorData = refObject.objModbus.getErrorData();

            string sTempError = arrErrorData[0].ToString();
            string sRHError = arrErrorData[1].ToString();
            string sBatteryError = arrErrorData[2].ToString();
            string sLRCError = arrErrorData[3].ToString();

            textBoxNoErrorTemp7DayTest.Text = sTempError;
            textBoxNoErrorRH7DayTest.Text = sRHError;
            textBoxNoErrorBattery7DayTest.Text = sBatteryError;
            textBoxNoErrorLRC7DayTest.Text = sLRCError;

            jobCardFile.Write7DayTestErrorData(sTempError, sRHError, sBatteryError, sLRCError);


            if (!acceptanceFile.isValid_NoOfErrorInTemperatureMeasurement(sTempError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInRHMeasurement(sRHError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInBattery(sBatteryError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }

            if (!acceptanceFile.isValid_NoOfErrorInLRC(sLRCError))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }
        }

        /// <summary>
        /// Enforces fill-in order. Each field requires every field before it to be non-empty, in
        /// the order PCB ID number, calibration file no., voltage before switch, voltage after
        /// switch, voltage before insertion, current. For example, "BVBeforeInsertInLM" checks the
        /// first four. Any other name returns true.
        /// </summary>
        private bool readyToInsert(string sField)
        {
            // The nested ifs have no braces, so each message and early return belongs to the inner
            // emptiness test only.
            if ((sField == "ThermistorCalibrationFileNo") || (sField == "BVBeforeSwitchPressed") || (sField == "BVAfterSwitchPressed") || (sField == "BVBeforeInsertInLM") || (sField == "CurrentOfLM") || (sField == "BVafter7DayTest"))
                if (txtBoxPCBIDNumber.Text == "")
                {
                    MyMessageBox.ShowBox("Please insert PCBID number.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    txtBoxPCBIDNumber.Focus();
                    return false;
                }
            if ((sField == "BVBeforeSwitchPressed") || (sField == "BVAfterSwitchPressed") || (sField == "BVBeforeInsertInLM") || (sField == "CurrentOfLM") || (sField == "BVafter7DayTest"))
                if (textBoxThermistorCalibrationFileNo.Text == "")
                {
                    MyMessageBox.ShowBox("Please insert Thermistor Calibration File No.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    textBoxThermistorCalibrationFileNo.Focus();
                    return false;
                }

            if ((sField == "BVAfterSwitchPressed") || (sField == "BVBeforeInsertInLM") || (sField == "CurrentOfLM") || (sField == "BVafter7DayTest"))
                if (textBoxBVBeforeSwitchPressed.Text == "")
                {
                    MyMessageBox.ShowBox("Please insert Battery Voltage Before Switch Pressed.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    textBoxBVBeforeSwitchPressed.Focus();
                    return false;
                }
            if ((sField == "BVBeforeInsertInLM") || (sField == "CurrentOfLM") || (sField == "BVafter7DayTest"))
                if (textBoxBVAfterSwitchPressed.Text == "")
                {
                    MyMessageBox.ShowBox("Please insert Battery Voltage After Switch Pressed.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    textBoxBVAfterSwitchPressed.Focus();
                    return false;
                }
            if ((sField == "CurrentOfLM") || (sField == "BVafter7DayTest"))
                if (textBoxBVBeforeInsertInLM.Text == "")
                {
                    MyMessageBox.ShowBox("First insert Battery Voltage Before Insert In LM.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    textBoxBVBeforeInsertInLM.Focus();
                    return false;
                }
            if (sField == "BVafter7DayTest")
                if (textBoxCurrentOfLM.Text == "")
                {
                    MyMessageBox.ShowBox("First insert Current Of LM.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    textBoxCurrentOfLM.Focus();
                    return false;
                }
            return true;
        }

        /// <summary>
        /// Runs when focus leaves the after-7-day voltage box. The value is stored, then checked
        /// against the voltage before insertion using the acceptance file's difference rule.
        /// </summary>
        private void textBoxBVafter7DayTest_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!readyToInsert("BVafter7DayTest"))
            {
                textBoxBVafter7DayTest.Text = "";
                return;
            }
            if (!Constants.IsNumeric(textBoxBVafter7DayTest.Text))
            {
                MyMessageBox.ShowBox("Battery voltage is must be numeric.", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                textBoxBVafter7DayTest.Focus();
                return;
            }
            // The before-insertion value comes from the form; after insertDataIntoForm it holds
            // the text loaded from the card.
            double dBVBeforeInsertInLM = double.Parse(textBoxBVBeforeInsertInLM.Text);
            double dBVAfter7DayTest = double.Parse(textBoxBVafter7DayTest.Text);
            // Stored before the check, so a failing voltage is still recorded, the card is flagged
            // as failed and the form closes.
            jobCardFile.writeBVAfter_7DayTest(textBoxBVafter7DayTest.Text);
            if (!acceptanceFile.isValid_BVDiffAfterBeforeDeviceTest(dBVBeforeInsertInLM, dBVAfter7DayTest))
            {
                jobCardFile.updateErrorData("true");
                Close();
            }
        }

        /// <summary>
        /// Final step. It writes the serial number to the device together with the product code and
        /// image version read from it, then records it in the card, copies the acceptance data into
        /// the card, and adds a dispatch register row. The serial box and button are then locked.
        /// </summary>
        private void btnInsertSerialNo_Click(object sender, EventArgs e)
        {
            try
            {
                string productCode = refObject.objLittleMasterDevice.getProductCode();
                string image_version = refObject.objLittleMasterDevice.getVersion();
                string serialNumber = textBoxSerialNo.Text;
                // If any device call here throws, the card is not given the serial number and an
                // error is shown, but the method continues to the steps below.
                refObject.objModbus.SetMEI(productCode, image_version, serialNumber);
                jobCardFile.writeSerialNoOfDevice(serialNumber);
            }
            catch
            {
                MyMessageBox.ShowBox("Error during inserting Serial number.", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }

            MyMessageBox.ShowBox("Serial number inserted successfully.\nNow reset the device, remove the battery, \nput the tab under battery and reinsert the same battery. \nEnsure that the LED is not flickering.", "Connect to Server", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
            try
            {
                // The card receives the acceptance file path; a failure is only reported.
                jobCardFile.writeAcceptanceFileData(sAcceptanceFile);
            }
            catch
            {
                MyMessageBox.ShowBox("Error during inserting AcceptanceFile Data.", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
            insertProductInfoInDispatchRegister();
            textBoxSerialNo.Enabled = false;
            btnInsertSerialNo.Enabled = false;
        }

        /// <summary>
        /// Inserts serial number, PCB ID and product label into the Product_Info table of the
        /// dispatch register database through OLE DB.
        /// </summary>
        private void insertProductInfoInDispatchRegister()
        {
            string connectionstring = @"Provider=Microsoft.Jet.OLEDB.4.0 ;Data Source=\\server\LmJobCards\StoreData\DispatchRegister.mdb";
            try
            {
                System.Data.OleDb.OleDbConnection conn2 = new System.Data.OleDb.OleDbConnection(connectionstring);
                conn2.Open();
                // OLE DB binds "?" placeholders by position, so the parameters must be added in
                // column order; the names given to AddWithValue are not used for matching.
                string sql2 = "INSERT INTO Product_Info (Serial_Number,PCBID, Product_Code) VALUES ( ?, ?, ? )";
                System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(sql2, conn2);
                cmd2.Parameters.AddWithValue("@Serial_Number", textBoxSerialNo.Text);
                // sPCBID can include the "\n" rework suffix; null becomes an empty string.
                cmd2.Parameters.AddWithValue("@PCBID", sPCBID ?? "");
                cmd2.Parameters.AddWithValue("@Product_Code", getProductCode());
                // Fewer than one affected row is reported as not inserted; exceptions from opening
                // or executing go to the catch.
                int j = cmd2.ExecuteNonQuery();
                if (j < 1)
                    MyMessageBox.ShowBox("Product Info is not inserted.", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
            catch (Exception)
            {
                MyMessageBox.ShowBox("Error during inserting Product Info.", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
            }
        }

        /// <summary>
        /// Turns the device's product code into the dispatch register label, using the same code
        /// checks as getStandardLMFile. Both the T and B variants of a size get the same "LM View"
        /// label, and an unrecognised code stays "LM".
        /// </summary>
        private string getProductCode()
        {
            string productCode = refObject.objLittleMasterDevice.getProductCode();
            string standardProductCode = "LM";
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                if (productCode.Substring(1, 2) == "04")
                    standardProductCode = "LM Transit 04";
                if (productCode.Substring(1, 2) == "08")
                    standardProductCode = "LM Transit 08";
                if (productCode.Substring(1, 2) == "16")
                    standardProductCode = "LM Transit 16";
                if (productCode.Substring(1, 2) == "32")
                    standardProductCode = "LM Transit 32";
            }
            else
            {
                if (productCode.Substring(1, 5) == "04BTI" || productCode.Substring(1, 5) == "04DTI")
                    standardProductCode = "LM View 04";
                if (productCode.Substring(1, 5) == "08BTI" || productCode.Substring(1, 5) == "08DTI")
                    standardProductCode = "LM View 08";
                if (productCode.Substring(1, 5) == "16BTI" || productCode.Substring(1, 5) == "16DTI")
                    standardProductCode = "LM View 16";
                if (productCode.Substring(1, 5) == "32BTI" || productCode.Substring(1, 5) == "32DTI")
                    standardProductCode = "LM View 32";

                if (productCode.Substring(1, 5) == "04BBI" || productCode.Substring(1, 5) == "04DBI")
                    standardProductCode = "LM View 04";
                if (productCode.Substring(1, 5) == "08BBI" || productCode.Substring(1, 5) == "08DBI")
                    standardProductCode = "LM View 08";
                if (productCode.Substring(1, 5) == "16BBI" || productCode.Substring(1, 5) == "16DBI")
                    standardProductCode = "LM View 16";
                if (productCode.Substring(1, 5) == "32BBI" || productCode.Substring(1, 5) == "32DBI")
                    standardProductCode = "LM View 32";
            }
            return standardProductCode;
        }

    }
}
