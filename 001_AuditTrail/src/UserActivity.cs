/*
 * Wraps an activity ID that is used as a position in the list from
 * Constants.GetListOfEnumActivity, and carries an optional list of role ID and active-flag pairs.
 */
using com.dalrodor.audittrail;
using com.dalrodor.util;
using System.Collections.Generic;

namespace AuditTrail
{
    public class UserActivity
    {
        private int activityID;
        private List<UserActivityActive> lstRoleActive;

        public UserActivity(int activityID)
        {
            this.activityID = activityID;
        }

        public int getActivityID()
        {
            return activityID;
        }

        public enumActivity getEnumActivity()
        {
            // The list is rebuilt on every call. An ID outside its range throws
            // ArgumentOutOfRangeException.
            return Constants.GetListOfEnumActivity()[activityID];
        }

        public string getActivityDescription()
        {
            return GeneralUtility.GetEnumDescription(Constants.GetListOfEnumActivity()[activityID]);
        }

        /// <summary>
        /// Returns null until setListUserActivityActive has been called.
        /// </summary>
        public List<UserActivityActive> getListUserActivityActive()
        {
            return lstRoleActive;
        }

        public void setListUserActivityActive(List<UserActivityActive> lstRoleActive)
        {
            this.lstRoleActive = lstRoleActive;
        }
    }

    public class UserActivityActive
    {
        public int Role_ID { get; set; }
        public bool Is_Active { get; set; }
    }
}
