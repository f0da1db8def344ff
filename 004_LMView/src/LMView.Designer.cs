using System.Drawing;
using System.Windows.Forms;
namespace LMView
{
    public partial class LMView : Form, IMessageFilter
    {
        #region  Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LMView));
            this.menuStripLMDisp = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAuditTrailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseBackupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseRestoreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sep0MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.changePasswordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.offlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goOfflineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataFormatsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDownloadedBatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sep1MenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lmMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupBatchOnMultipleDeviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrateLMMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadBatchFromLMMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.stopBatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertsUnitsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateAdminPasswordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutLittleMasterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.littleMasterHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.factoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rampTestMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jobCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLMDisp = new System.Windows.Forms.ToolStrip();
            this.downloadedBatchesButton = new System.Windows.Forms.ToolStripButton();
            this.space1Label = new System.Windows.Forms.ToolStripLabel();
            this.viewGraphButton = new System.Windows.Forms.ToolStripButton();
            this.filterTabularDataButton = new System.Windows.Forms.ToolStripButton();
            this.exportToCSVButton = new System.Windows.Forms.ToolStripButton();
            this.PDFReportButton = new System.Windows.Forms.ToolStripButton();
            this.space2Label = new System.Windows.Forms.ToolStripLabel();
            this.connectToLMButton = new System.Windows.Forms.ToolStripButton();
            this.goOfflineButton = new System.Windows.Forms.ToolStripButton();
            this.space3Label = new System.Windows.Forms.ToolStripLabel();
            this.currentDataButton = new System.Windows.Forms.ToolStripButton();
            this.setupBatchMultipleDeviceButton = new System.Windows.Forms.ToolStripButton();
            this.stopBatchButton = new System.Windows.Forms.ToolStripButton();
            this.downloadStoredBatchFromLMButton = new System.Windows.Forms.ToolStripButton();
            this.space4Label = new System.Windows.Forms.ToolStripLabel();
            this.calculateMKTButton = new System.Windows.Forms.ToolStripButton();
            this.unitConversionButton = new System.Windows.Forms.ToolStripButton();
            this.space5Label = new System.Windows.Forms.ToolStripLabel();
            this.lmHelpButton = new System.Windows.Forms.ToolStripButton();
            this.exitLMButton = new System.Windows.Forms.ToolStripButton();
            this.spaceLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.messageLabel = new System.Windows.Forms.ToolStripLabel();
            this.lblUserName = new System.Windows.Forms.ToolStripLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.selectUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.filterTablToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatsHTMLReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.loadingPicBox = new System.Windows.Forms.PictureBox();
            this.menuStripLMDisp.SuspendLayout();
            this.toolStripLMDisp.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStripLMDisp
            // 
            this.menuStripLMDisp.BackColor = System.Drawing.Color.White;
            this.menuStripLMDisp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.offlineMenuItem,
            this.lmMenuItem,
            this.toolMenuItem,
            this.helpMenuItem,
            this.factoryMenuItem});
            this.menuStripLMDisp.Location = new System.Drawing.Point(0, 0);
            this.menuStripLMDisp.MdiWindowListItem = this.offlineMenuItem;
            this.menuStripLMDisp.Name = "menuStripLMDisp";
            this.menuStripLMDisp.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStripLMDisp.Size = new System.Drawing.Size(1197, 24);
            this.menuStripLMDisp.TabIndex = 0;
            this.menuStripLMDisp.Text = "menuStripLMDisp";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewAuditTrailMenuItem,
            this.databaseBackupMenuItem,
            this.databaseRestoreMenuItem,
            this.usersMenuItem,
            this.activityMenuItem,
            this.configurationMenuItem,
            this.sep0MenuItem,
            this.changePasswordMenuItem,
            this.logoutMenuItem,
            this.exitMenuItem1});
            this.fileMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(38, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // viewAuditTrailMenuItem
            // 
            this.viewAuditTrailMenuItem.Name = "viewAuditTrailMenuItem";
            this.viewAuditTrailMenuItem.Size = new System.Drawing.Size(176, 22);
            this.viewAuditTrailMenuItem.Text = "&View Audit Trail";
            this.viewAuditTrailMenuItem.Click += new System.EventHandler(this.viewAuditTrailMenuItem_Click);
            // 
            // databaseBackupMenuItem
            // 
            this.databaseBackupMenuItem.Name = "databaseBackupMenuItem";
            this.databaseBackupMenuItem.Size = new System.Drawing.Size(176, 22);
            this.databaseBackupMenuItem.Text = "Database &Backup";
            this.databaseBackupMenuItem.Click += new System.EventHandler(this.databaseBackupMenuItem_Click);
            // 
            // databaseRestoreMenuItem
            // 
            this.databaseRestoreMenuItem.Name = "databaseRestoreMenuItem";
            this.databaseRestoreMenuItem.Size = new System.Drawing.Size(176, 22);
            this.databaseRestoreMenuItem.Text = "Database &Restore";
            this.databaseRestoreMenuItem.Click += new System.EventHandler(this.databaseRestoreMenuItem_Click);
            // 
            // usersMenuItem
            // 
            this.usersMenuItem.Name = "usersMenuItem";
            this.usersMenuItem.Size = new System.Drawing.Size(176, 22);
            this.usersMenuItem.Text = "&Users";
            this.usersMenuItem.Click += new System.EventHandler(this.usersMenuItem_Click);
            // 
            // activityMenuItem
            // 
            this.activityMenuItem.Name = "activityMenuItem";
            this.activityMenuItem.Size = new System.Drawing.Size(176, 22);
            this.activityMenuItem.Text = "&Activity";
            this.activityMenuItem.Click += new System.EventHandler(this.activityMenuItem_Click);
            // 
            // configurationMenuItem
            // 
            this.configurationMenuItem.Name = "configurationMenuItem";
            this.configurationMenuItem.Size = new System.Drawing.Size(176, 22);
            this.configurationMenuItem.Text = "C&onfiguration";
            this.configurationMenuItem.Click += new System.EventHandler(this.configurationMenuItem_Click);
            // 
            // sep0MenuItem
            // 
            this.sep0MenuItem.Name = "sep0MenuItem";
            this.sep0MenuItem.Size = new System.Drawing.Size(173, 6);
            // 
            // changePasswordMenuItem
            // 
            this.changePasswordMenuItem.Name = "changePasswordMenuItem";
            this.changePasswordMenuItem.Size = new System.Drawing.Size(176, 22);
            this.changePasswordMenuItem.Text = "&Change Password";
            this.changePasswordMenuItem.Click += new System.EventHandler(this.changePasswordMenuItem_Click);
            // 
            // logoutMenuItem
            // 
            this.logoutMenuItem.Name = "logoutMenuItem";
            this.logoutMenuItem.Size = new System.Drawing.Size(176, 22);
            this.logoutMenuItem.Text = "&Logout";
            this.logoutMenuItem.Click += new System.EventHandler(this.logoutMenuItem_Click);
            // 
            // exitMenuItem1
            // 
            this.exitMenuItem1.Name = "exitMenuItem1";
            this.exitMenuItem1.Size = new System.Drawing.Size(176, 22);
            this.exitMenuItem1.Text = "&Exit";
            this.exitMenuItem1.Click += new System.EventHandler(this.exitMenuItem1_Click);
            // 
            // offlineMenuItem
            // 
            this.offlineMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToLittleMasterMenuItem,
            this.goOfflineMenuItem,
            this.dataFormatsMenuItem,
            this.exportMenuItem,
            this.openDownloadedBatchMenuItem,
            this.sep1MenuItem,
            this.exitMenuItem});
            this.offlineMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.offlineMenuItem.Name = "offlineMenuItem";
            this.offlineMenuItem.Size = new System.Drawing.Size(55, 20);
            this.offlineMenuItem.Text = "&Offline";
            // 
            // connectToLittleMasterMenuItem
            // 
            this.connectToLittleMasterMenuItem.Name = "connectToLittleMasterMenuItem";
            this.connectToLittleMasterMenuItem.Size = new System.Drawing.Size(210, 22);
            this.connectToLittleMasterMenuItem.Text = "&Connect To LittleMaster";
            this.connectToLittleMasterMenuItem.Click += new System.EventHandler(this.connectToLittleMasterMenuItem_Click);
            // 
            // goOfflineMenuItem
            // 
            this.goOfflineMenuItem.Name = "goOfflineMenuItem";
            this.goOfflineMenuItem.Size = new System.Drawing.Size(210, 22);
            this.goOfflineMenuItem.Text = "&Go Offline";
            this.goOfflineMenuItem.Click += new System.EventHandler(this.goOfflineButton_Click);
            // 
            // dataFormatsMenuItem
            // 
            this.dataFormatsMenuItem.Name = "dataFormatsMenuItem";
            this.dataFormatsMenuItem.Size = new System.Drawing.Size(210, 22);
            this.dataFormatsMenuItem.Text = "&Data Formats";
            this.dataFormatsMenuItem.Click += new System.EventHandler(this.dateFormatsMenuItem_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exportMenuItem.Text = "&Export";
            this.exportMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // openDownloadedBatchMenuItem
            // 
            this.openDownloadedBatchMenuItem.Name = "openDownloadedBatchMenuItem";
            this.openDownloadedBatchMenuItem.Size = new System.Drawing.Size(210, 22);
            this.openDownloadedBatchMenuItem.Text = "&Open Downloaded Batch";
            this.openDownloadedBatchMenuItem.Click += new System.EventHandler(this.downloadedBatchesMenuItem_Click);
            // 
            // sep1MenuItem
            // 
            this.sep1MenuItem.Name = "sep1MenuItem";
            this.sep1MenuItem.Size = new System.Drawing.Size(207, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // lmMenuItem
            // 
            this.lmMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupLittleMasterMenuItem,
            this.setupBatchOnMultipleDeviceMenuItem,
            this.calibrateLMMenuItem,
            this.downloadBatchFromLMMenuItem,
            this.toolStripMenuItem2,
            this.stopBatchMenuItem});
            this.lmMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmMenuItem.Name = "lmMenuItem";
            this.lmMenuItem.Size = new System.Drawing.Size(88, 20);
            this.lmMenuItem.Text = "&LittleMaster";
            // 
            // setupLittleMasterMenuItem
            // 
            this.setupLittleMasterMenuItem.Name = "setupLittleMasterMenuItem";
            this.setupLittleMasterMenuItem.Size = new System.Drawing.Size(227, 22);
            this.setupLittleMasterMenuItem.Text = "&Setup LittleMaster";
            this.setupLittleMasterMenuItem.Click += new System.EventHandler(this.setupBatchButton_Click);
            // 
            // setupBatchOnMultipleDeviceMenuItem
            // 
            this.setupBatchOnMultipleDeviceMenuItem.Name = "setupBatchOnMultipleDeviceMenuItem";
            this.setupBatchOnMultipleDeviceMenuItem.Size = new System.Drawing.Size(227, 22);
            this.setupBatchOnMultipleDeviceMenuItem.Text = "Setup &Multiple LittleMaster";
            this.setupBatchOnMultipleDeviceMenuItem.Click += new System.EventHandler(this.setupBatchMultipleDeviceButton_Click);
            // 
            // calibrateLMMenuItem
            // 
            this.calibrateLMMenuItem.Name = "calibrateLMMenuItem";
            this.calibrateLMMenuItem.Size = new System.Drawing.Size(227, 22);
            this.calibrateLMMenuItem.Text = "&Calibrate LM";
            this.calibrateLMMenuItem.Click += new System.EventHandler(this.calibrateLMMenuItem_Click);
            // 
            // downloadBatchFromLMMenuItem
            // 
            this.downloadBatchFromLMMenuItem.Name = "downloadBatchFromLMMenuItem";
            this.downloadBatchFromLMMenuItem.Size = new System.Drawing.Size(227, 22);
            this.downloadBatchFromLMMenuItem.Text = "&Download Batch From LM";
            this.downloadBatchFromLMMenuItem.Click += new System.EventHandler(this.downloadStoredBatchFromLMButton_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(224, 6);
            // 
            // stopBatchMenuItem
            // 
            this.stopBatchMenuItem.Name = "stopBatchMenuItem";
            this.stopBatchMenuItem.Size = new System.Drawing.Size(227, 22);
            this.stopBatchMenuItem.Text = "Stop &Batch";
            this.stopBatchMenuItem.Click += new System.EventHandler(this.stopBatchButton_Click);
            // 
            // toolMenuItem
            // 
            this.toolMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertsUnitsMenuItem,
            this.updateAdminPasswordMenuItem});
            this.toolMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolMenuItem.Name = "toolMenuItem";
            this.toolMenuItem.Size = new System.Drawing.Size(49, 20);
            this.toolMenuItem.Text = "&Tools";
            // 
            // convertsUnitsMenuItem
            // 
            this.convertsUnitsMenuItem.Name = "convertsUnitsMenuItem";
            this.convertsUnitsMenuItem.Size = new System.Drawing.Size(211, 22);
            this.convertsUnitsMenuItem.Text = "&Converts Units";
            this.convertsUnitsMenuItem.Click += new System.EventHandler(this.unitConversionButton_Click);
            // 
            // updateAdminPasswordMenuItem
            // 
            this.updateAdminPasswordMenuItem.Name = "updateAdminPasswordMenuItem";
            this.updateAdminPasswordMenuItem.Size = new System.Drawing.Size(211, 22);
            this.updateAdminPasswordMenuItem.Text = "&Update Admin Password";
            this.updateAdminPasswordMenuItem.Click += new System.EventHandler(this.updateAdminPasswordMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutLittleMasterMenuItem,
            this.littleMasterHelpMenuItem});
            this.helpMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpMenuItem.Text = "&Help";
            // 
            // aboutLittleMasterMenuItem
            // 
            this.aboutLittleMasterMenuItem.Name = "aboutLittleMasterMenuItem";
            this.aboutLittleMasterMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutLittleMasterMenuItem.Text = "&About LittleMaster";
            this.aboutLittleMasterMenuItem.Click += new System.EventHandler(this.aboutLittleMasterMenuItem_Click);
            // 
            // littleMasterHelpMenuItem
            // 
            this.littleMasterHelpMenuItem.Name = "littleMasterHelpMenuItem";
            this.littleMasterHelpMenuItem.Size = new System.Drawing.Size(180, 22);
            this.littleMasterHelpMenuItem.Text = "Little &Master Help";
            this.littleMasterHelpMenuItem.Click += new System.EventHandler(this.lmHelpButton_Click);
            // 
            // factoryMenuItem
            // 
            this.factoryMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rampTestMenuItem,
            this.jobCardToolStripMenuItem});
            this.factoryMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.factoryMenuItem.Name = "factoryMenuItem";
            this.factoryMenuItem.Size = new System.Drawing.Size(60, 20);
            this.factoryMenuItem.Text = "F&actory";
            // 
            // rampTestMenuItem
            // 
            this.rampTestMenuItem.Name = "rampTestMenuItem";
            this.rampTestMenuItem.Size = new System.Drawing.Size(132, 22);
            this.rampTestMenuItem.Text = "&Ramp Test";
            this.rampTestMenuItem.Click += new System.EventHandler(this.rampTestMenuItem_Click);
            // 
            // jobCardToolStripMenuItem
            // 
            this.jobCardToolStripMenuItem.Name = "jobCardToolStripMenuItem";
            this.jobCardToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.jobCardToolStripMenuItem.Text = "JobCard";
            this.jobCardToolStripMenuItem.Click += new System.EventHandler(this.jobCardToolStripMenuItem_Click);
            // 
            // toolStripLMDisp
            // 
            this.toolStripLMDisp.BackColor = System.Drawing.Color.White;
            this.toolStripLMDisp.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLMDisp.ImageScalingSize = new System.Drawing.Size(43, 43);
            this.toolStripLMDisp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadedBatchesButton,
            this.space1Label,
            this.viewGraphButton,
            this.filterTabularDataButton,
            this.exportToCSVButton,
            this.PDFReportButton,
            this.space2Label,
            this.connectToLMButton,
            this.goOfflineButton,
            this.space3Label,
            this.currentDataButton,
            this.setupBatchMultipleDeviceButton,
            this.stopBatchButton,
            this.downloadStoredBatchFromLMButton,
            this.space4Label,
            this.calculateMKTButton,
            this.unitConversionButton,
            this.space5Label,
            this.lmHelpButton,
            this.exitLMButton,
            this.spaceLabel6,
            this.messageLabel,
            this.lblUserName});
            this.toolStripLMDisp.Location = new System.Drawing.Point(0, 24);
            this.toolStripLMDisp.Name = "toolStripLMDisp";
            this.toolStripLMDisp.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripLMDisp.Size = new System.Drawing.Size(1197, 50);
            this.toolStripLMDisp.TabIndex = 1;
            this.toolStripLMDisp.Text = "toolStripLMDisp";
            // 
            // downloadedBatchesButton
            // 
            this.downloadedBatchesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downloadedBatchesButton.Image = global::LMView.Properties.Resources.OpenFile;
            this.downloadedBatchesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.downloadedBatchesButton.Name = "downloadedBatchesButton";
            this.downloadedBatchesButton.Size = new System.Drawing.Size(47, 47);
            this.downloadedBatchesButton.Text = "Open Downloaded  Batches";
            this.downloadedBatchesButton.Click += new System.EventHandler(this.downloadedBatchesMenuItem_Click);
            // 
            // space1Label
            // 
            this.space1Label.Name = "space1Label";
            this.space1Label.Size = new System.Drawing.Size(37, 47);
            this.space1Label.Text = "          ";
            // 
            // viewGraphButton
            // 
            this.viewGraphButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewGraphButton.Image = global::LMView.Properties.Resources.Graph;
            this.viewGraphButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewGraphButton.Name = "viewGraphButton";
            this.viewGraphButton.Size = new System.Drawing.Size(47, 47);
            this.viewGraphButton.Text = "View Graph";
            this.viewGraphButton.Click += new System.EventHandler(this.viewGraphButton_Click);
            // 
            // filterTabularDataButton
            // 
            this.filterTabularDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.filterTabularDataButton.Image = global::LMView.Properties.Resources.filter;
            this.filterTabularDataButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterTabularDataButton.Name = "filterTabularDataButton";
            this.filterTabularDataButton.Size = new System.Drawing.Size(47, 47);
            this.filterTabularDataButton.Text = "FilterTabularData";
            this.filterTabularDataButton.Click += new System.EventHandler(this.filterTabularDataButton_Click);
            // 
            // exportToCSVButton
            // 
            this.exportToCSVButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportToCSVButton.Image = global::LMView.Properties.Resources.excel;
            this.exportToCSVButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportToCSVButton.Name = "exportToCSVButton";
            this.exportToCSVButton.Size = new System.Drawing.Size(47, 47);
            this.exportToCSVButton.Text = "Export To CSV";
            this.exportToCSVButton.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // PDFReportButton
            // 
            this.PDFReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PDFReportButton.Image = global::LMView.Properties.Resources.Pdf;
            this.PDFReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PDFReportButton.Name = "PDFReportButton";
            this.PDFReportButton.Size = new System.Drawing.Size(47, 47);
            this.PDFReportButton.Text = "PDF Report";
            this.PDFReportButton.Click += new System.EventHandler(this.PDFReportButton_Click);
            // 
            // space2Label
            // 
            this.space2Label.Name = "space2Label";
            this.space2Label.Size = new System.Drawing.Size(37, 47);
            this.space2Label.Text = "          ";
            // 
            // connectToLMButton
            // 
            this.connectToLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.connectToLMButton.Image = global::LMView.Properties.Resources.Portable_Device;
            this.connectToLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.connectToLMButton.Name = "connectToLMButton";
            this.connectToLMButton.Size = new System.Drawing.Size(47, 47);
            this.connectToLMButton.Text = "Connect To LittleMaster";
            this.connectToLMButton.Click += new System.EventHandler(this.connectToLittleMasterMenuItem_Click);
            // 
            // goOfflineButton
            // 
            this.goOfflineButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.goOfflineButton.Image = global::LMView.Properties.Resources.Offline;
            this.goOfflineButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.goOfflineButton.Name = "goOfflineButton";
            this.goOfflineButton.Size = new System.Drawing.Size(47, 47);
            this.goOfflineButton.Text = "Go Offline";
            this.goOfflineButton.Click += new System.EventHandler(this.goOfflineButton_Click);
            // 
            // space3Label
            // 
            this.space3Label.Name = "space3Label";
            this.space3Label.Size = new System.Drawing.Size(37, 47);
            this.space3Label.Text = "          ";
            // 
            // currentDataButton
            // 
            this.currentDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.currentDataButton.Image = global::LMView.Properties.Resources.thermometer;
            this.currentDataButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.currentDataButton.Name = "currentDataButton";
            this.currentDataButton.Size = new System.Drawing.Size(47, 47);
            this.currentDataButton.Text = "Current Data";
            this.currentDataButton.Click += new System.EventHandler(this.currentDataButton_Click);
            // 
            // setupBatchMultipleDeviceButton
            // 
            this.setupBatchMultipleDeviceButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setupBatchMultipleDeviceButton.Image = global::LMView.Properties.Resources.setupLM2;
            this.setupBatchMultipleDeviceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setupBatchMultipleDeviceButton.Name = "setupBatchMultipleDeviceButton";
            this.setupBatchMultipleDeviceButton.Size = new System.Drawing.Size(47, 47);
            this.setupBatchMultipleDeviceButton.Text = "Setup Batch On Multiple Device";
            this.setupBatchMultipleDeviceButton.ToolTipText = "Setup Batch On Multiple Device";
            this.setupBatchMultipleDeviceButton.Click += new System.EventHandler(this.setupBatchMultipleDeviceButton_Click);
            // 
            // stopBatchButton
            // 
            this.stopBatchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopBatchButton.Image = global::LMView.Properties.Resources.StopBatch;
            this.stopBatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopBatchButton.Name = "stopBatchButton";
            this.stopBatchButton.Size = new System.Drawing.Size(47, 47);
            this.stopBatchButton.Text = "Stop Running Batch";
            this.stopBatchButton.Click += new System.EventHandler(this.stopBatchButton_Click);
            // 
            // downloadStoredBatchFromLMButton
            // 
            this.downloadStoredBatchFromLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.downloadStoredBatchFromLMButton.Image = global::LMView.Properties.Resources.Download;
            this.downloadStoredBatchFromLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.downloadStoredBatchFromLMButton.Name = "downloadStoredBatchFromLMButton";
            this.downloadStoredBatchFromLMButton.Size = new System.Drawing.Size(47, 47);
            this.downloadStoredBatchFromLMButton.Text = "Download Batch from LM";
            this.downloadStoredBatchFromLMButton.Click += new System.EventHandler(this.downloadStoredBatchFromLMButton_Click);
            // 
            // space4Label
            // 
            this.space4Label.Name = "space4Label";
            this.space4Label.Size = new System.Drawing.Size(37, 47);
            this.space4Label.Text = "          ";
            // 
            // calculateMKTButton
            // 
            this.calculateMKTButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.calculateMKTButton.Image = global::LMView.Properties.Resources.Stop1;
            this.calculateMKTButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.calculateMKTButton.Name = "calculateMKTButton";
            this.calculateMKTButton.Size = new System.Drawing.Size(47, 47);
            this.calculateMKTButton.Text = "Calculate Mean Kinetic Temperature";
            this.calculateMKTButton.Click += new System.EventHandler(this.calculateMKTButton_Click);
            // 
            // unitConversionButton
            // 
            this.unitConversionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unitConversionButton.Image = global::LMView.Properties.Resources.Calculator;
            this.unitConversionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unitConversionButton.Name = "unitConversionButton";
            this.unitConversionButton.Size = new System.Drawing.Size(47, 47);
            this.unitConversionButton.Text = "Unit Conversion";
            this.unitConversionButton.Click += new System.EventHandler(this.unitConversionButton_Click);
            // 
            // space5Label
            // 
            this.space5Label.Name = "space5Label";
            this.space5Label.Size = new System.Drawing.Size(37, 47);
            this.space5Label.Text = "          ";
            // 
            // lmHelpButton
            // 
            this.lmHelpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lmHelpButton.Image = global::LMView.Properties.Resources.Help;
            this.lmHelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lmHelpButton.Name = "lmHelpButton";
            this.lmHelpButton.Size = new System.Drawing.Size(47, 47);
            this.lmHelpButton.Text = "LM Help";
            this.lmHelpButton.Click += new System.EventHandler(this.lmHelpButton_Click);
            // 
            // exitLMButton
            // 
            this.exitLMButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exitLMButton.Image = global::LMView.Properties.Resources.Exit;
            this.exitLMButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitLMButton.Name = "exitLMButton";
            this.exitLMButton.Size = new System.Drawing.Size(47, 47);
            this.exitLMButton.Text = "Exit LM";
            this.exitLMButton.Click += new System.EventHandler(this.exitLMButton_Click);
            // 
            // spaceLabel6
            // 
            this.spaceLabel6.Name = "spaceLabel6";
            this.spaceLabel6.Size = new System.Drawing.Size(37, 47);
            this.spaceLabel6.Text = "          ";
            // 
            // messageLabel
            // 
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(0, 47);
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.ForeColor = System.Drawing.Color.Red;
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(82, 47);
            this.lblUserName.Text = "UserName";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewGraphToolStripMenuItem,
            this.exitToolStripMenuItem,
            this.selectUnitsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exportToCSVToolStripMenuItem,
            this.generatePDFToolStripMenuItem,
            this.generatsHTMLReportToolStripMenuItem,
            this.toolStripMenuItem3,
            this.filterTablToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(194, 132);
            // 
            // viewGraphToolStripMenuItem
            // 
            this.viewGraphToolStripMenuItem.Name = "viewGraphToolStripMenuItem";
            this.viewGraphToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.viewGraphToolStripMenuItem.Text = "View Graph";
            this.viewGraphToolStripMenuItem.Click += new System.EventHandler(this.viewGraphButton_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(190, 6);
            // 
            // selectUnitsToolStripMenuItem
            // 
            this.selectUnitsToolStripMenuItem.Name = "selectUnitsToolStripMenuItem";
            this.selectUnitsToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.selectUnitsToolStripMenuItem.Text = "Select Units";
            this.selectUnitsToolStripMenuItem.Click += new System.EventHandler(this.selectUnitsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(190, 6);
            // 
            // exportToCSVToolStripMenuItem
            // 
            this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
            this.exportToCSVToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.exportToCSVToolStripMenuItem.Text = "Export To CSV";
            this.exportToCSVToolStripMenuItem.Click += new System.EventHandler(this.exportMenuItem_Click);
            // 
            // generatePDFToolStripMenuItem
            // 
            this.generatePDFToolStripMenuItem.Name = "generatePDFToolStripMenuItem";
            this.generatePDFToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.generatePDFToolStripMenuItem.Text = "Generate PDF Report";
            this.generatePDFToolStripMenuItem.Click += new System.EventHandler(this.generatePDFToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(190, 6);
            // 
            // filterTablToolStripMenuItem
            // 
            this.filterTablToolStripMenuItem.Name = "filterTablToolStripMenuItem";
            this.filterTablToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.filterTablToolStripMenuItem.Text = "Filter Table Data";
            this.filterTablToolStripMenuItem.Click += new System.EventHandler(this.filterTablToolStripMenuItem_Click);
            // 
            // generatsHTMLReportToolStripMenuItem
            // 
            this.generatsHTMLReportToolStripMenuItem.Name = "generatsHTMLReportToolStripMenuItem";
            this.generatsHTMLReportToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.generatsHTMLReportToolStripMenuItem.Text = "Generate HTML Report";
            this.generatsHTMLReportToolStripMenuItem.Click += new System.EventHandler(this.generatsHTMLReportToolStripMenuItem_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 74);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.loadingPicBox);
            this.splitContainer2.Size = new System.Drawing.Size(1197, 324);
            this.splitContainer2.SplitterDistance = 221;
            this.splitContainer2.SplitterWidth = 12;
            this.splitContainer2.TabIndex = 3;
            // 
            // loadingPicBox
            // 
            this.loadingPicBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingPicBox.BackColor = System.Drawing.Color.Transparent;
            this.loadingPicBox.Image = global::LMView.Properties.Resources.Loading;
            this.loadingPicBox.Location = new System.Drawing.Point(409, 143);
            this.loadingPicBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.loadingPicBox.Name = "loadingPicBox";
            this.loadingPicBox.Size = new System.Drawing.Size(335, 163);
            this.loadingPicBox.TabIndex = 0;
            this.loadingPicBox.TabStop = false;
            this.loadingPicBox.Visible = false;
            // 
            // LMView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1197, 398);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.toolStripLMDisp);
            this.Controls.Add(this.menuStripLMDisp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripLMDisp;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "LMView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "LMView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LMView_FormClosing);
            this.Load += new System.EventHandler(this.LMDisp_Load);
            this.ResizeEnd += new System.EventHandler(this.LMDisp_ResizeEnd);
            this.menuStripLMDisp.ResumeLayout(false);
            this.menuStripLMDisp.PerformLayout();
            this.toolStripLMDisp.ResumeLayout(false);
            this.toolStripLMDisp.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
