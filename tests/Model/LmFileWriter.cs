/*
 * Builds test .lm files by writing each TestDevice's header, alarm blocks and readings through
 * LittleMasterFile at fixed offsets from a per-device base. The base is the file length before the
 * device is written, so devices follow one another. The device count at 0x10 is rewritten for each
 * device, and the MD5 is written once after the last device before the file is closed. TestDevice
 * holds one block's values, with defaults of sensor code 'B', unit 'C', a 60 second interval and
 * no readings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LMView.Tests.Model
{
    /// <summary>One device block of a test .lm file.</summary>
    internal class TestDevice
    {
        public string ProductCode = "411040";
        public string Serial = "LM000001";
        public string Version = "V2.10";
        public char Sensors = 'B';
        public char Unit = 'C';
        public string Operator = "OPERATOR1";
        public string Batch = "BATCH1";
        public DateTime Start = new DateTime(2024, 3, 15, 10, 0, 0);
        public short Interval = 60;
        public short[] Temps = new short[0];
        public short[] Hums = new short[0];
        // (alarm index 0-7, type, set point): 0-3 temperature, 4-7 RH
        public List<Tuple<int, short, double>> Alarms = new List<Tuple<int, short, double>>();
        // a tag record after reading TagAfter: (tag byte, time, t, h)
        public int TagAfter = -1;
        public byte TagByte = 0xA1;
        public DateTime TagTime;
        public short TagTemp, TagHum;
    }

    /// <summary>
    /// Writes a batch file with LittleMasterFile as LittleMasterDevice does when it downloads
    /// devices one after another into one file: header at base+0x12.., readings from base+0x400,
    /// end marker, device count at 0x10 and the MD5 last.
    /// </summary>
    internal static class LmFileWriter
    {
        private const long TICKS_BASE = 621356166000000000;

        /// <summary>
        /// Ticks are 100 ns, so the difference from TICKS_BASE divided by 10000 is milliseconds
        /// since that base; earlier times give negative values.
        /// </summary>
        public static long ToFileMs(DateTime time)
        {
            return (time.Ticks - TICKS_BASE) / 10000;
        }

        public static void Write(string path, params TestDevice[] devices)
        {
            // A file left from an earlier run would make getLength non-zero and shift the first
            // device's base.
            if (File.Exists(path))
                File.Delete(path);
            LittleMasterFile f = new LittleMasterFile(path, "rw");
            short count = 0;
            foreach (TestDevice d in devices)
            {
                // 0 for the first device; for each later one the length after the previous
                // device's end markers.
                long b = f.getLength();
                f.seek(0x10);
                // Rewritten for every device, so after the loop it holds the total count.
                f.writeShort(++count);
                f.seek(0x12 + b); f.writeShort(0x400);
                // 4 for sensor code 'B', 2 for any other.
                f.seek(0x14 + b); f.writeShort((short)((d.Sensors == 'B' ? 2 : 1) * 2));
                f.seek(0x16 + b); f.writeShort(0x02);
                f.writeChar((char)0xFFFE);
                f.seek(0x1A + b); f.write(Encoding.ASCII.GetBytes("LMD1.0.1"));
                f.seek(0x1F + b); f.writeChar(d.Sensors);
                f.seek(0x22 + b); f.write(Encoding.ASCII.GetBytes(d.Operator.PadRight(10)));
                f.seek(0x2C + b); f.write(Encoding.ASCII.GetBytes(d.Batch.PadRight(10)));
                // Time of the last reading: Start plus Interval times (count - 1), so 4 readings
                // at 60 s end 180 s after Start.
                DateTime stop = d.Start.AddSeconds(d.Interval * (d.Temps.Length - 1));
                f.seek(0x36 + b); f.writeLong(ToFileMs(stop));
                f.seek(0x3E + b); f.writeLong(ToFileMs(d.Start));
                f.seek(0x46 + b); f.writeLong(ToFileMs(stop));
                f.seek(0x4E + b); f.writeShort(d.Interval);
                // The reading count comes from Temps; Hums shorter than Temps makes the loop below
                // throw.
                f.seek(0x56 + b); f.writeShort((short)d.Temps.Length);
                f.seek(0x5A + b); f.writeShort(93);
                foreach (Tuple<int, short, double> alarm in d.Alarms)
                {
                    long a = 0x72 + b + 40 * alarm.Item1;
                    f.seek(a); f.writeShort(alarm.Item2);
                    f.seek(a + 8); f.writeShort(0);
                    f.seek(a + 16); f.writeDouble(alarm.Item3);
                    f.seek(a + 24); f.writeShort(1);
                    f.seek(a + 32); f.writeShort(5);
                }
                f.seek(0x1B2 + b); f.writeShort(Constants.UnitToFileCode(d.Unit));
                f.seek(0x1B8 + b); f.write(Encoding.ASCII.GetBytes(d.ProductCode));
                f.seek(0x1BE + b); f.write(Encoding.ASCII.GetBytes(d.Serial));
                f.seek(0x1C6 + b); f.write(Encoding.ASCII.GetBytes(d.Version));
                f.seek(0x1CC + b); f.write(Encoding.ASCII.GetBytes("(UTC+05:30) Chennai, Kolkata, Mumbai, New Delhi"));

                // Readings are gathered in memory and written at base plus 0x400 in one call.
                f.seek(0x400 + b);
                MemoryStream data = new MemoryStream();
                for (int k = 0; k < d.Temps.Length; k++)
                {
                    DateTime time = d.Start.AddSeconds(d.Interval * k);
                    // Each reading is 8 bytes: the marker byte, BCD day, month and two-digit year,
                    // then temperature and humidity as shorts in BitConverter's byte order.
                    data.Write(new byte[] { 0x4E, Bcd(time.Day), Bcd(time.Month), Bcd(time.Year % 100) }, 0, 4);
                    data.Write(BitConverter.GetBytes(d.Temps[k]), 0, 2);
                    data.Write(BitConverter.GetBytes(d.Hums[k]), 0, 2);
                    // The tag record follows reading TagAfter: 12 bytes of tag bytes and BCD date
                    // and time, then its temperature and humidity.
                    if (k == d.TagAfter)
                    {
                        DateTime t = d.TagTime;
                        data.Write(new byte[] { d.TagByte, 0x80, Bcd(t.Day), Bcd(t.Month), Bcd(t.Year % 100), Bcd(t.Hour), Bcd(t.Minute), Bcd(t.Second),
                            d.TagByte, 0x80, d.TagByte, 0x80 }, 0, 12);
                        data.Write(BitConverter.GetBytes(d.TagTemp), 0, 2);
                        data.Write(BitConverter.GetBytes(d.TagHum), 0, 2);
                    }
                }
                // The end markers close this device's readings; the next device's base starts
                // after them.
                for (int i = 0; i < Constants.FileEndMarkerCount; i++)
                    data.Write(BitConverter.GetBytes(Constants.FileEndMarkerValue), 0, 2);
                f.write(data.ToArray());
            }
            // Written after every device block, so all blocks are in the file when the MD5 is
            // made.
            f.writeMD5();
            f.close();
        }

        private static byte Bcd(int n)
        {
            // Tens go in the high nibble and units in the low one: 24 becomes 0x24; only 0 to 99
            // fit.
            return (byte)(((n / 10) << 4) | (n % 10));
        }
    }
}
