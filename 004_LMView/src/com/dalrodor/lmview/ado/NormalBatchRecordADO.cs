/*
 * Both report methods pass their start and end unchanged to one StageReport for the normal batch
 * stage.
 */
using System;
using System.Data;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>
    /// The normal batch report tables. A normal batch row reaches its unit through its
    /// calibration row.
    /// </summary>
    public class NormalBatchRecordADO
    {
        /// <summary>
        /// The derived table joins each normal batch row to its calibration row to get
        /// lmview_test_record_id. A normal batch row whose calibration row is missing drops out of
        /// the inner join.
        /// </summary>
        private readonly StageReport objStageReport = new StageReport(
            "(SELECT lmview_normal_test_after_calibration.*, lmview_calibration_test_record.lmview_test_record_id FROM lmview_normal_test_after_calibration "
            + "INNER JOIN lmview_calibration_test_record ON lmview_calibration_test_record.calibration_test_record_id = lmview_normal_test_after_calibration.calibration_test_record_id) stage",
            "normal_batch_start_time", "1 = 1", JobCardConstants.enumStage.NORMAL_BATCH);

        public DataTable GetNormalTestRecordForMonthAndYear(DateTime start, DateTime end)
        {
            return objStageReport.GetRecords(start, end);
        }

        public DataTable GetNormalTestDefectRecords(DateTime start, DateTime end)
        {
            return objStageReport.GetDefects(start, end);
        }
    }
}
