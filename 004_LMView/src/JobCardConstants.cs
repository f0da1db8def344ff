using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace LMView
{
    /// <summary>
    /// Settings of the factory job card. The fixed ones are set here; the others are the
    /// defaults that LMJobCard_New.ReadXMLFile replaces from the file at XmlFilePath.
    /// </summary>
    public class JobCardConstants
    {
        #region ENUMS

        /// <summary>
        /// Values are the product numbers shown on the type buttons; descriptions are the device
        /// type numbers stored in lmview_id_mapping.device_type.
        /// </summary>
        public enum enumProducts
        {
            [Description("1")] TempWithoutDisplay = 403152,
            [Description("2")] TempWithDisplay = 403153,
            [Description("3")] TempWithRhAndDisplay = 403154,
            [Description("4")] Transit = 403155
        }

        /// <summary>Values are lmview_stage.stage_id.</summary>
        public enum enumStage
        {
            JOBCARD = 1,
            CALIBRATION = 2,
            NORMAL_BATCH = 3,
            RAMP_TEST = 4,
            DAY7_TEST = 5,
            FINAL_MEI_INFO = 6
        }

        public enum enumTestSatatus { NotPerformed, NotStarted, Running, Stopped }

        /// <summary>
        /// Final MEI options: the value is the single digit written into the product code, the
        /// description the number listed in the XML file (MEMORY / INTERVAL).
        /// </summary>
        public enum enumOvalMemory
        {
            [Description("Select")] Select = 0,
            [Description("4")] Memory4 = 1,
            [Description("8")] Memory8 = 2,
            [Description("16")] Memory16 = 3,
            [Description("32")] Memory32 = 4
        }

        public enum enumOvalStoreInterval
        {
            [Description("Select")] Select = 0,
            [Description("1")] Interval1 = 1,
            [Description("5")] Interval5 = 2,
            [Description("10")] Interval10 = 3,
            [Description("15")] Interval15 = 4
        }

        public enum enumTransitMemory
        {
            [Description("Select")] Select = 0,
            [Description("4")] Memory4 = 1,
            [Description("8")] Memory8 = 2,
            [Description("16")] Memory16 = 3,
            [Description("32")] Memory32 = 4
        }

        public enum enumTransitStoreInterval
        {
            [Description("Select")] Select = 0,
            [Description("1")] Interval1 = 1,
            [Description("5")] Interval5 = 2,
            [Description("10")] Interval10 = 3,
            [Description("15")] Interval15 = 4
        }

        public enum enumOvalSensor { Internal = 1, External = 2 }

        public enum enumTransitSensor { Single = 1, Dual = 2 }

        #endregion

        #region FIXED

        public static string XmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobCardConfig.xml");
        /// <summary>Folder of the downloaded test files, CSV exports and reports; ends with a separator.</summary>
        public static string CsvFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JobCard") + Path.DirectorySeparatorChar;
        public static char cSeprator = '-';
        /// <summary>"device type number - WWYYCCCC" of the unit being tested, set by LMJobCard_New.</summary>
        public static string SelectedProductCode = "";
        public static Color selectedColor = Color.Black;
        public static Color deselectedColor = Color.Gray;
        public static string strDoubleFormate = "0.00";
        public static string strPercentageFormate = "0.00%";
        public static int test_starts_after_minutes = 5;
        /// <summary>Ticks per millisecond.</summary>
        public static long datetime_constant = 10000;

        #endregion

        #region FROM XML

        public static string MeiPart1 = "", MeiPart2 = "", MeiPart3 = "";
        public static string transit_Mei = "", temp_with_display_Mei = "", temp_Rh_with_display_Mei = "";

        public static string VERSION = "";
        public static double AssemblyCurrentMin, AssemblyCurrentMax;
        public static double SleepCurrentDisplayOnMin, SleepCurrentDisplayOnMax;
        public static double SleepCurrentDisplayOffMin, SleepCurrentDisplayOffMax;
        public static double BatteryVoltageMin, BatteryVoltageMax;

        public static double calibration_alaramHiTemp, calibration_alaramLowTemp, calibration_alarmHiRH, calibration_alarmLowRH;
        public static int calibration_interval;
        public static string CALIBRATION_MODE_QUERY = "", CALIBRATION_MODE_RESPONSE = "";
        public static int CALIBRATION_DATA_COUNT;
        public static double DEFAULT_CALIBRATION_MULTIPLIER = 1, DEFAULT_CALIBRATION_OFFSET;
        public static string strDefaultCalibrationQuery = "";
        public static char CALIBRATION_UNIT = 'C';
        public static double CALIBRATION_HOURS;

        public static double ramp_alaramHiTemp, ramp_alaramLowTemp, ramp_alarmHiRH, ramp_alarmLowRH;
        public static int ramp_interval;
        public static int ramp_noReadings_for_transit, ramp_noReadings_for_RhWithDisplay, ramp_noReadings_for_others;
        public static string RAMP_TEST_RESPONSE = "";
        public static char ramp_unit = 'C';
        public static double ramp_test_hours;

        public static double day7_alaramHiTemp, day7_alaramLowTemp, day7_alarmHiRH, day7_alarmLowRH;
        public static int day7_interval;
        public static char day7_unit = 'C';
        public static int day7_test_total_days = 7;

        public static string TRANSIT = "", DEVICE_ERROR_RESPONSE = "", DEVICE_ADDRESS = "";
        /// <summary>A unit is scrapped when its rework count reaches this.</summary>
        public static int REWORK_COUNT = 3;
        public static List<int> TRANSIT_STORE_INTERVAL = new List<int>();
        public static List<int> STORE_INTERVAL = new List<int>();
        public static List<int> TRANSIT_MEMORY = new List<int>();
        public static List<int> MEMORY = new List<int>();
        public static List<int> SerialNumber = new List<int>();
        public static List<double> STANDAR_HUMIDITY_Y = new List<double>();

        public static double normal_batch_alaramHiTemp, normal_batch_alaramLowTemp, normal_batch_alarmHiRH, normal_batch_alarmLowRH;
        public static int normal_batch_interval;
        public static char normal_batch_unit = 'C';
        public static bool normal_batch_display_permenant_on;
        public static double normal_batch_hours;

        /// <summary>First pass yield target, in percent.</summary>
        public static int Target = 99;

        #endregion
    }
}
