/*
 * Holds one row of lmview_7day_test_record as typed properties, one per column, for the reader in
 * _7dayTestRecordADO.
 */
using System;

namespace com.dalrodor.lmview.ado
{
    /// <summary>One 7-day test of a unit (lmview_7day_test_record).</summary>
    public class _7dayTestRecord
    {
        public int day7_test_record_id { get; set; }
        public int lmview_test_record_id { get; set; }
        public DateTime day7_test_start_time { get; set; }
        public DateTime day7_test_stop_time { get; set; }
        /// <summary>
        /// A true value keeps the row out of the report records and defects, and lists it among the
        /// skipped rows.
        /// </summary>
        public bool day7_test_skip { get; set; }
        public int error_in_temp_measurement { get; set; }
        public int error_in_RM_measurement { get; set; }
        public int error_in_bettery { get; set; }
        public int error_in_communication { get; set; }
        public bool day7_result { get; set; }
        /// <summary>
        /// Nullable, so a row with no stored voltage keeps null instead of reading as 0.
        /// </summary>
        public double? bettery_voltage_after_day7_test { get; set; }
    }
}
