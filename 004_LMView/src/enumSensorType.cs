/*
 * Defines the supported sensor types as an enum whose members carry display text in a
 * DescriptionAttribute, so TYPE_TC_K can be shown as "TC-K".
 */
using System.ComponentModel;

namespace LMView
{
    #region Enums
    public enum enumSensorType
    {
        /// <summary>
        /// Values are implicit, from 0 here to 15 at OIP_25_BAR, so reordering members changes
        /// their numbers; the display text is read separately, by reflection on the attribute.
        /// </summary>
        [Description("PT-100")]
        TYPE_RTD_PT_100,

        [Description("TC-J")]
        TYPE_TC_J,

        [Description("TC-K")]
        TYPE_TC_K,

        [Description("TC-C")]
        TYPE_TC_C,

        [Description("TC-R")]
        TYPE_TC_R,

        [Description("TC-S")]
        TYPE_TC_S,

        [Description("TC-T")]
        TYPE_TC_T,

        [Description("TC-B")]
        TYPE_TC_B,

        [Description("TC-E")]
        TYPE_TC_E,

        [Description("TC-N")]
        TYPE_TC_N,

        [Description("4-20mA")]
        TYPE_4_20mA,

        [Description("0-20mA")]
        TYPE_0_20mA,

        [Description("U-1VOLT")]
        TYPE_U_1VOLT,

        [Description("OIP-10 Bar")]
        OIP_10_BAR,

        [Description("OIP-16 Bar")]
        OIP_16_BAR,

        [Description("OIP-25 Bar")]
        OIP_25_BAR
    }
    #endregion
}
