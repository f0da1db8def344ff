/*
 * Binds a Database object to one table name and hands out readers and writers for it. Each call
 * makes a new reader or writer, and all of them share the same Database object and table name.
 */
using com.dalrodor.databaseutil;

namespace com.dalrodor.audittrail
{
    public class DatabaseAuditTrail : IAuditTrail
    {
        private string tableName;
        private Database objDatabase;

        public DatabaseAuditTrail(Database objDatabase,string tableName)
        {
            this.objDatabase = objDatabase;
            this.tableName = tableName;
        }

        public IAuditTrailReader GetAuditTrailReader()
        {
            IAuditTrailReader objAuditTrailReader = new DatabaseAuditTrailReader(objDatabase,tableName);
            return objAuditTrailReader;
        }

        public IAuditTrailWriter GetAuditTrailWriter()
        {
            IAuditTrailWriter objAuditTrailWriter = new DatabaseAuditTrailWriter(objDatabase,tableName);
            return objAuditTrailWriter;
        }
    }
}
