/*
 * Borderless, top-most start-up window showing the program name, version and a loading line; it
 * only builds these labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Start-up screen shown by LMView on its own thread while the main window is built.
    /// </summary>
    public class Splash : Form
    {
        private Label titleLabel;
        private Label versionLabel;
        private Label loadingLabel;

        public Splash()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.versionLabel = new Label();
            this.loadingLabel = new Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold);
            this.titleLabel.ForeColor = Color.White;
            this.titleLabel.Location = new Point(0, 60);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(450, 45);
            this.titleLabel.Text = "LMView";
            this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // versionLabel
            // 
            this.versionLabel.ForeColor = Color.White;
            this.versionLabel.Location = new Point(0, 110);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new Size(450, 20);
            this.versionLabel.Text = "LittleMaster data logger software, version " + Application.ProductVersion;
            this.versionLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // loadingLabel
            // 
            this.loadingLabel.ForeColor = Color.White;
            this.loadingLabel.Location = new Point(0, 200);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Size = new Size(450, 20);
            this.loadingLabel.Text = "Loading...";
            this.loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Splash
            // 
            this.BackColor = Color.SteelBlue;
            this.ClientSize = new Size(450, 250);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.loadingLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LMView";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
