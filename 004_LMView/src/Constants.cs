/*
 * Holds the process-wide settings, layouts and helper conversions for the logger viewer. These
 * include USB and Modbus identifiers, register addresses and counts, byte offsets into a 1024-byte
 * file header, display formats and product-code tables. Fields that are not const or readonly can
 * be overwritten at run time, so their current values are shared state for every caller.
 * Product-code helpers classify a code using getLMType's first-digit rule together with the fixed
 * code arrays at the end of the class. Numeric output goes through GetFormatedValue, which
 * truncates to the places set in DECIMAL_FORMAT, and report order is read from and written back to
 * the exe's appSettings.
 */
using LMView.Class;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
namespace LMView
{
    public class Constants
    {
        // Silicon Labs VID for Silabs Modular Communications Peripheral (SMCP) 
        public static int VID = 0x4F8;//1240;

        // Product ID for Silabs Modular Communications Peripheral (SMCP) 
        public static int PID = 0x3F;
        public static double EIGHTY_PERCENT = .75;
        public static double NINTY_PERCENT = 0.85;
        /// <summary>
        /// These five levels have no initializer, so each reads 0 until something assigns it.
        /// </summary>
        public static double EIGHTY_PERCENT_BATTERY_LEVEL;
        public static double NINTY_PERCENT_BATTERY_LEVEL;
        public static double FIFTY_PERCENT_BATTERY_LEVEL;
        public static double TEN_PERCENT_BATTERY_LEVEL;
        public static double LOW_BATTERY_LEVEL;

        public const long LONG_1000 = 1000;
        public const double DEFAULT_MAX_BATTERY_VOLTAGE = 3;//3V
        public static string TEMP_FILENAME = "tempFile";

        /// <summary>
        /// Like every const here, this text is compiled into each referring assembly, whereas the
        /// static fields are read at run time and can be reassigned.
        /// </summary>
        public const string MODBUS_DEVICE_ADDRESS = "60";
        public static int CHAR_DELAY = 10;
        public static int LINE_DELAY = 10;
        public static int READ_DELAY = 600;
        public static int QUERY_DELAY = 200;
        /* LM */
        public static double TEMPERATURE_LOW_RANGE = 0;
        public static double TEMPERATURE_HIGH_RANGE = 100;
        public static double TEMPERATURE_LOW_RANGE_FOR_ALARM = -30;
        public static double TEMPERATURE_HIGH_RANGE_FOR_ALARM = 60;
        public static double RH_LOW_RANGE_FOR_ALARM = 10;
        public static double RH_HIGH_RANGE_FOR_ALARM = 90;
      
        /// <summary>
        /// Static initializers run in textual order, so the Celsius limits above are already set: 0
        /// gives 32 and 100 gives 212. These are computed once at type initialization and do not
        /// follow later changes to the Celsius fields.
        /// </summary>
        public static double TEMPERATURE_F_LOW_RANGE = TEMPERATURE_LOW_RANGE * 1.8 + 32;
        public static double TEMPERATURE_F_HIGH_RANGE = TEMPERATURE_HIGH_RANGE * 1.8 + 32;
        // We don't know what these should be
        public static double RH_LOW_RANGE = 0;
        public static double RH_HIGH_RANGE = 100;

        public static float METER_TEMP_LOW = -50f;
        public static float METER_TEMP_HIGH = 50f;
        public static float METER_RH_LOW = 0f;
        public static float METER_RH_HIGH = 100f;

        public static bool OFFLINE = false;
        public static bool APPS_FIRST_TIME_RUN = true;
        /// <summary>
        /// A new DateTime() is DateTime.MinValue, so TODAY holds that default until assigned.
        /// </summary>
        public static DateTime TODAY = new DateTime();
        /// <summary>
        /// Defaults to LM, which is also what getLMType returns for any unrecognised first digit.
        /// </summary>
        public static LMType LMDeviceType = LMType.LM;
        public static bool PC_INTERFACE_USB = true;
        public static double dSkipLimit = 305.83;
        public static short FileEndMarkerValue = 8000;
        public static int FileEndMarkerCount = 5;
        public const int CONFIG_DATA_SIZE = 46;
        public const int MEI_DATA_SIZE = 23;

        /// <summary>
        /// Note the two spaces between date and time; MMM gives a month abbreviation from the
        /// current culture.
        /// </summary>
        public const string TIME_FORMAT = "dd-MMM-yyyy  HH:mm:ss";

        /// <summary>
        /// Values are explicit; getLMType only ever yields LMDispo, LM, LMPro or LMExternal, never
        /// LMInternal or LMUndefined.
        /// </summary>
        public enum LMType { LMDispo = 0, LM = 1, LMExternal = 2, LMPro = 3, LMInternal = 4, LMUndefined = 5 }

        // Column indices of the data tables (same numbers as their getColumnName).
        public const int DATE_AND_TIME = 0;
        public const int CELCIUS_TEMPERATURE = 1;
        public const int HUMIDITY = 2;
        public const int FAHRENHEIT_TEMPERATURE = 3;
        public const int TAG_DESCRIPTION = 7;

        // Alarm type as stored in an AlarmConfiguration: 0 is High, anything else Low.
        public class ALARM_TYPE
        {
            public const int HIGH = 0;
        }
        public enum ReportFormat { CSV = 0, PDF = 1, HTML = 2 }

        public static readonly string DATE_FORMAT_KEY = "DATE_FORMAT";
        public static readonly string DECIMAL_FORMAT_KEY = "DCIMAL_FORMAT";

        /// <summary>
        /// GetFormatedValue compares this text literally with "1" and "0.1"; any other text,
        /// including "0.01", selects two decimal places.
        /// </summary>
        public static string DECIMAL_FORMAT = "0.01";
        public static string DATE_AND_TIME_FORMAT = "dd-MM-yyyy HH:mm:ss";
        /// <summary>
        /// Produces twelve digits with a two-digit year and no separators.
        /// </summary>
        public static string RTC_FORMAT = "ddMMyyHHmmss";
        public static string DATE_FORMAT = "dd-MM-yyyy";
        public static string INTERVAL_FORMAT = "HH:mm:ss";
        /// <summary>
        /// Numbering starts at 1, so default(enumDataUnit), which is 0, names no member and
        /// ConvertToUnit treats it through its default branch as Celsius.
        /// </summary>
        public enum enumDataUnit
        {
            [Description("Temperature (C)")] Temp_C = 1,
            [Description("Temperature (F)")] Temp_F = 2,
            [Description("Temperature (K)")] Temp_K =3,
            [Description("Humidity (%RH)")] Humidity_RH = 4,
            [Description("Dew Point (C)")] Dew_Point_C = 5,
            [Description("Dew Point (F)")] Dew_Point_F = 6
        }
        public const int UNIT_CENT_INDEX = 0;
        public const int UNIT_FAREN_INDEX = 1;
        /// <summary>
        /// new TimeSpan() is zero, so no device clock offset applies until this is assigned.
        /// </summary>
        public static TimeSpan DeviceTimeDiff = new TimeSpan();

