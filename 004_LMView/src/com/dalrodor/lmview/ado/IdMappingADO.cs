/*
 * SaveMeiMappingInfo creates a unit from only its internal serial and device type. The unit is
 * found again through GetMaxTestRecord or through serial lookups. The final serial and the scrap
 * flag are set later by updates keyed on lmview_test_record_id. Every lookup uses one query
 * builder that picks which serial column to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.dalrodor.databaseutil;

namespace com.dalrodor.lmview.ado
{
    /// <summary>
    /// Data access for lmview_id_mapping: one row per unit, keyed by the internal serial number
    /// (WWYYCCCC) and the device type number. Its auto-increment id is the unit's test record id.
    /// </summary>
    public class IdMappingADO
    {
        /// <summary>
        /// Ends with a space so WHERE or ORDER BY can follow directly. The selected column names
        /// must match the IdMapping properties for AdoRows to fill them.
        /// </summary>
        private const string strColumns = "SELECT lmview_test_record_id, internal_serial_number, device_type, final_serial_number, scrap FROM lmview_id_mapping ";

        public List<IdMapping> GetAllIds()
        {
            return AdoRows.GetList<IdMapping>(strColumns + "ORDER BY lmview_test_record_id;", new SortedList());
        }

        public bool SaveMeiMappingInfo(IdMapping objIdMapping)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "INSERT INTO lmview_id_mapping(internal_serial_number, device_type) VALUES(@internal_serial_number, @device_type);";
            // final_serial_number and scrap are not inserted, so the table supplies them until the
            // two updates below set them. A NULL in either reads back as the IdMapping defaults ''
            // and false.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@internal_serial_number", objIdMapping.internal_serial_number, "@device_type", objIdMapping.device_type)) > 0;
        }

        /// <summary>The highest id of lmview_id_mapping, that is the unit saved last; 0 when empty.</summary>
        public int GetMaxTestRecord()
        {
            Database database = AppDatabase.GetInstance();
            // SaveMeiMappingInfo returns only true or false, so the new unit's id has to be read
            // back. This returns the highest id.
            return Convert.ToInt32(database.ExecuteScalar("SELECT MAX(lmview_test_record_id) FROM lmview_id_mapping;", new SortedList()));
        }

        public bool IsDeviceExists(string internal_serial_number, string device_type)
        {
            // Any matching row counts, scrapped units included, because the query does not filter
            // on scrap.
            return GetDeviceRecords("internal_serial_number", internal_serial_number, device_type).Count > 0;
        }

        /// <summary>The unit with that serial and type; an empty IdMapping when there is none.</summary>
        public IdMapping GetDeviceRecord(string internal_serial_number, string device_type)
        {
            // With several matches, the one with the lowest lmview_test_record_id is returned,
            // because the list is ordered by it.
            return FirstOrEmpty(GetDeviceRecords("internal_serial_number", internal_serial_number, device_type));
        }

        public bool IsDeviceExistsForFinalSerialNumber(string final_serial_number, string device_type)
        {
            // Final serials stay '' until set, so asking with '' matches every unit that has no
            // final serial yet.
            return GetDeviceRecords("final_serial_number", final_serial_number, device_type).Count > 0;
        }

        public IdMapping GetDeviceRecordForFinalSerialNumber(string final_serial_number, string device_type)
        {
            return FirstOrEmpty(GetDeviceRecords("final_serial_number", final_serial_number, device_type));
        }

        private List<IdMapping> GetDeviceRecords(string serialColumn, string serial, string device_type)
        {
            // serialColumn becomes both the column name and the parameter name. For example,
            // final_serial_number gives WHERE final_serial_number = @final_serial_number. Only the
            // two fixed column names in this class are passed in.
            string strSQLText = strColumns + "WHERE " + serialColumn + " = @" + serialColumn + " AND device_type = @device_type ORDER BY lmview_test_record_id;";
            return AdoRows.GetList<IdMapping>(strSQLText, AdoRows.Parameters("@" + serialColumn, serial, "@device_type", device_type));
        }

        private static IdMapping FirstOrEmpty(List<IdMapping> objList)
        {
            // An empty IdMapping has lmview_test_record_id 0 and final_serial_number '', and a
            // caller can test these to detect a miss.
            return objList.Count > 0 ? objList[0] : new IdMapping();
        }

        /// <summary>The largest CCCC (characters 5 to 8 of WWYYCCCC) among the final serials set; 0 when none.</summary>
        public int GetMaxFinalSerialNumber()
        {
            Database database = AppDatabase.GetInstance();
            // SQL SUBSTRING counts from 1, so positions 5 to 8 of WWYYCCCC are CCCC; for 23240057
            // the cast gives 57. Rows with '' are excluded. Week and year are ignored, so the
            // maximum spans all of them.
            string strSQLText = "SELECT MAX(CAST(SUBSTRING(final_serial_number, 5, 4) AS UNSIGNED)) FROM lmview_id_mapping WHERE final_serial_number <> '';";
            return Convert.ToInt32(database.ExecuteScalar(strSQLText, new SortedList()));
        }

        public bool UpdateMeiMappingByFinalSerialNumber(IdMapping objIdMapping)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "UPDATE lmview_id_mapping SET final_serial_number = @final_serial_number WHERE lmview_test_record_id = @lmview_test_record_id;";
            // Any result other than -1 counts as success here, whereas DeviceScrap needs more than
            // 0. A count of 0 therefore passes only in this method.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@final_serial_number", objIdMapping.final_serial_number, "@lmview_test_record_id", objIdMapping.lmview_test_record_id)) != -1;
        }

        public bool DeviceScrap(IdMapping objIdMapping)
        {
            Database database = AppDatabase.GetInstance();
            string strSQLText = "UPDATE lmview_id_mapping SET scrap = @scrap WHERE lmview_test_record_id = @lmview_test_record_id;";
            // Writes the flag exactly as given, so passing false clears a scrap mark.
            return database.ExecuteSQL(strSQLText, AdoRows.Parameters("@scrap", objIdMapping.scrap, "@lmview_test_record_id", objIdMapping.lmview_test_record_id)) > 0;
        }
    }
}
