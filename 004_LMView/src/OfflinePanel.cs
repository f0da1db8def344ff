/*
 * Builds a side panel that lists each device from the loaded file data as a checkable root node,
 * with read-only detail children, above an Update button and below a Select All checkbox. Each
 * root node's Name holds the index of its device in the data's device list, and every handler uses
 * that index to set the device's Enable flag. Checking rules keep at least one device enabled. The
 * suppressAfterCheck flag stops programmatic check changes from re-entering that rule. Dragging
 * roots reorders the device list, renumbers the node Names and rebuilds the data tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LMView
{
    public class OfflinePanel : Panel
    {
        private LMView lmView;
        /// <summary>
        /// Source of the device list; its indices must match the root node Names.
        /// </summary>
        private LittleMasterFileData objLittleMasterFileData;
        private TreeView advTree;
        private Button btnUpdate;
        private CheckBox chkAllDevice;

        // Checkbox-ları native-də gizlətmək üçün stateimage manipulation
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TV_FIRST = 0x1100;
        private const int TVM_SETITEM = TV_FIRST + 63;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>
        /// Clears only the state-image bits of the native tree item, which removes its checkbox;
        /// the TreeNode itself still has a Checked property.
        /// </summary>
        private void HideCheckBox(TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;                     // 0 = heç bir checkbox image yoxdur
            SendMessage(advTree.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }

        // Yalnız parent-də checkbox göstər, child-larda yox
        private void HideChildCheckBoxes()
        {
            // The hiding lives only in native item state, so it needs a real handle; before one
            // exists the HandleCreated handler does this work later. Only two levels are walked
            // because detail nodes have no children.
            if (advTree == null || !advTree.IsHandleCreated) return;
            foreach (TreeNode parent in advTree.Nodes)
            {
                foreach (TreeNode child in parent.Nodes)
                {
                    HideCheckBox(child);
                }
            }
        }
        private Panel labelPanel = new Panel();
        /// <summary>
        /// Set around code that changes Checked itself so advTree_AfterCheck ignores those changes.
        /// </summary>
        private bool suppressAfterCheck = false;

        public OfflinePanel(SplitContainer sc, LMView lmView, LittleMasterFileData littleMasterFileData)
        {
            this.lmView = lmView;
            this.objLittleMasterFileData = littleMasterFileData;
            SetBounds(0, 0, sc.Panel1.Width, sc.Panel1.Height);

            // Select All checkbox
            this.chkAllDevice = new CheckBox();
            this.chkAllDevice.Location = new System.Drawing.Point(20, 5);
            this.chkAllDevice.Name = "chkAllDevice";
            this.chkAllDevice.Text = "Select All";
            // Starts checked, matching every root node, which is also created checked.
            this.chkAllDevice.Checked = true;
            this.chkAllDevice.Size = new System.Drawing.Size(sc.Panel1.Width - 40, 20);
            this.chkAllDevice.CheckedChanged += new System.EventHandler(this.chkAllDevice_Clicked);
            this.Controls.Add(this.chkAllDevice);

            advTree = new TreeView();
            advTree.ContextMenuStrip = new ContextMenuStrip();
            advTree.Location = new System.Drawing.Point(20, 30);
            advTree.Name = "advTree";
            // Leaves 80 px for the checkbox row above and the button below. For example, with a
            // Panel1 height of 500 the tree spans y 30 to 450, and the button sits at 460 to 485.
            advTree.Size = new System.Drawing.Size(sc.Panel1.Width - 40, sc.Panel1.Height - 80);
            advTree.CheckBoxes = true;
            advTree.AfterCheck += this.advTree_AfterCheck;

            // The checkbox hiding is re-applied whenever the native tree is created or a node
            // expands, since it is not stored on the TreeNode.
            advTree.HandleCreated += (s, ev) => HideChildCheckBoxes();
            advTree.AfterExpand += (s, ev) => HideChildCheckBoxes();

            // ----- Drag-to-reorder -----
            advTree.AllowDrop = true;
            advTree.ItemDrag += advTree_ItemDrag;
            advTree.DragEnter += advTree_DragEnter;
            advTree.DragOver += advTree_DragOver;
            advTree.DragDrop += advTree_DragDrop;
            // ---------------------------

            btnUpdate = new Button();
            btnUpdate.Location = new System.Drawing.Point(20, advTree.Height + 40);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(sc.Panel1.Width - 40, 25);
            btnUpdate.TabIndex = 11;
            btnUpdate.Text = "&Update";
            btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            Controls.Add(btnUpdate);


            List<LMDevice> lmDevices = littleMasterFileData.getLMDevices();

            for (int i = 0; i < lmDevices.Count; i++)
            {
                LMDevice lmDevice = lmDevices[i];
                TreeNode nodeStage = new TreeNode(lmDevice.SerialNumber);
                nodeStage.Checked = true;
                // This index is the only link from a node to its device; ApplyTreeOrderToData
                // renumbers it after a reorder.
                nodeStage.Name = i.ToString();
                advTree.Nodes.Add(nodeStage);

                TreeNode nodeSerialNumber = getNode("Serial No.", lmDevice.SerialNumber);
                TreeNode nodeProductNumber = getNode("Product No.", lmDevice.ProductCode);
                TreeNode nodeVersionNumber = getNode("Version No.", lmDevice.VersionNumber);

                nodeStage.Nodes.Add(nodeSerialNumber);
                nodeStage.Nodes.Add(nodeProductNumber);
                nodeStage.Nodes.Add(nodeVersionNumber);

                // A device without a batch configuration shows an empty ID name.
                string name = lmDevice.BatchConfiguration != null ? lmDevice.BatchConfiguration.getOperatorName() : "";
                TreeNode nodeIdName = new TreeNode("ID Name : " + name);
                nodeStage.Nodes.Add(nodeIdName);
            }

            // Expanding happens before the tree is added, so the handle may not exist yet and the
            // call below may return early.
            advTree.ExpandAll();
            Controls.Add(advTree);

            // expand-dan sonra child checkbox-ları bir daha təmizlə
            HideChildCheckBoxes();
        }

        private TreeNode getNode(string sType, string sValue)
        {
            TreeNode Node = new TreeNode(sType + " : " + sValue);
            return Node;
        }

        /// <summary>
        /// Expects the TextBox Name to be a device index, and int.Parse throws otherwise. Trailing
        /// spaces are trimmed before the name is written to both the device and the file-level
        /// operatorName, then the table captions are refreshed.
        /// </summary>
        private void txtBoxID_TextChanged(Object obj, EventArgs args)
        {
            TextBox txtBox = (TextBox)obj;
            int lmDeviceIndex = int.Parse(txtBox.Name);
            string strIDName = txtBox.Text;
            objLittleMasterFileData.getLMDevices()[lmDeviceIndex].BatchConfiguration.setOperatorName(strIDName.TrimEnd(' '));
            objLittleMasterFileData.operatorName = strIDName.TrimEnd(' ');
            this.lmView.updateCaptionOfDataTables();
        }

        /// <summary>
        /// Applies the same last-enabled-device rule as advTree_AfterCheck, for an AdvTree node.
        /// </summary>
        private void nodeStage_NodeClick(Object obj, EventArgs args)
        {
            DevComponents.AdvTree.Node nodeStage = (DevComponents.AdvTree.Node)obj;
            int lmDeviceIndex = int.Parse(nodeStage.Name);
            bool enable = nodeStage.Checked;
            if (objLittleMasterFileData.getEnableLMDevices().Count == 1 && !enable)
            {
                MyMessageBox.ShowBox("At least one device selection required for tabular data.", "Device Select", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                nodeStage.Checked = true;
            }
            else
                objLittleMasterFileData.getLMDevices()[lmDeviceIndex].Enable = enable;
        }

        private void advTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (suppressAfterCheck) return;

            // Header-level device node? (parent == null)
            if (e.Node == null || e.Node.Parent != null) return;

            int lmDeviceIndex;
            if (!int.TryParse(e.Node.Name, out lmDeviceIndex)) return;

            bool enable = e.Node.Checked;

            // Enable has not been cleared yet, so a count of 1 means this is the last enabled
            // device. With two enabled, unchecking one disables it; unchecking the other then
            // shows the message and re-checks it.
            if (!enable && objLittleMasterFileData.getEnableLMDevices().Count == 1)
            {
                MyMessageBox.ShowBox(
                    "At least one device selection required for tabular data.",
                    "Device Select",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information);

                // Re-checking raises AfterCheck again, and the flag makes that call return at
                // once.
                suppressAfterCheck = true;
                e.Node.Checked = true;
                suppressAfterCheck = false;
            }
            else
            {
                objLittleMasterFileData.getLMDevices()[lmDeviceIndex].Enable = enable;
            }
        }

        // ================== Drag & Drop event handler-ləri ==================

        private void advTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only device roots can be dragged.
            if (e.Item is not TreeNode node) return;
            if (node.Parent != null) return;                 // yalnız device node sürüşdür

            advTree.DoDragDrop(node, DragDropEffects.Move);
        }

        private void advTree_DragEnter(object sender, DragEventArgs e)
        {
            // Any data is accepted here; advTree_DragDrop rejects anything that is not a root
            // TreeNode.
            e.Effect = DragDropEffects.Move;
        }

        private void advTree_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            // Drag coordinates are in screen space and must be converted before hit-testing.
            Point clientPos = advTree.PointToClient(new Point(e.X, e.Y));
            TreeNode target = advTree.GetNodeAt(clientPos);
            while (target != null && target.Parent != null)
                target = target.Parent;                       // target həmişə root olsun
            if (target != null)
                advTree.SelectedNode = target;
        }

        private void advTree_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (dragged == null || dragged.Parent != null) return;

            Point clientPos = advTree.PointToClient(new Point(e.X, e.Y));
            TreeNode target = advTree.GetNodeAt(clientPos);

            TreeNode targetRoot = target;
            while (targetRoot != null && targetRoot.Parent != null)
                targetRoot = targetRoot.Parent;

            // Dropping a node onto itself or its own detail lines changes nothing.
            if (targetRoot == dragged) return;                // özünə atılma

            int newIndex;
            if (targetRoot == null)
            {
                // Dropping on empty space below the nodes moves the device to the end.
                newIndex = advTree.Nodes.Count;
            }
            else
            {
                // The upper half of the target row inserts before it, and the lower half inserts
                // after it.
                bool after = clientPos.Y > targetRoot.Bounds.Top + targetRoot.Bounds.Height / 2;
                newIndex = advTree.Nodes.IndexOf(targetRoot) + (after ? 1 : 0);
            }

            int oldIndex = advTree.Nodes.IndexOf(dragged);
            // Removing the dragged node first shifts later indices down. For example, with 4
            // roots, dragging root 0 to after root 2 gives newIndex 3, which becomes 2. The node
            // then lands after the former root 2.
            if (oldIndex >= 0 && oldIndex < newIndex)
                newIndex--;

            advTree.BeginUpdate();
            advTree.Nodes.Remove(dragged);
            // Clamped to the node count after removal.
            if (newIndex < 0) newIndex = 0;
            if (newIndex > advTree.Nodes.Count) newIndex = advTree.Nodes.Count;
            advTree.Nodes.Insert(newIndex, dragged);
            advTree.EndUpdate();

            ApplyTreeOrderToData();
        }

        /// <summary>
        /// Treeview-dəki node-ların yeni sırasını LittleMasterFileData.LMDevices-ə
        /// yazır, sonra grafiklərin yenidən çəkilməsi üçün
        /// initDataTables + loadDataTables + showBatchData çağırır.
        /// </summary>
        private void ApplyTreeOrderToData()
        {
            // The node Names still hold the old indices, so reading devices[oldIdx] in the new
            // tree order builds the reordered list.
            var devices = objLittleMasterFileData.getLMDevices();
            var reordered = new List<LMDevice>();

            foreach (TreeNode node in advTree.Nodes)
            {
                int oldIdx;
                if (int.TryParse(node.Name, out oldIdx) && oldIdx >= 0 && oldIdx < devices.Count)
                {
                    reordered.Add(devices[oldIdx]);
                }
            }

            // If any name fails to map, the data and names are left unchanged.
            if (reordered.Count != devices.Count)
                return;                                      // safety

            objLittleMasterFileData.setLMDevices(reordered);

            // Sonra node Name-lərini yeni indeksə düzəlt ki, checkbox / dataTables mapping qalsın
            for (int i = 0; i < advTree.Nodes.Count; i++)
                advTree.Nodes[i].Name = i.ToString();

            advTree.ExpandAll();
            HideChildCheckBoxes();   // drag-dan sonra ExpandAll yenidən child check-lərini göstərə bilər

            // Tables are rebuilt only when some device is enabled, the same condition
            // btnUpdate_Click checks.
            if (objLittleMasterFileData.getEnableLMDevices().Count > 0)
            {
                lmView.initDataTables(objLittleMasterFileData);
                lmView.loadDataTables();
                lmView.showBatchData(true);
            }
        }

        // ================== bitən Drag & Drop handler-ləri ==================

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // No tables are built with zero enabled devices; a message is shown instead.
            if (objLittleMasterFileData.getEnableLMDevices().Count == 0)
            {
                MyMessageBox.ShowBox("At least one device selection required for tabular data.", "Update Data", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                return;
            }
            lmView.initDataTables(objLittleMasterFileData);
            lmView.loadDataTables();
            lmView.showBatchData(true);
        }

        private void chkAllDevice_Clicked(object sender, EventArgs e)
        {
            // Sets every root and its device's Enable directly, with the check handler suppressed.
            // This means the last-device rule is not applied here, so unchecking Select All can
            // leave all devices disabled.
            suppressAfterCheck = true;
            foreach (TreeNode treeNode in advTree.Nodes)
            {
                treeNode.Checked = chkAllDevice.Checked;
                // Relies on the numeric Names set in the constructor and by ApplyTreeOrderToData.
                int lmDeviceIndex = int.Parse(treeNode.Name);
                objLittleMasterFileData.getLMDevices()[lmDeviceIndex].Enable = chkAllDevice.Checked;
            }
            suppressAfterCheck = false;
        }

    }
}
