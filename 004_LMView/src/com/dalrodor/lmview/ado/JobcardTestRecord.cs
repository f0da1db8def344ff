/*
 * Filled by AdoRows.GetList by column name. The nullable fields read back as null when their
 * column holds NULL. test_pass_date and test_result fall back to DateTime.MinValue and false
 * instead.
 */
using System;

namespace com.dalrodor.lmview.ado
{
    /// <summary>One job-card check of a unit (lmview_jobcard_record).</summary>
    public class JobcardTestRecord
    {
        public int id { get; set; }
        public int lmview_test_record_id { get; set; }
        public double? assembly_current { get; set; }
        public double? sleep_current_display_on { get; set; }
        public double? sleep_current_display_off { get; set; }
        public double? bettery_voltage { get; set; }
        public bool? led_blinking { get; set; }
        public bool? acryfoam_put_on_the_pcb { get; set; }
        public bool? display { get; set; }
        public string version { get; set; }
        public string qc_person { get; set; }
        public string remark { get; set; }
        public DateTime test_pass_date { get; set; }
        public bool test_result { get; set; }
    }
}
