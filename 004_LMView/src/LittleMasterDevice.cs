/*
 * Represents one connected logger that is reached through a modbus object. The constructors read
 * the device identity block, check the product code, version, channel count and memory size, and
 * store the device type, sensor set and value ranges both in fields and in static Constants
 * values. Configuration methods pack little-endian frames with BinaryWriter and write them to
 * fixed register addresses. They then read the device back into the BatchConfiguration held in
 * config, which downloadDataFromLittleMaster uses to write a file header before streaming file
 * records page by page. Constants.LMDeviceType is set during product-code validation and decides
 * every later choice between a scale of 100 and a scale of 10, so validation must run before
 * scaled values are trusted.
 */
using AuditTrail;
using com.dalrodor.modbus.util;
using com.dalrodor.util;
using LMView.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Derives from refObject. The parameterless constructor takes its shared batch configuration
    /// and modbus object from there.
    /// </summary>
    public class LittleMasterDevice : refObject   
    {
        // ----PRIVATE MEMEBERS--------------
        private modbus              _modbus;
        private progressBar         pb;         
        
        /// <summary>
        /// Filled by readBatchConfiguration and readAlarmConfiguration. The parameterless
        /// constructor uses refObject's shared instance, while the modbus constructor creates a
        /// private one, so only the first kind of device updates the shared configuration.
        /// </summary>
        private BatchConfiguration config;
 
        private SerialPort port;
        private ASCIIEncoding ascii = new ASCIIEncoding();
        private Encoding unicode = Encoding.Unicode;
        /// <summary>
        /// Sensor code set by setSensor from the product code. 'B' turns on humidity and gives two
        /// channels. Every other code ('T', 'H', 'P', 'U') gives one channel.
        /// </summary>
        private char supportedSensors;
        /// <summary>
        /// When true, downloads are written into a temporary copy of the existing file, after its
        /// current contents. The copy is put back over saveFileName only after success. Set it
        /// through IsMultipleDeviceFile before calling downloadDataFromLittleMaster.
        /// </summary>
        private bool bIsMultipleDeviceFile = false;
        private bool isInternalSensor;
        private string serialNumber;
        private string productCode;
        private string version;
        private double maxBatteryVoltage;
        private double midBatteryVoltage;
        private double minBatteryVoltage;
        /// <summary>
        /// Set by setMemorySize to 32000 for LMExternal and 100000 for the other types.
        /// getMaxNumberOfEntries and getMaxNumberOfReadings derive their counts from it.
        /// </summary>
        private int maxNumberOfEntries;
        private double currentBatteryVoltage;
        private int maxChannels;
        private int memorySize;
        private bool isDeviseWithDisplay;
        /// <summary>
        /// Filled by getCurrentData: [0] is the first temperature value, [1] humidity, [2] battery
        /// volts and [3] the second temperature value. The same array object is returned on every
        /// call and overwritten each time.
        /// </summary>
        private double[] lastValues = new double[4];
        private bool supportsTemperature = true;
        private bool supportsHumidity = true;
        /// <summary>
        /// Row 0 holds a Celsius low/high pair and row 1 the matching Fahrenheit pair (50 C equals
        /// 122 F). setupTemperatureRange rewrites both rows from the product code.
        /// </summary>
        private double[,] temperatureRange = new double[,] { { -40, 50 }, { -40, 122 } };
        private double[] humidityRange = new double[] { 0, 100 };
        /// <summary>
        /// While true, readBatchConfiguration moves LMDispo batch times onto the PC clock.
        /// </summary>
        private bool firstUse = true;
        private long lastReadingTime;
        private double[,] valueRanges;
        private string[] channelTags;
        private int numberOfChannels;
        private Constants.LMType enumDeviceType;

        private static readonly object _locker = new object();

        static readonly object locker = new object();

        //---- constructor ---------
        public LittleMasterDevice()
        {
            // Connects to the device held by refObject: it reads and checks identity, derives
            // ranges and battery thresholds, then reads current data, batch configuration and
            // error flags. Any failure sets Constants.OFFLINE and rethrows. Validation failures
            // carry the message "errorDeviceInfo" and have already shown their own warning, so
            // they skip the communication popup and the audit entry.
            Logger.Log(">>> LittleMasterDevice");
            
            // Shares the application-wide configuration object, so readBatchConfiguration below
            // updates what the rest of the UI reads.
            config = refObject.objBatchConfiguration;
            _modbus = objModbus;

            try
            {
                // Fills _modbus.structDeciceId_1, and every identity field read below comes from
                // it, so this call must come first.
                _modbus.GetMEIInfo("60");
                productCode = _modbus.structDeciceId_1.ProductCode;
                Logger.Log("ProductCode  ~~~~~~~~~~~~~~~~~~ " + _modbus.structDeciceId_1.ProductCode);

                // validProductCode does more than check the code. It also sets
                // Constants.LMDeviceType, enumDeviceType, the display flag, supportedSensors and
                // maxNumberOfEntries. The scaling and channel setup below depend on all of these.
                if (!validProductCode()) 
                {                    
                    MyMessageBox.ShowBox("Invalid Product code. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Unvalid Product code. Device doesnot connect.");
                    // The message text is the marker that the second catch tests, so it can
                    // rethrow without showing the C0009 popup a second time.
                    throw new System.Exception("errorDeviceInfo"); 
                }

                version = _modbus.structDeciceId_1.Version;
                Logger.Log("Version      ~~~~~~~~~~~~~~~~~~ " + _modbus.structDeciceId_1.Version);
                // validVersion drops the first character and parses the rest as a number. For
                // example "V2.1" gives 2.1 and passes, while anything below 2 is rejected. A
                // version that is not numeric throws a FormatException, which reaches the generic
                // catch instead of this warning.
                if (!validVersion())
                {
                    MyMessageBox.ShowBox("Device version is lower than software version.\nUpdate Software for communication using this device.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Device version is lower than software version. Update Software for communication using this device.");
                    throw new Exception("errorDeviceInfo"); 
                }
                serialNumber = _modbus.structDeciceId_1.SerialNumber;
                Logger.Log("SerialNumber ~~~~~~~~~~~~~~~~~~ " + _modbus.structDeciceId_1.SerialNumber);
                maxChannels = _modbus.structDeciceId_1.MaxChannel;
                // Devices reporting more than two channels are refused.
                if (maxChannels > 2)
                {
                    MyMessageBox.ShowBox("Incompatible Device. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Incompatible Device. Device doesnot connect.");
                    throw new Exception("errorDeviceInfo"); 
                }
                memorySize = _modbus.structDeciceId_1.MemorySize;
                Logger.Log("MemorySize ~~~~~~~~~~~~~~~~~~ " + _modbus.structDeciceId_1.MemorySize);
                // Memory sizes above 65536 are refused in the same way as too many channels.
                if (memorySize > 65536)
                {
                    MyMessageBox.ShowBox("Incompatible Device. Device doesnot connect.", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    Logger.Log("Warning : Incompatible Device. Device doesnot connect.");
                    throw new Exception("errorDeviceInfo"); 
                }

                // Battery voltages arrive in hundredths of a volt. For example a raw 360 becomes
                // 3.60 V.
                maxBatteryVoltage = _modbus.structDeciceId_1.BatteryVoltageHigh / 100.0;
                midBatteryVoltage = _modbus.structDeciceId_1.BatteryVoltageMedium / 100.0;
                minBatteryVoltage = _modbus.structDeciceId_1.BatteryVoltageLow / 100.0;

                // LM values are in hundredths; external probes report tenths.
                double tempDiv = 100;
                // Example: a raw TemperatureHigh of 500 gives 5.0 with the default divisor of 100,
                // or 50.0 on an external probe, which divides by 10. This relies on
                // validProductCode having already set LMDeviceType.
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    tempDiv = 10;
                Constants.TEMPERATURE_HIGH_RANGE = _modbus.structDeciceId_1.TemperatureHigh / tempDiv;
                Constants.TEMPERATURE_LOW_RANGE = _modbus.structDeciceId_1.TemperatureLow / tempDiv;
                // Fahrenheit limits come from the Celsius ones as C × 1.8 + 32. For example -40
                // stays -40, and 50 becomes 122.
                Constants.TEMPERATURE_F_LOW_RANGE = (Constants.TEMPERATURE_LOW_RANGE * 1.8) + 32;
                Constants.TEMPERATURE_F_HIGH_RANGE = (Constants.TEMPERATURE_HIGH_RANGE * 1.8) + 32;
                Constants.RH_HIGH_RANGE = _modbus.structDeciceId_1.RhHigh / tempDiv;
                Constants.RH_LOW_RANGE = _modbus.structDeciceId_1.RhLow / tempDiv;

                // The 80 and 90 percent levels are plain fractions of the maximum voltage. The 50
                // and 10 percent levels are interpolated between min and max. With min 2.8 V and
                // max 3.6 V, the 50 percent level is 3.2 V and the 10 percent level is 2.88 V.
                Constants.EIGHTY_PERCENT_BATTERY_LEVEL = maxBatteryVoltage * Constants.EIGHTY_PERCENT;
                Constants.NINTY_PERCENT_BATTERY_LEVEL = maxBatteryVoltage * Constants.NINTY_PERCENT;
                Constants.FIFTY_PERCENT_BATTERY_LEVEL = minBatteryVoltage + ((maxBatteryVoltage - minBatteryVoltage) * 50) / 100;
                Constants.TEN_PERCENT_BATTERY_LEVEL = minBatteryVoltage + ((maxBatteryVoltage - minBatteryVoltage) * 10) / 100;
                // The low-battery threshold shares the 10 percent interpolated level.
                Constants.LOW_BATTERY_LEVEL = Constants.TEN_PERCENT_BATTERY_LEVEL;

                // Reads the live values and the device RTC. A communication error here goes to the
                // catch blocks below and leaves the device offline.
                getCurrentData();

                // A default that the sensor check below always overwrites.
                numberOfChannels = 2;

                // Only 'B' devices get a humidity channel. All other sensor codes give one
                // temperature channel, because supportsTemperature stays true in both branches.
                if (supportedSensors == 'B')
                {
                    supportsTemperature = true;
                    supportsHumidity = true;
                    numberOfChannels = 2;
                }
                else
                {
                    supportsHumidity = false;
                    numberOfChannels = 1;
                }

                // Both arrays are sized by channel count. Tags are placed in the order temperature
                // first, then humidity.
                channelTags = new string[numberOfChannels];
                valueRanges = new double[numberOfChannels, 2];

                // i is the next free channel slot. Incrementing it after the temperature slot puts
                // humidity, when present, in slot 1.
                int i = 0;
                if (supportsTemperature)
                {
                    channelTags[i] = "Temperature";
                    valueRanges[i++, 0] = temperatureRange[0, 0];
                }
                if (supportsHumidity)
                {
                    channelTags[i] = "Humidity";
                }

                if (supportsTemperature)
                {
                    // Reads index 3 of productCode, which the identity read above has already set.
                    setupTemperatureRange();
                }

                // OFFLINE is cleared only after identity and current data have been read
                // successfully. The batch configuration is then read while the device counts as
                // online.
                Constants.OFFLINE = false;
                readBatchConfiguration();

                // Log any active error flags stored on the device.
                logErrorFlags();
            }
            catch (System.IO.IOException ex)
            {
                // Covers serial or transport IO failures. These always lead to the offline popup,
                // except during the first run, and to an audit entry.
                Logger.Log("Error : constructor LittleMasterDevice \r" + ex.ToString());
                Constants.OFFLINE = true;
                // The popup is suppressed on the application's first run. The finally block clears
                // that flag, so later failures show it.
                if (!Constants.APPS_FIRST_TIME_RUN)
                    MyMessageBox.ShowBox("Error : C0009\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);

                // The audit entry goes under the logged-in user. When no one is logged in, it goes
                // under a fixed fallback account that is looked up by name.
                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), (int)enumActivity.COMM_FAILURE, "Error : C0009, Error Communicating With Device....", "", "");
                else
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, UserADO.getInstance().getUser("aqwire").getUid(), (int)enumActivity.COMM_FAILURE, "Error : C0009, Error Communicating With Device....", "", "");

                // Rethrowing lets the caller see that construction failed. The object is never
                // usable after this.
                throw;
            }
            catch (System.Exception ex)
            {
                Logger.Log("Error : constructor LittleMasterDevice \r" + ex.ToString());
                Constants.OFFLINE = true;

                // Validation failures have already shown their specific warning, so they rethrow
                // before the generic communication popup and audit entry.
                if (ex.Message == "errorDeviceInfo")
                    throw;

                if (!Constants.APPS_FIRST_TIME_RUN)
                    MyMessageBox.ShowBox("Error : C0009\nError Communicating With Device....\nSwitching To Offline Mode", "Warning", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);

                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), (int)enumActivity.COMM_FAILURE, "Error : C0009, Error Communicating With Device....", "", "");
                else
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, UserADO.getInstance().getUser("aqwire").getUid(), (int)enumActivity.COMM_FAILURE, "Error : C0009, Error Communicating With Device....", "", "");

                throw;
            }
            finally
            {
                // Runs on success and on failure, so only the first construction attempt can
                // suppress the popup.
                Constants.APPS_FIRST_TIME_RUN = false;
            }
        }

        public LittleMasterDevice(modbus mb)
        {
            // A lighter connection path for a caller-supplied modbus object. It skips the version,
            // channel and memory checks and the range setup, and uses its own BatchConfiguration
            // instead of the shared one.
            _modbus = mb;
            config = new BatchConfiguration();

            try
            {
                _modbus.GetMEIInfo("60");
                productCode = _modbus.structDeciceId_1.ProductCode;
                version = _modbus.structDeciceId_1.Version;
                serialNumber = _modbus.structDeciceId_1.SerialNumber;
                maxChannels = _modbus.structDeciceId_1.MaxChannel;

                // getCurrentData runs before validProductCode here. Its divide-by-10 or
                // divide-by-100 choice therefore uses whatever Constants.LMDeviceType was left by
                // an earlier device.
                getCurrentData();
                // The boolean result is not used. The call is made for its side effects on device
                // type, sensor code, display flag and memory size.
                validProductCode();

                // Only sensor code 'B' gives two channels.
                numberOfChannels = supportedSensors == 'B' ? 2 : 1;
                
                readBatchConfiguration();                
            }
            catch (Exception ex)
            {
                Constants.OFFLINE = true;
                Logger.Log("Error : LittleMasterDevice(mb) - device not responding \r" + ex.ToString());
                MyMessageBox.ShowBox("Device is not responding.\nPlease check the USB connection, make sure the device is switched on, and try again.", "Device Not Responding", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                // Every exception is replaced by one carrying "errorDeviceInfo", so callers see
                // the same marker as a validation failure. The original exception text appears
                // only in the log.
                throw new Exception("errorDeviceInfo"); 
            }
        }

        public modbus GetModbusObject()
        {
            return _modbus;
        }

        /// <summary>
        /// Reads the device error flags and writes them to the log file.
        /// </summary>
        public void logErrorFlags()
        {
            // Decodes the first eight bytes of the error-flag registers as four Int16 counters, in
            // the order temperature, RH, communication, battery. Exceptions are logged and not
            // rethrown, so the constructor still completes when this read fails.
            try
            {
                byte[] flags = getErrorFlags();
                System.IO.Stream s = new MemoryStream(flags);
                s.Seek(0, System.IO.SeekOrigin.Begin);

                int tempFailure = readShort(s);
                int rhFailure = readShort(s);
                int commFailure = readShort(s);
                int batteryFailure = readShort(s);

                Logger.Log("---------- Error Flags ----------");
                Logger.Log("Temperature Failure : " + tempFailure);
                Logger.Log("RH Failure : " + rhFailure);
                Logger.Log("Communication Failure : " + commFailure);
                Logger.Log("Battery Faliure : " + batteryFailure);
                Logger.Log("---------------------------------");
            }
            catch (Exception ex)
            {
                Logger.Log("Log Error Flags : " + ex.Message);
            }
        }

        private void setupTemperatureRange()
        {
            // Index 3 of the product code picks the low limits. 'B' keeps -40 C and -40 F. Any
            // other character gives -20 C and -4 F (the same temperature in both scales). The
            // highs stay at 50 C and 122 F.
            char charAtPos3 = getProductCode()[3];

            temperatureRange[0, 0] = charAtPos3 == 'B' ? -40 : -20;
            temperatureRange[0, 1] = 50;
            temperatureRange[1, 0] = charAtPos3 == 'B' ? -40 : -4;
            temperatureRange[1, 1] = 122;
        }

        public char getSupportedSensors()
        {
            return supportedSensors;
        }

        public Constants.LMType getDeviceType()
        {
            return enumDeviceType;
        }

        public bool SupportsHumidity()
        {
            return supportsHumidity;
        }

        public bool SupportsTemperature()
        {
            return supportsTemperature;
        }

        //---- END constructors --------- 

        //---- Helper methods to read various datatypes from bytearray ---------
        private int readByte(System.IO.Stream s)
        {
            // Returns -1 at the end of the stream. Callers that cast the result to byte turn that
            // into 255.
            int b = s.ReadByte();
            return b;
        }

        private Int16 readShort(System.IO.Stream s)
        {
            // The result of Read is not checked. If fewer than two bytes remain, the missing bytes
            // stay 0. BitConverter uses the host byte order, which is little-endian on the usual
            // Windows hosts, matching the BinaryWriter frames.
            byte[] buff = new byte[2];
            s.Read(buff, 0, 2);
            return BitConverter.ToInt16(buff, 0);
        }

        private Int32 readInt(System.IO.Stream s)
        {
            // Same approach as readShort, for four bytes. A short stream leaves the missing high
            // bytes as 0.
            byte[] buff = new byte[4];
            s.Read(buff, 0, 4);
            return BitConverter.ToInt32(buff, 0);
        }

        private Int64 readLong(System.IO.Stream s)
        {
            // Same approach for eight bytes.
            byte[] buff = new byte[8];
            s.Read(buff, 0, 8);
            return BitConverter.ToInt64(buff, 0);
        }

        //---- END methods to read various datatypes from bytearray ---------

        public int getMaxNumberOfEntries()
        {
            // Always half of maxNumberOfEntries. For example 100000 gives 50000.
            return maxNumberOfEntries / 2;
        }

        public int getMaxNumberOfReadings()
        {
            // External probes use the full 32000. Every other type gets half of 100000, which is
            // 50000. downloadDataFromLittleMaster multiplies this value to size the download.
            if(Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                return maxNumberOfEntries;
            }
            else
                return maxNumberOfEntries/2;
        }

        public double getMaxBatteryVoltage()
        {
            // Reads the identity structure every time instead of the cached field, so the value
            // follows the most recent GetMEIInfo call.
            return _modbus.structDeciceId_1.BatteryVoltageHigh / 100.0;
        }

        public double getMidBatteryVoltage()
        {
            return _modbus.structDeciceId_1.BatteryVoltageMedium / 100.0;
        }

        public double getMinBatteryVoltage()
        {
            return _modbus.structDeciceId_1.BatteryVoltageLow / 100.0;
        }

        public double getCurrentBatteryVoltage()
        {
            return currentBatteryVoltage;
        }

        //---- Methods to communicate with littlemaster device --------- 

        public void setScaleAndOffset(int selectedParameter, double dScale, double dOffset, double[] scaleOffsetData)
        {
            // Writes temperature offset, temperature scale, RH offset and RH scale as consecutive
            // Int16 registers. Only the channel being edited (0 = temperature) is converted from
            // dOffset and dScale. The other pair is copied from scaleOffsetData, which must
            // already hold raw register values such as those returned by getScaleAndOffset.
            Logger.Log(">>> Set scale and offset");            

            try
            {
                byte[] buff = new byte[8];
                MemoryStream memStream = new MemoryStream();
                BinaryWriter binWriter = new BinaryWriter(memStream, System.Text.Encoding.ASCII);
                double fwNum = Double.Parse(version.Substring(1));

                // Offsets are stored × 100 and scales × 1000. For example offset 0.5 becomes 50,
                // and scale 1.02 becomes 1020. Convert.ToInt16 rounds to the nearest integer and
                // throws OverflowException outside ±32767, for example a scale above 32.767.
                int valueOffset = 100, valueScale = 1000;

                if (selectedParameter == 0)
                {
                    binWriter.Write(Convert.ToInt16(dOffset * valueOffset)); 
                    binWriter.Write(Convert.ToInt16(dScale * valueScale));
                    // Without humidity, the frame holds only the two temperature registers (4
                    // bytes).
                    if (SupportsHumidity())
                    {
                        binWriter.Write(Convert.ToInt16(scaleOffsetData[2])); 
                        binWriter.Write(Convert.ToInt16(scaleOffsetData[3]));
                        Logger.Log(" Rh offset : " + scaleOffsetData[2] + ", Rh scale : " + scaleOffsetData[3]);
                    }
                    Logger.Log(" Temperature offset : " + (dOffset * valueOffset) + ", Temperature scale : " + (dScale * valueScale));
                }
                else
                {
                    binWriter.Write(Convert.ToInt16(scaleOffsetData[0]));
                    binWriter.Write(Convert.ToInt16(scaleOffsetData[1]));
                    binWriter.Write(Convert.ToInt16(dOffset * valueOffset));
                    binWriter.Write(Convert.ToInt16(dScale * valueScale));
                    Logger.Log(" Temperature offset : " + scaleOffsetData[0] + ", Temperature scale : " + scaleOffsetData[1]);
                    Logger.Log(" Rh offset : " + (dOffset * valueOffset) + ", Rh scale : " + (dScale * valueScale));
                }

                // The array allocated at the top of the method is replaced by the frame bytes.
                buff = memStream.ToArray();
                

                _modbus.WriteMultipleRegisters(Constants.SCALE_AND_OFFSET_REGISTER_ADDRESS, buff);

                try
                {
                    // Reads the four registers back only to log them. If the read-back fails, that
                    // is logged and not rethrown, so a write that succeeded is not reported as a
                    // failure.
                    double[] echo = getScaleAndOffset();
                    Logger.Log(">>> Scale/offset AFTER write (device echo): temp offset=" + echo[0] + ", temp scale=" + echo[1] + ", rh offset=" + echo[2] + ", rh scale=" + echo[3]);
                }
                catch (Exception ex)
                {
                    Logger.Log("Scale/offset read-back failed : " + ex.Message);
                }
            }
            catch (System.IO.IOException e)
            {
                // Only IOException is logged here. Other exception types, including a
                // FormatException from the version parse, propagate without this log line.
                Logger.Log("Error on setScaleAndOffset() : " + e.Message);
                throw;
            }
        }

        public double[] getScaleAndOffset()
        {
            Logger.Log(">>> Get scale and offset");

            // Four registers starting at 40, which is 8 bytes. The values come back raw (not
            // divided by 100 or 1000), in the same order setScaleAndOffset writes them.
            ushort startAddress = 40;
            ushort numOfRegistersToRead = 4;
            int noOfBytesToRead = (numOfRegistersToRead * 2); // (numOfRegisters * 2)
            double[] result = new double[4];
            byte[] readBytes = new byte[noOfBytesToRead];

            try
            {                
                // The pre-sized array is replaced by whatever the device returns. A shorter reply
                // leaves trailing results at 0 through readShort.
                readBytes = _modbus.readMultipleRegisters(startAddress, numOfRegistersToRead);
                System.IO.Stream s = new MemoryStream(readBytes);
                result[0] = Convert.ToDouble(readShort(s));
                result[1] = Convert.ToDouble(readShort(s));
                result[2] = Convert.ToDouble(readShort(s));
                result[3] = Convert.ToDouble(readShort(s));
                
            }
            catch (Exception e)
            {                
                Logger.Log("Error on getScaleAndOffset() : " + e.Message);
                throw;
            }

            return result;
        }

       
        public void setUpAlarmConfiguration(List<AlarmConfiguration> lstTemp, List<AlarmConfiguration> lstRH)
        {
            // Each alarm is packed as a 6-byte record: type, event type, set point × 100 as Int16,
            // delay hours and delay minutes. Temperature alarms come first, then RH alarms.
            // readAlarmConfiguration reads this same layout back.
            MemoryStream memStream = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(memStream, System.Text.Encoding.ASCII); //little endian
            List<AlarmConfiguration> lstTempAlarms = lstTemp;
            List<AlarmConfiguration> lstRHAlarms = lstRH;
            byte[] buff;

            
            for (int i = 0; i < lstTempAlarms.Count; i++)
            {
                binWriter.Write((byte)lstTempAlarms[i].getAlarmType());
                binWriter.Write((byte)lstTempAlarms[i].getEventType());
                // The cast truncates toward zero. For example 25.5 becomes 2550, and 25.567
                // becomes 2556.
                binWriter.Write((short)(lstTempAlarms[i].getSetPoint() * 100));
                binWriter.Write((byte)lstTempAlarms[i].getAlarmDelayHR());
                binWriter.Write((byte)lstTempAlarms[i].getAlarmDelayMN());
            }
            
            // When there are no RH alarms, 24 bytes of 0xFF take their place. That is four empty
            // 6-byte records, so the frame keeps the length of four RH entries.
            if(lstRHAlarms.Count > 0)
            {
                for (int i = 0; i < lstRHAlarms.Count; i++)
                {
                    binWriter.Write((byte)lstRHAlarms[i].getAlarmType());
                    binWriter.Write((byte)lstRHAlarms[i].getEventType());
                    binWriter.Write((short)(lstRHAlarms[i].getSetPoint() * 100));
                    binWriter.Write((byte)lstRHAlarms[i].getAlarmDelayHR());
                    binWriter.Write((byte)lstRHAlarms[i].getAlarmDelayMN());
                }
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    //-1 for empty passing of array
                    binWriter.Write((byte)255);
                }
            }
            
                        

            buff = memStream.ToArray();              
            // With four temperature and four RH alarms, the frame is 48 bytes, which is 24
            // registers.
            Logger.Log("    Batch frame bytes : " + buff.Length + " (" + (buff.Length / 2) + " registers)");
                                    
            // The wait dialog is shown before the write and closed in the finally block on every
            // path.
            MyMessageBox frm = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                // The reply string is not inspected. Only an exception counts as a failure.
                string reply = _modbus.WriteMultipleRegisters(Constants.Alarm_CONFIGURATION_REGISTER_ADDRESS, buff);
                                
            }
            catch (System.Exception e)
            {
                // On failure, the stream and writer are disposed before the exception is rethrown.
                memStream.Close();
                memStream.Dispose();
                binWriter.Close();
                binWriter.Dispose();
                frm.Close();
                Logger.Log("LittleMasterDevice @ setUpBatchConfiguration Exception : " + e.ToString());
                throw;
            }
            finally
            {
                frm.Close();
            }
        }

        /// <summary>
        /// Function to setup batch configuration
        /// </summary>
        /// <param name="objBatchConfig"></param>
        public void setUpBatchConfiguration(BatchConfiguration objBatchConfig)
        {
            // Builds the batch frame in this order: batch name, operator name, start RTC, stop
            // RTC, interval and reading count, then either legacy inline alarm set points with a
            // unit code or a single unit byte, then the display byte. On the device the order is:
            // set the RTC, write the external channel configuration, write the batch frame, then
            // read it all back into config.
            Logger.Log(">>> Setting batch config :: ");

            Logger.Log("    Operator : " + objBatchConfig.getOperatorName());
            Logger.Log("    Batch Name : " + objBatchConfig.getBatchName());
            DateTime temp = new DateTime(objBatchConfig.getCurrentTime());
            Logger.Log("    Current Time : " + temp.ToString());
            temp = new DateTime(objBatchConfig.getStartTime());
            Logger.Log("    Start Time : " + temp.ToString());
            temp = new DateTime(objBatchConfig.getStopTime());
            Logger.Log("    Stop Time : " + temp.ToString());
            Logger.Log("    Interval : " + objBatchConfig.getInterval());
            Logger.Log("    Reading count : " + objBatchConfig.getTotalNumberOfReadings());
            Logger.Log("    Sensor Type : " + objBatchConfig.getTypeOfSensor());
            Logger.Log("    Range Low : " + objBatchConfig.getRangeLow());
            Logger.Log("    Span : " + objBatchConfig.getSpan());
            Logger.Log("    Offset : " + objBatchConfig.getOffset());
            Logger.Log("    Multiplier : " + objBatchConfig.getMultiplier());
            Logger.Log("    Display : " + (objBatchConfig.getDisplayPermenantOn() ? "Permenant On" : "Auto Off Display"));

            // The factor for scaled fields: 100, or 10 on external probes. For example 25.5
            // becomes 2550, or 255 on an external probe.
            double valueOffset = 100;

            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                valueOffset = 10;

            int addr;
            MemoryStream memStream = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(memStream, System.Text.Encoding.ASCII);
            // Write(byte[]) adds no length prefix. readBatchConfiguration takes 10 bytes at offset
            // 0 and 10 at offset 10, so each name must already be 10 ASCII bytes for the later
            // fields to land at their offsets.
            binWriter.Write(System.Text.Encoding.ASCII.GetBytes(objBatchConfig.getBatchName()));
            binWriter.Write(System.Text.Encoding.ASCII.GetBytes(objBatchConfig.getOperatorName()));
            temp = new DateTime(objBatchConfig.getStartTime());
            // The text is "00", then the time in RTC_FORMAT, then the weekday as 00 to 06.
            // HexEncoding turns each pair of characters into one byte. Readers take the 12
            // characters after the first two back out, so RTC_FORMAT must produce 12 digits to
            // fill the 8-byte value.
            String strTemp = "00" + temp.ToString(Constants.RTC_FORMAT) + ((int)temp.DayOfWeek).ToString("00");
            binWriter.Write(HexEncoding.GetBytes(strTemp, out addr));

            temp = new DateTime(objBatchConfig.getStopTime());
            strTemp = "00" + temp.ToString(Constants.RTC_FORMAT) + ((int)temp.DayOfWeek).ToString("00");
            binWriter.Write(HexEncoding.GetBytes(strTemp, out addr));

            // The interval is a 16-bit value. The reading count is written with the width of
            // getNumberOfReadings' return type, whereas the other overload explicitly writes an
            // Int32.
            binWriter.Write((short)objBatchConfig.getInterval());
            binWriter.Write(objBatchConfig.getNumberOfReadings());

            // Legacy external probes store 4 inline alarm setpoints before the unit byte.
            bool legacyTransit = Constants.UsesLegacyExternalTransitMap(productCode);
            // The legacy layout is chosen from the product code and must match the 26-register
            // read in readBatchConfiguration.
            if (legacyTransit)
            {
                double tempLowAlarmTemp = 0, tempHighAlarmTemp = 0, rhLowAlarm = 0, rhHighAlarm = 0;
                var tempAlarms = objBatchConfig.getlstTempAlarmConfig();
                // Only the first two alarms of each list are used, as low and high. A null list or
                // one with fewer than two entries leaves both set points at 0.
                if (tempAlarms != null && tempAlarms.Count >= 2)
                {
                    tempLowAlarmTemp = tempAlarms[0].getSetPoint();
                    tempHighAlarmTemp = tempAlarms[1].getSetPoint();
                }
                var rhAlarms = objBatchConfig.getlstRHAlarmConfig();
                if (rhAlarms != null && rhAlarms.Count >= 2)
                {
                    rhLowAlarm = rhAlarms[0].getSetPoint();
                    rhHighAlarm = rhAlarms[1].getSetPoint();
                }
                // These set points use valueOffset, not the fixed × 100 of
                // setUpAlarmConfiguration. For example -5.0 on an external probe is stored as -50.
                binWriter.Write((short)(tempLowAlarmTemp * valueOffset));
                binWriter.Write((short)(tempHighAlarmTemp * valueOffset));
                binWriter.Write((short)(rhLowAlarm * valueOffset));
                binWriter.Write((short)(rhHighAlarm * valueOffset));
                // Unit byte: 0=C, 255=F, 1=B, 2=K, 3=L, 4=N.
                byte unitByte;
                switch (objBatchConfig.getUnit())
                {
                    case 'C': unitByte = 0; break;
                    case 'F': unitByte = 255; break;
                    case 'B': unitByte = 1; break;
                    case 'K': unitByte = 2; break;
                    case 'L': unitByte = 3; break;
                    case 'N': unitByte = 4; break;
                    // Unknown units fall back to code 0. readBatchConfiguration maps code 0 back
                    // to 'C'.
                    default: unitByte = 0; break;
                }
                binWriter.Write(unitByte);
            }
            else
            {
                // LM (central) + LMP: unit byte only.
                binWriter.Write((byte)(objBatchConfig.getUnit() == 'C' ? 0 : 255));

            }
            
            // 0 means auto-off and 255 means permanently on. The reader treats any non-zero value
            // as on.
            binWriter.Write((byte)(objBatchConfig.getDisplayPermenantOn() == false ? 0 : 255));

            // A separate frame for its own register block. It stays empty unless the device is
            // LMExternal.
            MemoryStream memStreamChannelConfig = new MemoryStream();
            BinaryWriter binWriterChannelConfig = new BinaryWriter(memStreamChannelConfig, System.Text.Encoding.ASCII);

            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                // Order: sensor type byte, reserved zero byte, range low, span and offset (each ×
                // valueOffset), then multiplier × 1000. For example a multiplier of 1.5 is stored
                // as 1500. readBatchConfiguration reads this same order.
                binWriterChannelConfig.Write((byte)objBatchConfig.getTypeOfSensor());
                binWriterChannelConfig.Write((byte)0);//D10 - RFU
                binWriterChannelConfig.Write((Int16)(objBatchConfig.getRangeLow() * valueOffset));
                binWriterChannelConfig.Write((Int16)(objBatchConfig.getSpan() * valueOffset));
                binWriterChannelConfig.Write((Int16)(objBatchConfig.getOffset() * valueOffset));
                binWriterChannelConfig.Write((Int16)(objBatchConfig.getMultiplier() * 1000));
            }

            

            byte[] buff = memStream.ToArray();
            Logger.Log("    Batch frame bytes : " + buff.Length + " (" + (buff.Length / 2) + " registers)");
            byte[] buffChannelConfig = memStreamChannelConfig.ToArray();

            MyMessageBox frm = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                // The device clock is set from objBatchConfig's current time before any
                // configuration is written.
                setDeviceRTC(new DateTime(objBatchConfig.getCurrentTime()));
                
	            // On external probes, the channel configuration is written before the batch frame.
	            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    _modbus.WriteMultipleRegisters(Constants.CHANNEL_CONFIGURATION_REGISTER_ADDRESS, buffChannelConfig);

                string reply = _modbus.WriteMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, buff);

                // Re-reading replaces config's contents with what the device now reports, not the
                // values passed in.
                readBatchConfiguration();
            }
            catch (System.Exception e)
            {
                memStreamChannelConfig.Close();
                memStreamChannelConfig.Dispose();
                binWriterChannelConfig.Close();
                binWriterChannelConfig.Dispose();
                memStream.Close();
                memStream.Dispose();
                binWriter.Close();
                binWriter.Dispose();
                frm.Close();
                Logger.Log("LittleMasterDevice @ setUpBatchConfiguration Exception : " + e.ToString());
                throw;
            }
            finally
            {
                frm.Close();
            }
        }

        public void setUpBatchConfiguration(String operatorName, String batchName, long currentTime, long startTime, long stopTime, int interval, int readingCount, char unit, bool bDisplayPermenantOn, int deviceTimeZone, bool bBatchType)
        {
            // Builds the same frame as the other overload up to the display byte, but with a
            // one-byte unit and no channel configuration. The time zone follows: an Int16 on V1
            // firmware, otherwise one byte plus a batch-type byte (0xAA for rollover, 0xFF for
            // stop on full).
            Logger.Log(">>> Setting batch config :: ");
			
            Logger.Log("    Operator : " + operatorName);
            Logger.Log("    Batch Name : " + batchName);
            DateTime temp = new DateTime(currentTime);
            Logger.Log("    Current Time : " + temp.ToString());
            temp = new DateTime(startTime);
            Logger.Log("    Start Time : " + temp.ToString());
            temp = new DateTime(stopTime);
            Logger.Log("    Stop Time : " + temp.ToString());
            Logger.Log("    Interval : " + interval);
            Logger.Log("    Reading count : " + readingCount);
            Logger.Log("    Unit : " + unit);
            Logger.Log("    Display : " + (bDisplayPermenantOn ? "Permenant On" : "Auto Off Display"));
            Logger.Log("    BatchType : " + (bBatchType ? "RollOver" : "Stop On Full"));


            int addr;
            MemoryStream memStream = new MemoryStream();
            BinaryWriter binWriter = new BinaryWriter(memStream, System.Text.Encoding.ASCII);
            binWriter.Write(System.Text.Encoding.ASCII.GetBytes(batchName));
            binWriter.Write(System.Text.Encoding.ASCII.GetBytes(operatorName));
            temp = new DateTime(startTime);
            String strTemp = "00" + temp.ToString(Constants.RTC_FORMAT) + ((int)temp.DayOfWeek).ToString("00");
            binWriter.Write(HexEncoding.GetBytes(strTemp, out addr));

            temp = new DateTime(stopTime);
            strTemp = "00" + temp.ToString(Constants.RTC_FORMAT) + ((int)temp.DayOfWeek).ToString("00");
            binWriter.Write(HexEncoding.GetBytes(strTemp, out addr));

            binWriter.Write((short)interval);
            // Four bytes, which is what readInt expects at offset 38.
            binWriter.Write((Int32)readingCount);
            binWriter.Write((byte)(unit == 'C' ? 0 : 255));
            binWriter.Write((byte)(bDisplayPermenantOn == false ? 0 : 255));
	
	        // V1 firmware has a 2-byte time-zone field and no batch type. Later firmware splits
	        // those two bytes into a zone byte and a batch-type byte.
	        if(IsV1Firmware())
	        {
		        binWriter.Write((Int16)deviceTimeZone);
	        }
	        else
	        {
	            binWriter.Write((Byte)deviceTimeZone);
	            // readBatchConfiguration treats only 0xAA as rollover, so 0xFF and any other value
	            // mean stop on full.
	            binWriter.Write((Byte)(bBatchType == true ? (byte)0xAA : (byte)0xFF));
	        }

            byte[] buff = memStream.ToArray();
            Logger.Log("    Batch frame bytes : " + buff.Length + " (" + (buff.Length / 2) + " registers)");

           MyMessageBox frm = MyMessageBox.ShowMessage("Clearing device memory..... This may take few minutes. \nPlease wait...", "Clear Memory");
            try
            {
                setDeviceRTC(new DateTime(currentTime));

                string reply = _modbus.WriteMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, buff);

                readBatchConfiguration();

            }
            catch (System.Exception e)
            {
                // Writes to the console only, not to Logger, before rethrowing.
                Console.Write("Error : setUpBatchConfiguration \r" + e.Message);
                throw;
            }
            finally
            {
                frm.Close();
            }
        }

        private void setDeviceRTC(DateTime dtDateTime)
        {
            // Sends the given time to DEVICE_RTC_REGISTER_ADDRESS in the same 8-byte encoding used
            // for batch start and stop times. A failure is rethrown to the caller.
            Logger.Log(">>> Set Device RTC");

            int addr;
                       
            string strTemp = "00" + dtDateTime.ToString(Constants.RTC_FORMAT) + ((int)dtDateTime.DayOfWeek).ToString("00");
            byte[] buff = HexEncoding.GetBytes(strTemp, out addr);

            try
            {                
                string reply = _modbus.WriteMultipleRegisters(Constants.DEVICE_RTC_REGISTER_ADDRESS, buff);
                Logger.Log("Set Device RTC : " + dtDateTime.ToString(Constants.DATE_AND_TIME_FORMAT));
            }
            catch (System.Exception e)
            {
                Console.Write("Error : setUpBatchConfiguration \r" + e.Message);
                throw;
            }
        }

        public DateTime getDeviceRTC()
        {
            // Reads the RTC registers and parses them with RTC_FORMAT. A short or unparseable
            // reply returns DateTime.Now instead of throwing. A successful parse also stores the
            // PC-minus-device offset in Constants.DeviceTimeDiff.
            Logger.Log(">>> Reading RTC");

            byte[] readBytes = null;

            DateTime deviceDataTime=DateTime.MinValue;

            try
            {

                readBytes = _modbus.readMultipleRegisters(Constants.DEVICE_RTC_REGISTER_ADDRESS, Constants.DEVICE_RTC_REGISTER_COUNT);
                String strTemp = HexEncoding.ToString(readBytes);

                // Fewer than 14 hex characters cannot hold the 2-character prefix plus the
                // 12-digit time.
                if (string.IsNullOrEmpty(strTemp) || strTemp.Length < 14)
                {
                    Logger.Log("Invalid RTC Response = " + strTemp);
                    return DateTime.Now;
                }

                // first two bytes are remainder of integer division when seconds counter is divided by 7
                // day == remainder   sunday == 0, saturday == 6
                strTemp = strTemp.Substring(2, 12);

                // en-US fixes the calendar rules. TwoDigitYearMax = 2099 places any two-digit year
                // in 2000 to 2099, so "30" means 2030.
                var culture = new System.Globalization.CultureInfo("en-US");
                culture.Calendar.TwoDigitYearMax = 2099;
                DateTime parsedTime;
                if (!DateTime.TryParseExact(strTemp, Constants.RTC_FORMAT, culture, System.Globalization.DateTimeStyles.None, out parsedTime))
                {
                    Logger.Log("Invalid RTC Data = " + strTemp);
                    return DateTime.Now;
                }
                deviceDataTime = parsedTime;
                
                Logger.Log("Device RTC : " + deviceDataTime.ToString(Constants.DATE_AND_TIME_FORMAT) + " at PC RTC : " + DateTime.Now.ToString(Constants.DATE_AND_TIME_FORMAT));

                // Positive when the PC is ahead. For example, device 10:00:00 and PC 10:00:05 give
                // +5 s. The fallback paths above leave the previous value unchanged.
                Constants.DeviceTimeDiff = DateTime.Now - deviceDataTime;

                
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.Message);
                throw;
            }

            return deviceDataTime;
        }

        /// <summary>
        /// Function to read batch configuration from logger
        /// </summary>
        public void readBatchConfiguration()
        {
            // Reads the batch block and decodes names, start and stop times, interval and count.
            // Then, depending on layout, it reads legacy inline alarms or the unit, display, time
            // zone and batch type plus the alarm registers. External probes also get their channel
            // block read. All results go into config.
            Logger.Log(">>> Reading batch config");
            byte[] readBytes = null;

            // Legacy external probes use a shorter batch config block.
            bool legacyTransit = Constants.UsesLegacyExternalTransitMap(productCode);
            bool isExternalDevice = Constants.LMDeviceType == Constants.LMType.LMExternal;
            // The legacy block is 26 registers, or 52 bytes: 42 bytes up to the count, 8 bytes of
            // set points, then the unit and display bytes.
            ushort batchConfigCount = legacyTransit
                ? (ushort)26
                : Constants.BATCH_CONFIGURATION_REGISTER_COUNT;

            try
            {
                readBytes = _modbus.readMultipleRegisters(Constants.BATCH_CONFIGURATION_REGISTER_ADDRESS, batchConfigCount);
            }
            catch (System.Exception e)
            {
                Logger.Log("Reading batch config Error : " + e.Message);
                throw;
            }

            try
            {
                // A null reply leaves config unchanged and returns without an error.
                if (readBytes == null)
                {
                    Logger.Log("Batch Config Bytes NULL");
                    return;
                }

                // Minimum bytes for full config: 10+10+RTC(8)+RTC(8)+interval(2)+count(4)+unit(1)+display(1) = 44
                if (readBytes == null || readBytes.Length < 44)
                {
                    Logger.Log("Invalid Batch Config Length = " + (readBytes == null ? 0 : readBytes.Length));
                    return;
                }

                // Logs the whole raw reply as hex.
                Logger.Log(System.BitConverter.ToString(readBytes));
                
                // The batch name keeps its padding. Only the operator name is trimmed of trailing
                // spaces, further below.
                String batchName = ascii.GetString(readBytes, 0, 10);
                String operatorName = ascii.GetString(readBytes, 10, 10);

                // First two bytes of each RTC value are the day of week; they are skipped.
                byte[] test = new byte[8];
                // Bytes 20 to 27 hold the start time and bytes 28 to 35 the stop time. Each is
                // hex-encoded and the 12 time digits after the first two characters are kept.
                System.Buffer.BlockCopy(readBytes, 20, test, 0, 8);
                String strStartTime = HexEncoding.ToString(test);
                strStartTime = strStartTime.Substring(2, 12);

                byte[] test1 = new byte[8];
                System.Buffer.BlockCopy(readBytes, 28, test1, 0, 8);
                String strStopTime = HexEncoding.ToString(test1);
                strStopTime = strStopTime.Substring(2, 12);

                System.IO.Stream s = new MemoryStream(readBytes);
                // The interval field starts at byte 36.
                s.Seek(36, System.IO.SeekOrigin.Begin);
                
                // en-US is used as provider to avoid locale issues with the two digit year.
                var culture = new System.Globalization.CultureInfo("en-US");
                culture.Calendar.TwoDigitYearMax = 2099;

                DateTime timeStart;
                // Empty or all-zero text, such as "000000000000", becomes DateTime.MinValue. So
                // does text that does not parse.
                if (string.IsNullOrEmpty(strStartTime) || strStartTime.TrimEnd('0').Length == 0)
                    timeStart = DateTime.MinValue;
                else if (!DateTime.TryParseExact(strStartTime, Constants.RTC_FORMAT, culture, System.Globalization.DateTimeStyles.None, out timeStart))
                    timeStart = DateTime.MinValue;

                DateTime timeStop;
                if (string.IsNullOrEmpty(strStopTime) || strStopTime.TrimEnd('0').Length == 0)
                    timeStop = DateTime.MinValue;
                else if (!DateTime.TryParseExact(strStopTime, Constants.RTC_FORMAT, culture, System.Globalization.DateTimeStyles.None, out timeStop))
                    timeStop = DateTime.MinValue;

                // Makes a separate RTC read, which also refreshes Constants.DeviceTimeDiff.
                long currentTimeTicks = getDeviceRTC().Ticks;
                long startTimeTicks = timeStart.Ticks;
                long stopTimeTicks = timeStop.Ticks;


                int interval = readShort(s);
                int noOfReadings = readInt(s);

                // For LMDispo, the count is worked out from the times instead of being taken from
                // the device. With a stop-minus-start of 36000 ticks and interval 10 (10000
                // ticks), integer division gives 3, plus 1, so 4 readings. An interval of 0 throws
                // DivideByZeroException, which the catch below logs and rethrows.
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    long intervalTicks = interval * 1000L;

                    // Shifts by the PC-minus-device difference. If the device clock is 5 minutes
                    // behind, start and stop both move 5 minutes later and the current time
                    // becomes the PC clock.
                    if(firstUse)
                    {
                        long start = DateTime.Now.Ticks - currentTimeTicks;
                        currentTimeTicks = DateTime.Now.Ticks;

                        startTimeTicks += start;
                        stopTimeTicks += start;
                    }

                    noOfReadings = (int)((stopTimeTicks - startTimeTicks) / intervalTicks + 1);

                    // A stop time not after the start time gives zero readings.
                    if (!(stopTimeTicks > startTimeTicks))
                    {
                        noOfReadings = 0;
                    }
                }

                double valueOffset = 100;

                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    valueOffset = 10;

                // These setters run before the layout-specific part. An exception further down
                // therefore leaves config with new header fields and old values for the rest.
                config.setOperatorName(operatorName.TrimEnd(' '));
                config.setBatchName(batchName);
                config.setInterval(interval);
                config.setCurrentTime(currentTimeTicks);
                config.setStartTime(startTimeTicks);
                config.setStopTime(stopTimeTicks);
                // The count read from the device (or computed for LMDispo) is stored as the
                // readings remaining.
                config.setNumberOfReadingsRemaining(noOfReadings);

                if (legacyTransit) {
                    // Legacy external probes: 4 inline alarm setpoints, unit byte, display byte.
                    double tempLowAlarmTemp = readShort(s) / valueOffset;
                    // Set points are divided by the same factor used to write them. For example, a
                    // stored -50 on an external probe reads as -5.0.
                    double tempHighAlarmTemp = readShort(s) / valueOffset;
                    double rhLowAlarm = readShort(s) / valueOffset;
                    double rhHighAlarm = readShort(s) / valueOffset;
                    // Mirrors the writer's unit table, with unknown codes falling back to 'C'. If
                    // the reply ends early, readByte returns -1, which the cast turns into 255, so
                    // the result is 'F'.
                    byte unitByte = (byte)readByte(s);
                    switch (unitByte)
                    {
                        case 0: config.setUnit('C'); break;
                        case 255: config.setUnit('F'); break;
                        case 1: config.setUnit('B'); break;
                        case 2: config.setUnit('K'); break;
                        case 3: config.setUnit('L'); break;
                        case 4: config.setUnit('N'); break;
                        default: config.setUnit('C'); break;
                    }
                    config.setDisplayPermenantOn(readByte(s) == 0 ? false : true);

                    if (isExternalDevice)
                    {
                        byte[] readBytesRegister2 = null;
                        try
                        {
                            // The channel block is a separate register read. Its failure is logged
                            // here and rethrown, and the outer catch then logs it again.
                            readBytesRegister2 = _modbus.readMultipleRegisters(
                                Constants.CHANNEL_CONFIGURATION_REGISTER_ADDRESS,
                                Constants.CHANNEL_CONFIGURATION_REGISTER_COUNT);
                        }
                        catch (System.Exception e)
                        {
                            Logger.Log("Reading channel config Error : " + e.Message);
                            throw;
                        }

                        System.IO.Stream sChannel = new MemoryStream(readBytesRegister2);
                        // Same field order as setUpBatchConfiguration writes: sensor type,
                        // reserved byte, range low, span, offset, then the multiplier divided by
                        // 1000.
                        config.setTypeOfSensor((enumSensorType)readByte(sChannel));
                        readByte(sChannel);        // reserved
                        config.setRangeLow(readShort(sChannel) / valueOffset);
                        config.setSpan(readShort(sChannel) / valueOffset);
                        config.setOffset(readShort(sChannel) / valueOffset);
                        config.setMultiplier(readShort(sChannel) / 1000.0);
                    }

                    // Legacy devices store only a low and a high set point per channel. The lists
                    // are padded to four entries numbered 1 to 4, because
                    // downloadDataFromLittleMaster stops early when any alarm number from 1 to 4
                    // is missing.
                    List<AlarmConfiguration> tempList = new List<AlarmConfiguration>();
                    AlarmConfiguration tempLowAlarm = new AlarmConfiguration();
                    tempLowAlarm.setAlarmNo(1);
                    tempLowAlarm.setAlarmType(0);
                    tempLowAlarm.setSetPoint(tempLowAlarmTemp);

                    AlarmConfiguration tempHighAlarm = new AlarmConfiguration();
                    tempHighAlarm.setAlarmNo(2);
                    tempHighAlarm.setAlarmType(1);
                    tempHighAlarm.setSetPoint(tempHighAlarmTemp);

                    tempList.Add(tempLowAlarm);
                    tempList.Add(tempHighAlarm);

                    // The padding entries keep whatever type, event and delay values
                    // AlarmConfiguration's constructor gives them.
                    AlarmConfiguration blankAlarm1 = new AlarmConfiguration();
                    blankAlarm1.setAlarmNo(3);
                    blankAlarm1.setSetPoint(0);

                    AlarmConfiguration blankAlarm2 = new AlarmConfiguration();
                    blankAlarm2.setAlarmNo(4);
                    blankAlarm2.setSetPoint(0);

                    tempList.Add(blankAlarm1);
                    tempList.Add(blankAlarm2);

                    config.setlstTempAlarmConfig(tempList);

                    // Same four-entry shape for RH: 1 is low (type 0), 2 is high (type 1), and 3
                    // and 4 are padding.
                    List<AlarmConfiguration> rhList = new List<AlarmConfiguration>();
                    AlarmConfiguration rhLowAlarmObj = new AlarmConfiguration();
                    rhLowAlarmObj.setAlarmNo(1);
                    rhLowAlarmObj.setAlarmType(0);
                    rhLowAlarmObj.setSetPoint(rhLowAlarm);

                    AlarmConfiguration rhHighAlarmObj = new AlarmConfiguration();
                    rhHighAlarmObj.setAlarmNo(2);
                    rhHighAlarmObj.setAlarmType(1);
                    rhHighAlarmObj.setSetPoint(rhHighAlarm);

                    rhList.Add(rhLowAlarmObj);
                    rhList.Add(rhHighAlarmObj);

                    AlarmConfiguration blankRhAlarm1 = new AlarmConfiguration();
                    blankRhAlarm1.setAlarmNo(3);
                    blankRhAlarm1.setSetPoint(0);

                    AlarmConfiguration blankRhAlarm2 = new AlarmConfiguration();
                    blankRhAlarm2.setAlarmNo(4);
                    blankRhAlarm2.setSetPoint(0);

                    rhList.Add(blankRhAlarm1);
                    rhList.Add(blankRhAlarm2);

                    config.setlstRHAlarmConfig(rhList);
                    // Legacy probes carry no time zone; use the default.
                    config.setTimeZoneSelection(93);

                    // Logged as high first, then low.
                    Logger.Log("    Inline alarms T(" + tempHighAlarmTemp + "," + tempLowAlarmTemp + ") RH(" + rhHighAlarm + "," + rhLowAlarm + ")");
                }
                else
                {
                    // This layout has only Celsius or Fahrenheit: 0 is 'C' and any other value is
                    // 'F'.
                    config.setUnit(readByte(s) == 0 ? 'C' : 'F');
                    config.setDisplayPermenantOn(readByte(s) == 0 ? false : true);

	                // The time-zone width depends on firmware, so IsV1Firmware decides how many of
	                // the following bytes belong to the zone.
	                if (IsV1Firmware())
	                {
	                    short shtTimeZone = readShort(s);
		                // Accepts 1 to 141. Zero, negative values and anything from 142 up fall
		                // back to 93.
		                if (shtTimeZone > 0 && shtTimeZone < 142)
		                	config.setTimeZoneSelection(shtTimeZone);
		                else
		                	config.setTimeZoneSelection(93);

		                // V1 frames have no batch-type byte, so these batches are always recorded
		                // as stop on full.
		                config.setBatchType(false);
	                }
	                else
	                {
		                int iTimeZone = readByte(s);
						if(iTimeZone > 0 && iTimeZone < 142)
						{
							config.setTimeZoneSelection(iTimeZone);
						}
						else
						{
							config.setTimeZoneSelection(93);
						}

		                // Only 0xAA means rollover.
		                config.setBatchType(readByte(s) == 0xAA ? true: false);
	                }

                    if (isExternalDevice)
                    {
                        byte[] readBytesRegister2 = null;
                        try
                        {
                            readBytesRegister2 = _modbus.readMultipleRegisters(
                                Constants.CHANNEL_CONFIGURATION_REGISTER_ADDRESS,
                                Constants.CHANNEL_CONFIGURATION_REGISTER_COUNT);
                        }
                        catch (System.Exception e)
                        {
                            Logger.Log("Reading batch config Error : " + e.Message);
                            throw;
                        }

                        System.IO.Stream sChannel = new MemoryStream(readBytesRegister2);
                        config.setTypeOfSensor((enumSensorType)readByte(sChannel));
                        readByte(sChannel);        // reserved offset
                        config.setRangeLow(readShort(sChannel) / valueOffset);
                        config.setSpan(readShort(sChannel) / valueOffset);
                        config.setOffset(readShort(sChannel) / valueOffset);
                        config.setMultiplier(readShort(sChannel) / 1000.0);
                    }

                    // Only the non-legacy layout has separate alarm registers. That read replaces
                    // both alarm lists in config.
                    readAlarmConfiguration();
                }

                Logger.Log(">>> Retrived batch config :: ");
                Logger.Log("    Operator : " + operatorName);
                Logger.Log("    Batch Name : " + batchName);
                DateTime time = new DateTime(currentTimeTicks);
                Logger.Log("    Current Time : " + time.ToString());
                // Debug.Print output appears only in DEBUG builds.
                System.Diagnostics.Debug.Print("##########    Current Time : " + time.ToString() + "    PC Time : " + DateTime.Now.ToString());
                time = new DateTime(startTimeTicks);
                Logger.Log("    Start Time : " + time.ToString());
                System.Diagnostics.Debug.Print("##########    Start Time : " + time.ToString());
                time = new DateTime(stopTimeTicks);
                Logger.Log("    Stop Time : " + time.ToString());
                System.Diagnostics.Debug.Print("##########    Stop Time : " + time.ToString());

                Logger.Log("    Interval : " + interval);
                Logger.Log("    Remaining reading count : " + noOfReadings);
                System.Diagnostics.Debug.Print("##########    Remaining reading count : " + noOfReadings);
                Logger.Log("    Unit : " + config.getUnit());
                Logger.Log("    Display Permenant On : " + config.getDisplayPermenantOn().ToString());

                Logger.Log("    Batch Type : " + (config.getBatchType() == true ? "RollOver" : "Stop on Full"));
                Logger.Log("    SensorType : " + config.getTypeOfSensor().ToString());
                Logger.Log("    Range Low : " + config.getRangeLow().ToString());
                Logger.Log("    Span : " + config.getSpan().ToString());
                Logger.Log("    Offset : " + config.getOffset().ToString());
                Logger.Log("    Multiplier : " + config.getMultiplier().ToString());
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : Reading batch config : " + e.Message);
                throw;
            }
        }


        public void readAlarmConfiguration()
        {
            // Reads eight 6-byte records in the layout setUpAlarmConfiguration writes: four
            // temperature records, then four RH records, each list numbered 1 to 4. Set points are
            // divided by 100, so 2550 becomes 25.5. The scale is fixed at 100 regardless of device
            // type, unlike the legacy inline set points.
            Logger.Log(">>> Reading Alarm config");
            // Set points are stored as value × 100.
            double dValueScale = 100;
            byte[] readBytes = null;

            try
            {
                readBytes = _modbus.readMultipleRegisters(Constants.Alarm_CONFIGURATION_REGISTER_ADDRESS, Constants.Alarm_CONFIGURATION_REGISTER_COUNT);
            }
            catch (System.Exception e)
            {
                Logger.Log("Reading Alarm config Error : " + e.Message);
                throw;
            }

            try
            {

                // A reply shorter than 48 bytes does not throw. Missing bytes read as -1 through
                // readByte and as 0 inside readShort.
                System.IO.Stream s = new MemoryStream(readBytes);
               
                List<AlarmConfiguration> lstTemp = new List<AlarmConfiguration>();
                List<AlarmConfiguration> lstRH = new List<AlarmConfiguration>();


                // A placeholder that each loop pass replaces with a fresh object, so list entries
                // are never shared.
                AlarmConfiguration alarmConfig = new AlarmConfiguration();

                for (int i = 1; i <= 4; i++)
                {
                    alarmConfig = new AlarmConfiguration();
                    alarmConfig.setAlarmNo(i);
                    alarmConfig.setAlarmType(readByte(s));
                    alarmConfig.setEventType(readByte(s));
                    alarmConfig.setSetPoint(readShort(s)/dValueScale);
                    alarmConfig.setAlarmDelayHR(readByte(s));
                    alarmConfig.setAlarmDelayMN(readByte(s));

                    lstTemp.Add(alarmConfig);

                }

                for (int i = 1; i <= 4; i++)
                {
                    alarmConfig = new AlarmConfiguration();
                    alarmConfig.setAlarmNo(i);
                    alarmConfig.setAlarmType(readByte(s));
                    alarmConfig.setEventType(readByte(s));
                    alarmConfig.setSetPoint(readShort(s)/dValueScale);
                    alarmConfig.setAlarmDelayHR(readByte(s));
                    alarmConfig.setAlarmDelayMN(readByte(s));

                    lstRH.Add(alarmConfig);

                }

                config.setlstTempAlarmConfig(lstTemp);

                config.setlstRHAlarmConfig(lstRH);
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : Reading batch config : " + e.Message);
                throw;
            }
        }

        public double[] getCurrentData()
        {
            // Reads the current-data registers and the device RTC, decodes four Int16 values, and
            // caches them in lastValues and currentBatteryVoltage. The constructors rely on it to
            // fail fast when the device is not responding.
            Logger.Log(">>> Getting current data ");
            byte[] readBytes = null;

            try
            {
                readBytes = _modbus.readMultipleRegisters(Constants.CURRENT_DATA_REGISTER_ADDRESS, Constants.CURRENT_DATA_REGISTER_COUNT);
                // The reading time comes from the device clock. getDeviceRTC returns the PC clock
                // when the reply is unusable.
                lastReadingTime = getDeviceRTC().Ticks;
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.ToString());
                throw;
            }

            // Built after the try because readBytes is set only when the register read succeeded.
            System.IO.Stream s = new MemoryStream(readBytes);
            try
            {
                
                int tempInCentiDegree = readShort(s);
                int humidityInPercentage = readShort(s);
                int batteryInVoltage = readShort(s);
                // External probes report tenths instead of hundredths.
                int tempFDecidegree = readShort(s);
                // Example: a raw 2345 reads as 23.45, or 234.5 on an external probe. The battery
                // is always divided by 100, so 362 becomes 3.62 V.
                double tempDiv = 100.0;
                if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                    tempDiv = 10.0;
                lastValues[0] = tempInCentiDegree / tempDiv;
                lastValues[1] = humidityInPercentage / tempDiv;
                lastValues[2] = batteryInVoltage / 100.0;
                lastValues[3] = tempFDecidegree / tempDiv;
            }
            catch (System.Exception)
            {
                Logger.Log("Current data is not valid.");
                throw;
            }
            // Keeps batteryLow and getCurrentBatteryVoltage in step with the latest reading.
            currentBatteryVoltage = lastValues[2];



            Logger.Log(">>> Current data :: ");
            Logger.Log("    Temp (C) : " + lastValues[0]);
            Logger.Log("    Humidity : " + lastValues[1]);
            Logger.Log("    Battery  : " + lastValues[2]);
            Logger.Log("    Temp (F) : " + lastValues[3]);

            // Returns the field itself, so a later call changes the array earlier callers are
            // holding.
            return lastValues;
        }

        public void downloadDataFromLittleMaster(string saveFileName)
        {
            // Writes a fixed-offset header from config and the device identity, then streams
            // logged records into the file from offset 0x400, and finishes with an end marker and
            // an MD5. If config, the modbus object or either alarm list is null, it logs and
            // returns without creating a file.
            Logger.Log(">>> Downloading from littlemaster");

            if (config == null)
            {
                Logger.Log("config is NULL");
                return;
            }
            if (_modbus == null)
            {
                Logger.Log("_modbus is NULL");
                return;
            }
            if (config.getlstTempAlarmConfig() == null)
            {
                Logger.Log("Temp Alarm Config is NULL");
                return;
            }
            if (config.getlstRHAlarmConfig() == null)
            {
                Logger.Log("RH Alarm Config is NULL");
                return;
            }

            // Captured for the audit entry at the end. lStopTime is replaced below when the batch
            // is still running.
            String strOperatorName = config.getOperatorName();
            String strBatchName    = config.getBatchName();
            long lStartTime        = config.getStartTime();
            long lStopTime         = config.getStopTime();
            Int32 iInterval        = config.getInterval();
            char strUnit           = config.getUnit();

            DateTime currentTime;
            // This local shadows the ascii field. ISO-8859-1 maps characters up to U+00FF to
            // single bytes and replaces the rest with '?'.
            Encoding ascii = System.Text.Encoding.GetEncoding("ISO-8859-1");

            byte[] byteOperatorName = null;

            byte[] byteBatchName = null;

            try
            {
                // On failure the names stay null and the error is only logged.
                byteOperatorName = ascii.GetBytes(strOperatorName);
                byteBatchName = ascii.GetBytes(strBatchName);
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.ToString());
            }

            int byteCount = 0;
            try
            {
                // LMDispo uses the current time already moved onto the PC clock by
                // readBatchConfiguration. The other types read the RTC again.
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                    currentTime = new DateTime(config.getCurrentTime());
                else
                    currentTime = getDeviceRTC();
                
                // A running batch has its stop time clamped to now, and config is updated to
                // match. For example, start 09:00, stop 17:00 and now 12:00 give a stop of 12:00.
                if (config.getStartTime() < currentTime.Ticks && config.getStopTime() > currentTime.Ticks)
                {
                    lStopTime = currentTime.Ticks;
                    config.setStopTime(lStopTime);
                }

                // The loop below counts this value in 16-bit registers. Example: a legacy external
                // dual-sensor probe gives 32000 × 2 = 64000. A non-legacy LM gives 50000 × 4 =
                // 200000.
                if (Constants.UsesLegacyExternalTransitMap(getProductCode()))
                {
                    if (supportedSensors == 'B') // dual sensor
                        byteCount = getMaxNumberOfReadings() * 2;
                    else // single sensor
                        byteCount = getMaxNumberOfReadings();
                }
                else
                {
                    byteCount = getMaxNumberOfReadings() * 4;
                }
            }
            catch (System.Exception e)
            {
                Logger.Log(e.ToString());
                throw;
            }

            // Kept unchanged as the denominator for the progress percentage.
            int totalCount = byteCount;
            Logger.Log("###### Readings Count in LMDevice-->>" + byteCount);

            LittleMasterFile outFile = null;
            try
            {
                // For multi-device files, the existing file is copied to a temporary file and all
                // writes go there. DeleteTempFile copies it back only after success.
                if (bIsMultipleDeviceFile == true)
                {
					string strTempFileName = CreateTempFile(saveFileName);

					outFile = new LittleMasterFile(strTempFileName, "rw");
                }
                else
                {
					outFile = new LittleMasterFile(saveFileName, "rw");
                }
				
				long lFileOffset = 0;
				if (bIsMultipleDeviceFile == true)
				{
					// New header fields are placed after the existing contents. Every seek below
					// adds this offset, except the download counter at 0x10.
					lFileOffset = outFile.getLength();
				}

                Logger.Log("Writing file headers Start Time :" + System.DateTime.Now.ToString("HH:mm:ss"));

                //Start file write ---------------- Pre checks ----------------------------------
                //	2 bytes - Fixed length pad = 0xFFFE
                short numOfTimes = 0;
                // The counter at 0x10 covers the whole file. It is read from an existing file
                // longer than 0x20 bytes and incremented, while a new file starts at 1.
                outFile.seek(0x10);
                if (bIsMultipleDeviceFile == true)
                {
                    if (outFile.getLength() > 0x20)
                        numOfTimes = outFile.readShort();
                }
                outFile.seek(0x10);
                outFile.writeShort(++numOfTimes);

                outFile.seek(0x12 + lFileOffset);
                // 0x400 matches the offset where sample data starts below.
                outFile.writeShort(0x400);
                outFile.seek(0x14 + lFileOffset);
                // Two bytes per channel, so two channels give 4.
                outFile.writeShort((short)(numberOfChannels * 2));
                outFile.seek(0x16 + lFileOffset);
                //	2 bytes - No of fields/channels
                outFile.writeShort(0x02);

                outFile.writeChar((char)0xFFFE);

                //	Product Code
                outFile.seek(0x1A + lFileOffset);

                // Offset 0x1F falls inside the eight bytes written here from 0x1A, so the sensor
                // code written next overwrites this text starting at its sixth byte.
                String newProductInfo = "LMD1.0.1";
                byte[] productCode = ascii.GetBytes(newProductInfo);

                outFile.write(productCode);

				outFile.seek(0x1F + lFileOffset);
                outFile.writeChar(supportedSensors);

                outFile.seek(0x22 + lFileOffset);
                // The operator name goes at 0x22 and the batch name at 0x2C, 10 bytes apart,
                // matching the 10-byte names read from the device.
                outFile.write(byteOperatorName);

                outFile.seek(0x2C + lFileOffset);
                outFile.write(byteBatchName);

                // LMDispo times are converted from UTC into the configured zone before writing.
                // The other types are written as they are. In both cases the constant is
                // subtracted and the result divided by 10000, turning 100 ns ticks into
                // milliseconds.
                if (Constants.LMDeviceType == Constants.LMType.LMDispo)
                {
                    outFile.seek(0x36 + lFileOffset);
                    // DateTime values built from raw ticks have Unspecified kind, which
                    // ConvertTimeFromUtc treats as UTC. FindSystemTimeZoneById throws if the
                    // stored id is not present on this PC.
                    outFile.writeLong((TimeZoneInfo.ConvertTimeFromUtc(currentTime, TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000) / 10000);
                    outFile.seek(0x3E + lFileOffset);
                    outFile.writeLong((TimeZoneInfo.ConvertTimeFromUtc(new DateTime(config.getStartTime()), TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000) / 10000);
                    outFile.seek(0x46 + lFileOffset);
                    outFile.writeLong((TimeZoneInfo.ConvertTimeFromUtc(new DateTime(config.getStopTime()), TimeZoneInfo.FindSystemTimeZoneById(Constants.objTimeZoneInfo.Id)).Ticks - 621356166000000000) / 10000);
                }
                else
                {
                    outFile.seek(0x36 + lFileOffset);
                    outFile.writeLong((currentTime.Ticks - 621356166000000000) / 10000);
                    outFile.seek(0x3E + lFileOffset);
                    outFile.writeLong((config.getStartTime() - 621356166000000000) / 10000);
                    outFile.seek(0x46 + lFileOffset);
                    outFile.writeLong((config.getStopTime() - 621356166000000000) / 10000);
                }

                outFile.seek(0x4E + lFileOffset);
                // The interval goes at 0x4E, the total readings at 0x56 and the time-zone index at
                // 0x5A.
                outFile.writeShort((short)config.getInterval());

                outFile.seek(0x56 + lFileOffset);
                outFile.writeShort((short)config.getTotalNumberOfReadings());

                outFile.seek(0x5A + lFileOffset);
                outFile.writeShort((short)config.getTimeZoneSelection());
                
                // Each alarm takes a 0x28-byte block with fields 8 bytes apart: temperature alarms
                // 1 to 4 at 0x72, 0x9A, 0xC2 and 0xEA, RH alarms at 0x112 to 0x18A, and the unit
                // at 0x1B2 after them. A missing alarm number logs and returns, and finally still
                // closes a file that holds only the header written so far.
                AlarmConfiguration alarmTemp = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                
                if (alarmTemp == null)
                {
                    Logger.Log("Temp Alarm 1 NULL");
                    return;
                }

                outFile.seek(0x72 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0x7A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0x82 + lFileOffset);
				// The set point is stored as an 8-byte double, in the value units used in config.
				outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x8A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x92 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                
                if (alarmTemp == null)
                {
                    Logger.Log("Temp Alarm 2 NULL");
                    return;
                }

                outFile.seek(0x9A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0xA2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0xAA + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0xB2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0xBA + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                if (alarmTemp == null)
                {
                    Logger.Log("Temp Alarm 3 NULL");
                    return;
                }

                outFile.seek(0xC2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0xCA + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0xD2 + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0xDA + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0xE2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstTempAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();
                if (alarmTemp == null)
                {
                    Logger.Log("Temp Alarm 4 NULL");
                    return;
                }

                outFile.seek(0xEA + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0xF2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0xFA + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x102 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x10A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());


                alarmTemp = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 1).FirstOrDefault();
                if (alarmTemp == null)
                {
                    Logger.Log("RH Alarm 1 NULL");
                    return;
                }

                outFile.seek(0x112 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0x11A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0x122 + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x12A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x132 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 2).FirstOrDefault();
                if (alarmTemp == null)
                {
                    Logger.Log("RH Alarm 2 NULL");
                    return;
                }

                outFile.seek(0x13A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0x142 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0x14A + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x152 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x15A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 3).FirstOrDefault();
                if (alarmTemp == null)
                {
                    Logger.Log("RH Alarm 3 NULL");
                    return;
                }
                outFile.seek(0x162 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0x16A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0x172 + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x17A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x182 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                alarmTemp = config.getlstRHAlarmConfig().Where(x => x.getAlarmNo() == 4).FirstOrDefault();

                if (alarmTemp == null)
                {
                    Logger.Log("RH Alarm 4 NULL");
                    return;
                }

                outFile.seek(0x18A + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmType());
                outFile.seek(0x192 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getEventType());
                outFile.seek(0x19A + lFileOffset);
                outFile.writeDouble(alarmTemp.getSetPoint());
                outFile.seek(0x1A2 + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayHR());
                outFile.seek(0x1AA + lFileOffset);
                outFile.writeShort((short)alarmTemp.getAlarmDelayMN());

                // Unit is written as its file code.
                outFile.seek(0x1B2 + lFileOffset);
                // Constants.UnitToFileCode turns the unit letter into the short code stored in the
                // file.
                outFile.writeShort(Constants.UnitToFileCode(strUnit));

                // Write Product Code to 0x1B8
                outFile.seek(0x1B8 + lFileOffset);
                // Identity strings come from this device's fields. The product code occupies 0x1B8
                // to 0x1BD, the serial number 0x1BE to 0x1C5 and the version 0x1C6 to 0x1CB. A
                // longer string runs into the next field.
                String liveProductCode = getProductCode();
                byte[] productCodeBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(liveProductCode);
                outFile.write(productCodeBytes);

                // Write Serial Number to 0x1BE
                outFile.seek(0x1BE + lFileOffset);
                String liveSerialNumber = getSerialNumber();
                byte[] serialNumberBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(liveSerialNumber);
                outFile.write(serialNumberBytes);

                //Write Version at 0x1C6
                outFile.seek(0x1C6 + lFileOffset);
                String liveVersion = getVersion();
                byte[] versionBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(liveVersion);
                outFile.write(versionBytes);

                // Write the Time Zone at 0x1CC
                outFile.seek(0x1CC + lFileOffset);
                // The stored time-zone index is mapped through the enum description to a Windows
                // time-zone id, looked up through TimeZoneConverter so that hosts without Windows
                // time-zone ids find it too. DisplayName
                // follows the Windows display language, so the text written here can differ
                // between PCs.
                string timeZoneString = Constants.GetEnumDescription((Constants.enumTimeZone)config.getTimeZoneSelection());
                // TZConvert throws for an id it does not know, which aborts the download through
                // the catch below.
                TimeZoneInfo timeZoneInfo = TimeZoneConverter.TZConvert.GetTimeZoneInfo(timeZoneString);
                string timeZoneValueMNEMONIC = timeZoneInfo.DisplayName;
                byte[] timeZoneBytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(timeZoneValueMNEMONIC);
                outFile.write(timeZoneBytes);

                Logger.Log("End of Writing file headers Start Time :" + System.DateTime.Now.ToString("HH:mm:ss"));

	            // writing should begin at 0x400.
                outFile.seek(0x400 + lFileOffset);

                // Counts registers still to fetch, not bytes.
                int iToBeDownloaded = totalCount;
                // Starts at -1 so that the first pass of the outer loop reads page 0.
                int iPage = -1;
                
                Logger.Log("Start : " + System.DateTime.Now.ToString("HH:mm:ss") + ":" + System.DateTime.Now.Millisecond.ToString());

                GeneralUtility.TraceService("DownloadData.log", "File download start------------ " + System.DateTime.Now.ToString());

                // Page 0 starts at record 256 and later pages start at 0. Each page ends before
                // 0x2710 (10000), so page 0 covers 256 to 9999 and the next page 0 to 9999.
                ushort us = 256;
                while (iToBeDownloaded > 0)
                {
                    iPage++;

                    if (iPage > 0)
                        us = 0;

                    // Reads at most 16 registers at a time. For example, 40 remaining registers
                    // are read as 16, 16 and 8.
                    while (us < 0x2710 && iToBeDownloaded > 0)
                    {
                        int iSubCount = iToBeDownloaded < 16 ? iToBeDownloaded : 16;
                        byte[] response;
                        try
                        {
                            // The device signals the end of the data with
                            // ModbusEndOfDataException. That ends the download normally, with no
                            // trimming of the last chunk.
                            response = _modbus.readFileRecord((ushort)iPage, (ushort)us, (ushort)iSubCount);
                        }
                        catch (modbus.ModbusEndOfDataException)
                        {
                            // Device has no more data at this address — normal completion
                            Logger.Log("End of data reached (Illegal Data Address). Download complete.");
                            iToBeDownloaded = 0;
                            break;
                        }

                        byte[] byteArr = new byte[iSubCount * 2];
                        // The register data starts 3 bytes into the response. Exactly iSubCount ×
                        // 2 bytes are copied from there.
                        Buffer.BlockCopy(response, 3, byteArr, 0, iSubCount * 2);
                        String chArr = ByteUtility.ByteArrayToString(byteArr);
                        GeneralUtility.TraceService("DownloadData.log", chArr);

                        // A terminal chunk is trimmed by ProcessForNullData and stops both loops.
                        // The progress update for it still runs once.
                        if (IsDataCompleted(byteArr))
                        {
                            byte[] fileData = ProcessForNullData(byteArr);
                            iToBeDownloaded = 0;
                            outFile.write(fileData);
                        }
                        else
                            outFile.write(byteArr);

                        // Percentages use integer division. For example, 1600 registers read out
                        // of 64000 gives 2%.
                        iToBeDownloaded -= iSubCount;
                        us += (ushort)iSubCount;
                        int iRead = (totalCount - iToBeDownloaded);
                        int percent = (iRead * 100) / totalCount;

                        // Update static progress controls using BeginInvoke (fire-and-forget, not blocking).
                        // They are null once their dialog has closed; each is read once, so a close
                        // in between leaves the queued update its own control.
                        ProgressBar progressBar = MultiDeviceDownloadForm.GlobalProgressBar;
                        Label progressLabel = MultiDeviceDownloadForm.GlobalProgressLabel;
                        if (progressBar != null)
                        {
                            // BeginInvoke queues the change on the control's UI thread without
                            // waiting, so the download thread is never blocked by the dialog.
                            progressBar.BeginInvoke(new Action(() =>
                            {
                                progressBar.Value = percent;
                            }));
                        }
                        if (progressLabel != null)
                        {
                            progressLabel.BeginInvoke(new Action(() =>
                            {
                                progressLabel.Text = percent.ToString() + "%";
                            }));
                        }

                        Logger.Log("Download Progress = " + percent + "%");
                    }
                }

                // The end marker is written before writeMD5.
                outFile.write(FileEndMarker());
                outFile.writeMD5();

                outFile.close();

                Logger.Log("End : " + System.DateTime.Now.ToString("HH:mm:ss") + ":" + System.DateTime.Now.Millisecond.ToString());
                // The audit entry records the batch name, the interval and the possibly clamped
                // stop time. It goes under the logged-in user, or the fixed fallback account when
                // no one is logged in.
                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), (int)enumActivity.DOWNLOAD_BATCH, "< batch name:" + strBatchName + ";  storeinterval:" + iInterval.ToString() + ";  start time:" + (new DateTime(lStartTime)).ToString(Constants.DATE_AND_TIME_FORMAT) + ";  stop time:" + (new DateTime(lStopTime)).ToString(Constants.DATE_AND_TIME_FORMAT) + ">", "", "");
                else
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, UserADO.getInstance().getUser("aqwire").getUid(), (int)enumActivity.DOWNLOAD_BATCH, "< batch name:" + strBatchName + ";  storeinterval:" + iInterval.ToString() + ";  start time:" + (new DateTime(lStartTime)).ToString(Constants.DATE_AND_TIME_FORMAT) + ";  stop time:" + (new DateTime(lStopTime)).ToString(Constants.DATE_AND_TIME_FORMAT) + ">", "", "");
            }
            catch (System.Exception e)
            {
                // On failure the output is closed and removed. In multi-device mode only the
                // temporary copy is removed, so the original file survives. A failure during
                // cleanup is logged with the original error, which is then rethrown.
                try
                {
					outFile.close();
					if (bIsMultipleDeviceFile == true)
						DeleteTempFile(saveFileName, false);
					else
						System.IO.File.Delete(saveFileName);
                } catch (System.Exception)
                {
                    Logger.Log("Error while downloading the file.... Error : " + e.Message);
				}
                throw;
            }
            finally
            {
                try
                {
                    // Runs after both the success and failure paths, so a second close is
                    // possible. Any close error is only logged.
                    outFile.close();
                }
                catch (System.Exception)
                {
                    Logger.Log("Error Closing Downloaded File.");
                }
            }
		
			// Reached only without an exception. The temporary file is copied over saveFileName
			// and then deleted.
			if (bIsMultipleDeviceFile == true)
				DeleteTempFile(saveFileName, true);
        }

        //-----------------Helper functions to perform above operations-----------------

        private bool IsDataCompleted(byte[] byteArr)
        {
            // Check for null or empty array
            if (byteArr == null || byteArr.Length < 2)
                return true;
            // 0xFFFF means bot system is not yet started           
            if (byteArr.All(x => x == 0xFF)) { return true; }
            // Skip logged data after user stop batch
            short sTemp = BitConverter.ToInt16(byteArr, byteArr.Length - 2);
            // if last two bytes are skipped data limit then return.
            if (sTemp == (short)(Constants.dSkipLimit * 100))
                return true;
            // Reaching here means the chunk holds data to keep and the download continues. The
            // earlier returns treat a chunk as terminal when it is null or shorter than 2 bytes,
            // when it is all 0xFF, or when its last Int16 equals dSkipLimit × 100.
            return false;
        }

        private byte[] FileEndMarker()
        {
            // Repeats the first two bytes of FileEndMarkerValue FileEndMarkerCount times. For
            // example, a count of 3 gives 6 bytes.
            byte[] buff = new byte[2];
            buff = BitConverter.GetBytes(Constants.FileEndMarkerValue);
            byte[] eofarr = new byte[2 * Constants.FileEndMarkerCount];
            for (int i = 0; i < eofarr.Length; i += 2)
            {
                eofarr[i] = buff[0];
                eofarr[i + 1] = buff[1];
            }
            return eofarr;
        }

        private byte[] ProcessForNullData(byte[] dataArr)
        {
            // Cuts the chunk at the first Int16 equal to dSkipLimit × 100, scanning in 2-byte
            // steps. If there is none, it cuts at the first 4-byte group of all 0xFF, scanning in
            // 4-byte steps. For example, a skip value at bytes 10 and 11 keeps the first 10 bytes.
            // If neither is found, the whole chunk is kept.
            int iLength = dataArr.Length;
            //for interval skip
            for (int iCount = 0; (iCount + 2) <= dataArr.Length; iCount += 2)
            {
                short sTemp = BitConverter.ToInt16(dataArr, iCount);

                // Uses the same comparison as IsDataCompleted, so a chunk flagged there by its
                // last Int16 is always cut here.
                if (sTemp == (short)(Constants.dSkipLimit * 100))
                {
                    iLength = iCount;
                    break;
                }
            }
            //for remaining bytes
            if (iLength == dataArr.Length)
            {
                // Groups are checked only at offsets that are multiples of 4, so a 0xFF run that
                // starts at offset 2 is cut at offset 4.
                for (int iCount = 0; (iCount + 4) <= dataArr.Length; iCount += 4)
                {
                    if (dataArr[iCount] == 0xFF && dataArr[iCount + 1] == 0xFF && dataArr[iCount + 2] == 0xFF && dataArr[iCount + 3] == 0xFF)
                    {
                        iLength = iCount;
                        break;
                    }
                }
            }
            byte[] bOutFile = new byte[iLength];
            Array.Copy(dataArr, 0, bOutFile, 0, iLength);
            return bOutFile;
        }

		private string CreateTempFile (string sRefFileName)
		{
			// Copies the whole reference file into TEMP_FILENAME with the same extension in the
			// same folder, using a single Read. File.Create replaces any temporary file left from
			// an earlier run.
			FileStream fs = new FileStream(sRefFileName, FileMode.Open);
			string sTempFileName = Path.Combine(Path.GetDirectoryName(sRefFileName), Constants.TEMP_FILENAME + Path.GetExtension(sRefFileName));
			using (FileStream file = System.IO.File.Create(sTempFileName, (int)fs.Length))
			{
				byte[] bytes = new byte[fs.Length];
				fs.Read(bytes, 0, (int)bytes.Length);
				file.Write(bytes, 0, bytes.Length);
				fs.Close();
				file.Close();
			}
			return sTempFileName;
		}

		private void DeleteTempFile(string sRefFileName, bool bIsDownloadSuccessfull)
		{
			// On success the temporary file is copied back over the reference file. In every case
			// the temporary file is then deleted if it exists.
			string sTempFileName = Path.Combine(Path.GetDirectoryName(sRefFileName), Constants.TEMP_FILENAME + Path.GetExtension(sRefFileName));
			if (bIsDownloadSuccessfull)
			{
				FileStream fs = new FileStream(sTempFileName, FileMode.Open);
				using (FileStream file = System.IO.File.Create(sRefFileName, (int)fs.Length))
				{
					byte[] bytes = new byte[fs.Length];
					fs.Read(bytes, 0, (int)bytes.Length);
					file.Write(bytes, 0, bytes.Length);
					fs.Close();
					file.Close();
				}
			}
            if (System.IO.File.Exists(sTempFileName))
                System.IO.File.Delete(sTempFileName);
		}

        //----------------- END Helper functions to perform above operations-----------------

        
        public void restoreDefaultSettings()
        {
            Logger.Log(">>> Restore factory settings");
            try
            {
                // Writing two zero bytes to the restore register triggers the restore. Only
                // IOException is logged here before being rethrown.
                byte[] buff = new byte[2];
                _modbus.WriteSingleRegister(Constants.RESTORE_FACTORY_SETTINGS_REGISTER_ADDRESS, buff);
            }
            catch (System.IO.IOException e)
            {
                Logger.Log("Error : " + e.Message);
                throw;
            }
        }

        public void stopBatch()
        {
            Logger.Log(">>> Stop batch");
            try
            {
                // Same single-register write as the restore, to the stop-batch register. Any
                // exception logs its stack trace and is rethrown.
                byte[] buff = new byte[2];
                _modbus.WriteSingleRegister(Constants.STOP_BATCH_REGISTER_ADDRESS, buff);
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.StackTrace);
                throw;
            }
        }


        public byte[] getErrorFlags()
        {
            Logger.Log(">>> Reading error flags");
            byte[] readBytes = null;
            try
            {
                // Returns the raw bytes. logErrorFlags decodes the first eight of them.
                readBytes = _modbus.readMultipleRegisters(Constants.ERROR_FLAGS_REGISTER_ADDRESS, Constants.ERROR_FLAGS_REGISTER_COUNT);
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.Message);
                throw;

            }
            return readBytes;
        }

        public byte[] readFactoryCalibration()
        {
            Logger.Log(">>> Reading factory calibration");

            byte[] readBytes = null;
            try
            {
                // Reads four registers starting at 32 and returns the 8 raw bytes without decoding
                // them.
                readBytes = _modbus.readMultipleRegisters(32, 4);
            }
            catch (System.Exception e)
            {
                Logger.Log("Error : " + e.Message);
                throw;
            }

            return readBytes;
        }

        public bool IsMultipleDeviceFile
        {
            // Must be set before downloadDataFromLittleMaster, which reads it both when opening
            // the output and when finishing.
            get { return bIsMultipleDeviceFile; }
            set { bIsMultipleDeviceFile = value; }
        }

        //---- END methods to communicate with littlemaster device ---------

        //---- private methods 

        private bool isValidDevice()
        {
            // Builds a second device over the shared refObject connection, which reruns identity
            // checks, reads and possible popups. It then compares channel count and batch times
            // and counts against this instance.
            LittleMasterDevice newDevice = new LittleMasterDevice();

            if (newDevice == null)
                return false;
            if (maxChannels != newDevice.maxChannels)
                return false;
            if (config.getCurrentTime() != newDevice.config.getCurrentTime())
                return false;
            if (config.getStartTime() != newDevice.config.getStartTime())
                return false;
            if (config.getStopTime() != newDevice.config.getStopTime())
                return false;
            if (config.getNumberOfReadings() != newDevice.config.getNumberOfReadings())
                return false;
            return true;
        }

        public void disconnectDevice()
        {
            // Closes the port through the modbus object. Later register calls on this instance
            // depend on that object reopening it.
            _modbus.closeCommPort();
        }

        public string getProductCode()
        {
            return productCode;
        }

        public string getVersion()
        {
            return version;
        }

        // V1 firmware: the leading integer of the version is 1.
        public bool IsV1Firmware()
        {
            try
            {
                // Takes the first run of digits in the version. "V1.5" gives 1, which is V1.
                // "V10.2" gives 10, which is not. A version with no digits, or a number too large
                // to parse, returns false.
                Match m = Regex.Match(version ?? "", @"(\d+)");
                if (m.Success && int.Parse(m.Value) == 1) return true;
            }
            catch { }
            return false;
        }

        public string getSerialNumber()
        {
            return serialNumber;
        }

        public BatchConfiguration getBatchConfiguration()
        {
            return config;
        }

        public bool batteryLow()
        {
            // True at or below the low threshold. For example, with a threshold of 2.80 V, a
            // reading of 2.80 V counts as low.
            return (getCurrentBatteryVoltage() <= getMinBatteryVoltage());
        }

        private double[,] getValueRange()
        {
            return valueRanges;
        }

        public long getLastReadingTime()
        {
            return lastReadingTime;
        }

        public int getNumberOfChannels()
        {
            return numberOfChannels;
        }

        public bool isFirstUse()
        {
            return firstUse;
        }

        private bool validVersion()
        {

            // Parses everything after the first character. A null, empty or non-numeric remainder
            // throws instead of returning false.
            double lmVersion = Double.Parse(version.Substring(1));
            if (lmVersion >= 2)
                return true;
            return false;
        }
        private bool validProductCode()
        {
            // Order matters. setLMType sets Constants.LMDeviceType, which setDisplay,
            // setSensorType, setSensor and setMemorySize all branch on. Non-external codes need at
            // least five characters, because setSensor and setMemorySize read index 4.
            if (!Constants.supportedProductCodes.Contains(productCode))
                return false;

            if (!setLMType())
                return false;

            enumDeviceType = Constants.LMDeviceType;

            if (!setDisplay())
                return false;

            if (!setSensorType())
                return false;

            if (!setSensor())
                return false;

            if (!setMemorySize())
                return false;

            return true;
        }

        private bool setLMType()
        {
            // The first character picks the type: 1, 2, 3 or 9 give LM, 4 gives LMPro and 6 gives
            // LMExternal. Any other character returns false and leaves Constants.LMDeviceType as
            // it was.
            String status = productCode.Substring(0, 1); //varient product code
            switch (status)
            {
                case "9":
                    Constants.LMDeviceType = Constants.LMType.LM;
                    return true;

                case "1":
                case "2":
                case "3":
                    Constants.LMDeviceType = Constants.LMType.LM;
                    return true;
                case "4":
                    Constants.LMDeviceType = Constants.LMType.LMPro;
                    return true;
                case "6":
                    Constants.LMDeviceType = Constants.LMType.LMExternal;
                    return true;
                default:
                    enumDeviceType = Constants.LMDeviceType;
                    return false;
            }
        }

        private bool setPcInterface()
        {
            // The second character selects USB (1) or not (0). validProductCode does not call this
            // method.
            String status = productCode.Substring(1, 1);
            switch (status)
            {
                case "0":
                    Constants.PC_INTERFACE_USB = false;
                    return true;
                case "1":
                    Constants.PC_INTERFACE_USB = true;
                    return true;
                default:
                    return false;
            }
        }

        private bool setDisplay()
        {
            // External probes always count as having a display. Other types use the second
            // character: 0 means no display, 1 or 9 means a display, and anything else is
            // rejected.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                isDeviseWithDisplay = true;
                return true;
            }

            String status = productCode.Substring(1, 1);
            switch (status)
            {
                case "0":
                    isDeviseWithDisplay = false;
                    return true;
                case "9":
                case "1":
                    isDeviseWithDisplay = true;
                    return true;
            }
            return false;
        }

        private bool setSensor()
        {
            // External probes use character 1: 0, 1, 2 and 3 give 'U', 'T', 'H' and 'P'. LMPro
            // uses character 2: 1 gives 'B' and 0 gives 'T'. The other types use character 4: 1 or
            // 3 give 'B', 0 or 2 give 'T'. Any other character is rejected.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                String status = productCode.Substring(1, 1);
                switch (status)
                {
                    case "0":
                        supportedSensors = 'U';
                        return true;
                    case "1":
                        supportedSensors = 'T';
                        return true;
                    case "2":
                        supportedSensors = 'H';
                        return true;
                    case "3":
                        supportedSensors = 'P';
                        return true;
                }
                return false;
            }

            if (Constants.LMDeviceType == Constants.LMType.LMPro)
            {

                String status = productCode.Substring(2, 1);
                switch (status)
                {
                    case "1":
                        supportedSensors = 'B';
                        return true;
                    case "0":
                        supportedSensors = 'T';
                        return true;
                }

            } 
            else
            {
                String status = productCode.Substring(4, 1);
                switch (status)
                {
                    case "1":
                    case "3":  //LM Software
                        supportedSensors = 'B';
                        return true;
                    case "0":
                    case "2":  //LM Hardware
                        supportedSensors = 'T';
                        return true;
                }
            }
            return false;
        }

        private bool setSensorType()//internal or external
        {
            // External probes skip the check. Other types need character 3 to be 6 or 0, and both
            // values set the internal-sensor flag.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                isInternalSensor = true;
                return true;
            }

            String status = productCode.Substring(3, 1);
            switch (status)
            {
                case "6":
                    isInternalSensor = true;
                    return true;
                case "0":
                    isInternalSensor = true;
                    return true;
            }

            return false;
        }

        private bool setMemorySize()
        {
            // External probes get 32000 entries. The other types accept 0 to 4 at character 4, all
            // giving 100000, and any other character is rejected.
            if (Constants.LMDeviceType == Constants.LMType.LMExternal)
            {
                maxNumberOfEntries = 32000;
                return true;
            }

            String status = productCode.Substring(4, 1);
            switch (status)
            {
                    case "0":
                    maxNumberOfEntries = 100000;
                    return true;
                    case "1":
                    maxNumberOfEntries = 100000;
                    return true;
                    case "2":
                    maxNumberOfEntries = 100000;
                    return true;
                    case "3":
                    maxNumberOfEntries = 100000;
                    return true;
                    case "4":
                    maxNumberOfEntries = 100000;
                    return true;
            }
            return false;
        }

		public string RampTest ()
		{
			// Passes the request straight to the modbus object and returns its reply unchanged.
			string reply = _modbus.RampTest ();
			return reply;
        }

		#region IsBatchRunning property

		/// <summary>
		/// A plain flag for callers. No method in this class reads or sets it.
		/// </summary>
		public bool IsBatchRunning { get; set; }

		#endregion

		//---- END private methods 
	}
}
