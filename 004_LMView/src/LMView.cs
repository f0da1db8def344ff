using DevComponents.DotNetBar.Controls;
using GraphicsUtility;
using HidSharp;
using Manometers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AuditTrail;
using com.dalrodor.audittrail;
using System.Data.Common;
using com.dalrodor.databaseutil;
using com.dalrodor.lmview;
using LMView.Class;
namespace LMView
{
    public partial class LMView : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        #region Member Variable Declarations

        private LittleMasterDevice littleMasterDevice;
        /// <summary>
        /// Replaced on every connect: ConnectToLittleMaster closes the old instance's port and sets
        /// this to null before it creates a new one for the selected device path.
        /// </summary>
        public LittleMasterMain littleMasterMain;
        private LittleMasterFileData littleMasterFileData;
        public LittleMasterDataTable littleMasterDataTable;
        
        private AlarmDataTable dtAlarmDataTable;
        private ChannelDataTable dtChannelDataTable;
        private TagDataTable dtTagDataTable;
        private DataTable dtDataTagDataTable;
        private DataTable dtBatchAlarmDataTable;

        /// <summary>
        /// Default display units, Celsius for temperature and relative humidity for moisture.
        /// </summary>
        private Constants.enumDataUnit strTempType = Constants.enumDataUnit.Temp_C;
        private Constants.enumDataUnit strRHType = Constants.enumDataUnit.Humidity_RH;

        private MinMaxDataTable dtMinMaxDataTable;
        private MKTDataTable dtMKTDataTable;

        private MEIPanel meiPanel;

        private bool openFile = false;
        private string lmFileName = "";

        private DataFormats frmDateFormats;
        private LMGraph frmLMGraph;

        private FilterTableData frmFilterTableData;
        private MKTCalculation frmMKTCalculation;
        private UnitConverter frmUnitConverter;

        private HTMLReport frmHTMLReport;
        private PDFReport frmPDFReport;
        private SetupBatchOnLM frmSetupBatchOnLM;

        private CalibrationPassword frmCalibrationPassword;
        private UpdatePassword frmUpdatePassword;
        private Form frmAnalysis;

        private RampTest frmRampTest;
        private LMJobCard_New frmJobCard;

        private SplitContainer splitContainer1;
        private DataGridViewX dataGrid;
        private DataGridViewX minMaxDataGrid;
        private DataTable dt;
        private DataTable dtForTagReport;
        private DataTable mmdt;
        private User user = null;
        string sOldValue = "0";
        private System.Windows.Forms.Timer onlineTimer;
        private System.Windows.Forms.Timer autoLogoutTimer;//Timer for logout on timeout
        private bool bGoOffline = false;
        private bool bEditMode = false;
        /// <summary>
        /// Static, so one worker is shared by every LMView instance; ConnectToLittleMaster cancels
        /// it and waits for it to finish before it switches devices.
        /// </summary>
        public static BackgroundWorker bw;

        private System.Threading.Thread currentDataThread;
        private bool saveOnlineData = false;
        private System.IO.StreamWriter onlineSW;
        private long dataCount = 0;
        private int tableCount = 0;
        private double activationEnergy = 0;
        #endregion
        /// <summary>
        /// Fixed column positions from 0 to 6; code that indexes these fields must keep this order.
        /// </summary>
        private const int DATE_AND_TIME_FIELD = 0;
        private const int TEMPERATURE_DEGC_FIELD = 1;
        private const int HUMIDITY_FIELD = 2;
        private const int TEMPERATURE_DEGF_FIELD = 3;
        private const int TEMPERATURE_DEGK_FIELD = 4;
        private const int DEW_POINT_DEGC_FIELD = 5;
        private const int DEW_POINT_DEGF_FIELD = 6;
        #region Windows Form Designer generated fields

