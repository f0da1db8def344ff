/*
 * Reads for one unit go through AdoRows.GetForTestRecord in id order. Both date-range reports
 * share one StageReport set up for the job-card stage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Reads lmview_jobcard_record and the job-card (PCB) report tables.</summary>
    public class JobcardTestRecordADO
    {
        /// <summary>
        /// The filter 1 = 1 lets every row through. test_pass_date is the date column handed to
        /// StageReport, and stage is the table alias.
        /// </summary>
        private readonly StageReport objStageReport = new StageReport("lmview_jobcard_record stage", "test_pass_date", "1 = 1", JobCardConstants.enumStage.JOBCARD);

        public List<JobcardTestRecord> GetBasicTestRecord(int lmview_test_record_id)
        {
            return AdoRows.GetForTestRecord<JobcardTestRecord>("lmview_jobcard_record", "id", lmview_test_record_id);
        }

        public DataTable GetJobCardRecordForMonthAndYear(DateTime start, DateTime end)
        {
            return objStageReport.GetRecords(start, end);
        }

        public DataTable GetJobCardDefectRecords(DateTime start, DateTime end)
        {
            return objStageReport.GetDefects(start, end);
        }
    }
}
