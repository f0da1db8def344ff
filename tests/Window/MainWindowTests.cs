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

namespace LMView.Tests.Window
{
    /// <summary>
    /// The program's own start path (Program.Main → SingleInstanceController → LMView) under Xvfb,
    /// with a user already logged in: the login dialog LMDisp_Load always shows is accepted, and
    /// the main window is checked once it is shown, then closed. It reads users and writes the
    /// audit trail through the shared MariaDB connection, so it runs with the Database tests.
    /// </summary>
    [Collection("Database")]
    public class MainWindowTests
    {
        [Fact]
        public void AdminStartShowsMainWindowOfflineWithAdminMenus()
        {
            string text = null;
            bool usersMenu = false, factoryMenu = true, lmMenuEnabled = true;
            StartAndClose(UserADO.getInstance().getUser("admin"), window =>
            {
                text = window.Text;
                usersMenu = Item(window, "usersMenuItem").Available;
                factoryMenu = Item(window, "factoryMenuItem").Available;
                lmMenuEnabled = Item(window, "lmMenuItem").Enabled;
            });
            Assert.Equal("LMView_Universal", text);
            Assert.True(usersMenu);
            Assert.False(factoryMenu);
            Assert.False(lmMenuEnabled);
        }

        [Fact]
        public void OperatorStartListsTheConfiguredDeviceStandIns()
        {
            User user = UserADO.getInstance().getUser("svc_operator");
            user.setActivitys(new List<com.dalrodor.audittrail.enumActivity> { com.dalrodor.audittrail.enumActivity.DEVICE_CONNECTION });
            List<Process> devices = new List<Process>();
            try
            {
                int port1 = StartDevice(devices, "411040", "SIM00001");
                int port2 = StartDevice(devices, "99962", "SIM00002");
                Constants.UpdateAppSettings("SimulatedDevices", "sim://127.0.0.1:" + port1 + ", sim://127.0.0.1:" + port2);
                refObject.setActiveDevice(null, null);

                List<ConnectedDeviceInfo> listed = null;
                bool offline = false;
                StartAndClose(user, window =>
                {
                    listed = window.connectedDevices.ToList();
                    offline = Constants.OFFLINE;
                });
                // Two devices: both listed with what they answered, none picked or connected.
                Assert.Equal(new[] { "SIM00001", "SIM00002" }, listed.Select(d => d.SerialNumber));
                Assert.Equal(new[] { "411040", "99962" }, listed.Select(d => d.ProductCode));
                Assert.True(listed.All(d => d.IsReadable));
                Assert.True(offline);
                Assert.True(string.IsNullOrEmpty(refObject.SelectedDevicePath));
            }
            finally
            {
                Constants.UpdateAppSettings("SimulatedDevices", "");
                foreach (Process device in devices)
                {
                    try { device.Kill(); } catch { }
                }
            }
        }

        /// <summary>
        /// Runs Program.Main on its own STA thread with the user logged in, accepts the login
        /// dialog, calls check on the UI thread once the main window is shown, then closes it.
        /// </summary>
        private static void StartAndClose(User user, Action<global::LMView.LMView> check)
        {
            Assert.NotNull(user);
            ApplicationSystem.getCurrentStatus().login(user);
            refObject.lmView = null;
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;

            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try { typeof(SingleInstanceController).Assembly.EntryPoint.Invoke(null, null); }
                catch (Exception ex) { error = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();

            bool hooked = false, shown = false, seen = false;
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!seen && ui.IsAlive && DateTime.Now < end)
            {
                Thread.Sleep(200);
                global::LMView.LMView window = LMViewContainer.Get();
                if (window == null || !window.IsHandleCreated)
                    continue;
                window.Invoke((Action)(() =>
                {
                    // Load (login, device scan) ends before Shown, which is awaited here.
                    if (!hooked)
                    {
                        window.Shown += (s, e) => shown = true;
                        hooked = true;
                    }
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form is Login)
                        {
                            form.DialogResult = DialogResult.OK;
                            return;
                        }
                    }
                    // Mono may raise Shown while the device scan of Load pumps messages.
                    if (!shown || Field<bool>(window, "isRefreshingDeviceList"))
                        return;
                    seen = true;
                    try { check(window); }
                    finally { window.Close(); }
                }));
            }
            bool closed = ui.Join(20000);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            Assert.Null(error);
            Assert.True(seen, "the main window was not shown");
            Assert.True(closed, "the main window did not close");
            Assert.Null(ApplicationSystem.getCurrentStatus().getLoggedInUser());
        }

        private static ToolStripItem Item(global::LMView.LMView window, string field)
        {
            return Field<ToolStripItem>(window, field);
        }

        private static T Field<T>(global::LMView.LMView window, string field)
        {
            return (T)typeof(global::LMView.LMView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        /// <summary>Starts one device stand-in on a free loopback port and waits until it listens.</summary>
        internal static int StartDevice(List<Process> devices, string productCode, string serial)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../stubs/LittleMasterSimulator/bin/Release/net48/LittleMasterSimulator.exe"));
            Process device = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " " + productCode + " " + serial)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            devices.Add(device);
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return port;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("device stand-in did not start on port " + port);
        }
    }
}