        #region left panel layout
        private System.Windows.Forms.CheckedListBox connectedDeviceList;
        private System.Windows.Forms.Button refreshDeviceListButton;
        private System.Windows.Forms.Label deviceSelectorStatusLabel;
        /// <summary>
        /// The list object is readonly but its contents are cleared and rebuilt on each scan,
        /// unreadable devices included; only readable ones reach the family combo and the checked
        /// list.
        /// </summary>
        public readonly List<ConnectedDeviceInfo> connectedDevices = new List<ConnectedDeviceInfo>();
        /// <summary>
        /// Set during a scan so that a second refresh, for example one triggered by a click handled
        /// inside Application.DoEvents, returns at once.
        /// </summary>
        private bool isRefreshingDeviceList = false;
        /// <summary>
        /// Raised while the checked list is filled in code, so ItemCheck ignores checks that the
        /// user did not make.
        /// </summary>
        private bool suppressDeviceCheckEvent = false;
        /// <summary>
        /// True while the current-device dropdown is rebuilt and its data source bound.
        /// </summary>
        private bool loadingDeviceDropdown = false;
        private string openedLMFileName = "";
        /// <summary>
        /// Written by the splash thread in DoSplash and taken and cleared by CloseSplash on the UI
        /// thread.
        /// </summary>
        private Splash splashForm;
        private ComboBox deviceFamilyCombo;
        private Button connectSelectedButton;
        private Button selectAllDevicesButton;
        private Button deselectAllDevicesButton;
        #endregion


