namespace LMView
{
    partial class RampTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RampTest));
            this.groupBoxLMDispo = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDownloadData = new System.Windows.Forms.Button();
            this.btnRampTestStart = new System.Windows.Forms.Button();
            this.groupBoxLMDispo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLMDispo
            // 
            this.groupBoxLMDispo.Controls.Add(this.label1);
            this.groupBoxLMDispo.Controls.Add(this.btnDownloadData);
            this.groupBoxLMDispo.Controls.Add(this.btnRampTestStart);
            this.groupBoxLMDispo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxLMDispo.Location = new System.Drawing.Point(12, 12);
            this.groupBoxLMDispo.Name = "groupBoxLMDispo";
            this.groupBoxLMDispo.Size = new System.Drawing.Size(268, 135);
            this.groupBoxLMDispo.TabIndex = 0;
            this.groupBoxLMDispo.TabStop = false;
            this.groupBoxLMDispo.Text = "LMDispo";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "PCB ID NO :";
            // 
            // btnDownloadData
            // 
            this.btnDownloadData.Location = new System.Drawing.Point(32, 88);
            this.btnDownloadData.Name = "btnDownloadData";
            this.btnDownloadData.Size = new System.Drawing.Size(201, 23);
            this.btnDownloadData.TabIndex = 2;
            this.btnDownloadData.Text = "Download Data";
            this.btnDownloadData.UseVisualStyleBackColor = true;
            this.btnDownloadData.Click += new System.EventHandler(this.btnDownloadData_Click);
            // 
            // btnRampTestStart
            // 
            this.btnRampTestStart.Location = new System.Drawing.Point(32, 28);
            this.btnRampTestStart.Name = "btnRampTestStart";
            this.btnRampTestStart.Size = new System.Drawing.Size(201, 23);
            this.btnRampTestStart.TabIndex = 1;
            this.btnRampTestStart.Text = "Ramp Test Start";
            this.btnRampTestStart.UseVisualStyleBackColor = true;
            this.btnRampTestStart.Click += new System.EventHandler(this.btnRampTestStart_Click);
            // 
            // RampTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 173);
            this.Controls.Add(this.groupBoxLMDispo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RampTest";
            this.Text = "RampTest";
            this.Load += new System.EventHandler(this.RampTest_Load);
            this.groupBoxLMDispo.ResumeLayout(false);
            this.groupBoxLMDispo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxLMDispo;
        private System.Windows.Forms.Button btnRampTestStart;
        private System.Windows.Forms.Button btnDownloadData;
        private System.Windows.Forms.Label label1;
    }
}
