/*
 * Tests the job-card file that JobCardFile keeps under the static JobCardFolder, and the limits
 * that AcceptanceFile reads from text. The first test points the folder at a fresh temporary
 * directory and writes every section through one instance. It then reads the sections back through
 * a second instance for the same name. It restores the folder and deletes the directory in
 * finally, even when an assert fails. The second test parses a CRLF copy of the limits and checks
 * values that sit on or inside their bounds.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace LMView.Tests.DeviceDialogs
{
    /// <summary>
    /// The file-based job card: its card file and its acceptance limits.
    /// </summary>
    [Collection("DeviceDialogs")]
    public class FileJobCardTests
    {
        /// <summary>
        /// Ranges are written as low,high and counts as a single maximum; the second test picks
        /// values at these edges, such as 3.7 as the top of BV_BEFORE_SWITCH_PRESSED.
        /// </summary>
        private const string Acceptance = "# limits\nPCBID_CODE=LMA, LMB\nBV_BEFORE_SWITCH_PRESSED=3.0,3.7\nBV_AFTER_SWITCH_PRESSED=2.9,3.7\n"
            + "BV_DIFF_AFTER_BEFORE_SWITCH_PRESSED=0,0.2\nBV_BEFORE_INSERT_IN_LM=3.0,3.7\nCURRENT_OF_LM=1,5\nBV_DIFF_AFTER_BEFORE_DEVICE_TEST=0,0.2\n"
            + "MAX_ERROR_IN_TEMPERATURE_MEASUREMENT=0\nMAX_ERROR_IN_RH_MEASUREMENT=1\nMAX_ERROR_IN_BATTERY=0\nMAX_ERROR_IN_LRC=2\n";

        [Fact]
        public void CardKeepsWhatJobCardWroteAcrossReopening()
        {
            // JobCardFolder is static and shared by the whole collection, so it is saved here and
            // put back in finally.
            string previous = JobCardFile.JobCardFolder;
            // The trailing separator matters because the card path is built by plain
            // concatenation, folder + name + ".jc", as the File.Exists check below shows.
            string folder = Path.Combine(Path.GetTempPath(), "jc-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            JobCardFile.JobCardFolder = folder;
            try
            {
                // A rework card: JobCard names it "<PCB ID>\n<version>".
                JobCardFile card = new JobCardFile("LMA-123\n1");
                // A card that has never been written reports no ramp test and empty error data.
                Assert.False(card.isRampTestStarted());
                Assert.Equal("", card.getErrorData());
                // The three voltages come back as before-switch-pressed, after, and
                // before-insert-in-LM, so 3.6 and 3.55 are the first and third.
                card.writeBatteryVoltageData("T7", "3.6", "3.5", "3.55");
                card.writeCurrentOfLMData("2.5");
                card.writeRampTest();
                card.writeRampTestData(new ArrayList { new double[] { 20.5, 21 }, new double[] { 55, 56 } });
                card.WriteRampTestErrorData("0", "1", "2", "3");
                card.updateErrorData("true");

                // A second instance with the same name must find everything written above, so the
                // values have to come from the file and not from the first object.
                JobCardFile reopened = new JobCardFile("LMA-123\n1");
                Assert.Equal("T7", reopened.getThermistorCalibrationFileNo());
                Assert.Equal("3.6", reopened.getBVBeforeSwitchPressed());
                Assert.Equal("3.55", reopened.getBVBeforeInsertInLM());
                Assert.Equal("2.5", reopened.getCurrentOfLMData());
                Assert.True(reopened.isRampTestStarted());
                Assert.True(reopened.isRampTestDownloaded());
                // The 7-day flag stays false because nothing wrote a 7-day section.
                Assert.False(reopened.is7DayTestStarted());
                Assert.Equal("1", reopened.getErrorInRHMeasurement_RampTest());
                Assert.Equal("3", reopened.getErrorInLRC_RampTest());
                Assert.Equal("true", reopened.getErrorData());
                Assert.False(reopened.isSerialNoInserted());
                // The newline from the rework name stays in the file name.
                Assert.True(File.Exists(folder + "LMA-123\n1.jc"));
            }
            finally
            {
                JobCardFile.JobCardFolder = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AcceptanceFileGivesCodesAndPassesValuesWithinItsLimits()
        {
            // The limits are given CRLF line endings, so the parser must accept Windows line
            // breaks.
            AcceptanceFile acceptanceFile = new AcceptanceFile(Acceptance.Replace("\n", "\r\n"));
            // The codes are split on commas and the space before LMB is dropped.
            Assert.Equal(new ArrayList { "LMA", "LMB" }, acceptanceFile.getPCBIDCode());
            Assert.True(acceptanceFile.isValid_BVBeforeSwitchPressed(3.7));
            // 3.6 - 3.5 is about 0.1, inside the 0 to 0.2 range.
            Assert.True(acceptanceFile.isValid_BVDiffAfterBeforeSwitchPressed(3.6, 3.5));
            // 1 is the lower bound of CURRENT_OF_LM, so bounds count as valid.
            Assert.True(acceptanceFile.isValid_CurrentOfLM(1));
            Assert.True(acceptanceFile.isValid_BVDiffAfterBeforeDeviceTest(3.55, 3.45));
            Assert.True(acceptanceFile.isValid_NoOfErrorInRHMeasurement("1"));
            // The counts arrive as strings; "2" equals MAX_ERROR_IN_LRC and still passes.
            Assert.True(acceptanceFile.isValid_NoOfErrorInLRC("2"));
            // A missing limit is refused when the file is read, not when a value is checked.
            Assert.Throws<FormatException>(() => new AcceptanceFile(Acceptance.Replace("CURRENT_OF_LM=1,5\n", "")));
        }
    }
}
