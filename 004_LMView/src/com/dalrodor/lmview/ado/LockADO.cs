/*
 * Reads is_locked from the lowest-id row of lmview_lock and returns it as a boolean.
 */
using System;
using System.Collections;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Reads the single lock flag of lmview_lock.</summary>
    public class LockADO
    {
        public bool GetLockStatus()
        {
            // ORDER BY id LIMIT 1 picks one row even if the table holds several.
            return Convert.ToBoolean(AppDatabase.GetInstance().ExecuteScalar("SELECT is_locked FROM lmview_lock ORDER BY id LIMIT 1;", new SortedList()));
        }
    }
}
