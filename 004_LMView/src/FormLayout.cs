/*
 * Creates one control at a time at a given position, adds it to the parent's Controls and returns
 * it so the dialog can keep it in a field. SetDialog then fixes the form's size and border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Control placement for the code-built dialogs: each control at a fixed position.
    /// </summary>
    internal static class FormLayout
    {
        public static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Shifted down 3 px so that a label placed at the same y as a text box or button lines
            // up with its text; for example, y = 190 is drawn at 193.
            label.Location = new Point(x, y + 3);
            label.Text = text;
            parent.Controls.Add(label);
            return label;
        }

        public static TextBox AddTextBox(Control parent, string name, int x, int y, int width)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(width, 20);
            parent.Controls.Add(textBox);
            return textBox;
        }

        public static Button AddButton(Control parent, string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(x, y);
            // Every button is 130 x 26, so buttons placed 140 px apart, as in Day7Test, leave a 10
            // px gap.
            button.Size = new Size(130, 26);
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        public static CheckBox AddCheckBox(Control parent, string name, string text, int x, int y)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.AutoSize = true;
            checkBox.Location = new Point(x, y);
            checkBox.Text = text;
            parent.Controls.Add(checkBox);
            return checkBox;
        }

        /// <summary>
        /// A fixed-size dialog of the given client size.
        /// </summary>
        public static void SetDialog(Form form, string name, string text, int width, int height)
        {
            // ClientSize sets the inner area, so the border and title bar come on top of width and
            // height. FixedDialog, with no maximize or minimize box, keeps that size.
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = name;
            form.Text = text;
        }
    }
}
