/*
 * Write side of an audit trail: adds one entry and reports success.
 */
namespace com.dalrodor.audittrail
{
    public interface IAuditTrailWriter
    {
        bool AddEntry(AuditTrailEntry objAuditTrailEntry);
    }
}
