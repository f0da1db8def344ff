// Stand-in for DevComponents DotNetBar: the styled controls (LabelX, ButtonX, tab control,
// Controls.*, Editors.ComboItem, Validator.Highlighter, BubbleBar parts, AdvTree.Node), each on
// the nearest WinForms control or class.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        /// <summary>Horizontal alignment of the text, centred vertically.</summary>
        public StringAlignment TextAlignment
        {
            get
            {
                if (TextAlign == ContentAlignment.MiddleCenter) return StringAlignment.Center;
                if (TextAlign == ContentAlignment.MiddleRight) return StringAlignment.Far;
                return StringAlignment.Near;
            }
            set
            {
                if (value == StringAlignment.Center) TextAlign = ContentAlignment.MiddleCenter;
                else if (value == StringAlignment.Far) TextAlign = ContentAlignment.MiddleRight;
                else TextAlign = ContentAlignment.MiddleLeft;
            }
        }
    }

    public class ButtonX : Button
    {
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabControl()
        {
            Tabs = new TabsCollection(this);
        }

        public TabsCollection Tabs { get; }

        /// <summary>Adding a tab adds its panel as the next page.</summary>
        public class TabsCollection
        {
            private readonly TabControl owner;
            private readonly List<TabItem> tabs = new List<TabItem>();

            internal TabsCollection(TabControl owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return tabs.Count; }
            }

            public TabItem this[int index]
            {
                get { return tabs[index]; }
            }

            public void Add(TabItem tab)
            {
                tabs.Add(tab);
                owner.TabPages.Add(tab.AttachedControl);
            }
        }
    }

    /// <summary>The page a TabItem shows.</summary>
    public class TabControlPanel : TabPage
    {
        public TabItem TabItem { get; set; }
    }

    /// <summary>A tab of a TabControl: its text is the title of its panel.</summary>
    public class TabItem : Component
    {
        private TabControlPanel attachedControl;
        private string text;

        public string Name { get; set; }

        public TabControlPanel AttachedControl
        {
            get { return attachedControl; }
            set
            {
                attachedControl = value;
                attachedControl.TabItem = this;
                attachedControl.Text = text;
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (attachedControl != null) attachedControl.Text = value;
            }
        }
    }

    /// <summary>One tab of a bubble bar; holds its buttons.</summary>
    public class BubbleBarTab : Component
    {
        public BubbleBarTab(IContainer container)
        {
            container.Add(this);
        }

        public List<BubbleButton> Buttons { get; } = new List<BubbleButton>();
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class BubbleButton : Component
    {
        public Image Image { get; set; }
        public string Name { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
    }

    public class CheckBoxX : CheckBox
    {
    }

    public class ComboBoxEx : ComboBox
    {
    }

    public class GroupPanel : GroupBox
    {
    }

    /// <summary>
    /// A DataGridView that, while HighlightSelectedColumnHeaders is on, marks the headers of the
    /// columns holding selected cells.
    /// </summary>
    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; } = true;

        protected override void OnSelectionChanged(System.EventArgs e)
        {
            base.OnSelectionChanged(e);
            HashSet<int> selected = new HashSet<int>();
            if (HighlightSelectedColumnHeaders)
            {
                foreach (DataGridViewCell cell in SelectedCells)
                {
                    selected.Add(cell.ColumnIndex);
                }
            }
            foreach (DataGridViewColumn column in Columns)
            {
                column.HeaderCell.Style.BackColor = selected.Contains(column.Index) ? SystemColors.Highlight : Color.Empty;
            }
        }
    }
}

namespace DevComponents.DotNetBar.Validator
{
    /// <summary>Highlights controls that fail validation; the forms here register none.</summary>
    public class Highlighter : Component
    {
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}

namespace DevComponents.AdvTree
{
    public class Node : TreeNode
    {
    }
}
