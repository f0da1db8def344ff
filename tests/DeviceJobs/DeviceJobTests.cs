/*
 * Each test drives one device job of the main window through the DeviceWindow fixture shared by
 * the collection. It connects to one or more device paths, starts the job's handler, and answers
 * the message boxes the job raises through a callback that maps a box's text to a DialogResult. It
 * then checks the outcome in one of three places: a separate probe connection to the device, the
 * window's controls, or a downloaded file. Every probe is disconnected in a finally block, so the
 * connection is closed even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Manometers;
using Xunit;

namespace LMView.Tests.DeviceJobs
{
    /// <summary>
    /// The device jobs of the main window, each run through its own handler against the stand-ins
    /// as a user with the device activities runs them; the result is checked on the stand-in, in
    /// the window or in the downloaded file.
    /// </summary>
    [Collection("DeviceWindow")]
    public class DeviceJobTests
    {
        /// <summary>
        /// Shared by the tests of the DeviceWindow collection, so the connected device and the
        /// window's state carry over from one test to the next; tests that open forms close them
        /// and wait for idle before ending.
        /// </summary>
        private readonly DeviceWindow app;

        public DeviceJobTests(DeviceWindow app)
        {
            this.app = app;
        }

        [Fact]
        public void ConnectShowsSerialAndRunningBatch()
        {
            // Connect returns the texts of the message boxes raised while connecting; the device
            // at Path2 holds a running batch named SIMBATCH01.
            List<string> boxes = app.Connect(app.Path2);
            Assert.Contains(boxes, t => t.Contains("Batch SIMBATCH01 is Running"));
            // The status text is "Active: " followed by the serial that the window's own device
            // object reports, read on the UI thread.
            Assert.Equal("Active: " + app.Ui(() => app.Window.littleMasterMain.littleMasterDevice.getSerialNumber()), app.Status());
            // The serial is searched in the text of every control under the window, at any depth,
            // rather than in one named control.
            Assert.Contains("SIM00002", app.Ui(() => string.Join(" ", DeviceWindow.All(app.Window).Select(c => c.Text))));
        }

        [Fact]
        public void CurrentDataShowsTheStandInsValues()
        {
            app.Connect(app.Path1);
            // The pause gives the panel time to read the device before its values are compared
            // with a second read made through the probe.
            Thread.Sleep(1000);
            double[] device;
            LittleMasterDevice probe = DeviceWindow.Probe(app.Path1);
            // getCurrentData returns temperature at index 0 and humidity at index 1, as the checks
            // below use them.
            try { device = probe.getCurrentData(); }
            finally { probe.disconnectDevice(); }
            CurrentDataPanel panel = app.Ui(() => app.Window.littleMasterMain.currentDataPanel);
            Assert.NotNull(panel);
            Thermometer temperature = DeviceWindow.Field<Thermometer>(panel, "thermometer");
            Thermometer humidity = DeviceWindow.Field<Thermometer>(panel, "humidity");
            // The two reads are taken at different moments, so a tolerance of 0.2 for temperature
            // and 0.5 for humidity absorbs the drift between them.
            Assert.InRange(app.Ui(() => temperature.Value), device[0] - 0.2, device[0] + 0.2);
            Assert.InRange(app.Ui(() => humidity.Value), device[1] - 0.5, device[1] + 0.5);
        }
    
        /// <summary>Picks a start in ten minutes through the setup form's date picker; returns it.</summary>
        private DateTime PickStart(SetupBatchOnLM setup)
        {
            DateTime start = DateTime.Now.AddMinutes(10);
            // This drops the sub-second part, for example 10:15:42.735 becomes 10:15:42.000.
            // Without it the exact start-time equality checked after reading the device back could
            // not hold.
            start = start.AddTicks(-(start.Ticks % TimeSpan.TicksPerSecond));
            // The click is posted rather than run, because it opens a modal picker that blocks the
            // UI thread until answered; posting leaves the test thread free to find and answer it.
            app.Post(() => DeviceWindow.Field<Button>(setup, "btnStartDateTime").PerformClick());
            Form picker = null;
            // Polls at most 100 times, sleeping 100 ms after each miss in the loop's iterator, so
            // the picker has about 10 seconds to appear.
            for (int i = 0; i < 100 && picker == null; i++, Thread.Sleep(100))
                picker = app.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "SelectDateTime" && f.Visible));
            Assert.NotNull(picker);
            app.Ui(() =>
            {
                DeviceWindow.All(picker).OfType<DateTimePicker>().Single().Value = start;
                DeviceWindow.All(picker).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            // Returns only after the setup form is found again, once the picker has closed.
            app.WaitFor<SetupBatchOnLM>();
            return start;
        }

        [Fact]
        public void SetupWritesBatchAndAlarmsToTheDevice()
        {
            app.Connect(app.Path1);
            app.Click("setupBatchButton_Click");
            SetupAlarmOnLM alarms = app.WaitFor<SetupAlarmOnLM>();
            app.Ui(() =>
            {
                // The first temperature alarm row gets a set point of 12.5, which is checked on
                // the device at the end.
                object row = ((System.Collections.IList)DeviceWindow.Field<object>(alarms, "tempAlarmRows"))[0];
                DeviceWindow.Field<TextBox>(row, "txtSetPoint").Text = "12.5";
            });
            // Next opens the batch setup form modally, so it is posted for the same reason as the
            // picker click.
            app.Post(() => DeviceWindow.All(alarms).OfType<Button>().First(b => b.Text == "Next >").PerformClick());
            SetupBatchOnLM setup = app.WaitFor<SetupBatchOnLM>();
            // Edit on a running batch: stop it, then the fields open.
            List<string> boxes = app.Run(() => DeviceWindow.Field<Button>(setup, "cmdEdit").PerformClick(),
                text => text.Contains("Will You Like To") ? DialogResult.Abort : text.Contains("?") ? DialogResult.Yes : DialogResult.OK);
            // In the answer callback, the "Will You Like To" box is answered Abort, other
            // questions Yes, and anything else OK.
            Assert.Contains(boxes, t => t.Contains("Batch is Running"));
            // The 3 s interval this dual-sensor unit allows; then a start in ten minutes, picked
            // as the user picks it (the stop follows it), and the names.
            app.Ui(() =>
            {
                // The interval is set as hours, minutes and seconds of 0:00:03; the device then
                // reports an interval of 3.
                DeviceWindow.Field<NumericUpDown>(setup, "secNumUpDown").Value = 3;
                DeviceWindow.Field<NumericUpDown>(setup, "minNumUpDown").Value = 0;
                DeviceWindow.Field<NumericUpDown>(setup, "hourNumUpDown").Value = 0;
            });
            DateTime start = PickStart(setup);
            app.Ui(() =>
            {
                DeviceWindow.Field<TextBox>(setup, "txtBoxID").Text = "TESTOP01";
                DeviceWindow.Field<TextBox>(setup, "txtBoxBatchName").Text = "TESTBAT01";
            });
            boxes = app.Run(() => DeviceWindow.Field<Button>(setup, "cmdConfigureBatch").PerformClick(),
                text => text.Contains("?") ? DialogResult.Yes : DialogResult.OK);
            Assert.Contains(boxes, t => t.Contains("Batch is Configured Successfully."));
            // The form is closed and the window allowed to go idle before the probe connects to
            // the same device.
            app.Ui(() => setup.Close());
            app.WaitIdle();

            LittleMasterDevice probe = DeviceWindow.Probe(app.Path1);
            try
            {
                BatchConfiguration config = probe.getBatchConfiguration();
                Assert.Equal("TESTBAT01", config.getBatchName().Trim());
                Assert.Equal("TESTOP01", config.getOperatorName().Trim());
                Assert.Equal(start, new DateTime(config.getStartTime()));
                Assert.Equal(3, config.getInterval());
                Assert.Equal(12.5, config.getlstTempAlarmConfig()[0].getSetPoint());
                // The RH alarms were left untouched, yet the device still holds four of them.
                Assert.Equal(4, config.getlstRHAlarmConfig().Count);
            }
            finally { probe.disconnectDevice(); }
        }

        /// <summary>
        /// Setup Multiple: the alarms and the batch typed once go to each device of the session,
        /// the next one picked from the remaining devices after each configure.
        /// </summary>
        [Fact]
        public void SetupMultipleWritesTheBatchToEachDeviceOfTheSession()
        {
            // Both devices are connected into one session, so the multiple setup has a remaining
            // device to offer.
            app.Connect(app.Path4, app.Path5);
            app.Click("setupBatchMultipleDeviceButton_Click");
            SetupAlarmOnLM alarms = app.WaitFor<SetupAlarmOnLM>();
            // Temperature alarms 30 (high) and 10 (low), RH 80: the stand-ins hold 35/15 and 70.
            app.Ui(() =>
            {
                System.Collections.IList temperature = DeviceWindow.Field<System.Collections.IList>(alarms, "tempAlarmRows");
                // Row 0 takes the high temperature alarm and row 1 the low; the first RH row takes
                // 80.
                DeviceWindow.Field<TextBox>(temperature[0], "txtSetPoint").Text = "30";
                DeviceWindow.Field<TextBox>(temperature[1], "txtSetPoint").Text = "10";
                DeviceWindow.Field<TextBox>(DeviceWindow.Field<System.Collections.IList>(alarms, "rhAlarmRows")[0], "txtSetPoint").Text = "80";
            });
            app.Post(() => DeviceWindow.All(alarms).OfType<Button>().First(b => b.Text == "Next >").PerformClick());
            SetupBatchOnLM setup = app.WaitFor<SetupBatchOnLM>();
            // One callback serves every configure and edit below, with the same mapping as in the
            // single-device setup.
            Func<string, DialogResult> answer = text => text.Contains("Will You Like To") ? DialogResult.Abort : text.Contains("?") ? DialogResult.Yes : DialogResult.OK;
            app.Run(() => DeviceWindow.Field<Button>(setup, "cmdEdit").PerformClick(), answer);
            DateTime start = PickStart(setup);
            app.Ui(() =>
            {
                DeviceWindow.Field<TextBox>(setup, "txtBoxID").Text = "MULTOP01";
                DeviceWindow.Field<TextBox>(setup, "txtBoxBatchName").Text = "MULTBAT01";
            });
            // The first configure writes the current device and offers the rest; the second
            // writes the device picked and ends the setup.
            List<string> picked = new List<string>();
            // Called for forms raised during Run; forms other than the device picker are ignored.
            // The picker's offered paths are recorded, and the first is chosen and confirmed.
            Action<Form> pick = form =>
            {
                UI.SelectDeviceForBatch picker = form as UI.SelectDeviceForBatch;
                if (picker == null)
                    return;
                ListBox devices = DeviceWindow.Field<ListBox>(picker, "lstDevices");
                picked.AddRange(devices.Items.Cast<ConnectedDeviceInfo>().Select(d => d.DevicePath));
                devices.SelectedIndex = 0;
                DeviceWindow.Field<Button>(picker, "btnOK").PerformClick();
            };
            List<string> boxes = app.Run(() => DeviceWindow.Field<Button>(setup, "cmdConfigureBatch").PerformClick(), answer, pick);
            // After the first configure writes Path4, the only device offered is Path5.
            Assert.Equal(new[] { app.Path5 }, picked);
            // The second configure writes Path5, and its boxes are appended so the final success
            // message can be found in either run.
            boxes.AddRange(app.Run(() => DeviceWindow.Field<Button>(setup, "cmdConfigureBatch").PerformClick(), answer, pick));
            Assert.Contains(boxes, t => t.Contains("All Devices Configured Successfully"));
            app.WaitIdle();

            foreach (string path in new[] { app.Path4, app.Path5 })
            {
                LittleMasterDevice probe = DeviceWindow.Probe(path);
                try
                {
                    Assert.Equal("MULTBAT01", probe.getBatchConfiguration().getBatchName().Trim());
                    Assert.Equal("MULTOP01", probe.getBatchConfiguration().getOperatorName().Trim());
                    Assert.Equal(start, new DateTime(probe.getBatchConfiguration().getStartTime()));
                    // Only the first two temperature alarms are compared: the high and low set
                    // above.
                    Assert.Equal(new[] { 30.0, 10.0 }, probe.getBatchConfiguration().getlstTempAlarmConfig().Take(2).Select(a => a.getSetPoint()));
                    Assert.Equal(80, probe.getBatchConfiguration().getlstRHAlarmConfig()[0].getSetPoint());
                }
                finally { probe.disconnectDevice(); }
            }
        }

        [Fact]
        public void StopBatchEndsTheRunningBatch()
        {
            app.Connect(app.Path3);
            // Click returns the box texts it collected; the stop confirmation is a question, so it
            // is answered Yes.
            List<string> boxes = app.Click("stopBatchButton_Click", text => text.Contains("?") ? DialogResult.Yes : DialogResult.OK);
            Assert.Contains(boxes, t => t.Contains("Sure You Want to Stop the batch?"));
            LittleMasterDevice probe = DeviceWindow.Probe(app.Path3);
            try
            {
                // A stop time within the last minute shows the stop was written to the device by
                // this test.
                Assert.InRange(new DateTime(probe.getBatchConfiguration().getStopTime()), DateTime.Now.AddMinutes(-1), DateTime.Now);
            }
            finally { probe.disconnectDevice(); }
            // After the stop, the window disables its stop button.
            Assert.False(app.Ui(() => DeviceWindow.Field<ToolStripItem>(app.Window, "stopBatchButton").Enabled));
        }

        /// <summary>The download a job card makes, after the menu's download dialog was opened and closed.</summary>
        [Fact]
        public void DownloadGivesAFileWithTheDevicesReadings()
        {
            app.Connect(app.Path2);
            // The menu's download dialog is opened and closed first; the download itself is then
            // called directly with a chosen file name.
            app.Click("downloadStoredBatchFromLMButton_Click");
            UI.MultiDeviceDownloadForm dialog = app.WaitFor<UI.MultiDeviceDownloadForm>();
            app.Ui(() => dialog.Close());
            app.WaitIdle();
            // A unique temporary name keeps runs apart; the file is deleted in the finally block.
            string file = Path.Combine(Path.GetTempPath(), "LM_" + Guid.NewGuid().ToString("N") + ".lm");
            try
            {
                app.Run(() => app.Window.downloadStoredBatchFromLM(file));
                LMDevice device = Assert.Single(new LittleMasterFileData(file).getLMDevices());
                Assert.Equal("SIM00002", device.SerialNumber);
                Assert.Equal("SIMBATCH01", device.BatchConfiguration.getBatchName().Trim());
                // Started an hour before the stand-in came up, one reading a minute.
                Assert.InRange(device.BatchData[0].Length, 61, 70);
                Assert.All(device.BatchData[0], t => Assert.InRange(t, 18.0, 26.0));
                // Consecutive timestamps are exactly one minute apart, matching the logging
                // interval.
                Assert.Equal(device.BatchDateTime[0].AddMinutes(1), device.BatchDateTime[1]);
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// The single-file download of several devices merges their files and writes the device
        /// count into the header: the merged file must still pass the MD5 check that opening it
        /// makes, and read back with both devices.
        /// </summary>
        [Fact]
        public void MergedDownloadOfTwoDevicesOpens()
        {
            string dir = Path.Combine(Path.GetTempPath(), "LMmerge_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                List<string> files = new List<string>();
                foreach (string path in new[] { app.Path2, app.Path3 })
                {
                    app.Connect(path);
                    // files.Count is read before the add, so the files are named 0.lm and then
                    // 1.lm; the lambda reads the entry just added.
                    files.Add(Path.Combine(dir, files.Count + ".lm"));
                    app.Run(() => app.Window.downloadStoredBatchFromLM(files[files.Count - 1]));
                }
                string merged = Path.Combine(dir, "merged.lm");
                // The private static merge is invoked by reflection with the two files in
                // connection order.
                typeof(UI.MultiDeviceDownloadForm).GetMethod("MergeLmFiles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { files, merged });
                LittleMasterFile file = new LittleMasterFile(merged, "r");
                try { Assert.True(file.checkMD5()); }
                finally { file.close(); }
                // The merged file reads back with its devices in the same order as the files were
                // merged.
                Assert.Equal(new[] { "SIM00002", "SIM00003" }, new LittleMasterFileData(merged).getLMDevices().Select(d => d.SerialNumber));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void CalibrationRefusesAWrongPassword()
        {
            app.Connect(app.Path2);
            app.Click("calibrateLMButton_Click");
            CalibrationPassword form = app.WaitFor<CalibrationPassword>();
            app.Ui(() => DeviceWindow.Field<TextBox>(form, "txtPassword").Text = "wrong");
            List<string> boxes = app.Run(() => DeviceWindow.Field<Button>(form, "btnOK").PerformClick());
            // A wrong password raises exactly one box and nothing else.
            Assert.Equal(new[] { "Invalid password." }, boxes);
            // The calibration panel stays hidden, so no calibration fields become reachable.
            Assert.False(app.Ui(() => DeviceWindow.Field<Panel>(form, "pnlCalibration").Visible));
            app.Ui(() => form.Close());
            app.WaitIdle();
        }

        [Fact]
        public void GoOfflineReleasesTheDeviceAndRescans()
        {
            app.Connect(app.Path2);
            app.Click("goOfflineButton_Click", null);
            Assert.True(Constants.OFFLINE);
            // Going offline triggers a rescan, and the status then reports the devices it found.
            Assert.Equal("5 device(s) found", app.Status());
        }
    }
}
