using System.Data;

namespace LMView
{
    /// <summary>
    /// Tags and alarm events of the enabled devices inside the filter window: the time, the tag
    /// name ("Tag Name" column) and the tagged device's values; other devices' columns show "-".
    /// </summary>
    public class TagDataTable : LittleMasterDataTable
    {
        public TagDataTable(LittleMasterFileData lmFileData) : base(lmFileData)
        {
        }

        public void loadDataTable()
        {
            this.Clear();

            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                foreach (TaggedData taggedData in lmDevice.TaggedData)
                {
                    if (taggedData.TagTime < filterMinDateTime || taggedData.TagTime > filterMaxDateTime)
                        continue;

                    DataRow dr = this.NewRow();
                    for (int i = 0; i < Columns.Count; i++)
                        dr[i] = "-";
                    dr[getColumnName(DATE_AND_TIME_FIELD)] = taggedData.TagTime.ToString(Constants.DATE_AND_TIME_FORMAT);
                    dr[getColumnName(TAG_NAME_FIELD)] = taggedData.TagName;

                    for (int column = TEMPERATURE_DEGC_FIELD; column <= DEW_POINT_DEGF_FIELD; column++)
                    {
                        string name = getDeviceColumn(lmDevice, column);
                        if (name != null)
                            dr[name] = Constants.ConvertToUnit(taggedData.TagTempValue, taggedData.TagHumValue, getDataUnit(column));
                    }
                    this.Rows.Add(dr);
                }
            }
        }
    }
}
