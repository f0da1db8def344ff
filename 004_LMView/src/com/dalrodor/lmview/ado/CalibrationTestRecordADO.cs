/*
 * Reads for one unit go through AdoRows by lmview_test_record_id. Both date-range reports are
 * passed to one StageReport set up for the calibration stage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Reads lmview_calibration_test_record and the calibration report tables.</summary>
    public class CalibrationTestRecordADO
    {
        /// <summary>
        /// stage is the table alias, calibration_start_time is the date column handed over, and the
        /// filter 1 = 1 lets every row through.
        /// </summary>
        private readonly StageReport objStageReport = new StageReport("lmview_calibration_test_record stage", "calibration_start_time", "1 = 1", JobCardConstants.enumStage.CALIBRATION);

        public List<CalibrationTestRecord> GetAllCalibrationTestRecordForBasicTestRecord(int lmview_test_record_id)
        {
            // Rows come back in calibration_test_record_id order.
            return AdoRows.GetForTestRecord<CalibrationTestRecord>("lmview_calibration_test_record", "calibration_test_record_id", lmview_test_record_id);
        }

        public DataTable GetCalibrationRecordForMonthAndYear(DateTime start, DateTime end)
        {
            return objStageReport.GetRecords(start, end);
        }

        public DataTable GetCalibrationDefectRecords(DateTime start, DateTime end)
        {
            return objStageReport.GetDefects(start, end);
        }
    }
}
