using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AuditTrail;
using Xunit;

namespace LMView.Tests.DeviceJobs
{
    /// <summary>
    /// LMView started through Program.Main under Xvfb with svc_operator (role OPERATOR: the device
    /// activities) logged in and two device stand-ins (411040 SIM00001, 99962 SIM00002) in
    /// SimulatedDevices. The tests run the window's own handlers on its UI thread and answer the
    /// dialogs they open.
    /// </summary>
    /// <summary>One program window for every test class that drives it: LMView starts once per process.</summary>
    [CollectionDefinition("DeviceWindow")]
    public class DeviceWindowCollection : ICollectionFixture<DeviceWindow>
    {
    }

    public sealed class DeviceWindow : IDisposable
    {
        public readonly global::LMView.LMView Window;
        public readonly string Path1, Path2, Path3, Path4, Path5;
        private readonly List<Process> devices = new List<Process>();
        private readonly Thread ui;
        private static readonly FieldInfo contextControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object previousContextControl;

        public DeviceWindow()
        {
            Path1 = "sim://127.0.0.1:" + StartDevice("411040", "SIM00001");
            Path2 = "sim://127.0.0.1:" + StartDevice("99962", "SIM00002");
            Path3 = "sim://127.0.0.1:" + StartDevice("411040", "SIM00003");
            // Two more for the multi-device setup alone.
            Path4 = "sim://127.0.0.1:" + StartDevice("411040", "SIM00004");
            Path5 = "sim://127.0.0.1:" + StartDevice("411040", "SIM00005");
            Constants.UpdateAppSettings("SimulatedDevices", string.Join(",", Path1, Path2, Path3, Path4, Path5));
            refObject.setActiveDevice(null, null);
            refObject.lmView = null;
            ApplicationSystem.getCurrentStatus().login(UserADO.getInstance().getUser("svc_operator"));

            ui = new Thread(() => typeof(SingleInstanceController).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (Window == null && DateTime.Now < end)
            {
                Thread.Sleep(200);
                global::LMView.LMView window = LMViewContainer.Get();
                if (window == null || !window.IsHandleCreated)
                    continue;
                bool ready = false;
                window.Invoke((Action)(() =>
                {
                    Form login = Application.OpenForms.OfType<Login>().FirstOrDefault();
                    if (login != null)
                        login.DialogResult = DialogResult.OK;
                    else
                        ready = window.Visible && !Field<bool>(window, "isRefreshingDeviceList") && window.connectedDevices.Count == 5;
                }));
                if (ready)
                    Window = window;
            }
            Assert.NotNull(Window);
            // Mono's WindowsFormsSynchronizationContext posts through one static control, made on
            // the thread that built the process's first Control. A test that built a form on its
            // own thread leaves it there, where no loop runs, and the window's BackgroundWorker
            // never completes (connect then waits for it forever): the window's thread takes it
            // over while the window runs.
            if (contextControl != null)
            {
                previousContextControl = contextControl.GetValue(null);
                Ui(() =>
                {
                    Control control = new Control();
                    control.CreateControl();
                    contextControl.SetValue(null, control);
                });
            }
        }

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public T Ui<T>(Func<T> f)
        {
            return (T)Window.Invoke(f);
        }

        public void Ui(Action a)
        {
            Window.Invoke(a);
        }

        /// <summary>Posts a to the UI thread, for a click that opens a modal dialog.</summary>
        public void Post(Action a)
        {
            Window.BeginInvoke(a);
        }

        /// <summary>Posts a click handler of the window; it runs on the UI thread while the test answers its dialogs.</summary>
        public void Click(string handler)
        {
            MethodInfo method = typeof(global::LMView.LMView).GetMethod(handler, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            Window.BeginInvoke((Action)(() => method.Invoke(Window, new object[] { Window, EventArgs.Empty })));
        }

        /// <summary>
        /// Runs a on the UI thread and answers each MyMessageBox it shows (OK unless answer says
        /// otherwise) until it returns; returns the boxes' texts.
        /// </summary>
        public List<string> Run(Action a, Func<string, DialogResult> answer = null, Action<Form> other = null)
        {
            bool done = false;
            Exception error = null;
            Window.BeginInvoke((Action)(() =>
            {
                try { a(); }
                catch (Exception ex) { error = ex; }
                finally { done = true; }
            }));
            List<string> texts = new List<string>();
            DateTime end = DateTime.Now.AddSeconds(120);
            while (!done)
            {
                Assert.True(DateTime.Now < end, "the job did not end");
                MyMessageBox box = Ui(() => Application.OpenForms.OfType<MyMessageBox>().FirstOrDefault(b => b.Visible && b.Modal));
                if (box != null)
                {
                    string text = Ui(() => string.Join("\n", All(box).OfType<Label>().Select(l => l.Text)));
                    texts.Add(text);
                    DialogResult result = answer == null ? DialogResult.OK : answer(text);
                    Ui(() => box.DialogResult = result);
                }
                // The other dialogs open are handed to other, which answers those the job opened.
                if (other != null)
                    Ui(() => { foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is MyMessageBox) && f != Window).ToList()) other(dialog); });
                Thread.Sleep(100);
            }
            Assert.Null(error);
            return texts;
        }

