/*
 * Creates factory units in the database through the ADO classes and removes them again. Map
 * records every test record id it creates. Dispose walks those ids and deletes the unit's rows in
 * dependent tables first and its mapping row last. Insert writes one arbitrary stage row from
 * name/value pairs and fails unless exactly one row is affected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.dalrodor.lmview;
using com.dalrodor.lmview.ado;
using com.dalrodor.util;

namespace LMView.Tests.Factory
{
    /// <summary>
    /// Units made the way LMJobCard_New's Fire MEI makes them, with random serials so runs do not
    /// meet; Dispose removes every row they got.
    /// </summary>
    public sealed class FactoryUnits : IDisposable
    {
        /// <summary>
        /// One Random is shared by all instances; the lock in NewSerial guards it, since Random is
        /// not thread-safe.
        /// </summary>
        private static readonly Random random = new Random();
        private readonly List<int> ids = new List<int>();

        /// <summary>
        /// The product's enum description is its type number, so Map can convert it with
        /// Convert.ToInt32.
        /// </summary>
        public static string TypeNumber(JobCardConstants.enumProducts product)
        {
            return GeneralUtility.GetEnumDescription(product);
        }

        /// <summary>WWYYCCCC; CCCC from 1000 to 8999.</summary>
        public static string NewSerial()
        {
            // Parts are zero-padded: a draw of 12, 31 and 4512 gives "12314512".
            lock (random)
                return random.Next(1, 53).ToString("D2") + random.Next(0, 99).ToString("D2") + random.Next(1000, 9000).ToString("D4");
        }

        /// <summary>Fire MEI: mapping row, its id by GetMaxTestRecord, test record at JOBCARD with rework 0.</summary>
        public int Map(string serial, JobCardConstants.enumProducts product)
        {
            IdMappingADO objIdMappingADO = new IdMappingADO();
            objIdMappingADO.SaveMeiMappingInfo(new IdMapping { internal_serial_number = serial, device_type = Convert.ToInt32(TypeNumber(product)) });
            // The new mapping's id is read back as the current maximum and recorded before the
            // test record save, so Dispose removes the mapping even if that save throws.
            int id = objIdMappingADO.GetMaxTestRecord();
            ids.Add(id);
            new TestRecordADO().SaveTestRecord(new TestRecord { lm_test_record_id = id, current_stage = (int)JobCardConstants.enumStage.JOBCARD, rework_number = 0 });
            return id;
        }

        /// <summary>A stage row the missing stage forms would write (they name no save method).</summary>
        public static void Insert(string table, params object[] namesAndValues)
        {
            SortedList parameters = new SortedList();
            List<string> columns = new List<string>();
            // Names sit at even indexes and values after them; an odd-length array throws on the
            // last name, and a repeated name throws in SortedList.Add.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                columns.Add((string)namesAndValues[i]);
                parameters.Add("@" + namesAndValues[i], namesAndValues[i + 1]);
            }
            // For Insert("t", "a", 1, "b", 2) this builds "INSERT INTO t(a, b) VALUES(@a, @b);".
            string sql = "INSERT INTO " + table + "(" + string.Join(", ", columns) + ") VALUES(@" + string.Join(", @", columns) + ");";
            if (AppDatabase.GetInstance().ExecuteSQL(sql, parameters) != 1)
                throw new InvalidOperationException("insert failed: " + sql);
        }

        public void Dispose()
        {
            foreach (int id in ids)
            {
                SortedList parameters = new SortedList { { "@id", id } };
                // After-calibration rows are keyed by calibration record, so they are deleted
                // through a subquery while the calibration rows still exist.
                AppDatabase.GetInstance().ExecuteSQL("DELETE FROM lmview_normal_test_after_calibration WHERE calibration_test_record_id IN "
                    + "(SELECT calibration_test_record_id FROM lmview_calibration_test_record WHERE lmview_test_record_id = @id);", parameters);
                // The unit's own test record and its mapping come last, after every table that
                // refers to the id.
                foreach (string table in new[] { "lmview_calibration_test_record", "lmview_ramp_test_record", "lmview_7day_test_record", "lmview_jobcard_record",
                                                 "lmview_testing_defects", "lmview_final_mei", "lmview_test_record", "lmview_id_mapping" })
                    AppDatabase.GetInstance().ExecuteSQL("DELETE FROM " + table + " WHERE lmview_test_record_id = @id;", parameters);
            }
        }
    }
}
