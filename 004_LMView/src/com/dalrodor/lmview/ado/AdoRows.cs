using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using com.dalrodor.databaseutil;

namespace com.dalrodor.lmview.ado
{
    /// <summary>
    /// Reads query rows into records: each column fills the public property of the same name,
    /// and a NULL leaves the property at its default.
    /// </summary>
    internal static class AdoRows
    {
        public static List<T> GetList<T>(string strSQLText, SortedList parameters) where T : new()
        {
            Database database = AppDatabase.GetInstance();
            DataTable objDataTable = database.GetDataTable(strSQLText, parameters);

            List<T> objList = new List<T>();
            foreach (DataRow objDataRow in objDataTable.Rows)
            {
                T objRecord = new T();
                foreach (DataColumn objColumn in objDataTable.Columns)
                {
                    PropertyInfo objProperty = typeof(T).GetProperty(objColumn.ColumnName);
                    if (objProperty == null || objDataRow[objColumn] == DBNull.Value)
                        continue;
                    Type type = Nullable.GetUnderlyingType(objProperty.PropertyType) ?? objProperty.PropertyType;
                    objProperty.SetValue(objRecord, Convert.ChangeType(objDataRow[objColumn], type));
                }
                objList.Add(objRecord);
            }
            return objList;
        }

        /// <summary>The rows of one unit in a stage table, in the order of orderColumn.</summary>
        public static List<T> GetForTestRecord<T>(string table, string orderColumn, int lmview_test_record_id) where T : new()
        {
            return GetList<T>("SELECT * FROM " + table + " WHERE lmview_test_record_id = @lmview_test_record_id ORDER BY " + orderColumn + ";",
                Parameters("@lmview_test_record_id", lmview_test_record_id));
        }

        /// <summary>One parameter list: name, value, name, value, ...</summary>
        public static SortedList Parameters(params object[] namesAndValues)
        {
            SortedList parameters = new SortedList();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                parameters.Add(namesAndValues[i], namesAndValues[i + 1]);
            return parameters;
        }
    }
}