        // Limit on number of registers per file
        public const int REGISTERS_PER_FILE = 10000;
        /// <summary>
        /// Sixteen registers at DATA_LENGTH_IN_BYTES each is 32 bytes; a full file of
        /// REGISTERS_PER_FILE registers is 20000 data bytes.
        /// </summary>
        public const int MAX_REGISTERS_PER_REQUEST = 16;

        // This equals the number of values per register in the data registers
        public const short DATA_LENGTH_IN_BYTES = 2;
        public const int FILE_HEADER_SIZE = 1024; // 0x400 in hex

        public const string VERSION_NUMBER = "LMD1.0.1";
        public const double dVERSION_NUMBER = 2.0;
        public const double SLEEP_VERSION = 2.1;
        public const int SUBTRACT_DATA_COUNT_ON_TAG = 5;

        public const int SET_MEI = 68;
        public const int SET_SCALE_AND_OFFSET = 69;
        public const int SET_FACTORY_SETTINGS = 70;
        public const int RESTORE_FACTORY_SETTINGS = 71;
        public const int STOP_BATCH = 75;

        // Offsets for arrays of currentData and file header
        // Just in case in the future these values must be changed.
        public const int MD5_SIZE = 16;
        public const int MD5_OFFSET = 0;
        /// <summary>
        /// Evaluates to 16, the first byte after the MD5 block.
        /// </summary>
        public const int DEVICE_COUNT_OFFSET = MD5_SIZE + MD5_OFFSET;
        /// <summary>
        /// A literal rather than a chained sum: 18 leaves two bytes for the device count at 16, and
        /// every later offset chains from here.
        /// </summary>
        public const int HEADER_OFFSET = 18;

        // Stored Values & timing Values
        public const int RECORD_LENGTH_OFFSET = HEADER_OFFSET + 2;

        // Total data Values = EVERYTHING:
        public const int DATA_LENGTH_OFFSET = RECORD_LENGTH_OFFSET + 2;
                                                    // almost always 2 but it just needs to be there or else the offsets will be off
        public const int BYTE_ORDER_MARK_OFFSET = DATA_LENGTH_OFFSET + 2;

        // File Format Version
        public const int APP_VERSION_SIZE = 5;
        /// <summary>
        /// Offsets so far: record length 20, data length 22, byte order mark 24, so the five-byte
        /// version occupies 26 to 30.
        /// </summary>
        public const int APP_VERSION_OFFSET = BYTE_ORDER_MARK_OFFSET + 2;

        /// <summary>
        /// Evaluates to 31; the operator name offset adds 3, so this field spans three bytes, 31 to
        /// 33.
        /// </summary>
        public const int SUPPORTED_SENSORS_OFFSET = APP_VERSION_OFFSET + APP_VERSION_SIZE;

        public const int OPERATOR_NAME_SIZE = 10;
        /// <summary>
        /// Operator name spans 34 to 43, and the batch name follows at 44 to 53.
        /// </summary>
        public const int OPERATOR_NAME_OFFSET = SUPPORTED_SENSORS_OFFSET + 3;

        public const int BATCH_NAME_SIZE = 10;
        public const int BATCH_NAME_OFFSET = OPERATOR_NAME_OFFSET + OPERATOR_NAME_SIZE;

        /// <summary>
        /// Three eight-byte times in a row: current at 54, start at 62, last entry at 70.
        /// </summary>
        public const int CURRENT_TIME_OFFSET = BATCH_NAME_OFFSET + BATCH_NAME_SIZE;
        public const int START_TIME_OFFSET = CURRENT_TIME_OFFSET + 8;
        public const int LAST_ENTRY_TIME_OFFSET = START_TIME_OFFSET + 8;

        /// <summary>
        /// The interval is eight bytes at 78, then the remaining-readings count is four bytes at
        /// 86.
        /// </summary>
        public const int INTERVAL_OFFSET = LAST_ENTRY_TIME_OFFSET + 8;

        public const int REMAINING_READINGS_COUNT_OFFSET = INTERVAL_OFFSET + 8;

        /// <summary>
        /// Timezone selection starts at 90 and takes 24 bytes, so the first alarm block starts at
        /// 114.
        /// </summary>
        public const int TIMEZONE_SELECTION_OFFSET = REMAINING_READINGS_COUNT_OFFSET + 4;
        /// <summary>
        /// Each alarm block is five eight-byte fields, 40 bytes in all. The eight blocks start at
        /// 114, 154, 194, 234, 274, 314, 354 and 394, so changing any field size shifts every later
        /// offset.
        /// </summary>
        public const int ALARM_TEMP1_ALARMTYPE_OFFSET = TIMEZONE_SELECTION_OFFSET + 24;
        public const int ALARM_TEMP1_EVENTTYPE_OFFSET = ALARM_TEMP1_ALARMTYPE_OFFSET + 8;
        public const int ALARM_TEMP1_SETPOINT_OFFSET = ALARM_TEMP1_EVENTTYPE_OFFSET + 8;
        public const int ALARM_TEMP1_ALARMDELAYHR_OFFSET = ALARM_TEMP1_SETPOINT_OFFSET + 8;
        public const int ALARM_TEMP1_ALARMDELAYMN_OFFSET = ALARM_TEMP1_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_TEMP2_ALARMTYPE_OFFSET = ALARM_TEMP1_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_TEMP2_EVENTTYPE_OFFSET = ALARM_TEMP2_ALARMTYPE_OFFSET + 8;
        public const int ALARM_TEMP2_SETPOINT_OFFSET = ALARM_TEMP2_EVENTTYPE_OFFSET + 8;
        public const int ALARM_TEMP2_ALARMDELAYHR_OFFSET = ALARM_TEMP2_SETPOINT_OFFSET + 8;
        public const int ALARM_TEMP2_ALARMDELAYMN_OFFSET = ALARM_TEMP2_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_TEMP3_ALARMTYPE_OFFSET = ALARM_TEMP2_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_TEMP3_EVENTTYPE_OFFSET = ALARM_TEMP3_ALARMTYPE_OFFSET + 8;
        public const int ALARM_TEMP3_SETPOINT_OFFSET = ALARM_TEMP3_EVENTTYPE_OFFSET + 8;
        public const int ALARM_TEMP3_ALARMDELAYHR_OFFSET = ALARM_TEMP3_SETPOINT_OFFSET + 8;
        public const int ALARM_TEMP3_ALARMDELAYMN_OFFSET = ALARM_TEMP3_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_TEMP4_ALARMTYPE_OFFSET = ALARM_TEMP3_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_TEMP4_EVENTTYPE_OFFSET = ALARM_TEMP4_ALARMTYPE_OFFSET + 8;
        public const int ALARM_TEMP4_SETPOINT_OFFSET = ALARM_TEMP4_EVENTTYPE_OFFSET + 8;
        public const int ALARM_TEMP4_ALARMDELAYHR_OFFSET = ALARM_TEMP4_SETPOINT_OFFSET + 8;
        public const int ALARM_TEMP4_ALARMDELAYMN_OFFSET = ALARM_TEMP4_ALARMDELAYHR_OFFSET + 8;

