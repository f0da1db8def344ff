/*
 * Supplies one fixed two-device batch to the report tests in two forms: LMDevice objects with
 * alarm settings and readings, and DataTables for the batch, alarm limits, channel headers and MKT
 * inputs. Both forms take their serials from Columns and their readings from Channel1 and
 * Channel2, one minute apart from Start, so they agree. HandMKT gives the expected MKT for a
 * reading array, and PdfText turns a rendered PDF back into text for assertions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;

namespace LMView.Tests.Reports
{
    /// <summary>
    /// A small two-device batch in the shape LMView's tables give it to the report engine: time
    /// text in column 0 and one column per device reading ("serial\nfield"), the alarm limits
    /// (row 0 low, row 1 high), the channel header rows, and the MKT temperatures.
    /// </summary>
    static class ReportData
    {
        internal static readonly DateTime Start = new DateTime(2024, 3, 5, 10, 0, 0);
        /// <summary>
        /// Channel1 rises by 2 each minute from 20 to 30; Channel2 stays at 25.
        /// </summary>
        internal static readonly double[] Channel1 = { 20.0, 22.0, 24.0, 26.0, 28.0, 30.0 };
        internal static readonly double[] Channel2 = { 25.0, 25.0, 25.0, 25.0, 25.0, 25.0 };
        internal static readonly string[] Columns = { "LM1001\nTemperature (C)", "LM1002\nTemperature (C)" };

        internal static List<LMDevice> Devices()
        {
            List<LMDevice> devices = new List<LMDevice>();
            double[][] readings = { Channel1, Channel2 };
            for (int d = 0; d < 2; d++)
            {
                // Type 0 carries the high limit and type 1 the low: 29 and 21 for the first
                // device, 26 and 24 for the second, the same values Alarm puts in its rows.
                AlarmConfiguration high = new AlarmConfiguration();
                high.setAlarmType(0);
                high.setSetPoint(d == 0 ? 29 : 26);
                AlarmConfiguration low = new AlarmConfiguration();
                low.setAlarmType(1);
                low.setSetPoint(d == 0 ? 21 : 24);
                BatchConfiguration configuration = new BatchConfiguration();
                configuration.setlstTempAlarmConfig(new List<AlarmConfiguration> { high, low });
                configuration.setlstRHAlarmConfig(new List<AlarmConfiguration>());
                configuration.setOperatorName("op1");
                // The serial is the part of the column name before the newline: LM1001, then
                // LM1002.
                LMDevice device = new LMDevice { SerialNumber = Columns[d].Split('\n')[0], ProductCode = "410040", VersionNumber = "1.0",
                    SupportedSensors = 'T', Enable = true, BatchConfiguration = configuration,
                    BatchData1 = new List<BatchData>(), TaggedData1 = new List<BatchData>() };
                for (int i = 0; i < readings[d].Length; i++)
                    device.BatchData1.Add(new BatchData { DataTime = Start.AddMinutes(i), TempValue = readings[d][i] });
                devices.Add(device);
            }
            return devices;
        }

        internal static DataTable Batch()
        {
            DataTable table = new DataTable("BatchDataTable");
            table.Columns.Add("Date And Time");
            // The caption puts the operator line between serial and field; the column name stays
            // as in Columns.
            table.Columns.Add(Columns[0]).Caption = "LM1001\nop1\nTemperature (C)";
            table.Columns.Add(Columns[1]).Caption = "LM1002\nop1\nTemperature (C)";
            for (int i = 0; i < Channel1.Length; i++)
                table.Rows.Add(Start.AddMinutes(i).ToString("dd-MM-yyyy HH:mm:ss"), Channel1[i].ToString(), Channel2[i].ToString());
            return table;
        }

        internal static DataTable Alarm()
        {
            DataTable table = new DataTable("AlarmDataTable");
            table.Columns.Add(Columns[0]);
            table.Columns.Add(Columns[1]);
            // Row 0 holds each device's low limit and row 1 its high limit.
            table.Rows.Add("21", "24");
            table.Rows.Add("29", "26");
            return table;
        }

        internal static DataTable Channel()
        {
            DataTable table = new DataTable("ChannelDataTable");
            table.Columns.Add(Columns[0]);
            table.Columns.Add(Columns[1]);
            // Five header rows per device: serial, "1", channel name, operator and field.
            table.Rows.Add("LM1001", "LM1002");
            table.Rows.Add("1", "1");
            table.Rows.Add("Ch 1", "Ch 2");
            table.Rows.Add("op1", "op1");
            table.Rows.Add("Temperature (C)", "Temperature (C)");
            return table;
        }

        internal static DataTable MKT()
        {
            DataTable table = new DataTable("MKTDataTable");
            // Unlike Batch, these columns are typed double and hold the readings as numbers.
            table.Columns.Add(Columns[0], typeof(double)).Caption = "LM1001\nTemperature (C)";
            table.Columns.Add(Columns[1], typeof(double)).Caption = "LM1002\nTemperature (C)";
            for (int i = 0; i < Channel1.Length; i++)
                table.Rows.Add(Channel1[i], Channel2[i]);
            return table;
        }

        /// <summary>
        /// MKT in deg C with ΔH/R = 83.144 / 0.0083144 = 10000 K, from the readings.
        /// </summary>
        internal static double HandMKT(double[] readings)
        {
            // Sums exp(-10000 / T) over the readings with T in kelvin, takes the mean, solves back
            // for T and converts to Celsius; for Channel2 every term is equal, so the result comes
            // back as 25.
            double sum = 0;
            foreach (double t in readings)
                sum += Math.Exp(-10000.0 / (t + 273.15));
            return -10000.0 / Math.Log(sum / readings.Length) - 273.15;
        }

        /// <summary>
        /// The text of a PDF, read back with pdftotext (poppler-utils).
        /// </summary>
        internal static string PdfText(byte[] pdf)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, pdf);
            try
            {
                // -layout keeps the page's column layout and "-" sends the text to standard
                // output; pdftotext must be found on the PATH.
                ProcessStartInfo startInfo = new ProcessStartInfo("pdftotext", "-layout \"" + path + "\" -");
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                using (Process process = Process.Start(startInfo))
                {
                    // All output is read before WaitForExit, so the child never blocks on a full
                    // output pipe while the test waits for it.
                    string text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return text;
                }
            }
            finally
            {
                // The temp PDF is removed even when the process fails to start or the read throws.
                File.Delete(path);
            }
        }
    }
}
