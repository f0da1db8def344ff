/*
 * Shows a small dialog that asks for an activation energy and hands it to the owning LMView form
 * for mean kinetic temperature display. On load the text box is filled with the current
 * activationEnergy value. On Calculate the input is checked as numeric, parsed, and passed to
 * lmDisp.showMKTdata, and then the dialog closes. The owning form must be given to the constructor
 * because the click handler calls back into it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    public class MKTCalculation : Form
    {
        private LMView lmDisp;
        /// <summary>
        /// Default shown in the text box on load; replaced by the parsed input on each successful
        /// Calculate.
        /// </summary>
        private double activationEnergy = 83.144;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox textBoxInputActEnergy;
        private Button btnCalcMKT;

        public MKTCalculation(LMView lmdisp)
        {
            InitializeComponent();
            this.lmDisp = lmdisp;
        }

        private void btnCalcMKT_Click(object sender, EventArgs e)
        {
            if (!Constants.IsNumeric(textBoxInputActEnergy.Text))
            {
                // Test if input field is numeric
                MyMessageBox.ShowBox("Activation Energy value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                // Leaves the dialog open so the user can correct the value.
                return;
            }
            //calculate MKT:
            activationEnergy = double.Parse(textBoxInputActEnergy.Text);
            
            // The owner is called before Close, so the dialog is still open while the owner
            // handles the data.
            lmDisp.showMKTdata(activationEnergy);
            this.Close();
        }
        private void MKTCalculation_Load(object sender, EventArgs e)
        {
            // Uses the default culture's number format, the same one double.Parse reads back on
            // Calculate.
            textBoxInputActEnergy.Text = activationEnergy.ToString();
        }

        #region Windows Form Designer generated code

        /*
         ********************************************************
         * Dispose                                                     *
         * Clean up any resources being used.                    *
         * INPUT : The isDisposing property of the component.    *
         * OUTPUT: None                                          *
         * NOTES : If isDisposing is true the components in      *
         *         this.components will be called Dispose.       *
         ********************************************************
         */
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /*
         ********************************************************
         * InitializeComponent                                  *
         * This function initializes all the components used    *
         * on this screen.                                       *
         * INPUT : None.                                         *
         * OUTPUT: None.                                         *
         ********************************************************
         */
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MKTCalculation));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxInputActEnergy = new System.Windows.Forms.TextBox();
            this.btnCalcMKT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(24, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Input Activation Energy :";
            // 
            // textBoxInputActEnergy
            // 
            this.textBoxInputActEnergy.Location = new System.Drawing.Point(253, 15);
            this.textBoxInputActEnergy.Name = "textBoxInputActEnergy";
            this.textBoxInputActEnergy.Size = new System.Drawing.Size(100, 20);
            this.textBoxInputActEnergy.TabIndex = 2;
            // 
            // btnCalcMKT
            // 
            this.btnCalcMKT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalcMKT.Location = new System.Drawing.Point(253, 55);
            this.btnCalcMKT.Name = "btnCalcMKT";
            this.btnCalcMKT.Size = new System.Drawing.Size(100, 23);
            this.btnCalcMKT.TabIndex = 8;
            this.btnCalcMKT.Text = "Calculate";
            this.btnCalcMKT.UseVisualStyleBackColor = true;
            this.btnCalcMKT.Click += new System.EventHandler(this.btnCalcMKT_Click);
            // 
            // MKTCalculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 94);
            this.Controls.Add(this.btnCalcMKT);
            this.Controls.Add(this.textBoxInputActEnergy);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MKTCalculation";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Mean Kinetic Temperature Calculation";
            this.Load += new System.EventHandler(this.MKTCalculation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
