/*
 * Each ramp test row is written in two steps. SaveRampTestRecord inserts the time window and the
 * skip flag. UpdateRampTestRecord later fills the error counts and the result for a
 * ramp_test_record_id, which the insert does not return; GetAllRampTestRecordForBasicTestRecord
 * can read it back. CheckRampTestRunning judges only the last row of that same list against the
 * clock. The three report methods pass their date range to one StageReport.
 */
using System;
using System.Collections.Generic;
using System.Data;
using com.dalrodor.databaseutil;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Data access for lmview_ramp_test_record and the ramp test report tables.</summary>
    public class RampTestRecordADO
    {
        /// <summary>
        /// The filter uses the alias stage from the table text, so the two must change together.
        /// GetRampTestSkipedRecords names the skip column instead.
        /// </summary>
        private readonly StageReport objStageReport = new StageReport("lmview_ramp_test_record stage", "ramp_test_start_time", "stage.ramp_test_skip = 0", JobCardConstants.enumStage.RAMP_TEST);

        /// <summary>
        /// The state of the unit's newest ramp test by the clock: NotPerformed without any,
        /// NotStarted before its start, Running until its stop, Stopped after it.
        /// </summary>
        public JobCardConstants.enumTestSatatus CheckRampTestRunning(int lmview_test_record_id)
        {
            List<RampTestRecord> objList = GetAllRampTestRecordForBasicTestRecord(lmview_test_record_id);
            if (objList.Count == 0)
                return JobCardConstants.enumTestSatatus.NotPerformed;

            // The list is sorted by ramp_test_record_id, so the last entry is the row with the
            // highest id. The skip flag is not checked, so a skipped newest test is judged by its
            // window too.
            RampTestRecord objNewest = objList[objList.Count - 1];
            DateTime now = DateTime.Now;
            // For a test from 10:00 to 12:00, this returns NotStarted at 09:59 and Running at
            // 10:00. It is still Running at exactly 12:00, because the stop bound is inclusive,
            // and Stopped at 12:01.
            if (now < objNewest.ramp_test_start_time)
                return JobCardConstants.enumTestSatatus.NotStarted;
            if (now <= objNewest.ramp_test_stop_time)
                return JobCardConstants.enumTestSatatus.Running;
            return JobCardConstants.enumTestSatatus.Stopped;
        }

        /// <summary>A new ramp test (or skip); error counts and result start at 0.</summary>
        public bool SaveRampTestRecord(RampTestRecord objRampTestRecord)
        {
            Database database = AppDatabase.GetInstance();
            // ramp_test_record_id, the error columns and the result are left out, so the database
            // supplies them.
            string strSQLText = "INSERT INTO lmview_ramp_test_record(lmview_test_record_id, ramp_test_start_time, ramp_test_stop_time, ramp_test_skip) "
                                + "VALUES(@lmview_test_record_id, @ramp_test_start_time, @ramp_test_stop_time, @ramp_test_skip);";
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@lmview_test_record_id", objRampTestRecord.lmview_test_record_id,
                "@ramp_test_start_time", objRampTestRecord.ramp_test_start_time, "@ramp_test_stop_time", objRampTestRecord.ramp_test_stop_time,
                "@ramp_test_skip", objRampTestRecord.ramp_test_skip)) > 0;
        }

        /// <summary>Sets only the error counts and the result of ramp_test_record_id.</summary>
        public bool UpdateRampTestRecord(RampTestRecord objRampTestRecord)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "UPDATE lmview_ramp_test_record SET error_in_temp_measurement = @error_in_temp_measurement, error_in_RM_measurement = @error_in_RM_measurement, "
                                + "error_in_bettery = @error_in_bettery, error_in_communication = @error_in_communication, ramp_test_result = @ramp_test_result "
                                + "WHERE ramp_test_record_id = @ramp_test_record_id;";
            // Matches on ramp_test_record_id alone, so the object must carry the id of a stored
            // row; a new RampTestRecord has 0.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@error_in_temp_measurement", objRampTestRecord.error_in_temp_measurement,
                "@error_in_RM_measurement", objRampTestRecord.error_in_RM_measurement, "@error_in_bettery", objRampTestRecord.error_in_bettery,
                "@error_in_communication", objRampTestRecord.error_in_communication, "@ramp_test_result", objRampTestRecord.ramp_test_result,
                "@ramp_test_record_id", objRampTestRecord.ramp_test_record_id)) > 0;
        }

        public List<RampTestRecord> GetAllRampTestRecordForBasicTestRecord(int lmview_test_record_id)
        {
            return AdoRows.GetForTestRecord<RampTestRecord>("lmview_ramp_test_record", "ramp_test_record_id", lmview_test_record_id);
        }

        public DataTable GetRampTestRecordForMonthAndYear(DateTime start, DateTime end)
        {
            return objStageReport.GetRecords(start, end);
        }

        public DataTable GetRampTestDefectRecords(DateTime start, DateTime end)
        {
            return objStageReport.GetDefects(start, end);
        }

        public DataTable GetRampTestSkipedRecords(DateTime start, DateTime end)
        {
            return objStageReport.GetSkipped("ramp_test_skip", start, end);
        }
    }
}
