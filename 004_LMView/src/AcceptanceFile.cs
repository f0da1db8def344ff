/*
 * Parses acceptance limits from key=value text into a dictionary with upper-cased keys, then
 * checks in the constructor that every range key and maximum key is present and numeric. Each
 * isValid_ method passes its key, a label for the user and the measured value to inRange or
 * withinMaximum. Those helpers parse the limit again from the dictionary, compare the value and
 * show a warning box before returning false. The voltage-drop checks use before minus after as the
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace LMView
{
    /// <summary>
    /// The acceptance limits of the file-based job card (AcceptanceFile.ac): one "KEY=value" per
    /// line ('#' starts a comment), ranges as "min,max", error counts as a maximum, the PCB ID
    /// codes as a comma list:
    ///   PCBID_CODE=LMA,LMB
    ///   BV_BEFORE_SWITCH_PRESSED=3.0,3.7      BV_AFTER_SWITCH_PRESSED=2.9,3.7
    ///   BV_DIFF_AFTER_BEFORE_SWITCH_PRESSED=0,0.2   (voltage before minus after)
    ///   BV_BEFORE_INSERT_IN_LM=3.0,3.7        CURRENT_OF_LM=1,5
    ///   BV_DIFF_AFTER_BEFORE_DEVICE_TEST=0,0.2      (voltage before insertion minus after the 7-day test)
    ///   MAX_ERROR_IN_TEMPERATURE_MEASUREMENT=0  MAX_ERROR_IN_RH_MEASUREMENT=0
    ///   MAX_ERROR_IN_BATTERY=0                  MAX_ERROR_IN_LRC=0
    /// A value outside its limits is reported here, since the job card closes without a word.
    /// </summary>
    public class AcceptanceFile
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Throws FormatException when a limit is missing or not a number.
        /// </summary>
        public AcceptanceFile(string text)
        {
            // Trimming each piece also removes a trailing carriage return, so text with Windows
            // line endings parses the same way.
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.Trim();
                int equals = line.IndexOf('=');
                // Skips '#' comments, lines without '=' and lines that start with '=' (an index of
                // 0 would give an empty key).
                if (line.StartsWith("#") || equals <= 0)
                    continue;
                // Upper-casing makes key lookups case-insensitive, and a repeated key keeps its
                // last value.
                values[line.Substring(0, equals).Trim().ToUpperInvariant()] = line.Substring(equals + 1).Trim();
            }
            // Parsing every limit here makes a bad file fail at load with FormatException, not
            // during a later check.
            foreach (string key in new string[] { "BV_BEFORE_SWITCH_PRESSED", "BV_AFTER_SWITCH_PRESSED", "BV_DIFF_AFTER_BEFORE_SWITCH_PRESSED",
                "BV_BEFORE_INSERT_IN_LM", "CURRENT_OF_LM", "BV_DIFF_AFTER_BEFORE_DEVICE_TEST" })
                getRange(key);
            foreach (string key in new string[] { "MAX_ERROR_IN_TEMPERATURE_MEASUREMENT", "MAX_ERROR_IN_RH_MEASUREMENT", "MAX_ERROR_IN_BATTERY", "MAX_ERROR_IN_LRC" })
                getMaximum(key);
        }

        public ArrayList getPCBIDCode()
        {
            ArrayList codes = new ArrayList();
            string list;
            if (values.TryGetValue("PCBID_CODE", out list))
            {
                // Blank entries are dropped, so "LMA, ,LMB" gives LMA and LMB; a missing key gives
                // an empty list.
                foreach (string code in list.Split(','))
                    if (code.Trim() != "")
                        codes.Add(code.Trim());
            }
            return codes;
        }

        public bool isValid_BVBeforeSwitchPressed(double value)
        {
            return inRange("BV_BEFORE_SWITCH_PRESSED", "Battery voltage before switch pressed", value);
        }

        public bool isValid_BVAfterSwitchPressed(double value)
        {
            return inRange("BV_AFTER_SWITCH_PRESSED", "Battery voltage after switch pressed", value);
        }

        public bool isValid_BVDiffAfterBeforeSwitchPressed(double before, double after)
        {
            // A before value of 3.6 and an after value of 3.5 give a drop of 0.1, which is inside
            // a limit of 0,0.2.
            return inRange("BV_DIFF_AFTER_BEFORE_SWITCH_PRESSED", "Battery voltage drop when switch pressed", before - after);
        }

        public bool isValid_BVBeforeInsertInLM(double value)
        {
            return inRange("BV_BEFORE_INSERT_IN_LM", "Battery voltage before insert in LM", value);
        }

        public bool isValid_CurrentOfLM(double value)
        {
            return inRange("CURRENT_OF_LM", "Current of LM", value);
        }

        public bool isValid_BVDiffAfterBeforeDeviceTest(double before, double after)
        {
            return inRange("BV_DIFF_AFTER_BEFORE_DEVICE_TEST", "Battery voltage drop over the device test", before - after);
        }

        public bool isValid_NoOfErrorInTemperatureMeasurement(string count)
        {
            return withinMaximum("MAX_ERROR_IN_TEMPERATURE_MEASUREMENT", "Errors in temperature measurement", count);
        }

        public bool isValid_NoOfErrorInRHMeasurement(string count)
        {
            return withinMaximum("MAX_ERROR_IN_RH_MEASUREMENT", "Errors in RH measurement", count);
        }

        public bool isValid_NoOfErrorInBattery(string count)
        {
            return withinMaximum("MAX_ERROR_IN_BATTERY", "Errors in battery", count);
        }

        public bool isValid_NoOfErrorInLRC(string count)
        {
            return withinMaximum("MAX_ERROR_IN_LRC", "Errors in LRC", count);
        }

        private double[] getRange(string key)
        {
            string value;
            // A missing key, or a value without exactly one comma such as "3.0" or "1,2,3",
            // throws.
            string[] parts = values.TryGetValue(key, out value) ? value.Split(',') : new string[0];
            if (parts.Length != 2)
                throw new FormatException("Acceptance file: " + key + " needs min,max.");
            // Invariant culture keeps '.' as the decimal point whatever the machine's regional
            // settings are.
            return new double[] { double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture) };
        }

        private int getMaximum(string key)
        {
            string value;
            if (!values.TryGetValue(key, out value))
                throw new FormatException("Acceptance file: " + key + " is missing.");
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        private bool inRange(string key, string name, double value)
        {
            double[] range = getRange(key);
            // Both ends are inclusive: with limits 3.0,3.7, a value of 3.7 passes and 3.71 fails.
            if (value >= range[0] && value <= range[1])
                return true;
            MyMessageBox.ShowBox(name + " " + value + " is not within " + range[0] + " - " + range[1] + ".", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
            return false;
        }

        private bool withinMaximum(string key, string name, string count)
        {
            int maximum = getMaximum(key);
            int value;
            // An empty or non-numeric count fails in the same way as one above the maximum. With a
            // maximum of 0, "0" passes and "1" fails.
            if (int.TryParse(count, out value) && value <= maximum)
                return true;
            MyMessageBox.ShowBox(name + " " + count + " is more than " + maximum + ".", "Job-Card", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
            return false;
        }
    }
}
