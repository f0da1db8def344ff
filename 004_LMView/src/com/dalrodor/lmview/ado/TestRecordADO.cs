/*
 * Reads and writes rows of the lmview_test_record table through the database object returned by
 * AppDatabase.GetInstance(), and builds a wide report table from it. Each method builds its SQL by
 * concatenating values into the text and passes a new, empty SortedList alongside it.
 * Single-record reads go through GetTestRecordForTestRecordId, which turns the one matching row
 * into a TestRecord with the private row mapper. The report method joins test records with their
 * job card, defect, calibration, ramp, 7-day, id-mapping and final MEI data, then renames the 44
 * result columns by position for display.
 */
using System.Collections.Generic;
using System.Data;
using com.dalrodor.databaseutil;
using System.Collections;
using System;

namespace com.dalrodor.lmview.ado
{
    class TestRecordADO
    {
        /// <summary>
        /// Inserts one row whose id comes from lm_test_record_id, so the id is supplied by the
        /// caller, not generated here. The return is whatever ExecuteScalar yields for the INSERT,
        /// passed through Convert.ToInt32, which turns a null reference into 0.
        /// </summary>
        public int SaveTestRecord(TestRecord objTestRecord)
        {
            Database database = AppDatabase.GetInstance();

            // Each value is written with ToString(); for example id 5, stage 2 and rework 0 give
            // VALUES(5, 2, 0).
            string strSQLText = "INSERT INTO lmview_test_record(lmview_test_record_id, current_stage, rework_number) VALUES(" + objTestRecord.lm_test_record_id.ToString() + ", " + objTestRecord.current_stage.ToString() + ", " + objTestRecord.rework_number.ToString() + ");";
            int intResultCount = Convert.ToInt32(database.ExecuteScalar(strSQLText, new SortedList()));
            return intResultCount;
        }
        /// <summary>
        /// Returns the largest lmview_test_record_id in the table; with ids 3, 7 and 12 stored, the
        /// result is 12. On an empty table MAX yields SQL NULL, and the outcome then depends on how
        /// ExecuteScalar reports it.
        /// </summary>
        public int GetMaxTestRecord()
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "SELECT MAX(lmview_test_record_id) from lmview_test_record;";
            int intResultCount = Convert.ToInt32(database.ExecuteScalar(strSQLText, new SortedList()));
            return intResultCount;
        }

        /// <summary>
        /// Overwrites stage and rework number on the row whose id equals lm_test_record_id.
        /// </summary>
        public bool UpdateTestRecord(TestRecord objTestRecord)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "UPDATE lmview_test_record SET current_stage=" + objTestRecord.current_stage.ToString() + ", rework_number= " + objTestRecord.rework_number.ToString() + " WHERE lmview_test_record_id = " + objTestRecord.lm_test_record_id.ToString() + ";";
            int intRowsUpdated = Convert.ToInt32(database.ExecuteSQL(strSQLText, new SortedList()));
            // Only a result of -1 from ExecuteSQL counts as failure; any other value, 0 included,
            // returns true.
            if (intRowsUpdated == -1)
                return false;