        /// <summary>
        /// Devices checked when Connect Selected was last pressed, in list order; only the first
        /// one is connected by ConnectSelectedDevices.
        /// </summary>
        private readonly List<ConnectedDeviceInfo> sessionDevices = new List<ConnectedDeviceInfo>();
        private System.Windows.Forms.MenuStrip menuStripLMDisp;
        private System.Windows.Forms.ToolStripMenuItem offlineMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToLittleMasterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataFormatsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripSeparator sep1MenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutLittleMasterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem littleMasterHelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lmMenuItem;
        private System.Windows.Forms.ToolStrip toolStripLMDisp;
        private System.Windows.Forms.ToolStripButton connectToLMButton;
        private System.Windows.Forms.ToolStripButton downloadedBatchesButton;
        private System.Windows.Forms.ToolStripButton viewGraphButton;
        private System.Windows.Forms.ToolStripButton exportToCSVButton;
        private System.Windows.Forms.ToolStripButton filterTabularDataButton;
        private System.Windows.Forms.ToolStripButton calculateMKTButton;
        private System.Windows.Forms.ToolStripButton unitConversionButton;
        private System.Windows.Forms.ToolStripButton lmHelpButton;
        private System.Windows.Forms.ToolStripButton exitLMButton;
        private System.Windows.Forms.ToolStripLabel space1Label;
        private System.Windows.Forms.ToolStripLabel space2Label;
        private System.Windows.Forms.ToolStripLabel space4Label;
        private System.Windows.Forms.ToolStripLabel space5Label;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewGraphToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectUnitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportToCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generatsHTMLReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generatePDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterTablToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton goOfflineButton;
        private System.Windows.Forms.ToolStripButton downloadStoredBatchFromLMButton;
        private System.Windows.Forms.ToolStripButton stopBatchButton;
        private System.Windows.Forms.ToolStripButton PDFReportButton;
        private System.Windows.Forms.ToolStripLabel space3Label;
        private System.Windows.Forms.ToolStripMenuItem goOfflineMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openDownloadedBatchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupLittleMasterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibrateLMMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadBatchFromLMMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem stopBatchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertsUnitsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateAdminPasswordMenuItem;
        private System.Windows.Forms.ToolStripLabel spaceLabel6;
        private System.Windows.Forms.ToolStripLabel messageLabel;
        private System.Windows.Forms.ToolStripButton currentDataButton;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem factoryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rampTestMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem jobCardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAuditTrailMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usersMenuItem;
        private System.Windows.Forms.ToolStripSeparator sep0MenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logoutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem databaseBackupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databaseRestoreMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripButton setupBatchMultipleDeviceButton;
        private System.Windows.Forms.ToolStripMenuItem setupBatchOnMultipleDeviceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activityMenuItem;
        private System.Windows.Forms.ToolStripLabel lblUserName;
        private System.Windows.Forms.PictureBox loadingPicBox;
        /// <summary>
        /// InitializeComponent must run before InitializeDeviceSelectorPanel, because the panel is
        /// placed into splitContainer2, which the designer code creates.
        /// </summary>
        public LMView()
        {
            InitializeComponent();
            InitializeDeviceSelectorPanel();
            Shown += LMDisp_Shown;

            #region [ Auto Timer Logout ]
            // The timer ticks every 10 seconds on the UI thread; registering this form as a
            // message filter lets it see input messages before they are dispatched to any control.
            autoLogoutTimer = new System.Windows.Forms.Timer();
            autoLogoutTimer.Interval = 10000; //Timer Interval is for 10 Seconds
            autoLogoutTimer.Tick += new EventHandler(autoLogoutTimer_Tick); //Event attached
            autoLogoutTimer.Start(); //Timer started
            Application.AddMessageFilter(this);
            #endregion

            // Copies the application's audit activity list into the AuditTrail library, casting
            // each entry to that library's enumActivity type.
            AuditTrail.Constants.ListOfApplicationEnumActivity = Constants.getViewAuditTrailActivitys().Cast<com.dalrodor.audittrail.enumActivity>().ToList();

            LMViewContainer.Set(this);
            Database database = AppDatabase.GetInstance();
            // The splash form runs its own message loop, so it gets a separate STA thread;
            // IsBackground keeps that thread from holding the process open.
            Thread splashThread = new Thread(DoSplash);
            try
            {
                splashThread.SetApartmentState(System.Threading.ApartmentState.STA);
                splashThread.IsBackground = true;
                splashThread.Start();

                // Blocks the constructor so the splash stays visible for about 2.5 seconds before
                // it is closed.
                Thread.Sleep(2500);
            }
            catch (Exception splashEx)
            {
                Logger.Log("Spleash load error : " + splashEx.ToString());
            }
            finally
            {
                // In finally, so the splash is asked to close even if starting its thread failed.
                CloseSplash();
            }

            Thread.Sleep(500);
            // Fills the screen except 40 pixels at the bottom; on a 1920x1080 screen the form
            // becomes 1920x1040.
            base.SetBounds(Screen.GetBounds(this).X, Screen.GetBounds(this).Y, Screen.GetBounds(this).Width, Screen.GetBounds(this).Height - 40);
            this.Text = "LMView";

            toolStripLMDisp.Height = 50;
            openFile = false;
        }

        

        /// <summary>
        /// Rebuilds the dropdown each time instead of reusing it. The old combo is unhooked and
        /// removed first so it cannot raise a connect request. The handler is attached only after
        /// DataSource and SelectedItem are set, so binding and preselection never call
        /// ConnectToLittleMaster.
        /// </summary>
        private void AddCurrentDataDeviceDropdown()
        {
            loadingDeviceDropdown = true;

            if (cmbCurrentDevice != null)
            {
                cmbCurrentDevice.SelectedIndexChanged -= cmbCurrentDevice_SelectedIndexChanged;
                splitContainer2.Panel2.Controls.Remove(cmbCurrentDevice);
            }

            cmbCurrentDevice = new ComboBox();
            cmbCurrentDevice.Width = 200;
            cmbCurrentDevice.DropDownStyle = ComboBoxStyle.DropDownList;

            cmbCurrentDevice.Location = new Point(10, 10);
            // Items are ConnectedDeviceInfo objects shown by their SerialNumber property.
            cmbCurrentDevice.DisplayMember = "SerialNumber";

            var list = GetUserSelectedDevices();

            cmbCurrentDevice.DataSource = list;

            splitContainer2.Panel2.Controls.Add(cmbCurrentDevice);
            cmbCurrentDevice.BringToFront();

            // Preselects the entry whose path matches the active device; if none matches, the
            // binding's default position stays selected.
            var selected = list
                .FirstOrDefault(x => x.DevicePath == refObject.SelectedDevicePath);

            if (selected != null)
            {
                cmbCurrentDevice.SelectedItem = selected;
            }

            cmbCurrentDevice.SelectedIndexChanged += cmbCurrentDevice_SelectedIndexChanged;

            loadingDeviceDropdown = false;
        }

