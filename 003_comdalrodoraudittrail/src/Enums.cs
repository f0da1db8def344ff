/*
 * Enum member names double as column names, used for table checks and search keys.
 */
namespace com.dalrodor.audittrail
{
    /// <summary>
    /// Must keep one member for each table column; VerifyTableFields checks each name as a column.
    /// </summary>
    public enum enumAuditTrailEntryFields
    {
        audit_trail_id,
        activity_time,
        ip_address,
        user_id,
        activity_id,
        old_value,
        new_value,
        remark,
        batch_name
    }

    /// <summary>
    /// from_activity_time and to_activity_time bound a range on activity_time.
    /// </summary>
    public enum enumAuditTrailSearchCriteria
    {
        audit_trail_id,
        from_activity_time,
        to_activity_time,
        ip_address,
        user_id,
        activity_id,
        remark,
        batch_name
    }
}
