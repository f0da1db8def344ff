/*
 * Handles the main form's device actions from menus and toolbar buttons: batch setup, stopping a
 * batch, calibration, password change, reports, downloading stored batches, going offline and
 * reconnecting. Most actions check the logged-in user and their activity list first; with no user,
 * control passes to LMViewContainer's audit-trail control. Live readings come from the shared
 * BackgroundWorker bw, which polls the device every 5 seconds, so any action that talks to the
 * device cancels it first and some wait for it to stop. Constants.OFFLINE and littleMasterMain
 * hold the connection state: goOffline sets the flag and closes the port, and the reconnect
 * methods rebuild littleMasterMain from refObject.SelectedDevicePath and clear the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AuditTrail;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using ZedGraph;
using DevComponents.DotNetBar;
using LMView.UI;
namespace LMView
{
    public partial class LMView : Form, IMessageFilter
    {
        /// <summary>
        /// Releases the device before anything closes: the port is shut and the low-battery flasher
        /// thread is interrupted if it is still alive, then every other open form is closed and
        /// this form closes last.
        /// </summary>
        private void exitLMButton_Click(object sender, EventArgs e)
        {
            if (this.littleMasterMain != null)
            {
                this.littleMasterMain.closeCommPort();
                if (this.littleMasterMain.lowBatteryLabelFlasher != null && this.littleMasterMain.lowBatteryLabelFlasher.IsAlive)
                {
                    this.littleMasterMain.lowBatteryLabelFlasher.Interrupt();
                }
            }
            // Any exception while closing the other forms is ignored, so the Close() call below
            // still runs.
            try
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Equals(this))
                    {
                        form.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void listViewContextMenu(object sender, MouseEventArgs e)
        {
            // Only a right click opens the menu, at the mouse position relative to the control
            // that raised the event.
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip1.Show((Control)sender, e.X, e.Y);
            }
        }

        private void selectUnitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.selectUnitForm();
        }

        private void updateAdminPassButton_Click(object sender, EventArgs e)
        {
            // The dialog is modal and owned by this form; the field keeps the instance after it
            // closes.
            this.frmUpdatePassword = new UpdatePassword();
            this.frmUpdatePassword.StartPosition = FormStartPosition.CenterScreen;
            this.frmUpdatePassword.ShowDialog(this);
        }

        private void generatsHTMLReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report form receives this form, and any failure while building or showing it is
            // silently ignored.
            try
            {
                frmHTMLReport = new HTMLReport(this);
                frmHTMLReport.StartPosition = FormStartPosition.CenterScreen;
                frmHTMLReport.ShowDialog(this);
            }
            catch (Exception)
            {
            }
        }

        private void generatePDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PDFReportButton_Click(sender, e);
        }

        private void setupBatchButton_Click(object sender, EventArgs e)
        {
            
            // Three gates run in order: no logged-in user opens the audit-trail control, a user
            // without BATCH_START_ON_DEVICE gets a message, and offline mode does nothing.
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.BATCH_START_ON_DEVICE)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (!Constants.OFFLINE)
                {
                    // The live worker is only asked to cancel, not waited for, before the device
                    // is queried.
                    if (bw != null && bw.IsBusy)
                    {
                        bw.CancelAsync();
                    }
                    if (this.saveOnlineData) this.onlineSW.Close();
                    if (this.littleMasterMain == null ||
                        this.littleMasterMain.littleMasterDevice == null)
                    {
                        // Without a device object there is nothing to configure, so the form drops
                        // to offline and device selection.
                        HandleDeviceCommunicationLost("Setup Batch");
                        return;
                    }
                    else
                    {
                        showSingleMEIData();
                        try
                        {
                            // Reads the batch configuration before the dialog opens; a failure
                            // here counts as a lost device.
                            this.littleMasterMain.littleMasterDevice.readBatchConfiguration();
                        }
                        catch (Exception)
                        {
                            HandleDeviceCommunicationLost("Setup Batch");
                            return;
                        }
                    }

                    // The product code picks the dialog: legacy external transit devices get
                    // SetupBatchOnLMExternal, all others get SetupAlarmOnLM.
                    if (Constants.UsesLegacyExternalTransitMap(this.littleMasterMain.littleMasterDevice.getProductCode()))
                    {
                        using SetupBatchOnLMExternal setupBatchOnLMExternal = new SetupBatchOnLMExternal(this, false);
                        setupBatchOnLMExternal.StartPosition = FormStartPosition.CenterScreen;
                        setupBatchOnLMExternal.Text = "Setup Batch";
                        setupBatchOnLMExternal.ShowDialog(this);
                    }
                    else
                    {
                        // Temperature-only mode is true only for the two temperature product
                        // codes; any other code passes false.
                        bool temperatureOnly = littleMasterMain.littleMasterDevice.getProductCode() == Constants.PQS_TEMP_PRODUCT_CODE ||
                                               littleMasterMain.littleMasterDevice.getProductCode() == Constants.NONPQS_TEMP_PRODUCT_CODE;
                        using SetupAlarmOnLM setupAlarm = new SetupAlarmOnLM(this, false, temperatureOnly, GetUserSelectedDevices());
                        // The using declaration disposes the dialog when this block ends, after
                        // ShowDialog has returned.
                        setupAlarm.StartPosition = FormStartPosition.CenterScreen;
                        setupAlarm.Text = "Setup Alarm";
                        setupAlarm.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Multi-device variant of setupBatchButton_Click with the same gates as early returns; it
        /// passes true where the single-device handler passes false, and both dialogs also receive
        /// GetUserSelectedDevices().
        /// </summary>
        private void setupBatchMultipleDeviceButton_Click(object sender, EventArgs e)
        {
            // The transit check comes before the login check, so for a connected transit device
            // the click does nothing at all, not even the login prompt.
            if (this.littleMasterMain != null &&
                this.littleMasterMain.littleMasterDevice != null &&
                Constants.IsTransitDevice(this.littleMasterMain.littleMasterDevice.getProductCode()))
            {
                return;
            }

            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
                return;
            }

            if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.BATCH_START_ON_DEVICE)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (Constants.OFFLINE)
                return;

            if (bw != null && bw.IsBusy)
            {
                bw.CancelAsync();
            }

            if (this.saveOnlineData) this.onlineSW.Close();
            if (this.littleMasterMain == null ||
                this.littleMasterMain.littleMasterDevice == null)
            {
                HandleDeviceCommunicationLost("Setup Batch");
                return;
            }

            showSingleMEIData();
            try
            {
                this.littleMasterMain.littleMasterDevice.readBatchConfiguration();
            }
            catch (Exception)
            {
                HandleDeviceCommunicationLost("Setup Batch");
                return;
            }

            if (Constants.UsesLegacyExternalTransitMap(this.littleMasterMain.littleMasterDevice.getProductCode()))
            {
                using SetupBatchOnLMExternal setupBatchOnLMExternal = new SetupBatchOnLMExternal(this, true, GetUserSelectedDevices());
                setupBatchOnLMExternal.StartPosition = FormStartPosition.CenterScreen;
                setupBatchOnLMExternal.Text = "Setup Batch";
                setupBatchOnLMExternal.ShowDialog(this);
            }
            else
            {
                bool temperatureOnly = littleMasterMain.littleMasterDevice.getProductCode() == Constants.PQS_TEMP_PRODUCT_CODE ||
                                       littleMasterMain.littleMasterDevice.getProductCode() == Constants.NONPQS_TEMP_PRODUCT_CODE;
                using SetupAlarmOnLM setupAlarm = new SetupAlarmOnLM(this, true, temperatureOnly, GetUserSelectedDevices());
                setupAlarm.StartPosition = FormStartPosition.CenterScreen;
                setupAlarm.Text = "Setup Alarm";
                setupAlarm.ShowDialog(this);
            }
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void filterTablToolStripMenuItem_Click(object sender, EventArgs e)
        {
            filterTabularDataButton_Click(sender, e);
        }

        private void LMDisp_ResizeEnd(object sender, EventArgs e)
        {
        }

        private void calibrateLMMenuItem_Click(object sender, EventArgs e)
        {
            this.calibrateLMButton_Click(sender, e);
        }

        private void updateAdminPasswordMenuItem_Click(object sender, EventArgs e)
        {
            this.updateAdminPassButton_Click(sender, e);
        }
       
        /// <summary>
        /// Gated on DOWNLOAD_BATCH; the download itself happens inside MultiDeviceDownloadForm,
        /// which receives this form and the selected devices.
        /// </summary>
        public void downloadStoredBatchFromLMButton_Click(object sender, EventArgs e)
        {
           
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
              
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.DOWNLOAD_BATCH)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (bw != null && bw.IsBusy)
                {
                    bw.CancelAsync();
                }
                // The online state is captured before the dialog runs; the device is reconnected
                // only if it was online before, is still online after, and the form set
                // ReconnectDeviceAfterClose.
                bool shouldRestoreDeviceAfterDownload = !Constants.OFFLINE;
                UI.MultiDeviceDownloadForm form = new UI.MultiDeviceDownloadForm(this, GetUserSelectedDevices());
                // ShowDialog is called without an owner here, unlike the other dialogs in this
                // file.
                form.ShowDialog();
                if (shouldRestoreDeviceAfterDownload && form.ReconnectDeviceAfterClose && !Constants.OFFLINE)
                {
                    ReconnectActiveDeviceAfterDownload();
                }
            }
        }

        /// <summary>
        /// Cancels the live worker and waits for it to finish, up to 240 iterations of 50 ms, about
        /// 12 seconds, then returns even if it is still busy.
        /// </summary>
        public void EnsureLiveWorkerStopped()
        {
            if (bw != null && bw.IsBusy)
            {
                bw.CancelAsync();
                int guard = 0;
                // guard++ compares the old value, so the loop runs at most 240 times; the DoWork
                // loop checks for cancellation only between its 5-second sleeps, so a stop usually
                // takes several seconds.
                while (bw.IsBusy && guard++ < 240)
                {
                    // Pumping messages lets the worker's completion, which is posted to the UI
                    // thread, run; IsBusy turns false only then.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Downloads the batch into lmFile, which becomes littleMasterMain.FILE_NAME so
        /// LoadDataWorker_DoWork can fall back to it later.
        /// </summary>
        public void downloadStoredBatchFromLM(string lmFile)
        {
            if (this.saveOnlineData) this.onlineSW.Close();
            showSingleMEIData();
            littleMasterMain.FILE_NAME = lmFile;

            // An existing file at the target path is deleted first so the download starts from an
            // empty file.
            if (System.IO.File.Exists(littleMasterMain.FILE_NAME)) System.IO.File.Delete(littleMasterMain.FILE_NAME);
            try
            {
                // On failure the handler logs, shows error C0005, goes offline, writes an audit
                // record and rethrows so the caller also sees the failure.
                littleMasterMain.downloadBatchFromLM();
            }
            catch (Exception e1)
            {
                Logger.Log("Error : Download Stored Batch From LM : " + e1.Message);
                MyMessageBox.ShowBox("Error : C0005\nError Communicating With Device....\nSwitching To Offline Mode", "LittleMaster",
                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                Logger.Log("Error : C0005");
                goOffline();
                if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null)
                {
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks,
                        AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(),
                        (int)enumActivity.SUMMARY_DOWNLOAD, "Error : C0005, Error Communicating With Device....", "", "");
                }
                else
                {
                    // With nobody logged in, the audit record is written under the "svc_operator"
                    // account instead.
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks,
                    AuditTrail.UserADO.getInstance().getUser("svc_operator").getUid(),
                    (int)enumActivity.SUMMARY_DOWNLOAD, "Error : C0005, Error Communicating With Device....", "", "");
                }
                throw;
            }
        }
 
        /// <summary>
        /// Gated on DEVICE_CONNECTION; disconnects the active device and returns the UI to device
        /// selection.
        /// </summary>
        public void goOfflineButton_Click(object sender, EventArgs e)
        {
            string serialNumber = "";
            // serialNumber stays empty if there is no device, and then the audit text starts with
            // " device disconnected by".
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.DEVICE_CONNECTION)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {

                try
                {
                    // The serial number is read before goOffline closes the port.
                    if (this.littleMasterMain != null && this.littleMasterMain.littleMasterDevice != null)
                        serialNumber = this.littleMasterMain.littleMasterDevice.getSerialNumber();
                    goOffline();
                    ReturnToDeviceSelectionState();
                }
                catch (Exception) { }
                // The audit record is written even if going offline threw, because the catch above
                // swallows the exception.
                AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(),
                            (int)enumActivity.DEVICE_DISCONNECTION, serialNumber + " device disconnected by " + AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
            }

        }

        /// <summary>
        /// Common response when a device call fails or no device object exists; context appears
        /// only in the log line.
        /// </summary>
        private void HandleDeviceCommunicationLost(string context)
        {
            // Errors while going offline are swallowed so the warning box below always appears.
            try
            {
                Logger.Log("Device communication lost (" + context + "). Returning to device selection.");
                goOffline();
                ReturnToDeviceSelectionState();
            }
            catch
            {
            }

            MyMessageBox.ShowBox("The device is not responding. It may have been disconnected from the USB port.\r\nPlease reconnect the device, refresh, and connect again.",
                "Device Disconnected", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
        }

        /// <summary>
        /// Does nothing when already offline, so calling it repeatedly is harmless.
        /// </summary>
        public void goOffline()
        {
            if (!Constants.OFFLINE)
            {
                // The CSV writer is closed and the flag is set before the worker is cancelled; the
                // cancel is not waited for.
                if (this.saveOnlineData) this.onlineSW.Close();
                Constants.OFFLINE = true;
            try { if (bw != null && bw.IsBusy) bw.CancelAsync(); } catch { }
            if (littleMasterMain != null)
            {
                // A failing port close is ignored so littleMasterMain is still marked offline.
                try { littleMasterMain.closeCommPort(); } catch { }
                littleMasterMain.setOffline(true);
            }
            this.messageLabel.Text = "";
                showSingleMEIData();
            }
        }

        /// <summary>
        /// Rebuilds the connection to the selected device after a multi-device download and
        /// restarts the live view; an empty path means no device was chosen, so nothing happens.
        /// </summary>
        private void ReconnectActiveDeviceAfterDownload()
        {
            if (string.IsNullOrEmpty(refObject.SelectedDevicePath))
                return;

            try
            {
                if (bw != null && bw.IsBusy)
                {
                    bw.CancelAsync();
                    // Unlike EnsureLiveWorkerStopped, this wait has no time limit.
                    while (bw.IsBusy)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                }

                if (littleMasterMain != null)
                {
                    // The old instance's port is closed before a new LittleMasterMain opens the
                    // same device path.
                    littleMasterMain.closeCommPort();
                    littleMasterMain = null;
                }

                littleMasterMain = new LittleMasterMain(this, refObject.SelectedDevicePath);
                Constants.OFFLINE = false;

                // The live view is restarted only when a device type has been determined.
                if (Constants.LMDeviceType != Constants.LMType.LMUndefined)
                {
                    showCurrentData();
                }

                // The status label shows the serial of the entry in connectedDevices whose path
                // matches; with no match the label is left unchanged.
                ConnectedDeviceInfo selectedDevice = connectedDevices
                    .FirstOrDefault(d => d.DevicePath == refObject.SelectedDevicePath);
                if (selectedDevice != null)
                {
                    deviceSelectorStatusLabel.Text = "Active: " + selectedDevice.SerialNumber;
                }
            }
            catch (Exception e)
            {
                // Any failure in the steps above logs the exception and goes offline.
                Logger.Log("Reconnect after download failed : " + e);
                goOffline();
            }
        }

        /// <summary>
        /// Lighter reconnect used after a single-file download: it rebuilds littleMasterMain but
        /// neither starts the live view nor updates the status label.
        /// </summary>
        public void RefreshActiveDeviceConnectionAfterDownload()
        {
            if (string.IsNullOrEmpty(refObject.SelectedDevicePath))
            {
                // With no selected device the form is simply marked offline, without closing
                // anything.
                Constants.OFFLINE = true;
                return;
            }

            try
            {
                EnsureLiveWorkerStopped();

                if (littleMasterMain != null)
                {
                    littleMasterMain.closeCommPort();
                    littleMasterMain = null;
                }

                littleMasterMain = new LittleMasterMain(this, refObject.SelectedDevicePath);
                Constants.OFFLINE = false;
            }
            catch (Exception e)
            {
                Logger.Log("Refresh active device after single-file download failed : " + e);
                // On failure only the flag is set; goOffline is not called, so the port and UI
                // state are left as they are.
                Constants.OFFLINE = true;
            }
        }
        /// <summary>
        /// Builds the current-data panel and starts the polling worker; returning while bw is busy
        /// ensures only one poller runs.
        /// </summary>
        public void showCurrentData()
        {
            if (bw != null && bw.IsBusy) return;
            // Offline mode or a missing device is treated as a lost connection rather than an
            // empty view.
            if (Constants.OFFLINE ||
                this.littleMasterMain == null ||
                this.littleMasterMain.littleMasterDevice == null)
            {
                HandleDeviceCommunicationLost("Current Data");
                return;
            }

            try
            {
                this.splitContainer2.Panel2.Controls.Clear();
            }
            catch { }
            // The panel is cleared, data views are hidden and the current-data panel is rebuilt
            // before polling starts, so the first readings have somewhere to go.
            setDataVisibleProperty(false);
            showSingleMEIData();
            this.littleMasterMain.getCurrentDataPanel(this.splitContainer2);
            AddCurrentDataDeviceDropdown();
            // A new worker replaces the field each time; the DoWork loop reads the field bw, not
            // only its sender, when checking for cancellation.
            bw = new BackgroundWorker();

            // Specify that the BackgroundWorker supports progress reporting and cancellation.
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // Specify the methods that do the work and report progress.
            bw.DoWork += new DoWorkEventHandler(showCurrentData);
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            // Start the operation.
            bw.RunWorkerAsync("LittleMaster to worker");


        }

        /// <summary>
        /// Runs on a thread-pool thread: every 5 seconds it reads the device's current values,
        /// updates the panel, sets the batch-running flag and logs the first two values, until
        /// cancellation is requested.
        /// </summary>
        private void showCurrentData(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker == null) return;

            if (littleMasterMain == null) return;

            if (littleMasterMain.littleMasterDevice == null) return;

            // e.Cancel is set only when cancellation was already pending before the loop started;
            // a cancel during the loop just ends the loop, and completion then reports normal
            // completion.
            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                while (!bw.CancellationPending)
                {
                    try
                    {
                        // If the device objects disappear between polls, for example after a
                        // reconnect, the worker ends quietly.
                        if (littleMasterMain == null) return;
                        if (littleMasterMain.littleMasterDevice == null) return;
                        // Only non-external devices need currentDataPanel; external devices show
                        // values in digitalDataPanel.
                        if (Constants.LMDeviceType != Constants.LMType.LMExternal &&
                            littleMasterMain.currentDataPanel == null)
                            return;

                        double[] vals = littleMasterMain.littleMasterDevice.getCurrentData();

                        // While online data is being saved, the panel receives the CSV writer so
                        // it can append each reading.
                        if (this.saveOnlineData)
                        {
                            littleMasterMain.currentDataPanel.setSave = true;
                            littleMasterMain.currentDataPanel.CSVFile = onlineSW;
                        }

                        if (Constants.LMDeviceType == Constants.LMType.LMExternal)
                        {
                            littleMasterMain.digitalDataPanel.setCurrentValues(vals);
                        }
                        else
                        {
                            littleMasterMain.currentDataPanel.setCurrentValues(vals);
                            littleMasterMain.currentDataPanel.setUnit();
                        }
                        // The stored clock offset converts PC time to device time. For example, if
                        // the PC shows 10:00:30 with a 30-second offset, device time is 10:00:00,
                        // and a batch from 09:00 to 11:00 counts as running.
                        DateTime deviceNow = DateTime.Now - Constants.DeviceTimeDiff;
                        // Both bounds are strict, so at exactly the start or stop tick the batch
                        // is not running.
                        if (littleMasterMain.littleMasterDevice.getBatchConfiguration().getStartTime() < deviceNow.Ticks
                            && deviceNow.Ticks < littleMasterMain.littleMasterDevice.getBatchConfiguration().getStopTime())
                            littleMasterMain.littleMasterDevice.IsBatchRunning = true;
                        else
                            littleMasterMain.littleMasterDevice.IsBatchRunning = false;
                        StopBatchEnable(littleMasterMain.littleMasterDevice.IsBatchRunning);
                        Constants.TODAY = DateTime.Now;
                        // Only vals[0] and vals[1] are logged; an array with fewer than two
                        // entries throws and ends the loop through the catch.
                        Logger.Log(Constants.TODAY.ToString("dd-MMM-yyyy  HH:mm:ss") + "\t\t" + vals[0].ToString() + "\t\t" + vals[1].ToString());
                        // This sleep sets the 5-second poll interval and also delays any
                        // cancellation check.
                        System.Threading.Thread.Sleep(5000);
                    }
                    catch (Exception)
                    {
                        // Any device or UI error closes the CSV writer and ends the worker without
                        // rethrowing, so completion sees no Error.
                        if (this.saveOnlineData) this.onlineSW.Close();

                        return;
                    }
                }

            }

        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Connect controls are re-enabled only on a cancelled run while offline; other
            // outcomes just log.
            if (e.Cancelled)
            {
                // Note that due to a race condition in
                // the DoWork event handler, the Cancelled
                // flag may not have been set, even though
                // CancelAsync was called.
                if (Constants.OFFLINE)
                {
                    this.connectToLMButton.Enabled = true;
                    this.connectToLittleMasterMenuItem.Enabled = true;
                }
                Logger.Log("You cancelled!");
                if (this.saveOnlineData) this.onlineSW.Close(); 
            }
            else if (e.Error != null)
            {
                Logger.Log("Worker exception: " + e.Error.ToString());
            }
            else
            {
                // Normal completion also covers a cancel during the loop; e.Result is never set,
                // so the log line ends empty.
                Logger.Log("Complete - " + e.Result);
            }
        }

        /// <summary>
        /// Only logs the reported percentage; it touches no form state, which is why it can be
        /// static.
        /// </summary>
        private static void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Logger.Log("Reached " + e.ProgressPercentage + "%");
        }

        /// <summary>
        /// Gated on BATCH_STOP_ON_DEVICE; does nothing offline, and leaves the UI unchanged when
        /// the device rejects the stop.
        /// </summary>
        private void stopBatchButton_Click(object sender, EventArgs e)
        {
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.BATCH_STOP_ON_DEVICE)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (Constants.OFFLINE) return;
                if (!this.littleMasterMain.stopBatch()) return;
                // Only after a successful stop are the CSV writer closed, the single-device view
                // refreshed and the stop button disabled.
                if (this.saveOnlineData) this.onlineSW.Close();
                showSingleMEIData();
                this.stopBatchButton.Enabled = false;
            }
        }


        /// <summary>
        /// Gated on CALIBRATE_DEVICE; live polling is stopped before the calibration dialog
        /// receives the device, then restarted afterward.
        /// </summary>
        private void calibrateLMButton_Click(object sender, EventArgs e)
        {
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.CALIBRATE_DEVICE)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                EnsureLiveWorkerStopped();
                this.frmCalibrationPassword = new CalibrationPassword(this.littleMasterMain.littleMasterDevice);
                this.frmCalibrationPassword.StartPosition = FormStartPosition.CenterScreen;
                this.frmCalibrationPassword.ShowDialog(this);
                                // The live view resumes only if the form is still online with a
                                // device of known type after the dialog closes.
                                if (!Constants.OFFLINE &&
                    this.littleMasterMain != null &&
                    this.littleMasterMain.littleMasterDevice != null &&
                    Constants.LMDeviceType != Constants.LMType.LMUndefined)
                {
                    showCurrentData();
                }
            }

        }
        /// <summary>
        /// Loads a downloaded batch file off the UI thread: DoWork parses the file, and the
        /// completion handler builds the tables.
        /// </summary>
        public void downloadedBatches()
        {
            EnsureLiveWorkerStopped();
            BackgroundWorker worker = new BackgroundWorker();
            
            worker.DoWork += new DoWorkEventHandler(LoadDataWorker_DoWork);
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
            LoadDataWorker_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on the UI thread after parsing; it hides the loading image and either shows the
        /// data or re-enables the controls with a warning.
        /// </summary>
        private void LoadDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                loadingPicBox.Visible = false;
                // A worker error or a missing product code both count as an unreadable file;
                // because of short-circuiting, a failed parse never reads the product code.
                if (e.Error != null || littleMasterFileData.getProductCode() == null)
                {
                    this.downloadedBatchesButton.Enabled = true;
                    this.offlineMenuItem.Enabled = true;
                    MessageBox.Show("Unable to load the selected file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                String pcode = littleMasterFileData.getProductCode();
                // Codes starting with "999" are cut to their first five characters before the
                // lookup, so "99912…" is checked as "99912"; other codes are looked up whole.
                String pcode2 = pcode.Substring(0, 3);
                if (pcode2 == "999")
                {
                    pcode = pcode.Substring(0, 5);
                }                
                if (Constants.supportedProductCodes.Contains(pcode))
                {
                    setDataVisibleProperty(true);
                    setVisibleProperty(Constants.OFFLINE);
                    this.downloadedBatchesButton.Enabled = true;
                    this.offlineMenuItem.Enabled = true;
                    initDataTables(littleMasterFileData);
                    loadDataTables();
                    // An empty table shows a message and skips the device-info and batch views.
                    if (littleMasterDataTable.Rows.Count == 0)
                    {
                        MyMessageBox.ShowBox("No data to display.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                    }
                    else
                    {
                        showMultipleMEIData();
                        showBatchData(false);
                    }

                    // Transit files disable multi-device batch setup, just as
                    // setupBatchMultipleDeviceButton_Click returns early for transit devices.
                    if (Constants.IsTransitDevice(pcode))
                    {
                        this.setupBatchMultipleDeviceButton.Enabled = false;
                        this.setupBatchOnMultipleDeviceMenuItem.Enabled = false;
                    }
                }
                else
                {
                    this.downloadedBatchesButton.Enabled = true;
                    this.offlineMenuItem.Enabled = true;
                    if (littleMasterMain != null)
                    {
                        // An unsupported code re-applies the current offline state to
                        // littleMasterMain before warning.
                        littleMasterMain.setOffline(Constants.OFFLINE);
                    }
                    MessageBox.Show("Invalid Product code.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Logger.Log("Warning : Invalid Product code.");

                }
            }
            catch (Exception ex)
            {
                Logger.Log("LMView @ LoadDataWorker_RunWorkerCompleted Exception : " + ex.ToString());
            }
        }
        /// <summary>
        /// Runs on the worker thread; UI changes go through Invoke, which blocks until the UI
        /// thread has applied them.
        /// </summary>
        private void LoadDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(() => 
                {
                    try
                    {
                        this.splitContainer2.Panel1.Controls.Clear();
                        this.splitContainer2.Panel2.Controls.Clear();

                        this.splitContainer2.Panel2.Controls.Add(this.loadingPicBox);
                        // Centres the loading image in Panel2, for example with Panel2 800×600 and
                        // a 100×100 image, at (350, 250).
                        var xPoint = this.splitContainer2.Panel2.Width / 2 - this.loadingPicBox.Width / 2;
                        var yPoint = this.splitContainer2.Panel2.Height / 2 - this.loadingPicBox.Height / 2;
                        this.loadingPicBox.Location = new Point(xPoint, yPoint);
                    }
                    catch { }
                    this.loadingPicBox.Visible = true;
                    setDataVisibleProperty(false);
                    setVisibleProperty(true);

                    this.downloadedBatchesButton.Enabled = false;
                    this.connectToLMButton.Enabled = false;
                    this.offlineMenuItem.Enabled = false;
                }));
                // activationEnergy is reset so values from a previously loaded file are not
                // carried over.
                activationEnergy = 0;
                String lmFile = openedLMFileName;
                // The file opened by the user takes priority; otherwise the file last downloaded
                // through littleMasterMain is used, and the choice is stored back into
                // openedLMFileName.
                if (String.IsNullOrEmpty(lmFile) && littleMasterMain != null)
                    lmFile = littleMasterMain.FILE_NAME;
                openedLMFileName = lmFile;
                this.littleMasterFileData = new LittleMasterFileData(lmFile);
            }
            catch (Exception ex)
            {
                Logger.Log("LMView @ LoadDataWorker_DoWork Exception : " + ex.ToString());
                // Rethrowing hands the exception to e.Error, so the completion handler shows
                // "Unable to load the selected file."
                throw;
            }
        }
    }
}
