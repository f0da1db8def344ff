/*
 * Gives access to a reader and a writer for one audit trail.
 */
namespace com.dalrodor.audittrail
{
    public interface IAuditTrail
    {
        IAuditTrailReader GetAuditTrailReader();
        IAuditTrailWriter GetAuditTrailWriter();
    }
}
