/*
 * Draws the last row of a data table as one bar series on a ZedGraph pane, with one bar per data
 * column after column 0, and colours each value by comparing it with a min/max alarm table. The
 * constructor builds the series before scaling the axes, because the Y range is read back from the
 * series points. selectChannels and updateDataTable share the channelOnOff mask. The first removes
 * the bars and labels of hidden channels, and the second refills the bars with enabled channels
 * only. setAlarmOn and setAlarmOff draw or clear a shaded band for one channel's alarm range and
 * then rescale Y.
 */
using System;
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;
using System.Data;
using GraphicsUtility.UI;

namespace GraphicsUtility.CLASS
{
    class BarChart
    {
        private ZedGraphControl grpahControl;
        private GraphPane graphPane;

        private DataTable dataDataTable;
        private DataTable alarmDataTable;

        private BarItem[] barItems;
        private BarItem barItem;

        private Double minvalX;
        private Double maxvalX;

        private Double minvalY;
        private Double maxvalY;
        private Double minvalY2;
        private Double maxvalY2;

        private Double orgMinX;
        private Double orgMaxX;
        private Double orgMinY;
        private Double orgMaxY;
        private Double orgMinY2;
        private Double orgMaxY2;

        /// <summary>
        /// One bit per data column after column 0, so bit i-1 stands for column i; true means the
        /// channel is shown. Its length is fixed here, so any later table must not have more
        /// columns than this one.
        /// </summary>
        private System.Collections.BitArray channelOnOff;
        private Boolean alarmOn;

        /// <summary>
        /// makeSeries must run before setYAxis, since the Y range is computed from the points of
        /// barItem.
        /// </summary>
        public BarChart(ZedGraphControl chart, DataTable data, DataTable alarm)
        {
            grpahControl = chart;
            graphPane = chart.GraphPane;
            dataDataTable = data;
            alarmDataTable = alarm;

            channelOnOff = new System.Collections.BitArray(data.Columns.Count - 1, true);

            makeSeries();
            setXAxis();
            setYAxis();
            graphPane.Legend.IsVisible = false;
        }

        private void makeSeries()
        {
            double[] arrVal = new double[dataDataTable.Columns.Count - 1];
            Color[] arrCol = new Color[dataDataTable.Columns.Count - 1];
            String[] colNames = new String[dataDataTable.Columns.Count - 1];
            for (int i = 1; i < dataDataTable.Columns.Count; i++)
            {
                // Only the last row is plotted. Each cell must hold a boxed double, otherwise the
                // unboxing cast throws InvalidCastException.
                arrVal[i - 1] = (double)dataDataTable.Rows[dataDataTable.Rows.Count - 1][i];
                arrCol[i - 1] = getColor(i);
                colNames[i - 1] = dataDataTable.Columns[i].Caption;
            }
            barItem = graphPane.AddBar("Channels", null, arrVal, Color.FromArgb(200, 149, 210));
            barItem.Bar.Fill.Type = FillType.Solid;
            graphPane.XAxis.MajorTic.IsBetweenLabels = true;
            // The labels follow the same column order as arrVal, so label k names bar k.
            graphPane.XAxis.Scale.TextLabels = colNames;
            graphPane.XAxis.Scale.FontSpec.Angle = 90;
            graphPane.XAxis.Type = AxisType.Text;
        }

        /// <summary>
        /// Alternative layout: one BarItem per channel, each holding a single point at x equal to
        /// its column number, labelled by the column caption and coloured by getColor.
        /// </summary>
        private void makeSeries1()
        {
            barItems = new BarItem[dataDataTable.Columns.Count - 1];
            PointPairList[] list = new PointPairList[barItems.Length];
            for (int i = 1; i < dataDataTable.Columns.Count; i++)
            {
                double x = (double)i;
                double y = (double)dataDataTable.Rows[dataDataTable.Rows.Count - 1][i];
                list[i - 1] = new PointPairList();
                list[i - 1].Add(x, y);

                barItems[i - 1] = graphPane.AddBar(dataDataTable.Columns[i].Caption, list[i - 1], getColor(i));
            }

            graphPane.BarSettings.ClusterScaleWidth = 25;
            graphPane.BarSettings.MinClusterGap = 1.0f;
            graphPane.XAxis.Scale.AlignH = AlignH.Center;
            graphPane.XAxis.Scale.Format = "#";
        }

        /// <summary>
        /// Column iColNo of the data table pairs with column iColNo-1 of the alarm table, whose row
        /// 0 holds the lower bound and row 1 the upper bound. Example: with bounds 10 and 40, a
        /// value of 5 gives Green and 50 gives Red. Values of 10, 25 or 40 give Black, because
        /// values equal to a bound count as inside.
        /// </summary>
        private Color getColor(int iColNo)
        {
            double value = (double)dataDataTable.Rows[dataDataTable.Rows.Count - 1][iColNo];
            double minValue = (double)alarmDataTable.Rows[0][iColNo - 1];
            double maxValue = (double)alarmDataTable.Rows[1][iColNo - 1];

            if (value < minValue)
                return Color.Green;
            if (value > maxValue)
                return Color.Red;
            else
                return Color.Black;
        }

