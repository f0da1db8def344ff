/*
 * Holds the settings of one logging batch on a device: operator and batch names, start, stop and
 * clock times as DateTime ticks, the storing interval in seconds, the temperature unit, sensor
 * scaling values, and the temperature and humidity alarm lists. Most members are plain get and set
 * pairs, but a few derive values: the device clock is kept as an offset from the PC clock, and the
 * reading count is worked out from start, stop and interval. Because setStopTime uses the current
 * interval and start time, callers set those first.
 */
using System;
using System.Collections.Generic;

namespace LMView
{
    public class BatchConfiguration
    {
        private string operatorName;
        private string batchName;
        private long currentTime;
        private long startTime;
        private long stopTime;
        private long lastEntryTime;
        private int interval;
        private int timeZoneSelection;

        private int numberOfReadingsRemaining;
        private int numberOfReadings;

        private char unit;
        /// <summary>
        /// Difference in ticks between the device clock and the PC clock, written by setCurrentTime
        /// and added back by getCurrentTime.
        /// </summary>
        private long currentTimeOffset;
        private bool displayPermenantOn;
        private bool batchType;

        private enumSensorType objEnumSensorType;

        private double rangeLow;

        private double span;

        private double offset;

        private double multiplier;
        private List<AlarmConfiguration> lstTempAlarmConfig;
        private List<AlarmConfiguration> lstRHAlarmConfig;

        private LittleMasterFile lmFile;



        /// <summary>
        /// Returns a new object on each call, not a shared one.
        /// </summary>
        public static BatchConfiguration getInstance()
        {
            return new BatchConfiguration();
        }

        /// <summary>
        /// Only the unit gets a default, Celsius; all other fields keep their type defaults, so
        /// both alarm lists stay null until set.
        /// </summary>
        public BatchConfiguration()
        {
            
            unit = 'C';
        }

        //TempAlarmConfig
        public List<AlarmConfiguration> getlstTempAlarmConfig()
        {
            return lstTempAlarmConfig;
        }


        //RHAlarmConfig
        public List<AlarmConfiguration> getlstRHAlarmConfig()
        {
            return lstRHAlarmConfig;
        }

        public string getBatchName()
        {
            return batchName;
        }

        /// <summary>
        /// Adds the stored offset to the PC's current time, so the value keeps advancing after
        /// setCurrentTime and two calls give different results.
        /// </summary>
        public long getCurrentTime()
        {
            return DateTime.Now.Ticks + currentTimeOffset;
        }

        public int getInterval()
        {
            return interval;
        }

        public int getTimeZoneSelection()
        {   
            return timeZoneSelection;
        }

        public long getLastEntryTime()
        {
            return lastEntryTime;
        }

        public int getNumberOfReadings()
        {   
            return numberOfReadings;
        }

        /// <summary>
        /// Counts the reading slots from start to stop inclusive, and returns at least one.
        /// Example: start and stop one hour apart with a 60 second interval gives 36000000000 /
        /// 600000000 = 60, plus 1, so 61. The interval must be non-zero, and the division drops any
        /// partial interval.
        /// </summary>
        public int getTotalNumberOfReadings()
        {
            int noOfRead = (int)(((getStopTime() - getStartTime()) / TimeSpan.FromSeconds(getInterval()).Ticks)) + 1;
            return noOfRead > 0 ? noOfRead : 1;
        }

		 

        public string getOperatorName()
        {
            return operatorName;
        }

        public long getStartTime()
        {
            return startTime;
        }

        public long getStopTime()
        {   
            return stopTime;
        }

        public char getUnit()
        {   
            return unit;
        }

        public bool getDisplayPermenantOn()
        {   
            return displayPermenantOn;
        }

        public bool getBatchType()
        {   
            return batchType;
        }

        public void setlstTempAlarmConfig(List<AlarmConfiguration> lstTempAlarmConfig)
        {
            this.lstTempAlarmConfig = lstTempAlarmConfig;
        }


