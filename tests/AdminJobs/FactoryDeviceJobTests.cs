using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.dalrodor.lmview;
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
                string serial = FactoryUnits.NewSerial();
                int id = units.Map(serial, JobCardConstants.enumProducts.TempWithoutDisplay);
                app.Ui(() => AdminUi.Click(app.Window, "jobCardToolStripMenuItem_Click"));
                LMJobCard_New jobCard = app.WaitFor<LMJobCard_New>();
                JobCardConstants.SelectedProductCode = FactoryUnits.TypeNumber(JobCardConstants.enumProducts.TempWithoutDisplay) + " - " + serial;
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
