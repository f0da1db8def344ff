/*
 * Checks, for each of the five stages, that the report queries return the rows and column types
 * the report code casts to. Each case creates fresh units through FactoryUnits and writes one
 * passing and one failing stage row at ten in the morning of a random day. It then attaches a
 * defect to the failing unit and, for Ramp and Day7, adds a skipped unit. AddStageRow returns the
 * date and result column names, and the test uses them to read the tables that GetTables fetches
 * for the one-day window starting at that day.
 */
using System;
using System.Data;
using System.Linq;
using com.dalrodor.lmview.ado;
using Xunit;

namespace LMView.Tests.Factory
{
    /// <summary>
    /// Each stage report's tables read as GenerateTestReport reads them: date (DateTime), result
    /// (bool), device_type (string), the defect codes (Int32) and the skipped unit ids.
    /// </summary>
    [Collection("Database")]
    public class ReportTableTests : IDisposable
    {
        /// <summary>
        /// Holds the units this test creates; xUnit makes a new instance per case, so Dispose
        /// releases them after every case.
        /// </summary>
        private readonly FactoryUnits units = new FactoryUnits();
        /// <summary>
        /// Chosen at random per instance, so the one-day query window of GetTables usually holds
        /// only this case's rows; every stage row is dated ten hours after it.
        /// </summary>
        private readonly DateTime day = new DateTime(1995, 1, 1).AddDays(new Random().Next(0, 9000));

        public void Dispose()
        {
            units.Dispose();
        }

        /// <summary>
        /// Maps a fresh serial to the product and returns the id Map gives; the test uses it as the
        /// lmview_test_record_id of the unit's stage rows.
        /// </summary>
        private int Unit(JobCardConstants.enumProducts product)
        {
            return units.Map(FactoryUnits.NewSerial(), product);
        }

        /// <summary>Writes the stage row of one unit (skipped when skip) and returns the columns the report reads.</summary>
        private string[] AddStageRow(string stage, int id, bool result, bool skip)
        {
            // Inside the window day to day plus one that GetTables queries; the defect-table
            // assertion expects exactly this time.
            DateTime at = day.AddHours(10);
            switch (stage)
            {
                case "JobCard":
                    FactoryUnits.Insert("lmview_jobcard_record", "lmview_test_record_id", id, "test_pass_date", at, "test_result", result, "version", "V1.0");
                    return new[] { "test_pass_date", "test_result" };
                case "Calibration":
                    FactoryUnits.Insert("lmview_calibration_test_record", "lmview_test_record_id", id, "calibration_start_time", at, "calibration_result", result);
                    return new[] { "calibration_start_time", "calibration_result" };
                case "NormalBatch":
                    // A normal batch row hangs off a calibration record, so a passing calibration
                    // row is written two hours earlier and its id looked up; index 0 is the fresh
                    // unit's only calibration row.
                    FactoryUnits.Insert("lmview_calibration_test_record", "lmview_test_record_id", id, "calibration_start_time", at.AddHours(-2), "calibration_result", true);
                    int calibrationId = new CalibrationTestRecordADO().GetAllCalibrationTestRecordForBasicTestRecord(id)[0].calibration_test_record_id;
                    FactoryUnits.Insert("lmview_normal_test_after_calibration", "calibration_test_record_id", calibrationId, "normal_batch_start_time", at, "normal_batch_result", result);
                    return new[] { "normal_batch_start_time", "normal_batch_result" };
                case "Ramp":
                    // The ramp row is saved with its times and skip flag, found again by unit id,
                    // and only then given its result through an update.
                    new RampTestRecordADO().SaveRampTestRecord(new RampTestRecord { lmview_test_record_id = id, ramp_test_start_time = at, ramp_test_stop_time = at.AddHours(1), ramp_test_skip = skip });
                    int rampId = new RampTestRecordADO().GetAllRampTestRecordForBasicTestRecord(id)[0].ramp_test_record_id;
                    new RampTestRecordADO().UpdateRampTestRecord(new RampTestRecord { ramp_test_record_id = rampId, ramp_test_result = result });
                    return new[] { "ramp_test_start_time", "ramp_test_result" };
                default:
                    // The 7-day row spans seven days from its start; only the start time falls in
                    // the queried window.
                    FactoryUnits.Insert("lmview_7day_test_record", "lmview_test_record_id", id, "day7_test_start_time", at, "day7_test_stop_time", at.AddDays(7),
                        "day7_test_skip", skip, "day7_result", result);
                    return new[] { "day7_test_start_time", "day7_result" };
            }
        }

