// Stand-in for DevComponents DotNetBar: PanelEx, ExpandablePanel and RibbonPanel, on Panel.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A Panel filled with its canvas colour and framed as its style says.</summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            ResizeRedraw = true;
        }

        public Color CanvasColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        public ItemStyle Style { get; } = new ItemStyle();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Style.Border != eBorderType.None)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Style.BorderColor.Color, ButtonBorderStyle.Solid);
            }
        }
    }

    /// <summary>A PanelEx whose title text is shown in a bar at its top.</summary>
    public class ExpandablePanel : PanelEx
    {
        private readonly Label titleLabel = new Label();

        public ExpandablePanel()
        {
            titleLabel.Dock = DockStyle.Top;
            titleLabel.Height = 22;
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(titleLabel);
        }

        public eCollapseDirection CollapseDirection { get; set; }

        public ItemStyle TitleStyle { get; } = new ItemStyle();

        public string TitleText
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }
    }

    /// <summary>The page of one ribbon tab; RibbonControl shows the page of the checked tab.</summary>
    public class RibbonPanel : Panel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }
}
