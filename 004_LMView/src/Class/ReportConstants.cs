/*
 * Holds the shared settings and lookup tables that the report code reads: text values and their
 * keys, page limits and margins, colours, fonts, date and number formats, and the report enums.
 * Nearly every field is static and most can be reassigned, and ReportFormat's setters write
 * straight into them, so one change applies to every report built afterwards in the process.
 * Switch-based helpers turn enum values into labels, titles and format strings, and getReportTitle
 * and getReportType map each ReportType to a title and back. GetEnumDescription reads
 * [Description] attributes by reflection, updateAppSettings writes one key into the executable's
 * config file, and WriteFormulaImage copies embedded images into a caller's stream.
 */
using iTextSharp.text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Configuration;
using System.Reflection;
using Color = System.Drawing.Color;

namespace LMView.Class
{
    public class ReportConstants
    {
        #region COMMON
        /// <summary>
        /// These text values start as null and stay null until something assigns them, so a reader
        /// must allow for null.
        /// </summary>
        public static string REPORT_TITLE;
        public static string COMPANY_NAME;
        public static string CALIBRATION_CERTIFICATE_NUMBER;
        public static string CALIBRATION_CERTIFICATE_VALIDITY;
        public static string ACCURACY;
        public static string CALIBRATION_CERTIFICATE_AGENCY;
        public static string FOOTER;
        public static string HEADER;

        /// <summary>
        /// Key strings for the values above. Three of them differ from their field names:
        /// CALIBRATION_CERTIFICATE_NUMBER, CALIBRATION_CERTIFICATE_VALIDITY and
        /// CALIBRATION_CERTIFICATE_AGENCY use "CERTIFICATE_NUMBER", "CERTIFICATE_VALIDITY" and
        /// "CERTIFYING_AGENCY". Look a key up through its _KEY field, not by the field's name.
        /// </summary>
        public static readonly string REPORT_TITLE_KEY = "REPORT_TITLE";
        public static readonly string COMPANY_NAME_KEY = "COMPANY_NAME";
        public static readonly string CALIBRATION_CERTIFICATE_NUMBER_KEY = "CERTIFICATE_NUMBER";
        public static readonly string CALIBRATION_CERTIFICATE_VALIDITY_KEY = "CERTIFICATE_VALIDITY";
        public static readonly string ACCURACY_KEY = "ACCURACY";
        public static readonly string CALIBRATION_CERTIFICATE_AGENCY_KEY = "CERTIFYING_AGENCY";
        public static readonly string FOOTER_KEY = "FOOTER";
        public static readonly string HEADER_KEY = "HEADER";

        /// <summary>
        /// The template in use is held in REPORT_TEMPLATES, which starts at FORMAT_1 and is changed
        /// through ReportFormat.SetReportTemplates.
        /// </summary>
        public enum ReportTemplates
        {

            [Description("Format 1")]
            FORMAT_1,
            [Description("Format 2")]
            FORMAT_2,
            [Description("Format 3")]
            FORMAT_3,
            [Description("Format 4")]
            FORMAT_4

        }

        /// <summary>
        /// File names for images. The three formula names are also looked up as embedded resources:
        /// WriteFormulaImage(strF0FormulaName, s) asks for "LMView.Class.F0.PNG", because the
        /// resource name is the class namespace, a dot, and this name.
        /// </summary>
        public const string strDataGraphName = "DataGraph.PNG";
        public const string strTagDataGraphName = "TagDataGraph.PNG";
        public const string strAlarmDataGraphName = "AlarmDataGraph.PNG";
        public const string strF0FhChartName = "F0FhChart.PNG";
        public const string strFhFormulaName = "Fh.PNG";
        public const string strFdFormulaName = "Fd.PNG";
        public const string strF0FormulaName = "F0.PNG";

