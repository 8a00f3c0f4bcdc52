using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace P1_Plot
{
    /// <summary>
    /// One data series on a PlotControl, drawn against one X axis and one Y axis, with its own
    /// style, highlight state and a timer shared by the label box and highlight effects.
    /// </summary>
    public class PlotTrace
    {
        /// <summary>
        /// Kept in insertion order; getMinMaxIndex binary-searches X once there are more than 50
        /// points, so X must be non-decreasing for large traces.
        /// </summary>
        internal List<PointD> DataPoints = new List<PointD>();

        private bool Visible_ = true;
        private string TraceLabel_ = "";
        private bool TraceLabelVisible_ = true;
        private LineTypes LineType_ = LineTypes.Solid;
        private Color LineColor_ = Color.Black;
        private int LineWidth_ = 1;
        private Color PointColor_ = Color.Black;
        private int PointSize_ = 5;
        private int HighLightWidthAdder_ = 2;

        internal PlotTrace(int ID, PlotControl PC)
        {
            this.ID_ = ID;
            this.PC = PC;
            this.AxisX = PC.AxisX.Active;
            this.AxisY = PC.AxisY.Active;

            TraceTimer = new System.Windows.Forms.Timer();
            TraceTimer.Enabled = false;
            LabelBoxOpacity = 0;
            HighLighted = false;
        }

        private int ID_;
        private PlotControl PC;
        private PlotAxis AxisX_;
        private PlotAxis AxisY_;

        /// <summary>
        /// Running extremes of the raw data, without yOffset; only valid while DataPoints is
        /// non-empty, and clear() leaves them stale.
        /// </summary>
        private double xmin;
        private double xmax;
        private double ymin;
        private double ymax;

        /// <summary>
        /// One timer serves both showLabelBox and highLightTrace; a call that finds it running
        /// returns early, so the two effects never overlap.
        /// </summary>
        System.Windows.Forms.Timer TraceTimer;
        double LabelBoxX;
        double LabelBoxY;
        /// <summary>
        /// Alpha of the label box, 0 to 255; 0 means the box is not drawn.
        /// </summary>
        int LabelBoxOpacity;

        #region Properties

        /// <summary>
        /// ID of this trace, a unique read-only value of the trace.
        /// </summary>
        public int ID
        {
            get { return ID_; }
        }

        /// <summary>
        /// Visible of the trace.  Defines if this trace gets ploted or not.
        /// </summary>
        public bool Visible
        {
            get { return this.Visible_; }
            set { this.Visible_ = value; }
        }

        /// <summary>
        /// Returns or sets the label of the trace.  Label is a string that gets 
        /// drawn beside the trace line near the last point of the last line
        /// segment that is in visible part of the plot.  Trace label can be erased
        /// by setting TraceLabelVisible property to False.
        /// </summary>
        public string TraceLabel
        {
            get { return this.TraceLabel_; }
            set { this.TraceLabel_ = value; }
        }

        /// <summary>
        /// Set this property to false to erase the label corresponding to the trace on
        /// the plot.
        /// </summary>
        public bool TraceLabelVisible
        {
            get { return this.TraceLabelVisible_; }
            set { this.TraceLabelVisible_ = value; }
        }

        /// <summary>
        /// LineType property defines the type of the line between the points of the trace
        /// it can have the following values. Default is Solid.
        /// </summary>
        public LineTypes LineType
        {
            get { return this.LineType_; }
            set { this.LineType_ = value; }
        }

        /// <summary>
        /// LineColor defines the color of the trace line and label, default color is black.
        /// </summary>
        public Color LineColor
        {
            get { return this.LineColor_; }
            set { this.LineColor_ = value; }
        }

        /// <summary>
        /// LineWidth is in pixels and minimum value is 1, default is 1
        /// </summary>
        public int LineWidth
        {
            get { return this.LineWidth_; }
            set { this.LineWidth_ = Math.Max(value, 1); }
        }

        PointTypes PointType_ = PointTypes.None;

        /// <summary>
        /// Points on a trace can be drawn using symbols of various shapes.  PointType
        /// defines the shape of point symbol that are drawn on the trace at point locations.
        /// default value is None.
        /// </summary>
        public PointTypes PointType
        {
            get { return this.PointType_; }
            set { PointType_ = value; }
        }

        /// <summary>
        /// PointColor defines the color of the point symbols that are drawn on the trace.
        /// default value is black.
        /// </summary>
        public Color PointColor
        {
            get { return this.PointColor_; }
            set { this.PointColor_ = value; }
        }

        /// <summary>
        /// PointSize defines the size (width) of the symbol used to draw the points in pixels.
        /// Default is 5, minimum value is 1.
        /// </summary>
        public int PointSize
        {
            get { return this.PointSize_; }
            set { this.PointSize_ = Math.Max(value, 1); }
        }

        bool HighLighted_ = false;
        /// <summary>
        /// if set to true, trace gets highlighted on the next plot call.
        /// set this property to false to get back to normal trace drawing
        /// on the next plot.
        /// </summary>
        public bool HighLighted
        {
            get { return this.HighLighted_; }
            set { this.HighLighted_ = value; }
        }

        /// <summary>
        /// X axis the trace is linked to.  Traces are linked to one of the
        /// available AxisX elements.  By default, trace's AxisX is linked
        /// to the PlotControl.AxisX.Active element.
        /// </summary>
        public PlotAxis AxisX
        {
            get { return AxisX_; }
            set
            {
                // Only an X-type axis is accepted; null or a Y axis is ignored and the old link is
                // kept.
                if (value != null && value is PlotAxisX)
                {
                    AxisX_ = value;
                }
            }
        }

        /// <summary>
        /// Y axis the trace is linked to.  Traces are linked to one of the
        /// available AxisY elements.  By default, trace's AxisY is linked
        /// to the PlotControl.AxisY.Active element.
        /// </summary>
        public PlotAxis AxisY
        {
            get { return AxisY_; }
            set
            {
                // Only a Y-type axis is accepted; null or an X axis is ignored and the old link is
                // kept.
                if (value != null && value is PlotAxisY)
                {
                    AxisY_ = value;
                }
            }
        }

        bool isDigital_ = false;
        /// <summary>
        /// Set this property to True for Digital type traces.  Digital log traces
        /// are the traces that indicate on/off conditions rather than an actual Y
        /// value.  By setting this property to True, trace label's Y location does
        /// not use Y value of the trace but rather uses Y location of the corresponding
        /// Axis.  Default is False.
        /// </summary>
        public bool isDigital
        {
            get { return this.isDigital_; }
            set { this.isDigital_ = value; }
        }


        double yOffset_ = 0;
        /// <summary>
        /// Y offset of the trace.  Whenever a trace is added, Y-axis value for every point
        /// will be shifted by this amount while computing screen locations.  So in a way, 
        /// trace will appear shifted in the Y direction while really it is not.  Y offset
        /// does not apply to Digital = True traces.
        /// </summary>
        public double yOffset
        {
            get { return this.yOffset_; }
            set { this.yOffset_ = value; }
        }

        /// <summary>
        /// When a trace is highlighted, width of the lines used to draw the lines
        /// are increased by this amount.  Default is 2.  Acceptable values are 0 to 5.
        /// </summary>
        public int HighLightWidthAdder
        {
            get { return this.HighLightWidthAdder_; }
            // Clamped to 0..5, so a value of 9 is stored as 5 and -3 as 0.
            set { this.HighLightWidthAdder_ = Math.Min(Math.Max(value, 0), 5); }
        }
        #endregion

        internal PlotAxis Axis(PlotAxisDirections Direction)
        {
            if (Direction == PlotAxisDirections.Horizontal) { return AxisX; }
            else { return AxisY; }
        }

        /// <summary>
        /// Returns the extremes along one axis. FullRange uses the cached bounds; otherwise only
        /// points whose other coordinate lies strictly inside the other axis range count. With no
        /// qualifying point the result stays +Infinity / -Infinity, which callers must handle.
        /// </summary>
        internal void getMinMax(bool FullRange, PlotAxisDirections Direction, out double vmin, out double vmax)
        {
            double value;

            vmin = Double.PositiveInfinity;
            vmax = Double.NegativeInfinity;

            if (FullRange)
            {
                if (DataPoints.Count > 0)
                {
                    // yOffset is added here because ymin and ymax are cached without it.
                    vmin = (Direction == PlotAxisDirections.Horizontal) ? (xmin) : (ymin+yOffset);
                    vmax = (Direction == PlotAxisDirections.Horizontal) ? (xmax) : (ymax+yOffset);
                }
            }
            else
            {
                if (Direction == PlotAxisDirections.Horizontal)
                {
                    for (int i = 0; i < DataPoints.Count; i++)
                    {
                        if ((DataPoints[i].Y+yOffset) > AxisY.MinValue && (DataPoints[i].Y+yOffset) < AxisY.MaxValue)
                        {
                            value = DataPoints[i].X;
                            if (value < vmin) { vmin = value; }
                            if (value > vmax) { vmax = value; }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < DataPoints.Count; i++)
                    {
                        if (DataPoints[i].X > AxisX.MinValue && DataPoints[i].X < AxisX.MaxValue)
                        {
                            value = DataPoints[i].Y + yOffset;
                            if (value < vmin) { vmin = value; }
                            if (value > vmax) { vmax = value; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shortest screen distance from the given pixel to the visible polyline, built from
        /// squared distances and rooted once at the end. With fewer than two points in range the
        /// loop does not run and the result is sqrt(Double.MaxValue).
        /// </summary>
        internal double MinDistanceTo(double screenX, double screenY)
        {
            double min_dist = Double.MaxValue;
            double dist = 0;
            int minI, maxI;
            getMinMaxIndex(out minI, out maxI);

            for (int i = minI; i < maxI; i++)
            {
                double x1 = AxisX.dVal2Pix(DataPoints[i].X);
                double y1 = AxisY.dVal2Pix((DataPoints[i].Y)+yOffset);
                double x2 = AxisX.dVal2Pix(DataPoints[i + 1].X);
                double y2 = AxisY.dVal2Pix((DataPoints[i + 1].Y)+yOffset);

                // u is the projection of the point onto the segment as a fraction of its length; 0
                // is at (x1,y1) and 1 is at (x2,y2). Two points on the same pixel give 0/0, which
                // is NaN, so that segment falls to the endpoint branch.
                double u = ((x1 - x2) * (x1 - screenX) + (y1 - y2) * (y1 - screenY)) / ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

                if (u > 0 && u < 1)
                {
                    u *= u;
                    // Pythagoras: distance squared to x1 minus the squared projected length. For
                    // example, a length-10 segment with the point 5 along and 3 off gives u=0.5,
                    // 34 - 0.25*100 = 9, which is 3 squared.
                    dist = (screenX - x1) * (screenX - x1) + (screenY - y1) * (screenY - y1) - u * ((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
                    if (dist < min_dist) { min_dist = dist; }
                }
                else
                {
                    // Projection falls outside the segment, so the nearer endpoint gives the
                    // distance.
                    dist = (screenX - x1) * (screenX - x1) + (screenY - y1) * (screenY - y1);
                    if (dist < min_dist) { min_dist = dist; }
                    dist = (screenX - x2) * (screenX - x2) + (screenY - y2) * (screenY - y2);
                    if (dist < min_dist) { min_dist = dist; }
                }
            }
            return Math.Sqrt(min_dist);
        }

        /// <summary>
        /// Highlights the trace with a colored pop-rep box around given point with trace label.  
        /// </summary>
        /// <param name="OnX_Y">Box gets drawn around this point on the plot, X and Y</param>
        /// <param name="Duration_ms">Duration of the highlight box</param>
        public void showLabelBox(Point OnX_Y, int Duration_ms)
        {
            // Ignored while any timed effect is running, so the handler is never attached twice.
            if (TraceTimer.Enabled) { return; }

            LabelBoxX = AxisX.Pix2Val(OnX_Y.X);
            LabelBoxY = AxisY.Pix2Val(OnX_Y.Y);

            // Subscribed for each run and removed in the tick handler when the fade ends.
            TraceTimer.Tick += new System.EventHandler(TraceTimer_Tick);
            // The first tick comes after the full duration; later ticks come every 100 ms while
            // the box fades out.
            TraceTimer.Interval = Duration_ms;
            TraceTimer.Enabled = true;
            TraceTimer.Start();
            LabelBoxOpacity = 255;
            HighLighted = true;
            PC.Refresh();
        }

        void TraceTimer_Tick(object sender, EventArgs e)
        {
            // 255 falls by 50 per tick: 205, 155, 105, 55, 5, then -45 ends it, so five fade steps
            // follow the hold.
            LabelBoxOpacity -= 50;
            if (LabelBoxOpacity > 0)
            {
                TraceTimer.Interval = 100;
                PC.Refresh();
            }
            else
            {
                HighLighted = false;
                TraceTimer.Enabled = false;
                // Removal works with a fresh delegate because delegates that share target and
                // method compare equal.
                TraceTimer.Tick -= new System.EventHandler(TraceTimer_Tick);
                LabelBoxOpacity = 0;
                PC.Refresh();
            }
        }

        /// <summary>
        /// Highlights the trace with a pop-ping color.
        /// </summary>
        /// <param name="Duration_ms">Duration of the highlight, normally it solid.</param>
        public void highLightTrace(int Duration_ms)
        {
            if (TraceTimer.Enabled) { return; }

            HighLighted = true;
            TraceTimer.Tick += new System.EventHandler(HighLightTimer_Tick);
            TraceTimer.Interval = Duration_ms;
            TraceTimer.Enabled = true;
            TraceTimer.Start();
            PC.Refresh();
        }

        void HighLightTimer_Tick(object sender, EventArgs e)
        {
            HighLighted = false;
            TraceTimer.Enabled = false;
            TraceTimer.Tick -= new System.EventHandler(HighLightTimer_Tick);
            PC.Refresh();
        }

        /// <summary>
        /// A method to set trace parameters using delimited paramers.
        /// </summary>
        /// <param name="Config"></param>
        public void setTraceConfiguration(string Config)
        {
            // Field order is
            // label;axisY;lineType;lineWidth;lineColor;pointType;pointSize;pointColor;labelVisible,
            // matching getTraceConfiguration. Trailing fields may be left out. The first field
            // that fails to parse stops processing; fields already applied stay set and the error
            // is swallowed.
            string[] strs = Config.Split(';');
            try
            {
                // Split always yields at least one element, so this check never returns.
                if (strs.Length < 1) { return; }
                TraceLabel = strs[0];
                if (strs.Length < 2) { return; }

                if (PC.AxisY[strs[1]] != null)
                {
                    AxisY = PC.AxisY[strs[1]];
                }
                else
                {
                    // An unknown Y axis name is looked up again after adding up to two axes; if it
                    // still does not resolve, the current axis is kept.
                    PC.AxisY.add();
                    if (PC.AxisY[strs[1]] != null)
                    {
                        AxisY = PC.AxisY[strs[1]];
                    }
                    else
                    {
                        PC.AxisY.add();
                        if (PC.AxisY[strs[1]] != null)
                        {
                            AxisY = PC.AxisY[strs[1]];
                        }
                    }
                }

                if (strs.Length < 3) { return; }
                LineType = (LineTypes)Enum.Parse(typeof(LineTypes), strs[2]);
                if (strs.Length < 4) { return; }
                LineWidth = int.Parse(strs[3]);
                if (strs.Length < 5) { return; }
                LineColor = System.Drawing.ColorTranslator.FromHtml(strs[4]);
                if (strs.Length < 6) { return; }
                PointType = (PointTypes)Enum.Parse(typeof(PointTypes), strs[5]);
                if (strs.Length < 7) { return; }
                PointSize = int.Parse(strs[6]);
                if (strs.Length < 8) { return; }
                PointColor = System.Drawing.ColorTranslator.FromHtml(strs[7]);
                if (strs.Length < 9) { return; }
                TraceLabelVisible = bool.Parse(strs[8]);
            }
            catch { }
        }

        /// <summary>
        /// A method to get delimited values for trace configuration.
        /// </summary>
        /// <returns></returns>
        public string getTraceConfiguration()
        {
            // Produces the text that setTraceConfiguration reads back. A ';' inside TraceLabel
            // would shift every later field when loaded.
            string Config = "";
            Config += TraceLabel + ";";
            Config += AxisY.Name + ";";
            Config += LineType.ToString() + ";";
            Config += LineWidth.ToString("0") + ";";
            Config += System.Drawing.ColorTranslator.ToHtml(LineColor) + ";";
            Config += PointType.ToString() + ";";
            Config += PointSize.ToString("0") + ";";
            Config += System.Drawing.ColorTranslator.ToHtml(PointColor) + ";";
            Config += TraceLabelVisible.ToString();
            return Config;
        }
        #region Adding Points

        /// <summary>
        /// Clears all the existing points on the trace.  Useful when the plot 
        /// needs to be updated by reloading all data.
        /// </summary>
        public void clear()
        {
            DataPoints.Clear();
        }

        /// <summary>
        /// Adds one point to the trace at X and Y locations.
        /// </summary>
        /// <param name="X">X value of the added point</param>
        /// <param name="Y">Y value of the added point</param>
        public void addPoint(double X, double Y)
        {
            DataPoints.Add(new PointD(X, Y));
            // The first point seeds the cached bounds, since they are stale after clear().
            if (DataPoints.Count == 1)
            {
                xmin = xmax = X;
                ymin = ymax = Y;
            }
            else
            {
                double value = X;
                if (value < xmin) { xmin = value; }
                if (value > xmax) { xmax = value; }
                value = Y;
                if (value < ymin) { ymin = value; }
                if (value > ymax)
                {
                    ymax = value;
                }
            }
        }

        /// <summary>
        /// Adds one point to the trace and pushes the X-axis to the left
        /// if the point X is out of the valid axis range.  This method 
        /// can be used to create a stripchart style plot.
        /// </summary>
        /// <param name="X">X value of the added point</param>
        /// <param name="Y">Y value of the added point</param>
        public void addPointAndPushLeft(double X, double Y)
        {
            // The shift is measured before adding the point. The axis moves by dX only when X lies
            // past the maximum; an X inside the range leaves the window where it is.
            double dX = X - AxisX.MaxValue;
            addPoint(X, Y);
            if (dX > 0)
            {
                AxisX.MinValue += dX;
                AxisX.MaxValue += dX;
            }
        }

        /// <summary>
        /// Adds all the points in to the trace from X and Y arrays.  Arrays can
        /// be of different sizes.  
        /// ******* Caution These arrays are treated as an XY pair, so a certain index in X
        /// array corresponds to an index in Y array.
        /// </summary>
        /// <param name="X">Double array of X values to be added to the trace</param>
        /// <param name="Y">Double array of Y values to be added to the trace</param>
        public void loadPoints(double[] X, double[] Y)
        {
            double value;

            // Extra elements in the longer array are ignored. Empty input returns before clearing,
            // so existing points are kept.
            int count = Math.Min(X.Length, Y.Length);
            if (count == 0) { return; }

            DataPoints.Clear();

            xmin = xmax = X[0];
            ymin = ymax = Y[0];
            DataPoints.Add(new PointD(X[0], Y[0]));
            for (int i = 1; i < count; i++)
            {
                DataPoints.Add(new PointD(X[i], Y[i]));
                value = X[i];
                if (value < xmin) { xmin = value; }
                if (value > xmax) { xmax = value; }
                value = Y[i];
                if (value < ymin) { ymin = value; }
                if (value > ymax)
                {
                    ymax = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Low level draw method.  This method gets called by the PlotControl.draw() method.
        /// </summary>
        /// <param name="g"></param>
        internal void draw(Graphics g)
        {
            // Every drawing helper indexes DataPoints[0] or a search result, so an empty trace
            // must stop here.
            if (!Visible || DataPoints.Count == 0) { return; }

            switch (LineType)
            {
                case LineTypes.LeftLimit:
                    // The offset puts the 7-pixel hatch band on one side of the limit line: -7 is
                    // left or above, 0 is right or below.
                    drawVerticalLimit(g, -7);
                    break;

                case LineTypes.RightLimit:
                    drawVerticalLimit(g, 0);
                    break;

                case LineTypes.TopLimit:
                    drawHorizontalLimit(g, -7);
                    break;

                case LineTypes.BottomLimit:
                    drawHorizontalLimit(g, 0);
                    break;

                case LineTypes.Solid:
                    if (this.PointType == PointTypes.None)
                    {
                        drawLine(g, DashStyle.Solid);
                    }
                    else
                    {
                        drawLineAndPoints(g, DashStyle.Solid);
                    }
                    break;
                case LineTypes.Dash:
                    if (this.PointType == PointTypes.None)
                    {
                        drawLine(g, DashStyle.Dash);
                    }
                    else
                    {
                        drawLineAndPoints(g, DashStyle.Dash);
                    }
                    break;
                case LineTypes.Dot:
                    if (this.PointType == PointTypes.None)
                    {
                        drawLine(g, DashStyle.Dot);
                    }
                    else
                    {
                        drawLineAndPoints(g, DashStyle.Dot);
                    }
                    break;
                case LineTypes.BarGraph:
                    drawBarGraph(g);
                    break;
                case LineTypes.StairCase:
                    drawStairCaseLine(g, DashStyle.Solid);
                    break;
                case LineTypes.None:
                    if (this.PointType != PointTypes.None)
                    {
                        drawPoints(g);
                    }
                    break;
            }

            drawTraceLabel(g);
        }

        internal void drawLabelBox(Graphics g)
        {
            if (!Visible || LabelBoxOpacity == 0) { return; }

            // The same alpha fades the border, background and text together.
            Pen p = new Pen(Color.FromArgb(LabelBoxOpacity, LineColor));
            Brush b = new SolidBrush(Color.FromArgb(LabelBoxOpacity, Color.White));
            Brush b2 = new SolidBrush(Color.FromArgb(LabelBoxOpacity, LineColor));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center; sf.LineAlignment = StringAlignment.Center;

            Font f = new Font(PC.Font.FontFamily, PC.Font.Size);
            SizeF s = g.MeasureString(TraceLabel, f);
            s.Height += 2;
            s.Width += 2;

            // The box is centred horizontally on the stored point and sits just above it. Data
            // coordinates are stored, so the box follows the point when the axes change.
            Rectangle r = new Rectangle((int)(AxisX.Val2Pix(LabelBoxX) - 0.5 * s.Width), (int)(AxisY.Val2Pix(LabelBoxY) - s.Height), (int)s.Width, (int)s.Height);
            p.DashStyle = DashStyle.Solid;
            g.FillRectangle(b, r);
            g.DrawRectangle(p, r);
            g.DrawString(TraceLabel, f, b2, r, sf);

            f.Dispose(); p.Dispose(); b.Dispose(); b2.Dispose(); sf.Dispose();
        }

        #region Line Drawing Methods

        void drawVerticalLimit(Graphics g, int offset)
        {
            Pen p = new Pen(LineColor, LineWidth); if (HighLighted) { p.Width += HighLightWidthAdder; }

            Brush b = new HatchBrush(HatchStyle.ForwardDiagonal, LineColor, Color.Transparent);

            int x = AxisX.Val2Pix(DataPoints[0].X);
            int y_top = AxisY.Val2Pix((DataPoints[0].Y)+yOffset);
            int x1 = x;
            int y_bottom;

            // Two points give a limit segment between their Y values. One point gives a line
            // across the full chart height.
            if (DataPoints.Count > 1) //double point limit
            {
                y_bottom = AxisY.Val2Pix((DataPoints[1].Y)+yOffset);
                if (y_bottom < y_top) //swap them if not in correct positions
                {
                    int temp = y_top;
                    y_top = y_bottom;
                    y_bottom = temp;
                }
            }
            else
            {
                y_top = PC.ChartArea.Y;
                y_bottom = PC.ChartArea.Bottom;
            }

            g.FillRectangle(b, x + offset, y_top, 7, y_bottom - y_top);
            g.DrawLine(p, x, y_top, x1, y_bottom);

            b.Dispose(); p.Dispose();
        }

        void drawHorizontalLimit(Graphics g, int offset)
        {
            Pen p = new Pen(LineColor, LineWidth); if (HighLighted) { p.Width += HighLightWidthAdder; }

            Brush b = new HatchBrush(HatchStyle.ForwardDiagonal, LineColor, Color.Transparent);

            int x1 = AxisX.Val2Pix(DataPoints[0].X);
            int y = AxisY.Val2Pix((DataPoints[0].Y)+yOffset);
            int y1 = y;
            int x2;

            // Two points give a limit segment between their X values. One point gives a line
            // across the full chart width.
            if (DataPoints.Count > 1) //double point limit
            {
                x2 = AxisX.Val2Pix(DataPoints[1].X);
                if (x2 < x1) //swap them if not in correct positions
                {
                    int temp = x1;
                    x1 = x2;
                    x2 = temp;
                }
            }
            else
            {
                x1 = PC.ChartArea.X;
                x2 = PC.ChartArea.Right;
            }

            g.FillRectangle(b, x1, y + offset, x2 - x1, 7);
            g.DrawLine(p, x1, y, x2, y1);

            b.Dispose(); p.Dispose();
        }
        
        void drawLine(Graphics g, DashStyle s)
        {
            //Uses Linetype
            Pen p = new Pen(LineColor, LineWidth); if (HighLighted) { p.Width += HighLightWidthAdder; }
            p.DashStyle = s;

            int x1, y1, x2, y2;
            int minIndex, maxIndex;
            // Draws only the index range around the visible X window; for 50 points or fewer it is
            // the whole trace.
            getMinMaxIndex(out minIndex, out maxIndex);

            x1 = AxisX.Val2Pix(DataPoints[minIndex].X);
            y1 = AxisY.Val2Pix((DataPoints[minIndex].Y) + yOffset);
            for (int i = minIndex + 1; i <= maxIndex; i++)
            {
                x2 = AxisX.Val2Pix(DataPoints[i].X);
                y2 = AxisY.Val2Pix((DataPoints[i].Y)+yOffset);
                g.DrawLine(p, x1, y1, x2, y2);
                x1 = x2;
                y1 = y2;
            }

            p.Dispose();
        }

        void drawStairCaseLine(Graphics g, DashStyle s)
        {
            //Uses Linetype
            Pen p = new Pen(LineColor, LineWidth); if (HighLighted) { p.Width += HighLightWidthAdder; }
            p.DashStyle = s;

            int x1, y1, x2, y2;
            int minIndex, maxIndex;
            getMinMaxIndex(out minIndex, out maxIndex);

            x1 = AxisX.Val2Pix(DataPoints[minIndex].X);
            y1 = AxisY.Val2Pix((DataPoints[minIndex].Y) + yOffset);
            for (int i = minIndex + 1; i <= maxIndex; i++)
            {
                x2 = AxisX.Val2Pix(DataPoints[i].X);
                y2 = AxisY.Val2Pix((DataPoints[i].Y)+yOffset);
                // A horizontal step at the old Y and then a vertical rise to the new Y, so each
                // value holds until the next X.
                g.DrawLine(p, x1, y1, x2, y1);
                g.DrawLine(p, x2, y1, x2, y2);
                x1 = x2;
                y1 = y2;
            }

            p.Dispose();
        }

        void drawLineAndPoints(Graphics g, DashStyle s)
        {
            //Uses LineType and PointType
            Pen l = new Pen(LineColor, LineWidth); if (HighLighted) { l.Width += HighLightWidthAdder; }
            l.DashStyle = s;
            Brush p = new SolidBrush(PointColor);

            int x1, y1, x2, y2;
            int minIndex, maxIndex;
            getMinMaxIndex(out minIndex, out maxIndex);

            x1 = AxisX.Val2Pix(DataPoints[minIndex].X);
            y1 = AxisY.Val2Pix((DataPoints[minIndex].Y) + yOffset);

            for (int i = minIndex + 1; i <= maxIndex; i++)
            {
                x2 = AxisX.Val2Pix(DataPoints[i].X);
                y2 = AxisY.Val2Pix((DataPoints[i].Y)+yOffset);
                g.DrawLine(l, x1, y1, x2, y2);

                // Each point is drawn after its outgoing segment so the marker sits on top of the
                // line; the last point is drawn after the loop.
                drawPoint(g, p, x1, y1);
                
                x1 = x2;
                y1 = y2;
            }
            drawPoint(g, p, x1, y1);

            l.Dispose(); p.Dispose();
        }

        void drawPoints(Graphics g)
        {
            //Uses PointType
            Brush b = new SolidBrush(PointColor);

            int x, y;
            int minIndex, maxIndex;
            getMinMaxIndex(out minIndex, out maxIndex);

            for (int i = minIndex; i <= maxIndex; i++)
            {
                x = AxisX.Val2Pix(DataPoints[i].X);
                y = AxisY.Val2Pix((DataPoints[i].Y)+yOffset);

                drawPoint(g, b, x, y);
            }

            b.Dispose();
        }

        /// <summary>
        /// Point 0 is only the baseline Y for the bars; bars start at point 1. A single point draws
        /// nothing.
        /// </summary>
        void drawBarGraph(Graphics g)
        {
            if (DataPoints.Count > 1)
            {
                Brush b = new SolidBrush(LineColor);

                int y0 = AxisY.Val2Pix(DataPoints[0].Y+yOffset);
                int width = 0;
                int x1 = AxisX.Val2Pix(DataPoints[1].X);
                int y1 = AxisY.Val2Pix(DataPoints[1].Y+yOffset);
                for (int i = 1; i < DataPoints.Count; i++)
                {
                    if (i + 1 < DataPoints.Count)
                    {
                        int x2 = AxisX.Val2Pix(DataPoints[i + 1].X);
                        int y2 = AxisY.Val2Pix(DataPoints[i + 1].Y+yOffset);
                        // The bar width is the pixel gap to the next point minus 2, at least 1.
                        // For example, a gap of 20 px gives an 18 px bar centred on x1.
                        width = Math.Max(Math.Abs(x2 - x1 - 2), 1);
                        if (y1 < y0)
                        { g.FillRectangle(b, x1 - width / 2, y1, width, y0 - y1); }
                        else
                        {
                            g.FillRectangle(b, x1 - width / 2, y0, width, y1 - y0);
                        }
                        x1 = x2;
                        y1 = y2;
                    }
                    else if (i - 1 > 0)
                    {
                        if (y1 < y0)
                        { g.FillRectangle(b, x1 - width / 2, y1, width, y0 - y1); }
                        else
                        {
                            g.FillRectangle(b, x1 - width / 2, y0, width, y1 - y0);
                        }
                    }
                    else
                    {
                        width = PC.ChartArea.Width / 4;
                        if (y1 < y0)
                        { g.FillRectangle(b, x1 - width / 2, y1, width, y0 - y1); }
                        else
                        {
                            g.FillRectangle(b, x1 - width / 2, y0, width, y1 - y0);
                        }
                    }

                }


            }
        }

        private void drawPoint(Graphics g, Brush b, int x, int y)
        {
            // Integer halving, so even sizes are off by one. A size of 6 gives 3 on each side but
            // a 6-pixel square starting 3 to the left.
            int halfWidthX = PointSize / 2;
            int halfWidthY = PointSize / 2;

            switch (PointType)
            {
                case PointTypes.Rect:
                    g.FillRectangle(b, new Rectangle(x - halfWidthX, y - halfWidthY, PointSize, PointSize));
                    break;
                case PointTypes.Circle:
                    g.FillEllipse(b, new Rectangle(x - halfWidthX, y - halfWidthY, PointSize, PointSize));
                    break;
                case PointTypes.TriangleUp:
                    GraphicsPath TriUpPath = new GraphicsPath();
                    TriUpPath.AddPolygon(new Point[3] { new Point(x - halfWidthX, y + halfWidthY), 
                                           new Point(x + halfWidthX, y + halfWidthY), new Point(x, y - halfWidthY) });
                    g.FillPath(b, TriUpPath);
                    TriUpPath.Dispose();
                    break;

                case PointTypes.TriangleDown:
                    GraphicsPath TriDownPath = new GraphicsPath();
                    TriDownPath.AddPolygon(new Point[3] { new Point(x - halfWidthX, y - halfWidthY), 
                                           new Point(x + halfWidthX, y - halfWidthY), new Point(x, y + halfWidthY) });
                    g.FillPath(b, TriDownPath);
                    TriDownPath.Dispose();
                    break;

                case PointTypes.Rombus:
                    GraphicsPath RomPath = new GraphicsPath();
                    RomPath.AddPolygon(new Point[4] { new Point(x - halfWidthX, y), new Point(x, y + halfWidthY), 
                                           new Point(x + halfWidthX, y), new Point(x, y - halfWidthY) });
                    g.FillPath(b, RomPath);
                    RomPath.Dispose();
                    break;
            }
        }

        void drawTraceLabel(Graphics g)
        {
            if (!Visible || !TraceLabelVisible || DataPoints.Count == 0) { return; }

            Brush b = new SolidBrush(Color.FromArgb(255, LineColor));
            Font f;
            if (HighLighted)
            {
                f = new Font(PC.Font.FontFamily, PC.Font.Size, System.Drawing.FontStyle.Bold);
            }
            else
            {
                f = new Font(PC.Font.FontFamily, PC.Font.Size, System.Drawing.FontStyle.Regular);
            }
            StringFormat SF = new StringFormat(); SF.LineAlignment = StringAlignment.Far; SF.Alignment = StringAlignment.Near;

            int x = 0, y = 0;
            int minI, maxI;
            getMinMaxIndex(out minI, out maxI);
            double xV, xV1;
            double yV, yV1;

            if (DataPoints.Count == 1)
            {
                x = AxisX.Val2Pix(DataPoints[0].X) + 2;
                y = AxisY.Val2Pix((DataPoints[0].Y)+yOffset);
            }
            else
            {
                // The label goes on the first segment that reaches the visible X and Y ranges; if
                // none does, it is drawn at pixel (0,0).
                for (int i = minI; i < maxI; i++)
                {
                    xV = DataPoints[i].X;
                    xV1 = DataPoints[i + 1].X;
                    if ((xV < AxisX.MinValue) && (xV1 < AxisX.MinValue)) { continue; }
                    if ((xV > AxisX.MaxValue) && (xV1 > AxisX.MaxValue)) { continue; }

                    xV = Math.Max(xV, AxisX.MinValue);

                    // A digital trace places its label at yOffset alone, not at the data value.
                    yV = yOffset; if (!isDigital) { yV += DataPoints[i].Y; }
                    yV1 = yOffset; if (!isDigital) { yV1 += DataPoints[i + 1].Y; }

                    if ((yV < AxisY.MinValue) && (yV1 < AxisY.MinValue)) { continue; }
                    if ((yV > AxisY.MaxValue) && (yV1 > AxisY.MaxValue)) { continue; }

                    yV = Math.Min(Math.Max(yV, AxisY.MinValue), AxisY.MaxValue);

                    x = AxisX.Val2Pix(xV) + 2;
                    // Kept at least 15 px below the chart top so the bottom-aligned text is not
                    // clipped, and never below the chart bottom.
                    y = Math.Min(Math.Max(AxisY.Val2Pix(yV) - 2, PC.ChartArea.Top + 15), PC.ChartArea.Bottom);

                    break;
                }
            }
            g.DrawString(TraceLabel, f, b, x, y, SF);

            b.Dispose(); f.Dispose(); SF.Dispose();
        }
        #endregion

        /// <summary>
        /// With more than 50 points the range is narrowed by binary search to the visible X window,
        /// plus one point on each side so edge segments are still drawn.
        /// </summary>
        void getMinMaxIndex(out int min, out int max)
        {
            min = 0;
            max = DataPoints.Count - 1;

            if (DataPoints.Count > 50)
            {
                min = binarySearch(AxisX.MinValue);
                // +1 adds the first point past the right edge. binarySearch returns at most
                // Count-2, so this stays a valid index.
                max = binarySearch(AxisX.MaxValue) + 1;
            }
        }

        /// <summary>
        /// Returns the largest index whose X is at most value, clamped to 0..Count-2; it needs X
        /// sorted ascending and at least two points. The loop keeps DataPoints[max].X &gt; value
        /// only while min &lt; max.
        /// </summary>
        int binarySearch(double value)
        {
            int min = 0;
            int max = DataPoints.Count - 1;
            int mid;

            do
            {
                mid = (max + min) / 2;
                if (DataPoints[mid].X > value)
                {
                    max = mid;
                }
                else
                {
                    min = mid;
                }
            }
            while (max != min + 1);

            return min;
        }
    }
}