        public void setlstRHAlarmConfig(List<AlarmConfiguration> lstRHAlarmConfig)
        {

            this.lstRHAlarmConfig = lstRHAlarmConfig;
        }

        public void setBatchName(string batchName)
        {
            this.batchName = batchName;
        }

        /// <summary>
        /// Stores only the offset from the PC clock. Example: passing a time two hours ahead of now
        /// stores two hours of ticks, and getCurrentTime then keeps returning now plus two hours.
        /// </summary>
        public void setCurrentTime(long currentTime)
        {
            currentTimeOffset = currentTime - DateTime.Now.Ticks;
        }

        public void setInterval(int interval)
        {   
            this.interval = interval;
        }

        public void setTimeZoneSelection(int timeZoneSelection)
        {
            this.timeZoneSelection = timeZoneSelection;
        }

        public void setLastEntryTime(long lastEntryTime)
        {
            this.lastEntryTime = lastEntryTime;
        }

        public void setNumberOfReadingsRemaining(int numberOfReadingsRemaining)
        {
            this.numberOfReadingsRemaining = numberOfReadingsRemaining;
        }

        public void setOperatorName(string operatorName)
        {
            this.operatorName = operatorName;
        }

        public void setStartTime(long startTime)
        {
            this.startTime = startTime;
        }

        /// <summary>
        /// Also recomputes numberOfReadings from the interval and start time held at this moment,
        /// so setInterval and setStartTime must come first. Unlike getTotalNumberOfReadings it
        /// gives 0, not 1, when the interval is not positive or stop is not after start; otherwise
        /// the two agree.
        /// </summary>
        public void setStopTime(long stopTime)
        {
            this.stopTime = stopTime;
            long interval = TimeSpan.FromSeconds(getInterval()).Ticks;
            if (interval <= 0 || stopTime <= startTime) numberOfReadings = 0;
            else numberOfReadings = (int)((stopTime - startTime) / interval) + 1;
        }

        public void setUnit(char unit)
        {
            this.unit = unit;
        }

        public void setDisplayPermenantOn(bool bDisplay)
        {
            displayPermenantOn = bDisplay;
        }

        public void setBatchType(bool bBatchType)
        {
            batchType = bBatchType;
        }

        public enumSensorType getTypeOfSensor()
        {
            return objEnumSensorType;
        }

        public void setTypeOfSensor(enumSensorType objEnumSensorType)
        {   
            this.objEnumSensorType = objEnumSensorType;
        }

        public double getRangeLow()
        {   
            return rangeLow;
        }

        public void setRangeLow(double rangeLow)
        {   
            this.rangeLow = rangeLow;
        }

        public double getSpan()
        {   
            return span;
        }

        public void setSpan(double span)
        {   
            this.span = span;
        }

        public double getOffset()
        {   
            return offset;
        }

        public void setOffset(double offset)
        {   
            this.offset = offset;
        }

        public double getMultiplier()
        {   
            return multiplier;
        }

        public void setMultiplier(double multiplier)
        {   
            this.multiplier = multiplier;
        }

        /// <summary>
        /// Builds a multi-line summary with CRLF line breaks; the reading count here comes from
        /// getTotalNumberOfReadings, so it is never below 1.
        /// </summary>
        public string toLongString()
        {   
            return "Operator:" + operatorName +
                    "\r\nBatchName:" + batchName +
                    "\r\nCurrentTime:" + currentTime +
                    "\r\nStartTime:" + startTime +
                    "\r\nStopTime:" + getStopTime() +
                    "\r\nInterval:" + interval +
                    "\r\nNumber of Readings:" + getTotalNumberOfReadings() +
                    "\r\nUnit for Temperature:" + unit;
        }

        public string toString()
        {   
            return "BatchName:" + batchName + ", " +
            "StartTime:" + startTime;
        }
    }
}