        private void setXAxis()
        {
            graphPane.XAxis.Title.Text = "X - Axis";
            graphPane.XAxis.Title.FontSpec.Family = "Arial";
            graphPane.XAxis.Title.FontSpec.Size = 12.0f;
            graphPane.XAxis.Title.FontSpec.IsBold = true;
            setMinMaxX();  
            graphPane.XAxis.Scale.FontSpec.Family = "Trebuchet MS";
            graphPane.XAxis.Scale.FontSpec.Size = 8.25f;
            graphPane.XAxis.Scale.FontSpec.IsBold = false;
            graphPane.XAxis.Scale.Min = (long)minvalX;
            graphPane.XAxis.Scale.Max = (long)maxvalX;
        }

        private void setYAxis()
        {
            graphPane.YAxis.Title.Text = "Y - Axis";
            graphPane.YAxis.Title.FontSpec.Family = "Arial";
            graphPane.YAxis.Title.FontSpec.Size = 12.0f;
            graphPane.YAxis.Title.FontSpec.IsBold = true;
            setMinMaxY();
            graphPane.YAxis.Scale.FontSpec.Family = "Trebuchet MS";
            graphPane.YAxis.Scale.FontSpec.Size = 8.25f;
            graphPane.YAxis.Scale.FontSpec.IsBold = false;
            // The (long) casts truncate toward zero, so a minimum of -8.5 becomes -8 and a maximum
            // of 17.9 becomes 17.
            graphPane.YAxis.Scale.Min = (long)minvalY;
            graphPane.YAxis.Scale.Max = (long)maxvalY;
            graphPane.YAxis.Color = System.Drawing.Color.Gray;
            graphPane.YAxis.IsVisible = true;          
        }

        private void setMinMaxX()
        {
            minvalX = 0.00;
            // Columns.Count includes column 0, so 4 channels in 5 columns give an X range of 0 to
            // 5.
            maxvalX = (double)dataDataTable.Columns.Count;
        }

        private void setMinMaxY()
        {
            // Pads the range by 5 units and keeps 0 in view. Bars at -3 and 12 give -8 to 17, and
            // bars at 2 and 12 give 0 to 17.
            minvalY = getMinimumValueY() < 0 ? getMinimumValueY() - 5 : 0;
            maxvalY = getMaximumValueY() + 5;
            minvalY = minvalY < 0 ? minvalY : 0;
            orgMinY = minvalY;
            orgMaxY = maxvalY;
        }

        /// <summary>
        /// Linear scan over the series points. With no points it returns Double.MaxValue, which
        /// setMinMaxY maps to a minimum of 0.
        /// </summary>
        private double getMinimumValueY()
        {
            double minValue = Double.MaxValue;
            double presentValue = 0;

            for (int i = 0; i < barItem.Points.Count; i++)
            {
                presentValue = barItem.Points[i].Y;
                if (presentValue < minValue)
                {
                    minValue = presentValue;
                }
            }

            return minValue;
        }

        /// <summary>
        /// Returns Double.MinValue when the series has no points.
        /// </summary>
        private double getMaximumValueY()
        {
            double maxValue = Double.MinValue;
            double presentValue = 0;

            for (int i = 0; i < barItem.Points.Count; i++)
            {
                presentValue = barItem.Points[i].Y;
                if (presentValue > maxValue)
                {
                    maxValue = presentValue;
                }
            }

            return maxValue;
        }

        /// <summary>
        /// Returns the mask in force afterwards. If the dialog was cancelled, that is the previous
        /// mask and the chart is left untouched.
        /// </summary>
        public System.Collections.BitArray selectChannels()
        {
            SelectChannels selChannels = new SelectChannels(dataDataTable);
            selChannels.ChannelOnOff = channelOnOff;
            selChannels.ShowDialog();

            // Holds the number of removals plus one, so i - channelNotAdded maps an original
            // column to its current index in the shrinking point list. Example: with channels 2
            // and 3 off, i=2 removes index 1, then i=3 also removes index 1, because channel 3 has
            // moved there.
            int channelNotAdded = 1;
            System.Collections.ArrayList forbLabels = new System.Collections.ArrayList();
            if (!selChannels.isActionCanceled())
            {
                // The series is rebuilt from every channel, then the channels turned off are
                // removed; a cancelled dialog leaves the chart as it was.
                graphPane.CurveList.Clear();
                makeSeries();
                channelOnOff = selChannels.ChannelOnOff;
                for (int i = 1; i < dataDataTable.Columns.Count; i++)
                {
                    if (!channelOnOff[i - 1])
                    {                        
                        graphPane.CurveList["Channels"].RemovePoint(i - channelNotAdded);
                        channelNotAdded++;
                    }
                    else {
                        forbLabels.Add(dataDataTable.Columns[i].Caption);   
                    }
                }
                graphPane.XAxis.Scale.Min = 0;
                // Leaves one slot beyond the kept labels, matching the padding used by setMinMaxX.
                graphPane.XAxis.Scale.Max = forbLabels.Count +1;
                graphPane.XAxis.Scale.TextLabels = (String[])forbLabels.ToArray(typeof(String));
            }
            return channelOnOff;
        }

