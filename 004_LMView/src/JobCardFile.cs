/*
 * Keeps one job card as key/value pairs in memory and mirrors them to a text file of "KEY=value"
 * lines. The constructor loads any existing file. Every public write goes through write, which
 * updates the dictionary and then rewrites the whole file. Readers go through get, so a key that
 * was never written reads as "". Flags are stored as the text "true" and tested by exact
 * comparison. Reading series are flattened into numbered keys, and a DOWNLOADED flag for them is
 * written in the same file write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LMView
{
    /// <summary>
    /// One card of the file-based job card: JobCardFolder + name + ".jc" (the name may end in
    /// "\n" and a rework version, as JobCard names them), one "KEY=value" per line, written
    /// through on every change. Missing values read as "".
    /// </summary>
    public class JobCardFile
    {
        /// <summary>
        /// The folder JobCard lists the cards in.
        /// </summary>
        public static string JobCardFolder = @"\\server\LmJobCards\Job-Card\";

        /// <summary>
        /// Full path of the card file, fixed at construction; every write rewrites this file.
        /// </summary>
        private string fileName;
        /// <summary>
        /// In-memory copy of the card, the only source for get; write updates it first and then
        /// saves all of it.
        /// </summary>
        private Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Reads the card when it exists; a new card is written with its first value.
        /// </summary>
        public JobCardFile(string name)
        {
            // The name is used as given, so any rework suffix in it becomes part of the file name.
            fileName = JobCardFolder + name + ".jc";
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    // Only the first '=' splits a line, so "A=b=c" loads key "A" with value "b=c";
                    // lines without '=' or starting with it are skipped, and a repeated key keeps
                    // its last value.
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                        values[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
        }

        /// <summary>
        /// A missing key gives "", so callers cannot tell an unwritten value from one written as
        /// empty.
        /// </summary>
        private string get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>
        /// Arguments are key, value pairs and must be even in count. Null becomes "", CR is dropped
        /// and LF becomes ';', so "a\r\nb" is stored as "a;b" and stays on one line. The whole file
        /// is then rewritten in dictionary order.
        /// </summary>
        private void write(params string[] keysAndValues)
        {
            for (int i = 0; i < keysAndValues.Length; i += 2)
                values[keysAndValues[i]] = (keysAndValues[i + 1] ?? "").Replace("\r", "").Replace("\n", ";");
            File.WriteAllLines(fileName, values.Select(v => v.Key + "=" + v.Value).ToArray());
        }

        /// <summary>
        /// Each series of the downloaded readings on one line, its values separated by ','.
        /// </summary>
        private void writeReadings(string key, ArrayList readings)
        {
            List<string> keysAndValues = new List<string>();
            for (int i = 0; i < readings.Count; i++)
            {
                IEnumerable series = readings[i] as IEnumerable;
                keysAndValues.Add(key + "_" + i);
                // A string is itself enumerable, so it is tested for first and kept whole rather
                // than joined character by character; values that are not enumerable go through
                // Convert.ToString.
                keysAndValues.Add(series == null || readings[i] is string ? Convert.ToString(readings[i]) : string.Join(",", series.Cast<object>()));
            }
            keysAndValues.Add(key + "_DOWNLOADED");
            keysAndValues.Add("true");
            // One write call puts the series and the DOWNLOADED flag into the file together.
            write(keysAndValues.ToArray());
        }

        public void writeBatteryVoltageData(string thermistorCalibrationFileNo, string bvBeforeSwitchPressed, string bvAfterSwitchPressed, string bvBeforeInsertInLM)
        {
            // All four values are written in a single file rewrite.
            write("THERMISTOR_CALIBRATION_FILE_NO", thermistorCalibrationFileNo, "BV_BEFORE_SWITCH_PRESSED", bvBeforeSwitchPressed,
                "BV_AFTER_SWITCH_PRESSED", bvAfterSwitchPressed, "BV_BEFORE_INSERT_IN_LM", bvBeforeInsertInLM);
        }

        public string getThermistorCalibrationFileNo() { return get("THERMISTOR_CALIBRATION_FILE_NO"); }
        public string getBVBeforeSwitchPressed() { return get("BV_BEFORE_SWITCH_PRESSED"); }
        public string getBVAfterSwitchPressed() { return get("BV_AFTER_SWITCH_PRESSED"); }
        public string getBVBeforeInsertInLM() { return get("BV_BEFORE_INSERT_IN_LM"); }

        public void writeCurrentOfLMData(string current) { write("CURRENT_OF_LM", current); }
        public string getCurrentOfLMData() { return get("CURRENT_OF_LM"); }

        public void updateErrorData(string error) { write("ERROR", error); }
        public string getErrorData() { return get("ERROR"); }

        public void writeRampTest() { write("RAMP_TEST_STARTED", "true"); }
        public bool isRampTestStarted() { return get("RAMP_TEST_STARTED") == "true"; }
        public void writeRampTestResult(string result) { write("RAMP_TEST_RESULT", result); }
        public string getRampTestResult() { return get("RAMP_TEST_RESULT"); }
        public void writeRampTestData(ArrayList readings) { writeReadings("RAMP_TEST_DATA", readings); }
        public bool isRampTestDownloaded() { return get("RAMP_TEST_DATA_DOWNLOADED") == "true"; }

        public void WriteRampTestErrorData(string temperature, string rh, string battery, string lrc)
        {
            write("RAMP_TEST_ERROR_TEMPERATURE", temperature, "RAMP_TEST_ERROR_RH", rh, "RAMP_TEST_ERROR_BATTERY", battery, "RAMP_TEST_ERROR_LRC", lrc);
        }

        public string getErrorInTemperatureMeasurement_RampTest() { return get("RAMP_TEST_ERROR_TEMPERATURE"); }
        public string getErrorInRHMeasurement_RampTest() { return get("RAMP_TEST_ERROR_RH"); }
        public string getErrorInBattery_RampTest() { return get("RAMP_TEST_ERROR_BATTERY"); }
        public string getErrorInLRC_RampTest() { return get("RAMP_TEST_ERROR_LRC"); }

        public void write7DayTest() { write("7DAY_TEST_STARTED", "true"); }
        public bool is7DayTestStarted() { return get("7DAY_TEST_STARTED") == "true"; }
        public void write7DayTestResult(string result) { write("7DAY_TEST_RESULT", result); }
        public string get7DayTestResult() { return get("7DAY_TEST_RESULT"); }
        public void write7DayTestData(ArrayList readings) { writeReadings("7DAY_TEST_DATA", readings); }
        public bool is7DayTestDownloaded() { return get("7DAY_TEST_DATA_DOWNLOADED") == "true"; }

        public void Write7DayTestErrorData(string temperature, string rh, string battery, string lrc)
        {
            write("7DAY_TEST_ERROR_TEMPERATURE", temperature, "7DAY_TEST_ERROR_RH", rh, "7DAY_TEST_ERROR_BATTERY", battery, "7DAY_TEST_ERROR_LRC", lrc);
        }

        public string getErrorInTemperatureMeasurement_7DayTest() { return get("7DAY_TEST_ERROR_TEMPERATURE"); }
        public string getErrorInRHMeasurement_7DayTest() { return get("7DAY_TEST_ERROR_RH"); }
        public string getErrorInBattery_7DayTest() { return get("7DAY_TEST_ERROR_BATTERY"); }
        public string getErrorInLRC_7DayTest() { return get("7DAY_TEST_ERROR_LRC"); }

        public void writeBVAfter_7DayTest(string voltage) { write("BV_AFTER_7DAY_TEST", voltage); }
        public string getBVAfter_7DayTest() { return get("BV_AFTER_7DAY_TEST"); }
        /// <summary>
        /// Counts as inserted once any non-empty voltage is written; writing "" makes this false
        /// again.
        /// </summary>
        public bool isBVAfter7DayTestInserted() { return get("BV_AFTER_7DAY_TEST") != ""; }

        public void writeSerialNoOfDevice(string serialNumber) { write("SERIAL_NUMBER", serialNumber); }
        public string getSerialNoOfDevice() { return get("SERIAL_NUMBER"); }
        /// <summary>
        /// Same rule as the battery voltage: any non-empty serial number counts.
        /// </summary>
        public bool isSerialNoInserted() { return get("SERIAL_NUMBER") != ""; }

        /// <summary>
        /// Keeps the limits the card was judged by: the acceptance file's text, its lines joined
        /// by ';'.
        /// </summary>
        public void writeAcceptanceFileData(string acceptanceFile)
        {
            // Exceptions from reading the acceptance file pass to the caller, and nothing is
            // written in that case.
            write("ACCEPTANCE_FILE", File.ReadAllText(acceptanceFile));
        }
    }
}
