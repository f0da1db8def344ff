/*
 * Holds the details of one recorded batch: its name, operator, storage interval, start and stop
 * values, six fixed key/value fields and an open list of further fields. Name and operator start
 * as empty strings; the list starts empty and is never null unless a caller assigns null.
 */
using System.Collections.Generic;

namespace LMView.Class
{
    public class BatchInfo
    {
        private int storeInterval;
        /// <summary>
        /// Kept as raw long values; this class does no conversion to or from dates.
        /// </summary>
        private long batchStartTime, batchStopTime;
        private string batchName, operatorName;
        /// <summary>
        /// Created with the object, so callers can add to BatchFields straight away without
        /// assigning a list first.
        /// </summary>
        private List<KeyValuePair<string, string>> batchFields = new List<KeyValuePair<string, string>>();

        public BatchInfo()
        {
            batchName = "";
            operatorName = "";
        }

        public int StoreInterval
        {
            get { return storeInterval; }
            set { storeInterval = value; }
        }

        public long BatchStartTime
        {
            get { return batchStartTime; }
            set { batchStartTime = value; }
        }

        public long BatchStopTime
        {
            get { return batchStopTime; }
            set { batchStopTime = value; }
        }

        public string BatchName
        {
            get { return batchName; }
            set { batchName = value; }
        }

        public string OperatorName
        {
            get { return operatorName; }
            set { operatorName = value; }
        }

        /// <summary>
        /// Each fixed field is a struct, so an unset field has null key and null value rather than
        /// being absent.
        /// </summary>
        public KeyValuePair<string, string> Field1 { get; set; }
        public KeyValuePair<string, string> Field2 { get; set; }
        public KeyValuePair<string, string> Field3 { get; set; }
        public KeyValuePair<string, string> Field4 { get; set; }
        public KeyValuePair<string, string> Field5 { get; set; }
        public KeyValuePair<string, string> Field6 { get; set; }

        public List<KeyValuePair<string, string>> BatchFields
        {
            get { return batchFields; }
            set { batchFields = value; }
        }
    }
}
