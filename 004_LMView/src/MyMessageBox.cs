/*
 * Builds a small fixed dialog in code. An icon and a wrapped text label sit on the first row of a
 * two-column layout, and a right-aligned button strip spans the second row. The private
 * constructor makes the bare box. ShowBox adds the buttons for the chosen set, shows the box
 * modally and disposes it when it returns. ShowMessage shows it without buttons and leaves closing
 * and disposing to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// The program's message box. ShowBox shows a modal box and returns the button pressed;
    /// ShowMessage shows a box without buttons and returns it at once, for the caller to close
    /// when its work is done. StopBatch offers Stop Batch (Abort), Stop &amp; Download Batch
    /// (Retry) and Cancel.
    /// </summary>
    public class MyMessageBox : Form
    {
        public enum MyMessageButtons { OK, OKCancel, YesNo, YesNoCancel, StopBatch }
        public enum MyMessageIcon { Error, Information, Question, Warning }

        /// <summary>
        /// Filled only by addButton, so a box from ShowMessage has no buttons.
        /// </summary>
        private FlowLayoutPanel buttonPanel;

        private MyMessageBox(string text, string caption, Icon icon)
        {
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // With GrowAndShrink the form sizes itself to the layout, so long text makes the box
            // taller but not wider than the label limit.
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 2;
            layout.Padding = new Padding(10);

            PictureBox iconBox = new PictureBox();
            iconBox.Size = new Size(32, 32);
            // A null icon leaves the picture box empty.
            iconBox.Image = icon == null ? null : icon.ToBitmap();
            layout.Controls.Add(iconBox, 0, 0);

            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            // A width of 500 with height 0 wraps the text at 500 pixels and lets the height grow
            // without limit.
            label.MaximumSize = new Size(500, 0);
            label.Margin = new Padding(10, 8, 10, 10);
            layout.Controls.Add(label, 1, 0);

            buttonPanel = new FlowLayoutPanel();
            buttonPanel.AutoSize = true;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Dock = DockStyle.Fill;
            layout.Controls.Add(buttonPanel, 0, 1);
            layout.SetColumnSpan(buttonPanel, 2);

            this.Controls.Add(layout);
        }

        private void addButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            // A button with a DialogResult closes the modal box, and ShowDialog returns that
            // value.
            button.DialogResult = result;
            // RightToLeft flow: add in reverse so the buttons read left to right.
            buttonPanel.Controls.Add(button);
            buttonPanel.Controls.SetChildIndex(button, 0);
            // Enter presses the first button added, which is OK, Yes or Stop Batch.
            if (this.AcceptButton == null)
                this.AcceptButton = button;
            // Escape goes to the last Cancel or No button, or to the first button when there is
            // neither. For OK alone, Escape returns OK; for YesNo it starts on Yes and then moves
            // to No.
            if (result == DialogResult.Cancel || result == DialogResult.No || buttonPanel.Controls.Count == 1)
                this.CancelButton = button;
        }

        public static DialogResult ShowBox(string text, string caption, MyMessageButtons buttons, MyMessageIcon icon)
        {
            using (MyMessageBox box = new MyMessageBox(text, caption, getIcon(icon)))
            {
                switch (buttons)
                {
                    case MyMessageButtons.OKCancel:
                        box.addButton("OK", DialogResult.OK);
                        box.addButton("Cancel", DialogResult.Cancel);
                        break;
                    case MyMessageButtons.YesNo:
                        box.addButton("Yes", DialogResult.Yes);
                        box.addButton("No", DialogResult.No);
                        break;
                    case MyMessageButtons.YesNoCancel:
                        box.addButton("Yes", DialogResult.Yes);
                        box.addButton("No", DialogResult.No);
                        box.addButton("Cancel", DialogResult.Cancel);
                        break;
                    case MyMessageButtons.StopBatch:
                        box.addButton("Stop Batch", DialogResult.Abort);
                        // "&&" shows as a single & in the button text, since a single & would mark
                        // a mnemonic.
                        box.addButton("Stop && Download Batch", DialogResult.Retry);
                        box.addButton("Cancel", DialogResult.Cancel);
                        break;
                    default:
                        box.addButton("OK", DialogResult.OK);
                        break;
                }
                // ShowDialog blocks until a button or Escape closes the box.
                return box.ShowDialog();
            }
        }

        public static MyMessageBox ShowMessage(string text, string caption)
        {
            MyMessageBox box = new MyMessageBox(text, caption, SystemIcons.Information);
            // Show returns at once, so Refresh paints the box now, before the caller goes on with
            // its work.
            box.Show();
            box.Refresh();
            return box;
        }

        /// <summary>
        /// Information is used for any value other than the three listed cases.
        /// </summary>
        private static Icon getIcon(MyMessageIcon icon)
        {
            switch (icon)
            {
                case MyMessageIcon.Error:
                    return SystemIcons.Error;
                case MyMessageIcon.Question:
                    return SystemIcons.Question;
                case MyMessageIcon.Warning:
                    return SystemIcons.Warning;
                default:
                    return SystemIcons.Information;
            }
        }
    }
}
