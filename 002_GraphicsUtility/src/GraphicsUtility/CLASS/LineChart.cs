/*
 * Plots time-series data from a DataTable on a ZedGraph pane. Column 0 holds timestamps, and each
 * other column becomes one curve. A second table can add marker ticks, and a third supplies alarm
 * limits drawn as a shaded band. The constructor builds the data curves, then the markers, then
 * calls setAllAxis, which decides from the curves whether the Y and Y2 axes are shown and records
 * the full ranges that zoom-out restores. The channel bits index both the data and marker columns,
 * and the marker line objects are re-added every time the pane's graph objects are cleared. The
 * public methods zoom, switch the alarm band, reassign axes or channels through dialogs, and
 * append new rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using GraphicsUtility.UI;

namespace GraphicsUtility.CLASS
{
    class LineChart
    {
        private ZedGraphControl grpahControl;
        private GraphPane graphPane;
        private System.Data.DataTable dataDataTable, alarmDataTable, markerDataTable;
        /// <summary>
        /// Palette indexed by channel number (data column minus one), filled by setColors; it has
        /// 100 slots.
        /// </summary>
        private Color[] colors = new Color[100];
        /// <summary>
        /// Only the enabled data curves, in column order, so an index here matches a column index
        /// only while every channel is on; the marker curves are not in it and do not affect the
        /// axis ranges.
        /// </summary>
        private LineItem[] lineItems;
        private List<LineObj> lstMarkerLineObj;

        /// <summary>
        /// Current displayed ranges, changed by the zoom methods and recomputed by setAllAxis.
        /// </summary>
        private double minvalX, maxvalX, minvalY, maxvalY, minvalY2, maxvalY2;
        /// <summary>
        /// Full ranges saved by the setMinMax methods; xAxisZoomOut restores the X view from these.
        /// </summary>
        private double orgMinX, orgMaxX, orgMinY, orgMaxY, orgMinY2, orgMaxY2;
        private bool alarmOn;
        /// <summary>
        /// checkAxis overwrites both flags before any use, so the initial true on YAxisOn has no
        /// effect after construction.
        /// </summary>
        private Boolean Y2AxisOn, YAxisOn = true;
        /// <summary>
        /// One bit per non-time column, all on at first; bit n governs data column n+1 and marker
        /// column n+1.
        /// </summary>
        private System.Collections.BitArray channelOnOff;

        public LineChart(ZedGraphControl chart, DataTable data, DataTable alarm)
            : this(chart, data, alarm, null, false)
        {
        }

        public LineChart(ZedGraphControl chart, DataTable data, DataTable alarm, System.Data.DataTable marker)
            : this(chart, data, alarm, marker, false)
        {

        }

        /// <summary>
        /// If building the curves or markers throws, the error box is shown and the constructor
        /// returns, leaving the axes, the alarm band and the date format of the X axis unset.
        /// </summary>
        public LineChart(ZedGraphControl chart, DataTable data, DataTable alarm, System.Data.DataTable marker, bool bAlarmOn)
        {
            grpahControl = chart;
            graphPane = grpahControl.GraphPane;
            this.dataDataTable = data;
            this.alarmDataTable = alarm;
            this.markerDataTable = marker;
            lstMarkerLineObj = new List<LineObj>();
            alarmOn = bAlarmOn;
            // Column 0 is the time column, so it gets no bit.
            channelOnOff = new System.Collections.BitArray(data.Columns.Count - 1, true);
            setColors();
            try
            {
                makeSeries();
                if (markerDataTable != null)
                {
                    makeMarker();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid data, cannot generate graph. \n" + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            setAllAxis();
            if (bAlarmOn)
            {
                // Column 0 here is the first alarm column, which setAlarmOn pairs with data column
                // 1.
                setAlarmOn(0);
            }
            // The X values are XDate doubles, so the Date axis type and this format render them as
            // timestamps.
            graphPane.XAxis.Type = AxisType.Date;
            graphPane.XAxis.Scale.Format = "dd-MM-yyyy HH:mm:ss";
        }

        private void makeSeries()
        {
            System.Collections.ArrayList lineItemArrayList = new System.Collections.ArrayList();
            // Starts at 1 to skip the time column; disabled channels get no curve at all.
            for (int iCol = 1; iCol < dataDataTable.Columns.Count; iCol++)
            {
                if (channelOnOff[iCol - 1])
                {
                    PointPairList list = new PointPairList();
                    for (int row = 0; row < dataDataTable.Rows.Count; row++)
                    {
                        // Each time cell is parsed from text in DATE_AND_TIME_FORMAT, so a time
                        // column in another form throws and the constructor shows the error box.
                        DateTime time = new DateTime(DateTime.ParseExact(dataDataTable.Rows[row][0].ToString(), GraphConstants.DATE_AND_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks);
                        // XDate turns the DateTime into a day-count double, which is the X unit
                        // used throughout, including the zoom and padding arithmetic.
                        double x = (double)(XDate)time;
                        double y = Convert.ToDouble(dataDataTable.Rows[row][iCol], CultureInfo.InvariantCulture);
                        list.Add(x, y);
                    }
                    // The curve label is the column caption, and AddGraphObject and
                    // updateDataTable later find the curve by that caption through CurveList.
                    LineItem item = graphPane.AddCurve(dataDataTable.Columns[iCol].Caption, list, colors[iCol - 1], SymbolType.Default);
                    item.Line.Width = 2;
                    lineItemArrayList.Add(item);
                }
            }
            lineItems = (LineItem[])lineItemArrayList.ToArray(typeof(LineItem));
        }

        private void makeMarker()
        {


            // Uses the same channel bits as the data curves, so marker column n must line up with
            // data column n.
            for (int iCol = 1; iCol < markerDataTable.Columns.Count; iCol++)
            {
                if (channelOnOff[iCol - 1])
                {
                    PointPairList list = new PointPairList();
                    for (int row = 0; row < markerDataTable.Rows.Count; row++)
                    {
                        // Non-numeric cells are skipped, so a marker row adds a point and a line
                        // only for the channels that hold a number.
                        if (GraphConstants.IsNumeric(markerDataTable.Rows[row][iCol].ToString()))
                        {
                            DateTime time = new DateTime(DateTime.ParseExact(markerDataTable.Rows[row][0].ToString(), GraphConstants.DATE_AND_TIME_FORMAT, CultureInfo.InvariantCulture).Ticks);
                            double x = (double)(XDate)time;
                            double y = Convert.ToDouble(markerDataTable.Rows[row][iCol], CultureInfo.InvariantCulture);
                            list.Add(x, y);

                            // Y runs from 0 to 1 in chart fraction (see the frame set below), so
                            // each marker becomes a vertical line across the full plot height at
                            // its timestamp.
                            LineObj line = new LineObj(colors[iCol - 1], x, 0, x, 1);
                            line.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                            line.IsClippedToChartRect = true;
                            line.Line.Style = DashStyle.Solid;
                            line.Line.Width = 1f;
                            lstMarkerLineObj.Add(line);
                        }
                    }
                    // A channel with no numeric marker cells adds no Tag curve.
                    if (list.Count > 0)
                    {
                        LineItem item = this.graphPane.AddCurve("Tag", list, colors[iCol - 1], SymbolType.Diamond);
                        // Hiding the line leaves only the diamond symbols at the marker points.
                        item.Line.IsVisible = false;
                        item.Line.Width = 2;
                    }
                }
            }

            // The same list is re-added by setAlarmOn and setAlarmOff after they clear the pane's
            // objects, so the marker lines survive switching the alarm band.
            graphPane.GraphObjList.AddRange(lstMarkerLineObj.ToArray());

        }

        private void setAllAxis()
        {
            // checkAxis must run first, because the flags it sets decide which axis setters run.
            checkAxis();
            setXAxis();
            if (YAxisOn)
            {
                setYAxis();
            }
            if (Y2AxisOn)
            {
                setY2Axis();
            }
            // With curves only on Y2, the left Y axis copies the Y2 range so the two scales agree.
            if (!YAxisOn && Y2AxisOn)
            {
                graphPane.YAxis.Scale.Min = (long)minvalY2;
                graphPane.YAxis.Scale.Max = (long)maxvalY2;
            }
            if (YAxisOn && !Y2AxisOn)
            {
                graphPane.Y2Axis.IsVisible = false;
            }
            // AxisChange makes ZedGraph recompute the axis layout after the scale changes.
            grpahControl.AxisChange();
        }

        private void checkAxis()
        {
            // With no curves, both flags stay false, so only the X axis is configured.
            Y2AxisOn = false;
            YAxisOn = false;
            foreach (LineItem li in lineItems)
            {
                if (li.IsY2Axis)
                {
                    Y2AxisOn = true;
                }
                else
                {
                    YAxisOn = true;
                }
            }
        }

        private void setXAxis()
        {
            graphPane.XAxis.Title.Text = dataDataTable.Columns[0].Caption;
            graphPane.XAxis.Title.FontSpec.Family = "Arial";
            graphPane.XAxis.Title.FontSpec.Size = 12;
            graphPane.XAxis.Title.FontSpec.IsBold = true;
            setMinMaxX();
            graphPane.XAxis.Scale.FontSpec.Family = "Trebuchet MS";
            graphPane.XAxis.Scale.FontSpec.Size = 8.25F;
            graphPane.XAxis.Scale.FontSpec.IsBold = false;
            graphPane.XAxis.Scale.Min = minvalX;
            graphPane.XAxis.Scale.Max = maxvalX;
            graphPane.XAxis.Color = Color.Gray;
            graphPane.XAxis.IsVisible = true;
        }

        private void setYAxis()
        {
            graphPane.YAxis.Title.Text = "Y - Axis";
            graphPane.YAxis.Title.FontSpec.Family = "Arial";
            graphPane.YAxis.Title.FontSpec.Size = 12;
            graphPane.YAxis.Title.FontSpec.IsBold = true;
            setMinMaxY();
            graphPane.YAxis.Scale.FontSpec.Family = "Trebuchet MS";
            graphPane.YAxis.Scale.FontSpec.Size = 8.25F;
            graphPane.YAxis.Scale.FontSpec.IsBold = false;
            // The long cast truncates toward zero; for example, a padded minimum of -3.8 becomes
            // -3 and a maximum of 35.6 becomes 35.
            graphPane.YAxis.Scale.Min = (long)minvalY;
            graphPane.YAxis.Scale.Max = (long)maxvalY;
            graphPane.YAxis.Color = Color.Gray;
            graphPane.YAxis.IsVisible = true;
        }

        private void setY2Axis()
        {
            graphPane.Y2Axis.Title.Text = "Y2 - Axis";
            graphPane.Y2Axis.Title.FontSpec.Family = "Arial";
            graphPane.Y2Axis.Title.FontSpec.Size = 12;
            graphPane.Y2Axis.Title.FontSpec.IsBold = true;
            setMinMaxY2();
            graphPane.Y2Axis.Scale.FontSpec.Family = "Trebuchet MS";
            graphPane.Y2Axis.Scale.FontSpec.Size = 8.25F;
            graphPane.Y2Axis.Scale.FontSpec.IsBold = false;
            graphPane.Y2Axis.Scale.Min = (long)minvalY2;
            graphPane.Y2Axis.Scale.Max = (long)maxvalY2;
            graphPane.Y2Axis.Color = Color.Gray;
            graphPane.Y2Axis.IsVisible = true;
        }

        /// <summary>
        /// Pads the X range by one sample step at each end, taken from the first curve. Example:
        /// points at 10.0 and 10.1 give a minimum of 9.9. Without a first curve of at least two
        /// points the previous range is kept.
        /// </summary>
        private void setMinMaxX()
        {
            if (lineItems.Length == 0 || lineItems[0].Points.Count < 2)
            {
                return;
            }
            double val1 = lineItems[0].Points[0].X;
            double val2 = lineItems[0].Points[1].X;
            minvalX = val1 - (val2 - val1);
            val1 = lineItems[0].Points[lineItems[0].Points.Count - 1].X;
            val2 = lineItems[0].Points[lineItems[0].Points.Count - 2].X;
            maxvalX = val1 + (val1 - val2);
            orgMinX = minvalX;
            orgMaxX = maxvalX;
        }

        /// <summary>
        /// Takes the span of the Y curves, widens it to include every alarm value when the alarm is
        /// on, and then pads 5 units on each side. For example, data from 20 to 30 with alarm
        /// values 15 and 35 gives 10 to 40.
        /// </summary>
        private void setMinMaxY()
        {
            minvalY = getMinimumValueY();
            maxvalY = getMaximumValueY();
            if (alarmOn)
            {
                // Each helper is called once in the comparison and again for the result, so the
                // alarm table is scanned twice.
                minvalY = (minvalY < getAlarmMinimumValueY()) ? minvalY : getAlarmMinimumValueY();
                maxvalY = (maxvalY > getAlarmMaximumValueY()) ? maxvalY : getAlarmMaximumValueY();
            }

            minvalY -= 5.0;
            maxvalY += 5.0;
            orgMinY = minvalY;
            orgMaxY = maxvalY;
        }

        private void setMinMaxY2()
        {
            minvalY2 = getMinimumValueY2();
            maxvalY2 = getMaximumValueY2();
            if (alarmOn)
            {
                // Widened with the same helpers as the Y axis, which scan the whole alarm table.
                minvalY2 = (minvalY2 < getAlarmMinimumValueY()) ? minvalY2 : getAlarmMinimumValueY();
                maxvalY2 = (maxvalY2 > getAlarmMaximumValueY()) ? maxvalY2 : getAlarmMaximumValueY();
            }
            minvalY2 -= 5.0;
            maxvalY2 += 5.0;
            orgMinY2 = minvalY2;
            orgMaxY2 = maxvalY2;
        }

        /// <summary>
        /// Returns double.MaxValue when no curve is on the Y axis; setAllAxis and yAxisZoomOut call
        /// setMinMaxY only when YAxisOn is true.
        /// </summary>
        private Double getMinimumValueY()
        {
            Double returnValue = double.MaxValue;
            foreach (LineItem lineItem in lineItems)
            {
                if (lineItem.IsY2Axis)
                {
                    continue;
                }
                Double xmin, xmax, yMin, yMax;
                lineItem.GetRange(out xmin, out xmax, out yMin, out yMax, false, true, graphPane);
                if (yMin < returnValue)
                {
                    returnValue = yMin;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Mirror of getMinimumValueY; returns double.MinValue when no curve is on the Y axis.
        /// </summary>
        private Double getMaximumValueY()
        {
            double returnValue = double.MinValue;
            foreach (LineItem lineItem in lineItems)
            {
                if (lineItem.IsY2Axis)
                {
                    continue;
                }

                Double xmin, xmax, yMin, yMax;
                lineItem.GetRange(out xmin, out xmax, out yMin, out yMax, false, true, graphPane);
                if (yMax > returnValue)
                {
                    returnValue = yMax;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same scan as getMinimumValueY, restricted to curves on Y2.
        /// </summary>
        private Double getMinimumValueY2()
        {
            Double returnValue = double.MaxValue;
            foreach (LineItem lineItem in lineItems)
            {
                if (!lineItem.IsY2Axis)
                {
                    continue;
                }
                Double xmin, xmax, yMin, yMax;
                lineItem.GetRange(out xmin, out xmax, out yMin, out yMax, false, true, graphPane);
                if (yMin < returnValue)
                {
                    returnValue = yMin;
                }
            }

            return returnValue;
        }

        public Double getMaximumValueY2()
        {
            double returnValue = double.MinValue;

            foreach (LineItem lineItem in lineItems)
            {
                if (!lineItem.IsY2Axis)
                {
                    continue;
                }

                Double xmin, xmax, yMin, yMax;
                lineItem.GetRange(out xmin, out xmax, out yMin, out yMax, false, true, graphPane);
                if (yMax > returnValue)
                {
                    returnValue = yMax;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Scans every cell of every alarm column, so the range covers the limits of all channels,
        /// not just the channel whose band is drawn.
        /// </summary>
        private Double getAlarmMinimumValueY()
        {
            Double returnValue = double.MaxValue;
            for (int col = 0; col < alarmDataTable.Columns.Count; col++)
            {
                for (int row = 0; row < alarmDataTable.Rows.Count; row++)
                {
                    Double yMin = Convert.ToDouble(alarmDataTable.Rows[row][col]);
                    if (yMin < returnValue)
                    {
                        returnValue = yMin;
                    }
                }
            }
            return returnValue;
        }

        private Double getAlarmMaximumValueY()
        {
            double returnValue = double.MinValue;
            for (int col = 0; col < alarmDataTable.Columns.Count; col++)
            {
                for (int row = 0; row < alarmDataTable.Rows.Count; row++)
                {
                    Double yMax = Convert.ToDouble(alarmDataTable.Rows[row][col]);
                    if (yMax > returnValue)
                    {
                        returnValue = yMax;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Removes a quarter of the current width from each end, halving the view around its
        /// centre. For example, 0 to 100 becomes 25 to 75.
        /// </summary>
        public void xAxisZoomIn()
        {
            double oldMin = graphPane.XAxis.Scale.Min;
            double oldMax = graphPane.XAxis.Scale.Max;
            double newMin = oldMin + 0.25 * (oldMax - oldMin);
            double newMax = oldMax - 0.25 * (oldMax - oldMin);
            minvalX = newMin;
            maxvalX = newMax;
            graphPane.XAxis.Scale.Min = minvalX;
            graphPane.XAxis.Scale.Max = maxvalX;
        }

        public void yAxisZoomIn()
        {
            double oldMin = graphPane.YAxis.Scale.Min;
            double oldMax = graphPane.YAxis.Scale.Max;
            double newMin = oldMin + 0.25 * (oldMax - oldMin);
            double newMax = oldMax - 0.25 * (oldMax - oldMin);
            // The "{0:F}" round trip rounds to the current culture's default number of decimals;
            // formatting and parsing both use the current culture.
            minvalY = Double.Parse(String.Format("{0:F}", newMin));
            maxvalY = Double.Parse(String.Format("{0:F}", newMax));
            graphPane.YAxis.Scale.Min = minvalY;
            graphPane.YAxis.Scale.Max = maxvalY;

            // When Y2 carries curves, it zooms in step with Y.
            if (Y2AxisOn)
            {
                double oldMin2 = graphPane.Y2Axis.Scale.Min;
                double oldMax2 = graphPane.Y2Axis.Scale.Max;
                double newMin2 = oldMin2 + 0.25 * (oldMax2 - oldMin2);
                double newMax2 = oldMax2 - 0.25 * (oldMax2 - oldMin2);
                minvalY2 = Double.Parse(String.Format("{0:F}", newMin2));
                maxvalY2 = Double.Parse(String.Format("{0:F}", newMax2));
                graphPane.Y2Axis.Scale.Min = minvalY2;
                graphPane.Y2Axis.Scale.Max = maxvalY2;
            }
        }

        /// <summary>
        /// Recomputes from the first curve; if that curve has fewer than two points, the previously
        /// saved range is restored unchanged.
        /// </summary>
        public void xAxisZoomOut()
        {
            setMinMaxX();
            graphPane.XAxis.Scale.Min = orgMinX;
            graphPane.XAxis.Scale.Max = orgMaxX;
        }

        /// <summary>
        /// Recomputes from the current curve data instead of the saved org values. The bounds are
        /// assigned without the long truncation that setYAxis applies.
        /// </summary>
        public void yAxisZoomOut()
        {
            if (YAxisOn)
            {
                setMinMaxY();
                graphPane.YAxis.Scale.Min = minvalY;
                graphPane.YAxis.Scale.Max = maxvalY;
            }
            if (Y2AxisOn)
            {
                setMinMaxY2();
                graphPane.Y2Axis.Scale.Min = minvalY2;
                graphPane.Y2Axis.Scale.Max = maxvalY2;
            }
            if (!YAxisOn && Y2AxisOn)
            {
                graphPane.YAxis.Scale.Min = (long)minvalY2;
                graphPane.YAxis.Scale.Max = (long)maxvalY2;
            }
        }

        /// <summary>
        /// On confirmation, the dialog's curve array replaces lineItems and setAllAxis rechecks
        /// which axes carry curves, so any change in axis assignment takes effect.
        /// </summary>
        public void transferAxis()
        {
            TransferAxis form = new TransferAxis(lineItems);
            form.ShowDialog();
            if (!form.isActionCanceled())
            {
                lineItems = form.getLineItems();
                setAllAxis();
            }
        }

        /// <summary>
        /// Returns the field itself, so callers share the live curve objects.
        /// </summary>
        public LineItem[] getLineItems()
        {
            return lineItems;
        }

        /// <summary>
        /// iColNo is a zero-based alarm column. After the increment it indexes the matching data
        /// column (skipping time), while iColNo - 1 indexes the alarm table again. Row 0 holds the
        /// lower limit and row 1 the upper limit.
        /// </summary>
        public void setAlarmOn(int iColNo)
        {
            iColNo++;

            double lowerLimit = Double.Parse(alarmDataTable.Rows[0][iColNo - 1].ToString());
            double upperLimit = Double.Parse(alarmDataTable.Rows[1][iColNo - 1].ToString());

            // Clearing removes any earlier band and its labels, so only one band shows at a time;
            // the marker lines are put back at once.
            graphPane.GraphObjList.Clear();
            graphPane.GraphObjList.AddRange(lstMarkerLineObj.ToArray());

            alarmOn = true;
            // alarmOn is set before setAllAxis so that the Y ranges stretch to include the alarm
            // values.
            setAllAxis();
            AddGraphObject(iColNo, lowerLimit, upperLimit);
        }

        /// <summary>
        /// The axis ranges are recomputed without the alarm values, so the view can shrink back to
        /// the data.
        /// </summary>
        public void setAlarmOff()
        {
            graphPane.GraphObjList.Clear();
            graphPane.GraphObjList.AddRange(lstMarkerLineObj.ToArray());
            alarmOn = false;
            setAllAxis();
        }

        private void AddGraphObject(int iColNo, double lowerLimit, double upperLimit)
        {
            #region "Alarm PatternObj"

            // The box spans the full chart width (x fraction 0, width 1), with its top at
            // upperLimit and its height reaching down to lowerLimit. For example, limits 20 and 30
            // give top 30 and height 10.
            BoxObj alarmPattern = new BoxObj(0, upperLimit, 1, upperLimit - lowerLimit, Color.Empty, Color.FromArgb(150, Color.LightBlue));
            Fill fill = new Fill(Color.FromArgb(180, 180, 180), Color.FromArgb(137, 137, 137), 45.0F);
            alarmPattern.Fill = fill;
            alarmPattern.ZOrder = ZOrder.D_BehindAxis;
            alarmPattern.IsClippedToChartRect = true;
            // The Y coordinates follow the axis of the curve whose caption matches the data
            // column, so the band lines up with that curve's scale.
            if (graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].IsY2Axis)
            {
                alarmPattern.Location.CoordinateFrame = CoordType.XChartFractionY2Scale;
            }
            else
            {
                alarmPattern.Location.CoordinateFrame = CoordType.XChartFractionYScale;
            }
            graphPane.GraphObjList.Add(alarmPattern);

            #endregion

            #region "TextObj"

            TextObj graphTitle;
            if (graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].IsY2Axis)
            {
                // The frame set below replaces this coordinate type, so x is a chart fraction: 1.0
                // with right alignment puts the text at the Y2 side, and 0 with left alignment
                // puts it at the Y side.
                graphTitle = new TextObj("Temprature : " + lowerLimit + " to " + upperLimit, 1.0, upperLimit, CoordType.PaneFraction, AlignH.Right, AlignV.Top);
            }
            else
            {
                // AlignV.Top places the range text just below upperLimit, inside the band.
                graphTitle = new TextObj("Temprature : " + lowerLimit + " to " + upperLimit, 0, upperLimit, CoordType.AxisXY2Scale, AlignH.Left, AlignV.Top); 
            } 

            graphTitle.FontSpec.Fill.IsVisible = false;
            graphTitle.FontSpec.Border.IsVisible = false;
            graphTitle.FontSpec.Size = 8;
            graphTitle.FontSpec.IsBold = false;
            graphTitle.FontSpec.IsItalic = true;
            if (graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].IsY2Axis)
            {
                graphTitle.Location.CoordinateFrame = ZedGraph.CoordType.XChartFractionY2Scale;
            }
            else
            {
                graphTitle.Location.CoordinateFrame = ZedGraph.CoordType.XChartFractionYScale;
            }
            graphTitle.IsClippedToChartRect = true;
            graphPane.GraphObjList.Add(graphTitle);


            TextObj graphTitle1;
            if (graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].IsY2Axis)
            {
                // AlignV.Bottom places the curve's label just above upperLimit, opposite the range
                // text.
                graphTitle1 = new TextObj(graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].Label.Text, 1.0, upperLimit, CoordType.PaneFraction, AlignH.Right, AlignV.Bottom);
            }
            else
            {
                graphTitle1 = new TextObj(graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].Label.Text, 0, upperLimit, CoordType.AxisXY2Scale, AlignH.Left, AlignV.Bottom);
            } 

            graphTitle1.FontSpec.Fill.IsVisible = false;
            graphTitle1.FontSpec.Border.IsVisible = false;
            graphTitle1.FontSpec.Size = 8;
            graphTitle1.FontSpec.IsBold = false;
            graphTitle1.FontSpec.IsItalic = true;
            if (graphPane.CurveList[dataDataTable.Columns[iColNo].Caption].IsY2Axis)
            {
                graphTitle1.Location.CoordinateFrame = ZedGraph.CoordType.XChartFractionY2Scale;
            }
            else
            {
                graphTitle1.Location.CoordinateFrame = ZedGraph.CoordType.XChartFractionYScale;
            }
            graphTitle1.IsClippedToChartRect = true;
            graphPane.GraphObjList.Add(graphTitle1);
            #endregion
        }

        /// <summary>
        /// The dialog receives the current bits; on confirmation the curves are rebuilt from the
        /// new bits and the axes reset. The bits are returned whether or not the change was
        /// accepted.
        /// </summary>
        public BitArray selectChannels()
        {
            SelectChannels form = new SelectChannels(this.dataDataTable);
            form.ChannelOnOff = this.channelOnOff;
            form.ShowDialog();
            if (!form.isActionCanceled())
            {
                this.channelOnOff = form.ChannelOnOff;
                // Clearing the curve list also removes the Tag marker curves, and only makeSeries
                // runs again; the marker line objects in GraphObjList remain.
                graphPane.CurveList.Clear();
                makeSeries();
                setAllAxis();
            }

            return this.channelOnOff;
        }

        /// <summary>
        /// Appends only the rows beyond each enabled curve's current point count. For example, a
        /// curve with 50 points and a table with 53 rows gets rows 50 to 52. Earlier rows and the
        /// column layout must match the table the curves were built from.
        /// </summary>
        public void updateDataTable(System.Data.DataTable dataTable)
        {
            this.dataDataTable = dataTable;
            for (int iCol = 1; iCol < dataDataTable.Columns.Count; iCol++)
            {
                if (channelOnOff[iCol - 1])
                {
                    // The curve is found by the column caption used as its label in makeSeries.
                    LineItem curLine = (LineItem)graphPane.CurveList[dataDataTable.Columns[iCol].Caption];
                    IPointListEdit list = (IPointListEdit)curLine.Points;
                    if (list.Count < dataDataTable.Rows.Count)
                    {
                        for (int row = list.Count; row < dataDataTable.Rows.Count; row++)
                        {
                            // Unlike makeSeries, the cells are cast directly, so this table must
                            // hold DateTime values in column 0 and double values in the data
                            // columns, not text.
                            double x = (double)new XDate((DateTime)dataDataTable.Rows[row][0]);
                            double y = (double)dataDataTable.Rows[row][iCol];
                            list.Add(x, y);
                        }
                    }
                }

            }
            setAllAxis();
            // Invalidate asks the control to repaint with the appended points.
            grpahControl.Invalidate();
        }

        /// <summary>
        /// Writes the same 25 colours into each block of 25 slots, so channels n and n+25 share a
        /// colour; for example, channels 0, 25, 50 and 75 are all blue.
        /// </summary>
        private void setColors()
        {
            for (int i = 0; i < 4; i++)
            {
                colors[0 + i * 25] = Color.FromArgb(0, 0, 255);
                colors[1 + i * 25] = Color.FromArgb(255, 0, 0);
                colors[2 + i * 25] = Color.FromArgb(0, 255, 0);
                colors[3 + i * 25] = Color.FromArgb(0, 255, 255);
                colors[4 + i * 25] = Color.FromArgb(255, 255, 0);
                colors[5 + i * 25] = Color.FromArgb(255, 0, 255);
                colors[6 + i * 25] = Color.FromArgb(0, 128, 0);
                colors[7 + i * 25] = Color.FromArgb(128, 0, 128);
                colors[8 + i * 25] = Color.FromArgb(207, 87, 39);
                colors[9 + i * 25] = Color.FromArgb(55, 135, 55);
                colors[10 + i * 25] = Color.FromArgb(23, 119, 175);
                colors[11 + i * 25] = Color.FromArgb(191, 239, 127);
                colors[12 + i * 25] = Color.FromArgb(175, 127, 47);
                colors[13 + i * 25] = Color.FromArgb(215, 127, 191);
                colors[14 + i * 25] = Color.FromArgb(47, 47, 103);
                colors[15 + i * 25] = Color.FromArgb(143, 167, 119);
                colors[16 + i * 25] = Color.FromArgb(247, 143, 95);
                colors[17 + i * 25] = Color.FromArgb(79, 167, 71);
                colors[18 + i * 25] = Color.FromArgb(7, 127, 223);
                colors[19 + i * 25] = Color.FromArgb(159, 71, 175);
                colors[20 + i * 25] = Color.FromArgb(239, 119, 87);
                colors[21 + i * 25] = Color.FromArgb(2, 71, 105);
                colors[22 + i * 25] = Color.FromArgb(180, 186, 34);
                colors[23 + i * 25] = Color.FromArgb(128, 0, 0);
                colors[24 + i * 25] = Color.FromArgb(0, 0, 128);
            }
        }
    }
}