        /// <summary>
        /// Returns the stage's record table and defect table, and for Ramp and Day7 a third table
        /// of skipped units, read by the test as indexes 0, 1 and 2.
        /// </summary>
        private DataTable[] GetTables(string stage)
        {
            DateTime start = day, end = day.AddDays(1);
            switch (stage)
            {
                case "JobCard":
                    return new[] { new JobcardTestRecordADO().GetJobCardRecordForMonthAndYear(start, end), new JobcardTestRecordADO().GetJobCardDefectRecords(start, end) };
                case "Calibration":
                    return new[] { new CalibrationTestRecordADO().GetCalibrationRecordForMonthAndYear(start, end), new CalibrationTestRecordADO().GetCalibrationDefectRecords(start, end) };
                case "NormalBatch":
                    return new[] { new NormalBatchRecordADO().GetNormalTestRecordForMonthAndYear(start, end), new NormalBatchRecordADO().GetNormalTestDefectRecords(start, end) };
                case "Ramp":
                    RampTestRecordADO ramp = new RampTestRecordADO();
                    return new[] { ramp.GetRampTestRecordForMonthAndYear(start, end), ramp.GetRampTestDefectRecords(start, end), ramp.GetRampTestSkipedRecords(start, end) };
                default:
                    _7dayTestRecordADO day7 = new _7dayTestRecordADO();
                    return new[] { day7.Get7dayTestRecordForMonthAndYear(start, end), day7.Get7dayTestDefectRecords(start, end), day7.Get7dayTestSkipedRecords(start, end) };
            }
        }

        /// <summary>
        /// The stage name picks the helper branches and the enum value is the stage code stored on
        /// the defects.
        /// </summary>
        [Theory]
        [InlineData("JobCard", JobCardConstants.enumStage.JOBCARD)]
        [InlineData("Calibration", JobCardConstants.enumStage.CALIBRATION)]
        [InlineData("NormalBatch", JobCardConstants.enumStage.NORMAL_BATCH)]
        [InlineData("Ramp", JobCardConstants.enumStage.RAMP_TEST)]
        [InlineData("Day7", JobCardConstants.enumStage.DAY7_TEST)]
        public void StageReportTablesHoldTheColumnsTheReportCasts(string stage, JobCardConstants.enumStage enumStage)
        {
            // Only Ramp and Day7 rows carry a skip flag and have a skipped-units table.
            bool skips = stage == "Ramp" || stage == "Day7";
            // Different products let the two rows be told apart by device_type.
            int passed = Unit(JobCardConstants.enumProducts.TempWithDisplay);
            int failed = Unit(JobCardConstants.enumProducts.Transit);
            string[] fields = AddStageRow(stage, passed, true, false);
            AddStageRow(stage, failed, false, false);
            // Index 1 needs at least two defects in the defect table.
            Defect defect = new DefectADO().GetAllDefects()[1];
            new TestingDefectsADO().SaveTestingDefects(new TestingDefects { lm_test_record_id = failed, defect_id = defect.defect_id, current_stage = (int)enumStage });
            // A defect of another stage stays out of this stage's defect table.
            new TestingDefectsADO().SaveTestingDefects(new TestingDefects { lm_test_record_id = passed, defect_id = defect.defect_id, current_stage = enumStage == JobCardConstants.enumStage.JOBCARD ? 2 : 1 });
            // Stays 0 unless a skipped unit is made; it is assigned inside the call argument
            // below.
            int skipped = 0;
            if (skips)
                AddStageRow(stage, skipped = Unit(JobCardConstants.enumProducts.TempWithRhAndDisplay), false, true);

            DataTable[] tables = GetTables(stage);
            string transit = FactoryUnits.TypeNumber(JobCardConstants.enumProducts.Transit);
            string display = FactoryUnits.TypeNumber(JobCardConstants.enumProducts.TempWithDisplay);

            // Keeps rows whose date falls in the day's month; the skipped unit's row has the same
            // time but is expected to be left out, so two rows remain.
            DataRow[] records = tables[0].Rows.Cast<DataRow>().Where(dr => ((DateTime)dr[fields[0]]).Month == day.Month).ToArray();
            Assert.Equal(2, records.Length);
            // The string and bool casts throw if the query returns other column types.
            Assert.Single(records, dr => (string)dr["device_type"] == display && (bool)dr[fields[1]]);
            Assert.Single(records, dr => (string)dr["device_type"] == transit && !(bool)dr[fields[1]]);

            // Only the failing unit's defect is expected, since the passing unit's defect carries
            // another stage code.
            DataRow found = Assert.Single(tables[1].Rows.Cast<DataRow>());
            Assert.Equal(day.AddHours(10), (DateTime)found[fields[0]]);
            Assert.Equal(transit, (string)found["device_type"]);
            // The defect id is read under its table-qualified column name, and all defect codes as
            // Int32.
            Assert.Equal(defect.defect_id, (Int32)found["lmview_defects.defect_id"]);
            Assert.Equal(defect.defect_catecory_code, (Int32)found["defect_catecory_code"]);
            Assert.Equal(defect.defect_injection_stage_code, (Int32)found["defect_injection_stage_code"]);

            if (skips)
            {
                DataRow skip = Assert.Single(tables[2].Rows.Cast<DataRow>());
                // The skipped unit comes back under the qualified id column; device_type goes
                // through Convert.ToString, so any type with matching text passes.
                Assert.Equal(skipped, (Int32)skip["lmview_id_mapping.lmview_test_record_id"]);
                Assert.Equal(FactoryUnits.TypeNumber(JobCardConstants.enumProducts.TempWithRhAndDisplay), Convert.ToString(skip["device_type"]));
            }
        }

        [Fact]
        public void FiscalYearStartsInApril()
        {
            // GetYear must give the year the current fiscal year began: in February that is the
            // previous calendar year, from April on the current one.
            DateTime start = new DateTime(ReportFunctions.GetYear(), 4, 1);
            Assert.InRange(DateTime.Now, start, start.AddYears(1));
        }
    }
}
