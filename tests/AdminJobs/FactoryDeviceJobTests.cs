using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using LMView.Tests.DeviceJobs;
using LMView.Tests.Factory;
using Xunit;

namespace LMView.Tests.AdminJobs
{
    /// <summary>The hidden Factory menu's device jobs, in LMView started against the device stand-ins.</summary>
    [Collection("DeviceWindow")]
    public class FactoryDeviceJobTests
    {
        private readonly DeviceWindow app;

        public FactoryDeviceJobTests(DeviceWindow app)
        {
            this.app = app;
        }

        /// <summary>Runs a on the UI thread and closes each modal dialog it opens with answer; returns their texts.</summary>
        private string[] Run(Action a, Action<Form> answer)
        {
            bool done = false;
            Exception error = null;
            app.Post(() =>
            {
                try { a(); }
                catch (Exception ex) { error = ex; }
                finally { done = true; }
            });
            var texts = new System.Collections.Generic.List<string>();
            DateTime end = DateTime.Now.AddSeconds(90);
            while (!done)
            {
                Assert.True(DateTime.Now < end, "the job did not end: " + string.Join(" | ", texts));
                Form dialog = app.Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal));
                if (dialog != null)
                {
                    texts.Add(app.Ui(() => AdminUi.TextOf(dialog)));
                    app.Ui(() => answer(dialog));
                }
                Thread.Sleep(200);
            }
            Assert.True(error == null, Convert.ToString(error));
            return texts.ToArray();
        }

        private static void Ok(Form form)
        {
            AdminUi.Answer(form, DialogResult.OK);
        }

        /// <summary>A Fire-MEI'd unit of the product, at the stage, as the job card's selected unit.</summary>
        private static int SelectUnit(FactoryUnits units, JobCardConstants.enumProducts product, JobCardConstants.enumStage stage)
        {
            string serial = FactoryUnits.NewSerial();
            int id = units.Map(serial, product);
            JobCardConstants.SelectedProductCode = FactoryUnits.TypeNumber(product) + " - " + serial;
            JobcardStage.MoveToStage(id, stage);
            return id;
        }

        /// <summary>
        /// Runs body with the job card open (its XML settings read) and its files in a new folder
        /// holding the stage's download folder, as start.sh makes them beside LMView.exe.
        /// </summary>
        private void WithJobCard(string stageFolder, Action body)
        {
            string previous = JobCardConstants.CsvFilePath;
            string folder = Path.Combine(Path.GetTempPath(), "jobcard-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder + stageFolder);
            app.Ui(() => AdminUi.Click(app.Window, "jobCardToolStripMenuItem_Click"));
            LMJobCard_New jobCard = app.WaitFor<LMJobCard_New>();
            JobCardConstants.CsvFilePath = folder;
            try
            {
                body();
            }
            finally
            {
                app.Ui(() => jobCard.Close());
                JobCardConstants.CsvFilePath = previous;
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Time passes on the device: its clock is set that far ahead.</summary>
        private static void AdvanceDeviceClock(string path, TimeSpan by)
        {
            LittleMasterDevice probe = DeviceWindow.Probe(path);
            try
            {
                typeof(LittleMasterDevice).GetMethod("setDeviceRTC", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(probe, new object[] { DateTime.Now + by });
            }
            finally { probe.disconnectDevice(); }
        }

        /// <summary>
        /// A job-card stage form's start, the first device's clock moved past the test batch
        /// (which starts test_starts_after_minutes on and runs for batch), then its download;
        /// returns the last message.
        /// </summary>
        private string StartAndDownload(Form form, string start, string download, TimeSpan batch)
        {
            try
            {
                Run(() => AdminUi.Click(form, start), Ok);
                AdvanceDeviceClock(app.Path1, batch + TimeSpan.FromMinutes(JobCardConstants.test_starts_after_minutes + 1));
                return Run(() => AdminUi.Click(form, download), Ok).Last();
            }
            finally
            {
                app.Ui(() => form.Dispose());
            }
        }

        /// <summary>A key as the keyboard gives it: posted to the focused window, then handled.</summary>
        private void PressKey(Keys key)
        {
            Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
            MethodInfo post = xplatUI.GetMethod("PostMessage", flags, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            app.Ui(() =>
            {
                IntPtr focus = (IntPtr)xplatUI.GetMethod("GetFocus", flags).Invoke(null, null);
                foreach (int message in new[] { 0x0100, 0x0101 }) // WM_KEYDOWN, WM_KEYUP
                    post.Invoke(null, new object[] { focus, Enum.ToObject(msg, message), (IntPtr)key, IntPtr.Zero });
            });
            Thread.Sleep(500);
            app.Ui(() => 0);
        }

        /// <summary>Factory ▸ Ramp Test ▸ Start: the test batch is written to the device and its ramp reply accepted.</summary>
        [Fact]
        public void RampTestWritesTheBatchAndStartsTheRamp()
        {
            app.Connect(app.Path1);
            app.Ui(() => AdminUi.Click(app.Window, "rampTestMenuItem_Click"));
            RampTest form = app.WaitFor<RampTest>();
            try
            {
                string[] texts = Run(() => AdminUi.Click(form, "btnRampTestStart_Click"), Ok);
                Assert.Equal("Ramp test started sucessfully.", texts.Last());
            }
            finally
            {
                app.Ui(() => form.Close());
            }
            LittleMasterDevice probe = DeviceWindow.Probe(app.Path1);
            try
            {
                BatchConfiguration config = probe.getBatchConfiguration();
                Assert.Equal("test_batch", config.getBatchName().Trim());
                Assert.Equal("lmoperator", config.getOperatorName().Trim());
            }
            finally { probe.disconnectDevice(); }
        }

        /// <summary>
        /// JobCard: a Fire-MEI'd unit fails its job card (a defect), passes it, has calibration
        /// passed, its ramp test set on the device and skipped, and its 7-day test skipped: it
        /// reaches FINAL_MEI_INFO with one rework and the stage rows.
        /// </summary>
        [Fact]
        public void JobCardCarriesADeviceToFinalMeiWithADefect()
        {
            app.Connect(app.Path1);
            using (FactoryUnits units = new FactoryUnits())
            {
                int id = SelectUnit(units, JobCardConstants.enumProducts.TempWithoutDisplay, JobCardConstants.enumStage.JOBCARD);
                app.Ui(() => AdminUi.Click(app.Window, "jobCardToolStripMenuItem_Click"));
                LMJobCard_New jobCard = app.WaitFor<LMJobCard_New>();
                try
                {
                    JobcardForm form = app.Ui(() => new JobcardForm());
                    Action<string> fill = battery => app.Ui(() =>
                    {
                        AdminUi.Fill(form, "txtAssemblyCurrent", ((JobCardConstants.AssemblyCurrentMin + JobCardConstants.AssemblyCurrentMax) / 2).ToString(),
                            "txtSleepCurrentDisplayOff", ((JobCardConstants.SleepCurrentDisplayOffMin + JobCardConstants.SleepCurrentDisplayOffMax) / 2).ToString(),
                            "txtBatteryVoltage", battery, "txtVersion", JobCardConstants.VERSION);
                        AdminUi.Field<CheckBox>(form, "chkLedBlinking").Checked = true;
                        AdminUi.Field<CheckBox>(form, "chkAcryfoam").Checked = true;
                    });
                    // A flat battery fails the job card; the defect form records it.
                    fill((JobCardConstants.BatteryVoltageMin - 1).ToString());
                    Run(() =>
                    {
                        System.Collections.Generic.List<string> failures;
                        Assert.False(form.saveJobcardRecord(out failures));
                        JobcardStage.RecordFailure(form, id, JobCardConstants.enumStage.JOBCARD, AdminUi.Field<Label>(form, "lblTrailCount"));
                    }, dialog =>
                    {
                        AdminUi.Field<CheckedListBox>(dialog, "chkboxDefects").SetItemChecked(0, true);
                        AdminUi.Click(dialog, "btnSubmit_Click");
                    });
                    fill(((JobCardConstants.BatteryVoltageMin + JobCardConstants.BatteryVoltageMax) / 2).ToString());
                    app.Ui(() =>
                    {
                        System.Collections.Generic.List<string> failures;
                        Assert.True(form.saveJobcardRecord(out failures), string.Join(", ", failures));
                        form.Dispose();
                    });
                    Assert.Equal((int)JobCardConstants.enumStage.CALIBRATION, Stage(id));

                    // Calibration and the normal batch need a day-long device batch: passed as their download does.
                    JobcardStage.MoveToStage(id, JobCardConstants.enumStage.RAMP_TEST);
                    JobcardRampTest ramp = app.Ui(() => new JobcardRampTest());
                    Run(() => AdminUi.Click(ramp, "btnStartRampTest_Click"), Ok);
                    Assert.Equal(JobCardConstants.enumTestSatatus.NotStarted, new com.dalrodor.lmview.ado.RampTestRecordADO().CheckRampTestRunning(id));
                    // Skip opens the 7-day form, whose skip moves the unit on.
                    Run(() => AdminUi.Click(ramp, "btnRampTestSkip_Click"), dialog =>
                    {
                        if (dialog is Day7Test)
                            ((Day7Test)dialog).skip7DayTest();
                        dialog.Close();
                    });
                    app.Ui(() => ramp.Dispose());
                }
                finally
                {
                    app.Ui(() => jobCard.Close());
                }

                Assert.Equal((int)JobCardConstants.enumStage.FINAL_MEI_INFO, Stage(id));
                Assert.Equal(1, Count("lmview_testing_defects WHERE current_stage = " + (int)JobCardConstants.enumStage.JOBCARD + " AND lmview_test_record_id", id));
                Assert.Equal(2, Count("lmview_jobcard_record WHERE lmview_test_record_id", id));
                Assert.Equal(2, Count("lmview_ramp_test_record WHERE lmview_test_record_id", id));
                Assert.Equal(1, Count("lmview_7day_test_record WHERE day7_test_skip = 1 AND lmview_test_record_id", id));
                Assert.Equal(1, new com.dalrodor.lmview.ado.TestRecordADO().GetTestRecordForTestRecordId(id).rework_number);
            }
        }

        /// <summary>
        /// JobCard ▸ Calibration of a temperature + humidity unit: put in calibration mode, the
        /// device logs its raw RH counts through the five salt chambers over the calibration
        /// hours; the download's fit is written to it as RH offset and scale, and the unit moves
        /// on to the normal batch.
        /// </summary>
        [Fact]
        public void JobCardCalibrationWritesTheHumidityFitOfATemperatureHumidityUnit()
        {
            // The first device: the mode and ramp commands go to the station's device (new modbus()).
            app.Connect(app.Path1);
            using (FactoryUnits units = new FactoryUnits())
                WithJobCard("Calibration", () =>
                {
                    int id = SelectUnit(units, JobCardConstants.enumProducts.TempWithRhAndDisplay, JobCardConstants.enumStage.CALIBRATION);
                    Assert.Equal("Calibration sucessful.", StartAndDownload(app.Ui(() => new CalibrationTest()), "btnStart_Click", "btnDownload_Click",
                        TimeSpan.FromHours(JobCardConstants.CALIBRATION_HOURS)));
                    Assert.Equal((int)JobCardConstants.enumStage.NORMAL_BATCH, Stage(id));
                    // The sensor's 1.00 pF per %RH from 230.00 pF: RH = 0.01 x - 230 (offset x100, scale x1000).
                    LittleMasterDevice probe = DeviceWindow.Probe(app.Path1);
                    try { Assert.Equal(new double[] { 0, 1000, -23000, 10 }, probe.getScaleAndOffset()); }
                    finally { probe.disconnectDevice(); }
                });
        }

        /// <summary>JobCard ▸ Ramp Test: the device's ramp rises by one step a reading, so the download passes.</summary>
        [Fact]
        public void JobCardRampTestPassesOnTheDevicesRamp()
        {
            app.Connect(app.Path1);
            using (FactoryUnits units = new FactoryUnits())
                WithJobCard("RampTest", () =>
                {
                    int id = SelectUnit(units, JobCardConstants.enumProducts.TempWithRhAndDisplay, JobCardConstants.enumStage.RAMP_TEST);
                    Assert.StartsWith("Ramp test sucessful.", StartAndDownload(app.Ui(() => new JobcardRampTest()), "btnStartRampTest_Click", "btnDownloadRampTest_Click",
                        TimeSpan.FromSeconds(JobCardConstants.ramp_interval * JobCardConstants.ramp_noReadings_for_RhWithDisplay)));
                    Assert.Equal((int)JobCardConstants.enumStage.DAY7_TEST, Stage(id));
                    Assert.True(new RampTestRecordADO().GetAllRampTestRecordForBasicTestRecord(id).Last().ramp_test_result);
                });
        }

        /// <summary>Set Final MEI with memory and store interval picked by keyboard (open list, Down, Return) writes its row.</summary>
        [Fact]
        public void SetFinalMeiSavesItsRowAfterAKeyboardPick()
        {
            app.Connect(app.Path1);
            using (FactoryUnits units = new FactoryUnits())
            {
                int id = SelectUnit(units, JobCardConstants.enumProducts.TempWithDisplay, JobCardConstants.enumStage.FINAL_MEI_INFO);
                SetFinalMei form = app.Ui(() =>
                {
                    SetFinalMei shown = new SetFinalMei();
                    shown.Show();
                    return shown;
                });
                try
                {
                    foreach (string list in new[] { "cmbMemory", "cmbStoreInterval" })
                    {
                        app.Ui(() =>
                        {
                            ComboBox combo = AdminUi.Field<ComboBox>(form, list);
                            combo.Focus();
                            combo.DroppedDown = true;
                        });
                        PressKey(Keys.Down);
                        PressKey(Keys.Return);
                    }
                    app.Ui(() => AdminUi.Field<TextBox>(form, "txtWorkOrderNumber").Text = "WO-18");
                    Run(() => AdminUi.Click(form, "btnSetFinalMEI_Click"), Ok);
                }
                finally
                {
                    app.Ui(() => form.Dispose());
                }
                FinalMei row = new FinalMeiADO().GetIdsByTestRecordId(id).Single();
                // Sensor Internal (1), memory 4 (1), interval 1 (1) after the type's first three digits.
                Assert.StartsWith("403111 - ", row.final_serial_number);
                Assert.Equal("WO-18", row.workoder_number);
            }
        }

        /// <summary>
        /// Factory ▸ Ramp Test on two units of model G04BTI: against a standard file from a
        /// differing batch the first one's download fails; copied into the share's Standard File
        /// as the README says, it is the standard the second one's download compares equal with.
        /// </summary>
        [Fact]
        public void FactoryRampTestComparesTheDownloadWithTheModelsStandardFile()
        {
            // The share's stand-in, as start.sh makes it.
            string share = "/server/allusers/RampTest/";
            Directory.CreateDirectory(share + "Downloaded File");
            Directory.CreateDirectory(share + "Standard File");
            string standard = share + "Standard File/LM_G04T.lm";
            string[] pcbs = { "PCB" + Guid.NewGuid().ToString("N").Substring(0, 8), "PCB" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            List<Process> models = new List<Process>();
            try
            {
                string[] paths = { "sim://127.0.0.1:" + global::LMView.Tests.Window.MainWindowTests.StartDevice(models, "G04BTI", "SIMG0001"),
                    "sim://127.0.0.1:" + global::LMView.Tests.Window.MainWindowTests.StartDevice(models, "G04BTI", "SIMG0002") };
                // A standard file from a differing batch: the 99962's own.
                app.Connect(app.Path2);
                app.Run(() => app.Window.downloadStoredBatchFromLM(standard));
                Assert.Equal("Ramp test fail.", RampTestOf(paths[0], pcbs[0]));
                File.Copy(share + "Downloaded File/" + pcbs[0], standard, true);
                Assert.Equal("Ramp test sucessful.", RampTestOf(paths[1], pcbs[1]));
            }
            finally
            {
                foreach (Process model in models)
                    model.Kill();
                foreach (string file in pcbs.Select(pcb => share + "Downloaded File/" + pcb).Concat(new[] { standard }))
                    File.Delete(file);
            }
        }

        /// <summary>
        /// Factory ▸ Ramp Test ▸ Start on the unit at path, its clock past the test batch's start
        /// (five minutes on), then Download Data for the PCB id; returns the last message.
        /// </summary>
        private string RampTestOf(string path, string pcb)
        {
            app.Run(() => app.Window.ConnectToLittleMaster(new ConnectedDeviceInfo { DevicePath = path }));
            app.Ui(() => AdminUi.Click(app.Window, "rampTestMenuItem_Click"));
            RampTest form = app.WaitFor<RampTest>();
            try
            {
                Assert.Equal("Ramp test started sucessfully.", Run(() => AdminUi.Click(form, "btnRampTestStart_Click"), Ok).Last());
                AdvanceDeviceClock(path, TimeSpan.FromMinutes(6));
                return Run(() => AdminUi.Click(form, "btnDownloadData_Click"), dialog =>
                {
                    foreach (TextBox box in AdminUi.All(dialog).OfType<TextBox>())
                        box.Text = pcb;
                    AdminUi.Accept(dialog);
                }).Last();
            }
            finally
            {
                app.Ui(() => form.Close());
            }
        }

        private static int Stage(int id)
        {
            return new com.dalrodor.lmview.ado.TestRecordADO().GetTestRecordForTestRecordId(id).current_stage;
        }

        private static int Count(string tableAndWhere, int id)
        {
            return Convert.ToInt32(AppDatabase.GetInstance().GetDataTable("SELECT COUNT(*) FROM " + tableAndWhere + " = @id", new SortedList { { "@id", id } }).Rows[0][0]);
        }
    }
}
