/*
 * Starts a ramp test on the connected device and checks its recorded data against a reference
 * file. The start button configures a batch sized from the product code (skipped for LMDispo),
 * then sends the ramp-test command and reports whether the device replied as expected. The
 * download button asks for a PCB ID, downloads the stored batch into a share folder named after
 * it, and compares it with the standard file picked from the product code. Every device call goes
 * through the shared refObject instances.
 */
using System;
using System.Windows.Forms;

namespace LMView
{
    public partial class RampTest : Form
    {
        /// <summary>
        /// InitializeComponent hooks the Load handler and both button Click handlers.
        /// </summary>
        public RampTest()
        {
            InitializeComponent();
        }

        private void RampTest_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Batch setup and the ramp-test command run in sequence. A failure in
        /// setUpBatchConfiguration only shows a message, so the ramp-test command is still sent
        /// afterwards.
        /// </summary>
        private void btnRampTestStart_Click(object sender, EventArgs e)
        {
            // Only LMDispo skips batch setup; every device type then has its ramp-test reply
            // checked.
            if (Constants.LMDeviceType != Constants.LMType.LMDispo)
            {
                // Substring(1, 2) needs a product code of at least three characters, and
                // double.Parse throws on non-digits. Both happen outside the try, so they escape
                // the handler. For a code such as "?08BBI" this gives 8.
                double uiCode = double.Parse(refObject.objLittleMasterDevice.getProductCode().Substring(1, 2)); //used to substring the ui format(eg.4/8/16/32)                
                long currTime = System.DateTime.Now.Ticks;
                // Adds five minutes, rounded down to whole milliseconds. 5 minutes is
                // 3,000,000,000 ticks, which is 300,000 ms, which is 3,000,000,000 ticks again, so
                // the end time is exactly now plus five minutes.
                long plusHalFMin = currTime + (TimeSpan.FromMinutes(5).Ticks / TimeSpan.TicksPerMillisecond) * TimeSpan.TicksPerMillisecond;
                long batchTimeInterval = plusHalFMin;
                int batchTimeGap = 10;
                // Returns 0 if the product code matches none of its known patterns.
                int noOfReadings = getReqNoOfReadings();
                double Voff_Below = 30;
                double Voff_Above = 20;
                double Ioff = 0;
                double Ioff_Above = 0;

                // Index 4 is the T/B letter that getStandardLMFile and getReqNoOfReadings also
                // test, so 'B' selects the "BBI"/"DBI" variants.
                if (refObject.objLittleMasterDevice.getProductCode().Substring(4, 1) == "B")
                {
                    Ioff_Above = 40;
                    Ioff = 60;
                }

                char batchStartCriteria = 'C';
                bool batchMode = false;
                try
                {
                    // The batch starts now and ends five minutes later. Its gap is 10 and its
                    // reading count comes from the product code.
                    refObject.objLittleMasterDevice.setUpBatchConfiguration("lmoperator", "test_batch", currTime, plusHalFMin, batchTimeInterval, batchTimeGap, noOfReadings, batchStartCriteria, batchMode, 1, false);
                }
                catch (System.Exception)
                {
                    MessageBox.Show("Error during batch configuration.", "Error", MessageBoxButtons.OK);
                }
            }
            string result = refObject.objModbus.RampTest();
            // Only the reply ":604C54" counts as started: UserDefinedFunction returns the hex of
            // the reply from byte 2 (after address 60 and function code), zero padded, so it
            // starts with "4C54". Any other reply reports an error and returns.
            if (!result.StartsWith("4C54"))
            {
                MyMessageBox.ShowBox("Error during Ramp test. Try again.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            MyMessageBox.ShowBox("Ramp test started sucessfully.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

        }

        private void btnDownloadData_Click(object sender, EventArgs e)
        {
            // The prompt is pre-filled with "LM", so accepting it unchanged counts as no input.
            InputBoxResult pcbNo = InputBox.Show("PCB ID NO : ", "Download Data From LM", "LM");
            if (pcbNo.ReturnCode == DialogResult.OK)
            {
                if (pcbNo.Text == "" || pcbNo.Text == "LM")
                {
                    MyMessageBox.ShowBox("Insert valid PCB ID NO to download data.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                }
                else
                {
                    // Downloaded data goes into a folder on the share, named by the entered PCB
                    // ID.
                    string dirPath = @"\\server\allusers\RampTest\Downloaded File\" + pcbNo.Text;
                    try
                    {
                        refObject.lmView.downloadStoredBatchFromLM(dirPath);
                    }
                    catch (Exception)
                    {
                        // On a communication failure the view switches offline and returns, so no
                        // comparison is attempted.
                        MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                        refObject.lmView.goOffline();
                        return;

                    }

                    // If the product code matches no pattern, this path is only the standard-file
                    // folder.
                    string stdFilePath = getStandardLMFile();
                    if (!RampTestResult(stdFilePath, dirPath))
                    {
                        MyMessageBox.ShowBox("Ramp test fail.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                    else
                        MyMessageBox.ShowBox("Ramp test sucessful.", "Info", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
            }
        }

        /// <summary>
        /// Loads both files and compares element 1 of their batch data. For 'B' variant product
        /// codes, element 2 is compared as well. Comparison uses exact double equality, index by
        /// index. A length difference or any single mismatch returns false at once.
        /// downloadedLMFile receives the same path that was passed to downloadStoredBatchFromLM.
        /// </summary>
        private bool RampTestResult(string standardLMFile, string downloadedLMFile)
        {
            LittleMasterFileData stdFile_Object = new LittleMasterFileData(standardLMFile);
            LittleMasterFileData downlodedFile_Object = new LittleMasterFileData(downloadedLMFile);
            System.Collections.ArrayList stdFileData = stdFile_Object.getBatchData();
            System.Collections.ArrayList downloadedFileData = downlodedFile_Object.getBatchData();
            double[] stdFile_Voff_Below = (double[])stdFileData[1];
            double[] downloadFile_Voff_Below = (double[])downloadedFileData[1];

            if (stdFile_Voff_Below.Length != downloadFile_Voff_Below.Length)
                return false;
            for (int i = 0; i < stdFile_Voff_Below.Length; i++)
            {
                if (stdFile_Voff_Below[i] != downloadFile_Voff_Below[i])
                    return false;
            }

            // The product code is read from the device again here, not taken from the start
            // handler.
            if (refObject.objLittleMasterDevice.getProductCode().Substring(4, 1) == "B")
            {
                double[] stdFile_Voff_Above = (double[])stdFileData[2];
                double[] downloadFile_Voff_Above = (double[])downloadedFileData[2];

                if (stdFile_Voff_Above.Length != downloadFile_Voff_Above.Length)
                    return false;
                for (int i = 0; i < stdFile_Voff_Above.Length; i++)
                {
                    if (stdFile_Voff_Above[i] != downloadFile_Voff_Above[i])
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// LMDispo files are chosen by the two size digits alone. Other types use five characters
        /// from index 1. 'B' and 'D' at index 3 map to the same file, while 'T' or 'B' at index 4
        /// picks the T or B file. Example: "?16DTI" appends "LM_G16T.lm". The patterns never
        /// overlap, so at most one name is appended.
        /// </summary>
        private string getStandardLMFile()
        {
            string stdFilePath = @"\\server\allusers\RampTest\Standard File\";
            string prod = refObject.objLittleMasterDevice.getProductCode();
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                if (prod.Substring(1, 2) == "04")
                    stdFilePath += "LM_D04.lm";
                if (prod.Substring(1, 2) == "08")
                    stdFilePath += "LM_D08.lm";
                if (prod.Substring(1, 2) == "16")
                    stdFilePath += "LM_D16.lm";
                if (prod.Substring(1, 2) == "32")
                    stdFilePath += "LM_D32.lm";
            }
            else
            {
                if (prod.Substring(1, 5) == "04BTI" || prod.Substring(1, 5) == "04DTI")
                    stdFilePath += "LM_G04T.lm";
                if (prod.Substring(1, 5) == "08BTI" || prod.Substring(1, 5) == "08DTI")
                    stdFilePath += "LM_G08T.lm";
                if (prod.Substring(1, 5) == "16BTI" || prod.Substring(1, 5) == "16DTI")
                    stdFilePath += "LM_G16T.lm";
                if (prod.Substring(1, 5) == "32BTI" || prod.Substring(1, 5) == "32DTI")
                    stdFilePath += "LM_G32T.lm";
                if (prod.Substring(1, 5) == "04BBI" || prod.Substring(1, 5) == "04DBI")
                    stdFilePath += "LM_G04B.lm";
                if (prod.Substring(1, 5) == "08BBI" || prod.Substring(1, 5) == "08DBI")
                    stdFilePath += "LM_G08B.lm";
                if (prod.Substring(1, 5) == "16BBI" || prod.Substring(1, 5) == "16DBI")
                    stdFilePath += "LM_G16B.lm";
                if (prod.Substring(1, 5) == "32BBI" || prod.Substring(1, 5) == "32DBI")
                    stdFilePath += "LM_G32B.lm";
            }
            return stdFilePath;
        }


        /// <summary>
        /// For LMDispo and the T variants, the count is the size digits times 1000. The B variants
        /// get half that. Example: "?32BBI" gives 16000 and "?32BTI" gives 32000. An unmatched code
        /// leaves 0.
        /// </summary>
        private int getReqNoOfReadings()
        {
            string prod = refObject.objLittleMasterDevice.getProductCode();
            int noOfReadings = 0;
            if (Constants.LMDeviceType == Constants.LMType.LMDispo)
            {
                if (prod.Substring(1, 2) == "04")
                    noOfReadings = 4000;
                if (prod.Substring(1, 2) == "08")
                    noOfReadings = 8000;
                if (prod.Substring(1, 2) == "16")
                    noOfReadings = 16000;
                if (prod.Substring(1, 2) == "32")
                    noOfReadings = 32000;
            }
            else
            {
                if (prod.Substring(1, 5) == "04BTI" || prod.Substring(1, 5) == "04DTI")
                    noOfReadings = 4000;
                if (prod.Substring(1, 5) == "08BTI" || prod.Substring(1, 5) == "08DTI")
                    noOfReadings = 8000;
                if (prod.Substring(1, 5) == "16BTI" || prod.Substring(1, 5) == "16DTI")
                    noOfReadings = 16000;
                if (prod.Substring(1, 5) == "32BTI" || prod.Substring(1, 5) == "32DTI")
                    noOfReadings = 32000;
                if (prod.Substring(1, 5) == "04BBI" || prod.Substring(1, 5) == "04DBI")
                    noOfReadings = 2000;
                if (prod.Substring(1, 5) == "08BBI" || prod.Substring(1, 5) == "08DBI")
                    noOfReadings = 4000;
                if (prod.Substring(1, 5) == "16BBI" || prod.Substring(1, 5) == "16DBI")
                    noOfReadings = 8000;
                if (prod.Substring(1, 5) == "32BBI" || prod.Substring(1, 5) == "32DBI")
                    noOfReadings = 16000;
            }
            return noOfReadings;
        }
    }
}