        /// <summary>
        /// RH blocks follow the four temperature blocks, so RH1 starts at 274 and RH4 ends at 433.
        /// </summary>
        public const int ALARM_RH1_ALARMTYPE_OFFSET = ALARM_TEMP4_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_RH1_EVENTTYPE_OFFSET = ALARM_RH1_ALARMTYPE_OFFSET + 8;
        public const int ALARM_RH1_SETPOINT_OFFSET = ALARM_RH1_EVENTTYPE_OFFSET + 8;
        public const int ALARM_RH1_ALARMDELAYHR_OFFSET = ALARM_RH1_SETPOINT_OFFSET + 8;
        public const int ALARM_RH1_ALARMDELAYMN_OFFSET = ALARM_RH1_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_RH2_ALARMTYPE_OFFSET = ALARM_RH1_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_RH2_EVENTTYPE_OFFSET = ALARM_RH2_ALARMTYPE_OFFSET + 8;
        public const int ALARM_RH2_SETPOINT_OFFSET = ALARM_RH2_EVENTTYPE_OFFSET + 8;
        public const int ALARM_RH2_ALARMDELAYHR_OFFSET = ALARM_RH2_SETPOINT_OFFSET + 8;
        public const int ALARM_RH2_ALARMDELAYMN_OFFSET = ALARM_RH2_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_RH3_ALARMTYPE_OFFSET = ALARM_RH2_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_RH3_EVENTTYPE_OFFSET = ALARM_RH3_ALARMTYPE_OFFSET + 8;
        public const int ALARM_RH3_SETPOINT_OFFSET = ALARM_RH3_EVENTTYPE_OFFSET + 8;
        public const int ALARM_RH3_ALARMDELAYHR_OFFSET = ALARM_RH3_SETPOINT_OFFSET + 8;
        public const int ALARM_RH3_ALARMDELAYMN_OFFSET = ALARM_RH3_ALARMDELAYHR_OFFSET + 8;

        public const int ALARM_RH4_ALARMTYPE_OFFSET = ALARM_RH3_ALARMDELAYMN_OFFSET + 8;
        public const int ALARM_RH4_EVENTTYPE_OFFSET = ALARM_RH4_ALARMTYPE_OFFSET + 8;
        public const int ALARM_RH4_SETPOINT_OFFSET = ALARM_RH4_EVENTTYPE_OFFSET + 8;
        public const int ALARM_RH4_ALARMDELAYHR_OFFSET = ALARM_RH4_SETPOINT_OFFSET + 8;
        public const int ALARM_RH4_ALARMDELAYMN_OFFSET = ALARM_RH4_ALARMDELAYHR_OFFSET + 8;

        /// <summary>
        /// Evaluates to 434. No size constant exists for the unit field; the product code offset
        /// adds 6, giving the unit bytes 434 to 439.
        /// </summary>
        public const int UNIT_OFFSET = ALARM_RH4_ALARMDELAYMN_OFFSET + 8;

        public const int PRODUCT_CODE_SIZE = 6;
        /// <summary>
        /// Product code spans 440 to 445.
        /// </summary>
        public const int PRODUCT_CODE_OFFSET = UNIT_OFFSET + 6;

        public const int SERIAL_NUMBER_SIZE = 8; //8 digits
        /// <summary>
        /// Serial number spans 446 to 453.
        /// </summary>
        public const int SERIAL_NUMBER_OFFSET = PRODUCT_CODE_OFFSET + PRODUCT_CODE_SIZE;

        public const int VERSION_NUMBER_SIZE = 6;
        /// <summary>
        /// Version number spans 454 to 459.
        /// </summary>
        public const int VERSION_NUMBER_OFFSET = SERIAL_NUMBER_OFFSET + SERIAL_NUMBER_SIZE;

        public const int TIMEZONE_INFO_SIZE = 100;
        /// <summary>
        /// Timezone info spans 460 to 559, so every field defined here ends well inside
        /// FILE_HEADER_SIZE of 1024.
        /// </summary>
        public const int TIMEZONE_INFO_OFFSET = VERSION_NUMBER_OFFSET + VERSION_NUMBER_SIZE;

        public const string PASSWORD_FILE = "001.bin";

        /// <summary>
        /// A literal, not chained to the header offsets, placed past the end of the 1024-byte
        /// header.
        /// </summary>
        public const int PASSWORD_OFFSET = 1025;
        public const int PASSWORD_SIZE = 10; // Limit to 10 characters, no less may be generated

        public const int CURRENT_DATA_INTERVAL = 5000;
        /// <summary>
        /// The character class admits letters, digits, underscore, dollar, dot and hyphen, and the
        /// upper bound of 10 matches BATCH_NAME_SIZE.
        /// </summary>
        public const string BATCH_NAME_PATTERN_STRING = "[a-zA-Z0-9_\\$\\.\\-]{1,10}+";
        /// <summary>
        /// Year-first with zero-padded fields, so strings in this format sort in time order.
        /// </summary>
        public const string DATABASE_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        // This is just the user-friendly stings shown on the tabs
        public static readonly string[] decimalFormats = new string[] { "0.01", "0.1", "1" };

        /// <summary>
        /// Reads registers 208 to 211.
        /// </summary>
        public static ushort DEVICE_RTC_REGISTER_ADDRESS = 208;
        public static ushort DEVICE_RTC_REGISTER_COUNT = 4;

