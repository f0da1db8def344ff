/*
 * Handles user records for the audit trail over a MySQL database: creating and updating users and
 * their roles, checking login credentials and password expiry, keeping a password history, and
 * reading and writing which roles may perform each activity. A single lazily created instance
 * holds one shared connection and SQL text loaded by key from the UserSQL resources. Each method
 * that runs SQL opens that connection when it is closed and closes it again in a finally block.
 * Because the connection is shared, methods that call other data methods (getUser, getAllUsers,
 * authenticateUser) finish their own reads before or after those calls rather than during them.
 * Passwords are stored and compared only as the string getEncryptedPassword produces.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using com.dalrodor.audittrail;

namespace AuditTrail
{
    /// <summary>
    /// This class is used to do user adminstration, user authentication and user authorisation
    /// </summary>
    public class UserADO
    {
        /// <summary>
        /// Outcomes of authenticateUser: INACTIVE_USER when the account exists but is disabled,
        /// FAIL when no password row matches, PASSWORD_EXPIRE when the password matches but is
        /// older than the configured limit, OK otherwise.
        /// </summary>
        public enum AuthenticationResult { OK, INACTIVE_USER, FAIL, PASSWORD_EXPIRE };
        #region Constructors

        /// <summary>
        /// getInstance method returns the UserADO object in the singleton pattern.
        /// </summary>
        /// <returns>UserADO object</returns>
        public static UserADO getInstance()
        {
            // The instance is created on first use only; later calls return the same object, so
            // every caller shares one connection and one copy of the loaded statements.
            if (ado == null)
            {
                // Creating the instance reads the configuration and all statement texts, so any
                // failure there surfaces from this first call.
                ado = new UserADO();
            }
            return ado;
        }
        #endregion
        #region Member Variables
        /// <summary>
        /// Holds the single shared instance handed out by getInstance.
        /// </summary>
        private static UserADO ado;
        /// <summary>
        /// One connection reused by every method; methods open it on demand and close it when they
        /// finish, so no method can rely on it staying open between calls.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlConnection sqlConnection;
        /// <summary>
        /// Configuration read once in the constructor; authenticateUser and notifyPasswordExpirey
        /// take the expiry and notification day counts from it, so changes made after construction
        /// are not seen there.
        /// </summary>
        private Configuration objConfiguration;

        //sql statements
        private String addUserStatement;
        /// <summary>
        /// Statement texts below are filled from resource keys in the constructor, except
        /// removeRolesStatement, which updateUser loads on first use.
        /// </summary>
        private String getAllUsersStatement;
        private String getPasswordStatement;
        private String getRolesStatement;
        private String getUidStatement;
        private String getUserByLoginStatement;
        private String removeRolesStatement;
        private String setActiveStatement;
        private String setPasswordStatement;
        private String setRoleStatement;
        private String updateUserStatement;
        private String getUserByUIDStatement;
        private String addUserPasswordStatement;
        private String getUserHistoryPasswordsStatement;
        private String updateUsersActivityStatement;
        /// <summary>
        /// Holds the SQL that lists every activity id; read by getAllUsersAcitvity.
        /// </summary>
        private String getAllUsersActivityStatemenet;
        private String getUsersActivityStatement;
        private String getUserActivityStatement;
        private String getRoleIDFromNameStatement;

        /// <summary>
        /// Resource lookup for the SQL statements; each GetString key must exist in the UserSQL
        /// resources for the matching field to be set.
        /// </summary>
        private ResourceManager sql = global::AuditTrail.db.UserSQL.ResourceManager;

        #endregion

        /// <summary>
        /// private constructor, opens a connection to the database
        /// </summary>
        private UserADO()
        {
            // Configuration is fetched before the connection so it is available to expiry checks
            // for the whole lifetime of the instance.
            objConfiguration = ConfigurationADO.getInstance().GetConfiguration();
            try {
                // Only builds the connection object; nothing is opened here, which is why every
                // method checks the state and opens it itself.
                sqlConnection = new MySql.Data.MySqlClient.MySqlConnection("SERVER=localhost; PORT=3307; DATABASE=lmaudittrailmd; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD;");
            }

            catch (MySql.Data.MySqlClient.MySqlException mySqlEx)
            {
                // The database error is printed and shown to the user, then rethrown wrapped so
                // getInstance fails rather than returning an unusable object.
                Console.WriteLine(mySqlEx.StackTrace);
                MessageBox.Show("Error connecting to DataBase");
                throw new Exception("Error connecting to db", mySqlEx);
            }            

            //connect to the properties file to sql queries not embedded in code
            try
            {
                // Each statement is looked up once by its resource key; a missing key leaves the
                // field null and the method that uses it fails when it builds its command.
                addUserStatement = sql.GetString("addUser");
                getUidStatement = sql.GetString("getUidByName");
                setRoleStatement = sql.GetString("setRole");
                getPasswordStatement = sql.GetString("getPasswordByLogin");
                getAllUsersStatement = sql.GetString("getAllUsers");
                getRolesStatement = sql.GetString("getRoleList");
                getUserByLoginStatement = sql.GetString("getUserByLogin");
                getUserByUIDStatement = sql.GetString("getUserByUID");
                setActiveStatement = sql.GetString("setActive");
                setPasswordStatement = sql.GetString("setPassword");
                updateUserStatement = sql.GetString("updateUser");
                addUserPasswordStatement = sql.GetString("addUserPassword");
                getUserHistoryPasswordsStatement = sql.GetString("getHistoryPasswordOfUser");
                getUsersActivityStatement = sql.GetString("getUsersActivity");
                getAllUsersActivityStatemenet = sql.GetString("getAllUsersActivity");
                updateUsersActivityStatement = sql.GetString("updateUsersActivity");
                getUserActivityStatement = sql.GetString("getUserActivity");
                getRoleIDFromNameStatement = sql.GetString("getRoleIDFromName");
            }
            catch (MySql.Data.MySqlClient.MySqlException e)
            {
                throw new Exception("Error connecting to db", e);
            }
        }

        /// <summary>
        /// Method to add a new user to the system
        /// </summary>
        /// <param name="user">the User Object associated with the new user</param>
        /// <param name="password">the authentication password of the user</param>
        public void addUser(User user, String password)
        {
            // Reader is declared outside the try so it can be closed before the next command on
            // the same connection.
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            String encoded = "";

            // The password is hashed before any database work, so a hashing failure stops the
            // method before any row is written.
            try { encoded = this.getEncryptedPassword(password); }
            catch (Exception e) { throw new Exception("Error encrypting password", e); }

            try
            {
                // Opened only when closed, since the shared connection may already be open from an
                // earlier step.
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                // First inserts the user row; the database assigns the user's id, which the later
                // steps need.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(addUserStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@login_id", user.getLoginID());
                cmd.Parameters.AddWithValue("@password", encoded);
                cmd.Parameters.AddWithValue("@is_active", user.is_Active());
                cmd.Parameters.AddWithValue("@user_name", user.getUserName());
                cmd.Parameters.AddWithValue("@email", user.getEmail());
                cmd.Parameters.AddWithValue("@department", user.getDept());
                cmd.Parameters.AddWithValue("@designation", user.getDesignation());
                cmd.Parameters.AddWithValue("@modified_date", DateTime.Now);
                cmd.ExecuteNonQuery();

                cmd = null;
                // Reads back the generated id by login id, so login ids must identify a single
                // user for this lookup to be meaningful.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(getUidStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@login_id", user.getLoginID());
                dr = cmd.ExecuteReader();

                // No row means the insert did not produce a findable user, and the method stops
                // before adding roles or history.
                if (!dr.Read())
                {
                    throw new Exception("Unable to retrive user sid");
                }

                user.setUid(dr.GetInt32(0));
                // The reader must be closed before another command runs on this connection,
                // because a MySQL connection allows only one open reader at a time.
                dr.Close();

                cmd = null;
                // One command is reused for every role, clearing its parameters each time; for
                // roles "Admin" and "Auditor" two rows are written with the same user id.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(setRoleStatement, sqlConnection);

                foreach (string role in user.getRoles())
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@user_sid", user.getUid());
                    cmd.Parameters.AddWithValue("@role_name", role);
                    cmd.ExecuteNonQuery();
                }
                // Records the initial password in the history table so later password changes can
                // be checked against it by IsPasswordAvailableInHistory.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(addUserPasswordStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@user_id", user.getUid());
                cmd.Parameters.AddWithValue("@old_password", encoded);
                cmd.Parameters.AddWithValue("@modified_date", DateTime.Now);
                cmd.ExecuteNonQuery();

                cmd= null;
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Only MySQL errors are wrapped here; other exceptions, such as the missing-id
                // case above, pass up unchanged.
                throw new Exception("Error saving user details to db", ex);
            }
            finally
            {
                try
                {
                    // The connection is closed whether the insert succeeded or failed, keeping the
                    // shared connection closed between calls.
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }
        }


        /// <summary>
        /// Checks if the login id and password are valid
        /// </summary>
        /// <param name="loginID">the login id of the user</param>
        /// <param name="password">the authentication password of the user</param>
        /// <returns>if the combination of login id and password is valid </returns>
        public AuthenticationResult authenticateUser(String loginID, String password)
        {
            // The user is loaded first, which opens and closes the shared connection on its own,
            // so the inactive check finishes before this method opens it again.
            User existingUser = this.getUser(loginID);
            // An unknown login id yields null here and falls through to the password check, which
            // then finds no row and ends in FAIL.
            if (existingUser != null && existingUser.is_Active() == false)
                return AuthenticationResult.INACTIVE_USER;
            String encodedGiven = "";

            try { encodedGiven = this.getEncryptedPassword(password); }
            catch (Exception es) { es.StackTrace.ToString(); };

            MySql.Data.MySqlClient.MySqlDataReader dr = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                // Fetches the stored hash and its modified date for this login id.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getPasswordStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@login_id", loginID);
                dr = cmd.ExecuteReader();
                // Both the stored and the given password are hash strings, so equality of the
                // strings is the password check; no row or a mismatch skips to FAIL below.
                if (dr.Read() && dr["password"].ToString().Equals(encodedGiven))
                {
                    // The login id "admin" skips the age check and gets OK whenever its password
                    // matches.
                    if (!loginID.Equals("admin")) //admin password doesn't expire
                    {
                        // Rebuilds the stored modified date from its ticks and measures its age
                        // against now.
                        DateTime dtModified = new DateTime(dr.GetDateTime("modified_date").Ticks);
                        TimeSpan duration = DateTime.Now - dtModified;
                        // For example, with PasswordExpiryDays of 90, a password set 100 days ago
                        // gives TotalDays 100, which is above 90 and returns PASSWORD_EXPIRE; one
                        // set exactly 90 days ago still returns OK.
                        if (duration.TotalDays > this.objConfiguration.PasswordExpiryDays)
                            return AuthenticationResult.PASSWORD_EXPIRE;
                    }
                    return AuthenticationResult.OK;
                }
            }
            catch (Exception e)
            {
                // Any failure while reading, not only MySQL errors, is wrapped in one exception
                // type for the caller.
                throw new Exception("Error retrieving password from db", e);
            }
            finally
            {
                try
                {
                    // Null checks are needed here because the reader and connection may never have
                    // been created or opened if the failure came early.
                    if (dr != null)
                        dr.Close();
                    if (this.sqlConnection.State == System.Data.ConnectionState.Open)
                        this.sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("SqlDataReader close failed", e);
                }
            }
            // Reached only when no matching row was found, so FAIL covers both an unknown login id
            // and a wrong password.
            return AuthenticationResult.FAIL;
        }

        /// <summary>
        /// Method encrypts the password
        /// </summary>
        /// <param name="password">the password to be encrypted</param>
        /// <returns>the encrypted password</returns>
        private string getEncryptedPassword(string password)
        {
            MD5 md5 = null;
            try
            {
                // Computes an MD5 digest of the password text.
                md5 = new MD5CryptoServiceProvider();
            }
            catch (Exception e)
            {

            }

            // The text is turned into bytes with ASCII before hashing, so the same password always
            // yields the same digest and the stored and given values can be compared as strings.
            Encoding encoder = Encoding.ASCII;

            byte[] digest = md5.ComputeHash(encoder.GetBytes(password));
            // The digest is wrapped in Base64Encoder and its GetEncoded string is what the
            // database stores and what every password comparison uses.
            Base64Encoder encoded = new Base64Encoder(digest);

            return encoded.GetEncoded();
        }

        /// <summary>
        /// Returns the List of Users in the system
        /// </summary>
        /// <returns>the List of Users</returns>
        public List<User> getAllUsers()
        {
            // Login ids are collected first and users are built afterwards, because getUser reuses
            // the shared connection and cannot run while this reader is open.
            List<String> userIDs = new List<string>();
            List<User> users = null;
            User user = null;
            MySql.Data.MySqlClient.MySqlDataReader dr = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getAllUsersStatement, sqlConnection);
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    userIDs.Add(dr["login_id"].ToString());
                }

                // The reader and connection are closed before the loop so each getUser call can
                // open the connection on its own.
                dr.Close();
                sqlConnection.Close();

                users = new List<User>();
                // Builds one full User, with roles and activities, per login id, in the order the
                // query returned them.
                for (int i = 0; i < userIDs.Count; i++)
                {
                    user = this.getUser(userIDs[i]);
                    users.Add(user);
                }

            }
            catch (MySql.Data.MySqlClient.MySqlException e)
            {
                throw new Exception("Error retrieving user details from db", e);
            }
            finally
            {
                try
                {
                    // Runs again after the early close above; closing an already closed reader or
                    // connection is harmless there.
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }
            // Returns null only if an exception was thrown before the list was created, and in
            // that case the exception propagates instead.
            return users;
        }

        /// <summary>
        /// Return the list of role names in the system
        /// </summary>
        /// <returns>the list of role names</returns>
        public List<String> getRoleNames()
        {
            List<String> roles = null;
            MySql.Data.MySqlClient.MySqlDataReader dr = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getRolesStatement, sqlConnection);
                dr = cmd.ExecuteReader();

                // The list is created only after the query runs, so an empty table gives an empty
                // list.
                roles = new List<string>();

                while (dr.Read())
                {
                    // Only the first column of each row is read as the role name.
                    roles.Add(((string)dr.GetString(0)));
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException e)
            {
                throw new Exception("Error retrieving role list from db", e);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }
            return roles;
        }

        /// <summary>
        /// Returns the user object the given login id
        /// </summary>
        /// <param name="loginID">the login id of the user</param>
        /// <returns>the User object of the corresponding user</returns>
        public User getUser(String loginID)
        {
            // Looks up one user by login id; returns null when no row matches.
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            User user = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                // The query returns one row per role of the user, so the user fields come from the
                // first row and the role from every row.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getUserByLoginStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@login_id", loginID);
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    // Columns are read by position: 0 id, 3 role name, 4 active flag, 5 name, 6
                    // email, 7 department, 8 designation.
                    user = new User();
                    user.setLoginID(loginID);
                    user.setUid(dr.GetInt32(0));
                    user.addRole(dr.GetString(3));
                    user.setActive(dr.GetBoolean(4));
                    user.setUserName(dr.GetString(5));
                    user.setEmail(dr.GetString(6));
                    user.setDept(dr.GetString(7));
                    user.setDesignation(dr.GetString(8));
                }

                // Remaining rows add further roles; for a user with roles "Admin" and "Auditor"
                // the first row gives "Admin" and this loop adds "Auditor".
                while (dr.Read())
                {
                    user.addRole(dr.GetString(3));
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error retrieving user details from db", e);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("SqlDataReader close failed", e);
                }
            }
            // Activities are loaded only after the connection is closed, because getRoleIDFromName
            // and userActivity each open and close the shared connection themselves.
            if (user != null)
            {
                foreach (string roleName in user.getRoles())
                {
                    // For each role name, its id is looked up and the activities enabled for that
                    // role are passed to setActivitys, one call per role.
                    int roleId = this.getRoleIDFromName(roleName);
                    user.setActivitys(this.userActivity(roleId));
                }
            }
            return user;
        }

        /// <summary>
        /// Returns the user object the given uid
        /// </summary>
        /// <param name="uid">the unique id of the user</param>
        /// <returns></returns>
        public User getUser(int uid)
        {
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            User user = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getUserByUIDStatement, sqlConnection);
                // The id is bound to the @sid parameter of the UID statement.
                cmd.Parameters.AddWithValue("@sid", uid);
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    user = new User();
                    user.setUid(uid);
                    user.setLoginID(dr.GetString(1));
                    user.addRole(dr.GetString(3));
                    user.setActive(dr.GetBoolean(4));
                    user.setUserName(dr.GetString(5));
                    user.setEmail(dr.GetString(6));
                    user.setDept(dr.GetString(7));
                    user.setDesignation(dr.GetString(8));
                }

                // Additional rows add the user's other roles, as in the login-id lookup.
                while (dr.Read())
                {
                    user.addRole(dr.GetString(3));
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException e)
            {
                throw new Exception("Error retrieving user details from db", e);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }

            // Activities are attached per role after the reader and connection are closed, for the
            // same reason as in the other getUser.
            if (user != null)
            {
                foreach (string roleName in user.getRoles())
                {
                    int roleId = this.getRoleIDFromName(roleName);
                    user.setActivitys(this.userActivity(roleId));
                }
            }
            return user;
        }

        /// <summary>
        /// Sets the activation state of the user
        /// </summary>
        /// <param name="loginID">the login id of the user</param>
        /// <param name="isActive">the activation status of the user</param>
        public void setActive(String loginID, bool isActive)
        {
            // Declared outside the try so the catch block can roll it back.
            MySql.Data.MySqlClient.MySqlTransaction transaction = null;
            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                // The update runs inside a transaction and is committed only after it has
                // executed.
                transaction = this.sqlConnection.BeginTransaction();
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(setActiveStatement, sqlConnection);
                cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@is_active", isActive);
                cmd.Parameters.AddWithValue("@login_id", loginID);
                cmd.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (MySql.Data.MySqlClient.MySqlException mysqlEx)
            {
                try
                {
                    // On a MySQL error the change is rolled back, then the error is rethrown
                    // wrapped with a message naming the failed step.
                    transaction.Rollback();
                }
                catch (MySql.Data.MySqlClient.MySqlException es)
                {
                    throw new Exception("Error while attempting to rollback last update to db", mysqlEx);
                }
                throw new Exception("Error while updating user authorisation status to db", mysqlEx);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("Database close failed", e);
                }
            }
        }

        /// <summary>
        /// Method to set the password of the user 
        /// </summary>
        /// <param name="user">the user</param>
        /// <param name="password">the new password</param>
        public void setPassword(User user, String password)
        {
            string encoded = "";

            try { encoded = this.getEncryptedPassword(password); }
            catch (Exception e) { throw new Exception("Error encrypting password", e); }

            MySql.Data.MySqlClient.MySqlTransaction transaction = null;
            try
            {
                // One timestamp is used for both the user row and the history row, so the expiry
                // date and the history entry match exactly.
                DateTime modifiedDate = DateTime.Now;
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                transaction = this.sqlConnection.BeginTransaction();
                // Updates the stored hash and modified date; authenticateUser and
                // notifyPasswordExpirey measure password age from this date.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(setPasswordStatement, sqlConnection);
                cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@password", encoded);
                cmd.Parameters.AddWithValue("@modified_date", modifiedDate);
                cmd.Parameters.AddWithValue("@sid", user.getUid());
                cmd.ExecuteNonQuery();

                // Adds the new hash to the history table so IsPasswordAvailableInHistory can later
                // find it.
                MySql.Data.MySqlClient.MySqlCommand cmdNew = new MySql.Data.MySqlClient.MySqlCommand(addUserPasswordStatement, sqlConnection);
                cmdNew.Parameters.AddWithValue("@user_id", user.getUid());
                cmdNew.Parameters.AddWithValue("@old_password", encoded);
                cmdNew.Parameters.AddWithValue("@modified_date", modifiedDate);
                cmdNew.ExecuteNonQuery();

                // The commit happens only after both statements have run.
                transaction.Commit();
            }
            catch (MySql.Data.MySqlClient.MySqlException mysqlEx)
            {
                try
                {
                    // On a MySQL error the transaction is rolled back before the wrapped error is
                    // rethrown.
                    transaction.Rollback();
                }
                catch (MySql.Data.MySqlClient.MySqlException es)
                {
                    throw new Exception("Error while attempting to rollback last insert to db", mysqlEx);
                }
                throw new Exception("Error while updating user passwords to db", mysqlEx);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("Database close failed", e);
                }
            }
        }

        /// <summary>
        /// Method to update the user details
        /// </summary>
        /// <param name="user">the user</param>
        public void updateUser(User user)
        {
            //update user details
            //reset all user roles
            //add roles given 

            try
            {
                // Updates fields in three steps: the user row, then all role rows removed, then
                // the current roles re-added, so the stored roles end up equal to user.getRoles().
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                // The user row is matched by login id, while the role steps below use the numeric
                // id, so both must be set on the User passed in.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(updateUserStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@is_active", user.is_Active());
                cmd.Parameters.AddWithValue("@user_name", user.getUserName());
                cmd.Parameters.AddWithValue("@email", user.getEmail());
                cmd.Parameters.AddWithValue("@department", user.getDept());
                cmd.Parameters.AddWithValue("@designation", user.getDesignation());
                cmd.Parameters.AddWithValue("@login_id", user.getLoginID());
                cmd.ExecuteNonQuery();

                cmd = null;
                // The remove-roles statement is not read in the constructor, so it is loaded here
                // on first use and kept for later calls.
                if (removeRolesStatement == null)
                {
                    removeRolesStatement = sql.GetString("removeUserRoles");
                }
                // Deletes every role row for this user before re-adding the current ones.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(removeRolesStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@user_sid", user.getUid());
                cmd.ExecuteNonQuery();

                cmd = null;
                if (setRoleStatement == null)
                {
                    setRoleStatement = sql.GetString("setRole");
                }
                // One command is reused: the user id is bound once and the role name parameter is
                // added on the first role and only changed on later ones.
                cmd = new MySql.Data.MySqlClient.MySqlCommand(setRoleStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@user_sid", user.getUid());

                // If the user has no roles, the user is left with none after the delete above.
                foreach (string role in user.getRoles())
                {
                    if (cmd.Parameters.Contains("@role_name"))
                        cmd.Parameters["@role_name"].Value = role;
                    else
                        cmd.Parameters.AddWithValue("@role_name", role);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException exc)
            {
                throw new Exception("Error while updating user details to db", exc);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("Database close failed", e);
                }
            }

        }

        /// <summary>
        /// Method to fetch history of passwords
        /// </summary>
        /// <param name="uid">the unique id of the user</param>
        public List<String> getUserOldPasswords(int uid)
        {
            // Returns the stored hashes of the user's recent passwords, as limited by the
            // configured repeat count.
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            List<String> OldPasswords = new List<string>();
            int nTopRecord;

            //passwords to be read only from history of last max and min repeat count
            nTopRecord = ConfigurationADO.getInstance().GetConfiguration().MaxLastRepeatPasswordCount;
            // The count is raised to at least 1, so a configured 0 or a negative value still reads
            // the latest entry.
            if (nTopRecord < 1)
            {
                nTopRecord = 1;
            }
            // The row limit is written into the SQL text directly rather than bound as a
            // parameter; with a count of 5 every "@limit" in the statement becomes "5".
            string strSQLForUserHistoryPasswords = getUserHistoryPasswordsStatement.Replace("@limit", nTopRecord.ToString());

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                // Builds the command from the text with the limit already written in; only the
                // user id is bound as a parameter.
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(strSQLForUserHistoryPasswords, sqlConnection);
                cmd.Parameters.AddWithValue("@user_id", uid);
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    // Only the first column, the stored hash, is collected.
                    OldPasswords.Add(dr.GetString(0));
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException mySqlEx)
            {
                throw new Exception("Error retrieving user details from db", mySqlEx);
            }
            finally
            {
                try
                {
                    // Null and state checks cover failures that happen before the reader exists or
                    // the connection opens.
                    if (dr != null)
                        dr.Close();
                    if (this.sqlConnection.State == System.Data.ConnectionState.Open)
                        this.sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException mySqlEx)
                {
                    throw new Exception("ResultSet close failed", mySqlEx);
                }
            }
            return OldPasswords;
        }

        /// <summary>
        /// Checks if the password is present in user history
        /// </summary>
        /// <param name="user">the user</param>
        /// <param name="sPassword">password</param>
        /// <returns>true if present in history else false</returns>
        public bool IsPasswordAvailableInHistory(User user, String sPassword)
        {
            // Loads the recent history once and hashes the candidate the same way as at storage,
            // so the check is a plain string match.
            List<String> OldPasswords = this.getUserOldPasswords(user.getUid());
            string encoded = this.getEncryptedPassword(sPassword);

            // Search For an exact match
            if (OldPasswords.Contains(encoded))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// method to get the role settings of the given activities
        /// </summary>
        /// <returns>the list of user activities </returns>
        private List<UserActivity> getUsersAcitvity(List<int> lstActivityIDs)
        {

            // Reader reused for each activity's query and closed at the end of each pass so the
            // next query can run on the shared connection.
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            List<UserActivity> userActivity = new List<UserActivity>();

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                // For each activity id, one query reads every role row for that activity; with ids
                // 3 and 7 the result holds two UserActivity entries in that order.
                foreach (int activityId in lstActivityIDs)
                {

                    MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getUsersActivityStatement, sqlConnection);
                    cmd.Parameters.AddWithValue("@activity_id", activityId);
                    dr = cmd.ExecuteReader();
                    UserActivity activity = new UserActivity(activityId);

                    List<UserActivityActive> activityList = new List<UserActivityActive>();

                    while (dr.Read())
                    {

                        // Each row becomes one role id with its enabled flag for this activity.
                        UserActivityActive userActivityActive = new UserActivityActive();
                        userActivityActive.Role_ID = dr.GetInt32("role_sid");
                        userActivityActive.Is_Active = dr.GetBoolean("is_active");
                        activityList.Add(userActivityActive);
                    }
                    activity.setListUserActivityActive(activityList);
                    userActivity.Add(activity);
                    // Closed inside the loop because the next activity's command needs the
                    // connection free of an open reader.
                    dr.Close();
                }
            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving user details from db", exc);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }

            return userActivity;
        }


        /// <summary>
        /// method to get the list of the user activities
        /// </summary>
        /// <returns>return the list of user activites</returns>
        public List<UserActivity> getAllUsersAcitvity()
        {
            // Collects all activity ids first, then lets the private overload read each activity's
            // role settings.
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            List<int> lstActivityIDs = new List<int>();

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getAllUsersActivityStatemenet, sqlConnection);
                dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    lstActivityIDs.Add(dr.GetInt32("activity_id"));
                }

                // The reader and connection are closed before the overload runs, since it opens
                // the shared connection itself.
                dr.Close();
            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving user details from db", exc);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }

            // The role settings are fetched after this method's own reader is closed.
            return getUsersAcitvity(lstActivityIDs);
        }


        /// <summary>
        /// Turns each enumActivity value into a numeric id using GetHashCode, then loads role
        /// settings through the id-based overload.
        /// </summary>
        public List<UserActivity> getUsersAcitvity(List<enumActivity> lstEnumActivity)
        {


            List<int> lstActivityIDs = new List<int>();
            List<UserActivity> userActivity;

            try
            {
                foreach (enumActivity activity in lstEnumActivity)
                {
                    lstActivityIDs.Add(activity.GetHashCode());
                }


                // Errors from the inner call are wrapped again with the same message.
                userActivity = getUsersAcitvity(lstActivityIDs);
            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving user details from db", exc);
            }
            return userActivity;
        }


        /// <summary>
        /// Writes every role/flag pair of every given activity, one update per pair; there is no
        /// transaction, so a failure partway leaves the earlier updates in place.
        /// </summary>
        public void updateUserActivity(List<UserActivity> lstUserActivity)
        {
            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                foreach (UserActivity userActivity in lstUserActivity)
                {

                    foreach (UserActivityActive active in userActivity.getListUserActivityActive())
                    {
                        // A new command is built for each pair with the activity id, role id and
                        // enabled flag bound.
                        MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(updateUsersActivityStatement, sqlConnection);
                        cmd.Parameters.AddWithValue("@activity_id", userActivity.getActivityID());
                        cmd.Parameters.AddWithValue("@role_sid", active.Role_ID);
                        cmd.Parameters.AddWithValue("@is_active", active.Is_Active);
                        cmd.ExecuteNonQuery();
                    }

                }
            }
            catch (Exception exc)
            {
                throw new Exception("Error while updating user activity details to db", exc);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("Database close failed", e);
                }
            }

        }

        /// <summary>
        /// Returns the activities enabled for a role: only rows whose is_active equals true are
        /// selected.
        /// </summary>
        public List<enumActivity> userActivity(int roleID)
        {
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            List<enumActivity> lstEnumActivity = new List<enumActivity>();

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getUserActivityStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@role_sid", roleID);
                cmd.Parameters.AddWithValue("@is_active", true);
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    int actID = dr.GetInt32("activity_id");
                    // Each stored activity id is cast straight to enumActivity; a number with no
                    // named member still casts without error.
                    enumActivity enumActivity = (enumActivity)actID;
                    lstEnumActivity.Add(enumActivity);
                }

            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving user details from db", exc);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }
            return lstEnumActivity;
        }

        /// <summary>
        /// Returns the numeric id for a role name, or 0 when no row matches.
        /// </summary>
        public int getRoleIDFromName(string roleName)
        {
            MySql.Data.MySqlClient.MySqlDataReader dr = null;
            int roleID = 0;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }

                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getRoleIDFromNameStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@role_name", roleName);
                dr = cmd.ExecuteReader();
                // If several rows match, the loop keeps the last row's id.
                while (dr.Read())
                {
                    roleID = dr.GetInt32("sid");

                }

            }
            catch (Exception exc)
            {
                throw new Exception("Error retrieving user details from db", exc);
            }
            finally
            {
                try
                {
                    dr.Close();
                    sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                    throw new Exception("ResultSet close failed", e);
                }
            }

            return roleID;
        }

        /// <summary>
        /// Shows a message box when the user's password is close to expiring; the login id "admin"
        /// is skipped, as in authenticateUser.
        /// </summary>
        public void notifyPasswordExpirey(string loginID)
        {
            MySql.Data.MySqlClient.MySqlDataReader dr = null;

            try
            {
                if (sqlConnection.State == System.Data.ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(getPasswordStatement, sqlConnection);
                cmd.Parameters.AddWithValue("@login_id", loginID);
                dr = cmd.ExecuteReader();
                // Only a found row for a non-admin login is checked; otherwise nothing is shown.
                if (dr.Read() && !loginID.Equals("admin"))
                {
                    DateTime dtModified = new DateTime(dr.GetDateTime("modified_date").Ticks);
                    // Time left is the expiry moment minus now; with PasswordExpiryDays 90 and a
                    // password set 85 days and 6 hours ago this is 4 days 18 hours.
                    TimeSpan dtDifference = dtModified.AddDays(this.objConfiguration.PasswordExpiryDays) - DateTime.Now;
                    // Compares only whole days, so 4 days 18 hours counts as 4; with
                    // PasswordExpiryDaysNotification 7 the message is shown, and an already
                    // expired password gives a negative count that also passes.
                    if (dtDifference.Days < this.objConfiguration.PasswordExpiryDaysNotification)
                        MessageBox.Show("Your password will expire in " + dtDifference.Days.ToString() + " days " + dtDifference.Hours.ToString() + " hours " + dtDifference.Minutes.ToString() + " minutes.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                // Any exception is caught and ignored, and closing failures are ignored too, so
                // this method never throws to its caller.
                try
                {
                    if (dr != null)
                        dr.Close();
                    if (this.sqlConnection.State == System.Data.ConnectionState.Open)
                        this.sqlConnection.Close();
                }
                catch (MySql.Data.MySqlClient.MySqlException e)
                {
                }
            }
        }

        
    }
}
