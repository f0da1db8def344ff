using System;
using System.Collections;
using System.Data;
using LMView;

namespace com.dalrodor.lmview.ado
{
    /// <summary>
    /// The report tables of one test stage, as GenerateTestReport reads them: the date column
    /// (DateTime), the result column (Boolean) and device_type as text. source yields the stage
    /// rows with their lmview_test_record_id; filter selects the rows that count (not skipped).
    /// </summary>
    internal class StageReport
    {
        private readonly string source;
        private readonly string dateField;
        private readonly string filter;
        private readonly int stage;

        public StageReport(string source, string dateField, string filter, JobCardConstants.enumStage stage)
        {
            this.source = source;
            this.dateField = dateField;
            this.filter = filter;
            this.stage = (int)stage;
        }

        private static SortedList Period(DateTime start, DateTime end)
        {
            return AdoRows.Parameters("@start_time", start, "@end_time", end);
        }

        /// <summary>The stage rows dated between start and end, with the unit's type and serial.</summary>
        public DataTable GetRecords(DateTime start, DateTime end)
        {
            string strSQLText = "SELECT stage.*, CAST(lmview_id_mapping.device_type AS CHAR) AS device_type, lmview_id_mapping.internal_serial_number "
                                + "FROM " + source + " INNER JOIN lmview_id_mapping ON lmview_id_mapping.lmview_test_record_id = stage.lmview_test_record_id "
                                + "WHERE " + filter + " AND stage." + dateField + " BETWEEN @start_time AND @end_time "
                                + "ORDER BY stage." + dateField + ";";
            return AppDatabase.GetInstance().GetDataTable(strSQLText, Period(start, end));
        }

        /// <summary>
        /// The defects recorded at this stage, each dated by the unit's first stage row, for units
        /// whose first stage row lies between start and end.
        /// </summary>
        public DataTable GetDefects(DateTime start, DateTime end)
        {
            string strSQLText = "SELECT first_test." + dateField + ", CAST(lmview_id_mapping.device_type AS CHAR) AS device_type, lmview_id_mapping.internal_serial_number, "
                                + "lmview_testing_defects.rework_number, lmview_defects.defect_id AS `lmview_defects.defect_id`, lmview_defects.defect_description, "
                                + "lmview_defects.defect_catecory_code, lmview_defects.defect_catecory, lmview_defects.defect_subcode, "
                                + "lmview_defects.defect_injection_stage_code, lmview_defects.defect_injection_stage "
                                + "FROM lmview_testing_defects "
                                + "INNER JOIN lmview_defects ON lmview_defects.defect_id = lmview_testing_defects.defect_id "
                                + "INNER JOIN lmview_id_mapping ON lmview_id_mapping.lmview_test_record_id = lmview_testing_defects.lmview_test_record_id "
                                + "INNER JOIN (SELECT stage.lmview_test_record_id, MIN(stage." + dateField + ") AS " + dateField + " FROM " + source
                                + " WHERE " + filter + " GROUP BY stage.lmview_test_record_id) first_test ON first_test.lmview_test_record_id = lmview_testing_defects.lmview_test_record_id "
                                + "WHERE lmview_testing_defects.current_stage = @current_stage AND first_test." + dateField + " BETWEEN @start_time AND @end_time "
                                + "ORDER BY lmview_testing_defects.id;";
            SortedList parameters = Period(start, end);
            parameters.Add("@current_stage", stage);
            return AppDatabase.GetInstance().GetDataTable(strSQLText, parameters);
        }

        /// <summary>The skipped stage rows dated between start and end (skipField = 1).</summary>
        public DataTable GetSkipped(string skipField, DateTime start, DateTime end)
        {
            string strSQLText = "SELECT lmview_id_mapping.lmview_test_record_id AS `lmview_id_mapping.lmview_test_record_id`, "
                                + "CAST(lmview_id_mapping.device_type AS CHAR) AS device_type, lmview_id_mapping.internal_serial_number, stage." + dateField + " "
                                + "FROM " + source + " INNER JOIN lmview_id_mapping ON lmview_id_mapping.lmview_test_record_id = stage.lmview_test_record_id "
                                + "WHERE stage." + skipField + " = 1 AND stage." + dateField + " BETWEEN @start_time AND @end_time "
                                + "ORDER BY stage." + dateField + ";";
            return AppDatabase.GetInstance().GetDataTable(strSQLText, Period(start, end));
        }
    }
}
