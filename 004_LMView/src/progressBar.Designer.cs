namespace LMView {
    public class progressBar : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(550, 245);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "progressBar";
            this.Text = "Progress...";
            this.TransparencyKey = System.Drawing.Color.White;
            this.Load += new System.EventHandler(this.progressBar_Load);
            this.ResumeLayout(false);

        }


        public System.Windows.Forms.Label progressLabel;

        public Framework.Controls.XpProgressBar downloadProgressBar;

        int pos = 1;

        public System.Windows.Forms.ProgressBar connProgressBar;

        private Framework.Controls.XpProgressBar prog1;
        private Framework.Controls.XpProgressBar xpProgressBar1;

        public progressBar(string progBar) {
            InitializeComponent();

            progressLabel = new System.Windows.Forms.Label();
            downloadProgressBar = new Framework.Controls.XpProgressBar();
            connProgressBar = new System.Windows.Forms.ProgressBar();

            this.SuspendLayout();

            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progressLabel.Location = new System.Drawing.Point(0, 1);
            this.progressLabel.Name = "label1";
            this.progressLabel.Size = new System.Drawing.Size(300, 16);
            this.progressLabel.TabIndex = 0;
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressLabel.Text = "label1";


            if (progBar == "Download") {
                //
                //Download Progress bar
                //
                this.downloadProgressBar.ColorBackGround = System.Drawing.Color.White;
                this.downloadProgressBar.ColorBarBorder = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(240)))), ((int)(((byte)(170)))));
                this.downloadProgressBar.ColorBarCenter = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(150)))), ((int)(((byte)(10)))));
                this.downloadProgressBar.ColorText = System.Drawing.Color.Black;
                this.downloadProgressBar.Font = new System.Drawing.Font("Tahoma", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.downloadProgressBar.GradientStyle = Framework.Controls.GradientMode.Vertical;
                this.downloadProgressBar.Location = new System.Drawing.Point(0, 18);
                this.downloadProgressBar.Name = "prog1";
                this.downloadProgressBar.Position = 0;
                this.downloadProgressBar.PositionMax = 100;
                this.downloadProgressBar.PositionMin = 0;
                this.downloadProgressBar.Size = new System.Drawing.Size(295, 30);
                this.downloadProgressBar.TabIndex = 5;
                this.downloadProgressBar.Text = "0 %";
                this.Controls.Add(this.downloadProgressBar);
            }
            if (progBar == "Connection") {
                //
                //Connection Progress bar
                //                
                this.connProgressBar.Location = new System.Drawing.Point(0, 18);
                this.connProgressBar.Name = "progressBar1";
                this.connProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                this.connProgressBar.Size = new System.Drawing.Size(295, 30);
                this.connProgressBar.TabIndex = 0;
                this.Controls.Add(this.connProgressBar);
            }

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 55);
            this.Controls.Add(this.progressLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Progress";
            this.Text = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void progressBar_Load(object sender, System.EventArgs e) {
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
