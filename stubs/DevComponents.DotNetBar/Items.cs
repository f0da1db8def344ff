// Stand-in for DevComponents DotNetBar: ribbon items (BaseItem, ButtonItem, ComboBoxItem,
// RibbonTabItem) and their collection. A container shows each item as a Button.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Items of a bar, ribbon or parent item; tells its owner of each item added.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action<BaseItem> added;

        internal SubItemsCollection(Action<BaseItem> added)
        {
            this.added = added;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            added(item);
        }
    }

    public class BaseItem : Component
    {
        private string text = "";
        private bool visible = true;
        private bool enabled = true;

        /// <summary>The control that shows this item, once a container has made one.</summary>
        internal Control View;

        /// <summary>The item whose SubItems hold this item.</summary>
        internal BaseItem Parent;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(item => item.Parent = this);
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (View != null) View.Text = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (View != null) View.Visible = value;
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (View != null) View.Enabled = value;
            }
        }

        public SubItemsCollection SubItems { get; }

        public event EventHandler Click;

        /// <summary>Clicks the item as the user does.</summary>
        public void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>Makes the Button that shows this item in a bar.</summary>
        internal virtual Control CreateView()
        {
            Button button = new Button();
            button.Text = text;
            button.Visible = visible;
            button.Enabled = enabled;
            button.AutoSize = true;
            button.Click += (s, e) => RaiseClick();
            View = button;
            return button;
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private Size fixedSize;
        private Image image;
        private eImagePosition imagePosition;

        public eButtonStyle ButtonStyle { get; set; }

        public Size FixedSize
        {
            get { return fixedSize; }
            set
            {
                fixedSize = value;
                UpdateView();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                UpdateView();
            }
        }

        public eImagePosition ImagePosition
        {
            get { return imagePosition; }
            set
            {
                imagePosition = value;
                UpdateView();
            }
        }

        public bool RibbonWordWrap { get; set; }
        public int SubItemsExpandWidth { get; set; }

        /// <summary>Items of one option group in one parent are checked one at a time.</summary>
        public string OptionGroup { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// A click checks an option-group item and unchecks its group siblings before the handlers
        /// run; an item with sub-items then drops them down as a menu.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!String.IsNullOrEmpty(OptionGroup))
            {
                if (Parent != null)
                {
                    foreach (BaseItem sibling in Parent.SubItems)
                    {
                        ButtonItem button = sibling as ButtonItem;
                        if (button != null && button.OptionGroup == OptionGroup)
                        {
                            button.Checked = (button == this);
                        }
                    }
                }
                Checked = true;
            }
            base.OnClick(e);
            if (SubItems.Count > 0 && View != null && View.IsHandleCreated)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (BaseItem sub in SubItems)
                {
                    BaseItem item = sub;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text);
                    menuItem.Visible = item.Visible;
                    menuItem.Enabled = item.Enabled;
                    menuItem.Checked = (item as ButtonItem)?.Checked ?? false;
                    menuItem.Click += (s, a) => item.RaiseClick();
                    menu.Items.Add(menuItem);
                }
                menu.Show(View, new Point(0, View.Height));
            }
        }

        internal override Control CreateView()
        {
            base.CreateView();
            UpdateView();
            return View;
        }

        /// <summary>Designers set image and size after adding the item: the button follows.</summary>
        private void UpdateView()
        {
            Button button = View as Button;
            if (button == null) return;
            button.Image = image;
            button.TextImageRelation = (imagePosition == eImagePosition.Top) ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (!fixedSize.IsEmpty)
            {
                button.AutoSize = false;
                button.Size = fixedSize;
            }
        }
    }

    /// <summary>A combo box item; shown as a plain ComboBox.</summary>
    public class ComboBoxItem : BaseItem
    {
        public int DropDownHeight { get; set; }

        internal override Control CreateView()
        {
            ComboBox combo = new ComboBox();
            combo.DropDownHeight = DropDownHeight > 0 ? DropDownHeight : 106;
            combo.Visible = Visible;
            combo.Enabled = Enabled;
            View = combo;
            return combo;
        }
    }

    /// <summary>A ribbon tab; checking it shows its Panel in the RibbonControl.</summary>
    public class RibbonTabItem : BaseItem
    {
        private bool isChecked;
        private RibbonPanel panel;

        /// <summary>The ribbon whose Items hold this tab.</summary>
        internal RibbonControl Ribbon;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (value && Ribbon != null) Ribbon.SelectTab(this);
            }
        }

        /// <summary>Unchecks the tab when the ribbon selects another.</summary>
        internal void Uncheck()
        {
            isChecked = false;
        }

        public RibbonPanel Panel
        {
            get { return panel; }
            set
            {
                panel = value;
                if (isChecked && Ribbon != null) Ribbon.SelectTab(this);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }
    }
}
