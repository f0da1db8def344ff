/*
 * Stores the session state in MySQL, meaning who is logged in and when they were last active,
 * through a single lazily created instance. Each public method loads its SQL text from the
 * CurrentStatusSQL resources the first time it is needed, then opens the shared connection, runs
 * one command and closes the connection in a finally block. Failures are written to AuditTrail.log
 * and then rethrown wrapped in a plain Exception; loadCurrentStatus also shows them to the user.
 */
using MySql.Data.MySqlClient;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AuditTrail
{
    public class CurrentStatusADO
    {
        /// <summary>
        /// Created on the first getInstance call. A failing constructor leaves it null, so the next
        /// call tries again.
        /// </summary>
        private static CurrentStatusADO ado;
        private MySqlConnection sqlConnection;

        /// <summary>
        /// The statement texts stay null until the matching method first reads them from the
        /// resources; after that the cached text is reused.
        /// </summary>
        private string loadCurrentStatusStatement;
        private string logoffStatement;
        private string loginStatement;
        private string setLastActivityTimeStatement;

        public static CurrentStatusADO getInstance()
        {
            if (ado == null)
            {
                ado = new CurrentStatusADO();
            }
            return ado;
        }

        /**
         * Private Constructor.
         */
        private System.Resources.ResourceManager sql = global::AuditTrail.db.CurrentStatusSQL.ResourceManager;

        /// <summary>
        /// Only builds the connection object. Nothing is opened and no statement is loaded until a
        /// method runs.
        /// </summary>
        private CurrentStatusADO()
        {
            try
            {
                sqlConnection = new MySqlConnection("SERVER=localhost; PORT=3307; DATABASE=lmaudittrailmd; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD;");
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ CurrentStatusADO Ex = " + e.ToString());
                throw new Exception("Error connecting to db", e);
            }
        }

        /// <summary>
        /// Returns null when the load statement yields no row. Otherwise it returns a new
        /// CurrentStatus that holds only the first row's last_activity_time and has no logged-in
        /// user set.
        /// </summary>
        public CurrentStatus loadCurrentStatus()
        {
            CurrentStatus currentStatus = null;
            MySqlDataReader rs = null;
            try
            {
                if (loadCurrentStatusStatement == null)
                {
                    loadCurrentStatusStatement = sql.GetString("loadCurrentStatus");
                }
                sqlConnection.Open();
                MySqlCommand command = new MySqlCommand(loadCurrentStatusStatement, sqlConnection);

                rs = command.ExecuteReader();

                /* Get the first record */
                if (rs.Read())
                {
                    currentStatus = new CurrentStatus();
                    currentStatus.setLastActivityTime(rs.GetDateTime("last_activity_time"));
                }

                return currentStatus;
            }
            catch (MySqlException e)
            {
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ loadCurrentStatus Ex = " + e.ToString());
                // A database error is shown to the user in a dialog as well as logged, and is
                // still rethrown afterwards.
                MessageBox.Show("Error retrieving current status from DataBase : " + e.ToString());
                throw new Exception("Error retrieving current status from db", e);
            }
            finally
            {
                /* Close the Result Set */
                try
                {
                    if (rs != null)
                    {
                        rs.Close();
                    }
                    // Closed even when no row was read or the query failed, so the next method can
                    // open the connection again.
                    sqlConnection.Close();
                }
                catch (MySqlException e)
                {
                    IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ loadCurrentStatus Ex1 = " + e.ToString());
                    throw new Exception("ResultSet close failed", e);
                }
            }
        }

        /// <summary>
        /// Marks the user as logged in on the database using their login ID only. Unlike the other
        /// methods, it catches every exception type, logs it and rethrows it wrapped.
        /// </summary>
        public void login(User user)
        {
            try
            {
                if (loginStatement == null)
                {
                    loginStatement = sql.GetString("login");
                }

                sqlConnection.Open();
                MySqlCommand preparedStatement = new MySqlCommand(loginStatement, sqlConnection);

                /* Set the parameters for the prepared statement */
                preparedStatement.Parameters.AddWithValue("@login_id", user.getLoginID());

                /* execute the query */
                preparedStatement.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ login Ex = " + e.ToString());
                throw new Exception("Error while setting current user as logged in on db", e);
            }
            finally
            {
                /* Close the Statement */
                try
                {
                    // Runs after both success and failure; an error while closing is logged and
                    // rethrown wrapped.
                    sqlConnection.Close();
                }
                catch (MySqlException e)
                {
                    IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ login Ex1 = " + e.ToString());
                    throw new Exception("ResultSet close failed", e);
                }
            }
        }

        /// <summary>
        /// Takes no user: the logoff statement runs without any parameters.
        /// </summary>
        public void logoff()
        {
            try
            {
                if (logoffStatement == null)
                {
                    logoffStatement = sql.GetString("logoff");
                }

                sqlConnection.Open();
                MySqlCommand preparedStatement = new MySqlCommand(logoffStatement, sqlConnection);

                /* execute the query */
                preparedStatement.ExecuteNonQuery();

            }
            catch (MySqlException e)
            {
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ logoff Ex = " + e.ToString());
                throw new Exception("Error while logging off current user from db", e);
            }
            finally
            {
                /* Close the Statement */
                try
                {
                    sqlConnection.Close();
                }
                catch (MySqlException e)
                {
                    IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ logoff Ex1 = " + e.ToString());
                    throw new Exception("ResultSet close failed", e);
                }
            }
        }

        public void saveLastActivityTime(DateTime activityTime)
        {
            try
            {
                if (setLastActivityTimeStatement == null)
                {
                    setLastActivityTimeStatement = sql.GetString("setLastActivityTime");
                }

                sqlConnection.Open();
                MySqlCommand preparedStatement = new MySqlCommand(setLastActivityTimeStatement, sqlConnection);

                /* Set the parameters for the prepared statement */
                preparedStatement.Parameters.AddWithValue("@last_activity_time", activityTime);

                /* execute the query */
                preparedStatement.ExecuteNonQuery();

            }
            catch (MySqlException e)
            {
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ saveLastActivityTime Ex = " + e.ToString());
                throw new Exception("Error while setting last activity time to db.", e);
            }
            finally
            {
                /* Close the Statement */
                try
                {
                    sqlConnection.Close();
                }
                catch (MySqlException e)
                {
                    IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatusADO @ saveLastActivityTime Ex1 = " + e.ToString());
                    throw new Exception("ResultSet close failed", e);
                }
            }
        }

    }
}
