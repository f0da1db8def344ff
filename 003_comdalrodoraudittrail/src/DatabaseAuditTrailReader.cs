/*
 * Reads audit entries back from one table by building parameterized SELECT statements.
 * GetAuditTrailForCriteria turns each supported key in the criteria dictionary into a WHERE
 * condition with a named parameter. It joins the conditions with AND and runs the query through
 * the shared Database object. GetAllAuditTrail runs the same SELECT with no filter. Both turn
 * every returned row into an AuditTrailEntry through GetAuditTrailEntryFromDataRow, so the column
 * names there must match the table template.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Collections;
using com.dalrodor.databaseutil;

namespace com.dalrodor.audittrail
{
    public class DatabaseAuditTrailReader : IAuditTrailReader
    {
        private string tableName;
        private Database objDatabase;

        public DatabaseAuditTrailReader(Database objDatabase,string tableName)
        {
            this.objDatabase = objDatabase;
            this.tableName = tableName;

        }

        /// <summary>
        /// Columns are read by name, so the row must come from a SELECT that includes all nine
        /// columns. NULL text columns arrive as DBNull and Convert.ToString turns them into an
        /// empty string, not null. The integer columns are NOT NULL in the template, which keeps
        /// Convert.ToInt32 from getting DBNull.
        /// </summary>
        private static AuditTrailEntry GetAuditTrailEntryFromDataRow(DataRow objDataRow)
        {
            AuditTrailEntry objAuditTrailEntry = new AuditTrailEntry();
            objAuditTrailEntry.auditTrailId = System.Convert.ToInt32(objDataRow["audit_trail_id"]);
            objAuditTrailEntry.activityTime = System.Convert.ToDateTime(objDataRow["activity_time"]);
            objAuditTrailEntry.ipAddress = System.Convert.ToString(objDataRow["ip_address"]);
            objAuditTrailEntry.userId = System.Convert.ToInt32(objDataRow["user_id"]);
            objAuditTrailEntry.activityId = System.Convert.ToInt32(objDataRow["activity_id"]);
            objAuditTrailEntry.oldValue = System.Convert.ToString(objDataRow["old_value"]);
            objAuditTrailEntry.newValue = System.Convert.ToString(objDataRow["new_value"]);
            objAuditTrailEntry.remark = System.Convert.ToString(objDataRow["remark"]);
            objAuditTrailEntry.batchName = System.Convert.ToString(objDataRow["batch_name"]);

            return objAuditTrailEntry;
        }

        /// <summary>
        /// Builds the WHERE clause in a fixed order: ip_address, user_id, activity_id, batch_name,
        /// remark, then the time range. Only these keys add a condition; any other key in the
        /// dictionary is ignored. An empty dictionary gives an unfiltered query, just like
        /// GetAllAuditTrail.
        /// </summary>
        public List<AuditTrailEntry> GetAuditTrailForCriteria(Dictionary<enumAuditTrailSearchCriteria, object> dicOfCriteria)
        {
            List<AuditTrailEntry> listOfAuditTrail = new List<AuditTrailEntry>();

            List<enumAuditTrailSearchCriteria> auditTrailCriteria = dicOfCriteria.Keys.ToList<enumAuditTrailSearchCriteria>();

            // The table name is put into the SQL as text, while every criterion value goes through
            // a parameter.
            string strQuery = "SELECT * FROM {TABLE_NAME}";
            strQuery = strQuery.Replace("{TABLE_NAME}", tableName);
            string strWhereClause = "";
            SortedList objSortedList = new SortedList();

            //Check each search criteria and read it's value
            bool bIpAddressFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.ip_address);
            bool bUserIdFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.user_id);
            bool bActivityIdFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.activity_id);
            bool bRemarkFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.remark);
            bool bBatchNameFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.batch_name);
            bool bFromDateTimeFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.from_activity_time);
            bool bToDateTimeFound = dicOfCriteria.Keys.Contains(enumAuditTrailSearchCriteria.to_activity_time);

            if (bIpAddressFound)
            {
                // The key is already known to be present, so TryGetValue always replaces the empty
                // default. The value is wrapped for a substring match: "10.0" becomes "%10.0%". A
                // null value becomes "%%".
                object objValue = "";
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.ip_address, out objValue);
                string strIpAddress = "%" + objValue + "%";
                objSortedList.Add("@IP_ADDRESS", strIpAddress);
                if (strWhereClause == "")
                    strWhereClause += " ip_address LIKE @IP_ADDRESS";
                else
                    strWhereClause += " AND ip_address LIKE @IP_ADDRESS";
            }

            // The user id is passed through unchanged and matched exactly, so its type is whatever
            // the caller put in the dictionary.
            if (bUserIdFound)
            {
                object objValue = "";
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.user_id, out objValue);
                objSortedList.Add("@USER_ID", objValue);
                if (strWhereClause == "")
                    strWhereClause += " user_id=@USER_ID";
                else
                    strWhereClause += " AND user_id=@USER_ID";
            }

            if (bActivityIdFound)
            {
                object objValue = "";
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.activity_id, out objValue);
                objSortedList.Add("@ACTIVITY_ID",objValue);
                if (strWhereClause == "")
                    strWhereClause += " activity_id=@ACTIVITY_ID";
                else
                    strWhereClause += " AND activity_id=@ACTIVITY_ID";
            }

            // Substring match like ip_address: "night" becomes "%night%".
            if (bBatchNameFound)
            {
                object objValue = "";
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.batch_name, out objValue);
                string strBatchName = "%" + objValue + "%";
                objSortedList.Add("@BATCH_NAME", strBatchName);
                if (strWhereClause == "")
                    strWhereClause += " batch_name LIKE @BATCH_NAME";
                else
                    strWhereClause += " AND batch_name LIKE @BATCH_NAME";
            }

            // Substring match like ip_address; this is the last text condition added before the
            // time range.
            if (bRemarkFound)
            {
                object objValue = "";
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.remark, out objValue);
                string strRemark = "%" + objValue + "%";
                objSortedList.Add("@REMARK", strRemark);
                if (strWhereClause == "")
                    strWhereClause += "remark LIKE @REMARK";
                else
                    strWhereClause += " AND remark LIKE @REMARK";
            }




            // The time range starts at DateTime.MinValue and ends at the time of this call, both
            // formatted with the database pattern. Each branch below replaces only the ends the
            // caller supplied. Values are converted with Convert.ToDateTime, so strings as well as
            // DateTime objects are accepted.
            bool bDateCriteriaFound = false;
            string strFromDate = DateTime.MinValue.ToString(Constants.strDatabaseDateFormat);
            string strToDate = System.DateTime.Now.ToString(Constants.strDatabaseDateFormat);
            if (bFromDateTimeFound && bToDateTimeFound)
            {
                bDateCriteriaFound = true;
                //Take into basket from and to date, i.e records between from date and to date only should be fetched
                object objFromDateTime;
                object objToDateTime;
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.from_activity_time,out objFromDateTime);
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.to_activity_time, out objToDateTime);
                strFromDate = System.Convert.ToDateTime(objFromDateTime).ToString(Constants.strDatabaseDateFormat);
                strToDate = System.Convert.ToDateTime(objToDateTime).ToString(Constants.strDatabaseDateFormat);
            }
            else if (bFromDateTimeFound && !bToDateTimeFound)
            {
                // Only a start was given, so the range runs from it up to the time of this call.
                bDateCriteriaFound = true;
                //Take from date criteria, i.e records after from date only, till now, should be fetched
                object objFromDateTime;
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.from_activity_time, out objFromDateTime);
                strFromDate = System.Convert.ToDateTime(objFromDateTime).ToString(Constants.strDatabaseDateFormat);
            }
            else if (!bFromDateTimeFound && bToDateTimeFound)
            {
                // Only an end was given, so the range runs from DateTime.MinValue up to it.
                bDateCriteriaFound = true;
                //Take into basket to date, i.e records till to date only, from min, should be fetched
                object objToDateTime;
                dicOfCriteria.TryGetValue(enumAuditTrailSearchCriteria.to_activity_time, out objToDateTime);
                strToDate = System.Convert.ToDateTime(objToDateTime).ToString(Constants.strDatabaseDateFormat);
            }

            // BETWEEN includes both ends. Since the pattern drops fractional seconds, an end time
            // of 10:15:30.900 matches rows stored at 10:15:30.
            if (bDateCriteriaFound)
            {
                objSortedList.Add("@FROM_DATE_TIME", strFromDate);
                objSortedList.Add("@TO_DATE_TIME", strToDate);
                if (strWhereClause == "")
                    strWhereClause += " activity_time BETWEEN @FROM_DATE_TIME AND @TO_DATE_TIME";
                else
                    strWhereClause += " AND activity_time BETWEEN @FROM_DATE_TIME AND @TO_DATE_TIME";
            }

            // For user_id 7 and remark "x" the query becomes "SELECT * FROM t WHERE
            // user_id=@USER_ID AND remark LIKE @REMARK", with @REMARK bound to "%x%".
            if (strWhereClause != "")
                strQuery += " WHERE " + strWhereClause;

            // There is no ORDER BY, so entries come back in whatever order the database returns
            // them.
            DataTable objDataTable = objDatabase.GetDataTable(strQuery, objSortedList);

            for (int iCount = 0; iCount < objDataTable.Rows.Count; iCount++)
            {
                AuditTrailEntry objAuditTrailEntry = GetAuditTrailEntryFromDataRow(objDataTable.Rows[iCount]);
                listOfAuditTrail.Add(objAuditTrailEntry);
            }

            objSortedList.Clear();

            return listOfAuditTrail;
        }

        /// <summary>
        /// Returns every row of the table with no filter and no ordering. An empty table gives an
        /// empty list, not null.
        /// </summary>
        public System.Collections.Generic.List<AuditTrailEntry> GetAllAuditTrail()
        {
            List<AuditTrailEntry> listOfAuditTrail = new List<AuditTrailEntry>();
            string strQuery = "SELECT * FROM {TABLE_NAME}";
            strQuery = strQuery.Replace("{TABLE_NAME}", tableName);
            DataTable objDataTable = objDatabase.GetDataTable(strQuery, new SortedList());
            if (objDataTable.Rows.Count > 0)
            {
                for (int iCount = 0; iCount < objDataTable.Rows.Count; iCount++)
                {
                    AuditTrailEntry objAuditTrailEntry = GetAuditTrailEntryFromDataRow(objDataTable.Rows[iCount]);
                    listOfAuditTrail.Add(objAuditTrailEntry);
                }
            }
            return listOfAuditTrail;
        }
    }
}
