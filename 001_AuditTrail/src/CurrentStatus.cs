/*
 * Keeps the logged-in user and the last activity time in memory and mirrors login, logoff and
 * activity changes to the database through CurrentStatusADO. isAutoLogoutTime compares a tick
 * count with the stored activity time to decide when the user is logged out and the logout
 * recorded in the audit trail.
 */
using System;

namespace AuditTrail
{
    public class CurrentStatus
    {
        private User loggedInUser;
        private DateTime lastActivityTime;

        public void login(User user)
        {
            setLoggedInUser(user);

            // The in-memory user is set before the database call, so if that call throws, the user
            // stays set here but the activity time is not updated.
            CurrentStatusADO.getInstance().login(user);
            setLastActivityTime(DateTime.Now);
        }

        public void logoff()
        {
            setLoggedInUser(null);
            CurrentStatusADO.getInstance().logoff();
        }

        /// <summary>
        /// activityTime is a tick count. An out-of-range value or a database error is only written
        /// to the log and never reaches the caller.
        /// </summary>
        public void saveLastActivityTime(long activityTime)
        {
            try
            {
                var myDate = new DateTime(activityTime);
                setLastActivityTime(myDate);
                CurrentStatusADO.getInstance().saveLastActivityTime(lastActivityTime);
            }
            catch(Exception ex)
            {
                IxveLixLog.WriteMsg("AuditTrail.log", "CurrentStatus @ saveLastActivityTime Ex = " + ex.ToString());
            }
        }

        public bool isAutoLogoutTime(long activityTime)
        {
            // An interval of 0 turns auto logout off.
            if (ConfigurationADO.getInstance().GetConfiguration().AutoLogoutTimeInterval == 0)
            {
                return false;
            }
            // Elapsed ticks are compared with the interval in minutes times one minute of ticks.
            // With an interval of 5, logout happens once more than 3,000,000,000 ticks have
            // passed.
            if ((activityTime - lastActivityTime.Ticks) > (Convert.ToInt64(ConfigurationADO.getInstance().GetConfiguration().AutoLogoutTimeInterval) * Convert.ToInt64(Constants.INACTIVE_TIME_INTERVAL)))
            {
                User loggedInUser = null;
                // If the current status has no logged-in user, nothing is logged off and false is
                // returned, even when the time is up.
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                {
                    loggedInUser = ApplicationSystem.getCurrentStatus().getLoggedInUser();
                    logoff();
                    AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, loggedInUser.getUid(), com.dalrodor.audittrail.enumActivity.LOGOUT, loggedInUser.getLoginID() + " logged out automatically", "-", "");
                    return true;
                }
            }
            return false;
        }

        public User getLoggedInUser()
        {
            return loggedInUser;
        }

        public void setLoggedInUser(User loggedInUser)
        {
            this.loggedInUser = loggedInUser;
        }

        public void setLastActivityTime(DateTime lastActivityTime)
        {
            this.lastActivityTime = lastActivityTime;
        }
    }
}
