/*
 * Holds one audit trail record as plain properties, one per column of the audit table. The
 * database reader fills every property from a result row, and the writer sends all of them except
 * auditTrailId, which the table's AUTO_INCREMENT column assigns. Until set, the integer properties
 * are 0, activityTime is the default DateTime and the strings are null. The Serializable attribute
 * lets instances go through .NET serialization.
 */
using System;

namespace com.dalrodor.audittrail
{
    [Serializable]
    public class AuditTrailEntry
    {
        /// <summary>
        /// Read back from audit_trail_id; AddEntry leaves it out of the INSERT, so any value set
        /// here is not stored.
        /// </summary>
        private int auditTrailIdValue;
        public int auditTrailId
        {
            get { return auditTrailIdValue; }
            set { auditTrailIdValue = value; }
        }

        private DateTime activityTimeValue;
        public DateTime activityTime
        {
            get { return activityTimeValue; }
            set { activityTimeValue = value; }
        }

        private string ipAddressValue;
        public string ipAddress
        {
            get { return ipAddressValue; }
            set { ipAddressValue = value; }
        }

        private int userIdValue;
        public int userId
        {
            get { return userIdValue; }
            set { userIdValue = value; }
        }

        private int activityIdValue;
        public int activityId
        {
            get { return activityIdValue; }
            set { activityIdValue = value; }
        }

        private string oldValueValue;
        public string oldValue
        {
            get { return oldValueValue; }
            set { oldValueValue = value; }
        }

        private string newValueValue;
        public string newValue
        {
            get { return newValueValue; }
            set { newValueValue = value; }
        }

        private string remarkValue;
        public string remark
        {
            get { return remarkValue; }
            set { remarkValue = value; }
        }

        private string batchNameValue;
        public string batchName
        {
            get { return batchNameValue; }
            set { batchNameValue = value; }
        }
    }
}
