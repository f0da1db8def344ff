/*
 * Read side of an audit trail: filtered search or the full list of entries.
 */
using System.Collections.Generic;

namespace com.dalrodor.audittrail
{
    public interface IAuditTrailReader
    {
        List<AuditTrailEntry> GetAuditTrailForCriteria(Dictionary<enumAuditTrailSearchCriteria, object> dicOfCriteria);
        List<AuditTrailEntry> GetAllAuditTrail();
    }
}