            return true;
        }

        /// <summary>
        /// Looks up one row by id and maps it with GetTestRecordFromDataTableRow. When the query
        /// returns zero rows or more than one, the TestRecord made by the parameterless constructor
        /// is returned unchanged, so the result is never null.
        /// </summary>
        public TestRecord GetTestRecordForTestRecordId(int lmview_test_record_id)
        {
            TestRecord objTestRecord = new TestRecord();
            Database database = AppDatabase.GetInstance();


            string strSQLText = "SELECT * FROM lmview_test_record WHERE lmview_test_record_id = " + lmview_test_record_id.ToString() + ";";

            DataTable objDataTableTestRecord = database.GetDataTable(strSQLText, new SortedList());
            // The mapper is an instance method, so a second instance is created to call it; the
            // class keeps no fields, so this behaves the same as calling it on this.
            TestRecordADO objTestRecordADO = new TestRecordADO();
            if (objDataTableTestRecord.Rows.Count == 1)
            {
                objTestRecord = objTestRecordADO.GetTestRecordFromDataTableRow(objDataTableTestRecord.Rows[0]);
            }

            // The record already holds copied integers, so emptying the table's rows here does not
            // affect the returned object.
            objDataTableTestRecord.Clear();
            return objTestRecord;
        }


        /// <summary>
        /// Copies three columns into a new TestRecord; the column lmview_test_record_id goes into
        /// the property named lm_test_record_id. Convert.ToInt32 throws on a DBNull cell, so each
        /// of these columns must hold a value.
        /// </summary>
        private TestRecord GetTestRecordFromDataTableRow(DataRow objDataRow)
        {
            TestRecord objTestRecord = new TestRecord
            {
                lm_test_record_id = Convert.ToInt32(objDataRow["lmview_test_record_id"]),
                rework_number = Convert.ToInt32(objDataRow["rework_number"]),
                current_stage = Convert.ToInt32(objDataRow["current_stage"])
            };


            return objTestRecord;
        }

        /// <summary>
        /// Returns the report as a DataTable whose rows come from the join below; a test record
        /// with several matching rows in a left-joined table appears once per match.
        /// </summary>
        public DataTable GetAllTestRecordForTestRecordId(List<int> LmviewTestRecordIdLst)
        {
            Database database = AppDatabase.GetInstance();

            // The trailing index comments give each column's position, which the renaming below
            // relies on: adding, removing or reordering a SELECT column shifts every later index
            // and puts the wrong header on it.
            string strSQLText = "SELECT "
                                + "lmview_testing_defects.current_stage, " //0
                                + "lmview_id_mapping.assembly_serial_number, " //1
                                + "lmview_id_mapping.pcb_serial_number, " //2
                                + "lmview_id_mapping.final_serial_number, " //3
                                + "lmview_id_mapping.scrap, " //4
                                + "lmview_final_mei.final_mei_query, " //5
                                + "lmview_jobcard_record.assembly_current, " //6
                                + "lmview_jobcard_record.sleep_current_display_on, " //7
                                + "lmview_jobcard_record.led_blinking, " //8
                                + "lmview_jobcard_record.acryfoam_put_on_the_pcb, " //9
                                + "lmview_jobcard_record.sleep_current_display_off, " //10
                                + "lmview_jobcard_record.version, " //11
                                + "lmview_jobcard_record.display, " //12
                                + "lmview_jobcard_record.bettery_voltage, " //13
                                + "lmview_jobcard_record.test_pass_date, " //14
                                + "lmview_jobcard_record.qc_person, " //15
                                + "lmview_jobcard_record.remark, " //16
                                + "lmview_jobcard_record.test_result, " //17
                                + "lmview_stage.stage_name, " //18
                                + "lmview_defects.defect_description, " //19
                                + "lmview_defects.defect_catecory_code, " //20
                                + "lmview_defects.defect_subcode, " //21
                                + "lmview_defects.defect_injection_stage_code, " //22
                                + "lmview_calibration_test_record.calibration_query, " //23
                                + "lmview_calibration_test_record.calibration_start_time, " //24
                                + "lmview_calibration_test_record.calibration_stop_time, " //25
                                + "lmview_calibration_test_record.calibration_result, " //26
                                + "lmview_normal_test_after_calibration.normal_batch_start_time, " //27
                                + "lmview_normal_test_after_calibration.normal_batch_stop_time, " //28
                                + "lmview_ramp_test_record.ramp_test_start_time, " //29
                                + "lmview_ramp_test_record.ramp_test_stop_time, " //30
                                + "lmview_ramp_test_record.error_in_temp_measurement, " //31
                                + "lmview_ramp_test_record.error_in_RM_measurement, " //32
                                + "lmview_ramp_test_record.error_in_bettery, " //33
                                + "lmview_ramp_test_record.error_in_communication, " //34
                                + "lmview_ramp_test_record.ramp_test_result, " //35
                                + "lmview_7day_test_record.day7_test_start_time, " //36
                                + "lmview_7day_test_record.day7_test_stop_time, " //37
                                + "lmview_7day_test_record.error_in_temp_measurement, " //38
                                + "lmview_7day_test_record.error_in_RM_measurement, " //39
                                + "lmview_7day_test_record.error_in_bettery, " //40
                                + "lmview_7day_test_record.error_in_communication, " //41
                                + "lmview_7day_test_record.day7_result, " //42
                                + "lmview_7day_test_record.bettery_voltage_after_day7_test " //43
                                + "FROM "
                                + "lmview_final_mei "
                                + "RIGHT JOIN (((((((((lmview_test_record "
                                + " LEFT JOIN ( SELECT * FROM lmview_testing_defects WHERE lmview_testing_defects.lmview_testing_defects = 1) lmview_testing_defects ON lmview_test_record.lmview_test_record_id = lmview_testing_defects.lmview_test_record_id ) "
                                + "LEFT JOIN lmview_jobcard_record ON lmview_test_record.lmview_test_record_id = lmview_jobcard_record.lmview_test_record_id) "
                                + "LEFT JOIN lmview_defects ON lmview_testing_defects.defect_id = lmview_defects.defect_id) "
                                + "LEFT JOIN lmview_calibration_test_record ON lmview_test_record.lmview_test_record_id = lmview_calibration_test_record.lmview_test_record_id) "
                                + "LEFT JOIN lmview_normal_test_after_calibration ON lmview_calibration_test_record.calibration_test_record_id = lmview_normal_test_after_calibration.calibration_test_record_id) "
                                + "LEFT JOIN(SELECT * FROM lmview_test_record WHERE lmview_ramp_test_record.ramp_test_skip <> TRUE)lmview_ramp_test_record ON lmview_test_record.lmview_test_record_id = lmview_ramp_test_record.lmview_test_record_id ) "
                                + "LEFT JOIN (SELECT * FROM lmview_test_record WHERE lmview_7day_test_record.day7_test_skip <> TRUE) lmview_7day_test_record ON lmview_test_record.lmview_test_record_id = lmview_7day_test_record.lmview_test_record_id ) "
                                + "LEFT JOIN (SELECT * FROM lmview_test_record WHERE lmview_jobcard_record.test_result <> TRUE ) lmview_id_mapping ON lmview_test_record.lmview_test_record_id = lmview_id_mapping.lmview_test_record_id) "
                                + "LEFT JOIN lmview_stage ON lmview_testing_defects.current_stage = lmview_stage.stage_id) ON lmview_final_mei.final_serial_number = lmview_id_mapping.final_serial_number;";

            // The left joins all hang off lmview_test_record, so each test record yields at least
            // one row with NULLs where a joined table has no match; the outer RIGHT JOIN keeps
            // those rows and fills lmview_final_mei columns only where its final_serial_number
            // equals the id mapping's. Defect data comes only from lmview_testing_defects rows
            // whose lmview_testing_defects column equals 1, and the stage name is looked up from
            // that row's current_stage.
            DataTable objDataTablereportdata = database.GetDataTable(strSQLText, new SortedList());

            // The outer loop does work only when i reaches 1, which needs at least two rows. The
            // inner pass then visits every row and, where column 1 renders as an empty string (as
            // a DBNull cell does), copies in that row's column 0; with row 2's serial empty and
            // its stage 4, row 2 gets 4 there.
            for (int i = 0; i < objDataTablereportdata.Rows.Count; i++)
            {
                if (i == 1)
                {
                    for (int j = 0; j < objDataTablereportdata.Rows.Count; j++)
                    {
                        if (objDataTablereportdata.Rows[j][i].ToString() == null || objDataTablereportdata.Rows[j][i].ToString() == "")
                        {
                            objDataTablereportdata.Rows[j][i] = objDataTablereportdata.Rows[j][0];
                        }
                    }
                }
            }

            // Headers are assigned by position, so the query must return at least 44 columns or
            // the indexer throws. Column 18 holds the stage name from lmview_stage, labelled as
            // the stage the defect was recorded on.
            objDataTablereportdata.Columns[0].ColumnName = "Current Stage";
            objDataTablereportdata.Columns[1].ColumnName = "Assembly Serial Number";
            objDataTablereportdata.Columns[2].ColumnName = "Pcb Serial Number";
            objDataTablereportdata.Columns[3].ColumnName = "Final Serial Number";
            objDataTablereportdata.Columns[4].ColumnName = "Scrap";
            objDataTablereportdata.Columns[5].ColumnName = "Final Mei Query";
            objDataTablereportdata.Columns[6].ColumnName = "Assembly Current";
            objDataTablereportdata.Columns[7].ColumnName = "Sleep Current Display On";
            objDataTablereportdata.Columns[8].ColumnName = "Led Blinking";
            objDataTablereportdata.Columns[9].ColumnName = "Acryfoam Put On the Pcb";
            objDataTablereportdata.Columns[10].ColumnName = "Sleep Current Display Off";
            objDataTablereportdata.Columns[11].ColumnName = "Version";
            objDataTablereportdata.Columns[12].ColumnName = "Display";
            objDataTablereportdata.Columns[13].ColumnName = "Bettery Voltage";
            objDataTablereportdata.Columns[14].ColumnName = "Test Pass Date";
            objDataTablereportdata.Columns[15].ColumnName = "Qc Person";
            objDataTablereportdata.Columns[16].ColumnName = "Remark";
            objDataTablereportdata.Columns[17].ColumnName = "Test Result";
            objDataTablereportdata.Columns[18].ColumnName = "Defect On Stage Name";
            objDataTablereportdata.Columns[19].ColumnName = "Defect Description";
            objDataTablereportdata.Columns[20].ColumnName = "Defect Catecory Code";
            objDataTablereportdata.Columns[21].ColumnName = "Defect Subcode";
            objDataTablereportdata.Columns[22].ColumnName = "Defect Injection Stage Code";
            objDataTablereportdata.Columns[23].ColumnName = "Calibration Query";
            objDataTablereportdata.Columns[24].ColumnName = "Calibration Start Time";
            objDataTablereportdata.Columns[25].ColumnName = "Calibration Stop Time";
            objDataTablereportdata.Columns[26].ColumnName = "Calibration Result";
            objDataTablereportdata.Columns[27].ColumnName = "Normal Batch Start Time";
            objDataTablereportdata.Columns[28].ColumnName = "Normal Batch Stop Time";
            objDataTablereportdata.Columns[29].ColumnName = "Ramp Test Start Time";
            objDataTablereportdata.Columns[30].ColumnName = "Ramp Test Stop Time";
            objDataTablereportdata.Columns[31].ColumnName = "Ramp Error In Temp Measurement";
            objDataTablereportdata.Columns[32].ColumnName = "Ramp Error In RH Measurement";
            objDataTablereportdata.Columns[33].ColumnName = "Ramp Error In Bettery";
            objDataTablereportdata.Columns[34].ColumnName = "Ramp Error In Communication";
            objDataTablereportdata.Columns[35].ColumnName = "Ramp Test Result";
            objDataTablereportdata.Columns[36].ColumnName = "7day Test Start Time";
            objDataTablereportdata.Columns[37].ColumnName = "7day Test Stop Time";
            objDataTablereportdata.Columns[38].ColumnName = "7day Error In Temp Measurement";
            objDataTablereportdata.Columns[39].ColumnName = "7day Error In RH Measurement";
            objDataTablereportdata.Columns[40].ColumnName = "7day Error In Bettery";
            objDataTablereportdata.Columns[41].ColumnName = "7day Error In Communication";
            objDataTablereportdata.Columns[42].ColumnName = "7day Result";
            objDataTablereportdata.Columns[43].ColumnName = "Bettery Voltage After 7day Test";
            return objDataTablereportdata;
        }
    }
}