        public List<string> Click(string handler, Func<string, DialogResult> answer)
        {
            MethodInfo method = typeof(global::LMView.LMView).GetMethod(handler, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return Run(() => method.Invoke(Window, new object[] { Window, EventArgs.Empty }), answer);
        }

        /// <summary>Waits for an open form of type T (shown, with a handle) and returns it.</summary>
        public T WaitFor<T>(int seconds = 30) where T : Form
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                T form = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
                if (form != null)
                    return form;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " was not shown");
        }

        /// <summary>Answers the next MyMessageBox with result and returns its text.</summary>
        public string Answer(DialogResult result, int seconds = 30)
        {
            MyMessageBox box = WaitFor<MyMessageBox>(seconds);
            return Ui(() =>
            {
                string text = string.Join("\n", All(box).OfType<Label>().Select(l => l.Text));
                box.DialogResult = result;
                return text;
            });
        }

        /// <summary>Waits until no modal dialog is left and the UI thread is idle.</summary>
        public void WaitIdle(int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (Ui(() => Application.OpenForms.Cast<Form>().Any(f => f != Window && f.Visible)))
            {
                Assert.True(DateTime.Now < end, "a dialog stayed open");
                Thread.Sleep(100);
            }
            Ui(() => 0);
        }

        /// <summary>
        /// Ticks the devices at paths in the current-device list and connects: the first becomes the
        /// current device, and several stay as the session. Answers the connect boxes.
        /// </summary>
        public List<string> Connect(params string[] paths)
        {
            Ui(() =>
            {
                ListBox list = Field<CheckedListBox>(Window, "connectedDeviceList");
                ComboBox family = Field<ComboBox>(Window, "deviceFamilyCombo");
                for (int f = 0; f < family.Items.Count; f++)
                {
                    family.SelectedIndex = f;
                    for (int i = 0; i < list.Items.Count; i++)
                        ((CheckedListBox)list).SetItemChecked(i, paths.Contains(((ConnectedDeviceInfo)list.Items[i]).DevicePath));
                    if (((CheckedListBox)list).CheckedItems.Count > 0)
                        break;
                }
            });
            LittleMasterMain previous = Ui(() => Window.littleMasterMain);
            // Several devices go through Connect Selected, which keeps them as the session.
            List<string> texts = paths.Length > 1 ? Run(() => Field<Button>(Window, "connectSelectedButton").PerformClick())
                : Click("connectToLittleMasterMenuItem_Click", null);
            Assert.True(Connected(), "not connected");
            Assert.NotSame(previous, Ui(() => Window.littleMasterMain));
            return texts;
        }

        private bool Connected()
        {
            return Ui(() => Window.littleMasterMain != null && Window.littleMasterMain.littleMasterDevice != null && !Constants.OFFLINE
                && Field<Label>(Window, "deviceSelectorStatusLabel").Text.StartsWith("Active"));
        }

        /// <summary>The device selector's status text.</summary>
        public string Status()
        {
            return Ui(() => Field<Label>(Window, "deviceSelectorStatusLabel").Text);
        }

        public static T Field<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>A second connection to the stand-in, as the scan opens one, to check what it holds.</summary>
        public static LittleMasterDevice Probe(string path)
        {
            return new LittleMasterDevice(new modbus(path));
        }

        public void Dispose()
        {
            try
            {
                if (Window != null)
                {
                    Window.BeginInvoke((Action)(() =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Window).ToList())
                            form.Close();
                        // Closing with a device open ends the process (Environment.Exit): go offline first.
                        Window.goOffline();
                        Window.littleMasterMain = null;
                        Window.Close();
                    }));
                    ui.Join(20000);
                }
            }
            finally
            {
                if (contextControl != null)
                    contextControl.SetValue(null, previousContextControl);
                Constants.UpdateAppSettings("SimulatedDevices", "");
                foreach (Process device in devices)
                {
                    try { device.Kill(); } catch { }
                }
            }
        }

        /// <summary>Starts one device stand-in on a free loopback port and waits until it listens.</summary>
        private int StartDevice(string productCode, string serial)
        {
            return global::LMView.Tests.Window.MainWindowTests.StartDevice(devices, productCode, serial);
        }
    }
}
