/*
 * Shows a modal prompt with one prefilled text line and returns the button used together with the
 * final text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// Modal prompt for one line of text, prefilled with a default value.
    /// </summary>
    public class InputBox
    {
        /// <summary>
        /// A new form is built on each call, and the using block disposes of it. The text is read
        /// after ShowDialog returns but before disposal. Enter acts as OK and Esc as Cancel. Text
        /// is returned whatever the ReturnCode, so callers must check ReturnCode before they use
        /// it.
        /// </summary>
        public static InputBoxResult Show(string prompt, string title, string defaultValue)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new Size(360, 100);

                Label label = new Label();
                label.Text = prompt;
                label.AutoSize = true;
                label.Location = new Point(12, 12);

                TextBox textBox = new TextBox();
                textBox.Text = defaultValue;
                textBox.Location = new Point(12, 36);
                textBox.Width = 336;

                Button btnOk = new Button();
                btnOk.Text = "OK";
                btnOk.DialogResult = DialogResult.OK;
                btnOk.Location = new Point(192, 66);

                Button btnCancel = new Button();
                btnCancel.Text = "Cancel";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(273, 66);

                form.Controls.AddRange(new Control[] { label, textBox, btnOk, btnCancel });
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;

                InputBoxResult result = new InputBoxResult();
                // Closing the window from its title bar gives Cancel, as the standard modal
                // behaviour of WinForms does.
                result.ReturnCode = form.ShowDialog();
                result.Text = textBox.Text;
                return result;
            }
        }
    }
}
