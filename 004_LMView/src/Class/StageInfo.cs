/*
 * Plain data for one stage: its start and end times, an interval, a note and the list of report
 * types attached to it.
 */
using System;
using System.Collections.Generic;

namespace LMView.Class
{
    public class StageInfo
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Interval { get; set; }

        public string Note { get; set; }

        public List<ReportTypes> ReportTypes { get; set; }
    }
}
