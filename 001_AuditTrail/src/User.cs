/*
 * Holds one user's account fields, an active flag, a list of role names and a list of permitted
 * audit-trail activities, each behind a plain get/set method pair. Both lists are handed out as
 * the stored list objects, so a caller that changes them changes the user.
 */
using System.Collections.Generic;

namespace AuditTrail
{
    /// <summary>
    /// A user of the system with his roles and the activities those roles allow.
    /// </summary>
    public class User
    {
        private int uid;
        private string loginID;
        private string userName;
        private string email;
        private string dept;
        private string designation;
        private bool active;
        /// <summary>
        /// Starts empty, and addRole appends without checking, so a role added twice appears twice.
        /// </summary>
        private List<string> roles = new List<string>();
        private List<com.dalrodor.audittrail.enumActivity> activitys = new List<com.dalrodor.audittrail.enumActivity>();

        public int getUid() { return uid; }
        public void setUid(int uid) { this.uid = uid; }

        public string getLoginID() { return loginID; }
        public void setLoginID(string loginID) { this.loginID = loginID; }

        public string getUserName() { return userName; }
        public void setUserName(string userName) { this.userName = userName; }

        public string getEmail() { return email; }
        public void setEmail(string email) { this.email = email; }

        public string getDept() { return dept; }
        public void setDept(string dept) { this.dept = dept; }

        public string getDesignation() { return designation; }
        public void setDesignation(string designation) { this.designation = designation; }

        public bool is_Active() { return active; }
        public void setActive(bool active) { this.active = active; }

        public List<string> getRoles() { return roles; }
        public void addRole(string role) { roles.Add(role); }

        public List<com.dalrodor.audittrail.enumActivity> getActivitys() { return activitys; }
        public void setActivitys(List<com.dalrodor.audittrail.enumActivity> activitys)
        {
            // A null argument becomes an empty list, so getActivitys never returns null. A
            // non-null list is stored as given and stays shared with the caller.
            this.activitys = activitys ?? new List<com.dalrodor.audittrail.enumActivity>();
        }
    }
}
