using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AuditTrail;
using LMView.Tests.Model;
using Xunit;

namespace LMView.Tests.DataJobs
{
    /// <summary>Posts to the main window's thread.</summary>
    internal class WindowContext : SynchronizationContext
    {
        private readonly Control window;

        public WindowContext(Control window)
        {
            this.window = window;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            window.BeginInvoke(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            window.Invoke(d, state);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    /// <summary>
    /// The program started once through Program.Main under Xvfb, an operator allowed offline data
    /// and reports logged in, and a batch file opened from the main window: the downloads of two
    /// device stand-ins (411040, temperature and humidity, one reading a minute), merged as the
    /// multi-device download merges them. The tests drive the window's handlers on its UI thread
    /// and answer the dialogs they open.
    /// </summary>
    public class MainWindowFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "datajobs_" + Guid.NewGuid().ToString("N"));
        public readonly string LmPath, OverPath;
        /// <summary>The two devices of the batch file as it reads back.</summary>
        public readonly List<LMDevice> Devices;
        public global::LMView.LMView Window;
        private readonly Thread ui;
        private readonly CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;

        public MainWindowFixture()
        {
            MonoFileDialog.OpenInWorkingFolder();
            Directory.CreateDirectory(Dir);
            LmPath = Path.Combine(Dir, "batch.lm");
            // A written file whose first device goes over range at its third reading.
            OverPath = Path.Combine(Dir, "over.lm");
            LmFileWriter.Write(OverPath, new TestDevice { Temps = new short[] { 2500, 2600, 21845, 2700 }, Hums = new short[] { 4000, 4100, 4200, 4300 } });

            User user = UserADO.getInstance().getUser("svc_operator");
            user.setActivitys(new List<com.dalrodor.audittrail.enumActivity> { com.dalrodor.audittrail.enumActivity.DEVICE_CONNECTION,
                com.dalrodor.audittrail.enumActivity.VIEW_OFFLINE_DATA, com.dalrodor.audittrail.enumActivity.REPORT_GENERATED });
            Constants.UpdateAppSettings("SimulatedDevices", "");
            ApplicationSystem.getCurrentStatus().login(user);
            refObject.lmView = null;

            ui = new Thread(() => typeof(SingleInstanceController).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();

            try
            {
                // The download's merge is a form's method: it runs once the program has made
                // its first controls, so Mono's WinForms stays on the program's thread.
                Show();
                Devices = Download();
                Open(LmPath);
            }
            catch
            {
                // xunit does not dispose a fixture whose constructor threw: close the program here.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The batch file: each stand-in's download, merged as the multi-device download merges
        /// them; returns its devices as they read back.
        /// </summary>
        private List<LMDevice> Download()
        {
            List<System.Diagnostics.Process> standIns = new List<System.Diagnostics.Process>();
            try
            {
                List<string> files = new List<string>();
                foreach (string serial in new[] { "SIM00001", "SIM00002" })
                {
                    int port = global::LMView.Tests.Window.MainWindowTests.StartDevice(standIns, "411040", serial);
                    files.Add(Path.Combine(Dir, serial + ".lm"));
                    modbus link = new modbus("sim://127.0.0.1:" + port);
                    LittleMasterDevice device = new LittleMasterDevice(link);
                    // The device clock set 12 hours ahead: the batch has logged 13 hours by then,
                    // enough spread for the activation energy to move the MKT.
                    typeof(LittleMasterDevice).GetMethod("setDeviceRTC", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(device, new object[] { DateTime.Now.AddHours(12) });
                    device.downloadDataFromLittleMaster(files[files.Count - 1]);
                    link.closeCommPort();
                }
                typeof(UI.MultiDeviceDownloadForm).GetMethod("MergeLmFiles", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { files, LmPath });
            }
            finally
            {
                foreach (System.Diagnostics.Process standIn in standIns)
                    standIn.Kill();
            }
            return new LittleMasterFileData(LmPath).getLMDevices();
        }

        private void Show()
        {
            Wait(() =>
            {
                global::LMView.LMView window = LMViewContainer.Get();
                if (window == null || !window.IsHandleCreated)
                    return false;
                return (bool)window.Invoke((Func<bool>)(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form is Login)
                            form.DialogResult = DialogResult.OK;
                    if (!window.Visible || (bool)Field(window, "isRefreshingDeviceList"))
                        return false;
                    Window = window;
                    return true;
                }));
            }, "the main window was not shown");
        }

        /// <summary>Opens a batch file as Open Downloaded Batch does and waits for its grid.</summary>
        public void Open(string path)
        {
            System.Data.DataTable before = Window == null ? null : Run(() => Window.littleMasterTable());
            Run(() =>
            {
                // The batch loader's BackgroundWorker reports back through the UI thread's context.
                // Mono's WinForms context posts through one control made by the first message
                // loop of the process, which an earlier test may have ended: post to the window.
                SynchronizationContext.SetSynchronizationContext(new WindowContext(Window));
                Window.openDownloadedBatch(path);
            });
            // Done once the grid shows the new table: showBatchData fills it before binding it.
            Wait(() => Run(() => Window.littleMasterTable() != before && !((Control)Field(Window, "loadingPicBox")).Visible
                && Field(Window, "dataGrid") != null && ((DataGridView)Field(Window, "dataGrid")).DataSource == Window.littleMasterTable()),
                () => "the batch was not loaded; open: " + Run(() => string.Join(" | ", Application.OpenForms.Cast<Form>().Select(f => f.Text + ": " + string.Join(" ", Descendants(f).Select(c => c.Text).Take(5))))
                    + " loading=" + ((Control)Field(Window, "loadingPicBox")).Visible + " data=" + (Window.getLittleMasterFileData() == null ? "null" : Window.getLittleMasterFileData().getProductCode())
                    + " grid=" + (Window.littleMasterTable() == null ? "null" : Window.littleMasterTable().Rows.Count.ToString()) + " file=" + Field(Window, "openedLMFileName")));
        }

        public void Dispose()
        {
            if (Window != null)
                Window.BeginInvoke((Action)(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Window).ToList())
                        form.Close();
                    Window.Close();
                }));
            ui.Join(20000);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            ApplicationSystem.getCurrentStatus().setLoggedInUser(null);
            Directory.Delete(Dir, true);
        }