        /// <summary>
        /// Writes the formula image of that name (an embedded resource beside this class) into the
        /// stream. A name with no resource writes nothing.
        /// </summary>
        internal static void WriteFormulaImage(string sImageName, System.IO.Stream stream)
        {
            // The using block disposes only the resource stream, not the target. CopyTo writes
            // from the target's current position and leaves it at the end, so a caller that reads
            // the target back must rewind it first.
            using (System.IO.Stream resource = typeof(ReportConstants).Assembly.GetManifestResourceStream(typeof(ReportConstants).Namespace + "." + sImageName))
            {
                if (resource != null) resource.CopyTo(stream);
            }
        }
        /// <summary>
        /// Layout limits with no range check here. ReportFormat has setters for
        /// MAXIMUM_CHANNELS_FOR_PORTRAIT and MAX_RECORDS_PER_PAGE only; the others change only
        /// through direct assignment.
        /// </summary>
        internal static int MAXIMUM_CHANNELS_FOR_PAGE = 24;
        internal static int MAXIMUM_CHANNELS_FOR_PORTRAIT = 16;
        internal static int MAX_RECORDS_PER_PAGE = 45;
        /// <summary>
        /// These two sizes are read once, when the DATA_TABLE fonts further down are built during
        /// type initialisation. Changing them later does not resize those fonts.
        /// </summary>
        internal static int REPORT_TABLE_FONT_SIZE = 7;
        internal static int REPORT_TABLE_HEADER_FONT_SIZE = 8;
        /// <summary>
        /// Both hold 8f. REPORT_TABLE_LEADING can be reassigned at run time. LEADING_8 is a const,
        /// so its value is compiled into every place that uses it.
        /// </summary>
        internal static float REPORT_TABLE_LEADING = 8f;
        internal const float LEADING_8 = 8f;

        /// <summary>
        /// Cell settings named by the layouts: no border (Rectangle.NO_BORDER), a span of one and
        /// centred text (both 1, Element.ALIGN_CENTER), a vertical alignment of 5
        /// (Element.ALIGN_MIDDLE).
        /// </summary>
        internal const int NO_BORDER = 0;
        internal const int SINGLE_COL_SPAN = 1;
        internal const int ALIGNED_CENTER = 1;
        internal const int COLSPAN_5 = 5;

        /// <summary>
        /// Each margin array holds four fractions in the order given by LEFT_MARGIN_INDEX to
        /// BOTTOM_MARGIN_INDEX (left, right, top, bottom). The title page differs from the other
        /// two only in its larger left value, 0.08 against 0.05.
        /// </summary>
        internal static float[] TITLE_PAGE_MARGINS = new float[] { 0.08f, 0.03f, 0.02f, 0.02f };

        /// <summary>
        /// Portrait and landscape hold separate array instances with equal values, so writing one
        /// element of one array leaves the other unchanged. The ReportFormat setters replace the
        /// whole array.
        /// </summary>
        internal static float[] PORTRAIT_PAGE_MARGINS = new float[] { 0.05f, 0.03f, 0.02f, 0.02f };
        internal static float[] LANDSCAPE_PAGE_MARGINS = new float[] { 0.05f, 0.03f, 0.02f, 0.02f };

        /// <summary>
        /// Positions into the margin arrays above. They are static, not const, so changing one
        /// would change which margin every reader picks.
        /// </summary>
        internal static int LEFT_MARGIN_INDEX = 0;
        internal static int RIGHT_MARGIN_INDEX = 1;
        internal static int TOP_MARGIN_INDEX = 2;
        internal static int BOTTOM_MARGIN_INDEX = 3;

        /// <summary>
        /// Default colours, replaceable through ReportFormat. When a cell is built, only the red,
        /// green and blue parts are used, and a colour with alpha 0 gives no background.
        /// </summary>
        internal static Color HEADER_CELL_BACKGROUND = Color.Gray;
        internal static Color BLOCK_CELL_BACKGROUND = Color.LightGray;
        internal static Color TIMESTAMP_CELL_BACKGROUND = Color.Gray;

