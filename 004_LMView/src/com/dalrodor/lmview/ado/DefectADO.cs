using System.Collections;
using System.Collections.Generic;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Reads the master defect list lmview_defects.</summary>
    public class DefectADO
    {
        /// <summary>Every defect by defect_id: the order of the checklist and of the report rows.</summary>
        public List<Defect> GetAllDefects()
        {
            return AdoRows.GetList<Defect>("SELECT * FROM lmview_defects ORDER BY defect_id;", new SortedList());
        }
    }
}
