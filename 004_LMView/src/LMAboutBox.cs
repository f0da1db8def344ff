using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// About box of the Help menu: product, version and copyright of the running assembly.
    /// </summary>
    public class LMAboutBox : Form
    {
        private Label productLabel;
        private Label versionLabel;
        private Label copyrightLabel;
        private TextBox descriptionTextBox;
        private Button okButton;

        public LMAboutBox()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName name = assembly.GetName();
            this.Text = "About " + name.Name;
            this.productLabel.Text = name.Name;
            this.versionLabel.Text = "Version " + name.Version;
            object[] copyright = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            this.copyrightLabel.Text = copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : "";
            this.descriptionTextBox.Text = "Software for LittleMaster temperature and humidity data loggers: "
                + "batch setup, download, tables, graphs and reports, with an audit trail.";
        }

        /// <summary>
        /// okButton's DialogResult of OK closes a modal ShowDialog, and as AcceptButton it also
        /// answers Enter.
        /// </summary>
        private void InitializeComponent()
        {
            this.productLabel = new Label();
            this.versionLabel = new Label();
            this.copyrightLabel = new Label();
            this.descriptionTextBox = new TextBox();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.productLabel.Location = new Point(12, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new Size(360, 24);
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new Point(12, 40);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(360, 20);
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Location = new Point(12, 62);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new Size(360, 20);
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new Point(12, 88);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.Size = new Size(360, 70);
            this.descriptionTextBox.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(297, 168);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "&OK";
            // 
            // LMAboutBox
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(384, 203);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LMAboutBox";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
