using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono (libgdiplus, cairo) is not safe to drive from several threads at once, and
// many tests share the one MariaDB: the collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMView.Tests
{
    /// <summary>
    /// Mono's file dialog opens in the folder it last used (~/.mono/mwf_config). When that is its
    /// "Desktop://" and the machine has no desktop folder, the dialog stops on a message before the
    /// test can answer it: the tests' dialogs open in the working folder.
    /// </summary>
    internal static class MonoFileDialog
    {
        public static void OpenInWorkingFolder()
        {
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
                .GetMethod("SetValue", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", Environment.CurrentDirectory });
        }
    }
}
