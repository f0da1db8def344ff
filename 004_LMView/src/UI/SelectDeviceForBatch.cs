/*
 * Lists the given devices and preselects the first; the selection handler keeps OK enabled only
 * while a device is selected. OK and a double click both run btnOK_Click, which stores the device
 * in SelectedDevice and closes with OK. Cancel leaves SelectedDevice null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LMView.UI
{
    /// <summary>
    /// Picks the next device of a multi-device batch setup from the devices still to configure.
    /// OK is possible only with a device chosen; a double click picks it too.
    /// </summary>
    public class SelectDeviceForBatch : Form
    {
        private ListBox lstDevices;
        private Button btnOK;
        private Button btnCancel;

        public ConnectedDeviceInfo SelectedDevice { get; private set; }

        public SelectDeviceForBatch(List<ConnectedDeviceInfo> devices)
        {
            InitializeComponent();
            foreach (ConnectedDeviceInfo device in devices)
                lstDevices.Items.Add(device);
            // Setting SelectedIndex raises SelectedIndexChanged, and that is what enables OK; with
            // an empty list OK stays disabled as InitializeComponent left it.
            if (lstDevices.Items.Count > 0)
                lstDevices.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Needed because a double click reaches this handler directly, so the enabled state of
            // OK does not guard it.
            if (lstDevices.SelectedItem == null)
                return;
            SelectedDevice = (ConnectedDeviceInfo)lstDevices.SelectedItem;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lstDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lstDevices.SelectedItem != null;
        }

        private void InitializeComponent()
        {
            this.lstDevices = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lstDevices
            // 
            this.lstDevices.Location = new Point(12, 12);
            this.lstDevices.Name = "lstDevices";
            this.lstDevices.Size = new Size(460, 160);
            this.lstDevices.SelectedIndexChanged += new EventHandler(this.lstDevices_SelectedIndexChanged);
            this.lstDevices.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(292, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 26);
            this.btnOK.Text = "Configure";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(387, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 26);
            this.btnCancel.Text = "Cancel";
            // 
            // SelectDeviceForBatch
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 222);
            this.Controls.Add(this.lstDevices);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SelectDeviceForBatch";
            this.Text = "Select Next Device";
            this.ResumeLayout(false);
        }
    }
}
