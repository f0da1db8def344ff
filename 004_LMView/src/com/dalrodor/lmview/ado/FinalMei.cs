using System;

namespace com.dalrodor.lmview.ado
{
    /// <summary>One final MEI written to a unit (lmview_final_mei).</summary>
    public class FinalMei
    {
        public int lmview_test_record_id { get; set; }
        public string final_serial_number { get; set; }
        public string final_mei_query { get; set; }
        public string workoder_number { get; set; }
        public DateTime final_mei_datetime { get; set; }
    }
}
