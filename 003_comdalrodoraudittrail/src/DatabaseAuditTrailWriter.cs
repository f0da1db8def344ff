/*
 * Writes one audit entry to the table as a parameterized INSERT through the shared Database
 * object.
 */
using System;
using System.Collections.Generic;
using com.dalrodor.databaseutil;

namespace com.dalrodor.audittrail
{
    public class DatabaseAuditTrailWriter : IAuditTrailWriter
    {
        private Database objDatabase;
        private string tableName;

        public DatabaseAuditTrailWriter(Database objDatabase,string tableName)
        {
            this.objDatabase = objDatabase;
            this.tableName = tableName;
        }

        /// <summary>
        /// Sends all fields except auditTrailId, which the table's AUTO_INCREMENT key assigns. A
        /// null entry throws on the first property access. Returns false only when ExecuteSQL gives
        /// -1; any other result, including 0, counts as success.
        /// </summary>
        public bool AddEntry(AuditTrailEntry objAuditTrailEntry)
        {
            string strQuery = "INSERT INTO {TABLE_NAME}(activity_time,ip_address,user_id,activity_id,old_value,new_value,remark,batch_name) VALUES(@ACTIVITY_TIME,@IP_ADDRESS,@USER_ID,@ACTIVITY_ID,@OLD_VALUE,@NEW_VALUE,@REMARK,@BATCH_NAME)";
            strQuery = strQuery.Replace("{TABLE_NAME}", tableName);
            System.Collections.SortedList objSortedList = new System.Collections.SortedList();
            // Formatted with the database pattern, so fractional seconds are dropped before
            // storing.
            objSortedList.Add("@ACTIVITY_TIME", objAuditTrailEntry.activityTime.ToString(Constants.strDatabaseDateFormat));
            objSortedList.Add("@IP_ADDRESS", objAuditTrailEntry.ipAddress);
            objSortedList.Add("@USER_ID", objAuditTrailEntry.userId);
            objSortedList.Add("@ACTIVITY_ID", objAuditTrailEntry.activityId);
            objSortedList.Add("@OLD_VALUE", objAuditTrailEntry.oldValue);
            objSortedList.Add("@NEW_VALUE", objAuditTrailEntry.newValue);
            objSortedList.Add("@REMARK", objAuditTrailEntry.remark);
            objSortedList.Add("@BATCH_NAME", objAuditTrailEntry.batchName);


            int iResult = objDatabase.ExecuteSQL(strQuery, objSortedList);
            objSortedList.Clear();
            if (iResult == -1)
                return false;
            else
                return true;
        }
    }
}
