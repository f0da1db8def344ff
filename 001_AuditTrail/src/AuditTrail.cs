/*
 * Reads and writes rows of the audit_trail MySQL table and turns query results into a DataTable
 * for display. AuditTrailADO is a lazily created singleton that owns one connection. Its insert
 * and its filtered read both take the static dbLock, open the connection only for one command, and
 * close it afterward. AuditTrailManager.GetAuditTrailDataTable drives the read path: it fetches
 * entries and hands them to an AuditTrailTableModel, and AuditTrailDataTable copies that model
 * cell by cell into a DataTable named after the model's columns. The model resolves user names and
 * activity values only when each cell is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using com.dalrodor.audittrail;
using AuditTrail.db;
using System.Resources;
using com.dalrodor.util;
using com.dalrodor.databaseutil;

namespace AuditTrail
{
    /// <summary>
    /// The constructor is private, so the only instance is the one getInstance caches.
    /// </summary>
    public class AuditTrailADO
    {

        /// <summary>
        /// Resource table from which the constructor loads named SQL strings into the statement
        /// fields below.
        /// </summary>
        private ResourceManager sql = AuditTrailSQL.ResourceManager;

        /// <summary>
        /// Single connection shared by every method here; each command opens it if it is closed and
        /// closes it again in a finally block.
        /// </summary>
        private MySqlConnection sqlConnection = null;

        private  MySqlConnection sqlConnection1;

        private IAuditTrailReader iobjAuditTrailReader;

        private IAuditTrailWriter iobjAuditTrailWriter;

        /// <summary>
        /// Each statement field is filled in the constructor from the resource key of the same
        /// meaning, and ResourceManager.GetString gives null for a key it lacks.
        /// </summary>
        private String getAllBetweenTimeStatement;
        private String getActivityTypeStatement;
        private String getAllActivitiesStatement;
        private String saveActivityStatement;
        private String getAllOfTypeBetweenTimeStatement;
        private String getAllForUserBetweenTimeStatement;
        private String getAllOfTypeForUserBetweenTimeStatement;
        private String getIdOfUserStatement;
        /// <summary>
        /// Cached singleton, assigned only after a constructor call has finished without throwing.
        /// </summary>
        private static AuditTrailADO ado;

        /// <summary>
        /// Creates the connection, then asks AuditTrails for a database-backed audit trail over the
        /// same connection string and the table "audit_trail", and keeps its reader and writer.
        /// After that it loads the SQL text. A MySqlException during setup is reported to the user
        /// and rethrown wrapped, so ado stays null and a later getInstance call tries again.
        /// </summary>
        private AuditTrailADO()
        {
            try
            {
                sqlConnection = new MySqlConnection(
                   "SERVER=localhost; PORT=3307; DATABASE=lmaudittrailmd; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD;");

                // The connection type of the referenced MySql.Data assembly.
                Type type = typeof(MySqlConnection);
                // The string is read back from the connection object, so the audit trail library
                // targets the same database as sqlConnection.
                var connectionString = sqlConnection.ConnectionString;
                IAuditTrail auditTrail = AuditTrails.GetDatabaseAuditTrail(new Database(type, connectionString), "audit_trail");
                iobjAuditTrailReader = auditTrail.GetAuditTrailReader();
                iobjAuditTrailWriter = auditTrail.GetAuditTrailWriter();
            }
            catch (MySqlException e)
            {
                Console.WriteLine(e.StackTrace);
                MessageBox.Show("Error connecting to DataBase");
                throw new Exception("Error connecting to db", e);
            }

            try
            {
                getActivityTypeStatement = sql.GetString("getActivityByID");

                getAllActivitiesStatement = sql.GetString("getAllActivities");

                saveActivityStatement = sql.GetString("saveActivity");

                getAllBetweenTimeStatement = sql.GetString("getAllBetween");

                getAllOfTypeBetweenTimeStatement = sql.GetString("getAllOfTypeBetween");

                getAllForUserBetweenTimeStatement = sql.GetString("getAllforUserBetween");

                getAllOfTypeForUserBetweenTimeStatement = sql.GetString("getAllofTypeforUserBetween");

                getIdOfUserStatement = sql.GetString("getIDOfUser");
            }
            catch (MySqlException e)
            {
                throw new Exception("Error connecting to db", e);
            }
        }

        /// <summary>
        /// Returns the cached instance; the first call runs the constructor, and any exception from
        /// it reaches the caller.
        /// </summary>
        public static AuditTrailADO getInstance()
        {
            if (ado == null)
            {
                ado = new AuditTrailADO();
            }
            return ado;
        }

        /// <summary>
        /// Returns entries whose activity_time lies between startDate and endDate inclusive (SQL
        /// BETWEEN), oldest first. "All Users" turns off the user filter; any other name is
        /// resolved to a uid through UserADO. A negative iActivity turns off the activity filter.
        /// Any failure, including a null user, comes out wrapped in a new Exception.
        /// </summary>
        public List<AuditTrailEntry> getAuditTrails(DateTime startDate, DateTime endDate,
            int iActivity, String user) 
        {
            List<AuditTrailEntry> lstAudiTrailEntry = new List<AuditTrailEntry>();
            MySqlDataReader reader = null;
            // Holding dbLock keeps a read from opening or closing the shared connection while an
            // insert is using it.
            lock (dbLock)
            try
            {
                string sqlQuery = "SELECT audit_trail_id, activity_time, user_id, activity_id, old_value, new_value, remark FROM audit_trail " +
                    "WHERE activity_time BETWEEN @from AND @to";
                // -1 means no user filter; the same test decides below whether @userId is bound.
                var userId = -1;
                if (!user.Equals("All Users"))
                {
                    userId = UserADO.getInstance().getUser(user).getUid();
                    sqlQuery += " AND user_id = @userId";
                }
                if (iActivity >=0) 
                {
                    sqlQuery += " AND activity_id = @activityId";
                }
                // Example: user "All Users" with iActivity 3 gives "...BETWEEN @from AND @to AND
                // activity_id = @activityId ORDER BY activity_time ASC", with three parameters
                // bound.
                sqlQuery += " ORDER BY activity_time ASC";
                if (sqlConnection.State ==
                ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                MySqlCommand mysqlCmd = new MySqlCommand(sqlQuery, sqlConnection);
                mysqlCmd.Parameters.AddWithValue("@from", startDate);
                mysqlCmd.Parameters.AddWithValue("@to", endDate);
                if (userId >= 0)
                {
                    mysqlCmd.Parameters.AddWithValue("@userId", userId);
                }

                if (iActivity >= 0)
                {
                    mysqlCmd.Parameters.AddWithValue("@activityId", iActivity);
                }

                reader = mysqlCmd.ExecuteReader();

                while (reader.Read())
                {
                    AuditTrailEntry entry = new AuditTrailEntry();
                    entry.activityTime = reader.GetDateTime("activity_time");
                    entry.userId = reader.GetInt32("user_id");
                    entry.activityId = reader.GetInt32("activity_id");
                    // The DBNull test comes first because GetString throws on a NULL column; NULL
                    // text is read back as an empty string.
                    entry.oldValue = reader["old_value"] == DBNull.Value ? "" : reader.GetString("old_value");
                    entry.newValue = reader["new_value"] == DBNull.Value ? "" : reader.GetString("new_value");
                    entry.remark = reader["remark"] == DBNull.Value? "" : reader.GetString("remark");
                    lstAudiTrailEntry.Add(entry);
                }

                return lstAudiTrailEntry;
            }
            catch (Exception e)
            {
                throw new Exception("Error retrieving audit trails from db", e);
            }
            finally
            {
                // The reader is closed before the connection it reads from, and cleanup errors are
                // swallowed so they do not replace the query's result or exception.
                try
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    if (sqlConnection.State ==
                        ConnectionState.Open)
                    {
                        sqlConnection.Close();
                    }
                }
                catch (MySqlException)
                {
                }
            }
        }

        /// <summary>
        /// time is a tick count for the DateTime(long) constructor, in 100-nanosecond units. Unlike
        /// the enum overload, this one applies no activity filter and lets insert errors reach the
        /// caller.
        /// </summary>
        public void saveAuditActivity(long time, int userSID, int iActivity, String newValue,
            String oldValue, String remark)
        {
            AuditTrailEntry entry = new AuditTrailEntry();
            entry.activityId = iActivity;
            entry.activityTime = new DateTime(time);
            entry.newValue = newValue;
            entry.oldValue = oldValue;
            entry.remark = remark;
            entry.userId = userSID;
            insertAuditEntry(entry);
        }

        /// <summary>
        /// Returns without saving when Constants.ListOfApplicationEnumActivity is set and does not
        /// contain this activity; a null list lets every activity through. Any exception is shown
        /// in a message box instead of being thrown, so the caller cannot tell that a save failed.
        /// </summary>
        public void saveAuditActivity(long time, int userSID, enumActivity objEnumActivity, String newValue,
            String oldValue, String remark)
        {
            try
            {
                if ((Constants.ListOfApplicationEnumActivity != null) &&
                    (!Constants.ListOfApplicationEnumActivity.Contains(objEnumActivity))
                    )
                {
                    return;
                }

                AuditTrailEntry objAuditTrailEntry = new AuditTrailEntry();

                // The enum's underlying integer is stored as activity_id; getValueAt maps it back
                // by using it as an index into the enum's value list.
                objAuditTrailEntry.activityId = (int) objEnumActivity;

                objAuditTrailEntry.activityTime = new DateTime(time);

                objAuditTrailEntry.newValue = newValue;

                objAuditTrailEntry.oldValue = oldValue;

                objAuditTrailEntry.remark = remark;

                objAuditTrailEntry.userId = userSID;

                insertAuditEntry(objAuditTrailEntry);
            }
            catch (System.Exception e)
            {
                MessageBox.Show("SaveAuditActivity() Error : " + e.Message);
            }
        }

        /// <summary>
        /// Static lock, so inserts are serialized across instances; reads in getAuditTrails also
        /// take it.
        /// </summary>
        private static readonly Object dbLock = new Object();
        /// <summary>
        /// Inserts one row. A null text field is stored as an empty string, which matches how
        /// getAuditTrails reads NULLs back. Nothing is caught, so errors propagate after the
        /// finally block has closed the connection.
        /// </summary>
        private void insertAuditEntry(AuditTrailEntry entry)
        {
            lock (dbLock)
            {
                try
                {
                    if (sqlConnection.State ==
                    ConnectionState.Closed)
                    {
                        sqlConnection.Open();
                    }
                    MySqlCommand mysqlCmd = new MySqlCommand("INSERT INTO audit_trail (activity_time, user_id, activity_id, " +
                        "old_value, new_value, remark) VALUES (@activity_time, @user_id, @activity_id, @old_value, @new_value, @remark)", sqlConnection);
                    mysqlCmd.Parameters.AddWithValue("@activity_time", entry.activityTime);
                    mysqlCmd.Parameters.AddWithValue("@user_id", entry.userId);
                    mysqlCmd.Parameters.AddWithValue("@activity_id", entry.activityId);
                    mysqlCmd.Parameters.AddWithValue("@old_value", entry.oldValue ?? "");
                    mysqlCmd.Parameters.AddWithValue("@new_value", entry.newValue ?? "");
                    mysqlCmd.Parameters.AddWithValue("@remark", entry.remark ?? "");
                    mysqlCmd.ExecuteNonQuery();
                }
                finally
                {
                    if (sqlConnection.State ==
                        ConnectionState.Open)
                    {
                        sqlConnection.Close();
                    }
                }
            }
        }
    }

    // Generate report data into Datatable object
    class AuditTrailDataTable
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and getDataTable then returns
        /// null.
        /// </summary>
        private DataTable dataTable;
        private AuditTrailTableModel auditTrailTableModel;

        public AuditTrailDataTable()
        {
        }

        /// <summary>
        /// Columns must be added before the rows, because setTableData indexes each row by the
        /// model's column names.
        /// </summary>
        public AuditTrailDataTable(AuditTrailTableModel auditTrailTableModel)
        {
            this.auditTrailTableModel = auditTrailTableModel;
            dataTable = new DataTable("AuditTrail");
            setTableColumn();
            setTableData();
        }

        private void setTableColumn()
        {
            for (int i = 0; i < auditTrailTableModel.getColumnCount(); i++)
            {
                dataTable.Columns.Add(auditTrailTableModel.getColumnName(i));
            }
        }

        private void setTableData()
        {
            for (int row = 0; row < auditTrailTableModel.getRowCount(); row++)
            {
                DataRow dr = dataTable.NewRow();
                for (int col = 0; col < auditTrailTableModel.getColumnCount(); col++)
                {
                    // For LOGIN_ID this triggers a user lookup for every row, and for ACTIVITY it
                    // stores an enumActivity value.
                    dr[auditTrailTableModel.getColumnName(col)] = auditTrailTableModel.getValueAt(row, col);
                }
                dataTable.Rows.Add(dr);
            }
        }

        public DataTable getDataTable()
        {
            return dataTable;
        }


    }

    /// <summary>
    /// Exceptions from the query arrive already wrapped by getAuditTrails and pass through here
    /// unhandled.
    /// </summary>
    public static class AuditTrailManager
    {
        /// <summary>
        /// Get audit trail data table
        /// </summary>
        /// <returns> DataTable </returns>
        public static DataTable GetAuditTrailDataTable(DateTime startDate, DateTime endDate,
            int iActivity, String user)
        {
            List<AuditTrailEntry> lstAuditTrailEntry = AuditTrailADO.getInstance().getAuditTrails(
                startDate, endDate, iActivity, user);

            AuditTrailTableModel model = new AuditTrailTableModel();

            model.setActivities(lstAuditTrailEntry);

            AuditTrailDataTable auditTrailDataTable = new AuditTrailDataTable(model);

            return auditTrailDataTable.getDataTable();
        }
    }

    /** Define data object for all audit trail activity.
     * This data object contain all row count, columns count, editable cell, column size.
     * */
    class AuditTrailTableModel
    {
        /// <summary>
        /// Column indexes 0 to 5, shared by getColumnName, getColumnWidth and getValueAt and
        /// matching getColumnCount's 6.
        /// </summary>
        public const int TIME_STAMP = 0;

        public const int LOGIN_ID = 1;

        public const int ACTIVITY = 2;

        public const int NEW_VALUE = 3;

        public const int OLD_VALUE = 4;

        public const int REMARK = 5;

        /// <summary>
        /// Null until setActivities runs; while null the model reports zero rows and every cell as
        /// an empty string.
        /// </summary>
        private List<AuditTrailEntry> lstAuditTrailEntry = null;

        public AuditTrailTableModel()
        {
        }

        public bool isCellEditable()
        {
            return false;
        }


        public int getColumnCount()
        {
            return 6;
        }


        public int getRowCount()
        {
            if (lstAuditTrailEntry == null)
            {
                return 0;
            }
            else
            {
                return lstAuditTrailEntry.Count;
            }
        }

        
        /// <summary>
        /// An index outside 0 to 5 returns an empty name.
        /// </summary>
        public String getColumnName(int col)
        {
            switch (col)
            {
                case TIME_STAMP:
                    return "Date Time";

                case LOGIN_ID:
                    return "Login";

                case ACTIVITY:
                    return "Activity";

                case NEW_VALUE:
                    return "New Value";

                case OLD_VALUE:
                    return "Old Value";

                case REMARK:
                    return "Remark";

                default:
                    return "";
            }
        }

        /// <summary>
        /// An index outside 0 to 5 falls back to 100.
        /// </summary>
        public int getColumnWidth(int col)
        {
            switch (col)
            {
                case TIME_STAMP:
                    return 125;

                case LOGIN_ID:
                    return 100;

                case ACTIVITY:
                    return 125;

                case NEW_VALUE:
                    return 300;

                case OLD_VALUE:
                    return 300;

                case REMARK:
                    return 300;

                default:
                    return 100;
            }
        }

        /// <summary>
        /// row must lie between 0 and getRowCount()-1, or the list indexer throws; a col outside 0
        /// to 5 returns an empty string.
        /// </summary>
        public Object getValueAt(int row, int col)
        {
            if (lstAuditTrailEntry == null)
            {
                return "";
            }

            switch (col)
            {
                case TIME_STAMP:
                    // Formatted with Constants.DATE_AND_TIME_FORMAT, so the table holds text
                    // rather than a DateTime.
                    return lstAuditTrailEntry[row].activityTime.ToString(Constants.DATE_AND_TIME_FORMAT);

                case LOGIN_ID:
                    // Resolves the stored user id to a name on every call through UserADO's
                    // singleton.
                    return UserADO.getInstance().getUser(lstAuditTrailEntry[row].userId).getUserName();

                case ACTIVITY:

                    // activityId is used as a position in the order EnumToList returns the values;
                    // for example activityId 2 gives the third listed value.
                    List<enumActivity> activities = GeneralUtility.EnumToList<enumActivity>();
                    return activities[lstAuditTrailEntry[row].activityId];

                case NEW_VALUE:
                    return lstAuditTrailEntry[row].newValue;

                case OLD_VALUE:
                    return lstAuditTrailEntry[row].oldValue;

                case REMARK:
                    return lstAuditTrailEntry[row].remark;

                default:
                    return "";
            }
        }

        public void setActivities(List<AuditTrailEntry> lstAuditTrailEntry)
        {
            this.lstAuditTrailEntry = lstAuditTrailEntry;
        }
    }
}
