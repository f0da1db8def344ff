/*
 * Only inserts and reads happen here, each for one unit's lmview_test_record_id, through the
 * shared Database and the AdoRows helpers.
 */
using System.Collections.Generic;
using com.dalrodor.databaseutil;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Data access for lmview_final_mei: every final MEI written to a unit.</summary>
    public class FinalMeiADO
    {
        public bool SaveFinalMeiRecord(FinalMei objFinalMei)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "INSERT INTO lmview_final_mei(lmview_test_record_id, final_serial_number, final_mei_query, final_mei_datetime, workoder_number) "
                                + "VALUES(@lmview_test_record_id, @final_serial_number, @final_mei_query, @final_mei_datetime, @workoder_number);";
            // True only when ExecuteSQL returns more than 0. Each @ name must match its
            // placeholder in the SQL text.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@lmview_test_record_id", objFinalMei.lmview_test_record_id, "@final_serial_number", objFinalMei.final_serial_number,
                "@final_mei_query", objFinalMei.final_mei_query, "@final_mei_datetime", objFinalMei.final_mei_datetime, "@workoder_number", objFinalMei.workoder_number)) > 0;
        }

        /// <summary>The unit's final MEI rows, oldest first.</summary>
        public List<FinalMei> GetIdsByTestRecordId(int lmview_test_record_id)
        {
            // FinalMei has no id property, so AdoRows skips the id column used for sorting and the
            // returned records carry no id.
            return AdoRows.GetForTestRecord<FinalMei>("lmview_final_mei", "id", lmview_test_record_id);
        }
    }
}
