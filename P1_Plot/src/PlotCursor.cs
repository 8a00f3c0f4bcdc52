/*
 * Tracks and draws a crosshair cursor on a PlotControl, which is either free at raw screen pixels
 * or locked to a trace at a fractional point index. setCursorXY, the peak searches and moveCursor
 * change the stored index. draw then calls updateCoordinates, which turns that index into
 * interpolated data values, clamps them to the trace's axis ranges and converts them back to
 * pixels before painting both lines across the chart area. The value and label properties report
 * what the last updateCoordinates call computed, so after an index change they catch up only on
 * the next draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace P1_Plot
{
    public class PlotCursor
    {
        //owner
        private PlotControl PC;
        /* position in terms of trace index (can be ficticious if, for example, cross-over exceeds trace point count).
         * position cached even if trace is changed*/
        private Scalar Position;
        private Color _CursorColor = Color.Red;
        // Position cached
        private int ScreenX, ScreenY;
        /// <summary>
        /// Trace the cursor is locked to; when null the cursor is free and its values come from the
        /// control's active axes.
        /// </summary>
        private PlotTrace Trace;
        private bool _isOn;
        private bool _isActive;
        /// <summary>
        /// Data coordinates computed by updateCoordinates; when locked to a trace, Y includes the
        /// trace's yOffset, as plotted.
        /// </summary>
        private double ValueX_, ValueY_;
        /// <summary>
        /// Returns -1 when no trace is set. The setter keeps the current trace when the indexed
        /// entry of PC.Traces is null.
        /// </summary>
        internal int TraceID
        {
            get
            {
                if (Trace == null)
                    return -1;

                return Trace.ID;
            }
            set
            {
                if (PC.Traces[value] != null)
                    Trace = PC.Traces[value];
            }
        }
        public Color CursorColor
        {
            get
            {
                return _CursorColor;
            }
            set
            {
                _CursorColor = value;
            }
        }
        internal bool isOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
            }
        }
        internal bool isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }
        internal bool isOnAndActive
        {
            get
            {
                return _isOn && _isActive;
            }
        }
        internal double ValueX
        {
            get
            {
                return ValueX_;
            }
        }
        internal double ValueY
        {
            get
            {
                return ValueY_;
            }
        }
        internal string LabelX
        {
            get
            {
                if (Trace == null)
                    return PC.AxisX.Active.Val2Label(ValueX_);
                else
                    return Trace.AxisX.Val2Label(ValueX_);
            }
        }
        internal string LabelY
        {
            get
            {
                // The stored Y includes the trace's yOffset, so it is removed before labelling to
                // show the trace's own data value.
                if (Trace == null)
                    return PC.AxisY.Active.Val2Label(ValueY_);
                else
                    return Trace.AxisY.Val2Label(ValueY_ - Trace.yOffset);
            }
        }

        internal PlotCursor(PlotControl PC, bool isOn, bool isActive)
        {
            this.PC = PC;
            this.isOn = isOn;
            this.isActive = isActive;
            // Position starts invalid, so until an index is set the cursor draws at its raw screen
            // coordinates.
            Position = new Scalar(0);
            Position.isInvalid = true;
        }
        /// <summary>
        /// Turns Position into data values and pixels. Between two points the value is interpolated
        /// by Frac: linearly on LIN axes, geometrically otherwise, e.g. from 10 to 1000 with Frac
        /// 0.5 gives 10 * 100^0.5 = 100.
        /// </summary>
        private void updateCoordinates()
        {
            // Free cursor, invalid index or empty trace: the values are read back from the last
            // screen position instead.
            if (Position.isInvalid || Trace == null || Trace.DataPoints.Count == 0)
            {
                ValueX_ = PC.AxisX.Active.Pix2Val(ScreenX);
                ValueY_ = PC.AxisY.Active.Pix2Val(ScreenY);
                return;
            }

            // The index may lie past the end after a trace change or a large step; it is clamped
            // to the last point, which leaves Frac at 0.
            Position.limit(Trace.DataPoints.Count - 1);
            ValueX_ = Trace.DataPoints[Position.I].X;
            ValueY_ = Trace.DataPoints[Position.I].Y + Trace.yOffset;

            // The last point has no successor, so it is used as is.
            if (Position.I < Trace.DataPoints.Count - 1)
            {
                double x1 = Trace.DataPoints[Position.I + 1].X;
                double y1 = Trace.DataPoints[Position.I + 1].Y + Trace.yOffset;

                if (Trace.AxisX.Mode == PlotAxisMode.LIN)
                    ValueX_ = ValueX_ + Position.Frac * (x1 - ValueX);
                else
                    ValueX_ = ValueX_ * (Math.Pow((x1 / ValueX), Position.Frac));

                if (Trace.AxisY.Mode == PlotAxisMode.LIN)
                    ValueY_ = ValueY_ + Position.Frac * (y1 - ValueY);
                else
                    ValueY_ = ValueY_ * (Math.Pow((y1 / ValueY), Position.Frac));
            }

            // Clamping to the axis range keeps the crosshair inside the chart; the clamped values
            // are also what the labels show.
            ValueX_ = Math.Max(ValueX_, Trace.AxisX.MinValue);
            ValueX_ = Math.Min(ValueX_, Trace.AxisX.MaxValue);
            ValueY_ = Math.Max(ValueY_, Trace.AxisY.MinValue);
            ValueY_ = Math.Min(ValueY_, Trace.AxisY.MaxValue);
            ScreenX = Trace.AxisX.Val2Pix(ValueX_);
            ScreenY = Trace.AxisY.Val2Pix(ValueY_);
        }
        /// <summary>
        /// Locks the cursor onto the trace near a pixel. Each segment whose X span holds the pixel
        /// gives a vertical distance to the segment's line, and each whose Y span holds it gives a
        /// horizontal one; the smallest distance overall picks the fractional index. Distances are
        /// measured in pixels so both directions use the same units.
        /// </summary>
        internal void setCursorXY(Point Location)
        {
            ScreenX = Location.X;
            ScreenY = Location.Y;
            if (Trace == null)
                return;
            if (Trace.DataPoints.Count == 0)
            {
                Position.isInvalid = true;
                return;
            }
            // A single point has no segment to scan.
            if (Trace.DataPoints.Count == 1)
            {
                Position.I = 0;
                return;
            }

            double x = Location.X;
            double y = Location.Y;
            double x0 = Trace.AxisX.dVal2Pix(Trace.DataPoints[0].X);
            double y0 = Trace.AxisY.dVal2Pix(Trace.DataPoints[0].Y + Trace.yOffset);
            double x1, y1, dx, dy;
            double minDx = Double.PositiveInfinity, minDy = Double.PositiveInfinity;
            double idxDx = 0, idxDy = 0;

            for (int i = 1; i < Trace.DataPoints.Count; i++)
            {
                x1 = Trace.AxisX.dVal2Pix(Trace.DataPoints[i].X);
                y1 = Trace.AxisY.dVal2Pix(Trace.DataPoints[i].Y + Trace.yOffset);

                // Half-open span test; a segment with x0 == x1 never passes, so the division below
                // cannot be by zero. Example: x0=10, x1=20, x=14 gives fraction 0.4 and index
                // (i-1)+0.4.
                if (((x >= x0) && (x < x1)) || ((x >= x1) && (x < x0)))
                {
                    dy = Math.Abs(y - y0 - ((y1 - y0) / (x1 - x0)) * (x - x0));

                    if (dy < minDy)
                    {
                        minDy = dy;
                        idxDy = (i - 1) + (x - x0) / (x1 - x0);
                    }
                }

                // Same test along Y, which lets steep or vertical segments be found even when the
                // pixel falls outside their narrow X span.
                if (((y >= y0) && (y < y1)) || ((y >= y1) && (y < y0)))
                {
                    dx = Math.Abs(x - x0 - ((x1 - x0) / (y1 - y0)) * (y - y0));

                    if (dx < minDx)
                    {
                        minDx = dx;
                        idxDx = (i - 1) + (y - y0) / (y1 - y0);
                    }
                }

                x0 = x1;
                y0 = y1;
            }

            // When no segment spans the pixel in either direction the cursor is marked invalid;
            // otherwise the closer of the two matches wins, with ties going to the
            // vertical-distance match.
            if ((minDx == Double.PositiveInfinity) && (minDy == Double.PositiveInfinity))
                Position.isInvalid = true;
            else
                if (minDx < minDy)
                    Position.D = idxDx;
                else
                    Position.D = idxDy;
        }
        internal void setCursorXYMin()
        {
            setCursorXYPeak(false);
        }
        internal void setCursorXYMax()
        {
            setCursorXYPeak(true);
        }
        /// <summary>
        /// Finds the highest or lowest Y among points whose X lies inside the X axis range. The XOR
        /// makes the max search replace on ties (Y &gt;= peak) while the min search replaces only
        /// on strictly smaller Y, so the maximum lands on the last of equal peaks and the minimum
        /// on the first. If no point is in range the position is left unchanged.
        /// </summary>
        private void setCursorXYPeak(bool positive)
        {
            if (Trace == null)
                return;
            if (Trace.DataPoints.Count == 0)
            {
                Position.isInvalid = true;
                return;
            }

            PointD peak = new PointD(0, 0);
            bool firstV = true;
            int idx = 0;
            for (int i = 0; i < Trace.DataPoints.Count; i++)
                if (

                    (Trace.DataPoints[i].X >= Trace.AxisX.MinValue) &&
                    (Trace.DataPoints[i].X <= Trace.AxisX.MaxValue)
                )
                {
                    if (firstV)
                    {
                        peak = Trace.DataPoints[i];
                        idx = i;
                        firstV = false;
                    }
                    else
                        if ((Trace.DataPoints[i].Y < peak.Y) ^ positive)
                        {
                            peak = Trace.DataPoints[i];
                            idx = i;
                        }
                }
            if (!firstV)
                Position.I = idx;
        }
        /// <summary>
        /// Steps the index: ±1 by a tenth of a point, ±2 to the neighbouring whole point, ±3 by ten
        /// points; other values do nothing. Steps below zero stop at 0, a step from an invalid
        /// position lands on 0, and upward overshoot is clamped later in updateCoordinates.
        /// </summary>
        internal void moveCursor(int m)
        {
            if (Trace == null)
                return;
            if (Trace.DataPoints.Count == 0)
            {
                Position.isInvalid = true;
                return;
            }
            if (Trace.DataPoints.Count == 1)
            {
                Position.I = 0;
                return;
            }

            switch (m)
            {
                case -3:
                    // The operators return a new Scalar, so Position is replaced rather than
                    // changed in place.
                    Position -= 10;
                    break;
                case -2:
                    Position.dec();
                    break;
                case -1:
                    Position -= 0.1;
                    break;
                case 1:
                    Position += 0.1;
                    break;
                case 2:
                    Position.inc();
                    break;
                case 3:
                    Position += 10;
                    break;
                case 0:
                default:
                    break;
            }
        }
        internal string getDiffLabelX(double x)
        {
            if (Trace == null)
                return PC.AxisX.Active.Val2Label(ValueX_, x);
            else
                return Trace.AxisX.Val2Label(ValueX_, x);
        }
        internal string getDiffLabelY(double y)
        {
            if (Trace == null)
                return PC.AxisY.Active.Val2Label(ValueY_, y);
            else
                return Trace.AxisY.Val2Label(ValueY_, y);
        }
        /// <summary>
        /// Draws nothing when off; otherwise refreshes the coordinates first so the lines match the
        /// current trace and axes. Active cursors are solid, inactive ones dashed 3 on, 2 off.
        /// </summary>
        internal void draw(Graphics g)
        {
            if (!isOn)
                return;

            Pen p = new Pen(CursorColor);

            updateCoordinates();
            if (isActive)
                p.DashStyle = DashStyle.Solid;
            else
                p.DashPattern = new float[] { 3, 2 };

            g.DrawLine(p, ScreenX, PC.ChartArea.Bottom, ScreenX, PC.ChartArea.Top);
            g.DrawLine(p, PC.ChartArea.Left, ScreenY, PC.ChartArea.Right, ScreenY);
            p.Dispose();
        }

        private class Scalar
        {
            private double pos;
            public double D
            {
                get
                {
                    return pos;
                }
                set
                {
                    pos = Math.Max(value, 0);
                }
            }
            public int I
            {
                get
                {
                    return Math.Max((int)pos, 0);
                }
                set
                {
                    pos = Math.Max(value, 0);
                }
            }
            public double Frac
            {
                get
                {
                    return pos - I;
                }
            }
            public bool isInvalid
            {
                get
                {
                    return pos < 0;
                }
                set
                {
                    if (value)
                        pos = -1;
                }
            }
            public void set(int i, double d)
            {
                D = i + d;
            }
            /// <summary>
            /// Goes to the next whole point: 2.3 and 2.0 both become 3.
            /// </summary>
            public void inc()
            {
                D = Math.Truncate(D) + 1;
            }
            /// <summary>
            /// Goes to the whole point below: 2.3 rounds up to 3 then drops to 2, while 2.0 drops
            /// to 1.
            /// </summary>
            public void dec()
            {
                if (Frac > 0)
                    D = I + 1;
                D -= 1;
            }
            public static Scalar operator+(Scalar s, double d)
            {
                return new Scalar(s.D + d);
            }
            public static Scalar operator-(Scalar s, double d)
            {
                return new Scalar(s.D - d);
            }
            /// <summary>
            /// Caps the position at i as an upper bound.
            /// </summary>
            public void limit(int i)
            {
                // Upper bound only; the lower bound of 0 comes from the D setter.
                D = Math.Min(D, i);
            }
            public Scalar(double d)
            {
                D = d;
            }
        }
    }    
}
