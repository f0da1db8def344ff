using com.dalrodor.databaseutil;
using MySql.Data.MySqlClient;

namespace com.dalrodor.lmview
{
    /// <summary>
    /// The job-card store: MariaDB database lmview on port 3307 through MySql.Data. The Database
    /// object opens a connection per call, so creating it here connects to nothing.
    /// </summary>
    public static class AppDatabase
    {
        private static Database database;

        public static Database GetInstance()
        {
            if (database == null)
                database = new Database(typeof(MySqlConnection), "SERVER=localhost; PORT=3307; DATABASE=lmview; UID=lmaudittrailmd; PASSWORD=YOUR_DB_PASSWORD;");
            return database;
        }
    }
}
