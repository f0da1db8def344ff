using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Manometers;
using Xunit;

namespace LMView.Tests.DeviceJobs
{
    /// <summary>
    /// The device jobs of the main window, each run through its own handler against the stand-ins
    /// as a user with the device activities runs them; the result is checked on the stand-in, in
    /// the window or in the downloaded file.
    /// </summary>
    [Collection("Database")]
    public class DeviceJobTests : IClassFixture<DeviceWindow>
    {
        private readonly DeviceWindow app;

        public DeviceJobTests(DeviceWindow app)
        {
            this.app = app;
        }

        [Fact]
        public void ConnectShowsSerialAndRunningBatch()
        {
            List<string> boxes = app.Connect(app.Path2);
            Assert.Contains(boxes, t => t.Contains("Batch SIMBATCH01 is Running"));
            Assert.Equal("Active: " + app.Ui(() => app.Window.littleMasterMain.littleMasterDevice.getSerialNumber()), app.Status());
            Assert.Contains("SIM00002", app.Ui(() => string.Join(" ", DeviceWindow.All(app.Window).Select(c => c.Text))));
        }

        [Fact]
        public void CurrentDataShowsTheStandInsValues()
        {
            app.Connect(app.Path1);
            Thread.Sleep(1000);
            double[] device;
            LittleMasterDevice probe = DeviceWindow.Probe(app.Path1);
            try { device = probe.getCurrentData(); }
            finally { probe.disconnectDevice(); }
            CurrentDataPanel panel = app.Ui(() => app.Window.littleMasterMain.currentDataPanel);
            Assert.NotNull(panel);
            Thermometer temperature = DeviceWindow.Field<Thermometer>(panel, "thermometer");
            Thermometer humidity = DeviceWindow.Field<Thermometer>(panel, "humidity");
            Assert.InRange(app.Ui(() => temperature.Value), device[0] - 0.2, device[0] + 0.2);
            Assert.InRange(app.Ui(() => humidity.Value), device[1] - 0.5, device[1] + 0.5);
        }
    }
}
