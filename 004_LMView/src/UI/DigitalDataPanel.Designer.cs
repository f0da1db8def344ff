using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LMView.UI
{
    public partial class DigitalDataPanel : UserControl
    {
        #region Designer 
        //Fonts Embeding
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv,
          [System.Runtime.InteropServices.In] ref uint pcFonts);
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::LMView.UI.DigitalDataPanel));
            panel1 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            digitalPanel = new Panel();
            digiTableLayout = new TableLayoutPanel();
            timeLabel = new Label();
            digitalStatusTablePanel = new TableLayoutPanel();
            picBatteryStatus1 = new PictureBox();
            lblUnit = new Label();
            lblBatchStatus = new Label();
            lblSensorType = new Label();
            dataTablePanel = new TableLayoutPanel();
            lblValue = new Label();
            alarmStatusFlowLayout = new FlowLayoutPanel();
            alarmPicBox = new PictureBox();
            alarmLowStatusPicBox = new PictureBox();
            alarmHighStatusPicBox = new PictureBox();
            picBatteryStatus = new PictureBox();
            panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            digitalPanel.SuspendLayout();
            digiTableLayout.SuspendLayout();
            digitalStatusTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picBatteryStatus1).BeginInit();
            dataTablePanel.SuspendLayout();
            alarmStatusFlowLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)alarmPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alarmLowStatusPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)alarmHighStatusPicBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picBatteryStatus).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(tableLayoutPanel1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(4, 3, 4, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(506, 666);
            panel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 72F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 344F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            tableLayoutPanel1.Controls.Add(digitalPanel, 1, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(4, 3, 4, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 58F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 503F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 65F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            tableLayoutPanel1.Size = new Size(506, 666);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // digitalPanel
            // 
            digitalPanel.BackColor = Color.Transparent;
            digitalPanel.BackgroundImage = Properties.Resources.backPanel1;
            digitalPanel.BackgroundImageLayout = ImageLayout.Stretch;
            digitalPanel.Controls.Add(digiTableLayout);
            digitalPanel.Dock = DockStyle.Fill;
            digitalPanel.Location = new Point(76, 61);
            digitalPanel.Margin = new Padding(4, 3, 4, 3);
            digitalPanel.Name = "digitalPanel";
            digitalPanel.Size = new Size(336, 497);
            digitalPanel.TabIndex = 6;
            // 
            // digiTableLayout
            // 
            digiTableLayout.ColumnCount = 1;
            digiTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            digiTableLayout.Controls.Add(timeLabel, 0, 0);
            digiTableLayout.Controls.Add(digitalStatusTablePanel, 0, 4);
            digiTableLayout.Controls.Add(dataTablePanel, 0, 2);
            digiTableLayout.Dock = DockStyle.Fill;
            digiTableLayout.Location = new Point(0, 0);
            digiTableLayout.Margin = new Padding(4, 3, 4, 3);
            digiTableLayout.Name = "digiTableLayout";
            digiTableLayout.RowCount = 5;
            digiTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 81F));
            digiTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 46F));
            digiTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 162F));
            digiTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 46F));
            digiTableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 104F));
            digiTableLayout.Size = new Size(336, 497);
            digiTableLayout.TabIndex = 0;
            // 
            // timeLabel
            // 
            timeLabel.Anchor = AnchorStyles.None;
            timeLabel.AutoSize = true;
            timeLabel.BackColor = Color.Transparent;
            timeLabel.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            timeLabel.Location = new Point(168, 28);
            timeLabel.Margin = new Padding(4, 0, 4, 0);
            timeLabel.Name = "timeLabel";
            timeLabel.Size = new Size(0, 24);
            timeLabel.TabIndex = 4;
            timeLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // digitalStatusTablePanel
            // 
            digitalStatusTablePanel.ColumnCount = 4;
            digitalStatusTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            digitalStatusTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            digitalStatusTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            digitalStatusTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            digitalStatusTablePanel.Controls.Add(picBatteryStatus1, 0, 0);
            digitalStatusTablePanel.Controls.Add(lblUnit, 3, 0);
            digitalStatusTablePanel.Controls.Add(lblBatchStatus, 1, 0);
            digitalStatusTablePanel.Controls.Add(lblSensorType, 2, 0);
            digitalStatusTablePanel.Dock = DockStyle.Fill;
            digitalStatusTablePanel.Location = new Point(4, 338);
            digitalStatusTablePanel.Margin = new Padding(4, 3, 4, 3);
            digitalStatusTablePanel.Name = "digitalStatusTablePanel";
            digitalStatusTablePanel.RowCount = 1;
            digitalStatusTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            digitalStatusTablePanel.Size = new Size(328, 156);
            digitalStatusTablePanel.TabIndex = 5;
            // 
            // picBatteryStatus1
            // 
            picBatteryStatus1.Anchor = AnchorStyles.None;
            picBatteryStatus1.BackColor = Color.Transparent;
            picBatteryStatus1.Location = new Point(4, 55);
            picBatteryStatus1.Margin = new Padding(4, 3, 4, 3);
            picBatteryStatus1.Name = "picBatteryStatus1";
            picBatteryStatus1.Size = new Size(74, 46);
            picBatteryStatus1.TabIndex = 2;
            picBatteryStatus1.TabStop = false;
            // 
            // lblUnit
            // 
            lblUnit.Anchor = AnchorStyles.Right;
            lblUnit.AutoSize = true;
            lblUnit.BackColor = Color.Transparent;
            lblUnit.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblUnit.Location = new Point(301, 65);
            lblUnit.Margin = new Padding(4, 0, 4, 0);
            lblUnit.Name = "lblUnit";
            lblUnit.Padding = new Padding(0, 0, 23, 0);
            lblUnit.Size = new Size(23, 25);
            lblUnit.TabIndex = 3;
            lblUnit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblBatchStatus
            // 
            lblBatchStatus.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lblBatchStatus.AutoSize = true;
            lblBatchStatus.Location = new Point(86, 70);
            lblBatchStatus.Margin = new Padding(4, 0, 4, 0);
            lblBatchStatus.Name = "lblBatchStatus";
            lblBatchStatus.Size = new Size(74, 15);
            lblBatchStatus.TabIndex = 4;
            lblBatchStatus.Text = "-";
            lblBatchStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSensorType
            // 
            lblSensorType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            lblSensorType.AutoSize = true;
            lblSensorType.Location = new Point(168, 70);
            lblSensorType.Margin = new Padding(4, 0, 4, 0);
            lblSensorType.Name = "lblSensorType";
            lblSensorType.Size = new Size(74, 15);
            lblSensorType.TabIndex = 5;
            lblSensorType.Text = "-";
            lblSensorType.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dataTablePanel
            // 
            dataTablePanel.ColumnCount = 2;
            dataTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 175F));
            dataTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 162F));
            dataTablePanel.Controls.Add(lblValue, 1, 0);
            dataTablePanel.Controls.Add(alarmStatusFlowLayout, 0, 0);
            dataTablePanel.Dock = DockStyle.Fill;
            dataTablePanel.Location = new Point(4, 130);
            dataTablePanel.Margin = new Padding(4, 3, 4, 3);
            dataTablePanel.Name = "dataTablePanel";
            dataTablePanel.RowCount = 1;
            dataTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            dataTablePanel.Size = new Size(328, 156);
            dataTablePanel.TabIndex = 8;
            // 
            // lblValue
            // 
            lblValue.Anchor = AnchorStyles.Right;
            lblValue.AutoSize = true;
            lblValue.BackColor = Color.Transparent;
            lblValue.Font = new Font("Microsoft Sans Serif", 48F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblValue.Location = new Point(333, 41);
            lblValue.Margin = new Padding(4, 0, 4, 0);
            lblValue.Name = "lblValue";
            lblValue.Size = new Size(0, 73);
            lblValue.TabIndex = 1;
            lblValue.TextAlign = ContentAlignment.MiddleRight;
            // 
            // alarmStatusFlowLayout
            // 
            alarmStatusFlowLayout.Anchor = AnchorStyles.Left;
            alarmStatusFlowLayout.Controls.Add(alarmPicBox);
            alarmStatusFlowLayout.Controls.Add(alarmLowStatusPicBox);
            alarmStatusFlowLayout.Controls.Add(alarmHighStatusPicBox);
            alarmStatusFlowLayout.Location = new Point(4, 43);
            alarmStatusFlowLayout.Margin = new Padding(4, 3, 4, 3);
            alarmStatusFlowLayout.Name = "alarmStatusFlowLayout";
            alarmStatusFlowLayout.Size = new Size(156, 69);
            alarmStatusFlowLayout.TabIndex = 0;
            // 
            // alarmPicBox
            // 
            alarmPicBox.Anchor = AnchorStyles.Left;
            alarmPicBox.Image = Properties.Resources.alarm;
            alarmPicBox.Location = new Point(4, 3);
            alarmPicBox.Margin = new Padding(4, 3, 4, 3);
            alarmPicBox.Name = "alarmPicBox";
            alarmPicBox.Padding = new Padding(12, 0, 0, 0);
            alarmPicBox.Size = new Size(80, 58);
            alarmPicBox.TabIndex = 6;
            alarmPicBox.TabStop = false;
            alarmPicBox.Visible = false;
            // 
            // alarmLowStatusPicBox
            // 
            alarmLowStatusPicBox.Dock = DockStyle.Bottom;
            alarmLowStatusPicBox.Image = (Image)resources.GetObject("alarmLowStatusPicBox.Image");
            alarmLowStatusPicBox.Location = new Point(92, 3);
            alarmLowStatusPicBox.Margin = new Padding(4, 3, 4, 3);
            alarmLowStatusPicBox.Name = "alarmLowStatusPicBox";
            alarmLowStatusPicBox.Padding = new Padding(6, 0, 0, 0);
            alarmLowStatusPicBox.Size = new Size(58, 58);
            alarmLowStatusPicBox.TabIndex = 8;
            alarmLowStatusPicBox.TabStop = false;
            alarmLowStatusPicBox.Visible = false;
            // 
            // alarmHighStatusPicBox
            // 
            alarmHighStatusPicBox.Dock = DockStyle.Bottom;
            alarmHighStatusPicBox.Image = (Image)resources.GetObject("alarmHighStatusPicBox.Image");
            alarmHighStatusPicBox.Location = new Point(4, 67);
            alarmHighStatusPicBox.Margin = new Padding(4, 3, 4, 3);
            alarmHighStatusPicBox.Name = "alarmHighStatusPicBox";
            alarmHighStatusPicBox.Padding = new Padding(6, 0, 0, 0);
            alarmHighStatusPicBox.Size = new Size(58, 58);
            alarmHighStatusPicBox.TabIndex = 7;
            alarmHighStatusPicBox.TabStop = false;
            alarmHighStatusPicBox.Visible = false;
            // 
            // picBatteryStatus
            // 
            picBatteryStatus.Anchor = AnchorStyles.Left;
            picBatteryStatus.BackColor = Color.Transparent;
            picBatteryStatus.Location = new Point(103, 494);
            picBatteryStatus.Name = "picBatteryStatus";
            picBatteryStatus.Size = new Size(44, 22);
            picBatteryStatus.SizeMode = PictureBoxSizeMode.StretchImage;
            picBatteryStatus.TabIndex = 5;
            picBatteryStatus.TabStop = false;
            // 
            // DigitalDataPanel
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(panel1);
            Margin = new Padding(4, 3, 4, 3);
            Name = "DigitalDataPanel";
            Size = new Size(506, 666);
            panel1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            digitalPanel.ResumeLayout(false);
            digiTableLayout.ResumeLayout(false);
            digiTableLayout.PerformLayout();
            digitalStatusTablePanel.ResumeLayout(false);
            digitalStatusTablePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picBatteryStatus1).EndInit();
            dataTablePanel.ResumeLayout(false);
            dataTablePanel.PerformLayout();
            alarmStatusFlowLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)alarmPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)alarmLowStatusPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)alarmHighStatusPicBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)picBatteryStatus).EndInit();
            ResumeLayout(false);

        }
        #endregion Designer

        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblValue;
        private PictureBox picBatteryStatus1;
        private Label lblUnit;
        private Label timeLabel;
        private PictureBox picBatteryStatus;
        private Panel digitalPanel;
        private TableLayoutPanel digiTableLayout;
        private TableLayoutPanel digitalStatusTablePanel;
        private Label lblBatchStatus;
        private Label lblSensorType;
        private PictureBox alarmPicBox;
        private PictureBox alarmHighStatusPicBox;
        private PictureBox alarmLowStatusPicBox;
        private TableLayoutPanel dataTablePanel;
        private FlowLayoutPanel alarmStatusFlowLayout;
    }
}
