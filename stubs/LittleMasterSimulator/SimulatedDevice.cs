// Stands in for the hardware: a LittleMaster temperature/humidity data logger (USB HID,
// VID 0x04F8, PID 0x003F, Modbus device address 0x60). This file holds one simulated device's
// state in memory and answers the Modbus frames carried in its 65-byte HID reports. It also
// stands in for the factory's test modes: the ramp test (fc 0x44 "DEBUG") and the humidity
// calibration mode (fc 0x44 "CALIB"), in which the unit passes through five salt chambers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LittleMasterSimulator
{
    /// <summary>
    /// One simulated logger. Registers 0..511 are kept as an image in the byte order the host
    /// program uses: register k = image[2k] + 256 * image[2k + 1]; on the wire every register is
    /// big-endian. Current data and the clock are made at each read, logged readings from the
    /// batch block and the time, so two downloads of the same batch agree.
    /// </summary>
    class SimulatedDevice
    {
        public static readonly string[] SupportedCodes = { "99962", "411040", "410040", "600361", "600371", "400023", "310030", "311030", "311020" };
        static readonly string[] LegacyCodes = { "600361", "600371", "400023", "310030", "311030", "311020" };
        static readonly string[] HumidityCodes = { "411040", "310030", "311030" };
        // The factory's model codes (RampTest): memory 04/08/16/32, B or D, T (temperature) or B
        // (temperature and humidity) at index 4, I.
        static readonly System.Text.RegularExpressions.Regex FactoryCode = new System.Text.RegularExpressions.Regex("^G(04|08|16|32)[BD][TB]I$");
        // Saturated salt chambers of a humidity calibration, %RH: LiCl, MgCl2, Mg(NO3)2, NaCl, KCl.
        static readonly double[] SaltChambers = { 11.3, 33.0, 53.0, 75.3, 84.3 };

        const byte ADDRESS = 0x60;
        const int REGISTERS = 512;
        const int SCALE_OFFSET = 40, BATCH = 48, ALARMS = 102, RESTORE = 176, STOP = 184, CURRENT = 200, RTC = 208, CHANNEL = 241;
        // App-order byte offsets of the batch fields shared by every layout.
        const int START = BATCH * 2 + 20, STOP_TIME = BATCH * 2 + 28, INTERVAL = BATCH * 2 + 36, COUNT = BATCH * 2 + 38;
        const ushort END_WORD = 0x7777;

        readonly object objLock = new object();
        readonly byte[] image = new byte[REGISTERS * 2];
        readonly string company = "SIMLOGGER", productCode, serial, version;
        readonly bool legacy, humidity, external, v1;
        readonly int valueScale, wordsPerReading, capacity;
        readonly short currentBattery = 355;
        TimeSpan clockOffset = TimeSpan.Zero;
        // Ramp test: from the "DEBUG" command until the next batch write. Calibration mode: from
        // the "CALIB" command until the scale/offset block is written or restored.
        bool ramp, calibration;

        public SimulatedDevice(string productCode, string serial, string version)
        {
            this.productCode = productCode;
            this.serial = serial;
            this.version = version;
            legacy = Array.IndexOf(LegacyCodes, productCode) >= 0;
            humidity = Array.IndexOf(HumidityCodes, productCode) >= 0 || FactoryCode.IsMatch(productCode) && productCode[4] == 'B';
            external = productCode.StartsWith("600");
            v1 = FirstNumber(version) == "1";
            valueScale = external ? 10 : 100;
            capacity = external ? 32000 : 50000;
            wordsPerReading = v1 ? 2 : legacy ? (humidity ? 2 : 1) : 4;

            // Batch running since an hour ago until tomorrow, one reading a minute.
            DateTime now = Truncate(Now());
            DateTime start = now.AddHours(-1), stop = now.AddDays(1);
            PutAscii(BATCH * 2, "SIMBATCH01");
            PutAscii(BATCH * 2 + 10, "SIMOPER001");
            PutTime(START, start);
            PutTime(STOP_TIME, stop);
            PutInt16(INTERVAL, 60);
            BitConverter.GetBytes((int)((stop - start).TotalSeconds / 60) + 1).CopyTo(image, COUNT);
            if (legacy)
            {
                int[] setPoints = { 1500, 3500, 3000, 7000 };
                for (int i = 0; i < 4; i++)
                    PutInt16(BATCH * 2 + 42 + 2 * i, setPoints[i] * valueScale / 100);
            }
            else
            {
                image[BATCH * 2 + 44] = 47; // time zone UTC; V1 reads it as an Int16
                if (!v1)
                    image[BATCH * 2 + 45] = 0xFF; // stop when full
            }

            // Alarm type 0 is high, 1 low, as LMView reads them: highs 35.00 °C / 70.00 %RH, lows 15.00 / 30.00.
            int[] alarmSetPoints = { 3500, 1500, 3500, 1500, 7000, 3000, 7000, 3000 };
            for (int i = 0; i < 8; i++)
            {
                image[ALARMS * 2 + 6 * i] = (byte)(i % 2);
                PutInt16(ALARMS * 2 + 6 * i + 2, alarmSetPoints[i]);
            }
            RestoreScaleAndOffset();
            PutInt16(CHANNEL * 2 + 2, -500);
            PutInt16(CHANNEL * 2 + 4, 2000);
            PutInt16(CHANNEL * 2 + 8, 1000);
        }

        public static bool Supported(string productCode)
        {
            return Array.IndexOf(SupportedCodes, productCode) >= 0 || FactoryCode.IsMatch(productCode);
        }

        public static bool ValidVersion(string version)
        {
            double number;
            return version.Length >= 2 && version.Length <= 6 && version[0] == 'V'
                && double.TryParse(version.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// Answers one request frame (report bytes 2..64) with one reply frame of at most 62 bytes.
        /// </summary>
        public byte[] Answer(byte[] request)
        {
            byte fc = request[1];
            lock (objLock)
            {
                switch (fc)
                {
                    case 0x03:
                    case 0x04:
                        return ReadRegisters(request);
                    case 0x06:
                        return WriteSingleRegister(request);
                    case 0x10:
                        return WriteMultipleRegisters(request);
                    case 0x14:
                        return ReadFileRecord(request);
                    case 0x2B:
                        return ReadDeviceIdentification(request);
                }
                if (fc == 0x44 && Encoding.ASCII.GetString(request, 2, 5) == "DEBUG")
                {
                    ramp = true;
                    return new byte[] { ADDRESS, fc, 0x4C, 0x54 }; // ramp test started
                }
                if (fc == 0x44 && Encoding.ASCII.GetString(request, 2, 5) == "CALIB")
                    calibration = true;
                if ((fc >= 0x41 && fc <= 0x48) || (fc >= 0x64 && fc <= 0x6E))
                    return new byte[] { ADDRESS, fc, 0x01, 0x00 };
                return ExceptionReply(fc, 0x01);
            }
        }

        byte[] ReadRegisters(byte[] request)
        {
            int address = Word(request, 2), count = Word(request, 4);
            if (count == 0 || count > 29)
                return ExceptionReply(request[1], 0x03);
            if (address + count > REGISTERS)
                return ExceptionReply(request[1], 0x02);

            DateTime now = Now();
            PutInt16(CURRENT * 2, Temperature(now));
            PutInt16(CURRENT * 2 + 2, humidity ? Humidity(now) : (short)0);
            PutInt16(CURRENT * 2 + 4, currentBattery);
            PutInt16(CURRENT * 2 + 6, (short)Math.Round(Temperature(now) * 9.0 / 5 + 32 * valueScale));
            PutTime(RTC * 2, now);

            byte[] reply = new byte[3 + 2 * count];
            reply[0] = ADDRESS;
            reply[1] = request[1];
            reply[2] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                reply[3 + 2 * i] = image[2 * (address + i) + 1];
                reply[4 + 2 * i] = image[2 * (address + i)];
            }
            return reply;
        }

        byte[] WriteSingleRegister(byte[] request)
        {
            int address = Word(request, 2), value = Word(request, 4);
            if (address >= REGISTERS)
                return ExceptionReply(request[1], 0x02);

            if (address == STOP && value == 0)
            {
                // Stop batch: the stop time becomes now (and the start, if none was set).
                DateTime now = Truncate(Now());
                if (ReadTime(START) == null)
                    PutTime(START, now);
                PutTime(STOP_TIME, now);
            }
            else if (address == RESTORE && value == 0)
            {
                RestoreScaleAndOffset();
                calibration = false;
            }
            else
            {
                image[2 * address] = request[5];
                image[2 * address + 1] = request[4];
            }
            return Copy(request, 6);
        }

        byte[] WriteMultipleRegisters(byte[] request)
        {
            int address = Word(request, 2), count = Word(request, 4);
            if (count == 0 || count > 28 || request[6] != (byte)(2 * count))
                return ExceptionReply(request[1], 0x03);
            if (address + count > REGISTERS)
                return ExceptionReply(request[1], 0x02);

            byte[] values = new byte[2 * count];
            for (int i = 0; i < count; i++)
            {
                values[2 * i] = request[8 + 2 * i];
                values[2 * i + 1] = request[7 + 2 * i];
            }
            if (address <= RTC && address + count >= RTC + 4)
            {
                // A clock write keeps the new time as an offset to the host's clock.
                DateTime? time = ParseTime(values, 2 * (RTC - address));
                if (time == null)
                    return ExceptionReply(request[1], 0x03);
                clockOffset = time.Value - DateTime.Now;
            }
            if (address <= BATCH && address + count > BATCH)
                ramp = false;
            if (address < SCALE_OFFSET + 4 && address + count > SCALE_OFFSET)
                calibration = false;
            Buffer.BlockCopy(values, 0, image, 2 * address, values.Length);
            return Copy(request, 6);
        }

        /// <summary>
        /// Logged data: register g = file * 10000 + record - 256 of the log. A request past the end
        /// gets exception 02; a chunk that runs past the end is filled with the end word 0x7777.
        /// In the ramp test the device runs the ramp through the batch's reading count at once,
        /// from its start on.
        /// </summary>
        byte[] ReadFileRecord(byte[] request)
        {
            int file = Word(request, 4), record = Word(request, 6), length = Word(request, 8);
            if (request[3] != 0x06 || length < 1 || length > 28)
                return ExceptionReply(request[1], 0x02);

            DateTime? start = ReadTime(START), stop = ReadTime(STOP_TIME);
            int interval = BitConverter.ToInt16(image, INTERVAL);
            DateTime now = Now();
            long readings = 0;
            if (start != null && stop != null && interval > 0 && now >= start.Value)
            {
                DateTime last = now < stop.Value ? now : stop.Value;
                readings = Math.Max(0, (long)Math.Floor((last - start.Value).TotalSeconds / interval) + 1);
                readings = Math.Min(ramp ? BitConverter.ToInt32(image, COUNT) : readings, capacity);
            }
            long total = readings * wordsPerReading;
            long g = file * 10000L + record - 256;
            if (g < 0 || g >= total)
                return ExceptionReply(request[1], 0x02);

            byte[] reply = new byte[5 + 2 * length];
            reply[0] = ADDRESS;
            reply[1] = request[1];
            reply[2] = (byte)(2 + 2 * length);
            reply[3] = (byte)(1 + 2 * length);
            reply[4] = 0x06;
            for (int i = 0; i < length; i++)
            {
                ushort word = g + i < total ? LogWord(start.Value, interval, g + i) : END_WORD;
                reply[5 + 2 * i] = (byte)(word >> 8);
                reply[6 + 2 * i] = (byte)word;
            }
            return reply;
        }

        ushort LogWord(DateTime start, int interval, long index)
        {
            long reading = index / wordsPerReading;
            DateTime time = start.AddSeconds(reading * (double)interval);
            int part = (int)(index % wordsPerReading);
            if (wordsPerReading == 4)
            {
                // 'N' record: 'N', day, month, year, temperature, humidity.
                if (part == 0)
                    return (ushort)(0x4E | Bcd(time.Day) << 8);
                if (part == 1)
                    return (ushort)(Bcd(time.Month) | Bcd(time.Year % 100) << 8);
                part -= 2;
            }
            // The ramp rises by 0.01 a reading from -20.00 °C and 0.00 %RH.
            short temperature = ramp ? Logged(-2000 + reading) : Temperature(time);
            if (part == 0)
                return unchecked((ushort)temperature);
            if (!humidity)
                return 0;
            return unchecked((ushort)(ramp ? Logged(reading) : calibration ? HumidityCount(reading, temperature) : Humidity(time)));
        }

        /// <summary>
        /// The raw count of the capacitive RH sensor in calibration mode, where the batch's
        /// readings are split in equal parts, one per salt chamber. The sensor has 230.00 pF at
        /// 0 %RH, 1.00 pF more per %RH and 0.0016 pF more per 0.01 °C below 25 °C (in 0.01 pF);
        /// its oscillator counts 714285714.3 / capacitance.
        /// </summary>
        short HumidityCount(long reading, short temperature)
        {
            int count = BitConverter.ToInt32(image, COUNT);
            long chamber = count > 0 ? Math.Min(reading * SaltChambers.Length / count, SaltChambers.Length - 1) : 0;
            double capacitance = 23000 + 100 * SaltChambers[chamber] + 0.16 * (2500 - temperature);
            return Logged((long)Math.Round(714285714.3 / capacitance));
        }

        // Legacy logs are parsed word by word: no word there gets the low byte 0x4E ('N').
        short Logged(long word)
        {
            return (short)(legacy && (word & 0xFF) == 0x4E ? word + 1 : word);
        }

        byte[] ReadDeviceIdentification(byte[] request)
        {
            if (request[2] != 0x0E)
                return ExceptionReply(request[1], 0x01);

            List<byte> reply = new List<byte> { ADDRESS, 0x2B, 0x0E, request[3], 0x83, 0x00, 0x00, 3 };
            if (request[4] < 0x80)
            {
                AddObject(reply, 0x00, Encoding.ASCII.GetBytes(company));
                AddObject(reply, 0x01, Encoding.ASCII.GetBytes(productCode));
                AddObject(reply, 0x02, Encoding.ASCII.GetBytes(version));
            }
            else
            {
                // Numbers inside identity objects are little-endian; the ranges go last.
                AddObject(reply, 0x80, Encoding.ASCII.GetBytes(serial));
                AddObject(reply, 0x83, Int16Bytes(280, 320, 360));
                AddObject(reply, 0x84, external ? Int16Bytes(-200, 500, 0, 1000) : Int16Bytes(-2000, 5000, 0, 10000));
            }
            return reply.ToArray();
        }

        // Temperature about 22 °C and humidity about 55 % as slow waves over the day, in the
        // device's units; no word gets the low byte 0x4E, which a record parser takes for 'N'.
        short Temperature(DateTime time)
        {
            return Value(22 + 3 * Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400));
        }

        short Humidity(DateTime time)
        {
            return Value(55 + 10 * Math.Cos(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400));
        }

        short Value(double value)
        {
            short word = (short)Math.Round(value * valueScale);
            return (word & 0xFF) == 0x4E ? (short)(word + 1) : word;
        }

        void RestoreScaleAndOffset()
        {
            PutInt16(SCALE_OFFSET * 2, 0);
            PutInt16(SCALE_OFFSET * 2 + 2, 1000);
            PutInt16(SCALE_OFFSET * 2 + 4, 0);
            PutInt16(SCALE_OFFSET * 2 + 6, 1000);
        }

        DateTime Now()
        {
            return DateTime.Now + clockOffset;
        }

        static DateTime Truncate(DateTime time)
        {
            return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// Time fields: [day of week][DD][MM][YY][HH][mm][ss][day of week], DD..ss in BCD.
        /// </summary>
        void PutTime(int offset, DateTime time)
        {
            int[] fields = { time.Day, time.Month, time.Year % 100, time.Hour, time.Minute, time.Second };
            image[offset] = image[offset + 7] = (byte)time.DayOfWeek;
            for (int i = 0; i < 6; i++)
                image[offset + 1 + i] = Bcd(fields[i]);
        }

        DateTime? ReadTime(int offset)
        {
            return ParseTime(image, offset);
        }

        /// <summary>
        /// Null when bytes 1..6 are all zero (unset) or not a valid BCD date and time.
        /// </summary>
        static DateTime? ParseTime(byte[] bytes, int offset)
        {
            int[] fields = new int[6];
            for (int i = 0; i < 6; i++)
            {
                byte b = bytes[offset + 1 + i];
                if ((b >> 4) > 9 || (b & 0x0F) > 9)
                    return null;
                fields[i] = (b >> 4) * 10 + (b & 0x0F);
            }
            try
            {
                return new DateTime(2000 + fields[2], fields[1], fields[0], fields[3], fields[4], fields[5]);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        static byte Bcd(int value)
        {
            return (byte)((value / 10) << 4 | value % 10);
        }

        static string FirstNumber(string version)
        {
            int i = 1;
            while (i < version.Length && char.IsDigit(version[i]))
                i++;
            return version.Substring(1, i - 1);
        }

        void PutInt16(int offset, int value)
        {
            image[offset] = (byte)value;
            image[offset + 1] = (byte)(value >> 8);
        }

        void PutAscii(int offset, string text)
        {
            Encoding.ASCII.GetBytes(text).CopyTo(image, offset);
        }

        static byte[] Int16Bytes(params short[] values)
        {
            byte[] bytes = new byte[2 * values.Length];
            for (int i = 0; i < values.Length; i++)
                BitConverter.GetBytes(values[i]).CopyTo(bytes, 2 * i);
            return bytes;
        }

        static void AddObject(List<byte> reply, byte id, byte[] value)
        {
            reply.Add(id);
            reply.Add((byte)value.Length);
            reply.AddRange(value);
        }

        static int Word(byte[] bytes, int offset)
        {
            return bytes[offset] << 8 | bytes[offset + 1];
        }

        static byte[] Copy(byte[] bytes, int length)
        {
            byte[] copy = new byte[length];
            Buffer.BlockCopy(bytes, 0, copy, 0, length);
            return copy;
        }

        static byte[] ExceptionReply(byte fc, byte code)
        {
            return new byte[] { ADDRESS, (byte)(fc + 0x80), code };
        }
    }
}
