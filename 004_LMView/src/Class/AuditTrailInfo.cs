/*
 * Holds one audit-trail entry: a report start and stop time, a user and an activity. The
 * constructor sets both strings to empty, so they read as "" rather than null until a caller
 * assigns something else.
 */
using System;

namespace LMView.Class
{ 
    public class AuditTrailInfo
    {
        private DateTime startTime;
        private DateTime stopTime;
        private string user, activity;

        public AuditTrailInfo()
        {
            user = "";
            activity = "";
        }

        public DateTime ReportStartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime ReportStopTime
        {
            get { return stopTime; }
            set { stopTime = value; }
        }

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        public string Activity
        {
            get { return activity; }
            set { activity = value; }
        }
    }
}
