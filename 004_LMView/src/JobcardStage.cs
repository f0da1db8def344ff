using com.dalrodor.lmview.ado;
using System;
using System.Data;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// What the job-card stage forms (JobcardForm, CalibrationTest, Day7Test) share with
    /// JobcardRampTest: the unit of JobCardConstants.SelectedProductCode, stage moves, the defect
    /// and rework handling of a failed stage, the test batch and its download.
    /// </summary>
    internal static class JobcardStage
    {
        /// <summary>
        /// The id_mapping row of "device type number - WWYYCCCC" in SelectedProductCode.
        /// </summary>
        public static IdMapping GetSelectedDevice()
        {
            String[] productDetails = JobCardConstants.SelectedProductCode.Split(JobCardConstants.cSeprator);
            return new IdMappingADO().GetDeviceRecord(productDetails[1].Trim(), productDetails[0].Trim());
        }

        /// <summary>
        /// GetSelectedDevice, with the code and the rework count shown on the labels.
        /// </summary>
        public static IdMapping LoadSelectedDevice(Label lblDeviceId, Label lblTrailCount)
        {
            lblDeviceId.Text = JobCardConstants.SelectedProductCode;
            IdMapping objIdMapping = GetSelectedDevice();
            lblTrailCount.Text = new TestRecordADO().GetTestRecordForTestRecordId(objIdMapping.lmview_test_record_id).rework_number.ToString();
            return objIdMapping;
        }

        public static void MoveToStage(int lmview_test_record_id, JobCardConstants.enumStage stage)
        {
            TestRecordADO objTestRecordADO = new TestRecordADO();
            TestRecord objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(lmview_test_record_id);
            objTestRecord.current_stage = (int)stage;
            objTestRecordADO.UpdateTestRecord(objTestRecord);
        }

        /// <summary>
        /// A failed stage: the defect entry, one more rework on the label, and at REWORK_COUNT the
        /// unit is scrapped and the form's controls are switched off.
        /// </summary>
        public static void RecordFailure(Form form, int lmview_test_record_id, JobCardConstants.enumStage stage, Label lblTrailCount)
        {
            LMJobCardDefect frm = new LMJobCardDefect(lmview_test_record_id, stage);
            frm.ShowDialog();

            int reworkNumber = Convert.ToInt32(lblTrailCount.Text) + 1;
            lblTrailCount.Text = reworkNumber.ToString();
            if (reworkNumber >= JobCardConstants.REWORK_COUNT)
            {
                CommonFunctions.ScrapDevice(lmview_test_record_id);
                foreach (Control control in form.Controls)
                    control.Enabled = false;
            }
        }

        /// <summary>
        /// The connected device, or null after the "not connected" message.
        /// </summary>
        public static LittleMasterDevice GetConnectedDevice()
        {
            if (!CommonFunctions.CheckDeviceIsConnected() || CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice == null)
            {
                MessageBox.Show("Error : C0005\nError Communicating With Device.");
                return null;
            }
            return CurrentFomInstance.GetLmView().littleMasterMain.littleMasterDevice;
        }

        /// <summary>
        /// Sets a test batch of count readings every interval seconds, starting
        /// test_starts_after_minutes from now, as the ramp test does. False after the error
        /// message when the device refuses it.
        /// </summary>
        public static bool StartTestBatch(LittleMasterDevice device, int interval, int count, char unit, bool displayPermenantOn, out DateTime start, out DateTime stop)
        {
            DateTime now = DateTime.Now;
            start = now.AddMinutes(JobCardConstants.test_starts_after_minutes);
            stop = start.AddSeconds((double)interval * (count - 1));
            try
            {
                device.setUpBatchConfiguration("lmoperator", "test_batch", now.Ticks, start.Ticks, stop.Ticks,
                    interval, count, unit, displayPermenantOn, 1, false);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Error during batch configuration.", "Error", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Readings in count intervals of the given length: hours * 3600 / interval + 1.
        /// </summary>
        public static int ReadingCount(double hours, int interval)
        {
            return (int)(hours * 3600 / interval) + 1;
        }

        /// <summary>
        /// The state of a test by the clock, as RampTestRecordADO.CheckRampTestRunning.
        /// </summary>
        public static JobCardConstants.enumTestSatatus GetStatus(bool performed, DateTime start, DateTime stop)
        {
            DateTime now = DateTime.Now;
            if (!performed)
                return JobCardConstants.enumTestSatatus.NotPerformed;
            if (now < start)
                return JobCardConstants.enumTestSatatus.NotStarted;
            if (now <= stop)
                return JobCardConstants.enumTestSatatus.Running;
            return JobCardConstants.enumTestSatatus.Stopped;
        }

        /// <summary>
        /// Downloads the device's batch to CsvFilePath + purpose\label[_n].lm, as the ramp test
        /// names its files, and returns its readings (column 0 the time); null when the download
        /// fails.
        /// </summary>
        public static DataTable DownloadTestFile(string purpose, string label, out string downloadedLMFile)
        {
            string file = label;
            if (CommonFunctions.isAvailable(file, purpose, "lm"))
                file = file + "_" + (CommonFunctions.getMaxVersion(file, purpose, "lm") + 1);
            downloadedLMFile = JobCardConstants.CsvFilePath + purpose + @"\" + file + ".lm";
            try
            {
                CurrentFomInstance.GetLmView().downloadStoredBatchFromLM(downloadedLMFile);
                return CurrentFomInstance.GetLmView().GetLmData(downloadedLMFile);
            }
            catch (Exception)
            {
                // downloadStoredBatchFromLM has told the user and gone offline.
                return null;
            }
        }

        /// <summary>
        /// True when the file holds readings and each is within the limits: column 1 temperature,
        /// column 2 (when there) RH.
        /// </summary>
        public static bool ReadingsWithin(DataTable dataTable, double lowTemp, double highTemp, double lowRH, double highRH)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
                return false;
            foreach (DataRow row in dataTable.Rows)
            {
                double temp = Convert.ToDouble(row[1]);
                if (temp < lowTemp || temp > highTemp)
                    return false;
                if (dataTable.Columns.Count > 2)
                {
                    double rh = Convert.ToDouble(row[2]);
                    if (rh < lowRH || rh > highRH)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The device line every stage form shows: id, type and rework count labels.
        /// </summary>
        public static void AddDeviceHeader(Form form, out Label lblDeviceId, out Label lblDeviceType, out Label lblTrailCount)
        {
            FormLayout.AddLabel(form, "Device :", 12, 12);
            lblDeviceId = FormLayout.AddLabel(form, "", 110, 12);
            FormLayout.AddLabel(form, "Device type :", 12, 36);
            lblDeviceType = FormLayout.AddLabel(form, "", 110, 36);
            FormLayout.AddLabel(form, "Rework count :", 12, 60);
            lblTrailCount = FormLayout.AddLabel(form, "0", 110, 60);
        }
    }
}
