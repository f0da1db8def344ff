/*
 * Reads and writes the application's password and auto-logout settings in a MySQL database through
 * one lazily created shared instance. The constructor builds a connection object and loads both
 * SQL statements from the ConfigurationSQL resources. GetConfiguration and SetConfiguration then
 * each open that same connection, run one statement and close it again in a finally block. A
 * MySqlException from either method is wrapped in a plain Exception that keeps the original as its
 * inner exception.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace AuditTrail
{
    internal class ConfigurationADO
    {
        /// <summary>
        /// Single instance returned by getInstance; it is created on the first request and reused
        /// after that.
        /// </summary>
        private static ConfigurationADO ado;
        private MySqlConnection sqlConnection;
        private string updateConfigurationStatement;
        private string loadConfigurationStatement;

        /// <summary>
        /// The constructor's connection setup and resource lookups run on the first call. If the
        /// constructor throws, the field stays null and the next call tries again.
        /// </summary>
        public static ConfigurationADO getInstance()
        {
            if (ado == null)
            {
                ado = new ConfigurationADO();
            }
            return ado;
        }

        /**
         * Private Constructor.
         */
        private System.Resources.ResourceManager sql = global::AuditTrail.db.ConfigurationSQL.ResourceManager;

        /// <summary>
        /// Field initializers run before this body, so sql is already set when the two statements
        /// are looked up. The connection is only constructed here, not opened; any failure is
        /// printed to the console and rethrown wrapped.
        /// </summary>
        private ConfigurationADO()
        {
            try
            {
                sqlConnection = new MySqlConnection("SERVER=localhost; PORT=3307; DATABASE=lmaudittrailmd; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD; AllowPublicKeyRetrieval=true;");

                updateConfigurationStatement = sql.GetString("updateConfiguration");
                loadConfigurationStatement = sql.GetString("loadConfiguration");
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                throw new Exception("Error connecting to db", e);
            }
        }

        /// <summary>
        /// Returns a new Configuration filled from the first row of the load statement and ignores
        /// any extra rows. With no row, the object keeps whatever a new Configuration holds. Only
        /// MySqlException is wrapped; any other exception passes through unchanged after the
        /// finally block has closed the reader and connection.
        /// </summary>
        public Configuration GetConfiguration()
        {
            MySqlDataReader rs = null;
            Configuration configuration = new Configuration();
            try
            {
                sqlConnection.Open();
                MySqlCommand command = new MySqlCommand(loadConfigurationStatement, sqlConnection);
                rs = command.ExecuteReader();

                /* Get the first record */
                if (rs.Read())
                {
                    configuration.PasswordExpiryDays = rs.GetInt32("password_expiry_days");
                    configuration.PasswordComplexityEnable = rs.GetBoolean("complex_password_enable");
                    configuration.MaxPasswordFailCount = rs.GetInt32("max_pwd_fail_count");
                    configuration.MaxLastRepeatPasswordCount = rs.GetInt32("max_last_repeat_pwd_count");
                    configuration.AutoLogoutTimeInterval = rs.GetInt32("auto_logout_time_interval");
                    // The notification lead time is fixed at 15 rather than read from the row, and
                    // it is set only when a row was found.
                    configuration.PasswordExpiryDaysNotification = 15;
                }
            }
            catch (MySqlException e)
            {
                throw new Exception("Error retrieving user details from db", e);
            }
            finally
            {
                /* Close the Result Set */
                try
                {
                    // rs is still null if Open or ExecuteReader failed, hence the check; the
                    // reader is closed before the connection.
                    if (rs != null)
                    {
                        rs.Close();
                    }
                    if (sqlConnection != null)
                    {
                        sqlConnection.Close();
                    }

                }
                catch (MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }

            }
            return configuration;
        }

        /// <summary>
        /// Writes five settings from objConfiguration through the update statement;
        /// PasswordExpiryDaysNotification is not stored. The parameter names must match the
        /// placeholders in the statement text taken from the resources.
        /// </summary>
        public void SetConfiguration(Configuration objConfiguration)
        {
            try
            {
                sqlConnection.Open();

                MySqlCommand updateCommand = new MySqlCommand(this.updateConfigurationStatement, sqlConnection);

                /* Set the parameters for the prepared statement */
                updateCommand.Parameters.AddWithValue("@password_expiry_days", objConfiguration.PasswordExpiryDays);
                updateCommand.Parameters.AddWithValue("@complex_password_enable", objConfiguration.PasswordComplexityEnable);
                updateCommand.Parameters.AddWithValue("@max_pwd_fail_count", objConfiguration.MaxPasswordFailCount);
                updateCommand.Parameters.AddWithValue("@max_last_repeat_pwd_count", objConfiguration.MaxLastRepeatPasswordCount);
                updateCommand.Parameters.AddWithValue("@auto_logout_time_interval", objConfiguration.AutoLogoutTimeInterval);

                /* execute the query */
                updateCommand.ExecuteNonQuery();

            }
            catch (MySqlException e)
            {
                throw new Exception("Error while updating user details to db", e);
            }
            finally
            {
                /* Close the Statement */
                try
                {
                    // Runs whether or not the update succeeded, so the shared connection is closed
                    // before the next method opens it again.
                    sqlConnection.Close();
                }
                catch (MySqlException ex)
                {
                    throw new Exception("Database close failed", ex);
                }
            }
        }
    }
}
