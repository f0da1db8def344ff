/*
 * Inserts one defect row per call, taking the values from a TestingDefects object and passing them
 * as named parameters. The result reports only whether any row was written.
 */
using com.dalrodor.databaseutil;

namespace com.dalrodor.lmview.ado
{
    /// <summary>Writes the defects found on a unit into lmview_testing_defects.</summary>
    public class TestingDefectsADO
    {
        public bool SaveTestingDefects(TestingDefects objTestingDefects)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "INSERT INTO lmview_testing_defects(lmview_test_record_id, defect_id, rework_number, current_stage) VALUES(@lmview_test_record_id, @defect_id, @rework_number, @current_stage);";
            // ExecuteSQL returns -1 on any error, so false covers both a failed statement and zero
            // rows inserted, and callers cannot tell the two apart.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@lmview_test_record_id", objTestingDefects.lm_test_record_id, "@defect_id", objTestingDefects.defect_id,
                "@rework_number", objTestingDefects.rework_number, "@current_stage", objTestingDefects.current_stage)) > 0;
        }
    }
}
