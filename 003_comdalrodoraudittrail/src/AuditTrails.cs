/*
 * Builds a database-backed audit trail for a named table, checking or creating that table first.
 */
using System;
using System.Collections.Generic;
using com.dalrodor.databaseutil;

namespace com.dalrodor.audittrail
{
    public class AuditTrails
    {
        /// <summary>
        /// An existing table must have every column named in enumAuditTrailEntryFields, or null is
        /// returned. A missing table is created from the shared template with {TABLE_NAME}
        /// replaced, and null is returned if ExecuteSQL gives -1. In every other case the result
        /// wraps the same Database object and table name, which its readers and writers then use.
        /// </summary>
        public static IAuditTrail GetDatabaseAuditTrail(Database objDatabase,string tableName)
        {
            bool bTableExists = objDatabase.TableExists(tableName);
            if (bTableExists)
            {
                bool bTableVerified = VerifyTableFields(objDatabase, tableName);
                if (!bTableVerified)
                    return null;
            }
            else
            {
                //Create a table now
                string strCreateTable = Constants.CREATE_AUDIT_TRAIL_TABLE_STATEMENT.Replace("{TABLE_NAME}", tableName);
                int iResult = objDatabase.ExecuteSQL(strCreateTable, new System.Collections.SortedList());
                if (iResult == -1)
                    return null;
            }
            IAuditTrail objIAuditTrail = new DatabaseAuditTrail(objDatabase,tableName);
            return objIAuditTrail;
        }

        /// <summary>
        /// Each enum value is turned into its name with ToString and checked as a column, so a
        /// column such as user_id must be spelled exactly like the enum member. The first missing
        /// column returns false; extra columns in the table are not checked.
        /// </summary>
        private static bool VerifyTableFields(Database objDatabase,string tableName)
        {
           List<enumAuditTrailEntryFields> listFields = com.dalrodor.util.GeneralUtility.EnumToList<enumAuditTrailEntryFields>();
            for(int iCount=0;iCount<listFields.Count;iCount++)
            {
                bool bIsTableExist = objDatabase.ColumnExists(tableName,listFields[iCount].ToString());
                if (!bIsTableExist)
                    return false;
            }
           return true;
        }

        private static bool CreateTable(Database objDatabase,string tableName)
        {
            int iResult = objDatabase.ExecuteSQL(Constants.CREATE_AUDIT_TRAIL_TABLE_STATEMENT, new System.Collections.SortedList());
            return iResult == 1;
        }
    }
}
