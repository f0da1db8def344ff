using System;

namespace LMView
{
    /// <summary>
    /// A tag or alarm event of a device. The values are NaN when the file gives none.
    /// </summary>
    public class TaggedData
    {
        public DateTime TagTime { get; set; }
        public double TagTempValue { get; set; }
        public double TagHumValue { get; set; }
        public int DeviceNumber { get; set; }
        public string TagName { get; set; }

        /// <summary>
        /// Names the tag from the device tag byte exactly as BatchData.SetTagType does: A1-A8,
        /// B1-B8 or "Tag". Any other byte leaves the name as it was.
        /// </summary>
        public void SetTagType(byte tagChar)
        {
            BatchData batchData = new BatchData();
            batchData.SetTagType(tagChar);
            if (batchData.TagValue != null)
                TagName = batchData.TagValue;
        }
    }
}
