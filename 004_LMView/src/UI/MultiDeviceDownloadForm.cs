/*
 * Lets the user tick connected devices and download their stored batches, either each into its own
 * .lm file or all into one combined .lm file. The download button picks one of the two paths. Each
 * path opens a LittleMasterMain per device on thread-pool tasks, counts completions with
 * Interlocked to drive the progress bar through BeginInvoke, and collects per-device errors in
 * concurrent bags. The combined path reads every device's batch configuration first and offers
 * separate files if start time or interval differ. Otherwise it downloads to temp files,
 * concatenates them and patches the header. Opened devices are disconnected and Constants.OFFLINE
 * is reset on each exit after devices are opened.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LMView.UI
{
    public class MultiDeviceDownloadForm : Form
    {
        /// <summary>
        /// The owning view, passed to every LittleMasterMain and called after a successful combined
        /// download to refresh its connection and open the file.
        /// </summary>
        private LMView lmView;
        public static ProgressBar GlobalProgressBar;
        public static Label GlobalProgressLabel;
        /// <summary>
        /// Devices shown in the checklist; the list is used as given and only read in the Load
        /// handler.
        /// </summary>
        private List<ConnectedDeviceInfo> devices;

        /// <summary>
        /// Starts true; only the successful combined download sets it false, just before closing
        /// the form.
        /// </summary>
        public bool ReconnectDeviceAfterClose { get; private set; } = true;

        public MultiDeviceDownloadForm(LMView view, List<ConnectedDeviceInfo> connectedDevices)
        {
            InitializeComponent();
            lmView = view;
            devices = connectedDevices;
        }

        /// <summary>
        /// Runs when the form loads, binding the progress statics and filling the checklist.
        /// </summary>
        private void MultiDeviceDownloadForm_Load(object sender, EventArgs e)
        {
            // These statics point at this instance's controls until it closes. If another instance
            // loads, it overwrites them.
            GlobalProgressBar = progressBarDownload;
            GlobalProgressLabel = lblProgress;

            progressBarDownload.Minimum = 0;
            progressBarDownload.Maximum = 100;
            progressBarDownload.Value = 0;
            lblProgress.Text = "0%";

            // Every device is added already checked, so by default all of them are downloaded.
            foreach (var d in devices)
            {
                clbDevices.Items.Add(d, true);
            }
        }

        private void MultiDeviceDownloadForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The closed dialog's controls have no handle to post to, so the statics stop
            // pointing at them.
            GlobalProgressBar = null;
            GlobalProgressLabel = null;
        }

        /// <summary>
        /// Ticks every entry; it is disabled while a download runs, so the selection cannot change
        /// mid-download.
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbDevices.Items.Count; i++)
            {
                clbDevices.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// The buttons stay disabled for the whole run so a second click cannot start overlapping
        /// downloads; the finally re-enables them on every exit path, including the early returns.
        /// </summary>
        private async void btnDownload_Click(object sender, EventArgs e)
        {
            SetDownloadControlsEnabled(false);
            try
            {
                lmView.EnsureLiveWorkerStopped();

                // Checklist items are the ConnectedDeviceInfo objects themselves, so the checked
                // items cast straight back, in list order, which later becomes the merge order.
                List<ConnectedDeviceInfo> selected = clbDevices.CheckedItems.Cast<ConnectedDeviceInfo>().ToList();
                if (selected.Count == 0)
                {
                    MyMessageBox.ShowBox("Please select at least one device to download.", "Download",
                        MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    return;
                }

                // With one device there is nothing to combine, so the question is skipped and the
                // separate-file path is used.
                if (selected.Count == 1)
                {
                    await RunSeparateParallelDownloadAsync(selected);
                    return;
                }

                // Ask the user how many files they want.
                DialogResult choice = MyMessageBox.ShowBox(
                    "Do you want to save ALL the selected device data in a SINGLE .lm file?",
                    "Download Option",
                    MyMessageBox.MyMessageButtons.YesNoCancel,
                    MyMessageBox.MyMessageIcon.Question);

                // Cancel leaves without touching any device; the finally still re-enables the
                // buttons.
                if (choice == DialogResult.Cancel)
                {
                    return;
                }
                else if (choice == DialogResult.No)
                {
                    // Separate files (original behaviour).
                    await RunSeparateParallelDownloadAsync(selected);
                }
                else
                {
                    // Single combined file.
                    await RunSingleFileDownloadAsync(selected);
                }
            }
            finally
            {
                // The successful combined download closes the form, so its controls may be gone by
                // now; touching them is skipped in that case.
                if (!IsDisposed && !Disposing)
                {
                    SetDownloadControlsEnabled(true);
                }
            }
        }

        private void SetDownloadControlsEnabled(bool enabled)
        {
            btnDownload.Enabled = enabled;
            btnCheckAll.Enabled = enabled;
        }

        /// <summary>
        /// Downloads every selected device in parallel, each into its own .lm file.
        /// </summary>
        private async Task RunSeparateParallelDownloadAsync(List<ConnectedDeviceInfo> selected)
        {
            // The folder is asked for before any device is opened, so cancelling returns with
            // nothing connected and OFFLINE untouched.
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                if (folderDlg.ShowDialog() != DialogResult.OK)
                    return;

                ResetProgress();
                // Set only once the folder is chosen and cleared in the finally, so it is true
                // exactly while the devices are in use here.
                Constants.OFFLINE = true;

                int totalDevices = selected.Count;
                int completedDevices = 0;
                // Bags are used because the tasks add to them concurrently.
                ConcurrentBag<string> errors = new ConcurrentBag<string>();
                ConcurrentBag<DeviceJob> jobs = new ConcurrentBag<DeviceJob>();

                try
                {
                    List<Task> tasks = new List<Task>();

                    foreach (var device in selected)
                    {
                        var localDevice = device;
                        tasks.Add(Task.Run(() =>
                        {
                            try
                            {
                                // Each device gets its own LittleMasterMain on its own thread-pool
                                // task, so downloads run side by side.
                                LittleMasterMain main = new LittleMasterMain(lmView, localDevice.DevicePath);
                                // The job is recorded right after construction, before any device
                                // I/O, so a device that later fails while reading or downloading
                                // is still disconnected after the WhenAll.
                                jobs.Add(new DeviceJob { Info = localDevice, Main = main });
                                main.littleMasterDevice.readBatchConfiguration();
                                main.BatchConfiguration = main.littleMasterDevice.getBatchConfiguration();

                                // The file goes into the chosen folder as
                                // LM_<serial>_<timestamp>.lm, the timestamp taken when this
                                // device's task runs.
                                string timestamp = DateTime.Now.ToString("ddMMyyyyHHmmss");
                                string finalFileName = Path.Combine(folderDlg.SelectedPath,
                                    $"LM_{localDevice.SerialNumber}_{timestamp}.lm");

                                main.FILE_NAME = finalFileName;
                                main.littleMasterDevice.IsMultipleDeviceFile = false;
                                main.downloadBatch();

                                // Only successes are counted, so with failures the bar stops short
                                // until the final UpdateProgress(100). Example with 3 devices:
                                // 1*100/3 = 33, then 66, then 3*100/3 = 100.
                                int done = Interlocked.Increment(ref completedDevices);
                                UpdateProgress((done * 100) / totalDevices);
                            }
                            catch (Exception ex)
                            {
                                Logger.Log($"DOWNLOAD FAILED {localDevice.SerialNumber} : {ex.ToString()}");
                                // Exceptions stay inside the task, so WhenAll does not throw here;
                                // failures are shown together afterwards as "serial: message"
                                // lines.
                                errors.Add(localDevice.SerialNumber + ": " + ex.Message);
                            }
                        }));
                    }

                    await Task.WhenAll(tasks);
                    // Disconnecting waits until every task has finished, whether it succeeded or
                    // not.
                    DisconnectAll(jobs.ToList());
                    UpdateProgress(100);

                    if (errors.Count > 0)
                    {
                        MyMessageBox.ShowBox("Some devices failed to download:\r\n" + string.Join("\r\n", errors),
                            "Device Selection", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                    }
                    else
                    {
                        MyMessageBox.ShowBox("All devices downloaded successfully.", "Download",
                            MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                    }
                }
                finally
                {
                    // Runs on every exit from the try, so OFFLINE never stays set and the bar is
                    // hidden after this method.
                    Constants.OFFLINE = false;
                    progressBarDownload.Visible = false;
                }
            }
        }

        // ---------------------------------------------------------------------
        // Single combined .lm file
        //
        // Each device is downloaded to its own temp file (in parallel), and the
        // files are then concatenated into one .lm file, with the user chosen
        // name, in the original selection order.
        // ---------------------------------------------------------------------
        private async Task RunSingleFileDownloadAsync(List<ConnectedDeviceInfo> selected)
        {
            string finalFileName;
            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                saveDlg.RestoreDirectory = true;
                saveDlg.Title = "Save Combined LM File";
                saveDlg.FileName = "";
                saveDlg.Filter = "LM File|*.lm";
                // An empty name counts as a cancel; nothing has been opened yet, so returning
                // needs no cleanup.
                if (saveDlg.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(saveDlg.FileName))
                {
                    return;
                }
                finalFileName = saveDlg.FileName;
            }

            ResetProgress();
            // From here until the try below, every return must reset OFFLINE and hide the bar
            // itself, because phases 1 and 1b are outside any try/finally.
            Constants.OFFLINE = true;

            // ------------------------------------------------------------
            // Phase 1: open every selected device and read its batch
            // configuration. In single-file mode every device has to share
            // the same start and interval - otherwise the rows go out of
            // sync and the resulting file is wrong.
            // ------------------------------------------------------------
            DeviceJob[] jobs = new DeviceJob[selected.Count];
            ConcurrentBag<string> configErrors = new ConcurrentBag<string>();
            List<Task> readTasks = new List<Task>();
            // Each task writes only its own slot jobs[i], so selection order is kept; a slot left
            // null marks a device whose configuration could not be read.
            for (int idx = 0; idx < selected.Count; idx++)
            {
                // The index is copied per iteration because idx is shared by all closures and
                // would have moved on by the time a task runs.
                int i = idx;
                var device = selected[i];
                readTasks.Add(Task.Run(() =>
                {
                    try
                    {
                        LittleMasterMain main = new LittleMasterMain(lmView, device.DevicePath);
                        main.littleMasterDevice.readBatchConfiguration();
                        main.BatchConfiguration = main.littleMasterDevice.getBatchConfiguration();
                        // Start ticks and interval are copied out for the comparison in phase 1b;
                        // the ticks are turned back into a DateTime only for messages.
                        jobs[i] = new DeviceJob
                        {
                            Info = device,
                            Main = main,
                            StartTimeTicks = main.BatchConfiguration.getStartTime(),
                            IntervalSeconds = main.BatchConfiguration.getInterval()
                        };
                    }
                    catch (Exception ex)
                    {
                        Logger.Log($"READ-CONFIG FAILED {device.SerialNumber} : {ex.ToString()}");
                        configErrors.Add(device.SerialNumber + ": " + ex.Message);
                    }
                }));
            }
            await Task.WhenAll(readTasks);
            // Failed slots are dropped, leaving only jobs that hold a LittleMasterMain.
            List<DeviceJob> openJobs = jobs.Where(j => j != null).ToList();

            // Any single failure aborts the combined download; a partial merge is never attempted.
            if (configErrors.Count > 0 || openJobs.Count != selected.Count)
            {
                DisconnectAll(openJobs);
                Constants.OFFLINE = false;
                progressBarDownload.Visible = false;
                MyMessageBox.ShowBox("Could not read batch configuration from one or more devices:\r\n\r\n" + string.Join("\r\n", configErrors), "Download",
                    MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }

            // ------------------------------------------------------------
            // Phase 1b: all devices must share the same start and interval,
            // otherwise the single .lm file would have rows from different
            // devices that never line up.
            // ------------------------------------------------------------
            long firstStart = openJobs[0].StartTimeTicks;
            int firstInterval = openJobs[0].IntervalSeconds;
            // All() compares every job with the first, so one differing device is enough to fail
            // the check.
            bool allMatch = openJobs.All(j => j.StartTimeTicks == firstStart && j.IntervalSeconds == firstInterval);

            if (!allMatch)
            {
                // The configuration shared by the most devices is treated as the
                // reference; every other device is reported so the user knows
                // exactly what to fix.
                var refConfig = openJobs
                    .GroupBy(j => new { j.StartTimeTicks, j.IntervalSeconds })
                    .OrderByDescending(g => g.Count())
                    .First().Key;

                // GroupBy keeps groups in first-appearance order and OrderByDescending is stable,
                // so on a tie the group of the earliest selected device is the reference. Example:
                // A and B share a config and C differs, so only C is listed; with just two devices
                // that differ, the second is listed.
                List<DeviceJob> differing = openJobs.Where(j => j.StartTimeTicks != refConfig.StartTimeTicks
                    || j.IntervalSeconds != refConfig.IntervalSeconds).ToList();

                string details = string.Join("\r\n", differing.Select(j =>
                    $"{j.Info.SerialNumber}  -  Start: {new DateTime(j.StartTimeTicks).ToString(Constants.DATE_AND_TIME_FORMAT)}  |  Interval: {j.IntervalSeconds} sec"));

                foreach (DeviceJob j in differing)
                {
                    // Each differing device is also logged with its own start and interval.
                    Logger.Log($"START/INTERVAL MISMATCH {j.Info.SerialNumber} = {new DateTime(j.StartTimeTicks).ToString(Constants.DATE_AND_TIME_FORMAT)} / {j.IntervalSeconds} sec");
                }

                DialogResult fallback = MyMessageBox.ShowBox(
                    "The START TIME and STORE INTERVAL is NOT the same for all selected devices, so they cannot be combined into a single file.\r\n" +
                    "Device(s) that do NOT match:\r\n" + details + "\r\n" +
                    "Click OK to continue with SEPARATE download",
                    "Start Time and Interval Mismatch",
                    MyMessageBox.MyMessageButtons.OKCancel,
                    MyMessageBox.MyMessageIcon.Warning);

                // Cancel ends the run, so the devices opened in phase 1 are disconnected here;
                // nothing later would release them.
                if (fallback == DialogResult.Cancel)
                {
                    DisconnectAll(openJobs);
                    Constants.OFFLINE = false;
                    progressBarDownload.Visible = false;
                    return;
                }

                // The user agreed to fall back: every device is kept open and
                // is downloaded into its own file, exactly like the separate
                // -folder option, reusing the connections already made.
                await DownloadOpenJobsToSeparateAsync(openJobs);
                // The called method takes over the jobs, disconnects them and resets OFFLINE and
                // the bar itself, so this path returns with no further cleanup.
                return;
            }

            // Unique id for the temp file names. Each device writes to a temp
            // file first; the final file is only built once all succeeded.
            string tempDir = Path.GetTempPath();
            // The "N" format gives 32 hex digits without dashes; together with the index, each
            // name is unique per run and per device, e.g. LMmerge_<id>_0.lm for the first selected
            // device.
            string mergeId = Guid.NewGuid().ToString("N");
            for (int i = 0; i < openJobs.Count; i++)
            {
                // The index follows selection order, which the merge relies on.
                openJobs[i].TempPath = Path.Combine(tempDir, $"LMmerge_{mergeId}_{i}.lm");
            }

            // ------------------------------------------------------------
            // Phase 2: download every device to its own temp file, in parallel.
            // ------------------------------------------------------------
            int completed = 0;
            int total = openJobs.Count;
            ConcurrentBag<string> dlErrors = new ConcurrentBag<string>();
            // Set on any failure; a non-null value at the end means no success message and no
            // opening of the file.
            string mergeError = null;
            try
            {
                List<Task> dlTasks = new List<Task>();
                foreach (DeviceJob job in openJobs)
                {
                    var localJob = job;
                    dlTasks.Add(Task.Run(() =>
                    {
                        try
                        {
                            // A leftover file of the same name is removed, so the size check below
                            // sees only this run's output.
                            if (File.Exists(localJob.TempPath)) File.Delete(localJob.TempPath);
                            localJob.Main.FILE_NAME = localJob.TempPath;
                            localJob.Main.littleMasterDevice.IsMultipleDeviceFile = false;
                            localJob.Main.downloadBatch();

                            int done = Interlocked.Increment(ref completed);
                            // Downloads fill 0-90% and the merge the last 10%. Example with 4
                            // devices: 22, 45, 67, 90, then 100 after the merge.
                            UpdateProgress((done * 90) / total);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log($"DOWNLOAD FAILED {localJob.Info.SerialNumber} : {ex.ToString()}");
                            dlErrors.Add(localJob.Info.SerialNumber + ": " + ex.Message);
                        }
                    }));
                }

                await Task.WhenAll(dlTasks);

                // Any failed device stops the merge; the finally still disconnects all devices and
                // deletes every temp file.
                if (dlErrors.Count > 0)
                {
                    mergeError = "Some devices failed to download:\r\n\r\n" + string.Join("\r\n", dlErrors);
                }
                else
                {
                    // A device whose batch never started still writes a header-only
                    // .lm (a few hundred bytes). Refuse to merge that into a single
                    // "all-devices" file - it would silently be missing the data.
                    foreach (DeviceJob job in openJobs)
                    {
                        // The first device under 1024 bytes stops the loop, and its serial is the
                        // one reported.
                        if (!File.Exists(job.TempPath) || new FileInfo(job.TempPath).Length < 1024)
                        {
                            mergeError = "No data was downloaded for device " + job.Info.SerialNumber
                                + " (batch may not have started). Combined file not created.";
                            break;
                        }
                    }

                    // ------------------------------------------------------------
                    // Phase 3: merge the temp files in selection order into the
                    // final file.
                    // ------------------------------------------------------------
                    if (mergeError == null)
                    {
                        // The merge runs off the UI thread; its paths are listed in openJobs
                        // order, which is selection order.
                        await Task.Run(() => MergeLmFiles(openJobs.Select(j => j.TempPath).ToList(), finalFileName));

                        UpdateProgress(100);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches throws from the size check or the merge and turns them into the same
                // error report as download failures.
                Logger.Log("Single-file merge error : " + ex?.ToString());
                mergeError = ex.Message;
            }
            finally
            {
                // Runs on success and failure alike: the devices are released and the temp files
                // removed, each delete in its own try so one locked file does not stop the rest.
                DisconnectAll(openJobs);
                foreach (DeviceJob job in openJobs)
                {
                    try { if (job.TempPath != null && File.Exists(job.TempPath)) File.Delete(job.TempPath); }
                    catch (Exception ex) { Logger.Log("Temp cleanup error : " + ex.Message); }
                }
                Constants.OFFLINE = false;
                progressBarDownload.Visible = false;
            }

            // The error box appears only after cleanup, so the devices are already disconnected
            // while it is shown.
            if (mergeError != null)
            {
                MyMessageBox.ShowBox("Single-file download failed.\r\n" + mergeError, "Download",
                    MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }

            MyMessageBox.ShowBox($"All {openJobs.Count} devices were combined into a single file:\r\n{finalFileName}", "Download",
                MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);

            // The multi-device connections are closed and the data is on disk, so
            // the combined file can be loaded straight away.
            ReconnectDeviceAfterClose = false;
            Close();
            // These calls run after Close, inside the still-running async method; only the view is
            // used from here on, not this form's controls.
            lmView.RefreshActiveDeviceConnectionAfterDownload();
            lmView.openDownloadedBatch(finalFileName);
        }

        /// <summary>
        /// Reached when the devices are not in sync and the user chose to
        /// download them into separate files, reusing the already-open
        /// connections and asking for a folder once.
        /// </summary>
        private async Task DownloadOpenJobsToSeparateAsync(List<DeviceJob> jobs)
        {
            string folderPath;
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                folderDlg.Description = "Select a folder for the separate .lm files (one per device).";
                // Cancelling the folder ends the run; since this method owns the jobs passed in,
                // it disconnects them and clears the state its caller left set.
                if (folderDlg.ShowDialog() != DialogResult.OK)
                {
                    DisconnectAll(jobs);
                    Constants.OFFLINE = false;
                    progressBarDownload.Visible = false;
                    return;
                }
                folderPath = folderDlg.SelectedPath;
            }

            // Resets the bar to 0 for this pass, which downloads every job again from the start.
            ResetProgress();
            int completed = 0;
            int total = jobs.Count;
            ConcurrentBag<string> errors = new ConcurrentBag<string>();

            try
            {
                List<Task> tasks = new List<Task>();
                foreach (DeviceJob job in jobs)
                {
                    var localJob = job;
                    tasks.Add(Task.Run(() =>
                    {
                        try
                        {
                            // Same naming as the plain separate download:
                            // LM_<serial>_<timestamp>.lm in the chosen folder.
                            string timestamp = DateTime.Now.ToString("ddMMyyyyHHmmss");
                            string finalFileName = Path.Combine(folderPath,
                                $"LM_{localJob.Info.SerialNumber}_{timestamp}.lm");
                            localJob.Main.FILE_NAME = finalFileName;
                            localJob.Main.littleMasterDevice.IsMultipleDeviceFile = false;
                            localJob.Main.downloadBatch();

                            int done = Interlocked.Increment(ref completed);
                            // Same percentage rule as the plain separate download, done*100/total
                            // over the successful devices.
                            UpdateProgress((done * 100) / total);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log($"DOWNLOAD FAILED {localJob.Info.SerialNumber} : {ex.ToString()}");
                            errors.Add(localJob.Info.SerialNumber + ": " + ex.Message);
                        }
                    }));
                }

                await Task.WhenAll(tasks);
                UpdateProgress(100);

                if (errors.Count > 0)
                {
                    MyMessageBox.ShowBox("Some devices failed to download:\r\n" + string.Join("\r\n", errors),
                        "Download", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Warning);
                }
                else
                {
                    MyMessageBox.ShowBox("All devices downloaded successfully (separate files).", "Download",
                        MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
                }
            }
            finally
            {
                // The jobs are always disconnected and OFFLINE cleared here, whatever the
                // downloads did.
                DisconnectAll(jobs);
                Constants.OFFLINE = false;
                progressBarDownload.Visible = false;
            }
        }

        /// <summary>
        /// Concatenates the per-device temp .lm files into one file and writes
        /// the number of devices into the header of the combined file.
        /// </summary>
        private static void MergeLmFiles(List<string> orderedTempFiles, string finalPath)
        {
            // Any existing file at the destination is replaced.
            if (File.Exists(finalPath)) File.Delete(finalPath);

            using (FileStream outStream = new FileStream(finalPath, FileMode.Create, FileAccess.Write))
            {
                for (int i = 0; i < orderedTempFiles.Count; i++)
                {
                    // Each temp file is read whole into memory and written as one block, in list
                    // order.
                    byte[] bytes = File.ReadAllBytes(orderedTempFiles[i]);

                    // The first file is copied exactly as read; the Math.Min bound keeps a file
                    // shorter than 18 bytes from running past its end.
                    if (i > 0)
                    {
                        // The first 18 bytes of every later block are cleared.
                        for (int j = 0; j < Math.Min(18, bytes.Length); j++) bytes[j] = 0;
                    }

                    outStream.Write(bytes, 0, bytes.Length);
                }
            }

            // Tell the reader how many devices' data are stored in this file.
            LittleMasterFile lmFile = new LittleMasterFile(finalPath, "rw");
            try
            {
                // Offset 16 lies inside the first file's copied header; the count is written as a
                // 16-bit value, e.g. 3 for three devices.
                lmFile.seek(16);
                lmFile.writeShort((short)orderedTempFiles.Count);
                // The count changes the signed bytes, so the file is signed again.
                lmFile.writeMD5();
            }
            finally
            {
                // The file is closed even if the write or signing throws; the exception still
                // reaches the caller's catch.
                lmFile.close();
            }
        }

        /// <summary>
        /// Called on the UI thread before work starts; DoEvents lets the bar show and repaint
        /// before the first await.
        /// </summary>
        private void ResetProgress()
        {
            progressBarDownload.Visible = true;
            progressBarDownload.Style = ProgressBarStyle.Continuous;
            progressBarDownload.Minimum = 0;
            progressBarDownload.Maximum = 100;
            progressBarDownload.Value = 0;
            lblProgress.Text = "0%";
            Application.DoEvents();
        }

        /// <summary>
        /// Safe to call from worker tasks: the value is clamped to 0-100 and the control update is
        /// posted with BeginInvoke to the bar's thread, so the tasks never touch controls directly.
        /// </summary>
        private void UpdateProgress(int percent)
        {
            if (percent < 0) percent = 0;
            if (percent > 100) percent = 100;

            // BeginInvoke needs a window handle, so without one the update is dropped instead.
            if (progressBarDownload.IsHandleCreated)
            {
                progressBarDownload.BeginInvoke(new Action(() =>
                {
                    progressBarDownload.Value = percent;
                    progressBarDownload.Refresh();
                    lblProgress.Text = percent.ToString() + "%";
                }));
            }
        }

        /// <summary>
        /// Per-device state shared between phases: the connection, its batch start and interval for
        /// the comparison, and the temp path used only in combined mode.
        /// </summary>
        private sealed class DeviceJob
        {
            public ConnectedDeviceInfo Info;
            public LittleMasterMain Main;
            public long StartTimeTicks;
            public int IntervalSeconds;
            public string TempPath;
        }

        /// <summary>
        /// Tolerates a null list and null entries and logs a failing disconnect instead of
        /// throwing, so one device's error does not leave the rest connected.
        /// </summary>
        private static void DisconnectAll(List<DeviceJob> jobs)
        {
            if (jobs == null) return;
            foreach (DeviceJob job in jobs)
            {
                if (job == null) continue;
                try
                {
                    // Null-conditional calls skip a job whose LittleMasterMain or device object
                    // was never set.
                    job.Main?.littleMasterDevice?.disconnectDevice();
                }
                catch (Exception ex)
                {
                    Logger.Log("Disconnect error : " + ex.Message);
                }
            }
        }

        // ------------------------------------------------------------------
        // Designer-generated portion.
        // ------------------------------------------------------------------

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components only when called from Dispose, not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the Load, FormClosed and button Click handlers; the
        /// progress bar starts hidden and is only shown by ResetProgress.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDeviceDownloadForm));
            this.lblTitle = new System.Windows.Forms.Label();
            this.clbDevices = new System.Windows.Forms.CheckedListBox();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.progressBarDownload = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(82, 15);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Select Device :";
            //
            // clbDevices
            //
            this.clbDevices.FormattingEnabled = true;
            this.clbDevices.Location = new System.Drawing.Point(12, 47);
            this.clbDevices.Name = "clbDevices";
            this.clbDevices.Size = new System.Drawing.Size(518, 184);
            this.clbDevices.TabIndex = 1;
            //
            // btnCheckAll
            //
            this.btnCheckAll.Location = new System.Drawing.Point(12, 247);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(203, 28);
            this.btnCheckAll.TabIndex = 2;
            this.btnCheckAll.Text = "Check All";
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            //
            // btnDownload
            //
            this.btnDownload.Location = new System.Drawing.Point(327, 247);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(203, 28);
            this.btnDownload.TabIndex = 3;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            //
            // progressBarDownload
            //
            this.progressBarDownload.Location = new System.Drawing.Point(237, 12);
            this.progressBarDownload.Name = "progressBarDownload";
            this.progressBarDownload.Size = new System.Drawing.Size(264, 27);
            this.progressBarDownload.TabIndex = 4;
            this.progressBarDownload.Visible = false;
            //
            // lblProgress
            //
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(507, 18);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(23, 15);
            this.lblProgress.TabIndex = 5;
            this.lblProgress.Text = "0%";
            //
            // MultiDeviceDownloadForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 290);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBarDownload);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnCheckAll);
            this.Controls.Add(this.clbDevices);
            this.Controls.Add(this.lblTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MultiDeviceDownloadForm";
            this.Text = "Multi Device Download Form";
            this.Load += new System.EventHandler(this.MultiDeviceDownloadForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MultiDeviceDownloadForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container for designer components, disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckedListBox clbDevices;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.ProgressBar progressBarDownload;
        private System.Windows.Forms.Label lblProgress;
    }
}
