// Stand-in for DevComponents DotNetBar: RibbonBar and RibbonControl. A RibbonBar shows its items
// as buttons in a row with its title below; a RibbonControl shows its tabs as buttons on top and
// the page (RibbonPanel) of the checked tab below them.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class RibbonBar : Control
    {
        private const int TitleHeight = 18;

        public RibbonBar()
        {
            Items = new SubItemsCollection(item => Controls.Add(item.CreateView()));
            ResizeRedraw = true;
        }

        /// <summary>
        /// Stored only: this stub never moves items into an overflow button, while DotNetBar's
        /// RibbonBar does when this is set and the bar is too narrow.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        /// <summary>
        /// None of these style objects changes drawing in this stub, which paints in system
        /// colours; DotNetBar renders the bar from them.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public SubItemsCollection Items { get; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Places the item buttons left to right above the title.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 3;
            foreach (BaseItem item in Items)
            {
                if (item.View == null || !item.Visible) continue;
                item.View.Location = new Point(x, 2);
                x += item.View.Width + 3;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle title = new Rectangle(0, Height - TitleHeight, Width, TitleHeight);
            TextRenderer.DrawText(e.Graphics, Text, Font, title, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>Texts of the ribbon's own menus.</summary>
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    public class RibbonControl : Control
    {
        private readonly FlowLayoutPanel tabStrip = new FlowLayoutPanel();

        public RibbonControl()
        {
            tabStrip.Dock = DockStyle.Top;
            tabStrip.Height = 30;
            Controls.Add(tabStrip);
            Items = new SubItemsCollection(AddTab);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool CaptionVisible { get; set; }
        /// <summary>
        /// Setting this to false does not collapse the ribbon in this stub, unlike DotNetBar, which
        /// then hides the tab pages.
        /// </summary>
        public bool Expanded { get; set; }
        public SubItemsCollection Items { get; }
        public Font KeyTipsFont { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }
        public RibbonSystemText SystemText { get; } = new RibbonSystemText();

        private void AddTab(BaseItem item)
        {
            RibbonTabItem tab = item as RibbonTabItem;
            if (tab != null)
            {
                tab.Ribbon = this;
            }
            tabStrip.Controls.Add(item.CreateView());
        }

        /// <summary>Checks the tab and shows its page; every other tab is unchecked and hidden.</summary>
        internal void SelectTab(RibbonTabItem selected)
        {
            foreach (BaseItem item in Items)
            {
                RibbonTabItem tab = item as RibbonTabItem;
                if (tab == null) continue;
                if (tab != selected) tab.Uncheck();
                if (tab.Panel != null) tab.Panel.Visible = (tab == selected);
            }
        }

        /// <summary>Keeps the tab strip docked before the pages, so a filling page sits below it.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            tabStrip.SendToBack();
        }
    }
}
