/*
 * Runs the app through WindowsFormsApplicationBase as a single instance and creates LMView as its
 * main form. A second launch raises StartupNextInstance, whose handler here does nothing.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace LMView
{
    public class SingleInstanceController:WindowsFormsApplicationBase
    {
        private string[] args;

        public SingleInstanceController()
        {
            IsSingleInstance = true;
            StartupNextInstance += this_StartupNextInstance;
        }

        private void this_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
        }


        protected override void OnCreateMainForm()
        {
            MainForm = new LMView();
        }
    }
}
