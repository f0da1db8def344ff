/*
 * Checks how LittleMasterDataTable and MinMaxDataTable turn readings of a written .lm file into
 * cell text. Each test writes devices with LmFileWriter, reads the file back, adds the columns as
 * the Select Units dialog would and loads the table, then reads cells by "serial\nunit" name.
 * Readings are hundredths, so 2500 is 25.00 C, and each reading follows the previous one by the
 * default one-minute interval from start.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace LMView.Tests.Model
{
    [Collection("Database")]
    public class DataTableTests : IDisposable
    {
        /// <summary>
        /// Unique per instance; Dispose removes it only when a test wrote it.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "model_" + Guid.NewGuid().ToString("N") + ".lm");
        private static readonly DateTime start = new DateTime(2024, 3, 15, 10, 0, 0);

        public void Dispose()
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        private static double Num(object cell)
        {
            // Cells hold text, so figures are parsed back with the current culture before
            // comparing.
            return double.Parse(cell.ToString(), CultureInfo.CurrentCulture);
        }

        // Columns as the Select Units dialog builds them: Date And Time, then per device the units.
        private static void AddColumns(LittleMasterDataTable table, LittleMasterFileData data, params int[] units)
        {
            // Resets the unit list, selects index 0 for the date column and then each requested
            // unit so getColumnName gives their names; columns go device by device, all units of
            // one device first.
            table.initColumnList();
            table.setColumnList(0);
            table.Columns.Add(table.getColumnName(0), typeof(string));
            foreach (int unit in units)
                table.setColumnList(unit);
            foreach (LMDevice device in data.getEnableLMDevices())
                foreach (int unit in units)
                    table.Columns.Add(device.SerialNumber + "\n" + table.getColumnName(unit), typeof(string));
        }

        [Fact]
        public void ReadingsShowInUnitsInsideFilterWindowWithOverAndUnder()
        {
            // Starts from TwoDevices and replaces the readings; Hums must be at least as long as
            // Temps for the writer.
            TestDevice[] devices = BatchFileTests.TwoDevices();
            devices[0].Temps = new short[] { 2534, 2500, 21845, 2600 };
            devices[0].Hums = new short[] { 4550, 5000, 5100, 5200 };
            // -1 matches no reading, so no tag record is written.
            devices[0].TagAfter = -1;
            devices[1].Temps = new short[] { 500, -21846, 400, 300 };
            devices[1].Hums = new short[] { 0, 0, 0, 0 };
            LmFileWriter.Write(path, devices);
            LittleMasterFileData data = new LittleMasterFileData(path);

            LittleMasterDataTable table = new LittleMasterDataTable(data);
            AddColumns(table, data, 1, 2, 3, 4);
            // The window keeps readings 1 and 2: row 0 has 2500 and 5000 for LM000001 and -21846
            // for LM000002, row 1 has 21845 and 5100, and 400.
            table.filterMinDateTime = start.AddMinutes(1);
            table.filterMaxDateTime = start.AddMinutes(2);
            table.loadDataTable(false);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(start.AddMinutes(1).ToString(Constants.DATE_AND_TIME_FORMAT), table.Rows[0]["Date And Time"]);
            // 2500 gives 25.0 C, which is 77.0 F and 298.15 K; 5000 gives 50.0 %RH.
            Assert.Equal(25.0, Num(table.Rows[0]["LM000001\nTemperature (C)"]));
            Assert.Equal(50.0, Num(table.Rows[0]["LM000001\nHumidity (%RH)"]));
            Assert.Equal(77.0, Num(table.Rows[0]["LM000001\nTemperature (F)"]));
            Assert.Equal(298.15, Num(table.Rows[0]["LM000001\nTemperature (K)"]));
            // The assertions expect -21846 to show as UNDER in each temperature unit instead of a
            // number.
            Assert.Equal("UNDER", table.Rows[0]["LM000002\nTemperature (C)"]);
            Assert.Equal("UNDER", table.Rows[0]["LM000002\nTemperature (F)"]);

            // 21845 shows as OVER while the humidity of the same reading, 5100, still reads 51.0.
            Assert.Equal("OVER", table.Rows[1]["LM000001\nTemperature (F)"]);
            Assert.Equal(51.0, Num(table.Rows[1]["LM000001\nHumidity (%RH)"]));
            // 400 is 4.0 C, which is 39.2 F; compared to two decimal places.
            Assert.Equal(39.2, Num(table.Rows[1]["LM000002\nTemperature (F)"]), 2);
        }

        [Fact]
        public void ReadingsKeepTheirPlacesAndConversionsAreCut()
        {
            // 6482 / 100 is stored as 64.8199..., which a bare cut shows as 64.81.
            Assert.Equal(64.82, Constants.ConvertToUnit(0, 6482 / 100.0, Constants.enumDataUnit.Humidity_RH));
            // The string form of the stored value must format as 64.82, the same text the
            // culture's 0.00 format gives.
            Assert.Equal((64.82).ToString("0.00"), Constants.GetFormatedValue((6482 / 100.0).ToString()));
            // 21.42 C is 70.556 F, cut to 70.55.
            Assert.Equal(70.55, Constants.ConvertToUnit(21.42, 0, Constants.enumDataUnit.Temp_F));
        }

        [Fact]
        public void MinMaxGivesMinimumMaximumAverageAndMkt()
        {
            // LM000001 reads 20, 35 and 25 C at 0, 1 and 2 minutes; LM000002 reads 10, -5, 4 and
            // then OVER.
            TestDevice[] devices = BatchFileTests.TwoDevices();
            devices[0].Temps = new short[] { 2000, 3500, 2500 };
            // LM000002's last reading is OVER: no figure, so the average and MKT have none either.
            devices[1].Temps = new short[] { 1000, -500, 400, 21845 };
            devices[1].Hums = new short[] { 0, 0, 0, 0 };
            LmFileWriter.Write(path, devices);
            LittleMasterFileData data = new LittleMasterFileData(path);

            LittleMasterDataTable table = new LittleMasterDataTable(data);
            table.filterMinDateTime = start;
            // Three minutes cover all four readings of LM000002 and all three of LM000001.
            table.filterMaxDateTime = start.AddMinutes(3);
            MinMaxDataTable minMax = new MinMaxDataTable(data, table);
            AddColumns(minMax, data, 1);
            minMax.setActivationEnergy(83.144);
            minMax.loadDataTable();

            // Six rows in order: minimum, its time, maximum, its time, average and MKT.
            Assert.Equal(6, minMax.Rows.Count);
            Assert.Equal("Minimum", minMax.getRowHeader(0));
            Assert.Equal("MKT", minMax.getRowHeader(5));
            string c1 = "LM000001\nTemperature (C)", c2 = "LM000002\nTemperature (C)";
            // Minimum 20 at start, maximum 35 one minute later, average (20 + 35 + 25) / 3 =
            // 26.67.
            Assert.Equal(20.0, Num(minMax.Rows[0][c1]));
            Assert.Equal(start.ToString(Constants.DATE_AND_TIME_FORMAT), minMax.Rows[1][c1]);
            Assert.Equal(35.0, Num(minMax.Rows[2][c1]));
            Assert.Equal(start.AddMinutes(1).ToString(Constants.DATE_AND_TIME_FORMAT), minMax.Rows[3][c1]);
            Assert.Equal(26.67, Num(minMax.Rows[4][c1]));
            // LM000002's minimum and maximum come from its figures only, -5 and 10, leaving out
            // the OVER reading.
            Assert.Equal(-5.0, Num(minMax.Rows[0][c2]));
            Assert.Equal(10.0, Num(minMax.Rows[2][c2]));
            Assert.Equal("NaN", minMax.Rows[4][c2]);

            // MKT = (dH/R) / -ln(mean(exp(-dH/(R*T)))) with T = t + 273.15 K, dH/R = 10000 K:
            // 20, 35, 25 C give 28.717 C.
            Assert.Equal(28.71, Num(minMax.Rows[5][c1]), 1);
            Assert.Equal("NaN", minMax.Rows[5][c2]);
        }
    }
}
