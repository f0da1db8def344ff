/*
 * Runs the ramp-test stage of a device's job card: it starts a timed logging batch on the
 * connected device, later downloads that batch and checks that each logged channel rises or falls
 * by a constant step, and records pass, fail, skip and device error counts against the test
 * record. The constructor resolves the id mapping from the selected product code, and every
 * handler then uses its lmview_test_record_id to find the ramp-test and test records.
 * getRampTestStatus sets which of Start and Download can be pressed, so the operator's path is
 * connect, start, reconnect later, download, then view data. A pass or a skip moves the stage to
 * DAY7_TEST. A failure adds one to the rework number and scraps the device once REWORK_COUNT is
 * reached.
 */
using com.dalrodor.lmview.ado;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LMView
{
    public partial class JobcardRampTest : Form
    {
        /// <summary>
        /// Device handle used by downloadStoredBatchFromLM and downloadBatch; the button handlers
        /// use the device on the main view instead.
        /// </summary>
        LittleMasterDevice littleMasterDevice;

        /// <summary>
        /// Main view object whose FILE_NAME is set by GetLmData before the file is parsed.
        /// </summary>
        public LittleMasterMain littleMasterMain;

        CommonFunctions objCommonFunctions = new CommonFunctions();

        /// <summary>
        /// Set once in the constructor and read by every handler for the test record id.
        /// </summary>
        IdMapping objIdMapping;
        public JobcardRampTest()
        {
            // Must run first, because the lines below write into labels that it creates.
            InitializeComponent();

            lblDeviceId.Text = JobCardConstants.SelectedProductCode;
            btnViewData.Enabled = false;

            IdMappingADO objIdMappingADO = new IdMappingADO();
            // The selected product code holds two parts joined by cSeprator; part 1 and part 0 are
            // passed to the lookup in that order, so a code without the separator makes the index
            // [1] throw.
            String[] productDetails = lblDeviceId.Text.Split(JobCardConstants.cSeprator);

            objIdMapping = objIdMappingADO.GetDeviceRecord(productDetails[1].Trim(), productDetails[0].Trim());
            // Sets the Start and Download buttons and the status message from the stored ramp-test
            // state before the form is shown.
            getRampTestStatus(objIdMapping.lmview_test_record_id);

            TestRecord objTestRecord = new TestRecord();
            TestRecordADO objTestRecordADO = new TestRecordADO();
            objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
            // The rework number label is read back later by the download handler when a failure is
            // counted.
            lblTrailCount.Text = objTestRecord.rework_number.ToString();

            JobCardConstants.enumProducts enumProducts = CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text);
            lblDeviceType.Text = enumProducts.ToString();

            CommonFunctions.CloseOtherForms(this);
        }

        /// <summary>
        /// Skips the ramp test. If the stored state is Running, the operator must confirm, and the
        /// batch on the connected device is stopped first; on Cancel or no connection the method
        /// returns and nothing is saved. In every other state it goes straight to saving the skip.
        /// </summary>
        private void btnRampTestSkip_Click(object sender, EventArgs e)
        {
            RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();


            JobCardConstants.enumTestSatatus enumTestSatatus = objRampTestRecordADO.CheckRampTestRunning(objIdMapping.lmview_test_record_id);

            if (enumTestSatatus == JobCardConstants.enumTestSatatus.Running)
            {

                System.Windows.Forms.DialogResult ramTestNotStart = MessageBox.Show("Are you sure to stop ramp test.", "", MessageBoxButtons.OKCancel);
                if (ramTestNotStart == System.Windows.Forms.DialogResult.OK)
                {
                    if (!CommonFunctions.CheckDeviceIsConnected() || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
                    {
                        MessageBox.Show("Error : C0005\nError Communicating With Device.");
                        return;
                    }

                    CurrentFomInstance.GetLmView().littleMasterMain.stopBatch();
                }
                else return;

            }

            RampTestRecord objRampTestRecord = new RampTestRecord();

            objRampTestRecord.lmview_test_record_id = objIdMapping.lmview_test_record_id;
            // A skipped test gets the same start and stop time, both the current moment, with
            // ramp_test_skip set.
            objRampTestRecord.ramp_test_start_time = System.DateTime.Now;
            objRampTestRecord.ramp_test_stop_time = System.DateTime.Now;
            objRampTestRecord.ramp_test_skip = true;
            objRampTestRecordADO.SaveRampTestRecord(objRampTestRecord);

            TestRecord objTestRecord = new TestRecord();
            TestRecordADO objTestRecordADO = new TestRecordADO();
            objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
            // Moves the job card on to the 7-day test stage, the same stage a passed ramp test
            // reaches.
            objTestRecord.current_stage = (int)JobCardConstants.enumStage.DAY7_TEST;
            objTestRecordADO.UpdateTestRecord(objTestRecord);

            CommonFunctions.CloseOtherForms(this);
            Day7Test objDay7Test = new Day7Test();
            // Opens the next stage modally, so this handler does not return until that form
            // closes.
            objDay7Test.ShowDialog();
        }

        /// <summary>
        /// Starts a ramp test: it works out the batch window, sends the batch setup to the device,
        /// asks the device to run its ramp routine, and only after a matching reply saves a
        /// ramp-test record and sets the stage to RAMP_TEST.
        /// </summary>
        private void btnStartRampTest_Click(object sender, EventArgs e)
        {

            if (!CommonFunctions.CheckDeviceIsConnected() || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
            {
                MessageBox.Show("Error : C0005\nError Communicating With Device.");
            }
            else
            {
                System.Windows.Forms.DialogResult ramTestNotStart = MessageBox.Show("Are you sure to start ramp test.", "", MessageBoxButtons.OKCancel);
                if (ramTestNotStart == System.Windows.Forms.DialogResult.OK)
                {

                    int ramp_interval = JobCardConstants.ramp_interval; // in seconds

                    DateTime current_time = System.DateTime.Now;
                    long current_ticks = current_time.Ticks;

                    // The first reading is delayed by test_starts_after_minutes; that delay in
                    // milliseconds is scaled by datetime_constant to give the tick count added to
                    // now.
                    long start_time_ticks = current_ticks + (long)(TimeSpan.FromMinutes(JobCardConstants.test_starts_after_minutes).TotalMilliseconds * JobCardConstants.datetime_constant) ;
                    DateTime start_time = new DateTime(start_time_ticks);

                    JobCardConstants.enumProducts enumProducts = CommonFunctions.GetDeviceTypeFrom(lblDeviceId.Text);
                    int ramp_count;

                    // Picks the number of readings by device type: Transit and
                    // TempWithRhAndDisplay have their own counts, and all other types share
                    // ramp_noReadings_for_others.
                    if (enumProducts == JobCardConstants.enumProducts.Transit)
                        ramp_count = JobCardConstants.ramp_noReadings_for_transit;
                    else if (enumProducts == JobCardConstants.enumProducts.TempWithRhAndDisplay)
                        ramp_count = JobCardConstants.ramp_noReadings_for_RhWithDisplay;
                    else
                        ramp_count = JobCardConstants.ramp_noReadings_for_others;


                    // The last reading falls (count - 1) intervals after the first one. For
                    // example, an interval of 60 seconds and 10 readings puts the stop 540 seconds
                    // after the start.
                    long stop_time_ticks = start_time_ticks + TimeSpan.FromSeconds(ramp_interval * (ramp_count - 1)).Ticks;
                    DateTime stop_time = new DateTime(stop_time_ticks);

                    // for Transit product
                    double alaramHiTemp = JobCardConstants.ramp_alaramHiTemp;
                    double alaramLowTemp = JobCardConstants.ramp_alaramLowTemp;

                    // for RH with Display
                    double alarmHiRH = JobCardConstants.ramp_alarmHiRH;
                    double alarmLowRH = JobCardConstants.ramp_alarmLowRH;

                    char unit = JobCardConstants.ramp_unit;

                    // Passed as the probe selection argument of the batch setup.
                    bool probe_selection = false;

                    // Closing the form on a setup error does not end this method, so this flag
                    // keeps the device and database steps below from running after a failed setup.
                    bool setupSuccess = false;

                    try
                    {
                        // Sends operator name, batch name, the current, start and stop times in
                        // ticks, interval, reading count and unit to the device.
                        CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.setUpBatchConfiguration("lmoperator", "test_batch",
                       current_ticks, start_time_ticks, stop_time_ticks,
                       ramp_interval, ramp_count, unit,
                        probe_selection, 1, false);

                        setupSuccess = true;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error during batch configuration.", "Error", MessageBoxButtons.OK);
                        this.Close();
                    }

                    if (setupSuccess)
                    {
                        // The operator must press the device's Temp button before the ramp command
                        // is sent.
                        MessageBox.Show("Press Temp button on device.");

                        String result = CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice.RampTest();
                        // Only a reply that begins with RAMP_TEST_RESPONSE counts as success; any
                        // other reply closes the form without saving anything.
                        bool rampTestResult = result.StartsWith(JobCardConstants.RAMP_TEST_RESPONSE);
                        if (!rampTestResult)
                        {
                            MyMessageBox.ShowBox("Error during Ramp test. Try again.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                            this.Close();
                        }
                        else
                        {
                            TimeSpan ts = new TimeSpan(0, 0, ramp_interval);
                            RampTestRecord objRampTestRecord = new RampTestRecord();
                            objRampTestRecord.lmview_test_record_id = objIdMapping.lmview_test_record_id;
                            objRampTestRecord.ramp_test_skip = false;
                            objRampTestRecord.ramp_test_start_time = start_time;
                            // The saved stop time is one interval earlier than the stop sent to
                            // the device. With the example above, the device stops 540 seconds
                            // after start and the record stores 480 seconds.
                            objRampTestRecord.ramp_test_stop_time = stop_time.Subtract(ts);

                            RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();
                            bool RampTestRecordResult = objRampTestRecordADO.SaveRampTestRecord(objRampTestRecord);
                            if (RampTestRecordResult)
                            {

                                TestRecord objTestRecord = new TestRecord();
                                TestRecordADO objTestRecordADO = new TestRecordADO();
                                objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
                                objTestRecord.current_stage = (int)JobCardConstants.enumStage.RAMP_TEST;
                                objTestRecordADO.UpdateTestRecord(objTestRecord);

                                MyMessageBox.ShowBox("Ramp test set sucessfully.\nReconnect device for further testing.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                                // Refreshes the buttons and message from the record just saved.
                                getRampTestStatus(objIdMapping.lmview_test_record_id);

                            }
                            else MyMessageBox.ShowBox("Ramp test not set.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);


                        }
                    }
                }

            }
        }



        /// <summary>
        /// Path of the last downloaded batch file; set by the download handler and opened by View
        /// Data.
        /// </summary>
        string downloadedLMFile;
        /// <summary>
        /// Downloads the stored batch into a new .lm file, checks that every data column forms a
        /// constant-step ramp, records pass or fail, then stores the device error counts.
        /// </summary>
        private void btnDownloadRampTest_Click(object sender, EventArgs e)
        {
            if (!CommonFunctions.CheckDeviceIsConnected() || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
            {
                MessageBox.Show("Error : C0005\nError Communicating With Device.");
            }
            else
            {


                string purpose = "RampTest";
                String extension = "lm";
                String file = lblDeviceId.Text;


                // When a file for this device already exists under RampTest, a version number one
                // above the highest one found is appended. For example, with an existing highest
                // version of 2, the name becomes the device id followed by _3.
                if (CommonFunctions.isAvailable(file, purpose, extension))
                {
                    int filenumber = CommonFunctions.getMaxVersion(file, purpose, extension) + 1;

                    //Rename file                                           
                    try
                    {
                        file = file + "_" + filenumber;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("File not found.\n" + ex.Message, "Error");
                        this.Close();
                        return;
                    }
                }

                // Files go under CsvFilePath in a RampTest folder, named after the device id text.
                downloadedLMFile = JobCardConstants.CsvFilePath + purpose + @"\" + file + ".lm";
                try
                {
                    // A download error switches the main view to offline mode and ends the
                    // handler, so no result is recorded.
                    CurrentFomInstance.GetLmView().downloadStoredBatchFromLM(downloadedLMFile);
                }
                catch (Exception)
                {
                    MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    refObject.lmView.goOffline();

                    return;
                }


                // Column 0 of the returned table holds the reading time; each later column holds
                // one device channel.
                DataTable dataTable = CurrentFomInstance.GetLmView().GetLmData(downloadedLMFile);

                bool ramp_test_result = true;
                try
                {


                    // For each data column, the rounded step between rows 0 and 1 is the
                    // reference, and every later consecutive step must equal it. For example,
                    // 20.00, 20.50, 21.00, 21.50 passes with a step of 0.5 each time, while 20.00,
                    // 20.50, 20.90 fails because 0.4 differs from 0.5.
                    for (int j = 1; j < dataTable.Columns.Count; j++)
                    {
                        double old_dif = Convert.ToDouble(dataTable.Rows[0][j]);
                        double dif = Convert.ToDouble(dataTable.Rows[1][j]);

                        // Steps are rounded to two decimals before they are compared, so smaller
                        // differences in the stored doubles do not count.
                        double diff_old = Math.Round(dif - old_dif, 2);

                        for (int i = 1; i < dataTable.Rows.Count - 1; i++)
                        {
                            double x = Convert.ToDouble(dataTable.Rows[i][j]);
                            double y = Convert.ToDouble(dataTable.Rows[i + 1][j]);

                            double diff = Math.Round(y - x, 2);

                            if (diff != diff_old)
                            {
                                ramp_test_result = false;
                                break;
                            }
                        }

                        // The first mismatched column ends the whole check.
                        if (!ramp_test_result)
                        {
                            break;
                        }
                    }

                    if (!ramp_test_result)
                    {
                        MyMessageBox.ShowBox("Ramp test fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                        textBoxRampTestResult.Text = "Fail";


                        // Opens the defect entry form for this test record at the RAMP_TEST stage
                        // before the rework count is raised.
                        LMJobCardDefect frm = new LMJobCardDefect(objIdMapping.lmview_test_record_id, JobCardConstants.enumStage.RAMP_TEST);
                        frm.ShowDialog();

                        // rework count
                        int reworkNumber = Convert.ToInt32(lblTrailCount.Text) + 1;
                        lblTrailCount.Text = reworkNumber.ToString();
                        if (reworkNumber >= JobCardConstants.REWORK_COUNT)
                        {
                            CommonFunctions.ScrapDevice(objIdMapping.lmview_test_record_id);
                            foreach (System.Windows.Forms.Control gb in this.Controls)
                            {
                                gb.Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        MyMessageBox.ShowBox("Ramp test sucessful.\nPlease remove device battery and reconnect device.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                        textBoxRampTestResult.Text = "Pass";

                        TestRecord objTestRecord = new TestRecord();
                        TestRecordADO objTestRecordADO = new TestRecordADO();
                        objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id);
                        // A pass moves the stage to DAY7_TEST, the same stage a skip reaches.
                        objTestRecord.current_stage = (int)JobCardConstants.enumStage.DAY7_TEST;
                        objTestRecordADO.UpdateTestRecord(objTestRecord);
 

                    }
                    btnViewData.Enabled = true;
                    // Runs for both pass and fail, so the error counts and result are stored in
                    // either case.
                    getNoOfErrorInDeviceAfterRampTest(ramp_test_result);

                }
                catch
                {
                    MessageBox.Show("File is not valid.");
                    textBoxRampTestResult.Text = "Fail";
                }
            }
        }


        /// <summary>
        /// Reads four error counters from the device and writes them, together with the pass or
        /// fail result, onto the newest ramp-test record of this test record. That record is the
        /// one with the highest ramp_test_record_id; if there is none, the counts are only shown.
        /// </summary>
        private void getNoOfErrorInDeviceAfterRampTest(bool ramp_test_result)
        {
            // The array is read in a fixed order: temperature, RH, battery and communication
            // errors at indices 0 to 3.
            int[] errorData = refObject.objModbus.getErrorData();
            String errorCountTemp = errorData[0].ToString();
            String errorCountRH = errorData[1].ToString();
            String errorCountBattery = errorData[2].ToString();
            String errorCountCommunication = errorData[3].ToString();

            textBoxNoErrorTempRampTest.Text = errorCountTemp;
            textBoxNoErrorRHRampTest.Text = errorCountRH;
            textBoxNoErrorBatteryRampTest.Text = errorCountBattery;
            textBoxNoErrorCommunicationRampTest.Text = errorCountCommunication;


            RampTestRecord objRampTestRecord = new RampTestRecord();
            objRampTestRecord.lmview_test_record_id = objIdMapping.lmview_test_record_id;
            objRampTestRecord.error_in_temp_measurement = Convert.ToInt32(errorCountTemp);
            objRampTestRecord.error_in_RM_measurement = Convert.ToInt32(errorCountRH);
            objRampTestRecord.error_in_bettery = Convert.ToInt32(errorCountBattery);
            objRampTestRecord.error_in_communication = Convert.ToInt32(errorCountCommunication);
            objRampTestRecord.ramp_test_result = ramp_test_result;

            RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();
            List<RampTestRecord> objListRampTestRecord = objRampTestRecordADO.GetAllRampTestRecordForBasicTestRecord(objIdMapping.lmview_test_record_id);
            if (objListRampTestRecord.Count > 0)
            {
                List<int> idList = objListRampTestRecord.Select(RampTestRecord => RampTestRecord.ramp_test_record_id).ToList();
                int objMaxRampTestRecordId = idList.Max();
                objRampTestRecord.ramp_test_record_id = objMaxRampTestRecordId;
                bool result = objRampTestRecordADO.UpdateRampTestRecord(objRampTestRecord);               
            }
            
        }




        /// <summary>
        /// Reads the batch configuration from the device and then downloads the batch. Any failure
        /// is logged, shown as a communication error and rethrown to the caller.
        /// </summary>
        public void downloadStoredBatchFromLM(String lmFile)
        {
            try
            {

                try
                {
                    littleMasterDevice.readBatchConfiguration();

                    downloadBatch(lmFile);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                Logger.Log("Error : Download Stored Batch From LM : " + e.Message);
                MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                Logger.Log("Error : C0005");
                throw;
            }
        }



        /// <summary>
        /// Downloads the batch into lmFile only when the device clock has reached the batch start
        /// time; before that it shows a warning and returns without throwing.
        /// </summary>
        public void downloadBatch(String lmFile)
        {
            String fName = lmFile;

            DateTime deviceCurrentTime = littleMasterDevice.getDeviceRTC();
            BatchConfiguration bc = littleMasterDevice.getBatchConfiguration();
            // Both values are compared as ticks: the stored start time against the device
            // real-time clock.
            if (bc.getStartTime() > deviceCurrentTime.Ticks)
            {
                MyMessageBox.ShowBox("Can not download.\nBatch has not started yet!!", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
            }
            else
            {
                try
                {

                    String batchName = bc.getBatchName();

                    long batchStartTime = bc.getStartTime();

                    littleMasterDevice.downloadDataFromLittleMaster(fName);

                    byte[] bytes = File.ReadAllBytes(fName);
                    // An empty file ends the method quietly, with no success message.
                    if (bytes.Length < 1)
                    {
                        return;
                    }

                    MyMessageBox.ShowBox("Download Successful.", "Information", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
                catch (Exception)
                {
                    // On any failure during the download the device is disconnected before the
                    // exception is passed on.
                    littleMasterDevice.disconnectDevice();
                    throw;
                }
            }



        }

        /// <summary>
        /// Enabled only after a download has been checked; it opens that file in the main view and
        /// brings the main view to the front.
        /// </summary>
        private void btnViewData_Click(object sender, EventArgs e)
        {
            CurrentFomInstance.GetLmView().openDownloadedBatch(downloadedLMFile);
            CommonFunctions.MinimizeOtherForms(this);
            CurrentFomInstance.GetLmView().Activate();

        }


        /// <summary>
        /// Parses an .lm file into a LittleMasterDataTable: one DateTime column, then one double
        /// column for each enabled device unit and one more for devices whose sensors are 'B'.
        /// </summary>
        public DataTable GetLmData(string fileName)
        {
            DataTable dataTable1 = new DataTable();
            littleMasterMain.FILE_NAME = fileName;
            LittleMasterFile littleMasterFile = new LittleMasterFile(littleMasterMain.FILE_NAME, "r");
            LittleMasterFileData littleMasterFileData = new LittleMasterFileData(littleMasterMain.FILE_NAME);
            LittleMasterDataTable dt = new LittleMasterDataTable(littleMasterFileData);

            // File start and stop times are in milliseconds; they are converted to ticks and
            // shifted by a fixed tick offset to bound the rows loaded.
            dt.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * TimeSpan.TicksPerMillisecond + 621356166000000000L);
            dt.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * TimeSpan.TicksPerMillisecond + 621356166000000000L);

            dt.initColumnList();
            // Column list entries: 0 is always set, 1 for unit 'C', 3 for unit 'F' and 2 for
            // sensors 'B'.
            dt.setColumnList(0);

            if (littleMasterFileData.getUnit() == 'C')
                dt.setColumnList(1);
            if (littleMasterFileData.getUnit() == 'F')
                dt.setColumnList(3);
            if (littleMasterFileData.getSupportedSensors() == 'B')
                dt.setColumnList(2);

            dt.Columns.Add(dt.getColumnName(0), System.Type.GetType("System.DateTime"));
            foreach (LMDevice l in littleMasterFileData.getEnableLMDevices())
            {

                if (l.BatchConfiguration.getUnit() == 'C')
                {
                    // Each column name joins the device serial number and the column name on
                    // separate lines; the caption puts the operator name between them.
                    dt.Columns.Add((l.SerialNumber + "\n" + dt.getColumnName(1)), System.Type.GetType("System.Double"));
                    dt.Columns[dt.Columns.Count - 1].Caption = l.SerialNumber + "\n" + l.BatchConfiguration.getOperatorName() + "\n" + dt.getColumnName(1);
                }
                if (l.BatchConfiguration.getUnit() == 'F')
                {
                    dt.Columns.Add((l.SerialNumber + "\n" + dt.getColumnName(3)), System.Type.GetType("System.Double"));
                    dt.Columns[dt.Columns.Count - 1].Caption = l.SerialNumber + "\n" + l.BatchConfiguration.getOperatorName() + "\n" + dt.getColumnName(3);
                }
                if (l.SupportedSensors == 'B')
                {
                    dt.Columns.Add((l.SerialNumber + "\n" + dt.getColumnName(2)), System.Type.GetType("System.Double"));
                    dt.Columns[dt.Columns.Count - 1].Caption = l.SerialNumber + "\n" + l.BatchConfiguration.getOperatorName() + "\n" + dt.getColumnName(2);
                }
            }
            // Fills the rows only after every column has been added, so each row matches the
            // columns defined above.
            dt.loadDataTable(false);
            return dt;

        }

        private void btnConnectDevice_Click(object sender, EventArgs e)
        {
            CurrentFomInstance.GetLmView().ConnectDevice();

        }

        /// <summary>
        /// Maps the stored ramp-test state to the buttons: NotStarted and NotPerformed allow only
        /// Start, Stopped allows Start and Download, and Running allows neither. It returns the
        /// state it read.
        /// </summary>
        private JobCardConstants.enumTestSatatus getRampTestStatus(int lm_test_record_id)
        {
            RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();
            JobCardConstants.enumTestSatatus enumTestSatatus = objRampTestRecordADO.CheckRampTestRunning(lm_test_record_id);
            String time = "";
            if (enumTestSatatus != JobCardConstants.enumTestSatatus.NotPerformed)
            {
                // For any state except NotPerformed, the start and stop times shown come from the
                // last record in the list.
                List<RampTestRecord> objListRampTestRecord = objRampTestRecordADO.GetAllRampTestRecordForBasicTestRecord(lm_test_record_id);
                time = " [ start time : " + objListRampTestRecord[objListRampTestRecord.Count - 1].ramp_test_start_time.ToString() + " and stop time : " + objListRampTestRecord[objListRampTestRecord.Count - 1].ramp_test_stop_time.ToString() + " ]";
            }

            if (enumTestSatatus == JobCardConstants.enumTestSatatus.NotStarted)
            {

                btnStartRampTest.Enabled = true;
                btnDownloadRampTest.Enabled = false;
                lblMessage.Text = "Ramp test not started."+time;
            }
            else if (enumTestSatatus == JobCardConstants.enumTestSatatus.Stopped)
            {
                btnStartRampTest.Enabled = true;
                btnDownloadRampTest.Enabled = true;
                lblMessage.Text = "Ramp test stopped."+time;
            }
            else if (enumTestSatatus == JobCardConstants.enumTestSatatus.Running)
            {
                btnStartRampTest.Enabled = false;
                btnDownloadRampTest.Enabled = false;
                lblMessage.Text = "Ramp test is running."+time;
            }
            else if (enumTestSatatus == JobCardConstants.enumTestSatatus.NotPerformed)
            {
                btnStartRampTest.Enabled = true;
                btnDownloadRampTest.Enabled = false;
                lblMessage.Text = "Ramp test not performed.";

            }
            return enumTestSatatus;
        }
    }
}
