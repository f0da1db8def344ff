using System.Collections.Generic;
using System.Data;

namespace LMView
{
    /// <summary>
    /// Temperatures in deg C inside the filter window, one Double column per enabled device
    /// (serial + "\n" + "Temperature (C)"): row k holds each device's k-th reading in the window.
    /// </summary>
    public class MKTDataTable : LittleMasterDataTable
    {
        public MKTDataTable(LittleMasterFileData lmFileData) : base(lmFileData)
        {
        }

        public void loadDataTable()
        {
            this.Clear();
            List<DataRow> rows = new List<DataRow>();

            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                string name = getDeviceColumn(lmDevice, TEMPERATURE_DEGC_FIELD);
                if (name == null)
                    continue;
                int row = 0;
                for (int k = 0; k < lmDevice.BatchData[0].Length; k++)
                {
                    if (lmDevice.BatchDateTime[k] < filterMinDateTime || lmDevice.BatchDateTime[k] > filterMaxDateTime)
                        continue;
                    if (row == rows.Count)
                        rows.Add(this.NewRow());
                    rows[row++][name] = lmDevice.BatchData[0][k];
                }
            }
            foreach (DataRow dr in rows)
                this.Rows.Add(dr);
        }
    }
}