        /// <summary>
        /// Ignored while a switch is in progress or after a disconnect was handled; otherwise the
        /// chosen device is connected.
        /// </summary>
        private void cmbCurrentDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isSwitchingDevice || deviceDisconnectHandled) return;

            if (!(cmbCurrentDevice.SelectedItem is ConnectedDeviceInfo selectedDevice)) return;

            Logger.Log("DROPDOWN SELECTED : " + selectedDevice.SerialNumber);

            // Set before connecting so that selection changes raised while connecting do not start
            // a second connect; the finally block always clears it.
            isSwitchingDevice = true;

            try
            {
                ConnectToLittleMaster(selectedDevice);
            }
            catch (Exception ex)
            {
                Logger.Log("Dropdown connect failed for " +
                    selectedDevice.SerialNumber + " : " + ex.Message);

                // Stays set after a failure, so this handler ignores every later selection until
                // something else clears the flag.
                deviceDisconnectHandled = true;

                // Each cleanup step has its own try, so a failure in one step does not skip the
                // steps after it.
                try { cmbCurrentDevice.SelectedIndexChanged -= cmbCurrentDevice_SelectedIndexChanged; } catch { }
                try { goOffline(); } catch { }
                try { ReturnToDeviceSelectionState(); } catch { }

                MyMessageBox.ShowBox("The selected device (" + selectedDevice.SerialNumber +
                    ") is not responding.\r\nIt may have been disconnected from the USB port.",
                    "Device Disconnected",
                    MyMessageBox.MyMessageButtons.OKCancel,
                    MyMessageBox.MyMessageIcon.Warning);
            }
            finally
            {
                isSwitchingDevice = false;
            }
        }
        /// <summary>
        /// WinForms docks controls in reverse of the order they are added. The header, added last,
        /// therefore sits at the very top, with the family label and combo below it. From the
        /// bottom up come the status label, Deselect All, Select All, Refresh Devices and Connect
        /// Selected. The checked list, added first, fills the space that is left.
        /// </summary>
        private void InitializeDeviceSelectorPanel()
        {
            splitContainer2.Panel1.Controls.Clear();

            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };

            var header = new Label { Dock = DockStyle.Top, Height = 22, Text = "Connected Devices", Font = new Font(Font, FontStyle.Bold) };
            var familyLabel = new Label { Dock = DockStyle.Top, Height = 18, Text = "Device Family" };

            deviceFamilyCombo = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            // Changing the family refills the checked list with only that family's readable
            // devices.
            deviceFamilyCombo.SelectedIndexChanged += (s, e) => PopulateDeviceListForSelectedFamily();

            // CheckOnClick toggles a check with a single click; IntegralHeight false lets the list
            // fill its docked area exactly.
            connectedDeviceList = new CheckedListBox
            {
                Dock = DockStyle.Fill,
                CheckOnClick = true,
                HorizontalScrollbar = true,
                IntegralHeight = false
            };
            connectedDeviceList.ItemCheck += connectedDeviceList_ItemCheck;

            connectSelectedButton = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Connect Selected" };
            connectSelectedButton.Click += (s, e) => ConnectSelectedDevices();

            refreshDeviceListButton = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Refresh Devices" };
            // A manual refresh never auto-selects a device, because it passes false.
            refreshDeviceListButton.Click += (s, e) => RefreshConnectedDeviceList(false);

            selectAllDevicesButton = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Select All" };
            selectAllDevicesButton.Click += (s, e) => SetAllDeviceChecks(true);

            deselectAllDevicesButton = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Deselect All" };
            deselectAllDevicesButton.Click += (s, e) => SetAllDeviceChecks(false);

            deviceSelectorStatusLabel = new Label { Dock = DockStyle.Bottom, Height = 24, Text = "Select device(s)", AutoEllipsis = true };

            panel.Controls.Add(connectedDeviceList);
            panel.Controls.Add(connectSelectedButton);
            panel.Controls.Add(refreshDeviceListButton);
            panel.Controls.Add(selectAllDevicesButton);
            panel.Controls.Add(deselectAllDevicesButton);
            panel.Controls.Add(deviceSelectorStatusLabel);
            panel.Controls.Add(deviceFamilyCombo);
            panel.Controls.Add(familyLabel);
            panel.Controls.Add(header);

            splitContainer2.Panel1.Controls.Add(panel);
        }

       
        private System.Windows.Forms.Form selectUnit;
        private System.Windows.Forms.RadioButton ckbTempC;
        private System.Windows.Forms.RadioButton ckbTempF;
        private System.Windows.Forms.RadioButton ckbTempK;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton chkDewPointF;
        private System.Windows.Forms.RadioButton chkDewPointC;
        private System.Windows.Forms.RadioButton ckbHumRH;
        private System.Windows.Forms.GroupBox grpTemp;
        private System.Windows.Forms.GroupBox grpRH;
        private ComboBox cmbCurrentDevice;
        private bool isSwitchingDevice = false;
        private bool deviceDisconnectHandled = false;
        private bool pendingStartupConnect = false;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Runs on the splash thread; ShowDialog blocks that thread in the splash's message loop
        /// until CloseSplash closes the form, and any exception is ignored.
        /// </summary>
        private void DoSplash()
        {
            try
            {
                Logger.Log("DoSplash");

                splashForm = new Splash();
                splashForm.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// DoubleBuffered is a non-public property on Control, so it is set through reflection; if
        /// the property is missing or setting it throws, the control is left unchanged.
        /// </summary>
        private static void EnableDoubleBuffering(System.Windows.Forms.Control ctrl)
        {
            try
            {
                var prop = typeof(System.Windows.Forms.Control).GetProperty(
                    "DoubleBuffered",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                prop?.SetValue(ctrl, true, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The field is taken and cleared first, so a second call finds null and returns. It polls
        /// every 50 ms for up to 2000 ms (40 checks) until the splash handle exists. Close is
        /// posted with BeginInvoke because the form belongs to the splash thread. If no handle
        /// appears in time, nothing is closed.
        /// </summary>
        private void CloseSplash()
        {
            try
            {
                Splash sp = splashForm;
                splashForm = null;
                if (sp == null) return;

                int elapsed = 0;

                // Wait until splash window exists
                while (!sp.IsHandleCreated && elapsed < 2000)
                {
                    Thread.Sleep(50);
                    elapsed += 50;
                }

                if (sp.IsHandleCreated && !sp.IsDisposed)
                {
                    sp.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            sp.Close();
                        }
                        catch { }
                    }));
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Splash close error : " + ex.ToString());
            }
        }

        

        /// <summary>
        /// Re-entry is blocked by isRefreshingDeviceList, which the finally block always clears.
        /// DoEvents lets the "Scanning devices..." text paint before the blocking scan starts. A
        /// failed HID enumeration is only logged, so configured simulated paths are still probed.
        /// </summary>
        public void RefreshConnectedDeviceList(bool autoSelectSingleDevice)
        {
            if (connectedDeviceList == null) return;
            if (isRefreshingDeviceList) return;

            isRefreshingDeviceList = true;

            connectedDevices.Clear();
            connectedDeviceList.Items.Clear();
            deviceSelectorStatusLabel.Text = "Scanning devices...";
            Application.DoEvents();

            try
            {
                var devicePaths = new List<string>();
                try
                {
                    var allHidDevices = DeviceList.Local.GetHidDevices();

                    var hidList = allHidDevices
                        .Where(device =>
                            device.VendorID == Constants.VID &&
                            device.ProductID == Constants.PID)
                        .ToList();

                    // A device with no path is kept with an empty string, so its probe below fails
                    // and it is recorded as unreadable.
                    devicePaths.AddRange(hidList.Select(hidDevice => hidDevice.DevicePath ?? string.Empty));
                }
                catch (Exception ex)
                {
                    Logger.Log("USB device scan failed : " + ex.Message);
                }

                // Device stand-ins (sim://HOST:PORT) listed in appSettings SimulatedDevices follow
                // the USB devices. The setting is read from the file at each scan, like
                // Constants.UpdateAppSettings writes it.
                var simulatedSetting = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["SimulatedDevices"];
                string simulatedDevices = simulatedSetting == null ? "" : simulatedSetting.Value;
                // Splits a comma list, trims each entry and drops empty ones; for example " a ,
                // ,b" gives the two paths "a" and "b".
                devicePaths.AddRange(simulatedDevices.Split(',').Select(path => path.Trim()).Where(path => path != ""));

                // Each path is opened, queried and closed one after another.
                foreach (var devicePath in devicePaths)
                {
                    var info = new ConnectedDeviceInfo
                    {
                        DevicePath = devicePath,
                        InstanceId = GetInstanceId(devicePath),
                        VendorId = Constants.VID,
                        ProductId = Constants.PID
                    };

                    modbus modbusTemp = null;

                    try
                    {
                        // Pauses 250 ms before each probe, so a scan of n devices takes at least n
                        // × 250 ms.
                        Thread.Sleep(250);

                        modbusTemp = new modbus(info.DevicePath);
                        modbusTemp.GetMEIInfo("60");

                        info.CompanyName = modbusTemp.structDeciceId_1.CompanyName;
                        info.ProductCode = modbusTemp.structDeciceId_1.ProductCode;
                        info.Version = modbusTemp.structDeciceId_1.Version;
                        info.SerialNumber = modbusTemp.structDeciceId_1.SerialNumber;
                    }
                    catch (Exception ex)
                    {
                        // A failed read keeps the device in connectedDevices with an error message
                        // instead of aborting the scan.
                        info.ErrorMessage = "Read failed: " + ex.Message;
                    }
                    finally
                    {
                        try
                        {
                            // Runs in finally, so the probe's port is closed on success and on
                            // failure before the next device is opened.
                            modbusTemp?.closeCommPort();
                        }
                        catch
                        {
                        }
                    }

                    connectedDevices.Add(info);
                }

                suppressDeviceCheckEvent = true;

                deviceFamilyCombo.Items.Clear();
                connectedDeviceList.Items.Clear();

                // Each family entry is the name followed by its readable-device count; two
                // readable devices of family X give "X (2)".
                var families = connectedDevices
                    .Where(d => d.IsReadable)
                    .GroupBy(d => d.FamilyName)
                    .Select(g => g.Key + " (" + g.Count().ToString() + ")")
                    .ToList();

                foreach (var family in families)
                {
                    deviceFamilyCombo.Items.Add(family);
                }

                if (deviceFamilyCombo.Items.Count > 0)
                {
                    // Selecting the first family raises SelectedIndexChanged, which fills the
                    // checked list through PopulateDeviceListForSelectedFamily.
                    deviceFamilyCombo.SelectedIndex = 0;
                }

                // Auto-selection happens only when exactly one device was found in total, it is
                // readable, and no device is active yet; it becomes the active device and its
                // single list entry is checked.
                if (autoSelectSingleDevice &&
                    connectedDevices.Count == 1 &&
                    connectedDevices[0].IsReadable &&
                    string.IsNullOrWhiteSpace(refObject.SelectedDevicePath))
                {
                    var onlyDevice = connectedDevices[0];
                    refObject.setActiveDevice(onlyDevice.DevicePath, onlyDevice.ToString());

                    if (connectedDeviceList.Items.Count == 1)
                        connectedDeviceList.SetItemChecked(0, true);
                }

                suppressDeviceCheckEvent = false;

                // The count includes unreadable devices, so three found with one failed read shows
                // "3 device(s) found" while the family combo shows 2.
                deviceSelectorStatusLabel.Text =
                    connectedDevices.Count == 0
                        ? "No device found"
                        : connectedDevices.Count.ToString() + " device(s) found";
            }
            catch (Exception ex)
            {
                // Cleared here as well, so a failed scan does not leave list check events
                // suppressed.
                suppressDeviceCheckEvent = false;
                deviceSelectorStatusLabel.Text = "Scan failed";
                Logger.Log("Device scan failed : " + ex);
            }
            finally
            {
                isRefreshingDeviceList = false;
            }
        }

        private void connectedDeviceList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (suppressDeviceCheckEvent) { return; }
        }
        /// <summary>
        /// Returns the first checked item in list order, or null when nothing is checked or the
        /// item is not a ConnectedDeviceInfo.
        /// </summary>
        private ConnectedDeviceInfo GetCheckedDevice()
        {
            if (connectedDeviceList == null)
                return null;

            foreach (var item in connectedDeviceList.CheckedItems)
                return item as ConnectedDeviceInfo;

            return null;
        }
        /// <summary>
        /// Prefers a checked device. With nothing checked it scans first if no devices are known,
        /// then uses the only device when exactly one exists, even an unreadable one, which
        /// ConnectToLittleMaster then rejects. In every other case, including zero devices after
        /// the scan, it shows a message and returns null.
        /// </summary>
        private ConnectedDeviceInfo GetDeviceForConnect()
        {
            var checkedDevice = GetCheckedDevice();
            if (checkedDevice != null) return checkedDevice;

            if (connectedDevices.Count == 0) RefreshConnectedDeviceList(false);

            if (connectedDevices.Count == 1)
                return connectedDevices[0];

            MyMessageBox.ShowBox(
                "Please select one device checkbox first.",
                "Device Selection",
                MyMessageBox.MyMessageButtons.OK,
                MyMessageBox.MyMessageIcon.Information
            );

            return null;
        }

        /// <summary>
        /// The role and activity checks apply only when a user is logged in; with no logged-in user
        /// both are skipped. An ADMIN role is refused before the activity list is consulted.
        /// </summary>
        public void ConnectToLittleMaster(ConnectedDeviceInfo selectedDevice)
        {
            if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null &&
                    AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getRoles().Contains("ADMIN"))
            {
                //admin can't connect
                MyMessageBox.ShowBox("Device connection is not available for Administrator accounts.",
                    "Device Connection",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information
                );
                return;
            }
            else if (AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser() != null &&
                    !AuditTrail.ApplicationSystem.getCurrentStatus().getLoggedInUser().getActivitys().Contains(
                        ToAuditActivity(enumActivity.DEVICE_CONNECTION)))
            {
                MyMessageBox.ShowBox("Not authorized for Device Connection. Please contact your admin.",
                    "Device Connection",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information
                );
                return;
            }

            // Requests cancellation and pumps messages until the worker stops. This happens before
            // the null device check, so even a null argument stops a running worker.
            if (bw != null && bw.IsBusy)
            {
                bw.CancelAsync();

                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            if (selectedDevice == null)
                return;

            if (!selectedDevice.IsReadable)
            {
                MyMessageBox.ShowBox(
                    "Selected device could not be read. Please refresh and try again.",
                    "Device Selection",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Warning
                );
                return;
            }
            
            // The active device is recorded before the connection attempt, so it stays set even if
            // the connection below fails.
            refObject.setActiveDevice(selectedDevice.DevicePath, selectedDevice.ToString());

            Logger.Log("CONNECT START : " + selectedDevice.SerialNumber);
            deviceSelectorStatusLabel.Text = "Connecting " + selectedDevice.SerialNumber;

            // Closes the previous port before opening the new one, so the old device link is
            // released first.
            if (littleMasterMain != null)
            {
                littleMasterMain.closeCommPort();
                littleMasterMain = null;
            }

            littleMasterMain = new LittleMasterMain(this, selectedDevice.DevicePath);
            
            // The attempt counts as failed when no device object was created or the global OFFLINE
            // flag is set.
            if (!(littleMasterMain != null && littleMasterMain.littleMasterDevice != null) || Constants.OFFLINE)
            {
                deviceSelectorStatusLabel.Text = "Connection failed";
                return;
            }

            Logger.Log("CONNECTED SERIAL : " + littleMasterMain.littleMasterDevice.getSerialNumber());

            littleMasterMain.setOffline(Constants.OFFLINE);

            // Current data is shown only when a device type other than 0 was recorded.
            if (!Constants.OFFLINE && Constants.LMDeviceType != 0)
            {
                showCurrentData();
                Logger.Log("CONNECT END : " + selectedDevice.SerialNumber);

            }

            // OFFLINE is read again here, after setOffline and showCurrentData have run, so the
            // status shows any change made during them.
            deviceSelectorStatusLabel.Text =
                Constants.OFFLINE ? "Connection failed" : "Active: " + selectedDevice.SerialNumber;
        }


        

        /// <summary>
        /// Takes the family name from the combo text by cutting at the last " (", so "X (2)"
        /// becomes "X". A text that starts with " (" has index 0 and is used whole. Only readable
        /// devices of that family are listed, all unchecked.
        /// </summary>
        private void PopulateDeviceListForSelectedFamily()
        {
            if (connectedDeviceList == null || deviceFamilyCombo.SelectedItem == null) return;

            string selectedFamilyText = deviceFamilyCombo.SelectedItem.ToString();
            string family = selectedFamilyText;
            int bracketIndex = selectedFamilyText.LastIndexOf(" (");
            if (bracketIndex > 0)
                family = selectedFamilyText.Substring(0, bracketIndex);

            suppressDeviceCheckEvent = true;
            connectedDeviceList.Items.Clear();

            var devicesInFamily = connectedDevices
                .Where(d => d.IsReadable && d.FamilyName == family)
                .ToList();

            foreach (var device in devicesInFamily)
            {
                connectedDeviceList.Items.Add(device, false); // everything UNCHECKED by default
            }

            suppressDeviceCheckEvent = false;
        }

        /// <summary>
        /// Rebuilds sessionDevices from the checked items in list order and connects only the first
        /// one; the others stay in sessionDevices.
        /// </summary>
        private void ConnectSelectedDevices()
        {
            sessionDevices.Clear();

            foreach (var item in connectedDeviceList.CheckedItems)
            {
                if (item is ConnectedDeviceInfo device)
                    sessionDevices.Add(device);
            }

            if (sessionDevices.Count == 0)
            {
                MyMessageBox.ShowBox(
                    "Please select at least one device.",
                    "Device Selection",
                    MyMessageBox.MyMessageButtons.OK,
                    MyMessageBox.MyMessageIcon.Information
                );
                return;
            }

            // connect FIRST selected device
            ConnectToLittleMaster(sessionDevices[0]);
        }

        

        /// <summary>
        /// Checks or unchecks every listed item one by one; each call raises ItemCheck, which is
        /// not suppressed here.
        /// </summary>
        private void SetAllDeviceChecks(bool isChecked)
        {
            if (connectedDeviceList == null) return;
            for (int i = 0; i < connectedDeviceList.Items.Count; i++)
                connectedDeviceList.SetItemChecked(i, isChecked);
        }
    }
}
