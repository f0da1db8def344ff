namespace AuditTrail.db {
    /// <summary>
    ///   A strongly-typed resource class for the SQL statements of AuditTrailSQL.resx.
    /// </summary>
    internal class AuditTrailSQL {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal AuditTrailSQL() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AuditTrail.db.AuditTrailSQL", typeof(AuditTrailSQL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
