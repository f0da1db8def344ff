/*
 * Holds the date format used in reports, the time unit for auto logout, a password-strength check
 * and a numeric check used across the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using com.dalrodor.util;
namespace AuditTrail
{
    public class Constants
    {
        public static string DATE_AND_TIME_FORMAT = @"dd-MM-yyyy HH:mm:ss";

        /// <summary>
        /// 600,000,000 ticks of 100 ns each is 60 seconds. CurrentStatus multiplies this by the
        /// configured interval, so an interval of 5 gives 3,000,000,000 ticks.
        /// </summary>
        public const long INACTIVE_TIME_INTERVAL = 600000000L; //1 minute in ticks used for auto logout

        public static bool IsPasswordStrong(String password)
        {
            // Needs at least eight characters including a digit, a lowercase letter, an uppercase
            // letter and a non-alphanumeric character. For example, "Abcdef1!" passes and
            // "abcdef1!" fails; a null password throws.
            Regex regex = new Regex(@"^.*(?=.{8,})(?=.*\d)(?=.*[a-z])(?=.*[A-Z])(?=.*[^a-zA-Z0-9]).*$");
            return regex.IsMatch(password);
        }

        public static List<com.dalrodor.audittrail.enumActivity> GetListOfEnumActivity()
        {
            return GeneralUtility.EnumToList<com.dalrodor.audittrail.enumActivity>().Cast<com.dalrodor.audittrail.enumActivity>().ToList();
        }

        public static List<com.dalrodor.audittrail.enumActivity> ListOfApplicationEnumActivity { get; set; }

        public static bool IsNumeric(object Expression)
        {
            double retNum;

            // A null Expression converts to an empty string, which fails to parse, so the result
            // is false.
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }
    }
}
