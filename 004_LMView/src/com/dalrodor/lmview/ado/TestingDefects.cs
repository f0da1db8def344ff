namespace com.dalrodor.lmview.ado
{
    /// <summary>One defect found on a unit (lmview_testing_defects); lm_test_record_id is column lmview_test_record_id.</summary>
    public class TestingDefects
    {
        public int defect_id { get; set; }
        public int lm_test_record_id { get; set; }
        public int rework_number { get; set; }
        public int current_stage { get; set; }
    }
}
