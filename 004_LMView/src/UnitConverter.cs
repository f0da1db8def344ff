/*
 * A click on Convert checks the typed text and turns it into Celsius from the unit picked in the
 * combo box. All three result labels are then filled from that one Celsius value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Convert Units dialog: a temperature typed in one unit is shown in °C, °F and K, converted
    /// through Constants.ConvertToUnit from Celsius.
    /// </summary>
    public class UnitConverter : Form
    {
        private Label valueLabel;
        private TextBox valueTextBox;
        private ComboBox unitCombo;
        private Button btnConvert;
        private Label celsiusLabel;
        private Label fahrenheitLabel;
        private Label kelvinLabel;

        public UnitConverter()
        {
            InitializeComponent();
            // The order matters: btnConvert_Click reads index 1 as °F and index 2 as K.
            unitCombo.Items.AddRange(new object[] { "°C", "°F", "K" });
            unitCombo.SelectedIndex = 0;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            if (!Constants.IsNumeric(valueTextBox.Text))
            {
                MyMessageBox.ShowBox("Value must be numeric.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            double value = double.Parse(valueTextBox.Text);
            double celsius;
            switch (unitCombo.SelectedIndex)
            {
                // For example, 212 °F gives (212 - 32) / 1.8 = 100 °C, and 300 K gives 26.85 °C.
                // Index 0, or any other index, takes the value as Celsius.
                case 1: celsius = (value - 32) / 1.8; break;
                case 2: celsius = value - 273.15; break;
                default: celsius = value; break;
            }
            // Celsius is the only input, with 0 as the second argument, so the three labels always
            // agree with each other.
            celsiusLabel.Text = Constants.ConvertToUnit(celsius, 0, Constants.enumDataUnit.Temp_C) + " °C";
            fahrenheitLabel.Text = Constants.ConvertToUnit(celsius, 0, Constants.enumDataUnit.Temp_F) + " °F";
            kelvinLabel.Text = Constants.ConvertToUnit(celsius, 0, Constants.enumDataUnit.Temp_K) + " K";
        }

        private void InitializeComponent()
        {
            this.valueLabel = new Label();
            this.valueTextBox = new TextBox();
            this.unitCombo = new ComboBox();
            this.btnConvert = new Button();
            this.celsiusLabel = new Label();
            this.fahrenheitLabel = new Label();
            this.kelvinLabel = new Label();
            this.SuspendLayout();
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new Point(20, 23);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Text = "Temperature :";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new Point(110, 20);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new Size(90, 20);
            this.valueTextBox.TabIndex = 0;
            // 
            // unitCombo
            // 
            this.unitCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.unitCombo.Location = new Point(210, 20);
            this.unitCombo.Name = "unitCombo";
            this.unitCombo.Size = new Size(60, 21);
            this.unitCombo.TabIndex = 1;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new Point(280, 18);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new Size(75, 23);
            this.btnConvert.TabIndex = 2;
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
            // 
            // result labels
            // 
            this.celsiusLabel.Location = new Point(110, 55);
            this.celsiusLabel.Name = "celsiusLabel";
            this.celsiusLabel.Size = new Size(200, 20);
            this.fahrenheitLabel.Location = new Point(110, 80);
            this.fahrenheitLabel.Name = "fahrenheitLabel";
            this.fahrenheitLabel.Size = new Size(200, 20);
            this.kelvinLabel.Location = new Point(110, 105);
            this.kelvinLabel.Name = "kelvinLabel";
            this.kelvinLabel.Size = new Size(200, 20);
            // 
            // UnitConverter
            // 
            this.AcceptButton = this.btnConvert;
            this.ClientSize = new Size(375, 140);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.unitCombo);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.celsiusLabel);
            this.Controls.Add(this.fahrenheitLabel);
            this.Controls.Add(this.kelvinLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitConverter";
            this.Text = "Unit Converter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
