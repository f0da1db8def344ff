/*
 * Writes a two-device logger file with LmFileWriter and reads it back through LittleMasterFileData
 * and LittleMasterFile. The tests check each device's readings, tag and alarms, the file-level
 * values, and that one flipped byte makes the MD5 check fail. Each test writes to its own temp
 * path, which Dispose deletes afterwards, and TwoDevices builds the input both tests write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LMView.Tests.Model
{
    /// <summary>
    /// Tests in the Database collection do not run in parallel with each other under xUnit, and
    /// this class shares that collection with the other database-backed tests.
    /// </summary>
    [Collection("Database")]
    public class BatchFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own file name from a
        /// fresh GUID and never reads another test's output.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "model_" + Guid.NewGuid().ToString("N") + ".lm");

        /// <summary>
        /// Deletes the test's file if the test got as far as writing it; a test that failed before
        /// writing leaves nothing to remove.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Builds a temperature-and-humidity device with one tag and four alarms, and a
        /// temperature-only device with one alarm. Readings are stored as hundredths, so 2534 reads
        /// back as 25.34. The first device leaves fields such as its serial and product code unset,
        /// so they keep TestDevice's initial values, and the read-back test checks those values.
        /// </summary>
        internal static TestDevice[] TwoDevices()
        {
            TestDevice rh = new TestDevice
            {
                Temps = new short[] { 2534, 2600, 2712 },
                Hums = new short[] { 4550, 4600, 4700 },
                TagAfter = 1,
                TagByte = 0xA1,
                TagTime = new DateTime(2024, 3, 15, 10, 1, 30),
                TagTemp = 2550,
                TagHum = 4620,
            };
            // Each alarm is (slot, type, set point). Slots 0 and 1 come back as the temperature
            // alarms and slots 4 and 5 as the humidity alarms, in that order.
            rh.Alarms.Add(Tuple.Create(0, (short)0, 30.5));
            rh.Alarms.Add(Tuple.Create(1, (short)1, 2.0));
            rh.Alarms.Add(Tuple.Create(4, (short)0, 80.0));
            rh.Alarms.Add(Tuple.Create(5, (short)1, 20.0));
            // Sensors 'T' and Unit 'F' set this device apart from the first device's read-back 'B'
            // and 'C', and its humidity row is all zeros.
            TestDevice t = new TestDevice
            {
                ProductCode = "99962",
                Serial = "LM000002",
                Sensors = 'T',
                Unit = 'F',
                Operator = "OPERATOR2",
                Temps = new short[] { 500, 450, 400 },
                Hums = new short[] { 0, 0, 0 },
            };
            t.Alarms.Add(Tuple.Create(0, (short)0, 8.0));
            return new[] { rh, t };
        }

        [Fact]
        public void TwoDeviceFileReadsBack()
        {
            LmFileWriter.Write(path, TwoDevices());

            LittleMasterFileData data = new LittleMasterFileData(path);
            List<LMDevice> devices = data.getLMDevices();

            Assert.Equal(2, devices.Count);
            // Devices come back in the order they were written.
            LMDevice rh = devices[0], t = devices[1];
            Assert.Equal("LM000001", rh.SerialNumber);
            Assert.Equal("411040", rh.ProductCode);
            Assert.Equal('B', rh.SupportedSensors);
            Assert.Equal("OPERATOR1", rh.BatchConfiguration.getOperatorName());
            Assert.Equal('C', rh.BatchConfiguration.getUnit());
            Assert.Equal(new[] { 25.34, 26.0, 27.12 }, rh.BatchData[0]);
            Assert.Equal(new[] { 45.5, 46.0, 47.0 }, rh.BatchData[1]);
            // Three readings one minute apart from 10:00 give 10:00, 10:01 and 10:02, and the
            // tag's 10:01:30 falls between the second and third.
            DateTime start = new DateTime(2024, 3, 15, 10, 0, 0);
            Assert.Equal(new[] { start, start.AddMinutes(1), start.AddMinutes(2) }, rh.BatchDateTime);

            TaggedData tag = Assert.Single(rh.TaggedData);
            Assert.Equal("A1", tag.TagName);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 1, 30), tag.TagTime);
            // TagTemp 2550 and TagHum 4620 scale by the same hundredths as the readings.
            Assert.Equal(25.5, tag.TagTempValue);
            Assert.Equal(46.2, tag.TagHumValue);

            List<AlarmConfiguration> tempAlarms = rh.BatchConfiguration.getlstTempAlarmConfig();
            Assert.Equal(0, tempAlarms[0].getAlarmType());
            Assert.Equal(30.5, tempAlarms[0].getSetPoint());
            // The alarm tuples give no delay, so the 1 h 5 min checked here is what the write path
            // supplies for them.
            Assert.Equal(1, tempAlarms[0].getAlarmDelayHR());
            Assert.Equal(5, tempAlarms[0].getAlarmDelayMN());
            Assert.Equal(1, tempAlarms[1].getAlarmType());
            Assert.Equal(2.0, tempAlarms[1].getSetPoint());
            Assert.Equal(80.0, rh.BatchConfiguration.getlstRHAlarmConfig()[0].getSetPoint());
            Assert.Equal(20.0, rh.BatchConfiguration.getlstRHAlarmConfig()[1].getSetPoint());

            Assert.Equal("LM000002", t.SerialNumber);
            Assert.Equal("99962", t.ProductCode);
            Assert.Equal('F', t.BatchConfiguration.getUnit());
            Assert.Equal(new[] { 5.0, 4.5, 4.0 }, t.BatchData[0]);
            Assert.Empty(t.TaggedData);
            Assert.Equal(8.0, t.BatchConfiguration.getlstTempAlarmConfig()[0].getSetPoint());

            // File-level values are the last device's; the stop time is its last reading.
            Assert.Equal("99962", data.getProductCode());
            Assert.Equal('F', data.getUnit());
            // ToFileMs turns the last device's final reading, 10:02, into the file's own time
            // value, so the stop time is compared in that form rather than as a DateTime.
            Assert.Equal(LmFileWriter.ToFileMs(start.AddMinutes(2)), data.getStopTime());
            // Index 1 of the file-level batch data holds the last device's temperature series:
            // 500, 450 and 400 scaled to 5.0, 4.5 and 4.0.
            Assert.Equal(new[] { 5.0, 4.5, 4.0 }, (double[])data.getBatchData()[1]);

            // A file that is missing after one was read: the error is shown, and nothing escapes.
            string shown = Audit.AuditTestHelper.DismissingMessageBoxes(() => new LittleMasterFileData(path + ".missing"));
            // The helper returns the text of the message boxes it dismissed, so the exception's
            // type name must appear in what the user would have seen.
            Assert.Contains("FileNotFoundException", shown);
        }

        [Fact]
        public void ChangedByteFailsMD5Check()
        {
            LmFileWriter.Write(path, TwoDevices());
            // The file LmFileWriter has just written must pass its own MD5 check first. Otherwise
            // the later failure would prove nothing.
            LittleMasterFile file = new LittleMasterFile(path, "r");
            Assert.True(file.checkMD5());
            // Closed before the bytes are rewritten, so no open handle is left on the file.
            file.close();

            byte[] bytes = File.ReadAllBytes(path);
            // XOR with 1 flips the lowest bit of one byte, so the content no longer matches what
            // the stored digest was computed over.
            bytes[0x400 + 5] ^= 0x01;
            File.WriteAllBytes(path, bytes);
            file = new LittleMasterFile(path, "r");
            Assert.False(file.checkMD5());
            file.close();
        }
    }
}
