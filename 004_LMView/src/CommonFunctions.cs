using com.dalrodor.lmview.ado;
using com.dalrodor.util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Helpers shared by the job-card forms: device state, hex and enum conversions, the parts of
    /// a "device type number - WWYYCCCC" code, the final MEI query and the stage form handling.
    /// </summary>
    public class CommonFunctions
    {
        /// <summary>
        /// The job-card stage forms; CloseOtherForms closes these and nothing else.
        /// </summary>
        private static readonly Type[] stageForms = { typeof(JobcardForm), typeof(CalibrationTest), typeof(JobcardRampTest),
            typeof(Day7Test), typeof(SetFinalMei), typeof(ChangeFinalMei) };

        /// <summary>
        /// False when the program is offline or the main window holds no connected device.
        /// </summary>
        public static bool CheckDeviceIsConnected()
        {
            if (Constants.OFFLINE)
                return false;
            LMView lmView = CurrentFomInstance.GetLmView();
            return lmView != null && lmView.littleMasterMain != null;
        }

        /// <summary>
        /// Hex pairs to bytes; a leading ':' (or any other non-hex character) is skipped, so
        /// ":6044" gives 0x60, 0x44.
        /// </summary>
        public static byte[] ToByteArray(string hex)
        {
            return ByteUtility.GetByteArrayFromHexString(hex);
        }

        public static string GetEnumDescription(Enum value)
        {
            return GeneralUtility.GetEnumDescription(value);
        }

        /// <summary>
        /// The member of T whose description (or name, when it has none) is the given text.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                if (GetEnumDescription(value) == description)
                    return (T)(object)value;
            }
            throw new ArgumentException("No " + typeof(T).Name + " with description " + description);
        }

        /// <summary>
        /// "3 - 05240123" gives the product described "3".
        /// </summary>
        public static JobCardConstants.enumProducts GetDeviceTypeFrom(string code)
        {
            return GetEnumValueFromDescription<JobCardConstants.enumProducts>(code.Split(JobCardConstants.cSeprator)[0].Trim());
        }

        public static JobCardConstants.enumProducts GetDeviceTypeFromProductCode(string code)
        {
            return GetDeviceTypeFrom(code);
        }

        /// <summary>
        /// "3 - 05240123" gives "05240123".
        /// </summary>
        public static string GetProductCodeFromStoreId(string code)
        {
            return code.Split(JobCardConstants.cSeprator)[1].Trim();
        }

        public static string GetWeekFromProductCode(string productCode)
        {
            return productCode.Substring(0, 2);
        }

        public static string GetYearFromProductCode(string productCode)
        {
            return productCode.Substring(2, 2);
        }

        public static string GetStoreIdFromProductCode(string productCode)
        {
            return productCode.Substring(4, 4);
        }

        public static void ScrapDevice(int testRecordId)
        {
            IdMapping objIdMapping = new IdMapping();
            objIdMapping.lmview_test_record_id = testRecordId;
            objIdMapping.scrap = true;
            IdMappingADO objIdMappingADO = new IdMappingADO();
            objIdMappingADO.DeviceScrap(objIdMapping);
        }

        /// <summary>
        /// Closes the open stage forms but keep; the main window and the job card stay.
        /// </summary>
        public static void CloseOtherForms(Form keep)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form != keep && stageForms.Contains(form.GetType()))
                    form.Close();
            }
        }

        /// <summary>
        /// Minimizes every open form but the main window.
        /// </summary>
        public static void MinimizeOtherForms(Form form)
        {
            foreach (Form openForm in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!(openForm is LMView))
                    openForm.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// True when a file in CsvFilePath + folder, named up to its first underscore, is sPCBID.
        /// </summary>
        public static bool isAvailable(string sPCBID, string foldername, string fileExtention)
        {
            foreach (string sfname in getFileNames(foldername, fileExtention))
            {
                string name = sfname.IndexOf("_") > 0 ? sfname.Substring(0, sfname.IndexOf("_")) : sfname;
                if (sPCBID == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The highest version n of the files "sPCBID_n" in CsvFilePath + folder; 0 when none.
        /// </summary>
        public static int getMaxVersion(string sPCBID, string foldername, string fileExtention)
        {
            int iVersion = 0;
            foreach (string sfname in getFileNames(foldername, fileExtention))
            {
                int underscore = sfname.IndexOf("_");
                int iver;
                if (underscore > 0 && sfname.Substring(0, underscore) == sPCBID
                    && int.TryParse(sfname.Substring(underscore + 1), out iver) && iver > iVersion)
                    iVersion = iver;
            }
            return iVersion;
        }

        private static IEnumerable<string> getFileNames(string foldername, string fileExtention)
        {
            string folder = Path.Combine(JobCardConstants.CsvFilePath, foldername);
            if (!Directory.Exists(folder))
                return new string[0];
            return Directory.GetFiles(folder, "*." + fileExtention).Select(f => Path.GetFileNameWithoutExtension(f));
        }

        /// <summary>
        /// Each character as two hex digits of its code: "403" gives "343033".
        /// </summary>
        public static string ConvertStringToAsciiString(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.ASCII.GetBytes(text))
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// The final serial WWYYCCCC: week and year of today, as the job card numbers units, and
        /// the given store id; CreateSerialNumber(42) in week 5 of 2024 gives "05240042".
        /// </summary>
        public static string CreateSerialNumber(int product)
        {
            DateTime dt = DateTime.Now;
            int week = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(dt, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            return week.ToString("D2") + Convert.ToString(dt.Year).Substring(2, 2) + product.ToString("D4");
        }

        /// <summary>
        /// The hex query that writes the final MEI: MEI part 1, the product code (already as ASCII
        /// hex), MEI part 2, the serial as ASCII hex and MEI part 3.
        /// </summary>
        public static string CreateFinalMEI(string asciiCode, string serial)
        {
            return JobCardConstants.MeiPart1 + asciiCode + JobCardConstants.MeiPart2 + ConvertStringToAsciiString(serial) + JobCardConstants.MeiPart3;
        }
    }
}
