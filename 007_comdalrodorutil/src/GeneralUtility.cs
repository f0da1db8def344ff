using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace com.dalrodor.util
{
    /// <summary>
    /// Trace files, enum helpers and CSV quoting shared by every library.
    /// </summary>
    public static class GeneralUtility
    {
        private static readonly object traceLock = new object();

        /// <summary>Appends a time-stamped line to Log/file beside the program.</summary>
        public static void TraceService(string file, string text)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (traceLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, file), DateTime.Now + " : " + text + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The value as one CSV field: quoted, with its quotes doubled, when it holds a comma, quote
        /// or line break; null gives an empty field.
        /// </summary>
        public static string CsvValue(object value)
        {
            string s = value?.ToString() ?? "";
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
            {
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            }
            return s;
        }

        /// <summary>Every value of the enum, in declaration order.</summary>
        public static List<T> EnumToList<T>()
        {
            List<T> list = new List<T>();
            foreach (T value in Enum.GetValues(typeof(T)))
                list.Add(value);
            return list;
        }

        /// <summary>The [Description] text of the member, else its name.</summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                    return attributes[0].Description;
            }
            return value.ToString();
        }
    }
}
