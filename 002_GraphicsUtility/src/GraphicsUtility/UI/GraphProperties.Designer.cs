namespace GraphicsUtility.UI
{
    public partial class GraphProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DevComponents.DotNetBar.PanelEx panelEx;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.TabControl tabControl;
        private DevComponents.DotNetBar.TabControlPanel tabTitle;
        private DevComponents.DotNetBar.TabItem titleTabItem;
        private DevComponents.DotNetBar.TabControlPanel tabPlot;
        private DevComponents.DotNetBar.TabItem plotTabItem;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleText;
        private DevComponents.DotNetBar.LabelX label4;
        private DevComponents.DotNetBar.LabelX label3;
        private DevComponents.DotNetBar.LabelX label2;
        private DevComponents.DotNetBar.LabelX label1;
        private DevComponents.DotNetBar.ButtonX btnTitleSelectColor;
        private DevComponents.DotNetBar.ButtonX btnTitleSelectFont;
        private System.Windows.Forms.CheckBox ckbShowTitle;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxPlot;
        private DevComponents.DotNetBar.TabControl tabControlPlot;
        private DevComponents.DotNetBar.TabControlPanel tabDomainAxis;
        private DevComponents.DotNetBar.TabItem tabItemDomainAxis;
        private DevComponents.DotNetBar.TabControlPanel tabRangeY;
        private DevComponents.DotNetBar.TabItem tabItemRangeY;
        private DevComponents.DotNetBar.TabControlPanel tabRangeY2;
        private DevComponents.DotNetBar.TabItem tabItemRangeY2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.ButtonX buttonDomainAxisSelColor;
        private DevComponents.DotNetBar.ButtonX bottonDomainAxisSelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainAxisTitle;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxOther;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabDomainTick;
        private DevComponents.DotNetBar.TabItem tabItemDomainTick;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbShowTickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxDomainTickFont;
        private DevComponents.DotNetBar.LabelX label8;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbShowTickLabel;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.ButtonX buttonRangeTickSelFont;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeYTickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYTickFont;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeYShowTickLabel;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.ButtonX buttonRangeYSelColor;
        private DevComponents.DotNetBar.ButtonX buttonRangeYSelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYColor;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeYTitle;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.ButtonX buttonDomainTickSelFont;
        private DevComponents.DotNetBar.TabControlPanel tabRangeYRange;
        private DevComponents.DotNetBar.TabItem tabItemRangeYRange;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMaxiRangeY;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMiniRangeY;
        private DevComponents.DotNetBar.LabelX label13;
        private DevComponents.DotNetBar.LabelX label14;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbAutoAdjustRangeY;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private DevComponents.DotNetBar.TabControl tabControl3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMaxiRangeY2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxMiniRangeY2;
        private DevComponents.DotNetBar.LabelX labelX8;
        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbAutoAdjustRangeY2;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelTickLabelFont;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeY2TickMarks;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2TickFont;
        private DevComponents.DotNetBar.LabelX labelX10;
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbRangeY2ShowTickLabel;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel6;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelColor;
        private DevComponents.DotNetBar.ButtonX btnRangeY2SelFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Color;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Font;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxRangeY2Title;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.LabelX labelX12;
        private DevComponents.DotNetBar.LabelX labelX13;
        private DevComponents.DotNetBar.TabControlPanel tabAppearance;
        private DevComponents.DotNetBar.TabItem tabItemAppearance;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private DevComponents.DotNetBar.TabControlPanel tabPageChart;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxAppChart;
        private DevComponents.DotNetBar.TabItem tabItemPageChart;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineWidth;
        private DevComponents.DotNetBar.LabelX label24;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineColor;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBorderLineStyle;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbAppBackColor;
        private DevComponents.DotNetBar.LabelX label21;
        private DevComponents.DotNetBar.LabelX label22;
        private DevComponents.DotNetBar.LabelX label23;
        private DevComponents.DotNetBar.TabControlPanel tabPageSeries;
        private DevComponents.DotNetBar.TabItem tabItemPageSeries;
        private DevComponents.DotNetBar.TabControlPanel tabPageChartArea;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxChartArea;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderWidth;
        private DevComponents.DotNetBar.LabelX labelX14;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderColor;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBorderStyle;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ckbChartAreaBackColor;
        private DevComponents.DotNetBar.LabelX labelX15;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.LabelX labelX17;
        private DevComponents.DotNetBar.TabItem tabItemPageChartArea;
        private DevComponents.DotNetBar.Controls.GroupPanel groupBoxSeriesColor;
        private DevComponents.DotNetBar.LabelX labelSymbol;
        private DevComponents.DotNetBar.Validator.Highlighter highlighter;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private DevComponents.DotNetBar.LabelX labelColor;
        private DevComponents.DotNetBar.LabelX labelX18;
        private DevComponents.DotNetBar.LabelX labelX19;
        private DevComponents.DotNetBar.LabelX labelX20;
        private System.Windows.Forms.CheckBox ckbLegendDisplay;
        private DevComponents.DotNetBar.LabelX labelX21;
        private DevComponents.DotNetBar.ButtonX btnSelectLegFont;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxLegendFont;
        private ZedGraph.ZedGraphControl chart;
        private ZedGraph.GraphPane chartArea;
        private System.Data.DataTable dataTable;
        private ZedGraph.LineItem[] lineItems;
        private ZedGraph.BarItem barItem;
        private GraphConstants.ChartType chartType;
        private DevComponents.DotNetBar.Controls.TextBoxX[] arrTextBoxSeries;
        private DevComponents.DotNetBar.ButtonX[] arrButtonSeries;
        private DevComponents.DotNetBar.Controls.ComboBoxEx[] arrCmbSymbol;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxSeries;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbFillType;
    }
}
