/*
 * Declares a delegate type that takes a SplitContainer, within the LMView form.
 */
using System.Windows.Forms;

namespace LMView
{
    public partial class LMView : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        private delegate void AddINContainer(SplitContainer sc);
    }
}
