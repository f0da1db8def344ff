/*
 * Runs the main form's startup and its file, device and report menu actions. On load it sizes the
 * toolbar, reads the date and decimal format settings, logs a banner and shows the login dialog.
 * The user's role and allowed activities then decide whether the form opens offline or sets
 * pendingStartupConnect. When that flag is set, LMDisp_Shown builds the device connection on a
 * background task and passes the result back to the UI thread with BeginInvoke. Each menu handler
 * first checks for a logged-in user and the needed activity, then opens a batch file, connects,
 * exports or shows a dialog. GetLmData and openDownloadedBatch fill the shared fields that the
 * graph, filter and report actions later read.
 */
using AuditTrail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using ZedGraph;
using System.Threading.Tasks;

namespace LMView
{
    public partial class LMView : System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Returns the session devices when there are any, and otherwise the connected devices.
        /// Either way the caller gets a new list, so adding or removing entries does not change the
        /// form's own collections.
        /// </summary>
        public List<ConnectedDeviceInfo> GetUserSelectedDevices()
        {
            if (sessionDevices != null && sessionDevices.Count > 0) return sessionDevices.ToList();
            return connectedDevices.ToList();
        }



        /// <summary>
        /// Returns the text between the second and third '#' in a device path. For example,
        /// "w#x#y#z" gives "y". A blank path, or one with fewer than three '#' characters, gives
        /// "UNKNOWN".
        /// </summary>
        private string GetInstanceId(string devicePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(devicePath)) return "UNKNOWN";
                int first = devicePath.IndexOf('#');
                if (first < 0) return "UNKNOWN";
                int second = devicePath.IndexOf('#', first + 1);
                if (second < 0) return "UNKNOWN";
                int third = devicePath.IndexOf('#', second + 1);
                if (third < 0) return "UNKNOWN";
                // The start index is one past the second '#' and the length stops just before the
                // third. With "w#x#y#z", second is 3 and third is 5, so Substring(4, 1) returns
                // "y".
                return devicePath.Substring(second + 1, third - second - 1);
            }
            catch
            {
                // Any exception also maps to the same "UNKNOWN" marker, so callers never see an
                // exception from this method.
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// GUISetup runs before the login dialog, so the window is already sized and its formats
        /// set while the user logs in.
        /// </summary>
        private void LMDisp_Load(object sender, EventArgs e)
        {
            GUISetup();

            Logger.Log("");
            Logger.Log("**********************************************************************");
            Logger.Log("");
            Logger.Log("LittleMaster System Started : " + DateTime.Now.ToString("dd-MMM-yyyy  HH:mm:ss"));
            Logger.Log("");
            Logger.Log("**********************************************************************");
            Logger.Log("");

            // auditTrailControl shows the modal login. It returns true after a successful login,
            // and it ends the process when the dialog is cancelled.
            if (this.auditTrailControl())
            {
                // If no user is logged in, control goes back to the container's login handling and
                // nothing else happens here.
                if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
                {
                    LMViewContainer.Get().auditTrailControl();
                }
                else if (ApplicationSystem.getCurrentStatus().getLoggedInUser().getRoles().Contains("ADMIN"))
                {
                    // Admins always start offline. No device connection is tried for them at
                    // startup.
                    Constants.OFFLINE = true;
                    setVisibleProperty(true);
                }
                else if (ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.DEVICE_CONNECTION)))

                {
                    // The device list is refreshed before SelectedDevicePath is read. An empty
                    // path makes the form open offline instead of connecting.
                    RefreshConnectedDeviceList(true);
                    if (string.IsNullOrWhiteSpace(refObject.SelectedDevicePath))
                    {
                        Constants.OFFLINE = true;
                        setVisibleProperty(true);
                    }
                    else
                    {
                        // The connect itself is left to LMDisp_Shown, which reads and clears this
                        // flag, so it runs only once the form is on screen.
                        pendingStartupConnect = true;
                    }
                }
                else
                {
                    // A user with neither the admin role nor the connection activity gets only
                    // this message. The form stays up, neither offline nor connected.
                    MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // This branch runs when the login check returns false. It may then open a batch
                // whose path is given in a text file.
                try
                {
                    // This is a relative name, so the file is looked up in the current working
                    // directory. Only its first line is read, as the full path of a batch file.
                    string fileName = "UniversalFilePathToOpen.txt";
                    if (File.Exists(fileName))
                    {
                        if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
                        {
                            LMViewContainer.Get().auditTrailControl();
                            // Returning here skips reading the text file and writing the audit
                            // record.
                            return;
                        }
                        else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.VIEW_OFFLINE_DATA)))
                        {
                            MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }



                        using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
                        {
                            String line = sr.ReadLine();
                            // A blank first line or a path that doesn't exist is skipped without a
                            // message. The audit entry below is still written, since it sits
                            // outside this check.
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                if (File.Exists(line))
                                {
                                    openDownloadedBatch(line);
                                }
                            }
                        }

                        // Activity code 11 is the same one the Downloaded Batches menu writes when
                        // a batch is viewed. The timestamp is the current tick count.
                        AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 11, "View offline batch '" + openFileDialog.SafeFileName + "' by " + ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
                    }
                }

                catch (System.Exception exc)
                {

                }
            }
        }


        /// <summary>
        /// Does nothing unless LMDisp_Load set pendingStartupConnect for a user allowed to connect
        /// to a device.
        /// </summary>
        private void LMDisp_Shown(object sender, EventArgs e)
        {
            if (!pendingStartupConnect)
                return;

            // The flag is cleared first, so this startup connect is tried at most once.
            pendingStartupConnect = false;
            // The connect and refresh buttons stay disabled while the background connect runs.
            // Every outcome below turns them back on from the UI thread.
            SetStartupConnectControlsEnabled(false);
            // The path is copied into a local before Task.Run, so the background work uses the
            // value selected at this moment.
            string devicePath = refObject.SelectedDevicePath;

            // LittleMasterMain is built off the UI thread, so a slow device open does not freeze
            // the window.
            Task.Run(() =>
            {
                try
                {
                    // If the constructor throws, the outer catch handles it and the form falls
                    // back to offline mode.
                    LittleMasterMain localLittleMasterMain = new LittleMasterMain(this, devicePath);

                    // There is a fixed two-second wait after construction before the object is
                    // handed to the UI thread.
                    Thread.Sleep(2000);

                    try
                    {
                        // BeginInvoke on a disposed form throws. If the form closes between this
                        // check and the call, the empty catch around it absorbs the exception.
                        if (this.IsDisposed) return;
                        this.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                // The field is set only on the UI thread, together with the
                                // offline flag, so UI code never sees a half-set connection.
                                littleMasterMain = localLittleMasterMain;
                                littleMasterMain.setOffline(Constants.OFFLINE);

                                // Current data is shown only when the form is online and the
                                // device type value is not zero.
                                if (!Constants.OFFLINE &&
                                    (int)Constants.LMDeviceType != 0)
                                {
                                    showCurrentData();
                                }
                            }
                            catch (Exception ex2)
                            {
                                // If the current-data display fails, the form switches to the
                                // offline view but still keeps the new littleMasterMain.
                                Logger.Log("Startup current-data display failed, opening offline : " + ex2);
                                Constants.OFFLINE = true;
                                setVisibleProperty(true);
                            }
                            finally
                            {
                                // Runs on success and on failure, so the buttons are never left
                                // disabled after the startup attempt.
                                SetStartupConnectControlsEnabled(true);
                            }
                        }));
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    // The connect failed before any UI change, so the whole fallback below runs in
                    // one UI-thread call.
                    Logger.Log("Startup device connect failed, opening offline : " + ex);

                    try
                    {
                        if (this.IsDisposed) return;
                        this.BeginInvoke(new Action(() =>
                        {
                            Constants.OFFLINE = true;
                            setVisibleProperty(true);
                            SetStartupConnectControlsEnabled(true);
                        }));
                    }
                    catch { }
                }
            });
        }

        /// <summary>
        /// Null checks let this run even when either button does not exist on the form.
        /// </summary>
        private void SetStartupConnectControlsEnabled(bool enabled)
        {
            if (connectSelectedButton != null)
                connectSelectedButton.Enabled = enabled;
            if (refreshDeviceListButton != null)
                refreshDeviceListButton.Enabled = enabled;
        }

        /// <summary>
        /// To initialize GUI
        /// </summary>
        private void GUISetup()
        {
            this.Text = "LMView_Universal";

            // The setting is an index into Constants.dateFormats, and an empty string picks index
            // 0. A missing key passes null to Convert.ToInt16, which also gives 0. A non-numeric
            // or out-of-range value throws here.
            string dateFormatIndexStr = System.Configuration.ConfigurationManager.AppSettings[Constants.DATE_FORMAT_KEY];
            Constants.DATE_AND_TIME_FORMAT = (dateFormatIndexStr == "") ? Constants.dateFormats[0] : Constants.dateFormats[Convert.ToInt16(dateFormatIndexStr)];

            string decimalFormatIndexStr = System.Configuration.ConfigurationManager.AppSettings[Constants.DECIMAL_FORMAT_KEY];
            // Uses the same index rule as the date format, applied to Constants.decimalFormats.
            Constants.DECIMAL_FORMAT = (decimalFormatIndexStr == "") ? Constants.decimalFormats[0] : Constants.decimalFormats[Convert.ToInt16(decimalFormatIndexStr)];

            // Scales the menu height at 24 pixels per 1024 of screen height, using integer
            // division. For example, a 768-pixel-high screen gives 768*24/1024 = 18.
            int initialHeight = (Screen.GetBounds(this).Height * 24) / 1024;
            menuStripLMDisp.Height = initialHeight;
            // The icon size is 47 pixels per 1280 of screen width. A 1920-wide screen gives
            // 1920*47/1280 = 70 after truncation, and the toolbar then gets 70 + 3 = 73.
            int initialHeight1 = (Screen.GetBounds(this).Width * 47) / 1280;
            toolStripLMDisp.Height = initialHeight1 + 3;
            toolStripLMDisp.ImageScalingSize = new Size(initialHeight1, initialHeight1);
            // Every toolbar button and spacer label gets the same square size, so icons and gaps
            // line up at any screen size.
            connectToLMButton.Size = new Size(initialHeight1, initialHeight1);
            goOfflineButton.Size = new Size(initialHeight1, initialHeight1);
            space1Label.Size = new Size(initialHeight1, initialHeight1);
            downloadedBatchesButton.Size = new Size(initialHeight1, initialHeight1);
            downloadBatchFromLMMenuItem.Size = new Size(initialHeight1, initialHeight1);
            stopBatchButton.Size = new Size(initialHeight1, initialHeight1);
            space2Label.Size = new Size(initialHeight1, initialHeight1);
            viewGraphButton.Size = new Size(initialHeight1, initialHeight1);
            exportToCSVButton.Size = new Size(initialHeight1, initialHeight1);
            PDFReportButton.Size = new Size(initialHeight1, initialHeight1);
            space3Label.Size = new Size(initialHeight1, initialHeight1);
            currentDataButton.Size = new Size(initialHeight1, initialHeight1);
            filterTabularDataButton.Size = new Size(initialHeight1, initialHeight1);
            space4Label.Size = new Size(initialHeight1, initialHeight1);
            calculateMKTButton.Size = new Size(initialHeight1, initialHeight1);
            unitConversionButton.Size = new Size(initialHeight1, initialHeight1);
            space5Label.Size = new Size(initialHeight1, initialHeight1);
            lmHelpButton.Size = new Size(initialHeight1, initialHeight1);
            exitLMButton.Size = new Size(initialHeight1, initialHeight1);
            spaceLabel6.Size = new Size(initialHeight1, initialHeight1);

            // The left pane gets one fifth of the form width. For example, a 1000-pixel form gives
            // a splitter distance of 200.
            splitContainer2.SplitterDistance = this.Width / 5;

            factoryMenuItem.Visible = false;

        }

        /// <summary>
        /// To handle login process
        /// </summary>
        private bool auditTrailControl()
        {
            // The file menu and the user-name label are made visible before the login dialog,
            // whatever role the user turns out to have.
            this.fileMenuItem.Visible = true;
            lblUserName.Visible = true;

            using Login login = new Login();
            login.StartPosition = FormStartPosition.CenterScreen;

            // Any result other than OK ends the process through Environment.Exit.
            if (login.ShowDialog() == DialogResult.OK)
            {
                // The logged-in user is read back from the application status and kept in
                // this.user. A null user after OK also ends the process.
                this.user = ApplicationSystem.getCurrentStatus().getLoggedInUser();
                if (this.user == null)
                {
                    Environment.Exit(0);
                    return false;
                }

                // The user name is shown at the right end of the strip.
                lblUserName.Text = user.getUserName();
                lblUserName.TextAlign = ContentAlignment.BottomCenter;
                lblUserName.Alignment = ToolStripItemAlignment.Right;

                if (user != null)
                {
                    // Admins see the admin menu items, while device, batch, report, MKT and
                    // data-view controls are disabled.
                    if (user.getRoles().Contains("ADMIN"))
                    {
                        this.viewAuditTrailMenuItem.Visible = true;
                        this.databaseBackupMenuItem.Visible = true;
                        this.databaseRestoreMenuItem.Visible = true;
                        this.updateAdminPasswordMenuItem.Visible = true;
                        this.usersMenuItem.Visible = true;
                        this.activityMenuItem.Visible = true;
                        this.configurationMenuItem.Visible = true;
                        this.sep0MenuItem.Visible = true;
                        this.downloadedBatchesButton.Enabled = false;
                        this.connectToLMButton.Enabled = false;
                        this.offlineMenuItem.Enabled = false;
                        this.lmMenuItem.Enabled = false;
                        this.dataFormatsMenuItem.Enabled = false;

                        this.downloadedBatchesButton.Enabled = false;
                        this.dataFormatsMenuItem.Enabled = false;
                        this.viewGraphButton.Enabled = false;
                        this.filterTabularDataButton.Enabled = false;
                        this.exportToCSVButton.Enabled = false;
                        this.PDFReportButton.Enabled = false;
                        this.currentDataButton.Enabled = false;
                        this.connectToLMButton.Enabled = false;
                        this.goOfflineButton.Enabled = false;
                        this.setupBatchMultipleDeviceButton.Enabled = false;
                        this.stopBatchButton.Enabled = false;
                        this.downloadStoredBatchFromLMButton.Enabled = false;
                        this.calculateMKTButton.Enabled = false;
                        return true;

                    }
                    else
                    {
                        // A non-admin whose activity list is null or empty is logged off and the
                        // process exits, so no non-admin session starts without activities.
                        if (user.getActivitys() == null || user.getActivitys().Count == 0)
                        {
                            MessageBox.Show("You are not authorized for any activity. Please contact your admin.", "Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ApplicationSystem.logoff();
                            Environment.Exit(0);
                            return false;
                        }

                        // Non-admins get the admin items hidden, along with the exit entry and its
                        // separator. File open and connect are enabled, and the graph, filter,
                        // export, PDF and current-data buttons are disabled.
                        this.dataFormatsMenuItem.Enabled = false;

                        this.viewAuditTrailMenuItem.Visible = false;
                        this.databaseBackupMenuItem.Visible = false;
                        this.databaseRestoreMenuItem.Visible = false;
                        this.usersMenuItem.Visible = false;
                        this.activityMenuItem.Visible = false;
                        this.configurationMenuItem.Visible = false;
                        this.sep0MenuItem.Visible = false;
                        this.downloadedBatchesButton.Enabled = true;
                        this.connectToLMButton.Enabled = true;
                        this.offlineMenuItem.Enabled = true;
                        this.sep1MenuItem.Visible = false;
                        this.exitMenuItem.Visible = false;

                        this.viewGraphButton.Enabled = false;
                        this.filterTabularDataButton.Enabled = false;
                        this.exportToCSVButton.Enabled = false;
                        this.PDFReportButton.Enabled = false;
                        this.currentDataButton.Enabled = false;
                        this.updateAdminPasswordMenuItem.Visible = false;
                        return true;
                    }

                }
                else
                {
                    // This returns false and the process keeps running, unlike the other false
                    // returns, which exit first.
                    return false;
                }
            }
            else
            {
                Environment.Exit(0);
                return false;
            }
        }

        /// <summary>
        /// To handle downloaded file open from disk
        /// </summary>
        private void downloadedBatchesMenuItem_Click(object sender, EventArgs e)
        {

            // Opening a saved batch needs the VIEW_OFFLINE_DATA activity.
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.VIEW_OFFLINE_DATA)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    // FileName is reset to empty first. A cancelled dialog then leaves it empty,
                    // and the audit check at the end writes nothing.
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.Title = "Open LM File";
                    openFileDialog.FileName = "";

                    // The dialog lists only files with the .lm extension.
                    openFileDialog.Filter = "LM File|*.lm";

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (openFileDialog.FileName != "")
                        {
                            openDownloadedBatch(openFileDialog.FileName);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    // An exception while opening returns before the audit entry, so a failed open
                    // is not recorded as viewed.
                    return;
                }
                // Records activity 11 with the chosen file's name without its folder.
                if (openFileDialog.FileName != "")
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 11, "View offline batch '" + openFileDialog.SafeFileName + "' by " + ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
            }

        }

        /// <summary>
        /// Opens the file and sets openedLMFileName, littleMasterFileData and
        /// littleMasterDataTable, so later actions work on this file. It then builds one column per
        /// unit for each enabled device, loads the rows and returns the filled table.
        /// </summary>
        public DataTable GetLmData(string fileName)
        {
            DataTable dataTable = new DataTable();
            openedLMFileName = fileName;
            LittleMasterFile f = new LittleMasterFile(openedLMFileName, "r");
            littleMasterFileData = new LittleMasterFileData(openedLMFileName);
            littleMasterDataTable = new LittleMasterDataTable(littleMasterFileData);

            // The stored start and stop times are multiplied by 10000, which is the number of
            // ticks in one millisecond, and added to a fixed tick offset to form the initial
            // filter range.
            littleMasterDataTable.filterMinDateTime = new DateTime(littleMasterFileData.getStartTime() * 10000 + 621356166000000000);
            littleMasterDataTable.filterMaxDateTime = new DateTime(littleMasterFileData.getStopTime() * 10000 + 621356166000000000);

            // setColumnList runs with 0 first. It then runs with 1 for Celsius or pressure units,
            // or 3 for Fahrenheit, and finally with 2 when the file reports sensor type 'B'.
            littleMasterDataTable.initColumnList();
            littleMasterDataTable.setColumnList(0);

            // Pressure units share index 1 and the Temp_C unit type with Celsius.
            if (littleMasterFileData.getUnit() == 'C' || Constants.IsPressureUnit(littleMasterFileData.getUnit()))
            {
                littleMasterDataTable.setColumnList(1);
                strTempType = Constants.enumDataUnit.Temp_C;
            }

            if (littleMasterFileData.getUnit() == 'F')
            {
                littleMasterDataTable.setColumnList(3);
                strTempType = Constants.enumDataUnit.Temp_F;
            }

            if (littleMasterFileData.getSupportedSensors() == 'B')
            {
                littleMasterDataTable.setColumnList(2);
                strRHType = Constants.enumDataUnit.Humidity_RH;
            }

            #region Columns.Add

            // The first column, under name index 0, is added before any device columns.
            littleMasterDataTable.Columns.Add(littleMasterDataTable.getColumnName(0), System.Type.GetType("System.String"));

            // For each device, the filter range is widened to cover its tagged data. Only the
            // first and last tag entries are compared, so the tag list is taken to be in time
            // order.
            foreach (LMDevice lmDevice in littleMasterFileData.getEnableLMDevices())
            {
                if (lmDevice.TaggedData.Count > 0)
                {
                    if (lmDevice.TaggedData[0].TagTime < littleMasterDataTable.filterMinDateTime) littleMasterDataTable.filterMinDateTime = lmDevice.TaggedData[0].TagTime;
                    if (lmDevice.TaggedData[lmDevice.TaggedData.Count - 1].TagTime > littleMasterDataTable.filterMaxDateTime)
                        littleMasterDataTable.filterMaxDateTime = lmDevice.TaggedData[lmDevice.TaggedData.Count - 1].TagTime;
                }

                // Celsius and pressure columns are both named with the index-1 name. Only the
                // caption shows the real unit: for example, serial S1 with a pressure unit gets
                // the caption "S1", then the operator name, then "(unit label)".
                if (lmDevice.BatchConfiguration.getUnit() == 'C' || Constants.IsPressureUnit(lmDevice.BatchConfiguration.getUnit()))
                {

                    char du = lmDevice.BatchConfiguration.getUnit();
                    string unitLabel = du == 'C' ? littleMasterDataTable.getColumnName(1) : "(" + Constants.GetUnitLabel(du) + ")";
                    // Column names join the serial number and unit name, so two enabled devices
                    // with the same serial and unit would raise a duplicate-name exception in
                    // Columns.Add.
                    littleMasterDataTable.Columns.Add(lmDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(1), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lmDevice.SerialNumber + "\n" + lmDevice.BatchConfiguration.getOperatorName() + "\n" + unitLabel;

                }

                if (lmDevice.BatchConfiguration.getUnit() == 'F')
                {
                    littleMasterDataTable.Columns.Add(lmDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(3), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lmDevice.SerialNumber + "\n" + lmDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(3);
                }

                // The humidity column depends on each device's own sensor type, not on the
                // file-level value checked above.
                if (lmDevice.SupportedSensors == 'B')
                {
                    littleMasterDataTable.Columns.Add(lmDevice.SerialNumber + "\n" + littleMasterDataTable.getColumnName(2), System.Type.GetType("System.String"));
                    littleMasterDataTable.Columns[littleMasterDataTable.Columns.Count - 1].Caption = lmDevice.SerialNumber + "\n" + lmDevice.BatchConfiguration.getOperatorName() + "\n" + littleMasterDataTable.getColumnName(2);
                }
            }
            #endregion

            // Rows are loaded only after every column exists.
            littleMasterDataTable.loadDataTable(false);
            return littleMasterDataTable;
        }
        public void openDownloadedBatch(string fileName)
        {
            LittleMasterFile littleMasterFile = new LittleMasterFile(fileName, "r");
            // The file's checksum is checked before anything is loaded, and altered files are
            // refused: only an accepted file becomes the one opened.
            bool accepted = littleMasterFile.checkMD5();
            // The file is closed before branching, so it is released whether or not it passes the
            // check.
            littleMasterFile.close();
            if (!accepted)
            {
                MyMessageBox.ShowBox("Can not open selected file. File is Altered.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                return;
            }
            // The name is stored only for an accepted file, and it is stored before
            // downloadedBatches, which takes no file argument.
            openedLMFileName = fileName;
            downloadedBatches();
        }

        /// <summary>
        /// To connect to usb device
        /// </summary>
        private void connectToLittleMasterMenuItem_Click(object sender, EventArgs e)
        {
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.DEVICE_CONNECTION)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {
                    // The offline flag is cleared before the connect attempt, and it is not set
                    // back here if the attempt fails.
                    Constants.OFFLINE = false;

                    ConnectedDeviceInfo selectedDevice = GetDeviceForConnect();
                    // Any exception from choosing or connecting a device is swallowed. The audit
                    // entry below is still written.
                    ConnectToLittleMaster(selectedDevice);
                }
                catch (System.Exception exc) { }

                // Activity 7 is logged either way. The message records either the device serial
                // number or a failed connection, depending on whether littleMasterMain and its
                // device exist.
                if (littleMasterMain == null || littleMasterMain.littleMasterDevice == null)
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 7,
                    "Device does not connected by " + ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
                else
                    AuditTrail.AuditTrailADO.getInstance().saveAuditActivity(DateTime.Now.Ticks, ApplicationSystem.getCurrentStatus().getLoggedInUser().getUid(), 7,
                    littleMasterMain.littleMasterDevice.getSerialNumber() + " device connected by " + ApplicationSystem.getCurrentStatus().getLoggedInUser().getUserName(), "", "");
            }
        }
        /// <summary>
        /// Runs the same two connect steps as the menu handler, but without the permission check,
        /// the offline-flag change or the audit entry. Any exception reaches the caller.
        /// </summary>
        public void ConnectDevice()
        {
            ConnectedDeviceInfo selectedDevice = GetDeviceForConnect();
            ConnectToLittleMaster(selectedDevice);
        }

        /// <summary>
        /// To handle date time and temperature unit change menu click
        /// </summary>
        private void dateFormatsMenuItem_Click(object sender, EventArgs e)
        {
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.CHANGE_DATA_FORMATS)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                try
                {

                    frmDateFormats = new DataFormats(this);
                    frmDateFormats.StartPosition = FormStartPosition.CenterScreen;
                    frmDateFormats.ShowDialog();

                    // After the formats dialog closes, the tables are rebuilt from
                    // littleMasterFileData and redrawn, so the new formats show in every view. Any
                    // failure here shows one generic error.
                    initDataTables(littleMasterFileData);
                    loadDataTables();
                    showMultipleMEIData();
                    showBatchData(true);
                }
                catch (System.Exception exc)
                {
                    MyMessageBox.ShowBox("Error during data formating.", "Error",
                        MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// To export to csv format
        /// </summary>
        private void exportMenuItem_Click(object sender, EventArgs e)
        {
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.REPORT_GENERATED)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The activation energy is asked for before the save dialog, and 83.144 is offered
                // as the default.
                double activationEnergy = 83.144;

                InputBoxResult returnValue = InputBox.Show("Input Activation Energy :", "Mean Kinetic Temperature Calculation", activationEnergy.ToString());

                if (returnValue.ReturnCode == DialogResult.OK)
                {
                    if (!Constants.IsNumeric(returnValue.Text))
                    {
                        MyMessageBox.ShowBox("Activation Energy value must be numeric.",
                            "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
                        // A non-numeric entry shows an error, and then the handler calls itself to
                        // ask again. This repeats until a number is entered or the input box is
                        // cancelled.
                        exportMenuItem_Click(sender, e);
                    }
                    else
                    {
                        // double.Parse uses the current culture and runs only after
                        // Constants.IsNumeric has accepted the text.
                        activationEnergy = double.Parse(returnValue.Text);
                        // The MKT data is computed with the entered value before the export, and
                        // the same value is passed to exportToCSV.
                        showMKTdata(activationEnergy);

                        SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                        saveFileDialog1.Filter = "csv files (*.csv)|*.csv";
                        saveFileDialog1.FilterIndex = 1;
                        saveFileDialog1.RestoreDirectory = true;

                        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            // Nothing is written if the save name is empty or dt has not been
                            // filled.
                            if (saveFileDialog1.FileName != "" && dt != null)
                            {
                                var dtBatchConfig = littleMasterFileData.BatchConfigurationDataTable();
                                var dtTemperatureAlarmConfig = littleMasterFileData.TempAlarmConfigurationDataTable();
                                var dtHumidityAlarmConfig = littleMasterFileData.RHAlarmConfigurationDataTable();
                                string productCode = littleMasterFileData.getProductCode();

                                // Counts as an external master when the product code is non-empty
                                // and maps to LMExternal, or when the code is a transit device.
                                // The transit check also runs on an empty code.
                                bool isExternalMaster =
                                    (!string.IsNullOrEmpty(productCode) && Constants.getLMType(productCode) == Constants.LMType.LMExternal) ||
                                    Constants.IsTransitDevice(productCode);

                                LittleMasterTableGridView lmDataGridView = new LittleMasterTableGridView();
                                lmDataGridView.exportToCSV(dtTemperatureAlarmConfig, dtHumidityAlarmConfig, dtBatchConfig, dt, dtMinMaxDataTable, activationEnergy, saveFileDialog1.FileName, isExternalMaster);
                            }
                        }
                    }
                }
            }
        }

        private void PDFReportButton_Click(object sender, EventArgs e)
        {
            if (ApplicationSystem.getCurrentStatus().getLoggedInUser() == null)
            {
                LMViewContainer.Get().auditTrailControl();
            }
            else if (!ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(ToAuditActivity(enumActivity.REPORT_GENERATED)))
            {
                MessageBox.Show("Not authorized. \r\nPlease contact your admin for authorization.", "User Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The report dialog gets the shared tables, the file data and the current filter
                // range. Any exception is swallowed, and the using block disposes the dialog after
                // it closes.
                try
                {
                    using GenerateReport generateReport = new GenerateReport(littleMasterDataTable, dtAlarmDataTable, dtBatchAlarmDataTable, dtChannelDataTable, dtMKTDataTable, dtDataTagDataTable, dtTagDataTable, littleMasterFileData, Constants.ReportFormat.PDF,
                    strTempType, strRHType, littleMasterDataTable.filterMinDateTime, littleMasterDataTable.filterMaxDateTime);
                    generateReport.ShowDialog();
                }
                catch { }
            }
        }

        private void viewGraphButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The main table is passed as it is, with no scrub, unlike the tag table below.
                var dtMain = littleMasterDataTable;

                // The graph scrubs a copy, so the grid and later exports keep OVER and UNDER.
                // The first two columns of the tag table are skipped.
                var dtDataTag = dtTagDataTable == null ? null : dtTagDataTable.DefaultView.ToTable();
                ScrubNonNumericForGraph(dtDataTag, startColumn: 2);

                // Show is modeless, so several graph windows can be open at once. Each one is
                // titled with the opened file's name.
                GraphUtilityForm graphUtilityForm = new GraphUtilityForm(dtBatchAlarmDataTable, dtAlarmDataTable, dtDataTag, dtMain);
                graphUtilityForm.Text = Path.GetFileName(openedLMFileName);
                graphUtilityForm.Show();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Graph Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// From startColumn onward, any non-blank cell that parses as a number in neither the
        /// current culture nor the invariant culture is replaced with "NaN". For example, "OVER"
        /// becomes "NaN", while "25.3" is kept. Blank cells stay blank.
        /// </summary>
        private static void ScrubNonNumericForGraph(DataTable table, int startColumn)
        {
            if (table == null) return;

            for (int r = 0; r < table.Rows.Count; r++)
            {
                for (int c = startColumn; c < table.Columns.Count; c++)
                {
                    string s = Convert.ToString(table.Rows[r][c]);
                    if (string.IsNullOrWhiteSpace(s))
                    {
                        continue;
                    }

                    double ignore;
                    // NumberStyles.Any also accepts currency symbols, thousands separators and
                    // exponents. A cell like "1,234" is therefore kept as a number, not replaced.
                    bool parsed =
                        double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out ignore)
                        || double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out ignore);

                    if (!parsed) table.Rows[r][c] = "NaN";
                }
            }

            // AcceptChanges marks every row unchanged, so the scrubbed copy carries no pending
            // edits.
            table.AcceptChanges();
        }

        private void filterTabularDataButton_Click(object sender, EventArgs e)
        {
            // The filter dialog gets the current file data and table, and it opens modally with
            // this form as its owner.
            frmFilterTableData = new FilterTableData(this, littleMasterFileData, littleMasterDataTable);
            frmFilterTableData.StartPosition = FormStartPosition.CenterScreen;
            frmFilterTableData.ShowDialog(this);
        }

        private void calculateMKTButton_Click(object sender, EventArgs e)
        {
            // The MKT dialog gets only this form, and it opens modally over it.
            frmMKTCalculation = new MKTCalculation(this);
            frmMKTCalculation.StartPosition = FormStartPosition.CenterScreen;
            frmMKTCalculation.ShowDialog(this);
        }

        private void unitConversionButton_Click(object sender, EventArgs e)
        {
            // The unit converter is created with no link to the loaded data, and it opens modally
            // over this form.
            frmUnitConverter = new UnitConverter();
            frmUnitConverter.StartPosition = FormStartPosition.CenterScreen;
            frmUnitConverter.ShowDialog(this);
        }
    }
}
