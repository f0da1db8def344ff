using System.Collections;
using System.Data;

namespace GraphicsUtility.UI
{
    /// <summary>
    /// Switches channels on and off: one row per data column 1..n, named by its caption; bit i of
    /// ChannelOnOff belongs to data column i + 1.
    /// </summary>
    public class SelectChannels : CheckListDialog
    {
        private BitArray channelOnOff;

        public SelectChannels(DataTable dataTable) : base("Select Channels", "On / Off")
        {
            for (int iCol = 1; iCol < dataTable.Columns.Count; iCol++)
            {
                AddRow(dataTable.Columns[iCol].Caption, true);
            }
            channelOnOff = new BitArray(dataTable.Columns.Count - 1, true);
        }

        /// <summary>
        /// The dialog works on a copy, so a cancelled dialog leaves the caller's array as it was.
        /// </summary>
        public BitArray ChannelOnOff
        {
            get { return channelOnOff; }
            set
            {
                channelOnOff = new BitArray(value);
                for (int i = 0; i < channelOnOff.Length; i++)
                {
                    SetChecked(i, channelOnOff[i]);
                }
            }
        }

        protected override void OnAccept()
        {
            for (int i = 0; i < channelOnOff.Length; i++)
            {
                channelOnOff[i] = IsChecked(i);
            }
        }
    }
}
