using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;
using GraphicsUtility.UI;

namespace 
GraphicsUtility.CLASS
{   

    /// <summary>
    /// Graph Class is to create graphs.
    /// This class will accept DataTable and will return the resulting graph.
    /// </summary>
    public class Graph
    {     
        /// <summary>
        /// Kept so the legend step can read the column count of the table drawn by the last
        /// getGraph call.
        /// </summary>
        private DataTable batchDataTable;
        private DataTable alarmDataTable;
        private LineChart lineChart;
        private BarChart barChart;

        private string graphTitle;
        private GraphConstants.ChartType chartType;        

        private bool bGraphOnline;

        /// <summary>
        /// Constructor for Graph Class
        /// </summary>
        public Graph()
        {            	                      
        }

        /// <summary>
        /// Convenience overload with no marker table and alarms off, so a line chart always takes
        /// the LineChart constructor without markers.
        /// </summary>
        public ZedGraphControl getGraph(DataTable dataDataTable, DataTable alarmDataTable, string graphTitle, GraphConstants.ChartType chartType)
        {
            return getGraph(dataDataTable, alarmDataTable, null, graphTitle, chartType, false);
        }

        /// <summary>
        /// Builds a new control on every call; the instance fields are overwritten each time, so
        /// one Graph should not build two charts at once.
        /// </summary>
        public ZedGraphControl getGraph(DataTable dataDataTable, DataTable alarmDataTable, DataTable markerDataTable, string graphTitle, GraphConstants.ChartType chartType, bool bAlarmOn)
        {
            ZedGraphControl chart = new ZedGraphControl();            
            if (chartType == GraphConstants.ChartType.MULTIPLE_GRAPH)
            {
                chartType = GraphConstants.ChartType.LineChart;
            }
            
            if (chartType == GraphConstants.ChartType.LineChart)
            {
                // A marker table is what selects the richer LineChart constructor; bAlarmOn has
                // effect only on that path.
                if (markerDataTable == null)
                {
                    lineChart = new LineChart(chart, dataDataTable, alarmDataTable);
                }
                else
                {
                    lineChart = new LineChart(chart, dataDataTable, alarmDataTable, markerDataTable, bAlarmOn);
                }
            }
            
            // A chart type other than LineChart or BarChart builds no series, yet the control
            // still gets styling, a title and a legend.
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                barChart = new BarChart(chart, dataDataTable, alarmDataTable);
            }

            // Must be set before the styling steps, because the legend and title read these fields
            // instead of parameters.
            this.batchDataTable = dataDataTable;
            this.graphTitle = graphTitle;
            GraphPane chartArea = chart.GraphPane;

            MasterPane master = new MasterPane("", new Rectangle(0, 0, 800, 600));

                                    
            // The chart and pane fills depend on the chart type; borders, title and legend are the
            // same for both types.
            setChartProperties(chartType, chartArea);
            setChartAreaProperties(chartType, chartArea);
            setChartAreaTitle(chartArea);
            setChartLegend(chartArea);            

            // Recalculates axis ranges after the series and styling are in place; calling it
            // earlier would size axes without the data.
            chart.AxisChange();
            
            // Shows point values as tooltips when hovering over the finished control.
            chart.IsShowPointValues = true;

            return chart;            
        }

        /// <summary>
        /// Method to set up the chart properties
        /// </summary>
        /// <param name="chartType">Chart Type (Either BarChart or LineChart)</param>
        /// <param name="chartArea">Chart Area which the chart has to be drawn</param>
        private void setChartProperties(GraphConstants.ChartType chartType, GraphPane chartArea)
        {
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                // Each fill is a light-to-dark grey gradient at a 45 degree angle; bar charts use
                // slightly lighter greys than line charts.
                chartArea.Chart.Fill = new Fill(Color.FromArgb(234, 234, 234), Color.FromArgb(210, 210, 210), 45.0f);
            }

            if (chartType == GraphConstants.ChartType.LineChart)
            {
                chartArea.Chart.Fill = new Fill(Color.FromArgb(204, 204, 204), Color.FromArgb(180, 180, 180), 45.0f);
            }

            chartArea.Chart.Border.Color = Color.Gray;
            chartArea.Chart.Border.Style = DashStyle.Solid;
            chartArea.Chart.Border.Width = 2;

            chartArea.XAxis.Title.FontSpec.Size = 8;
            chartArea.YAxis.Title.FontSpec.Size = 8;
        }        

        /// <summary>
        /// Method to setup the chart area properties
        /// </summary>
        /// <param name="chartType">Chart Type (Either BarChart or LineChart)</param>
        /// <param name="chartArea">Chart Area which the chart has to be drawn</param>
        private void setChartAreaProperties(GraphConstants.ChartType chartType, GraphPane chartArea)
        {
            if (chartType == GraphConstants.ChartType.BarChart)
            {
                chartArea.Fill = new Fill(Color.FromArgb(242, 242, 242), Color.FromArgb(220, 220, 220), 45.0f);
            }

            if (chartType == GraphConstants.ChartType.LineChart)
            {
                chartArea.Fill = new Fill(Color.FromArgb(220, 220, 220), Color.FromArgb(199, 199, 199), 45.0f);                
            }

            chartArea.Border.Color = Color.Gray;
            chartArea.Border.Style = DashStyle.Solid;
            chartArea.Border.Width = 2;
        }

        /// <summary>
        /// Method to set the title for chart area
        /// </summary>
        /// <param name="chartArea">Chart Area which the chart has to be drawn</param>
        private void setChartAreaTitle(GraphPane chartArea)
        {
            chartArea.Title.Text = this.graphTitle;
            chartArea.Title.FontSpec.Family = "Arial";
            chartArea.Title.FontSpec.Size = 10;
            chartArea.Title.FontSpec.FontColor = Color.Black;
            chartArea.Title.FontSpec.IsBold = true;
        }

        /// <summary>
        /// Method to set the chart area legend
        /// </summary>
        /// <param name="chartArea">Chart Area which the chart has to be drawn</param>
        private void setChartLegend(GraphPane chartArea)
        {
            chartArea.Legend.Position = LegendPos.BottomCenter;
            chartArea.Legend.FontSpec.Family = "Arial";

            // More than ten columns shrinks the legend font from 8 to 5, so for example an
            // 11-column table gets the small legend.
            if (this.batchDataTable.Columns.Count > 10)
            {
                chartArea.Legend.FontSpec.Size = 5;
            }
            else
            {
                chartArea.Legend.FontSpec.Size = 8;
            }            

            // With the border and fill hidden, the legend sits directly on the pane background.
            chartArea.Legend.Border.IsVisible = false;
            chartArea.Legend.Fill.IsVisible = false;
        }
    }
}
