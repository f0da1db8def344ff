/*
 * Database tests for a unit's path through the job card. They cover mapping a new unit by Fire
 * MEI, saving defects that raise the rework count until the unit is scrapped, the ramp-test status
 * taken from its records, and final serial lookups. Each test makes its units through a
 * FactoryUnits instance, and Dispose deletes their rows afterwards. The tests run in the
 * "Database" collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.dalrodor.lmview.ado;
using Xunit;

namespace LMView.Tests.Factory
{
    [Collection("Database")]
    public class JobCardTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own FactoryUnits and
        /// its rows are removed right after it.
        /// </summary>
        private readonly FactoryUnits units = new FactoryUnits();

        public void Dispose()
        {
            units.Dispose();
        }

        [Fact]
        public void FireMeiMapsANewDeviceThatSubmitThenFinds()
        {
            string serial = FactoryUnits.NewSerial();
            string type = FactoryUnits.TypeNumber(JobCardConstants.enumProducts.TempWithDisplay);
            IdMappingADO objIdMappingADO = new IdMappingADO();
            Assert.False(objIdMappingADO.IsDeviceExists(serial, type));
            // An unknown unit still yields a record object, with an empty final serial rather than
            // null.
            Assert.Equal("", objIdMappingADO.GetDeviceRecord(serial, type).final_serial_number);

            int id = units.Map(serial, JobCardConstants.enumProducts.TempWithDisplay);

            Assert.True(objIdMappingADO.IsDeviceExists(serial, type));
            // The lookup matches on serial and type together; the same serial under another type
            // is not found.
            Assert.False(objIdMappingADO.IsDeviceExists(serial, FactoryUnits.TypeNumber(JobCardConstants.enumProducts.Transit)));
            IdMapping objIdMapping = objIdMappingADO.GetDeviceRecord(serial, type);
            Assert.Equal(id, objIdMapping.lmview_test_record_id);
            Assert.Equal("", objIdMapping.final_serial_number);
            Assert.False(objIdMapping.scrap);
            // The job-card list shows "<type> - <serial>" for units without a final serial.
            Assert.Contains(objIdMappingADO.GetAllIds(), m => m.device_type.ToString() + " - " + m.internal_serial_number == type + " - " + serial);

            // Map leaves the unit at the JOBCARD stage with rework 0.
            TestRecord objTestRecord = new TestRecordADO().GetTestRecordForTestRecordId(id);
            Assert.Equal((int)JobCardConstants.enumStage.JOBCARD, objTestRecord.current_stage);
            Assert.Equal(0, objTestRecord.rework_number);
        }

        /// <summary>LMJobCardDefect's Submit, three times: defects saved, rework counted, scrap at 3.</summary>
        [Fact]
        public void DefectsRaiseReworkAndTheThirdSubmitScrapsTheDevice()
        {
            string serial = FactoryUnits.NewSerial();
            int id = units.Map(serial, JobCardConstants.enumProducts.Transit);
            List<Defect> defects = new DefectADO().GetAllDefects();
            Assert.True(defects.Count > 1);
            // The defect list comes back ordered by defect_id.
            Assert.Equal(defects.Select(d => d.defect_id).OrderBy(d => d), defects.Select(d => d.defect_id));

            TestRecordADO objTestRecordADO = new TestRecordADO();
            IdMappingADO objIdMappingADO = new IdMappingADO();
            // Each pass reads the record again, so its rework_number must equal the number of
            // earlier passes.
            for (int submit = 0; submit < JobCardConstants.REWORK_COUNT; submit++)
            {
                TestRecord objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(id);
                Assert.Equal(submit, objTestRecord.rework_number);
                Assert.True(new TestingDefectsADO().SaveTestingDefects(new TestingDefects
                {
                    defect_id = defects[submit % defects.Count].defect_id, lm_test_record_id = id,
                    rework_number = objTestRecord.rework_number, current_stage = (int)JobCardConstants.enumStage.RAMP_TEST
                }));
                objTestRecord.rework_number++;
                Assert.True(objTestRecordADO.UpdateTestRecord(objTestRecord));
                // Passes 1 and 2 leave rework at 1 and 2 and the unit unscrapped; pass 3 reaches 3
                // and scraps it.
                if (objTestRecord.rework_number >= 3)
                    Assert.True(objIdMappingADO.DeviceScrap(new IdMapping { lmview_test_record_id = id, scrap = true }));
                Assert.Equal(objTestRecord.rework_number >= 3, objIdMappingADO.GetDeviceRecord(serial, FactoryUnits.TypeNumber(JobCardConstants.enumProducts.Transit)).scrap);
            }
            // Scrapping an id with no mapping returns false.
            Assert.False(objIdMappingADO.DeviceScrap(new IdMapping { lmview_test_record_id = -1, scrap = true }));
        }

        [Fact]
        public void RampStatusFollowsTheNewestRecordAndTheUpdateKeepsItsTimes()
        {
            int id = units.Map(FactoryUnits.NewSerial(), JobCardConstants.enumProducts.TempWithoutDisplay);
            RampTestRecordADO objRampTestRecordADO = new RampTestRecordADO();
            // With no ramp records the status is NotPerformed.
            Assert.Equal(JobCardConstants.enumTestSatatus.NotPerformed, objRampTestRecordADO.CheckRampTestRunning(id));

            DateTime now = DateTime.Now;
            // Seconds are truncated so the stored time compares equal when read back below; five
            // minutes ahead, the test has not started.
            DateTime start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second).AddMinutes(5);
            Assert.True(objRampTestRecordADO.SaveRampTestRecord(new RampTestRecord { lmview_test_record_id = id, ramp_test_start_time = start, ramp_test_stop_time = start.AddMinutes(10) }));
            Assert.Equal(JobCardConstants.enumTestSatatus.NotStarted, objRampTestRecordADO.CheckRampTestRunning(id));

            // Started a minute ago and stopping in ten, the newest record reads as Running.
            objRampTestRecordADO.SaveRampTestRecord(new RampTestRecord { lmview_test_record_id = id, ramp_test_start_time = now.AddMinutes(-1), ramp_test_stop_time = now.AddMinutes(10) });
            Assert.Equal(JobCardConstants.enumTestSatatus.Running, objRampTestRecordADO.CheckRampTestRunning(id));

            // Skip: start = stop = now.
            objRampTestRecordADO.SaveRampTestRecord(new RampTestRecord { lmview_test_record_id = id, ramp_test_start_time = now.AddSeconds(-2), ramp_test_stop_time = now.AddSeconds(-2), ramp_test_skip = true });
            // A skipped record whose start and stop have passed reads as Stopped.
            Assert.Equal(JobCardConstants.enumTestSatatus.Stopped, objRampTestRecordADO.CheckRampTestRunning(id));

            // As the ramp download does: counts and result onto the newest row, times left as MinValue.
            List<RampTestRecord> rows = objRampTestRecordADO.GetAllRampTestRecordForBasicTestRecord(id);
            // rows[0] is the first row saved, the one starting at start, as the time checks below
            // show.
            Assert.Equal(3, rows.Count);
            // No times are set here, so they stay DateTime.MinValue, and the update must leave the
            // stored times alone.
            Assert.True(objRampTestRecordADO.UpdateRampTestRecord(new RampTestRecord
            {
                ramp_test_record_id = rows[0].ramp_test_record_id, lmview_test_record_id = id, error_in_temp_measurement = 1,
                error_in_RM_measurement = 2, error_in_bettery = 3, error_in_communication = 4, ramp_test_result = true
            }));
            RampTestRecord updated = objRampTestRecordADO.GetAllRampTestRecordForBasicTestRecord(id)[0];
            Assert.Equal(start, updated.ramp_test_start_time);
            Assert.Equal(start.AddMinutes(10), updated.ramp_test_stop_time);
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { updated.error_in_temp_measurement, updated.error_in_RM_measurement, updated.error_in_bettery, updated.error_in_communication });
            Assert.True(updated.ramp_test_result);
            // That row was saved without skip, so it stays false.
            Assert.False(updated.ramp_test_skip);
        }

        /// <summary>SetFinalMei's save and ChangeFinalMei's lookups by final serial.</summary>
        [Fact]
        public void FinalMeiIsSavedAndFoundByFinalSerial()
        {
            string type = FactoryUnits.TypeNumber(JobCardConstants.enumProducts.TempWithRhAndDisplay);
            int id = units.Map(FactoryUnits.NewSerial(), JobCardConstants.enumProducts.TempWithRhAndDisplay);
            IdMappingADO objIdMappingADO = new IdMappingADO();
            string finalSerial = FactoryUnits.NewSerial();
            // An unknown final serial yields a record with a null internal serial.
            Assert.Null(objIdMappingADO.GetDeviceRecordForFinalSerialNumber(finalSerial, type).internal_serial_number);

            Assert.True(objIdMappingADO.UpdateMeiMappingByFinalSerialNumber(new IdMapping { lmview_test_record_id = id, final_serial_number = finalSerial }));
            Assert.True(objIdMappingADO.IsDeviceExistsForFinalSerialNumber(finalSerial, type));
            Assert.Equal(id, objIdMappingADO.GetDeviceRecordForFinalSerialNumber(finalSerial, type).lmview_test_record_id);
            // Characters 4 to 7 are the serial's counter part, 4512 for "12314512", and the
            // maximum final serial must be at least that.
            Assert.True(objIdMappingADO.GetMaxFinalSerialNumber() >= Convert.ToInt32(finalSerial.Substring(4, 4)));

            FinalMeiADO objFinalMeiADO = new FinalMeiADO();
            DateTime when = new DateTime(2024, 5, 6, 7, 8, 9);
            // Two final MEI rows are saved for one unit; the second leaves out the query and work
            // order.
            Assert.True(objFinalMeiADO.SaveFinalMeiRecord(new FinalMei { lmview_test_record_id = id, final_serial_number = "403123 - " + finalSerial, final_mei_query = "60AB", workoder_number = "WO1", final_mei_datetime = when }));
            objFinalMeiADO.SaveFinalMeiRecord(new FinalMei { lmview_test_record_id = id, final_serial_number = "403211 - " + finalSerial, final_mei_datetime = when.AddDays(1) });
            List<FinalMei> rows = objFinalMeiADO.GetIdsByTestRecordId(id);
            // Both come back in the order they were saved, and the first keeps its time and work
            // order.
            Assert.Equal(new[] { "403123 - " + finalSerial, "403211 - " + finalSerial }, rows.Select(r => r.final_serial_number));
            Assert.Equal(when, rows[0].final_mei_datetime);
            Assert.Equal("WO1", rows[0].workoder_number);
        }
    }
}