        /// <summary>
        /// Replaces the bar values in place from the new table's last row. The table must not have
        /// more data columns than bits in channelOnOff, or indexing the mask throws.
        /// </summary>
        public void updateDataTable(DataTable dataTable)
        {
            this.dataDataTable = dataTable;
            BarItem barItem = (BarItem)graphPane.CurveList["Channels"];
            IPointListEdit pt = (IPointListEdit)barItem.Points;
            // Points are re-added in column order for enabled channels only, so they stay aligned
            // with the labels set by selectChannels.
            pt.Clear();

            for (int i = 1; i < dataDataTable.Columns.Count; i++)
            {
                if (channelOnOff[i - 1])
                {
                    double value = (double)dataDataTable.Rows[dataDataTable.Rows.Count - 1][i];
                    pt.Add(0, value);
                }
            }
            setYAxis();
            // Repaints the control with the new values and Y range.
            grpahControl.Invalidate();
        }

        public void setAlarmOn(int iColNo)
        {
            // The argument is a zero-based channel index. Adding 1 turns it into the data column,
            // while the alarm table is still read at the original index.
            iColNo = iColNo +1;

            // The bounds are parsed from their string form, so they follow the current culture's
            // number format.
            double minValue = Double.Parse(alarmDataTable.Rows[0][iColNo - 1].ToString()); ;
            double maxValue = Double.Parse(alarmDataTable.Rows[1][iColNo - 1].ToString());
            // Clearing first keeps only one alarm band on screen, and it also removes any other
            // graph objects.
            graphPane.GraphObjList.Clear();
            alarmOn = true;
            setYAxis();
            // In axis units the box's top edge is maxValue and its height is maxValue - minValue,
            // so it covers the alarm range. Bounds 20 and 30 give a band from 30 down to 20,
            // across X from 0 to 1.
            BoxObj lineBox = new BoxObj(0, maxValue, 1, maxValue - minValue, System.Drawing.Color.Empty, System.Drawing.Color.FromArgb(150, System.Drawing.Color.LightBlue));
            lineBox.Fill = new Fill(System.Drawing.Color.FromArgb(180, 180, 180), System.Drawing.Color.FromArgb(137, 137, 137), 45F);
            lineBox.ZOrder = ZOrder.E_BehindCurves;
            lineBox.IsClippedToChartRect = true;
            lineBox.Location.CoordinateFrame = CoordType.AxisXYScale;
            graphPane.GraphObjList.Add(lineBox);

            // The range text hangs below the band's top edge, and the caption added next sits
            // above it. Both are created with XScaleYChartFraction and then switched to
            // AxisXYScale, so Y is read in data units.
            ZedGraph.TextObj text = new ZedGraph.TextObj(
                "Temprature : " + minValue + " to " + maxValue,
            0, maxValue, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
            text.FontSpec.Fill.IsVisible = false;
            text.FontSpec.Border.IsVisible = false;
            text.FontSpec.Size = 8f;
            text.FontSpec.IsBold = false;
            text.FontSpec.IsItalic = true;
            text.Location.CoordinateFrame = CoordType.AxisXYScale;
            text.IsClippedToChartRect = true;
            graphPane.GraphObjList.Add(text);

            TextObj columnName = new TextObj(dataDataTable.Columns[iColNo].Caption, 0, maxValue, CoordType.XScaleYChartFraction,
                AlignH.Left, AlignV.Bottom);
            columnName.FontSpec.Fill.IsVisible = false;
            columnName.FontSpec.Border.IsVisible = false;
            columnName.FontSpec.Size = 8f;
            columnName.FontSpec.IsBold = false;
            columnName.FontSpec.IsItalic = true;
            columnName.Location.CoordinateFrame = CoordType.AxisXYScale;
            columnName.IsClippedToChartRect = true;
            graphPane.GraphObjList.Add(columnName);
        }

        public void setAlarmOff()
        {
            // Removes every graph object, not only the alarm band, and then recomputes the Y range
            // from the current bars.
            graphPane.GraphObjList.Clear();
            alarmOn = false;
            setYAxis();
        }

        public BarItem getBarItem()
        {
            return barItem;
        }
    }
}
