/*
 * AdoRows.GetList fills each property from the column of the same name.
 */
using System;

namespace com.dalrodor.lmview.ado
{
    /// <summary>One calibration of a unit (lmview_calibration_test_record).</summary>
    public class CalibrationTestRecord
    {
        public int calibration_test_record_id { get; set; }
        public int lmview_test_record_id { get; set; }
        public string calibration_query { get; set; }
        public DateTime calibration_start_time { get; set; }
        /// <summary>
        /// Nullable, so a NULL stop time reads back as null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? calibration_stop_time { get; set; }
        public bool calibration_result { get; set; }
    }
}