        /// <summary>
        /// Batch configuration spans 48 to 70 and alarm configuration spans 102 to 125; both counts
        /// exceed MAX_REGISTERS_PER_REQUEST.
        /// </summary>
        public static ushort BATCH_CONFIGURATION_REGISTER_ADDRESS = 48;
        public static ushort Alarm_CONFIGURATION_REGISTER_ADDRESS = 102;
        public static ushort BATCH_CONFIGURATION_REGISTER_COUNT = 23;
        public static ushort Alarm_CONFIGURATION_REGISTER_COUNT = 24;

        /// <summary>
        /// Spans 241 to 245.
        /// </summary>
        public static ushort CHANNEL_CONFIGURATION_REGISTER_ADDRESS = 241;
        public static ushort CHANNEL_CONFIGURATION_REGISTER_COUNT = 5;

        /// <summary>
        /// Spans 200 to 203.
        /// </summary>
        public static ushort CURRENT_DATA_REGISTER_ADDRESS = 200;
        public static ushort CURRENT_DATA_REGISTER_COUNT = 4;

        /// <summary>
        /// Spans 257 to 260.
        /// </summary>
        public static ushort ERROR_FLAGS_REGISTER_ADDRESS = 257;
        public static ushort ERROR_FLAGS_REGISTER_COUNT = 4;

        /// <summary>
        /// Spans 32 to 35; the three single addresses below have no count constant.
        /// </summary>
        public static ushort FACTORY_CALIBRATION_REGISTER_ADDRESS = 32;
        public static ushort FACTORY_CALIBRATION_REGISTER_COUNT = 4;

        public static ushort RESTORE_FACTORY_SETTINGS_REGISTER_ADDRESS = 176;

        public static ushort STOP_BATCH_REGISTER_ADDRESS = 184;

        public static ushort SCALE_AND_OFFSET_REGISTER_ADDRESS = 40;

        public static short DATA_UNDER_VALUE = -21846; // 0xAAAA
        public static short DATA_OVER_VALUE = 21845;  // 0x5555

