using System;
using System.Collections.Generic;

namespace LMView
{
    /// <summary>
    /// One device of a batch file: its identity, batch settings and readings. BatchData holds the
    /// temperatures at [0] and the humidities at [1], index for index with BatchDateTime.
    /// </summary>
    public class LMDevice
    {
        public string SerialNumber { get; set; }
        public string ProductCode { get; set; }
        public string VersionNumber { get; set; }
        public char SupportedSensors { get; set; }
        public Constants.LMType DeviceType { get; set; }
        public bool Enable { get; set; }
        public BatchConfiguration BatchConfiguration { get; set; }
        public List<double[]> BatchData { get; set; }
        public DateTime[] BatchDateTime { get; set; }
        public List<TaggedData> TaggedData { get; set; }
        public List<BatchData> TaggedData1 { get; set; }
        public List<BatchData> BatchData1 { get; set; }

        // 'B' devices log temperature and humidity, the others temperature only.
        public int getBatchChannelCount()
        {
            return SupportedSensors == 'B' ? 2 : 1;
        }
    }
}
