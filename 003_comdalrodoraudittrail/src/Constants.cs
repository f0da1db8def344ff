/*
 * Shared SQL text: the date pattern used for every date sent to the database, and the template for
 * creating the audit table.
 */
namespace com.dalrodor.audittrail
{
    public class Constants
    {
        /// <summary>
        /// Uses a 24-hour clock and has no fractional seconds, so times are stored and compared to
        /// the whole second.
        /// </summary>
        public const string strDatabaseDateFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Callers must replace {TABLE_NAME} before running it; IF NOT EXISTS leaves an existing
        /// table as it is.
        /// </summary>
        public static readonly string CREATE_AUDIT_TRAIL_TABLE_STATEMENT = "CREATE TABLE IF NOT EXISTS {TABLE_NAME} (\r\n  `audit_trail_id` int(11) NOT NULL AUTO_INCREMENT,\r\n  `activity_time` datetime NOT NULL,\r\n  `ip_address` varchar(20) DEFAULT NULL,\r\n  `user_id` int(11) NOT NULL,\r\n  `activity_id` int(11) NOT NULL,\r\n  `old_value` varchar(255) DEFAULT NULL,\r\n  `new_value` varchar(255) DEFAULT NULL,\r\n  `remark` varchar(255) DEFAULT NULL,\r\n  `batch_name` varchar(20) DEFAULT NULL,\r\n  PRIMARY KEY (`audit_trail_id`)\r\n) ENGINE=InnoDB  DEFAULT CHARSET=latin1";
    }
}
