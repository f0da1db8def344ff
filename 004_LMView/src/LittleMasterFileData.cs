/*
 * Reads a binary logger file that holds one or more device blocks into LMDevice objects, and
 * exposes the header, alarm and sample values as getters and DataTables. The constructor opens the
 * file on the static fs stream and reads the device count. For each device it seeks to fixed
 * header offsets measured from where the previous device's parsing ended, then fills a
 * BatchConfiguration and two four-entry alarm lists. It then calls getTempData to parse the sample
 * area, which begins 1024 bytes past that base. getTempData walks 16-bit words, separating tag
 * records from dated samples, and falls back to fixed-interval reconstruction for version-1 files
 * or when nothing was found; calculateTimeForArray then retimes the plain samples. Scalar fields,
 * arrData and the static values written to Constants end up describing the last device read.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Data;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using com.dalrodor.modbus.util;
using com.dalrodor.util;

namespace LMView
{
    public class LittleMasterFileData
    {
         #region Variable
         /// <summary>
         /// Static, so each constructor call replaces the stream that every instance's read helpers
         /// use.
         /// </summary>
         public static FileStream fs;
         /// <summary>
         /// Reader over fs that every read helper uses, so each read continues from the most recent
         /// Seek done on fs.
         /// </summary>
         BinaryReader br;
         int headerSize;
         short byteOrderMark;
         short unitSize;
         short deviceCount;
         public string operatorName;
         public string batchName;
         public string appVersion;
         string productCode;
         string serialNumber;
         string versionNumber;
         string sStartTime;
         string sStopTime;
         /// <summary>
         /// Times in milliseconds as stored in the file, turned into DateTime by getDateTime;
         /// stopTime may later be replaced by the last sample's time.
         /// </summary>
         long currentTime;
         long startTime;
         long stopTime;
         long firstEntryTime;
         /// <summary>
         /// Filter bounds in milliseconds, used by getRowCount and getRowOffset.
         /// </summary>
         long filterStartTime;
         long filterStopTime;
         string timezoneInfo;
         /// <summary>
         /// The last device's two alarm lists, the same objects given to its BatchConfiguration;
         /// the DataTable methods read them.
         /// </summary>
         List<AlarmConfiguration> TempAlarmConfig;
         List<AlarmConfiguration> RHAlarmConfig;
        int interval;
        char supportedSensors;
        int entryPerRecord;
        /// <summary>
        /// recordLength divided by dataLength gives entryPerRecord.
        /// </summary>
        int recordLength;
        int dataLength;
        double alarmTempHigh;
        double alarmTempLow;
        double alarmHumHigh;
        double alarmHumLow;
        /// <summary>
        /// Filled by the constructor with a DateTime[] and, when there are devices, the temperature
        /// and humidity arrays of the last device.
        /// </summary>
        ArrayList arrData;
        /// <summary>
        /// Times of the device most recently parsed by getTempData; each call replaces the array.
        /// </summary>
        DateTime[] arrDateTime;
        public string __message;

        //Method

        public bool FileInUse(string path)
        {
            // OpenOrCreate creates the file when it is missing instead of reporting it, and the
            // stream is disposed at once. Only an IOException whose message contains the quoted
            // text yields true; any other IOException is rethrown, and other exception types pass
            // through uncaught.
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate)) { }
                return false;

            }
            catch (IOException ex)
            {
                // This method sets __message only on an IOException, so after a successful check
                // it still holds the earlier text.
                __message = ex.Message.ToString();

                if (__message.Contains("The process cannot access the file")) return true;
                else throw;
            }

        }
        /// <summary>
        /// Devices in file order; each is added only once it has been fully parsed.
        /// </summary>
        List<global::LMView.LMDevice> lstLMDevice = new List<LMDevice>();
        /// <summary>
        /// Scratch buffers that each read helper replaces with the array returned by ReadBytes, so
        /// their initial sizes are not relied on.
        /// </summary>
        byte[] sByte = new byte[2];
        byte[] lByte = new byte[8];
        byte[] dtByte = new byte[6];
        /// <summary>
        /// Hex text of the last date bytes parsed, kept between calls.
        /// </summary>
        string stDateTime = "";
        #endregion

        /// <summary>
        /// Exceptions raised while reading do not leave the constructor: they are shown and logged,
        /// and any devices finished before the failure stay in lstLMDevice.
        /// </summary>
        public LittleMasterFileData(string fileName)
        {
            arrData = new ArrayList();
            arrDateTime = null;

            try
            {
                #region Start Reading File

                // br wraps this same stream, so every Seek on fs sets where the next br read
                // begins; each header read below depends on that pairing.
                fs = File.OpenRead(fileName);
                br = new BinaryReader(fs);

                // The device count sits at byte 16. A count of 0 or less skips the loop, leaving
                // arrData with only the null time array set above.
                fs.Seek(16, SeekOrigin.Begin);
                // reading devicde count
                deviceCount = readShort();

                // Base offset of the current device block: 0 for the first device, then the stream
                // position at which the previous device's sample parsing stopped.
                long length = 0;

                for (int i = 0; i < deviceCount; i++)
                {

                    // A new LMDevice and BatchConfiguration is made for each device; every header
                    // field below is read at a fixed offset plus length, e.g. the second device's
                    // header size is read at 18 + length.
                    LMDevice lmDevice = new LMDevice();
                    BatchConfiguration batchConfig = new BatchConfiguration();
                    
                    // headerSize
                    fs.Seek(18 + length, SeekOrigin.Begin);
                    headerSize = readShort();

                    // recordLength
                    fs.Seek(20 + length, SeekOrigin.Begin);
                    recordLength = readShort();

                    // dataLength
                    fs.Seek(22 + length, SeekOrigin.Begin);
                    // dataLength must not be 0, because the next statement divides by it; a
                    // DivideByZeroException there ends reading through the constructor's catch.
                    // For example, 64 / 4 gives 16 entries per record.
                    dataLength = readShort();

                    // entryPerRecord
                    entryPerRecord = recordLength / dataLength;

                    //  byteOrderMark
                    fs.Seek(24 + length, SeekOrigin.Begin);
                    byteOrderMark = readShort();

                    //  appVersion
                    fs.Seek(26 + length, SeekOrigin.Begin);
                    appVersion = readString(5);

                    //  supportedSensors
                    fs.Seek(31 + length, SeekOrigin.Begin);
                    // readChar consumes bytes 31 and 32 as one UTF-16 unit. A value of 'B' selects
                    // the paths elsewhere in this class that also read humidity.
                    supportedSensors = readChar();
                    lmDevice.SupportedSensors = supportedSensors;

                    //  operatorName
                    fs.Seek(34 + length, SeekOrigin.Begin);
                    // operatorName keeps any trailing spaces; only the copy given to batchConfig
                    // is trimmed, while batchName is passed on as read.
                    operatorName = readString(10);

                    batchConfig.setOperatorName(operatorName.TrimEnd(' '));

                    //  batchName
                    fs.Seek(44 + length, SeekOrigin.Begin);
                    batchName = readString(10);

                    batchConfig.setBatchName(batchName);

                    // Interval
                    fs.Seek(78 + length, SeekOrigin.Begin);
                    // The interval is in seconds: later code multiplies it by 1000 to step
                    // millisecond times, and passes it to AddSeconds.
                    interval = readShort();

                    batchConfig.setInterval(interval);

                    fs.Seek(90 + length, SeekOrigin.Begin);
                    // Fields are not read in file order (90 before 54). This is harmless because
                    // every read is preceded by its own Seek.
                    batchConfig.setTimeZoneSelection(readShort());


                    // currentTime
                    fs.Seek(54 + length, SeekOrigin.Begin);
                    currentTime = readLong();

                    batchConfig.setCurrentTime(currentTime);


                    // startTime
                    fs.Seek(62 + length, SeekOrigin.Begin);
                    startTime = readLong();
                    // The text form uses three-letter month names and two spaces between date and
                    // time, unlike the table built in BatchConfigurationDataTable.
                    sStartTime = getDateTime(startTime).ToString("dd-MMM-yyyy  HH:mm:ss");

                    batchConfig.setStartTime(this.startTime);

                    // stopTime
                    fs.Seek(70 + length, SeekOrigin.Begin);
                    stopTime = readLong();
                    sStopTime = getDateTime(stopTime).ToString("dd-MMM-yyyy  HH:mm:ss");

                    batchConfig.setStopTime(this.stopTime);

                    // The first list takes four alarms whose records start at 114, 154, 194 and
                    // 234, and the second takes four at 274, 314, 354 and 394. Within an alarm,
                    // type, event type, set point and the two delay fields are 8 bytes apart, e.g.
                    // alarm 3's set point is at 194 + 16 = 210.
                    List<AlarmConfiguration> lstAlarm1Config = new List<AlarmConfiguration>();
                    List<AlarmConfiguration> lstAlarm2Config = new List<AlarmConfiguration>();

                    // One variable is reassigned to a new AlarmConfiguration before each alarm, so
                    // every list entry is a separate object.
                    AlarmConfiguration AlarmConfig = new AlarmConfiguration();

                    // alarm 1 Configuration

                    //General Information
                    AlarmConfig.setAlarmNo(1);
                    // Alarm Type
                    fs.Seek(114 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(122 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(130 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(138 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(146 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm1Config.Add(AlarmConfig);

                    // alarm 2 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(2);
                    // Alarm Type
                    fs.Seek(154 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(162 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(170 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(178 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(186 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm1Config.Add(AlarmConfig);

                    // alarm 3 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(3);
                    // Alarm Type
                    fs.Seek(194 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(202 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(210 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(218 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(226 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm1Config.Add(AlarmConfig);

                    //-----------------

                    // alarm 4 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(4);
                    // Alarm Type
                    fs.Seek(234 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(242 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(250 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(258 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(266 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm1Config.Add(AlarmConfig);

                    //--------------------REL Alarm----------------------------

                    // alarm 1 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    // Numbering restarts at 1 for the second list; RHAlarmConfigurationDataTable
                    // shows these entries as A5 to A8.
                    AlarmConfig.setAlarmNo(1);
                    // Alarm Type
                    fs.Seek(274 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(282 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(290 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(298 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(306 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm2Config.Add(AlarmConfig);

                    //--------------------------------------

                    // alarm 2 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(2);
                    // Alarm Type
                    fs.Seek(314 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(322 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(330 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(338 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(346 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm2Config.Add(AlarmConfig);

                    // alarm 3 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(3);
                    // Alarm Type
                    fs.Seek(354 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(362 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(370 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(378 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(386 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm2Config.Add(AlarmConfig);

                    //-----------------

                    // alarm 4 Configuration

                    //General Information
                    AlarmConfig = new AlarmConfiguration();
                    AlarmConfig.setAlarmNo(4);
                    // Alarm Type
                    fs.Seek(394 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmType(readShort());

                    // Event Type
                    fs.Seek(402 + length, SeekOrigin.Begin);
                    AlarmConfig.setEventType(readShort());

                    // Set Point
                    fs.Seek(410 + length, SeekOrigin.Begin);
                    AlarmConfig.setSetPoint(readDouble());

                    // Delay HH
                    fs.Seek(418 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayHR(readShort());

                    // Delay MM
                    fs.Seek(426 + length, SeekOrigin.Begin);
                    AlarmConfig.setAlarmDelayMN(readShort());

                    lstAlarm2Config.Add(AlarmConfig);

                    //-----------------

                    batchConfig.setlstTempAlarmConfig(lstAlarm1Config);
                    batchConfig.setlstRHAlarmConfig(lstAlarm2Config);

                    // These fields hold the same list objects handed to batchConfig. Each loop
                    // pass replaces them, so after construction they describe the last device.
                    TempAlarmConfig = lstAlarm1Config;

                    RHAlarmConfig = lstAlarm2Config;

                    // The set points of the first high and the first low alarm of each list.
                    alarmTempHigh = TempAlarmConfig.Where(a => a.getAlarmType() == Constants.ALARM_TYPE.HIGH).Select(a => a.getSetPoint()).FirstOrDefault();
                    // FirstOrDefault yields 0.0 when nothing matches, so a list with no high
                    // alarm, or with only high alarms, reports 0 for the missing set point.
                    alarmTempLow = TempAlarmConfig.Where(a => a.getAlarmType() != Constants.ALARM_TYPE.HIGH).Select(a => a.getSetPoint()).FirstOrDefault();
                    alarmHumHigh = RHAlarmConfig.Where(a => a.getAlarmType() == Constants.ALARM_TYPE.HIGH).Select(a => a.getSetPoint()).FirstOrDefault();
                    alarmHumLow = RHAlarmConfig.Where(a => a.getAlarmType() != Constants.ALARM_TYPE.HIGH).Select(a => a.getSetPoint()).FirstOrDefault();

                    // unitSize
                    fs.Seek(434 + length, SeekOrigin.Begin);
                    unitSize = readShort();

                    // unitSize stays on the instance, and getUnit converts it again on each call.
                    batchConfig.setUnit(Constants.UnitFromFileCode(unitSize));

                    // productCode
                    long lengthReduce = 0;

                    // The product code is tried at 440 first. If that field is blank once NULs are
                    // removed, the product code, serial number, version and time zone fields are
                    // all read 288 bytes earlier, e.g. product code at 152 and serial number at
                    // 158.
                    fs.Seek(440 + length, SeekOrigin.Begin);
                    productCode = readString(6);
                    if (string.IsNullOrWhiteSpace(productCode.Replace("\0", "")))
                    {
                        lengthReduce = -288;
                        fs.Seek(440 + lengthReduce + length, SeekOrigin.Begin);
                        productCode = readString(6);
                    }
                     
                    // Substring(0, 3) needs at least three characters; a shorter code throws, and
                    // reading ends through the constructor's catch. A code starting with 999 is
                    // cut to its first five characters on both the device and productCode.
                    string date = productCode.Substring(0, 3);
                    if (date == "999")
                    {
                        lmDevice.ProductCode = productCode.Substring(0, 5);
                        productCode = productCode.Substring(0, 5);
                    }
                    else
                    {
                        lmDevice.ProductCode = productCode;
                    }



                    // serialNumber
                    fs.Seek(446 + length + lengthReduce, SeekOrigin.Begin);
                    serialNumber = readString(8);
                    lmDevice.SerialNumber = serialNumber;

                    // versionNumber
                    fs.Seek(454 + length + lengthReduce, SeekOrigin.Begin);
                    versionNumber = readString(6);
                    lmDevice.VersionNumber = versionNumber;

                    // timezoneInfo
                    fs.Seek(460 + length + lengthReduce, SeekOrigin.Begin);
                    timezoneInfo = readString(100);
                    // A static on Constants, so after construction it holds the last device's time
                    // zone text.
                    Constants.offlineTimezoneID = timezoneInfo;

                    // Puts the shared reader at the start of this device's sample area;
                    // getTempData begins reading here and records this position for its fallback.
                    fs.Seek(1024 + length, SeekOrigin.Begin);

                    // Constants.LMDeviceType has to be set before getTempData runs, because
                    // GetTaggedData and GetTaggedDataV1 read it to choose their divisor.
                    lmDevice.DeviceType = getLMType(lmDevice.ProductCode);
                    Constants.LMDeviceType = lmDevice.DeviceType;
                    // Get Temperature Data
                    getTempData(lmDevice);
                    // The configuration is attached before validateAndUpdateDevice, which reads
                    // and adjusts its stop time.
                    lmDevice.BatchConfiguration = batchConfig;

                    lmDevice.Enable = true;

                    validateAndUpdateDevice(lmDevice);

                    // The device is added only after parsing, so tags read for it carry a
                    // DeviceNumber equal to its zero-based index.
                    lstLMDevice.Add(lmDevice);

                    // The next device's header offsets are measured from wherever this device's
                    // parsing left the stream, including any bytes the fallback path consumed.
                    length = fs.Position;

                    // When plain samples exist, the stop time becomes the last sample's time
                    // converted back to milliseconds, the inverse of getDateTime. The integer
                    // division drops sub-millisecond ticks, and this replaces any stop time set by
                    // validateAndUpdateDevice.
                    if (lmDevice.BatchData1.Count > 0)
                    {
                        stopTime = lmDevice.BatchData1[lmDevice.BatchData1.Count - 1].DataTime.Ticks - 621356166000000000;
                        stopTime = stopTime / 10000;
                        sStopTime = getDateTime(stopTime).ToString("dd-MMM-yyyy  HH:mm:ss");
                        batchConfig.setStopTime(stopTime);
                    }
                }


                // Only the last device's readings reach arrData: times, temperatures, humidities.
                arrData.Add(arrDateTime);
                // With no devices, only the null time array is added, so arrData then holds one
                // element instead of three.
                if (lstLMDevice.Count > 0)
                {
                    arrData.Add(lstLMDevice[lstLMDevice.Count - 1].BatchData[0]);
                    arrData.Add(lstLMDevice[lstLMDevice.Count - 1].BatchData[1]);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // The full exception text goes to the user and only a fixed line goes to the log;
                // the constructor then returns normally.
                System.Windows.Forms.MessageBox.Show(ex.ToString()); 
                Logger.Log("Error during open and read file.");
            }
            finally
            {
                // fs is static, so this closes the stream shared by all instances. No reads
                // through it work after the constructor returns, and it is cleared so that a later
                // file that fails to open does not close this one again.
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
        }



        /// <summary>
        /// Counts the samples between the filter bounds, including both ends. For example, bounds
        /// 60000 ms apart with a 10 s interval give 6 + 1 = 7. An interval of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public int getRowCount()
        {
            //Added +1 to include the stopTime in the count
            return (int)((filterStopTime - filterStartTime) / (interval * 1000)) + 1;
        }

        #region Getter

        public string getOperatorName()
        {
            return operatorName;
        }

        public string getBatchName()
        {
            return batchName;
        }

        public string getProductCode()
        {
            return productCode;
        }

        public string getSerialNumber()
        {
            return serialNumber;
        }

        public string getVersionNumber()
        {
            return versionNumber;
        }

        public long getCurrentTime()
        {
            return currentTime;
        }
        public long getStartTime()
        {
            return startTime;
        }

        public string getsStartTime()
        {
            return sStartTime;
        }

        protected long getFilterStartTime()
        {
            return filterStartTime;
        }

        public long getStopTime()
        {
            return stopTime;
        }
        public string getsStopTime()
        {
            return sStopTime;
        }
        protected long getFilterStopTime()
        {
            return filterStopTime;
        }

        public int getInterval()
        {
            return interval;
        }

        public char getSupportedSensors()
        {
            return supportedSensors;
        }
        protected int getEntryPerRecord()
        {
            return entryPerRecord;
        }

        protected int getRecordLength()
        {
            return recordLength;
        }

        protected int getDataLength()
        {
            return dataLength;
        }

        //Gives the start index from where the data to be read. 
        public int getRowOffset()
        {
            // Ceiling division of the gap between filter start and first entry by the interval in
            // milliseconds. For example, 2500 ms at a 1 s interval gives (2500 + 999) / 1000 = 3,
            // so a filter start that falls between samples moves to the next sample.
            return (int)(((filterStartTime - firstEntryTime) + (interval * 1000) - 1) / (interval * 1000));
        }

        public char getUnit()
        {
            return Constants.UnitFromFileCode(unitSize);
        }

        public double getAlarmTempHigh()
        {
            return alarmTempHigh;
        }

        public double getAlarmTempLow()
        {
            return alarmTempLow;
        }

        public double getAlarmHumHigh()
        {
            return alarmHumHigh;
        }

        public double getAlarmHumLow()
        {
            return alarmHumLow;
        }

        public long getFirstEntryTime()
        {
            return firstEntryTime;
        }

        public void setFirstEntryTime(long firstEntryTime)
        {
            this.firstEntryTime = firstEntryTime;
        }
        #endregion

        #region read binary data type

        /// <summary>
        /// The two bytes are reversed before BitConverter, which uses host byte order, so on a
        /// little-endian host the most significant byte comes first, e.g. bytes 0x01 0x2C give 300.
        /// When fewer than two bytes remain, BitConverter throws.
        /// </summary>
        private short readShort()
        {
            sByte = br.ReadBytes(2);
            Array.Reverse(sByte);
            return BitConverter.ToInt16(sByte, 0);
        }

        /// <summary>
        /// Uses the reader's default UTF-8 decoding, so one char per byte only holds for
        /// single-byte text. Callers reseek before each field. The text ends at the field's NUL
        /// padding.
        /// </summary>
        private string readString(int length)
        {
            char[] chars = br.ReadChars(length);
            return new string(chars).Split('\0')[0];
        }

        /// <summary>
        /// Uses the same two-byte reversal as readShort but converts to a char, e.g. bytes 0x00
        /// 0x42 give 'B'.
        /// </summary>
        private char readChar()
        {
            sByte = br.ReadBytes(2);
            Array.Reverse(sByte);
            return BitConverter.ToChar(sByte, 0);
        }

        /// <summary>
        /// Eight bytes are reversed into a long under the same byte-order rule; readDouble applies
        /// it to an IEEE 754 double.
        /// </summary>
        private long readLong()
        {
            lByte = br.ReadBytes(8);
            Array.Reverse(lByte);
            return BitConverter.ToInt64(lByte, 0);
        }

        private double readDouble()
        {
            lByte = br.ReadBytes(8);
            Array.Reverse(lByte);
            return BitConverter.ToDouble(lByte, 0);
        }

        /// <summary>
        /// The input is milliseconds: multiplying by 10000 gives 100-ns ticks, and a fixed tick
        /// offset maps value 0 to one set instant, so 1000 lands one second after it. The result
        /// has DateTimeKind.Unspecified.
        /// </summary>
        private DateTime getDateTime(long lDateTime)
        {
            long ldTicks = lDateTime * 10000 + 621356166000000000;
            return new DateTime(ldTicks);
        }

        #endregion

        /// <summary>
        /// Builds a fixed-interval series straight from the file bytes after offset 1024 through
        /// the static fs, so it works only while that stream is open. With sensors 'B' each entry
        /// is 4 bytes (temperature, then humidity), otherwise 2; for example, 400 data bytes give
        /// 100 or 200 entries.
        /// </summary>
        private ArrayList __getTempData()
        {
            arrData = new ArrayList();

            if (supportedSensors == 'B')
            {

                DateTime[] dt = new DateTime[((fs.Length - 1024)) / (2 * 2)];
                double[] temp = new double[((fs.Length - 1024)) / (2 * 2)];
                double[] hum = new double[((fs.Length - 1024)) / (2 * 2)];

                long l = -1;

                for (int i = 1024; i < fs.Length; i = i + 2 * 2)
                {
                    l++;
                    // Times are not read from the file: entry l gets startTime plus l intervals,
                    // e.g. l = 3 at a 60 s interval gives start + 180000 ms.
                    dt[l] = getDateTime(startTime + ((l) * interval * 1000));

                    fs.Seek(i, SeekOrigin.Begin);
                    // Raw values are hundredths, e.g. 2534 becomes 25.34.
                    temp[l] = (double)readShort() / 100;

                    fs.Seek(i + 2, SeekOrigin.Begin);
                    hum[l] = (double)readShort() / 100;
                }
                arrData.Add(dt);
                arrData.Add(temp);
                arrData.Add(hum);
            }
            else
            {
                DateTime[] dt = new DateTime[(fs.Length - 1024) / 2];
                double[] temp = new double[(fs.Length - 1024) / 2];

                long l = -1;

                for (long i = 1024; i < fs.Length; i = i + 2)
                {
                    l++;
                    dt[l] = getDateTime(startTime + ((l) * interval * 1000));

                    fs.Seek(i, SeekOrigin.Begin);
                    temp[l] = (double)readShort() / 100;
                }
                arrData.Add(dt);
                arrData.Add(temp);
            }
            return arrData;
        }

        /// <summary>
        /// Returns the ArrayList the constructor filled, not a copy.
        /// </summary>
        public ArrayList getBatchData()
        {
            return arrData;
        }

        public List<LMDevice> getLMDevices()
        {
            // Returns the list itself, so changes made by a caller are seen by getEnableLMDevices.
            return lstLMDevice;
        }

        public void setLMDevices(List<LMDevice> lstLMDevice)
        {
            // Replaces the list reference; getEnableLMDevices works on whichever list was set
            // last.
            this.lstLMDevice = lstLMDevice;
        }

        public List<LMDevice> getEnableLMDevices()
        {

            // A new list is built on each call, in the original order, holding the devices whose
            // Enable is true at that moment; the constructor sets Enable on every device it reads.
            List<LMDevice> lstEnableLMDevice = new List<LMDevice>();

            foreach (LMDevice lmDevice in lstLMDevice)
            {
                if (lmDevice.Enable)
                    lstEnableLMDevice.Add(lmDevice);
            }

            return lstEnableLMDevice;
        }

        public DataTable TempAlarmConfigurationDataTable()
        {
            // One row per entry of TempAlarmConfig, labelled from A1 upward. Throws
            // NullReferenceException if the constructor failed before that list was assigned.
            DataTable dt = new DataTable();
            dt.Columns.Add("Alarm No");
            dt.Columns.Add("Alarm Type");
            dt.Columns.Add("Event Type");
            dt.Columns.Add("Set Point(C)");
            dt.Columns.Add("Delay(hr:mm)");

            DataRow dr;


             for (int i = 1; i <= TempAlarmConfig.Count; i++)
            {
                dr = dt.NewRow();
                dr[0] = "A" + i.ToString();
                // Only code 0 maps to High or Single; any other code shows Low or Cumulative. The
                // delay joins hours and minutes without padding, e.g. 1 and 5 give 1:5.
                dr[1] = (TempAlarmConfig.ElementAt(i - 1).getAlarmType() == 0) ? "High" : "Low";
                dr[2] = (TempAlarmConfig.ElementAt(i - 1).getEventType() == 0) ? "Single" : "Cumulative";
                dr[3] = TempAlarmConfig.ElementAt(i - 1).getSetPoint().ToString();
                dr[4] = TempAlarmConfig.ElementAt(i - 1).getAlarmDelayHR().ToString() + ":" + TempAlarmConfig.ElementAt(i - 1).getAlarmDelayMN().ToString();
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public DataTable RHAlarmConfigurationDataTable()
        {
            // Compares the stored product code, which may already have been cut to five
            // characters, against the two temperature-only codes, and returns null instead of a
            // table for them.
            if (productCode == Constants.PQS_TEMP_PRODUCT_CODE || productCode == Constants.NONPQS_TEMP_PRODUCT_CODE)
            {
                return null;
            }
            else
            {

                DataTable dt = new DataTable();
                dt.Columns.Add("Alarm No");
                dt.Columns.Add("Alarm Type");
                dt.Columns.Add("Event Type");
                dt.Columns.Add("Set Point(%RH)");
                dt.Columns.Add("Delay(hr:mm)");

                DataRow dr;
                for (int i = 1; i <= RHAlarmConfig.Count; i++)
                {
                    dr = dt.NewRow();
                    // Labels continue after the first list's four rows, so entry 1 appears as A5.
                    int j = i + 4;
                    dr[0] = "A" + j.ToString();
                    dr[1] = (RHAlarmConfig.ElementAt(i - 1).getAlarmType() == 0) ? "High" : "Low";
                    dr[2] = (RHAlarmConfig.ElementAt(i - 1).getEventType() == 0) ? "Single" : "Cumulative";
                    dr[3] = RHAlarmConfig.ElementAt(i - 1).getSetPoint().ToString();
                    dr[4] = RHAlarmConfig.ElementAt(i - 1).getAlarmDelayHR().ToString() + ":" + RHAlarmConfig.ElementAt(i - 1).getAlarmDelayMN().ToString();
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }

        public DataTable BatchConfigurationDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Sr.No");
            dt.Columns.Add("Sr");

            DataRow dr;

            // Transit handling applies when the product code maps to LMExternal or
            // Constants.IsTransitDevice accepts it. The empty check short-circuits, so getLMType
            // is not called with a null or empty code.
            bool isTransitNode = (!String.IsNullOrEmpty(productCode) && Constants.getLMType(productCode) == Constants.LMType.LMExternal) || Constants.IsTransitDevice(productCode);

             dr = dt.NewRow();
            dr[0] = "Batch Name";
            dr[1] = batchName;
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "Operator Name";
            dr[1] = operatorName;
            dt.Rows.Add(dr);

            // Time texts for non-transit devices get a leading apostrophe; transit ones get none.
            string timeZone = isTransitNode ? "" : "'";

            dr = dt.NewRow();
            dr[0] = "Current Time";
            // The table uses dd-MM-yyyy with single spacing, unlike the dd-MMM-yyyy text kept in
            // sStartTime and sStopTime.
            dr[1] = timeZone + getDateTime(currentTime).ToString("dd-MM-yyyy HH:mm:ss");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "Start Time";
            dr[1] = timeZone + getDateTime(startTime).ToString("dd-MM-yyyy HH:mm:ss");
            dt.Rows.Add(dr);
            
            dr = dt.NewRow();
            dr[0] = "Stop Time";
            dr[1] = timeZone + getDateTime(stopTime).ToString("dd-MM-yyyy HH:mm:ss");
            dt.Rows.Add(dr);

            // Transit devices list the interval and the two temperature set points; the others
            // list the interval in seconds and the time zone text with commas turned into spaces.
            if(isTransitNode)
            {

                dr = dt.NewRow();
                dr[0] = "Interval";
                dr[1] = interval;
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr[0] = "Alarm Temp Low";
                dr[1] = alarmTempLow;
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr[0] = "Alarm Temp High";
                dr[1] = alarmTempHigh;
                dt.Rows.Add(dr);
            }
            else
            {

                dr = dt.NewRow();
                dr[0] = "Store interval (Seconds)";
                dr[1] = interval;
                dt.Rows.Add(dr);

                dr = dt.NewRow();
                dr[0] = "TimeZone";
                dr[1] = timezoneInfo.Replace(","," ").ToString();
                dt.Rows.Add(dr);
            }
            return dt;
        }



        /// <summary>
        /// True when the second byte is 0x80 and the first is 0xA1 to 0xA8, 0xB1 to 0xB8 or 0xC1,
        /// seventeen pairs in all. The bytes are tested in stored order, with no reversal.
        /// </summary>
        public bool isAlarmData(byte[] checkByteArray)
        {
            try
            {
                if (checkByteArray[0] == 0xa1 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa2 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa3 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa4 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa5 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa6 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa7 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xa8 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb1 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb2 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb3 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb4 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb5 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb6 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb7 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xb8 && checkByteArray[1] == 0x80 ||
                checkByteArray[0] == 0xc1 && checkByteArray[1] == 0x80
            )
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                // An array shorter than two bytes, as ReadBytes returns at the end of the stream,
                // throws IndexOutOfRangeException and is treated as not a tag; a null array is
                // treated the same way.
                return false;
            }
        }



        /// <summary>
        /// Parses one device's sample area from the current stream position. It stores BatchData
        /// (temperature and humidity arrays), BatchDateTime, the tag lists TaggedData and
        /// TaggedData1, and BatchData1 (plain samples sorted by time) on the device, and replaces
        /// arrDateTime.
        /// </summary>
        private ArrayList getTempData(LMDevice objLMDevice)
        {
            List<double[]> lstBatchData = new List<double[]>();
            List<TaggedData> lstTaggedData = new List<TaggedData>();
            List<BatchData> lstBatchData1 = new List<BatchData>();
            List<BatchData> lstTaggedData1 = new List<BatchData>();

            ArrayList arrLMData = null;

            // Start of the sample area, kept so the fallback can read it again from the beginning.
            long currentPosition = fs.Position;
            long dataLength = 0;
            int skipCounter = 0;
            long td = -1;
            // Stored values are scaled integers: hundredths normally and tenths for LMExternal, so
            // raw 2534 becomes 25.34 or 253.4.
            double dataMultiplier = 100;
            if (objLMDevice.DeviceType == Constants.LMType.LMExternal)
                dataMultiplier = 10;

            // Counts the 2-byte words from offset 1024 to the end of the whole file, not just this
            // device's block. It only caps the loop, which can also stop at the end marker or on
            // an exception.
            dataLength = getFileLength();

            GeneralUtility.TraceService("ReadFileData.log", "----- Device " + objLMDevice.SerialNumber + " Data Start ----- " + System.DateTime.Now.ToString() + " No of data : " + dataLength.ToString());

            // Auto-detect V1 internal flash device by versionNumber V1.x.x
            bool isV1InternalFlash = false;
            try
            {
                // Takes the first run of digits in the version text: V1.2.3 gives 1 and selects
                // the V1 path, while V10.0 gives 10 and does not. A null version, or a digit run
                // too large for int, leaves the flag false.
                var vm = System.Text.RegularExpressions.Regex.Match(versionNumber ?? "", @"(\d+)");
                if (vm.Success && int.Parse(vm.Value) == 1) isV1InternalFlash = true;
            }
            catch { }

            arrLMData = new ArrayList();

            double data = 0.0;

            try
                {
                    // Values from a tag pair found at the very first word. Later tags whose own
                    // readings come back NaN borrow them, and they stay NaN when no such leading
                    // pair exists.
                    double tempValueForAlarm = double.NaN, humValue = double.NaN;

                    // Skip reading loop for V1 internal flash - use fixed-interval reconstruction instead
                    bool skipUniversalReading = isV1InternalFlash;

                    // When the V1 flag is set the loop body never runs, and all parsing happens in
                    // the fallback below.
                    for (int i = 0; !skipUniversalReading && i < dataLength; i++)
                    {
                    // Unlike the header readers, these words are not byte-reversed; the raw bytes
                    // also go to isAlarmData and to the 0x4E check in stored order.
                    byte[] byteArrayRead = br.ReadBytes(2);
                    short dataRead = BitConverter.ToInt16(byteArrayRead, 0);

                    data = (double)(dataRead);

                    #region Processing
                    // A raw value of 8000 only advances the run counter, and any other word resets
                    // it. Constants.FileEndMarkerCount such words in a row end the loop.
                    if (data == 8000)
                    {
                        skipCounter++;
                    }
                    else
                    {
                        skipCounter = 0;

                        if (isAlarmData(byteArrayRead))
                        {
                            // At the first word, a tag pair is checked against the next word. When
                            // both are tag pairs, the two following words become the fallback
                            // temperature and humidity; if the second is not a tag pair, it is
                            // consumed and dropped.
                            if (i == 0)
                            {
                                byte[] checkByteArray = br.ReadBytes(2);

                                if (isAlarmData(checkByteArray))
                                {
                                    tempValueForAlarm = br.ReadInt16() / dataMultiplier;
                                    humValue = br.ReadInt16() / dataMultiplier;
                                }
                            }
                            else
                            {
                                // GetTaggedData reads the rest of the record from the stream. A
                                // null return skips the record without rewinding, so the stream
                                // stays wherever that read stopped.
                                TaggedData taggedData = GetTaggedData(byteArrayRead);

                                if (taggedData != null)
                                {

                                    // Only when both readings are NaN, which GetTaggedData returns
                                    // when its inner tag pair is missing, are the values from the
                                    // first word used.
                                    if (double.IsNaN(taggedData.TagTempValue) && double.IsNaN(taggedData.TagHumValue)) { taggedData.TagTempValue = tempValueForAlarm; taggedData.TagHumValue = humValue; }
                                    BatchData batchData = new BatchData();
                                    batchData.SetTagType( byteArrayRead[0]);
                                    batchData.TempValue = (double)taggedData.TagTempValue;
                                    batchData.HumValue = (double)taggedData.TagHumValue;
                                    batchData.DataTime = (DateTime)taggedData.TagTime;
                                    batchData.DeviceNumber = taggedData.DeviceNumber;

                                    // Humidity is scaled back to its raw value. A record whose raw
                                    // humidity is -1 is left out of both lists, while a NaN
                                    // humidity is kept because NaN never equals -1.
                                    double hunVal = batchData.HumValue * dataMultiplier;
                                    if (hunVal == -1)
                                    {

                                    }
                                    else
                                    {
                                        lstTaggedData1.Add(batchData);
                                        lstTaggedData.Add(taggedData);
                                    }
                                }
                            }

                        }
                        else
                        {
                            #region Date Time
                            // A first byte of 0x4E marks a dated sample. Its second byte and the
                            // next two bytes form the day, month and year parsed below, and a
                            // temperature word and a humidity word follow.
                            if (byteArrayRead[0] == 0x4E) // 'N'
                            {
                                byte[] dateTimeByteArray = br.ReadBytes(2);

                                if (dateTimeByteArray.Length != 2)
                                {
                                    // Returns null from getTempData when fewer than two bytes
                                    // remain, before any list has been stored on the device.
                                    return null;
                                }
                                // Places the three date bytes in file order, the marker word's
                                // second byte first, for conversion to hex text.
                                byte[] byteArray = new byte[1 + dateTimeByteArray.Length];
                                byteArray[0] = byteArrayRead[1];
                                Array.Copy(dateTimeByteArray, 0, byteArray, 1, dateTimeByteArray.Length);

                                stDateTime = HexEncoding.ToString(byteArray);

                                // Convert Raw Date to DateTime format
                                CultureInfo provider = new CultureInfo
("en-US");
                                // Two-digit years resolve within the hundred years ending at 2099.
                                // Text that does not match ddMMyy throws FormatException, which
                                // the catch after the loop takes, ending parsing with the records
                                // gathered so far.
                                provider.Calendar.TwoDigitYearMax = 2099;
                                DateTime tempDateTime = DateTime.ParseExact(stDateTime, "ddMMyy", provider);

                                // td counts dated samples only for the line written to the log
                                // when parsing fails.
                                td++;

                                
                                #endregion

                                #region Temperature Data Parse

                                    DateTime datetimeDate = tempDateTime;

                                    // BinaryReader.ReadInt16 reads little-endian, matching the
                                    // unreversed word decoding above. These day-level times are
                                    // used only to find the earliest sample; calculateTimeForArray
                                    // replaces them.
                                    double tempValue = br.ReadInt16() / dataMultiplier;
                                    double humidValue = br.ReadInt16() / dataMultiplier;

                                    BatchData batchData = new BatchData();
                                    {
                                        batchData.SetTagType(byteArrayRead[0]);
                                        batchData.DataTime = tempDateTime;
                                        batchData.TempValue = tempValue;
                                        batchData.HumValue = humidValue;

                                        double hunVal = batchData.HumValue * dataMultiplier;
                                        if (hunVal == -1)
                                        {

                                        }
                                        else
                                        {
                                            lstBatchData1.Add(batchData);
                                        }
                                    }

                                #endregion

                            }
                        }
                    }
                    #endregion

                    if (skipCounter == Constants.FileEndMarkerCount)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception inside the loop lands here. Lists built so far are kept, and
                // processing continues with the fallback check.
                GeneralUtility.TraceService("ReadFileData.log", "Error on data read no : " + td.ToString());
            }

            // The fallback runs for V1 devices, and whenever the main loop produced neither plain
            // samples nor tag records, for example when the first dated sample failed to parse.
            bool needsInternalFlashFallback = isV1InternalFlash || (lstBatchData1.Count == 0 && lstTaggedData1.Count == 0);
            if (needsInternalFlashFallback)
            {
                try
                {
                    // Internal flash V1 device or no data found: reconstruct from start time and interval
                    fs.Seek(currentPosition, SeekOrigin.Begin);
                    // intIdx counts plain samples only, so tag records do not shift computed
                    // times; safetyCount counts consecutive end-marker words.
                    long intIdx = 0;
                    int safetyCount = 0;
                    // Stops when fewer than two bytes remain, unless a marker or limit value stops
                    // it earlier.
                    while (fs.Position + 2 <= fs.Length)
                    {
                        short rawValueShort = br.ReadInt16();
                        byte lowByte = (byte)(rawValueShort & 0xFF);
                        byte highByte = (byte)((rawValueShort >> 8) & 0xFF);
                        byte[] checkBytes = new byte[2] { lowByte, highByte };
                        // The check pair is built low byte first, the order the bytes have in the
                        // file. A word of exactly 0x8000 is treated as the pair 0xC1 0x80, so it
                        // passes isAlarmData and is read as a V1 tag.
                        if (rawValueShort == unchecked((short)0x8000)) checkBytes = new byte[2] { 0xC1, 0x80 };

                        if (isAlarmData(checkBytes))
                        {
                            // GetTaggedDataV1 consumes the 6 date bytes and two value words with
                            // no inner tag check; a null result drops the record.
                            TaggedData td1 = GetTaggedDataV1(checkBytes);
                            if (td1 != null)
                            {
                                BatchData bd = new BatchData();
                                bd.SetTagType(checkBytes[0]);
                                bd.TempValue = (double)td1.TagTempValue;
                                bd.HumValue = (double)td1.TagHumValue;
                                bd.DataTime = (DateTime)td1.TagTime;
                                bd.DeviceNumber = td1.DeviceNumber;
                                lstTaggedData1.Add(bd);
                                lstTaggedData.Add(td1);
                            }
                        }
                        else if (rawValueShort == Constants.FileEndMarkerValue)
                        {
                            // End-marker words are not stored. Constants.FileEndMarkerCount of
                            // them in a row stop the scan, and any other plain word resets the
                            // run.
                            safetyCount++;
                            if (safetyCount >= Constants.FileEndMarkerCount) break;
                        }
                        else
                        {
                            safetyCount = 0;
                            // A word equal to Constants.dSkipLimit times 100 also stops the scan,
                            // and that word is not stored.
                            if (rawValueShort == (short)(Constants.dSkipLimit * 100)) break;

                            double tempVal = rawValueShort / dataMultiplier;
                            double humVal = double.NaN;

                            // V1 and 'B' files store a second word per sample, which is consumed
                            // in both cases but used as humidity only for 'B', so V1
                            // temperature-only samples get NaN humidity.
                            if (isV1InternalFlash || supportedSensors == 'B')
                            {
                                if (fs.Position + 2 > fs.Length) break;
                                short humRaw = br.ReadInt16();
                                if (supportedSensors == 'B') humVal = humRaw / dataMultiplier;
                            }

                            BatchData bd1 = new BatchData();
                            bd1.SetTagType(0x4E);
                            // Sample times come only from startTime plus intIdx intervals, e.g.
                            // the fourth plain sample at a 30 s interval is 90000 ms after start.
                            bd1.DataTime = getDateTime(startTime + (intIdx * interval * 1000));
                            bd1.TempValue = tempVal;
                            bd1.HumValue = humVal;
                            // Same -1 filter as the main loop, and NaN humidity passes it. A
                            // filtered sample still advances intIdx.
                            if (bd1.HumValue * dataMultiplier != -1)
                                lstBatchData1.Add(bd1);

                            intIdx++;
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A failure keeps whatever samples were added before it.
                    GeneralUtility.TraceService("ReadFileData.log", "Fixed-interval fallback error : " + ex.ToString());
                }
            }

            if (lstBatchData1 != null && lstBatchData1.Count > 0)
            {
                // Retimes all plain samples from startTime and interval, then sorts them by the
                // new times; tag records keep their own clock times. Skipped for an empty list,
                // because calculateTimeForArray reads element 0.
                calculateTimeForArray(lstBatchData1);
                lstBatchData1 = lstBatchData1.OrderBy(x => x.DataTime).ToList();
            }
           


            // Parallel arrays in sorted order: index i of arrDateTime, temp1 and hum describe the
            // same sample.
            double[] temp1 = new double[lstBatchData1.Count];
            double[] hum = new double[lstBatchData1.Count];

            arrDateTime = new DateTime[lstBatchData1.Count];

            for (int i = 0; i < lstBatchData1.Count; i++)
            {
                arrDateTime[i] = lstBatchData1[i].DataTime;
                temp1[i] = (double)lstBatchData1[i].TempValue;
                hum[i] = (double)lstBatchData1[i].HumValue;
            }


            lstBatchData.Add(temp1);
            lstBatchData.Add(hum);

            // BatchData[0] holds temperatures and BatchData[1] humidities; validateAndUpdateDevice
            // and the constructor's arrData step depend on that order.
            objLMDevice.BatchData = lstBatchData;
            objLMDevice.BatchDateTime = arrDateTime;
            objLMDevice.TaggedData = lstTaggedData;
            objLMDevice.TaggedData1 = lstTaggedData1;
            objLMDevice.BatchData1 = lstBatchData1.OrderBy(x => x.DataTime).ToList();
            // The list returned is the class-wide arrData, not this device's data.
            arrLMData = arrData;
        
            return arrLMData;
        }

        /// <summary>
        /// Rebuilds timestamps from the batch start time and the store interval
        /// </summary>
        public void calculateTimeForArray(List<BatchData> lstBatchData)
        {
            // Needs a non-empty list and an interval above 0; with 0, the stepping loop below
            // never advances.
            DateTime dt = getDateTime(startTime);
            int interval = this.interval;

            DateTime firstStart = lstBatchData[0].DataTime;
            int startPointer = 0;
            int endPointer = 0;
            int pointer = 0;
            // Finds the earliest stored time: startPointer is the first index holding it and
            // pointer is the last. For times [D2, D3, D1, D1, D2], startPointer is 2 and pointer
            // is 3.
            for (int i = 0; i < lstBatchData.Count; i++)
            {
                if (lstBatchData[i].DataTime < firstStart)
                {
                    firstStart = lstBatchData[i].DataTime;
                    startPointer = i;
                    pointer = i;
                }
                else if (lstBatchData[i].DataTime == firstStart)
                {
                    pointer = i;
                }
            }

            DateTime date = new DateTime();
            // A startPointer above 0 means the list does not begin at its earliest stored time.
            if (startPointer > 0)
            {
                // Steps from the batch start by whole intervals and keeps the last step not later
                // than one day after the earliest stored time; the <= test includes a step that
                // lands exactly on that bound.
                for (DateTime i = dt; i <= firstStart.AddDays(1); i = i.AddSeconds(interval))
                {
                    date = i;
                }

                // From pointer to the end, times run forward one interval apart, starting at that
                // step.
                for (int k = pointer; k <  lstBatchData.Count; k++)
                {
                    if (k == pointer)
                    {
                        lstBatchData[k].DataTime = date;
                    }
                    else
                    {
                        date = date.AddSeconds(interval);
                        lstBatchData[k].DataTime = date;
                    }
                }
                int count = lstBatchData.Count - 1;
                DateTime skippedDate = lstBatchData[count].DataTime;
                // Entries before startPointer are placed after the list's last time, continuing
                // one interval apart; at 60 s, the first becomes last + 60 s and the second last +
                // 120 s.
                for (int j = 0; j < startPointer; j++)
                {
                    skippedDate = skippedDate.AddSeconds(interval);
                    lstBatchData[j].DataTime = skippedDate;
                }
                skippedDate = lstBatchData[pointer].DataTime;
                // Walks back from pointer, so entries that shared the earliest stored time get
                // consecutive earlier times ending at pointer's time; with startPointer 2 and
                // pointer 3, index 2 becomes one interval before index 3.
                for (int j = pointer; j >= startPointer; j--)
                {                    
                    lstBatchData[j].DataTime = skippedDate;
                    skippedDate = skippedDate.AddSeconds(-interval);
                }
            }
            else
            {
                // When the earliest time is already first, stored times are ignored and each entry
                // gets the start time plus its index in intervals, e.g. 10:00, 10:01 and 10:02 at
                // 60 s.
                DateTime date1 = dt;
                for (int k = 0; k < lstBatchData.Count; k++)
                {
                    if (k != 0)
                    {
                        date1 = date1.AddSeconds(this.interval);
                    }
                    lstBatchData[k].DataTime = date1;
                }
            }
        }


        /// <summary>
        /// Word count of everything after the first 1024 bytes of the file, e.g. a 2048-byte file
        /// gives 512.
        /// </summary>
        private long getFileLength()
        {
            long dataLength = 0;

            if (supportedSensors == 'B')
                dataLength = (fs.Length - 1024) / 2;

            else
                dataLength = (fs.Length - 1024) / 2;

            return dataLength;
        }

        /// <summary>
        /// Counts the trailing temperatures equal to Constants.dSkipLimit, cuts that many entries
        /// from the end of every array in BatchData, and moves the batch stop time back by that
        /// many intervals, e.g. 3 trailing entries at 60 s subtract 180000 ms. A matching value
        /// earlier in the array stays in place.
        /// </summary>
        private void validateAndUpdateDevice(LMDevice lmDevice)
        {
            if (lmDevice.BatchData.Count == 0)
                return;

            double[] dblTemps = lmDevice.BatchData[0];
            int skiLength = 0;


            for (int i = dblTemps.Length - 1; i >= 0; i--)
            {
                if (dblTemps[i] == Constants.dSkipLimit)
                    skiLength++;
                else
                    break;
            }

            if (skiLength > 0)
            {
                List<double[]> TempBatch = new List<double[]>();
                try
                {
                    foreach (double[] dblTemp in lmDevice.BatchData)
                    {
                        // Every array is shortened by the count taken from the temperature array,
                        // so the humidity array is cut by the same amount and stays aligned.
                        double[] temp = new double[dblTemp.Length - skiLength];
                        Array.Copy(dblTemp, 0, temp, 0, temp.Length);
                        TempBatch.Add(temp);
                    }

                    lmDevice.BatchData = null;
                    lmDevice.BatchData = TempBatch;
                    long dt = lmDevice.BatchConfiguration.getStopTime();
                    dt = dt - (lmDevice.BatchConfiguration.getInterval() * skiLength * 1000L);
                    lmDevice.BatchConfiguration.setStopTime(dt);

                }
                catch
                {
                    throw;
                }
            }
        }
                       /// <summary>
                       /// Called with the stream just past a tag word. It reads 6 date bytes parsed
                       /// with Constants.RTC_FORMAT, then one word that must itself be a tag pair;
                       /// if so, one more word is skipped and temperature and humidity follow. If
                       /// not, the tag returns with NaN readings after consuming that word. Any
                       /// read or parse error is logged and yields null.
                       /// </summary>
                       private TaggedData GetTaggedData(byte[] tagByteArray)
        {
            TaggedData tag = new TaggedData();

            // Date and Time
            try
            {
                dtByte = br.ReadBytes(6);

                if (dtByte.Length != 6)
                {
                    return null;
                }

                    // Read 6 bytes of Date and Time
                    stDateTime = HexEncoding.ToString(dtByte);

                // Convert Raw Date to DateTime format
                CultureInfo provider = new CultureInfo
("en-US");
                provider.Calendar.TwoDigitYearMax = 2099;
                // Uses the same two-digit-year rule as the dated samples; text that does not match
                // the format throws, and the catch turns that into null.
                DateTime dtTaggedDate = DateTime.ParseExact(stDateTime, Constants.RTC_FORMAT, provider);
                tag.TagTime = dtTaggedDate;
            
                // Set Tag type
                tag.SetTagType(tagByteArray[0]);
            
                // Number of Decimal allowed
                double tempMultiplier = 100;

                // The divisor comes from the static Constants.LMDeviceType that the constructor
                // sets, not from the device passed to getTempData.
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    tempMultiplier = 10;


                // Temperature
                byte[] byteTempArray = br.ReadBytes(2);
                if (isAlarmData(byteTempArray))
                {
                    br.ReadBytes(2);
                }
                else
                {
                    tag.TagTempValue = double.NaN;
                    tag.TagHumValue = double.NaN;
                    return tag;
                }

                double tempValue = Convert.ToDouble(br.ReadInt16());
                tempValue = tempValue / tempMultiplier;
                tag.TagTempValue = tempValue;
                // RH
                double humidValue = Convert.ToDouble(br.ReadInt16());
                humidValue = humidValue / tempMultiplier;
                tag.TagHumValue = humidValue;

                GeneralUtility.TraceService("ReadFileData.log", "Tag data : " + dtTaggedDate.ToString() + " , " + tempValue.ToString() + " , " + humidValue.ToString());


                // The device being read is not yet in lstLMDevice, so the count equals its
                // zero-based index.
                tag.DeviceNumber = lstLMDevice.Count;
            }
            catch (Exception ex)
            {
                GeneralUtility.TraceService("ReadFileData.log", "Error on tag data read. Error : " + ex.ToString());
                return null;
            }
            return tag;
        }
    
        private Constants.LMType getLMType(string productCode)
        {
            return Constants.getLMType(productCode);
        }

        /// <summary>
        /// In the V1 layout, the 6 date bytes are followed directly by the temperature and humidity
        /// words, with no inner tag pair, and both use the same divisor as GetTaggedData. Short
        /// data or a parse error returns null.
        /// </summary>
        private TaggedData GetTaggedDataV1(byte[] tagByteArray)
        {
            TaggedData tag = new TaggedData();

            try
            {
                // Read 6 bytes BCD date/time
                byte[] dateTimeByteArray = br.ReadBytes(6);
                if (dateTimeByteArray.Length != 6)
                {
                    return null;
                }

                string stDateTimeV1 = HexEncoding.ToString(dateTimeByteArray);

                CultureInfo provider = new CultureInfo("en-US");
                provider.Calendar.TwoDigitYearMax = 2099;
                DateTime dtTaggedDate = DateTime.ParseExact(stDateTimeV1, Constants.RTC_FORMAT, provider);
                tag.TagTime = dtTaggedDate;

                tag.SetTagType(tagByteArray[0]);

                // Number of decimals allowed (keeps parity with existing logic)
                double tempMultiplier = 100;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    tempMultiplier = 10;

                // Read temperature as int16
                double tempValue = Convert.ToDouble(br.ReadInt16());
                tempValue = tempValue / tempMultiplier;
                tag.TagTempValue = tempValue;

                // Read humidity as int16 (parity with other flows even if NA for temp-only)
                double humidValue = Convert.ToDouble(br.ReadInt16());
                humidValue = humidValue / tempMultiplier;
                tag.TagHumValue = humidValue;

                GeneralUtility.TraceService("ReadFileData.log", "V1 Tag data : " + dtTaggedDate.ToString() + " , " + tempValue.ToString() + " , " + humidValue.ToString());
                // DeviceNumber is the zero-based index of the device being parsed, as in
                // GetTaggedData.
                tag.DeviceNumber = lstLMDevice.Count;
            }
            catch (Exception ex)
            {
                GeneralUtility.TraceService("ReadFileData.log", "Error on V1 tag data read. Error : " + ex.ToString());
                return null;
            }

            return tag;
        }
        
    }
}
