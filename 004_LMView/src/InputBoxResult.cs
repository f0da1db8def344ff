using System.Windows.Forms;

namespace LMView
{
    /// <summary>
    /// What InputBox.Show returns: the button pressed and the text entered.
    /// </summary>
    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public string Text;
    }
}
