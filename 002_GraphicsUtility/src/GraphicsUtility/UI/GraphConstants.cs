/*
 * Holds shared settings for the graphing UI: a date-time format string, the chart kinds, a
 * DotNetBar style chosen from the local day of the week, and a numeric test for arbitrary values.
 * All members are static or nested, so callers use them without creating an instance.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using ZedGraph;

namespace GraphicsUtility.UI
{
    public class GraphConstants
    {
        /// <summary>
        /// Gives day, month and four-digit year separated by dashes, then a space and 24-hour time
        /// with seconds separated by colons.
        /// </summary>
        public static String DATE_AND_TIME_FORMAT = "dd-MM-yyyy HH:mm:ss";
        
        public enum ChartType
        {
            LineChart,
            BarChart,
            // The PDF data graphs ask for this type; getGraph draws it as a line chart.
            MULTIPLE_GRAPH,
            /// <summary>
            /// An alias: LINE has the same value as LineChart, so the two compare equal.
            /// </summary>
            LINE = LineChart
        }

        /// <summary>
        /// Each weekday maps to one fixed style, so the look follows the system date and stays the
        /// same all day.
        /// </summary>
        public static eStyle setStyleManager()
        {
            if (DateTime.Today.DayOfWeek == DayOfWeek.Monday)
                return DevComponents.DotNetBar.eStyle.Office2007Black;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Tuesday)
                return DevComponents.DotNetBar.eStyle.Office2007Blue;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Wednesday)
                return DevComponents.DotNetBar.eStyle.Office2007Silver;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
                return DevComponents.DotNetBar.eStyle.Office2010Black;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Friday)
                return DevComponents.DotNetBar.eStyle.Office2010Blue;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Saturday)
                return DevComponents.DotNetBar.eStyle.Office2010Silver;
            if (DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
                return DevComponents.DotNetBar.eStyle.Windows7Blue;
            else
                return DevComponents.DotNetBar.eStyle.Office2007VistaGlass;
        }
        public static bool IsNumeric(Object Expression)
        {           

            bool isNum;
            double retNum;

            // Null converts to an empty string, which fails to parse. NumberStyles.Any with
            // invariant culture accepts signs, thousands commas, a dot as decimal point and
            // exponents, so "1,234.5" passes and "12abc" does not.
            isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }
    }
}
