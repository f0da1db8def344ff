namespace AuditTrail
{
    /// <summary>
    /// Holds the one current status (logged-in user, last activity) of this program.
    /// </summary>
    public static class ApplicationSystem
    {
        private static readonly CurrentStatus currentStatus = new CurrentStatus();

        public static CurrentStatus getCurrentStatus()
        {
            return currentStatus;
        }

        public static void logoff()
        {
            currentStatus.logoff();
        }
    }
}
