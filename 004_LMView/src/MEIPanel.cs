/*
 * Builds a panel that shows a device's product code, serial number and version as three caption
 * and value label pairs. The constructor sizes the panel from the given split container, places
 * the labels at fixed coordinates, styles them, and adds them to the panel. It then fills the
 * values through setLittleMasterScreen. Values come from the device object only when not offline;
 * otherwise each value shows a dash.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    public class MEIPanel : Panel
    {
        private SplitContainer splitMEI;
        private bool offline;
        Label serialNumberLabel = new Label();
        Label serialNumberValLabel = new Label();
        Label productCodeLabel = new Label();
        Label productCodeValLabel = new Label();
        Label versionLabel = new Label();
        Label versionValLabel = new Label();
        Font labelFont = new Font("Comic Sans MS", 18, FontStyle.Regular);
        /// <summary>
        /// Stays null unless the constructor is given a device; with offline set, a null device is
        /// never read.
        /// </summary>
        LittleMasterDevice LMDevice = null;

        public MEIPanel(SplitContainer sc, LittleMasterDevice LMDevice, bool offline)
        {
            splitMEI = sc;
            this.LMDevice = LMDevice;
            this.offline = offline;

            int privateWidth = 200;
            labelFont = new Font("Comic Sans MS", 12, FontStyle.Regular);
            int privateHeight = 30;
            // The panel takes half the container's width and 89% of its height, e.g. an 800 by 600
            // container gives a 400 by 534 panel.
            this.SetBounds(0, 0, sc.Width / 2, sc.Height * 89 / 100);

            productCodeLabel.SetBounds(10, 50, 130, privateHeight);
            // Value labels start at x 160 and are 200 * 175 / 100 = 350 pixels wide; rows sit 50
            // pixels apart from y 50.
            productCodeValLabel.SetBounds(160, 50, privateWidth * 175 / 100, privateHeight);

            serialNumberLabel.SetBounds(10, 100, 130, privateHeight);
            serialNumberValLabel.SetBounds(160, 100, privateWidth * 175 / 100, privateHeight);

            versionLabel.SetBounds(10, 150, 130, privateHeight);
            versionValLabel.SetBounds(160, 150, privateWidth * 175 / 100, privateHeight);

            serialNumberLabel.Text = "Serial No.     :";
            serialNumberLabel.Font = labelFont;
            serialNumberValLabel.Font = labelFont;
            serialNumberValLabel.ForeColor = System.Drawing.Color.Blue;

            productCodeLabel.Text = "Product Code :";
            productCodeLabel.Font = labelFont;
            productCodeValLabel.Font = labelFont;
            productCodeValLabel.ForeColor = System.Drawing.Color.Blue;

            versionLabel.Text = "Version         :";
            versionLabel.Font = labelFont;
            versionValLabel.Font = labelFont;
            versionValLabel.ForeColor = System.Drawing.Color.Blue;

            this.Controls.Add(serialNumberLabel);
            this.Controls.Add(productCodeLabel);
            this.Controls.Add(versionLabel);

            this.Controls.Add(serialNumberValLabel);
            this.Controls.Add(productCodeValLabel);
            this.Controls.Add(versionValLabel);

            // Runs after all labels are added, so the values appear as soon as the panel is shown.
            setLittleMasterScreen();
        }
        /// <summary>
        /// Public so the values can be refreshed later; the offline flag set in the constructor
        /// decides whether the device is queried.
        /// </summary>
        public void setLittleMasterScreen( )
        {
            if (!offline)
            {
                serialNumberValLabel.Text = LMDevice.getSerialNumber();
                productCodeValLabel.Text = LMDevice.getProductCode();
                versionValLabel.Text = LMDevice.getVersion();
            }
            else
            {
                serialNumberValLabel.Text = "-";
                productCodeValLabel.Text = "-";
                versionValLabel.Text = "-";
            }
        }
    }
}
