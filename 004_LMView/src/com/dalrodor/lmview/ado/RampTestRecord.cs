/*
 * Filled by AdoRows.GetList from lmview_ramp_test_record. SaveRampTestRecord leaves the four error
 * counts and the result unset, and UpdateRampTestRecord writes them later.
 */
using System;

namespace com.dalrodor.lmview.ado
{
    /// <summary>One ramp test of a unit (lmview_ramp_test_record).</summary>
    public class RampTestRecord
    {
        public int ramp_test_record_id { get; set; }
        public int lmview_test_record_id { get; set; }
        public DateTime ramp_test_start_time { get; set; }
        public DateTime ramp_test_stop_time { get; set; }
        /// <summary>
        /// RampTestRecordADO gives its records and defect reports the filter ramp_test_skip = 0.
        /// </summary>
        public bool ramp_test_skip { get; set; }
        public int error_in_temp_measurement { get; set; }
        public int error_in_RM_measurement { get; set; }
        public int error_in_bettery { get; set; }
        public int error_in_communication { get; set; }
        public bool ramp_test_result { get; set; }
    }
}
