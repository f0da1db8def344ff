namespace com.dalrodor.lmview.ado
{
    /// <summary>One row of lmview_id_mapping: a unit's internal serial (WWYYCCCC), device type number, final serial ('' until set) and scrap flag.</summary>
    public class IdMapping
    {
        public int lmview_test_record_id { get; set; }
        public string internal_serial_number { get; set; }
        public int device_type { get; set; }
        public string final_serial_number { get; set; } = "";
        public bool scrap { get; set; }
    }
}
