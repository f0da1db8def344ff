namespace com.dalrodor.lmview.ado
{
    /// <summary>One row of lmview_test_record; lm_test_record_id is column lmview_test_record_id.</summary>
    public class TestRecord
    {
        public int lm_test_record_id { get; set; }
        public int current_stage { get; set; }
        public int rework_number { get; set; }
    }
}
