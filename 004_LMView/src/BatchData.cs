/*
 * Represents one logged record from a device: device number, time stamp, temperature and humidity
 * values, and an optional tag or alarm marker with its remark. The record's kind is not set
 * directly; SetTagType decodes a raw tag byte into both the enum value and the short text label,
 * and GetDataType reads the enum back. The enum members carry Description attributes that match
 * the labels SetTagType writes.
 */
using System;
using System.ComponentModel;

namespace LMView
{
    public class BatchData
    {
        /// <summary>
        /// Alarm codes run in pairs: alarm n set is 2n-1 and its reset is 2n, so alarm 3 is 5 and
        /// 6, and alarm 8 ends at 0x10. TAG and NORMAL share 0x11, so the two compare equal and a
        /// stored value cannot tell them apart.
        /// </summary>
        public enum enumDataType
        {
            [Description("Tag")]
            TAG = 0x11,
            [Description("N")]
            NORMAL = 0x11,
            [Description("A1")]
            ALARM_1SET = 0x1,
            [Description("B1")]
            ALARM_1RESET = 0x2,
            [Description("A2")]
            ALARM_2SET = 0x3,
            [Description("B2")]
            ALARM_2RESET = 0x4,
            [Description("A3")]
            ALARM_3SET = 0x5,
            [Description("B3")]
            ALARM_3RESET = 0x6,
            [Description("A4")]
            ALARM_4SET = 0x7,
            [Description("B4")]
            ALARM_4RESET = 0x8,
            [Description("A5")]
            ALARM_5SET = 0x9,
            [Description("B5")]
            ALARM_5RESET = 0xa,
            [Description("A6")]
            ALARM_6SET = 0xb,
            [Description("B6")]
            ALARM_6RESET = 0xc,
            [Description("A7")]
            ALARM_7SET = 0xd,
            [Description("B7")]
            ALARM_7RESET = 0xe,
            [Description("A8")]
            ALARM_8SET = 0xf,
            [Description("B8")]
            ALARM_8RESET = 0x10
        }
        /// <summary>
        /// Number of the device this record came from; the caller sets it and nothing here derives
        /// it.
        /// </summary>
        private int iDeviceNumber;
        private DateTime dtDataTime;
        private double dTempValue;
        private double dHumValue;
        private enumDataType eDataType;
        private string sTagValue;
        private string sRemark;//for tag remark
        private bool bIsTagData;

        #region Getter and Setter
        public int DeviceNumber
        {
            set
            {
                this.iDeviceNumber = value;
            }
            get
            {
                return iDeviceNumber;
            }
        }

        public DateTime DataTime
        {
            get
            {
                return dtDataTime;
            }
            set
            {
                this.dtDataTime = value;
            }
        }

        public double TempValue
        {
            set
            {
                this.dTempValue = value;
            }
            get
            {
                return this.dTempValue;
            }
        }

        public double HumValue
        {
            set
            {
                this.dHumValue = value;
            }
            get
            {
                return this.dHumValue;
            }
        }

        /// <summary>
        /// Short label such as A1 or Tag; SetTagType writes it for known bytes, and callers may
        /// also set it directly.
        /// </summary>
        public string TagValue
        {
            set
            {
                this.sTagValue = value;
            }
            get
            {
                return this.sTagValue;
            }
        }

        /// <summary>
        /// Decodes a tag byte where the high hex digit A means an alarm was set, B that it was
        /// reset, and the low digit is the alarm number from 1 to 8. Example: 0xB3 gives
        /// ALARM_3RESET and the label B3. Byte 0xC1 is a general tag labelled Tag.
        /// </summary>
        public void SetTagType(byte tagChar)
        {
            switch (tagChar)
            {
                case 0xA1:
                    this.eDataType = enumDataType.ALARM_1SET;
                    TagValue = "A1";
                    break;
                case 0xB1:
                    this.eDataType = enumDataType.ALARM_1RESET;
                    TagValue = "B1";
                    break;
                case 0xA2:
                    this.eDataType = enumDataType.ALARM_2SET;
                    TagValue = "A2";
                    break;
                case 0xB2:
                    this.eDataType = enumDataType.ALARM_2RESET;
                    TagValue = "B2";
                    break;
                case 0xA3:
                    this.eDataType = enumDataType.ALARM_3SET;
                    TagValue = "A3";
                    break;
                case 0xB3:
                    this.eDataType = enumDataType.ALARM_3RESET;
                    TagValue = "B3";
                    break;
                case 0xA4:
                    this.eDataType = enumDataType.ALARM_4SET;
                    TagValue = "A4";
                    break;
                case 0xB4:
                    this.eDataType = enumDataType.ALARM_4RESET;
                    TagValue = "B4";
                    break;
                case 0xA5:
                    this.eDataType = enumDataType.ALARM_5SET;
                    TagValue = "A5";
                    break;
                case 0xB5:
                    this.eDataType = enumDataType.ALARM_5RESET;
                    TagValue = "B5";
                    break;
                case 0xA6:
                    this.eDataType = enumDataType.ALARM_6SET;
                    TagValue = "A6";
                    break;
                case 0xB6:
                    this.eDataType = enumDataType.ALARM_6RESET;
                    TagValue = "B6";
                    break;
                case 0xA7:
                    this.eDataType = enumDataType.ALARM_7SET;
                    TagValue = "A7";
                    break;
                case 0xB7:
                    this.eDataType = enumDataType.ALARM_7RESET;
                    TagValue = "B7";
                    break;
                case 0xA8:
                    this.eDataType = enumDataType.ALARM_8SET;
                    TagValue = "A8";
                    break;
                case 0xB8:
                    this.eDataType = enumDataType.ALARM_8RESET;
                    TagValue = "B8";
                    break;
                case 0xC1:
                    this.eDataType = enumDataType.TAG;
                    TagValue = "Tag";
                    break;
                // Any other byte, including 0x00 or an alarm number above 8, is stored as TAG but
                // leaves TagValue as it was, so a reused object keeps its previous label.
                default:
                    this.eDataType = enumDataType.TAG;
                    break;
            }
        }

        /// <summary>
        /// Returns whatever SetTagType last stored; before any call it is the enum default 0, which
        /// matches no named member.
        /// </summary>
        public enumDataType GetDataType()
        {
            return this.eDataType;
        }

        public string Remark
        {
            get
            {
                return this.sRemark;
            }
            set
            {
                this.sRemark = value;
            }

        }
        #endregion

        /// <summary>
        /// Creates an empty record; every field keeps its default until the caller fills it and
        /// calls SetTagType.
        /// </summary>
        public BatchData()
        {
        }
    }
}