        /// <summary>
        /// Each font is one shared object created when the type is initialised. A caller that
        /// changes a property on one of these Font objects changes it for every later cell that
        /// uses the same field.
        /// </summary>
        internal static iTextSharp.text.Font REPORT_TITLE_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 22, iTextSharp.text.Font.NORMAL);
        internal static iTextSharp.text.Font REPORT_SUB_TITLE_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 16, iTextSharp.text.Font.BOLD);

        internal static iTextSharp.text.Font TITLE_PAGE_TOPIC_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 14, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font TITLE_PAGE_SUB_TOPIC_FONT = iTextSharp.text.FontFactory.GetFont("Times-Roman", 12, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font TITLE_PAGE_TEXT_FONT = iTextSharp.text.FontFactory.GetFont("Times-Roman", 12, iTextSharp.text.Font.NORMAL);

        internal static iTextSharp.text.Font PAGE_HEADER_TITLE_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 10, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font PAGE_HEADER_TEXT_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 8, iTextSharp.text.Font.NORMAL);

        internal static iTextSharp.text.Font PAGE_FOOTER_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 8, iTextSharp.text.Font.NORMAL);


        internal static iTextSharp.text.Font TABLE_HEADER_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 8, iTextSharp.text.Font.NORMAL);
        internal static iTextSharp.text.Font TABLE_TEXT_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", 8, iTextSharp.text.Font.NORMAL);

        /// <summary>
        /// Static fields are initialised in textual order, so these fonts get sizes 8 and 7 only
        /// because REPORT_TABLE_HEADER_FONT_SIZE and REPORT_TABLE_FONT_SIZE are declared above
        /// them. Moved below, they would read 0.
        /// </summary>
        internal static iTextSharp.text.Font DATA_TABLE_HEADER_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", REPORT_TABLE_HEADER_FONT_SIZE, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font DATA_TABLE_TIME_STAMP_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", REPORT_TABLE_FONT_SIZE, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font DATA_TABLE_TEXT_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", REPORT_TABLE_FONT_SIZE, iTextSharp.text.Font.NORMAL);
        internal static iTextSharp.text.Font DATA_TABLE_ALARM_TEXT_FONT = iTextSharp.text.FontFactory.GetFont("Helvetica", REPORT_TABLE_FONT_SIZE, iTextSharp.text.Font.BOLD);

        internal static iTextSharp.text.Font INDEX_HEADER_FONT = iTextSharp.text.FontFactory.GetFont("Arial", 13, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font INDEX_TABLE_HEADER_FONT = iTextSharp.text.FontFactory.GetFont("Arial", 11, iTextSharp.text.Font.BOLD);
        internal static iTextSharp.text.Font INDEX_TABLE_FONT = iTextSharp.text.FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.NORMAL);

        /// <summary>
        /// Custom DateTime patterns with day first and a 24-hour clock.
        /// ReportFormat.SetDateTimeFormat also rewrites DATE_STAMP_FORMAT from the date part of the
        /// new pattern.
        /// </summary>
        internal static string DATE_TIME_FORMAT = "dd-MM-yyyy HH:mm:ss";
        internal static string DATE_STAMP_FORMAT = "dd-MM-yyyy";
        internal static string TIME_STAMP_FORMAT = "HH:mm:ss";
        /// <summary>
        /// This copies the pattern string at initialisation. A later change to DATE_TIME_FORMAT
        /// does not reach this field.
        /// </summary>
        internal static string AVERAGE_SUMMARY_REPORT_TIME_STAMP_FORMAT = DATE_TIME_FORMAT;

        /// <summary>
        /// Composite formats for string.Format: with 2.5, CHANNEL_DATA_FORMAT_1 gives "2.5" and
        /// CHANNEL_DATA_FORMAT_2 gives "2.50". With 12.3456 they give "12.3" and "12.35".
        /// </summary>
        internal static string CHANNEL_DATA_FORMAT_1 = "{0:0.0}";
        internal static string CHANNEL_DATA_FORMAT_2 = "{0:0.00}";

        /// <summary>
        /// Run-wide defaults that any code can reassign: IsCumulativeCalculation starts true and
        /// sReportGeneratedBy starts as "-".
        /// </summary>
        internal static bool IsCumulativeCalculation = true;
        internal static string sReportGeneratedBy = "-";

        #endregion COMMON

        #region ENUM

        /// <summary>
        /// Writes one setting to the program's own config file (LMView.exe.config). The existing
        /// entry is removed before the add, so the key ends up holding only sValue. Save persists
        /// changes to disk immediately.
        /// </summary>
        public static void updateAppSettings(string sKey, string sValue)
        {
            Configuration oConfigExe = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            oConfigExe.AppSettings.Settings.Remove(sKey);
            oConfigExe.AppSettings.Settings.Add(sKey, sValue);
            oConfigExe.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// The current template, shared by all callers. It starts at FORMAT_1 and is changed by
        /// ReportFormat.SetReportTemplates.
        /// </summary>
        public static ReportTemplates REPORT_TEMPLATES = ReportTemplates.FORMAT_1;

        /// <summary>
        /// Lists all 16 ReportType values in the same order as they are declared in the enum. A
        /// value added to ReportType also has to be added here to appear in this list.
        /// </summary>
        public static ReportConstants.ReportType[] reportTypes = new ReportConstants.ReportType[]
        {
            //// Data
            ReportType.DATA_REPORT,
            ReportType.DATA_GRAPH,
            // Alarm
            ReportType.ALARM_REPORT,
            ReportType.ALARM_DATA_REPORT,
            ReportType.ALARM_DATA_GRAPH,
            //// Average
            ReportType.AVERAGE_REPORT,
            ReportType.AVERAGE_SUMMARY_REPORT,
            //// Fluctuation
            ReportType.STABILITY_UNIFORMITY_REPORT,
            //// MKT
            ReportType.MKT_REPORT,
            //// F0 Fh
            ReportType.F0_FH_REPORT,
            //// Hold
            ReportType.HOLD_TIME_REPORT,
            //// PICK MODE
            ReportType.CUSTOM_REPORT,
            ReportType.OBSERVATION_CONCLUSION,
            ReportType.EVENT_REPORT,
            ReportType.AUDITTRAIL_REPORT,
            // Summary_report
            ReportType.SUMMARY_REPORT
        };

        /// <summary>
        /// Shared defaults for the industry and the page header style, both reassignable by any
        /// caller.
        /// </summary>
        public static ReportForIndustry REPORT_FOR_INDUSTRY = ReportForIndustry.Pharma;

        public static HeaderType CurrentHeaderType = HeaderType.BLANK;

        /// <summary>
        /// The Description texts are the same strings that getChannelStatisticsLabel returns, so
        /// GetEnumDescription and the label method agree. If one changes, change the other too.
        /// </summary>
        internal enum ChannelStatisticsParameter
        {
            [Description("Min")]
            MINIMUM_VALUE,
            [Description("Time of Min")]
            MINIMUM_VALUE_TIME,
            [Description("Max")]
            MAXIMUM_VALUE,
            [Description("Time of Max")]
            MAXIMUM_VALUE_TIME,
            [Description("Avg")]
            AVERAGE,
            [Description("Mean ± std")]
            MEAN_STD,
            [Description("MKT")]
            MKT,
        }

        /// <summary>
        /// Each defined value returns its label. The default branch is reached only by an integer
        /// cast to this enum that names no member, and it returns an empty string.
        /// </summary>
        internal static string getChannelStatisticsLabel(ChannelStatisticsParameter channelStatisticsParameter)
        {
            switch (channelStatisticsParameter)
            {
                case ChannelStatisticsParameter.MINIMUM_VALUE:
                    return "Min";
                case ChannelStatisticsParameter.MINIMUM_VALUE_TIME:
                    return "Time of Min"; // Time of Min
                case ChannelStatisticsParameter.MAXIMUM_VALUE:
                    return "Max"; // Max
                case ChannelStatisticsParameter.MAXIMUM_VALUE_TIME:
                    return "Time of Max";  // Time of Max
                case ChannelStatisticsParameter.AVERAGE:
                    return "Avg"; // Avg
                case ChannelStatisticsParameter.MEAN_STD:
                    return "Mean ± std";  // Mean ± std
                case ChannelStatisticsParameter.MKT:
                    return "MKT"; // MKT
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The result takes one of two kinds. The value rows return a composite format such as
        /// "{0:0.00}", meant for string.Format. The two time rows return DATE_TIME_FORMAT, a
        /// DateTime pattern. Both are read when the method is called, so SetDateTimeFormat changes
        /// take effect at once.
        /// </summary>
        internal static string getChannelStatisticsFormat(ChannelStatisticsParameter channelStatisticsParameter)
        {
            switch (channelStatisticsParameter)
            {
                case ChannelStatisticsParameter.MINIMUM_VALUE:
                    return CHANNEL_DATA_FORMAT_2;
                case ChannelStatisticsParameter.MINIMUM_VALUE_TIME:
                    return DATE_TIME_FORMAT; // Time of Min
                case ChannelStatisticsParameter.MAXIMUM_VALUE:
                    return CHANNEL_DATA_FORMAT_2; // Max
                case ChannelStatisticsParameter.MAXIMUM_VALUE_TIME:
                    return DATE_TIME_FORMAT;  // Time of Max
                case ChannelStatisticsParameter.AVERAGE:
                    return CHANNEL_DATA_FORMAT_2; // Avg
                case ChannelStatisticsParameter.MEAN_STD:
                    return CHANNEL_DATA_FORMAT_2;  // Mean ± std
                case ChannelStatisticsParameter.MKT:
                    return CHANNEL_DATA_FORMAT_2; // MKT
                default:
                    return string.Empty;
            }
        }

        public enum HeaderLogoPosition
        {
            [Description("Logo on Left")]
            Left,
            [Description("Logo on Ceneter")]
            Center,
            [Description("Logo on Right")]
            Right
        }

        /// <summary>
        /// These members have no Description attribute, so GetEnumDescription returns the member
        /// name, for example "BLANK".
        /// </summary>
        public enum HeaderType
        {
            BLANK,
            CUSTOM,
            IMAGE,
            COMBO
        }

        /// <summary>
        /// The start and stop Description texts end with two spaces, and getHoldTimeStatisticsLabel
        /// returns the same padded strings.
        /// </summary>
        public enum HoldTimeStatisticsParameter
        {
            [Description("Hold Start Time  ")]
            HOLD_START_TIME,
            [Description("Hold Stop Time  ")]
            HOLD_STOP_TIME,
            [Description("Duration")]
            HOLD_DURATION,
            [Description("Min.")]
            MINIMUM_VALUE,
            [Description("Max.")]
            MAXIMUM_VALUE,
            [Description("Avg.")]
            AVERAGE,
            [Description("Max.Fluctuation")]
            MAXIMUM_FLUCTUATION,
            [Description("F0 Value")]
            F0_VALUE
        }

        /// <summary>
        /// Start and stop use the full date-time pattern. Duration uses TIME_STAMP_FORMAT
        /// ("HH:mm:ss" unless changed), and the numeric rows use the two-decimal composite format.
        /// An undefined value gives an empty string.
        /// </summary>
        internal static string getHoldTimeStatisticsFormat(HoldTimeStatisticsParameter holdTimeStatisticsParameter)
        {
            switch (holdTimeStatisticsParameter)
            {
                case HoldTimeStatisticsParameter.HOLD_START_TIME:
                    return DATE_TIME_FORMAT;
                case HoldTimeStatisticsParameter.HOLD_STOP_TIME:
                    return DATE_TIME_FORMAT;
                case HoldTimeStatisticsParameter.HOLD_DURATION:
                    return TIME_STAMP_FORMAT;
                case HoldTimeStatisticsParameter.MINIMUM_VALUE:
                    return CHANNEL_DATA_FORMAT_2;
                case HoldTimeStatisticsParameter.MAXIMUM_VALUE:
                    return CHANNEL_DATA_FORMAT_2;
                case HoldTimeStatisticsParameter.AVERAGE:
                    return CHANNEL_DATA_FORMAT_2;
                case HoldTimeStatisticsParameter.MAXIMUM_FLUCTUATION:
                    return CHANNEL_DATA_FORMAT_2;
                case HoldTimeStatisticsParameter.F0_VALUE:
                    return CHANNEL_DATA_FORMAT_2;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the same strings as the Description attributes, trailing spaces included. An
        /// undefined value gives an empty string.
        /// </summary>
        internal static string getHoldTimeStatisticsLabel(HoldTimeStatisticsParameter holdTimeStatisticsParameter)
        {
            switch (holdTimeStatisticsParameter)
            {
                case HoldTimeStatisticsParameter.HOLD_START_TIME:
                    return "Hold Start Time  ";
                case HoldTimeStatisticsParameter.HOLD_STOP_TIME:
                    return "Hold Stop Time  ";
                case HoldTimeStatisticsParameter.HOLD_DURATION:
                    return "Duration";
                case HoldTimeStatisticsParameter.MINIMUM_VALUE:
                    return "Min.";
                case HoldTimeStatisticsParameter.MAXIMUM_VALUE:
                    return "Max.";
                case HoldTimeStatisticsParameter.AVERAGE:
                    return "Avg.";
                case HoldTimeStatisticsParameter.MAXIMUM_FLUCTUATION:
                    return "Max.Fluctuation";
                case HoldTimeStatisticsParameter.F0_VALUE:
                    return "F0 Value";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The members' numeric values are 0 to 3, the same as their number of decimal places. For
        /// example, (int)TWO_DECIMAL_PLACE is 2, which GetPrecision turns into "{0:0.00}".
        /// </summary>
        public enum Precision
        {
            [Description("Number without decimal places")]
            ZERO_DECIMAL_PLACE,
            [Description("Number with single decimal places")]
            ONE_DECIMAL_PLACE,
            [Description("Number with two decimal places")]
            TWO_DECIMAL_PLACE,
            [Description("Number with three decimal places")]
            THREE_DECIMAL_PLACE
        }

        public enum ReportInfoOn
        {
            [Description("All Page")]
            AllPage,
            [Description("Last Page")]
            LastPage
        };

        public enum ReportFormat
        {
            [Description("CSV Report")]
            CSV,//0
            [Description("PDF Report")]
            PDF,//1
            [Description("HTML Report")]
            HTML//2
        }

        /// <summary>
        /// The Description texts are display names. getReportTitle and getReportType use their own
        /// string tables rather than reading these attributes.
        /// </summary>
        public enum ReportType
        {
            [Description("Data Report")]
            DATA_REPORT,
            [Description("Data Graph")]
            DATA_GRAPH,
            [Description("Alarm Report")]
            ALARM_REPORT,
            [Description("Alarm Data Report")]
            ALARM_DATA_REPORT,
            [Description("Alarm Data Graph")]
            ALARM_DATA_GRAPH,
            [Description("Statistical Calculations")]
            AVERAGE_REPORT,
            [Description("Interval Calculations")]
            AVERAGE_SUMMARY_REPORT,
            [Description("Stability & Uniformity")]
            STABILITY_UNIFORMITY_REPORT,
            [Description("MKT Calculation")]
            MKT_REPORT,
            [Description("Lethality Calculations")]
            F0_FH_REPORT,
            [Description("Hold Time Report")]
            HOLD_TIME_REPORT,
            [Description("Custom Report")]
            CUSTOM_REPORT,
            [Description("Observation Conclusion")]
            OBSERVATION_CONCLUSION,
            [Description("Event Report")]
            EVENT_REPORT,
            [Description("AuditTrail Report")]
            AUDITTRAIL_REPORT,
            [Description("Summary Report")]
            SUMMARY_REPORT

        }

        public enum ReportForIndustry
        {
            [Description("Pharma")]
            Pharma,
            [Description("Tyre")]
            Tyre,
            [Description("Rubber")]
            Rubber
        }

        /// <summary>
        /// Each title returned here is matched by getReportType, so
        /// getReportType(getReportTitle(t)) gives t back for all 16 values. An undefined value
        /// falls out of the switch and gets an empty string.
        /// </summary>
        public static string getReportTitle(ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.DATA_REPORT:
                    return "Data Report";
                case ReportType.DATA_GRAPH:
                    return "Data Graph";
                case ReportType.ALARM_REPORT:
                    return "Alarm Report";
                case ReportType.ALARM_DATA_REPORT:
                    return "Alarm Data Report";
                case ReportType.ALARM_DATA_GRAPH:
                    return "Alarm Data Graph";
                case ReportType.AVERAGE_REPORT:
                    return "Statistical Calculations";
                case ReportType.AVERAGE_SUMMARY_REPORT:
                    return "Interval Calculations";
                case ReportType.STABILITY_UNIFORMITY_REPORT:
                    return "Stability & Uniformity";
                case ReportType.MKT_REPORT:
                    return "MKT Calculation";
                case ReportType.F0_FH_REPORT:
                    return "Lethality Calculations";
                case ReportType.HOLD_TIME_REPORT:
                    return "Hold Time Report";
                case ReportType.CUSTOM_REPORT:
                    return "Custom Report";
                case ReportType.OBSERVATION_CONCLUSION:
                    return "Observation Conclusion";
                case ReportType.EVENT_REPORT:
                    return "Event Report";
                case ReportType.AUDITTRAIL_REPORT:
                    return "Audittrail Report";
                case ReportType.SUMMARY_REPORT:
                    return "Summary Report";

            }
            return string.Empty;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, against the strings getReportTitle returns. Any
        /// other text, including null or an empty string, falls through to DATA_REPORT, so an
        /// unknown name looks the same as "Data Report".
        /// </summary>
        public static ReportType getReportType(string reportName)
        {
            switch (reportName)
            {
                case "Data Report":
                    return ReportType.DATA_REPORT;
                case "Data Graph":
                    return ReportType.DATA_GRAPH;
                case "Alarm Report":
                    return ReportType.ALARM_REPORT;
                case "Alarm Data Report":
                    return ReportType.ALARM_DATA_REPORT;
                case "Alarm Data Graph":
                    return ReportType.ALARM_DATA_GRAPH;
                case "Statistical Calculations":
                    return ReportType.AVERAGE_REPORT;
                case "Interval Calculations":
                    return ReportType.AVERAGE_SUMMARY_REPORT;
                case "Stability & Uniformity":
                    return ReportType.STABILITY_UNIFORMITY_REPORT;
                case "MKT Calculation":
                    return ReportType.MKT_REPORT;
                case "Lethality Calculations":
                    return ReportType.F0_FH_REPORT;
                case "Hold Time Report":
                    return ReportType.HOLD_TIME_REPORT;
                case "Custom Report":
                    return ReportType.CUSTOM_REPORT;
                case "Observation Conclusion":
                    return ReportType.OBSERVATION_CONCLUSION;
                case "Event Report":
                    return ReportType.EVENT_REPORT;
                case "Audittrail Report":
                    return ReportType.AUDITTRAIL_REPORT;
                case "Summary Report":
                    return ReportType.SUMMARY_REPORT;
            }
            return ReportType.DATA_REPORT;
        }

        /// <summary>
        /// Maps a count of decimal places to a composite format: 3 gives "{0:0.000}", and
        /// string.Format with it turns 1.5 into "1.500". A negative count or one above 3 gets the
        /// two-place format, the same as 2.
        /// </summary>
        public static string GetPrecision(int iResolution)
        {
            switch (iResolution)
            {
                case 0:
                    return "{0:0}";
                case 1:
                    return "{0:0.0}";
                case 2:
                    return "{0:0.00}";
                case 3:
                    return "{0:0.000}";
                default:
                    return "{0:0.00}";
            }

        }

        /// <summary>
        /// Finds the enum member by name with reflection and returns its Description text, or the
        /// member name when there is none. An integer cast to an enum that names no member yields a
        /// name like "99", so GetField returns null and GetCustomAttribute throws
        /// ArgumentNullException.
        /// </summary>
        internal static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return (attribute == null) ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// Its Description texts match the strings that getPickReportLabel returns.
        /// </summary>
        public enum PickReportParameter
        {
            [Description("Quality")]
            QUALITY,
            [Description("Batch No")]
            BATCH_NO,
            [Description("Viscosity")]
            VISCOSITY,
            [Description("Temperature")]
            TEMPERATURE,
            [Description("Pressure")]
            PRESSURE,
        }

        /// <summary>
        /// An undefined value falls out of the switch and gets an empty string.
        /// </summary>
        internal static string getPickReportLabel(PickReportParameter pickReportParameter)
        {
            switch (pickReportParameter)
            {
                case PickReportParameter.QUALITY:
                    return "Quality";
                case PickReportParameter.BATCH_NO:
                    return "Batch No";
                case PickReportParameter.VISCOSITY:
                    return "Viscosity";
                case PickReportParameter.TEMPERATURE:
                    return "Temperature";
                case PickReportParameter.PRESSURE:
                    return "Pressure";

            }
            return string.Empty;
        }

        /// <summary>
        /// The Description texts are the display names for sensor types; GetEnumDescription reads
        /// them.
        /// </summary>
        public enum enumSensorType
        {
            [Description("Universal")]
            TYPE_UNIVERSAL,
            [Description("Rtd Pt 100")]
            TYPE_RTD_PT_100,
            [Description("4-20 mA")]
            TYPE_4_20mA,
            [Description("0-20 mA")]
            TYPE_0_20mA,
            [Description("Tc J")]
            TYPE_TC_J,
            [Description("Tc K")]
            TYPE_TC_K,
            [Description("Tc R")]
            TYPE_TC_R,
            [Description("Tc S")]
            TYPE_TC_S,
            [Description("Tc T")]
            TYPE_TC_T,
            [Description("0-10V Dc")]
            TYPE_0_10V_DC
        }


        #endregion ENUM

        #region CUSTOMEXCELREPORT

        /// <summary>
        /// Zero-based column positions in a channel data table: device, channel number, name, tag
        /// and unit. They are public static and not readonly, so any assignment changes the
        /// position that every reader uses.
        /// </summary>
        public static int CHANNELDATATABLE_DEVICE_INDEX = 0;
        public static int CHANNELDATATABLE_CHANNELNUMBER_INDEX = 1;
        public static int CHANNELDATATABLE_CHANNELNAME_INDEX = 2;
        public static int CHANNELDATATABLE_CHANNELTAG_INDEX = 3;
        public static int CHANNELDATATABLE_CHANNELUNIT_INDEX = 4;

        #endregion CUSTOMEXCELREPORT
    }
}