        public T Run<T>(Func<T> action)
        {
            return (T)Window.Invoke(action);
        }

        public void Run(Action action)
        {
            Window.Invoke(action);
        }

        /// <summary>Starts a handler that opens a modal dialog; the dialog is then answered from the test.</summary>
        public void Post(object target, string handler)
        {
            MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            Window.BeginInvoke((Action)(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { this, EventArgs.Empty })));
        }

        /// <summary>Runs a control's click handler on the UI thread.</summary>
        public void Click(object target, string handler)
        {
            MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            Run(() => method.Invoke(target, new object[] { this, EventArgs.Empty }));
        }

        /// <summary>Waits for an open form the predicate picks.</summary>
        public Form WaitForm(Func<Form, bool> pick, string what)
        {
            Form found = null;
            Wait(() => Run(() => (found = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && pick(f))) != null), what + " did not open");
            return found;
        }

        /// <summary>Closes the next message box and returns its text.</summary>
        public string CloseMessageBox()
        {
            Form box = WaitForm(f => f is MyMessageBox, "the message box");
            return Run(() =>
            {
                string text = string.Join(" ", Descendants(box).Select(c => c.Text));
                box.Close();
                return text;
            });
        }

        /// <summary>Answers the open save dialog with a file name (Mono's dialog: name box and Save button).</summary>
        public void Save(string fileName)
        {
            Form dialog = WaitForm(f => f.GetType().Name == "DialogForm", "the save dialog");
            Run(() =>
            {
                object owner = Field(dialog, "owner");
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = fileName;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            });
            Wait(() => Run(() => !dialog.Visible), "the save dialog did not close");
        }

        public static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void Wait(Func<bool> done, string message)
        {
            Wait(done, () => message);
        }

        public static void Wait(Func<bool> done, Func<string> message)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now >= end)
                    Assert.True(false, message());
                Thread.Sleep(100);
            }
        }
    }
}
