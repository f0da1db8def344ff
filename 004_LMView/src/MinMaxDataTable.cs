using System.Data;

namespace LMView
{
    /// <summary>
    /// Six rows per device column over the data table's filter window: minimum, time of the
    /// minimum, maximum, time of the maximum, average and MKT (temperature columns only, from the
    /// deg C readings and the activation energy). Column 0 ("Date And Time") stays empty; the row
    /// names come from getRowHeader.
    /// </summary>
    public class MinMaxDataTable : LittleMasterDataTable
    {
        private LittleMasterDataTable littleMasterDataTable;
        private LittleMasterTableGridView littleMasterTableGridView = new LittleMasterTableGridView();
        private double activationEnergy;

        public MinMaxDataTable(LittleMasterFileData lmFileData, LittleMasterDataTable lmDataTable) : base(lmFileData)
        {
            littleMasterDataTable = lmDataTable;
        }

        public void setActivationEnergy(double activationEnergy)
        {
            this.activationEnergy = activationEnergy;
        }

        public string getRowHeader(int row)
        {
            return littleMasterTableGridView.getRowHeader(row);
        }

        public void loadDataTable()
        {
            this.Clear();
            DataRow[] rows = new DataRow[6];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = this.NewRow();

            littleMasterTableGridView.setLittleMasterTableModel(littleMasterDataTable);
            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                littleMasterDataTable.setModelDevice(lmDevice);
                for (int column = TEMPERATURE_DEGC_FIELD; column <= DEW_POINT_DEGF_FIELD; column++)
                {
                    string name = getDeviceColumn(lmDevice, column);
                    if (name == null)
                        continue;
                    rows[0][name] = littleMasterTableGridView.getMinimum(column).ToString();
                    rows[1][name] = littleMasterTableGridView.minmaxDateTime().ToString(Constants.DATE_AND_TIME_FORMAT);
                    rows[2][name] = littleMasterTableGridView.getMaximum(column).ToString();
                    rows[3][name] = littleMasterTableGridView.minmaxDateTime().ToString(Constants.DATE_AND_TIME_FORMAT);
                    rows[4][name] = littleMasterTableGridView.getAverage(column).ToString();
                    if (column == TEMPERATURE_DEGC_FIELD || column == TEMPERATURE_DEGF_FIELD || column == TEMPERATURE_DEGK_FIELD)
                    {
                        double mkt = littleMasterTableGridView.calculateMKT(activationEnergy, TEMPERATURE_DEGC_FIELD);
                        rows[5][name] = Constants.ConvertToUnit(mkt, 0, getDataUnit(column)).ToString();
                    }
                }
            }
            // Back to the default device for the other users of the model API.
            littleMasterDataTable.setModelDevice(null);

            foreach (DataRow dr in rows)
                this.Rows.Add(dr);
        }
    }
}
