/*
 * Serves the 7-day stage: record lists go through AdoRows, and the three report queries all go
 * through one StageReport bound to this stage's table, date column and skip filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Reads lmview_7day_test_record and the 7-day test report tables.</summary>
    public class _7dayTestRecordADO
    {
        private readonly StageReport objStageReport = new StageReport("lmview_7day_test_record stage", "day7_test_start_time", "stage.day7_test_skip = 0", JobCardConstants.enumStage.DAY7_TEST);

        public List<_7dayTestRecord> GetAllday7TestRecordForBasicTestRecord(int lmview_test_record_id)
        {
            return AdoRows.GetForTestRecord<_7dayTestRecord>("lmview_7day_test_record", "day7_test_record_id", lmview_test_record_id);
        }

        public DataTable Get7dayTestRecordForMonthAndYear(DateTime start, DateTime end)
        {
            return objStageReport.GetRecords(start, end);
        }

        public DataTable Get7dayTestDefectRecords(DateTime start, DateTime end)
        {
            // Each defect is dated by the unit's earliest non-skipped 7-day start time, not by
            // when the defect was saved.
            return objStageReport.GetDefects(start, end);
        }

        public DataTable Get7dayTestSkipedRecords(DateTime start, DateTime end)
        {
            // Selects rows with day7_test_skip = 1, the exact complement of the filter used for
            // records and defects.
            return objStageReport.GetSkipped("day7_test_skip", start, end);
        }
    }
}
