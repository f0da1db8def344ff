// Stand-in for DevComponents DotNetBar: the enumerations its callers name.
namespace DevComponents.DotNetBar
{
    public enum eStyle
    {
        Office2007Blue, Office2007Silver, Office2007Black, Office2007VistaGlass,
        Office2010Blue, Office2010Silver, Office2010Black, Windows7Blue
    }

    /// <summary>
    /// Only StyleManagerControlled exists here, while the DotNetBar enum also has styles such as
    /// Office2007.
    /// </summary>
    public enum eDotNetBarStyle { StyleManagerControlled }

    public enum eColorSchemePart
    {
        None, PanelBackground, PanelBackground2, PanelBorder, PanelText, ItemText, BarDockedBorder
    }

    public enum eBorderType { None, SingleLine, RaisedInner }

    public enum eCornerType { Square }

    public enum eButtonStyle { Default, ImageAndText }

    public enum eImagePosition { Left, Top }

    public enum eCollapseDirection { LeftToRight }
}
