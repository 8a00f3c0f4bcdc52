/*
 * Vertical plot axis: maps data values to pixel rows of the chart area on a linear or base-10
 * logarithmic scale, and draws its grid, ticks, labels, line and title. updateScale derives gain
 * and trans from min, max and the chart area, so that pixel = gain * (value + trans), using
 * log10(value) in LOG mode, and it picks the grid unit. scroll and zoom shift min and max by pixel
 * amounts converted to data units through gain. scale fits min and max to the visible traces bound
 * to this axis. The drawing methods use gain, trans and unit as updateScale last left them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace P1_Plot
{
    public class PlotAxisY : PlotAxis
    {
        /// <summary>
        /// Created only by the plot control; it starts vertical, with GridDensity as the pixel
        /// spacing per division.
        /// </summary>
        internal PlotAxisY( PlotControl PC, string Name) : base(PC, Name)
        {
            // default values
            GridDensity = 50;
            Direction = PlotAxisDirections.Vertical;
        }

        internal override void updateScale()
        {
            if (Mode == PlotAxisMode.LIN)
            {
                // y = m * x + t
                gain = PC.ChartArea.Height / (min - max);
                // Solves the mapping so min lands on ChartArea.Bottom and max on the top; gain is
                // negative because screen y grows downward. E.g. height 200, bottom 220, min 0,
                // max 100: gain = -2 and trans = -110, so 0 maps to 220 and 100 maps to 20.
                trans = PC.ChartArea.Bottom / gain - min;

                // principle: unit is 0.1,0.2 or 0.5 times a power to 10
                // find the Log10 of the max rage (multiplied with a factor to give more space in Y direction )
                // then take the floor of the result to find the right exponent of 10 => this is the new unit
                // finally round the resut to 0.1,0.2 or 0.5 times the "raw" unit
                //used for the mantissa calculation later
                double number_divisions = Math.Ceiling((double)PC.ChartArea.Height / (double)GridDensity);
                // Unit starts as the power of ten just below the range per division, e.g. a range
                // of 100 over ceil(200 / 50) = 4 divisions is 25 per division, giving unit 10.
                unit = Math.Pow(10,Math.Floor(Math.Log10((max - min) / number_divisions)));
                // The ratio to that power of ten rounds the unit to 1, 2, 5 or 10 times it, e.g.
                // 25 / 10 = 2.5 lies between 1.25 and 3.75, so the unit becomes 20.
                number_divisions = (max - min) / number_divisions / unit;
                if (number_divisions > 7.5)
                    unit *= 10;
                else if (number_divisions > 3.75)
                    unit *= 5;
                else if (number_divisions > 1.25)
                    unit *= 2;
            }
            else
            {
                //y= -m*Log10(x) + t  - note y is a chart/screen coordinate for which orientation is reversed.
                gain = -PC.ChartArea.Height / Math.Log10(max / min);
                // The same mapping on log10(value). E.g. height 200, bottom 220, min 1, max 100:
                // gain = -200 / 2 = -100 and trans = -2.2, so 10 maps to -100 * (1 - 2.2) = 120,
                // halfway up.
                trans = PC.ChartArea.Bottom / gain - Math.Log10(min);
            }
        }

        /// <summary>
        /// Moves the range by factor times the chart height, converted to data units through gain.
        /// Since gain is negative, a positive factor lowers both bounds, e.g. gain -2, height 200,
        /// factor 0.1: delta = -10, so 0..100 becomes -10..90. In LOG mode delta is in decades, and
        /// both bounds are multiplied by the same power of ten, which keeps their ratio.
        /// </summary>
        internal override void scroll(double factor)
        {
            // call base class to fire event
            base.scroll(factor);

            // calculate new axis ranges
            double delta = factor * PC.ChartArea.Height / gain;
            if (Mode == PlotAxisMode.LIN)
            {
                min += delta;
                max += delta;
            }
            else
            {
                min *= Math.Pow(10, delta);
                max *= Math.Pow(10, delta);
            }
        }

        /// <summary>
        /// With gain -2, height 200 and factor 2, delta = -50, so 0..100 widens to -50..150. A
        /// factor below 1 narrows the range and 1 leaves it unchanged. LOG mode does the same in
        /// decades, shrinking min and growing max by one common multiplier.
        /// </summary>
        internal override void zoom(double factor)
        {
            // call base class to fire event
            base.zoom(factor);

            double delta = 0.5 * PC.ChartArea.Height / gain * (factor - 1);
            if (Mode == PlotAxisMode.LIN)
            {
                min += delta;
                max -= delta;
            }
            else
            {
                min *= Math.Pow(10, delta);
                max /= Math.Pow(10, delta);
            }
        }

        /// <summary>
        /// Fits the range to the visible traces drawn against this axis, then snaps it outward to
        /// grid units. It returns without change when no trace uses this axis or every such trace
        /// is hidden or empty. Only after those checks is the old range handed to Scales.pushScale.
        /// </summary>
        internal override void scale(bool FullRange)
        {
            int N = 0;
            List<PlotTrace> traces = new List<PlotTrace>();
            foreach (PlotTrace TR in PC.Traces)
                if (TR.Axis(PlotAxisDirections.Vertical) == this)
                    traces.Add(TR);
            if (traces.Count == 0)
                return;

            for (int i = 0; i < traces.Count; i++)
                N += traces[i].Visible ? traces[i].DataPoints.Count : 0;
            if (N == 0)
                return;

            double min = double.PositiveInfinity;
            double max = double.NegativeInfinity;


            double p, r;
            double xUnit;
            Scales.pushScale(this.min, this.max);
            for (int i = 0; i < traces.Count; i++)
            {
                if (traces[i].Visible)
                {
                    traces[i].getMinMax(FullRange, PlotAxisDirections.Vertical, out p, out r);
                    if (p < min)
                        min = p;
                    if (r > max)
                        max = r;
                }
            }
            // The bounds stay infinite only if no visible trace reported a value; the old range is
            // then kept, though it is still snapped below.
            if (min < double.PositiveInfinity && max > double.NegativeInfinity)
            {
                this.min = min;
                // A flat trace still gets a non-empty range: one above it in LIN mode or 10% above
                // in LOG mode, e.g. a constant 5 gives 5..6 or 5..5.5.
                if(min < max)
                    this.max = max;
                else
                    this.max = (Mode == PlotAxisMode.LIN) ? min + 1 : min * 1.1;
            }

            // calculate grid unit and new ranges
            if (Mode == PlotAxisMode.LIN)
            {
                // Same unit choice as updateScale, after which min is floored and max ceiled to
                // multiples of the unit. E.g. data 3..97 over 4 divisions: 23.5 per division gives
                // unit 20, and the range becomes 0..100.
                xUnit = Math.Ceiling((double)PC.ChartArea.Height / (double)GridDensity);

                unit = Math.Pow(10, Math.Floor(Math.Log10((this.max - this.min) / xUnit)));
                xUnit = (this.max - this.min) / xUnit / unit;
                if (xUnit > 7.5)
                    unit *= 10;
                else if (xUnit > 3.75)
                    unit *= 5;
                else if (xUnit > 1.25)
                    unit *= 2;


                this.min = unit * Math.Floor(this.min / unit);
                this.max = unit * Math.Ceiling(this.max / unit);
            }
            else
            {
                // Each bound is rounded outward to a whole multiple of its own leading power of
                // ten, e.g. 3.7..420 becomes 3..500; the unit is fixed at 0.1.
                xUnit = Math.Pow(10, Math.Floor(Math.Log10(this.min)));
                this.min = xUnit * Math.Floor(this.min / xUnit);
                xUnit = Math.Pow(10, Math.Floor(Math.Log10(this.max)));
                this.max = xUnit * Math.Ceiling(this.max / xUnit);
                unit = 0.1;
            }

        }


        /// <summary>
        /// Draws dashed grid lines across the chart area, only while the axis is Active, plus tick
        /// marks and labels that sit offset pixels left of the chart's left edge. The pens, brush,
        /// font and format are created on each call and disposed at the end.
        /// </summary>
        internal override void drawGrid(Graphics g, int offset)
        {
            Pen grayPen;
            Font f = new Font(PC.Font.FontFamily,PC.Font.Size);
            Brush blackBrush = new SolidBrush(TickMarksColor);
            StringFormat stringFormat = new StringFormat();

            double newMin;
            int yPixel;

            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Far;


            Pen blackPen = new Pen(TickMarksColor);
            grayPen = new Pen(GridLinesColor);
            grayPen.DashPattern = new float[] { 4, 2 };
            if (Mode == PlotAxisMode.LIN)
            {
                // Starts at the unit multiple nearest min and skips values below min. Stopping
                // 0.05 units short of max leaves out a tick at max itself, e.g. 0..100 with unit
                // 20 labels 0 through 80.
                for (newMin = unit * Math.Floor(min / unit + 0.5); newMin < max - 0.05 * unit; newMin += unit)
                {
                    if (newMin >= min)
                    {
                        // Rounds to the nearest pixel row through the mapping set by updateScale.
                        yPixel = (int)(gain * (newMin + trans) + .5);

                        if (GridLinesVisible && Active)
                            g.DrawLine(grayPen, PC.ChartArea.X, yPixel, PC.ChartArea.Right, yPixel);

                        if (TickMarksVisible)
                            g.DrawLine(blackPen, PC.ChartArea.X - offset, yPixel, PC.ChartArea.X - offset - 5, yPixel);

                        if (TickMarkLabelsVisible)
                            g.DrawString(getLabel(newMin,unit), f, blackBrush,
                                PC.ChartArea.X - offset - 10, (float)yPixel, stringFormat);
                    }
                }
            }
            else
            {
                // Encodes a grid value with leading digit d in decade e as e + d / 10, e.g. min 3
                // gives 0.3 and max 500 gives 2.5. Stepping by 0.1 then walks 4, 5, … 9, 10, 20,
                // and so on.
                double minLog = Math.Floor(Math.Log10(min));
                minLog += Math.Ceiling(min / Math.Pow(10, minLog)) / 10;
                double maxLog = Math.Floor(Math.Log10(max));
                maxLog += Math.Ceiling(max / Math.Pow(10, maxLog)) / 10;
                // A whole number would mean digit 0, so it is moved on to digit 1 of the next
                // decade, e.g. min 9.5 gives 0 + 10 / 10 = 1.0, which becomes 1.1, meaning 10.
                if (Math.Abs(Math.Floor(minLog + 0.5) - minLog) < 0.05)
                    minLog += 0.1;

                // first minor grids
                if (minLog - Math.Floor(minLog) < 0.15)
                {
                    // Decodes back to log10 of the value: 1.1 gives 1 + log10(0.1) + 1 = 1, i.e.
                    // 10. For the starting value, only a power of ten gets a tick and label, and
                    // it never gets a grid line.
                    newMin = Math.Floor(minLog) + Math.Log10(minLog - Math.Floor(minLog)) + 1;
                    yPixel = (int)(gain * (newMin + trans) + .5);
                    if (TickMarksVisible)
                        g.DrawLine(blackPen, PC.ChartArea.X - offset, yPixel, PC.ChartArea.X - offset - 5, yPixel);
                    if (TickMarkLabelsVisible)
                        g.DrawString(getLabel(minLog), f, blackBrush,
                            PC.ChartArea.X - offset - 10, (float)yPixel, stringFormat);
                }
                minLog += 0.1;
                if (Math.Abs(Math.Floor(minLog + 0.5) - minLog) < 0.05)
                    minLog += 0.1;

                // and next full lines and remaining minor grids
                while (minLog < maxLog - 0.05)
                {
                    // Every later value gets a grid line, and only powers of ten (digit 1) get
                    // ticks and labels. E.g. 3..500 draws lines from 4 to 400 with labels at 10
                    // and 100; 500 is excluded by the 0.05 margin.
                    newMin = Math.Floor(minLog) + Math.Log10(minLog - Math.Floor(minLog)) + 1;
                    yPixel = (int)(gain * (newMin + trans) + .5);
                    if (GridLinesVisible && Active)
                        g.DrawLine(grayPen, PC.ChartArea.X, yPixel, PC.ChartArea.Right, yPixel);
                    if (minLog - Math.Floor(minLog) < 0.15)
                    {
                        if (TickMarksVisible)
                            g.DrawLine(blackPen, PC.ChartArea.X - offset, yPixel, PC.ChartArea.X - offset - 5, yPixel);
                        if (TickMarkLabelsVisible)
                            g.DrawString(getLabel(minLog), f, blackBrush,
                                PC.ChartArea.X - offset - 10, (float)yPixel, stringFormat);
                    }
                    minLog += 0.1;
                    if (Math.Abs(Math.Floor(minLog + 0.5) - minLog) < 0.05)
                        minLog += 0.1;

                }

            }
            blackPen.Dispose();
            grayPen.Dispose();
            f.Dispose();
            blackBrush.Dispose();
            stringFormat.Dispose();
        }

        /// <summary>
        /// Draws the axis line offset pixels left of the chart area, from 5 pixels below it up to
        /// its top, capped by an arrow head 8 pixels wide and 8 tall.
        /// </summary>
        protected override void drawAxisLine(Graphics g, int offset)
        {
            Pen blackPen;
            SolidBrush blackBrush;
            Point[] p = new Point[3];

            Font f = new Font(PC.Font.FontFamily, PC.Font.Size);
            blackPen = new Pen(AxisLineColor);
            blackBrush = new SolidBrush(AxisLineColor);

            g.DrawLine(blackPen, PC.ChartArea.X - offset, PC.ChartArea.Bottom + 5, PC.ChartArea.X - offset, PC.ChartArea.Top);// y axis line

            // arrow head
            p[0].X = PC.ChartArea.X - 4 - offset;
            p[0].Y = PC.ChartArea.Top + 8;
            p[1].X = PC.ChartArea.X - offset;
            p[1].Y = PC.ChartArea.Top;
            p[2].X = PC.ChartArea.X + 4 - offset;
            p[2].Y = PC.ChartArea.Top + 8;
            g.FillPolygon(blackBrush, p);

            // caption
            if (PC.AxisY.Count > 1)
            {
                StringFormat stringFormat = new StringFormat();
                SizeF size = g.MeasureString(Name, f);
                stringFormat.LineAlignment = StringAlignment.Near;
                stringFormat.Alignment = StringAlignment.Near;
                p[0].X = PC.ChartArea.X - offset - (int)size.Width - 7;
                p[0].Y = PC.ChartArea.Top - (int)(0.5 * size.Height);
                if (Active)
                {
                    g.DrawImage(LabelBox, p[0].X - 1, p[0].Y - 1);
                    blackBrush.Color = Color.FromArgb(255 - AxisLineColor.R,
                        255 - AxisLineColor.G, 255 - AxisLineColor.B);
                }
                g.DrawString(Name, f, blackBrush, p[0], stringFormat);
                stringFormat.Dispose();
            }
            blackPen.Dispose();
            blackBrush.Dispose();
            f.Dispose();

        }


        /// <summary>
        /// Only the active axis draws its title: bold, rotated to read bottom to top, and centred
        /// at x = 10 halfway down the chart. The saved transform is restored afterwards, so later
        /// drawing is not rotated.
        /// </summary>
        protected override void drawAxisTitle(Graphics g)
        {
            if (AxisTitleVisible && Active)
            {

                Font f;
                Brush Brush;
                StringFormat stringFormat = new StringFormat();
                PointF p;

                f = new Font(PC.Font.FontFamily, PC.Font.Size, System.Drawing.FontStyle.Bold);
                Brush = new SolidBrush(AxisTitleColor);
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Center;
                p = new PointF(10, PC.ChartArea.Y + PC.ChartArea.Height / 2);
                System.Drawing.Drawing2D.Matrix state = g.Transform;
                g.TranslateTransform(p.X, p.Y);
                g.RotateTransform(-90);
                g.DrawString(AxisTitleText, f, Brush, 0, 0, stringFormat);
                g.Transform = state;

                // cleanup
                Brush.Dispose();
                f.Dispose();
                stringFormat.Dispose();
            }
        }
    }
}
