// Stand-in for DevComponents DotNetBar: StyleManager and the style objects its designers set.
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Holds the theme a form asks for; the stand-in draws every control in the system colours.
    /// </summary>
    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public eStyle ManagerStyle { get; set; }
    }

    /// <summary>A colour taken from a part of the colour scheme.</summary>
    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }

        /// <summary>The system colour the stand-in uses for the scheme part.</summary>
        public Color Color
        {
            get
            {
                switch (ColorSchemePart)
                {
                    case eColorSchemePart.PanelBorder:
                    case eColorSchemePart.BarDockedBorder:
                        return SystemColors.ControlDark;
                    case eColorSchemePart.PanelText:
                    case eColorSchemePart.ItemText:
                        return SystemColors.ControlText;
                    default:
                        return SystemColors.Control;
                }
            }
        }
    }

    /// <summary>Style of a panel or its title.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>Style of a ribbon element.</summary>
    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }
}