        /// <summary>
        /// Null or empty gives false before getLMType runs, which keeps getLMType's Substring from
        /// receiving an empty string. Examples: "410040" matches a named code; "600361" starts with
        /// 6 and is LMExternal; "400023" is LMPro but is a transit code, so all three give true.
        /// "411040" is LMPro and not transit, so it gives false.
        /// </summary>
        public static bool IsTemperatureOnlyProduct(string productCode)
        {
            if (string.IsNullOrEmpty(productCode)) return false;
            if (productCode == PQS_TEMP_PRODUCT_CODE || productCode == NONPQS_TEMP_PRODUCT_CODE) return true;
            if (getLMType(productCode) == LMType.LMExternal) return true;
            if (IsTransitDevice(productCode)) return true;
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match against legacyExternalProTransitCodes; no trimming, so
        /// "600361 " with a trailing space gives false.
        /// </summary>
        public static bool UsesLegacyExternalTransitMap(string productCode)
        {
            if (string.IsNullOrEmpty(productCode)) return false;
            return Array.IndexOf(legacyExternalProTransitCodes, productCode) >= 0;
        }

        /// <summary>
        /// Pro-construction Datalogger Transit — RH sensor intact, graphed %RH from RAM.
        /// </summary>
        public static bool IsTransitDevice(string productCode)
        {
            // The transit list holds only "400023", so that is the one code giving true.
            if (string.IsNullOrEmpty(productCode)) return false;
            return Array.IndexOf(transitProductCodes, productCode) >= 0;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, which fails to parse, so null gives
        /// false. NumberStyles.Any with invariant info accepts "1,000.5", "(5)" and "1e3" as
        /// numbers.
        /// </summary>
        public static bool IsNumeric(object Expression)
        {
            double retNum;
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }
        /// <summary>
        /// Remove before Add replaces any existing value instead of adding a second entry for the
        /// key. Save writes the exe's config file, and RefreshSection makes the next
        /// ConfigurationManager.AppSettings read see the new value rather than a cached one. Save
        /// failures propagate to the caller.
        /// </summary>
        public static void UpdateAppSettings(string sKey, string sValue)
        {
            var currentConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            currentConfiguration.AppSettings.Settings.Remove(sKey);
            currentConfiguration.AppSettings.Settings.Add(sKey, sValue);
            currentConfiguration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
        public static readonly string REPORT_TITLE_KEY = "REPORT_TITLE";
        public static readonly string COMPANY_NAME_KEY = "COMPANY_NAME";
        public static readonly string FOOTER_KEY = "FOOTER";
        public static readonly string HEADER_KEY = "HEADER";
        public static readonly string FOOTER_WITH_REPORT_INFO_KEY = "FOOTER_WITH_REPORT_INFO";
        public static readonly string COMBINE_REPORT_KEY = "COMBINE_REPORT";
        public static readonly string REPORTS_SEQUENCE_KEY = "REPORTS_SEQUENCE";
        /// <summary>
        /// Both are captured once at type initialization, so a later change of the machine's zone
        /// is not seen unless these are reassigned.
        /// </summary>
        public static TimeZoneInfo objTimeZoneInfo = TimeZoneInfo.Local;
        public static string offlineTimezoneID = TimeZoneInfo.Local.Id;
        /// <summary>
        /// Maps a unit letter to its stored code. C, F, B, K, L and N round-trip through
        /// UnitFromFileCode: 'F' gives 15, which reads back as 'F'. D, E, M and any other letter
        /// are stored as 0, which reads back as 'C'.
        /// </summary>
        public static short UnitToFileCode(char unit)
        {
            switch (unit)
            {
                case 'C': return 0;
                case 'F': return 15;
                case 'B': return 1;
                case 'K': return 2;
                case 'L': return 3;
                case 'N': return 4;
                case 'D':
                case 'E':
                case 'M':
                default: return 0;
            }
        }

        /// <summary>
        /// The inverse of UnitToFileCode; any code outside 0 to 4 and 15 reads as 'C'.
        /// </summary>
        public static char UnitFromFileCode(int code)
        {
            switch (code)
            {
                case 0: return 'C';
                case 15: return 'F';
                case 1: return 'B';
                case 2: return 'K';
                case 3: return 'L';
                case 4: return 'N';
                default: return 'C';
            }
        }

        /// <summary>
        /// The same four letters that get codes 1 to 4 in UnitToFileCode, including 'N', whose
        /// label is "None".
        /// </summary>
        public static bool IsPressureUnit(char unit)
        {
            return unit == 'B' || unit == 'K' || unit == 'L' || unit == 'N';
        }

        /// <summary>
        /// Letters without a case, including D, E and M, come back as their own single character,
        /// so 'D' gives "D".
        /// </summary>
        public static string GetUnitLabel(char unit)
        {
            switch (unit)
            {
                case 'C': return "C";
                case 'F': return "F";
                case 'B': return "Bar";
                case 'K': return "Kg/cm²";
                case 'L': return "Lbs/in²";
                case 'N': return "None";
                case 'D':
                case 'E':
                case 'M':
                default: return unit.ToString();
            }
        }
        // Keep this order taking into consideration that the transit/pro charts expect a specific book number per temperature-vs-RH chart type.
        public static ReportConstants.ReportType[] reportTypes = { ReportConstants.ReportType.SUMMARY_REPORT, ReportConstants.ReportType.ALARM_REPORT, ReportConstants.ReportType.DATA_REPORT, ReportConstants.ReportType.DATA_GRAPH, ReportConstants.ReportType.CUSTOM_REPORT, ReportConstants.ReportType.DATA_GRAPH };
        /// <summary>
        /// Every code in supportedProductCodes except "411040".
        /// </summary>
        public static readonly string[] temperatureOnlyProductCodes =
        {
            "99962",
            "410040"
            ,"600361","600371","400023","310030","311020","311030"
        };

        /// <summary>
        /// Keep this order taking into consideration that the transit/pro charts expect a specific book number per temperature-vs-RH chart type.
        /// </summary>
        public static readonly ReportConstants.ReportType[] externalTransitReportTypes =
        {
            ReportConstants.ReportType.AVERAGE_SUMMARY_REPORT,
            ReportConstants.ReportType.DATA_REPORT,
            ReportConstants.ReportType.DATA_GRAPH,
            ReportConstants.ReportType.CUSTOM_REPORT,
            ReportConstants.ReportType.DATA_GRAPH,
            ReportConstants.ReportType.ALARM_REPORT,
            ReportConstants.ReportType.MKT_REPORT
        };

        /// <summary>
        /// Returns the report order stored under REPORTS_SEQUENCE_KEY, falling back to the default
        /// reportTypes array. The default is returned as the static array itself, not a copy.
        /// </summary>
        public static ReportConstants.ReportType[] GetReportTypesInSequence()
        {
            List<ReportConstants.ReportType> sequence = new List<ReportConstants.ReportType>();
            try
            {
                string reportsSequence = ConfigurationManager.AppSettings[REPORTS_SEQUENCE_KEY];
                // A missing setting, or one with fewer comma parts than reportTypes has entries
                // (six), is replaced by the default. For example, "0,1,2" has three parts, so it
                // is overwritten. More parts than six are accepted and all are returned.
                if (reportsSequence == null || reportsSequence.Split(',').Length < reportTypes.Length)
                {
                    string value = "";
                    foreach (ReportConstants.ReportType reportType in reportTypes)
                    {
                        // Each entry is written as the text of the enum's hash code; the read path
                        // below turns that text back into the enum through Convert.ToInt32 and a
                        // cast.
                        value += reportType.GetHashCode().ToString() + ",";
                    }
                    // Drops the trailing comma left by the loop.
                    if (value.Length > 1)
                        value = value.Substring(0, value.Length - 1);
                    UpdateAppSettings(REPORTS_SEQUENCE_KEY, value);

                    return reportTypes;
                }
                string[] sequenceArr = reportsSequence.Split(',');
                foreach (string sequenceStr in sequenceArr)
                {
                    // A part that is not an integer throws here, and the catch below returns the
                    // default without rewriting the setting. The cast does not check that the
                    // number names a defined ReportType.
                    int sequenceValue = Convert.ToInt32(sequenceStr);
                    ReportConstants.ReportType reportType = (ReportConstants.ReportType)sequenceValue;
                    sequence.Add(reportType);
                }
                return sequence.ToArray();
            }
            catch (Exception)
            {
            }
            // Also reached when UpdateAppSettings throws, for example when the config file cannot
            // be written.
            return reportTypes;
        }

        /// <summary>
        /// Truncates toward zero, never rounds, to the places chosen by DECIMAL_FORMAT, then
        /// formats and parses the result back to a double. Both steps use the current culture, so
        /// the round trip holds where the decimal separator is a comma.
        /// </summary>
        public static double GetFormatedValue(double value)
        {
            if (Constants.DECIMAL_FORMAT == "1")
            {
                // Whole numbers only: 12.987 becomes 12 and -12.987 becomes -12. This branch has
                // no Round step.
                value = System.Math.Truncate(value * 1) / 1;
                return double.Parse(string.Format("{0:0.#}", value));
            }
            else if (Constants.DECIMAL_FORMAT == "0.1")
            {
                // Round to nine places first removes binary noise before the cut. For example, 0.7
                // times 10 is 7.000000000000001 in floating point, which rounds to 7 and gives
                // 0.7.
                value = System.Math.Truncate(System.Math.Round(value * 10, 9)) / 10;
                return double.Parse(string.Format("{0:0.0}", value));
            }
            else
            {
                // Without the Round, 0.29 times 100 is 28.999999999999996, which truncates to 28
                // and gives 0.28; rounding to nine places first gives 29 and so 0.29. Negatives
                // truncate toward zero: -1.239 gives -1.23.
                value = System.Math.Truncate(System.Math.Round(value * 100, 9)) / 100;
                return double.Parse(string.Format("{0:0.00}", value));
            }
        }

        /// <summary>
        /// Parses with the current culture, truncates through the double overload, then formats
        /// with the same pattern. With two places "12.349" gives "12.34"; with "0.1", "5" gives
        /// "5.0"; with "1", "5.9" gives "5".
        /// </summary>
        public static string GetFormatedValue(string str)
        {
            try
            {
                // The cut is the double overload's; the text keeps its places.
                double value = GetFormatedValue(Convert.ToDouble(str));
                if (Constants.DECIMAL_FORMAT == "1")
                    return string.Format("{0:0.#}", value);
                else if (Constants.DECIMAL_FORMAT == "0.1")
                    return string.Format("{0:0.0}", value);
                else
                    return string.Format("{0:0.00}", value);
            }
            catch (Exception)
            {
                // Text that does not parse as a number is returned unchanged. A null string
                // converts to 0 and so comes out formatted as zero.
                return str;
            }
        }

        /// <summary>
        /// Builds a new list on each call, so a caller can change it without affecting later calls.
        /// Its eight activities are all contained in getViewAuditTrailActivitys' list.
        /// </summary>
        public static List<enumActivity> getAuditTrailActivitys()
        {
            List<enumActivity> aTrailActivitys = new List<enumActivity>();
            aTrailActivitys.Add(enumActivity.DEVICE_CONNECTION);
            aTrailActivitys.Add(enumActivity.BATCH_START_ON_DEVICE);
            aTrailActivitys.Add(enumActivity.BATCH_STOP_ON_DEVICE);
            aTrailActivitys.Add(enumActivity.DOWNLOAD_BATCH);
            aTrailActivitys.Add(enumActivity.REPORT_GENERATED);
            aTrailActivitys.Add(enumActivity.VIEW_OFFLINE_DATA);
            aTrailActivitys.Add(enumActivity.CHANGE_DATA_FORMATS);
            aTrailActivitys.Add(enumActivity.CALIBRATE_DEVICE);
            return aTrailActivitys;
        }

        /// <summary>
        /// A fresh list of 21 activities, which includes every activity in getAuditTrailActivitys
        /// plus user, login and database events.
        /// </summary>
        public static List<enumActivity> getViewAuditTrailActivitys()
        {
            List<enumActivity> aTrailActivitys = new List<enumActivity>();
            aTrailActivitys.Add(enumActivity.ADD_USER);
            aTrailActivitys.Add(enumActivity.BATCH_START_ON_DEVICE);
            aTrailActivitys.Add(enumActivity.BATCH_STOP_ON_DEVICE);
            aTrailActivitys.Add(enumActivity.CALIBRATE_DEVICE);
            aTrailActivitys.Add(enumActivity.CHANGE_DATA_FORMATS);
            aTrailActivitys.Add(enumActivity.CHANGE_PASSWORD);
            aTrailActivitys.Add(enumActivity.COMM_FAILURE);
            aTrailActivitys.Add(enumActivity.DATA_MODIFIED);
            aTrailActivitys.Add(enumActivity.DATABASE_BACKUP);
            aTrailActivitys.Add(enumActivity.DATABASE_RESTORE);
            aTrailActivitys.Add(enumActivity.DEVICE_CONNECTION);
            aTrailActivitys.Add(enumActivity.DOWNLOAD_BATCH);
            aTrailActivitys.Add(enumActivity.EDIT_USER);
            aTrailActivitys.Add(enumActivity.EXIT);
            aTrailActivitys.Add(enumActivity.LOGIN);
            aTrailActivitys.Add(enumActivity.LOGOUT);
            aTrailActivitys.Add(enumActivity.REPORT_GENERATED);
            aTrailActivitys.Add(enumActivity.VIEW_AUDIT_TRAIL);
            aTrailActivitys.Add(enumActivity.VIEW_OFFLINE_DATA);
            aTrailActivitys.Add(enumActivity.USER_ACTIVATION);
            aTrailActivitys.Add(enumActivity.USER_DEACTIVATION);
            return aTrailActivitys;
        }

        //Co. code starting with 1 = LM Dispo; 2 & 3 = LM; 4 = LM pro
        public static LMType getLMType(string productCode)
        {
            // Requires a non-empty code: Substring throws for an empty string and null throws too,
            // which is why the public helpers check with IsNullOrEmpty first. A leading 6 means
            // LMExternal, so "600371" gives LMExternal.
            string typeChar = productCode.Substring(0, 1);
            switch (typeChar)
            {
                case "1": return Constants.LMType.LMDispo;
                case "2": return Constants.LMType.LM;
                case "3": return Constants.LMType.LM;
                case "4": return Constants.LMType.LMPro;
                case "6": return Constants.LMType.LMExternal;
            }
            // Any other first character falls through to LM, so "99962", starting with 9, is
            // classed as LM.
            return Constants.LMType.LM;
        }

        /// <summary>
        /// True when the code starts with 6 or is the transit code. For example, "600361" is true
        /// through getLMType and "400023" is true through IsTransitDevice.
        /// </summary>
        public static bool IsExternalOrTransit(string productCode)
        {
            if (string.IsNullOrEmpty(productCode)) return false;
            return getLMType(productCode) == LMType.LMExternal || IsTransitDevice(productCode);
        }

        /// <summary>
        /// Converts a Celsius temperature and a %RH reading to the requested unit. Every branch
        /// returns through GetFormatedValue, so results are truncated, not rounded, to
        /// DECIMAL_FORMAT. Kelvin adds 273.15, the same offset the dew point formula uses as zero.
        /// </summary>
        public static double ConvertToUnit(double Tempvalue, double RHValue, enumDataUnit strUnit)
        {
            double a, b, d, e, f, g, i, j, m, p, s;
            // 273.15 is the Celsius-to-Kelvin offset and 5420 is the divisor of the humidity log
            // term in the dew point formula below.
            double zero = 273.15;
            int x = 5420;
            switch (strUnit)
            {
                case enumDataUnit.Temp_C:
                    return GetFormatedValue(Tempvalue);
                case enumDataUnit.Temp_F:
                    return GetFormatedValue((Tempvalue * 1.8) + 32);
                case enumDataUnit.Temp_K:
                    return GetFormatedValue((Tempvalue) + 273.15);
                case enumDataUnit.Humidity_RH:
                    return GetFormatedValue(RHValue);
                // Dew point is 1 / (1/(T + 273.15) - ln(RH/100)/5420) - 273.15. Example: T = 25
                // and RH = 50 give 1/298.15 = 0.0033540 and ln(0.5)/5420 = -0.0001279. Their
                // difference is 0.0034819, whose inverse is 287.20, so the result is 14.05. At RH
                // = 100 the log is 0 and the result equals T. At RH = 0 the log is negative
                // infinity and the result is -273.15.
                case enumDataUnit.Dew_Point_C:
                case enumDataUnit.Dew_Point_F:
                    a = 1;
                    float c = 1;
                    m = Tempvalue;
                    e = m + zero;
                    f = c / e;
                    p = RHValue;
                    s = p / 100;
                    // The value of s is relative humidity as a fraction, so RH above 100 makes the
                    // log positive and gives a dew point above the temperature.
                    d = Math.Log(s);
                    g = d / x;
                    b = f - g;
                    j = a / b;
                    i = j - zero;
                    // The dew point in °F is the Celsius result converted.
                    return GetFormatedValue(strUnit == enumDataUnit.Dew_Point_F ? (i * 1.8) + 32 : i);
                // Reached for values outside the enum, such as 0, and treats the input as Celsius.
                default: return GetFormatedValue(Tempvalue);
            }
        }
        /// <summary>
        /// Values are explicit and skip 14 and 67, so they are not contiguous.
        /// </summary>
        public enum enumTimeZone
        {
            [Description("Dateline Standard Time")] Dateline_Standard_Time=1,
            [Description("UTC-11")] UTC_11=2,
            [Description("Aleutian Standard Time")] Aleutian_Standard_Time = 3,
            [Description("Hawaiian Standard Time")] Hawaiian_Standard_Time = 4,
            [Description("Marquesas Standard Time")] Marquesas_Standard_Time = 5,
            [Description("Alaskan Standard Time")] Alaskan_Standard_Time = 6,
            [Description("UTC-09")] UTC_09 = 7,
            [Description("Pacific Standard Time (Mexico)")] Pacific_Standard_Time_Mexico = 8,
            [Description("UTC-08")] UTC_08 = 9,
            [Description("Pacific Standard Time")] Pacific_Standard_Time = 10,
            [Description("US Mountain Standard Time")] US_Mountain_Standard_Time = 11,
            [Description("Mountain Standard Time (Mexico)")] Mountain_Standard_Time_Mexico = 12,
            [Description("Mountain Standard Time")] Mountain_Standard_Time = 13,
            [Description("Central America Standard Time")] Central_America_Standard_Time = 15,
            [Description("Central Standard Time")] Central_Standard_Time = 16,
            [Description("Easter Island Standard Time")] Easter_Island_Standard_Time = 17,
            [Description("Central Standard Time (Mexico)")] Central_Standard_Time_Mexico = 18,
            [Description("Canada Central Standard Time")] Canada_Central_Standard_Time = 19,
            [Description("SA Pacific Standard Time")] SA_Pacific_Standard_Time = 20,
            [Description("Eastern Standard Time (Mexico)")] Eastern_Standard_Time_Mexico = 21,
            [Description("Eastern Standard Time")] Eastern_Standard_Time = 22,
            [Description("Haiti Standard Time")] Haiti_Standard_Time = 23,
            [Description("Cuba Standard Time")] Cuba_Standard_Time = 24,
            [Description("US Eastern Standard Time")] US_Eastern_Standard_Time = 25,
            [Description("Turks And Caicos Standard Time")] Turks_And_Caicos_Standard_Time = 26,
            [Description("Paraguay Standard Time")] Paraguay_Standard_Time = 27,
            [Description("Atlantic Standard Time")] Atlantic_Standard_Time = 28,
            [Description("Venezuela Standard Time")] Venezuela_Standard_Time = 29,
            [Description("Central Brazilian Standard Time")] Central_Brazilian_Standard_Time = 30,
            [Description("SA Western Standard Time")] SA_Western_Standard_Time = 31,
            [Description("Pacific SA Standard Time")] Pacific_SA_Standard_Time = 32,
            [Description("Newfoundland Standard Time")] Newfoundland_Standard_Time = 33,
            [Description("Tocantins Standard Time")] Tocantins_Standard_Time = 34,
            [Description("E. South America Standard Time")] E_South_America_Standard_Time = 35,
            [Description("SA Eastern Standard Time")] SA_Eastern_Standard_Time = 36,
            [Description("Argentina Standard Time")] Argentina_Standard_Time = 37,
            [Description("Greenland Standard Time")] Greenland_Standard_Time = 38,
            [Description("Montevideo Standard Time")] Montevideo_Standard_Time = 39,
            [Description("Magallanes Standard Time")] Magallanes_Standard_Time = 40,
            [Description("Saint Pierre Standard Time")] Saint_Pierre_Standard_Time = 41,
            [Description("Bahia Standard Time")] Bahia_Standard_Time = 42,
            [Description("UTC-02")] UTC_02 = 43,
            [Description("Mid-Atlantic Standard Time")] Mid_Atlantic_Standard_Time = 44,
            [Description("Azores Standard Time")] Azores_Standard_Time = 45,
            [Description("Cape Verde Standard Time")] Cape_Verde_Standard_Time = 46,
            [Description("UTC")] UTC = 47,
            [Description("GMT Standard Time")] GMT_Standard_Time = 48,
            [Description("Greenwich Standard Time")] Greenwich_Standard_Time = 49,
            [Description("Sao Tome Standard Time")] Sao_Tome_Standard_Time = 50,
            [Description("Morocco Standard Time")] Morocco_Standard_Time = 51,
            [Description("W. Europe Standard Time")] W_Europe_Standard_Time = 52,
            [Description("Central Europe Standard Time")] Central_Europe_Standard_Time = 53,
            [Description("Romance Standard Time")] Romance_Standard_Time = 54,
            [Description("Central European Standard Time")] Central_European_Standard_Time = 55,
            [Description("W. Central Africa Standard Time")] W_Central_Africa_Standard_Time = 56,
            [Description("Jordan Standard Time")] Jordan_Standard_Time = 57,
            [Description("GTB Standard Time")] GTB_Standard_Time = 58,
            [Description("Middle East Standard Time")] Middle_East_Standard_Time = 59,
            [Description("Egypt Standard Time")] Egypt_Standard_Time = 60,
            [Description("E. Europe Standard Time")] E_Europe_Standard_Time = 61,
            [Description("Syria Standard Time")] Syria_Standard_Time = 62,
            [Description("West Bank Standard Time")] WestBank_Standard_Time = 63,
            [Description("South Africa Standard Time")] South_Africa_Standard_Time = 64,
            [Description("FLE Standard Time")] FLE_Standard_Time =65,
            [Description("Israel Standard Time")] Israel_Standard_Time =66,
            [Description("Kaliningrad Standard Time")] Kaliningrad_Standard_Time =68,
            [Description("Sudan Standard Time")] Sudan_Standard_Time =69,
            [Description("Libya Standard Time")] Libya_Standard_Time =70,
            [Description("Namibia Standard Time")] Namibia_Standard_Time =71,
            [Description("Arabic Standard Time")] Arabic_Standard_Time =72,
            [Description("Turkey Standard Time")] Turkey_Standard_Time =73,
            [Description("Arab Standard Time")] Arab_Standard_Time =74,
            [Description("Belarus Standard Time")] Belarus_Standard_Time =75,
            [Description("Russian Standard Time")] Russian_Standard_Time =76,
            [Description("E. Africa Standard Time")] _Standard_Time =77,
            [Description("Volgograd Standard Time")] Volgograd_Standard_Time =78,
            [Description("Iran Standard Time")] Iran_Standard_Time =79,
            [Description("Arabian Standard Time")] Arabian_Standard_Time =80,
            [Description("Astrakhan Standard Time")] Astrakhan_Standard_Time =81,
            [Description("Azerbaijan Standard Time")] Azerbaijan_Standard_Time =82,
            [Description("Russia Time Zone 3")] Russia_Time_Zone_3 =83,
            [Description("Mauritius Standard Time")] Mauritius_Standard_Time =84,
            [Description("Saratov Standard Time")] Saratov_Standard_Time = 85,
            [Description("Georgian Standard Time")] Georgian_Standard_Time = 86,
            [Description("Caucasus Standard Time")] Caucasus_Standard_Time = 87,
            [Description("Afghanistan Standard Time")] Afghanistan_Standard_Time = 88,
            [Description("West Asia Standard Time")] West_Asia_Standard_Time =89,
            [Description("Ekaterinburg Standard Time")] Ekaterinburg_Standard_Time = 90,
            [Description("Pakistan Standard Time")] Pakistan_Standard_Time = 91,
            [Description("Qyzylorda Standard Time")] Qyzylorda_Standard_Time =92,
            [Description("India Standard Time")] India_Standard_Time =93,
            [Description("Sri Lanka Standard Time")] Sri_Lanka_Standard_Time =94,
            [Description("Nepal Standard Time")] Nepal_Standard_Time =95,
            [Description("Central Asia Standard Time")] Central_Asia_Standard_Time =96,
            [Description("Bangladesh Standard Time")] Bangladesh_Standard_Time =97,
            [Description("Omsk Standard Time")] Omsk_Standard_Time =98,
            [Description("Myanmar Standard Time")] Myanmar_Standard_Time =99,
            [Description("SE Asia Standard Time")] SE_Asia_Standard_Time =100,
            [Description("Altai Standard Time")] Altai_Standard_Time =101,
            [Description("W. Mongolia Standard Time")] W_Mongolia_Standard_Time = 102,
            [Description("North Asia Standard Time")] North_Asia_Standard_Time =103,
            [Description("N. Central Asia Standard Time")] N_Central_Asia_Standard_Time =104,
            [Description("Tomsk Standard Time")] Tomsk_Standard_Time =105,
            [Description("China Standard Time")] China_Standard_Time =106,
            [Description("North Asia East Standard Time")] North_Asia_East_Standard_Time =107,
            [Description("Singapore Standard Time")] Singapore_Standard_Time =108,
            [Description("W. Australia Standard Time")] W_Australia_Standard_Time =109,
            [Description("Taipei Standard Time")] Taipei_Standard_Time =110,
            [Description("Ulaanbaatar Standard Time")] Ulaanbaatar_Standard_Time = 111,
            [Description("Aus Central W. Standard Time")] Aus_Central_W_Standard_Time =112,
            [Description("Transbaikal Standard Time")] Transbaikal_Standard_Time =113,
            [Description("Tokyo Standard Time")] Tokyo_Standard_Time =114,
            [Description("North Korea Standard Time")] North_Korea_Standard_Time =115,
            [Description("Korea Standard Time")] Korea_Standard_Time =116,
            [Description("Yakutsk Standard Time")] Yakutsk_Standard_Time =117,
            [Description("Cen. Australia Standard Time")] Cen_Australia_Standard_Time =118,
            [Description("AUS Central Standard Time")] AUS_Central_Standard_Time =119,
            [Description("E. Australia Standard Time")] E_Australia_Standard_Time =120,
            [Description("AUS Eastern Standard Time")] AUS_Eastern_Standard_Time =121,
            [Description("West Pacific Standard Time")] West_Pacific_Standard_Time =122,
            [Description("Tasmania Standard Time")] Tasmania_Standard_Time =123,
            [Description("Vladivostok Standard Time")] Vladivostok_Standard_Time =124,
            [Description("Lord Howe Standard Time")] Lord_Howe_Standard_Time =125,
            [Description("Bougainville Standard Time")] Bougainville_Standard_Time =126,
            [Description("Russia Time Zone 10")] Russia_Time_Zone_10 =127,
            [Description("Magadan Standard Time")] Magadan_Standard_Time =128,
            [Description("Norfolk Standard Time")] Norfolk_Standard_Time =129,
            [Description("Sakhalin Standard Time")] Sakhalin_Standard_Time =130,
            [Description("Central Pacific Standard Time")] Central_Pacific_Standard_Time =131,
            [Description("Russia Time Zone 11")] Russia_Time_Zone_11 =132,
            [Description("New Zealand Standard Time")] New_Zealand_Standard_Time =133,
            [Description("UTC+12")] UTC_12 =134,
            [Description("Fiji Standard Time")]  Fiji_Standard_Time =135,
            [Description("Kamchatka Standard Time")] Kamchatka_Standard_Time =136,
            [Description("Chatham Islands Standard Time")] Chatham_Islands_Standard_Time =137,
            [Description("UTC+13")] UTC_13 =138,
            [Description("Tonga Standard Time")] Tonga_Standard_Time =139,
            [Description("Samoa Standard Time")] Samoa_Standard_Time =140,
            [Description("Line Islands Standard Time")] Line_Islands_Standard_Time =141
        }
        /// <summary>
        /// Returns the Description attribute text of an enum member, for example "Temperature (C)"
        /// for enumDataUnit.Temp_C. A null value throws at GetType.
        /// </summary>
        internal static string GetEnumDescription(Enum value)
        {
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            // A value that names no member, such as (enumDataUnit)9, has ToString "9", finds no
            // field, and so returns "9".
            if (fieldInfo == null) return value.ToString();

            DescriptionAttribute? attribute
                    = Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute))
                        as DescriptionAttribute;
            return attribute == null ? value.ToString() : attribute.Description;
        }

        public static string PQS_TEMP_PRODUCT_CODE = "99962"; // 55 UVEW
        public static string NONPQS_TEMP_PRODUCT_CODE = "410040";
        public static string[] supportedProductCodes = { "99962", "411040", "410040", "600361","600371","400023","310030","311020","311030" }; // LM Pro = 411040; UV LM = 99962; Transit = 600371; NON-PQS Transit = 600361; Pro-construction Datalogger Transit = 400023; LM BK 030 = 310030; LM BK 001 = 311020; LM BK 011 = 311030
        // Legacy 5-byte RAM layout for external transit / pro-transit hardware generations.
        public static readonly string[] legacyExternalProTransitCodes = { "600361", "600371", "400023", "310030", "311020", "311030" };
        // RH sensor retained in hardware; firmware stores %RH. Chart/RAM read-only.
        public static readonly string[] transitProductCodes = { "400023" };
        /// <summary>
        /// Seven patterns, all with second resolution; every pattern after the first uses a
        /// two-digit year, and the first matches DATE_AND_TIME_FORMAT's default.
        /// </summary>
        public static readonly string[] dateFormats = { "dd-MM-yyyy HH:mm:ss", "dd-MM-yy HH:mm:ss", "MM-dd-yy HH:mm:ss", "yy-MM-dd HH:mm:ss", "dd-MMM-yy HH:mm:ss", "MMM-dd-yy HH:mm:ss", "yy-MMM-dd HH:mm:ss" };
    }
}
