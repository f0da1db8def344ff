/*
 * AdoRows.GetList matches columns to these properties by exact, case-sensitive name, so each name
 * must stay identical to its lmview_defects column.
 */
namespace com.dalrodor.lmview.ado
{
    /// <summary>One row of the master defect list lmview_defects.</summary>
    public class Defect
    {
        public int defect_id { get; set; }
        public string defect_description { get; set; }
        public int defect_catecory_code { get; set; }
        public string defect_catecory { get; set; }
        public int defect_subcode { get; set; }
        public int defect_injection_stage_code { get; set; }
        public string defect_injection_stage { get; set; }
    }
}
