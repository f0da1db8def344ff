/*
 * Tests the job-card helpers and stage forms against database units that FactoryUnits creates and
 * disposes for each test. mapSelected maps a new serial as a product and sets
 * JobCardConstants.SelectedProductCode, which the forms then work on. The results are read back
 * through the record ADO classes. Tests that change static JobCardConstants values save them first
 * and restore them in finally, so later tests see the original limits, parts and paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using LMView.Tests.Factory;
using Xunit;

namespace LMView.Tests.DeviceDialogs
{
    /// <summary>
    /// The job-card stage forms and helpers on a unit made as Fire MEI makes it.
    /// </summary>
    [Collection("Database")]
    public class FactoryFormTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own units, and Dispose
        /// removes them.
        /// </summary>
        private readonly FactoryUnits units = new FactoryUnits();

        public void Dispose()
        {
            units.Dispose();
        }

        /// <summary>
        /// Makes a new serial, maps it as the given product and makes it the selected unit as
        /// "&lt;type number&gt; - &lt;serial&gt;". It returns the mapping's id, which the tests use
        /// to read the unit's records.
        /// </summary>
        private int mapSelected(JobCardConstants.enumProducts product, out string serial)
        {
            serial = FactoryUnits.NewSerial();
            int id = units.Map(serial, product);
            JobCardConstants.SelectedProductCode = FactoryUnits.TypeNumber(product) + " - " + serial;
            return id;
        }

        /// <summary>
        /// Searches all nested controls. Indexing [0] throws if no control has that name.
        /// </summary>
        private static T find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void FinalMeiQueryAndCodePartsAsTheJobCardUsesThem()
        {
            string[] parts = { JobCardConstants.MeiPart1, JobCardConstants.MeiPart2, JobCardConstants.MeiPart3 };
            try
            {
                JobCardConstants.MeiPart1 = ":6044000000152A";
                JobCardConstants.MeiPart2 = "56312E30";
                JobCardConstants.MeiPart3 = "";
                // Each character becomes its two-digit ASCII hex, for example '4' to "34" and '0'
                // to "30", so "403111" gives "343033313131".
                string code = CommonFunctions.ConvertStringToAsciiString("403111");
                Assert.Equal("343033313131", code);
                // The expected string is part 1, the code, part 2, then the serial's ASCII hex
                // "3035323430303432". Part 3 is empty, so nothing follows.
                Assert.Equal(":6044000000152A34303331313156312E303035323430303432", CommonFunctions.CreateFinalMEI(code, "05240042"));
                // ToByteArray skips the leading ':' and reads hex pairs, so ":604400" gives 60 44
                // 00.
                Assert.Equal(new byte[] { 0x60, 0x44, 0x00 }, CommonFunctions.ToByteArray(":604400"));
            }
            finally
            {
                JobCardConstants.MeiPart1 = parts[0];
                JobCardConstants.MeiPart2 = parts[1];
                JobCardConstants.MeiPart3 = parts[2];
            }

            // The product code is the text after " - ". "05240042" splits into week "05", year
            // "24" and store id "0042".
            Assert.Equal(JobCardConstants.enumProducts.TempWithRhAndDisplay, CommonFunctions.GetDeviceTypeFrom("3 - 05240042"));
            string storeId = CommonFunctions.GetProductCodeFromStoreId("3 - 05240042");
            Assert.Equal("05240042", storeId);
            Assert.Equal("05", CommonFunctions.GetWeekFromProductCode(storeId));
            Assert.Equal("24", CommonFunctions.GetYearFromProductCode(storeId));
            Assert.Equal("0042", CommonFunctions.GetStoreIdFromProductCode(storeId));
            // For 42, the serial ends with the current two-digit year and "0042". Only its length
            // of 8 is checked for the first two characters.
            string serial = CommonFunctions.CreateSerialNumber(42);
            Assert.Equal(8, serial.Length);
            Assert.EndsWith(DateTime.Now.ToString("yy") + "0042", serial);
        }

        [Fact]
        public void DownloadVersionsAreFoundInTheJobCardFolder()
        {
            string previous = JobCardConstants.CsvFilePath;
            // The folder path ends with a separator because the helpers and this test join it
            // directly with "RampTest/…".
            string folder = Path.Combine(Path.GetTempPath(), "csv-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder + "RampTest");
            JobCardConstants.CsvFilePath = folder;
            try
            {
                Assert.False(CommonFunctions.isAvailable("3 - 05240042", "RampTest", "lm"));
                File.WriteAllText(folder + "RampTest/3 - 05240042.lm", "");
                File.WriteAllText(folder + "RampTest/3 - 05240042_2.lm", "");
                // A different unit's version-7 file must not count. The maximum for this unit
                // comes from the "_2" file, and the file without a suffix also counts as
                // available.
                File.WriteAllText(folder + "RampTest/3 - 05240099_7.lm", "");
                Assert.True(CommonFunctions.isAvailable("3 - 05240042", "RampTest", "lm"));
                Assert.Equal(2, CommonFunctions.getMaxVersion("3 - 05240042", "RampTest", "lm"));
                // Day7Test has no folder, so nothing is found there.
                Assert.False(CommonFunctions.isAvailable("3 - 05240042", "Day7Test", "lm"));
            }
            finally
            {
                JobCardConstants.CsvFilePath = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ScrapDeviceMarksTheUnitScrapped()
        {
            string serial;
            int id = mapSelected(JobCardConstants.enumProducts.Transit, out serial);
            CommonFunctions.ScrapDevice(id);
            Assert.True(new IdMappingADO().GetDeviceRecord(serial, FactoryUnits.TypeNumber(JobCardConstants.enumProducts.Transit)).scrap);
        }

        [Fact]
        public void JobcardStageJudgesTheLimitsAndPassMovesToCalibration()
        {
            double[] limits = { JobCardConstants.AssemblyCurrentMin, JobCardConstants.AssemblyCurrentMax, JobCardConstants.SleepCurrentDisplayOnMin,
                JobCardConstants.SleepCurrentDisplayOnMax, JobCardConstants.SleepCurrentDisplayOffMin, JobCardConstants.SleepCurrentDisplayOffMax,
                JobCardConstants.BatteryVoltageMin, JobCardConstants.BatteryVoltageMax };
            string version = JobCardConstants.VERSION;
            try
            {
                // Only the display-on sleep current of 70 falls outside its limits (10 to 60). The
                // values 2.5, 5 and 3.6 are within theirs, and the version matches.
                JobCardConstants.AssemblyCurrentMin = 1; JobCardConstants.AssemblyCurrentMax = 5;
                JobCardConstants.SleepCurrentDisplayOnMin = 10; JobCardConstants.SleepCurrentDisplayOnMax = 60;
                JobCardConstants.SleepCurrentDisplayOffMin = 1; JobCardConstants.SleepCurrentDisplayOffMax = 20;
                JobCardConstants.BatteryVoltageMin = 3.0; JobCardConstants.BatteryVoltageMax = 3.7;
                JobCardConstants.VERSION = "V1.0";
                string serial;
                int id = mapSelected(JobCardConstants.enumProducts.TempWithDisplay, out serial);
                List<string> failures;
                using (JobcardForm form = new JobcardForm())
                {
                    find<TextBox>(form, "txtAssemblyCurrent").Text = "2.5";
                    find<TextBox>(form, "txtSleepCurrentDisplayOn").Text = "70";
                    find<TextBox>(form, "txtSleepCurrentDisplayOff").Text = "5";
                    find<TextBox>(form, "txtBatteryVoltage").Text = "3.6";
                    find<TextBox>(form, "txtVersion").Text = "V1.0";
                    find<CheckBox>(form, "chkLedBlinking").Checked = true;
                    find<CheckBox>(form, "chkAcryfoam").Checked = true;
                    find<CheckBox>(form, "chkDisplay").Checked = true;

                    // The failed save reports exactly one failure and leaves the unit at the
                    // JOBCARD stage.
                    Assert.False(form.saveJobcardRecord(out failures));
                    Assert.Single(failures);
                    Assert.Equal((int)JobCardConstants.enumStage.JOBCARD, new TestRecordADO().GetTestRecordForTestRecordId(id).current_stage);

                    // 30 is within 10 to 60, so this save passes and moves the unit to
                    // CALIBRATION.
                    find<TextBox>(form, "txtSleepCurrentDisplayOn").Text = "30";
                    Assert.True(form.saveJobcardRecord(out failures));
                }
                Assert.Equal((int)JobCardConstants.enumStage.CALIBRATION, new TestRecordADO().GetTestRecordForTestRecordId(id).current_stage);
                List<JobcardTestRecord> rows = new JobcardTestRecordADO().GetBasicTestRecord(id);
                // Both attempts are stored, the failed one first, and the second row holds the
                // corrected value.
                Assert.Equal(new[] { false, true }, rows.Select(r => r.test_result));
                Assert.Equal(30, rows[1].sleep_current_display_on);
                Assert.Equal("V1.0", rows[1].version);
            }
            finally
            {
                JobCardConstants.AssemblyCurrentMin = limits[0]; JobCardConstants.AssemblyCurrentMax = limits[1];
                JobCardConstants.SleepCurrentDisplayOnMin = limits[2]; JobCardConstants.SleepCurrentDisplayOnMax = limits[3];
                JobCardConstants.SleepCurrentDisplayOffMin = limits[4]; JobCardConstants.SleepCurrentDisplayOffMax = limits[5];
                JobCardConstants.BatteryVoltageMin = limits[6]; JobCardConstants.BatteryVoltageMax = limits[7];
                JobCardConstants.VERSION = version;
            }
        }

        [Fact]
        public void Day7SkipIsRecordedAndMovesToFinalMei()
        {
            string serial;
            int id = mapSelected(JobCardConstants.enumProducts.TempWithoutDisplay, out serial);
            using (Day7Test form = new Day7Test())
                form.skip7DayTest();

            // Single requires that the skip saved exactly one 7-day row. A skipped test has equal
            // start and stop times.
            _7dayTestRecord row = new _7dayTestRecordADO().GetAllday7TestRecordForBasicTestRecord(id).Single();
            Assert.True(row.day7_test_skip);
            Assert.Equal(row.day7_test_start_time, row.day7_test_stop_time);
            Assert.Equal((int)JobCardConstants.enumStage.FINAL_MEI_INFO, new TestRecordADO().GetTestRecordForTestRecordId(id).current_stage);
        }

        [Fact]
        public void CertificateShowsTheUnitsSerialsAndCalibration()
        {
            string serial;
            int id = mapSelected(JobCardConstants.enumProducts.TempWithRhAndDisplay, out serial);
            // The final serial keeps the serial's characters from index 4 on, behind "0124". For
            // example, "05240042" becomes "01240042".
            IdMapping objIdMapping = new IdMapping { lmview_test_record_id = id, final_serial_number = "0124" + serial.Substring(4) };
            new IdMappingADO().UpdateMeiMappingByFinalSerialNumber(objIdMapping);
            // The certificate must show the calibration row's query after "Pass" and two spaces.
            FactoryUnits.Insert("lmview_calibration_test_record", "lmview_test_record_id", id, "calibration_start_time", DateTime.Now,
                "calibration_result", true, "calibration_query", "scale 1.02; offset -3");

            using (CalibrationCertificate form = new CalibrationCertificate(JobCardConstants.SelectedProductCode, "403311"))
            {
                string text = find<TextBox>(form, "txtCertificate").Text;
                Assert.Contains(serial, text);
                Assert.Contains(objIdMapping.final_serial_number, text);
                Assert.Contains("403311", text);
                Assert.Contains("Pass  scale 1.02; offset -3", text);
            }
        }
    }
}
