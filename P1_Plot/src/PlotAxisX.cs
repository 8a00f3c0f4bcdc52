/*
 * Maps a horizontal range of data values onto the pixel width of the control's chart area and
 * draws that axis with its line, arrowhead, title, tick marks, labels and dashed grid lines; the
 * values are plain numbers or DateTime tick counts stored as doubles. updateScale turns min and
 * max into gain and trans so that a value v lands at pixel gain * (v + trans), with v taken as
 * log10 of the value in logarithmic mode. updateLinGridSpacing picks the step between grid lines:
 * a round number kept in unit, or one TimeUnit step kept in dtUnit. The autoscaling, rounding,
 * tick and label code all read that step back, so it must run before them. scroll, zoom, move and
 * both scale overloads change min and max and then call PC.propagateScaleX, except when
 * autoscaling finds no data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace P1_Plot
{
    /// <summary>
    /// Defines an x-axis for the data.
    /// </summary>
    public class PlotAxisX : PlotAxis
    {
        /// <summary>
        /// Tick step of a date-time scale. It is written only by updateLinGridSpacing and read by
        /// getLabel, getTickMarks and roundMinMax. Until the first computation it holds the enum's
        /// default value, Sec1.
        /// </summary>
        private TimeUnit dtUnit;

        /// <summary>
        /// GridDensity is the target pixel distance between grid lines: the chart width divided by
        /// it, rounded up, gives the number of divisions that updateLinGridSpacing aims for.
        /// </summary>
        internal PlotAxisX(PlotControl PC, string Name)
            : base(PC, Name)
        {
            GridDensity = 80;
            Direction = PlotAxisDirections.Horizontal;
        }

        /// <summary>
        /// Derives the linear or logarithmic pixel mapping from the current min, max and chart
        /// area. max must exceed min, and in logarithmic mode both must be positive, for gain to be
        /// finite and positive.
        /// </summary>
        internal override void updateScale()
        {
            if (Mode == PlotAxisMode.LIN)
            {
                // Pixels per data unit. Example: width 400, min 0, max 100 gives gain 4.
                gain = PC.ChartArea.Width / (max - min);
                // Chosen so that gain * (min + trans) equals ChartArea.X. With ChartArea.X = 50
                // and gain 4, trans = 12.5 - 0, so value 25 lands at 4 * 37.5 = 150, which is 100
                // px right of the left edge.
                trans = PC.ChartArea.X / gain - min;
                // Only the linear branch recomputes the grid step. The logarithmic branch leaves
                // unit and dtUnit as they were.
                updateLinGridSpacing();
            }
            else
            {
                // Pixels per decade. Example: width 400, min 1, max 1000 spans 3 decades, so gain
                // is about 133.3 px per factor of ten.
                gain = PC.ChartArea.Width / Math.Log10(max / min);
                // Same idea as the linear trans but in log10 space, so gain * (log10(v) + trans)
                // is ChartArea.X when v equals min.
                trans = PC.ChartArea.X / gain - Math.Log10(min);
            }
        }


        /// <summary>
        /// Chooses the grid step for a linear axis so that roughly one line falls every GridDensity
        /// pixels. The span is rounded to a readable step: 1, 2 or 5 times a power of ten for
        /// numbers, or a calendar-friendly TimeUnit for date-time values.
        /// </summary>
        private void updateLinGridSpacing()
        {
            // Example: a 400 px chart with GridDensity 80 gives 5 divisions, and 410 px gives 6
            // because of the ceiling.
            double divisions = Math.Ceiling((double)PC.ChartArea.Width / (double)GridDensity);
            if (DateTimeScale)
            {
                // The span per division in DateTime ticks of 100 ns. Example: a one-hour range is
                // 36,000,000,000 ticks; split over 5 divisions that is 12 minutes.
                TimeSpan dt = new TimeSpan((long)((max - min) / divisions));
                // Takes the first step on the ladder that is at least the raw span per division,
                // so grid lines never come closer than intended. The 12-minute example above skips
                // Min5 and selects Min15; anything above 1825 days falls through to Year10.
                if (dt <= new TimeSpan(0, 0, 0, 1))
                    dtUnit = TimeUnit.Sec1;
                else if (dt <= new TimeSpan(0, 0, 0, 2))
                    dtUnit = TimeUnit.Sec2;
                else if (dt <= new TimeSpan(0, 0, 0, 5))
                    dtUnit = TimeUnit.Sec5;
                else if (dt <= new TimeSpan(0, 0, 0, 15))
                    dtUnit = TimeUnit.Sec15;
                else if (dt <= new TimeSpan(0, 0, 0, 30))
                    dtUnit = TimeUnit.Sec30;
                else if (dt <= new TimeSpan(0, 0, 1, 0))
                    dtUnit = TimeUnit.Min1;
                else if (dt <= new TimeSpan(0, 0, 2, 0))
                    dtUnit = TimeUnit.Min2;
                else if (dt <= new TimeSpan(0, 0, 5, 0))
                    dtUnit = TimeUnit.Min5;
                else if (dt <= new TimeSpan(0, 0, 15, 0))
                    dtUnit = TimeUnit.Min15;
                else if (dt <= new TimeSpan(0, 0, 30, 0))
                    dtUnit = TimeUnit.Min30;
                else if (dt <= new TimeSpan(0, 1, 0, 0))
                    dtUnit = TimeUnit.Hour1;
                else if (dt <= new TimeSpan(0, 2, 0, 0))
                    dtUnit = TimeUnit.Hour2;
                else if (dt <= new TimeSpan(0, 6, 0, 0))
                    dtUnit = TimeUnit.Hour6;
                else if (dt <= new TimeSpan(0, 12, 0, 0))
                    dtUnit = TimeUnit.Hour12;
                else if (dt <= new TimeSpan(1, 0, 0, 0))
                    dtUnit = TimeUnit.Day1;
                else if (dt <= new TimeSpan(2, 0, 0, 0))
                    dtUnit = TimeUnit.Day2;
                else if (dt <= new TimeSpan(7, 0, 0, 0))
                    dtUnit = TimeUnit.Day7;
                else if (dt <= new TimeSpan(14, 0, 0, 0))
                    dtUnit = TimeUnit.Day14;
                else if (dt <= new TimeSpan(30, 0, 0, 0))
                    dtUnit = TimeUnit.Month1;
                else if (dt <= new TimeSpan(90, 0, 0, 0))
                    dtUnit = TimeUnit.Month3;
                else if (dt <= new TimeSpan(183, 0, 0, 0))
                    dtUnit = TimeUnit.Month6;
                else if (dt <= new TimeSpan(365, 0, 0, 0))
                    dtUnit = TimeUnit.Year1;
                else if (dt <= new TimeSpan(700, 0, 0, 0))
                    dtUnit = TimeUnit.Year2;
                else if (dt <= new TimeSpan(1825, 0, 0, 0))
                    dtUnit = TimeUnit.Year5;
                else
                    dtUnit = TimeUnit.Year10;
            }
            else
            {
                // Largest power of ten not above the raw step. Example: a range of 0 to 100 over 5
                // divisions gives a raw step of 20, so unit starts at 10.
                unit = Math.Pow(10.0, Math.Floor(Math.Log10((max - min) / divisions)));
                // The raw step expressed in multiples of that power of ten, always in the range 1
                // to just under 10 (here 20 / 10 = 2).
                double raster = (max - min) / divisions / unit;
                // Rounds raster to the nearest of 1, 2, 5 or 10 using the midpoints 1.25, 3.75 and
                // 7.5. Raster 2 gives unit 20, a raw step of 0.4 (raster 4) gives 0.5, 8 gives 10,
                // and 1.1 keeps 1.
                if (raster > 7.5)
                {
                    unit = 10.0 * unit;
                }
                else if (raster > 3.75)
                {
                    unit = 5.0 * unit;
                }
                else if (raster > 1.25)
                {
                    unit = 2.0 * unit;
                }
            }
        }

        /// <summary>
        /// Shifts the visible range by factor times its own width. gain comes from the last
        /// updateScale, so the shift is measured against the range that was displayed then.
        /// </summary>
        internal override void scroll(double factor)
        {
            base.scroll(factor);
            // In linear mode ChartArea.Width / gain equals max - min. Example: range 0 to 100 with
            // factor 0.25 gives d = 25 and the new range 25 to 125; a negative factor shifts left.
            double d = factor * PC.ChartArea.Width / gain;
            
            if (Mode == PlotAxisMode.LIN)
            {
                min = min + d;
                max = max + d;
            }
            else
            {
                // In logarithmic mode d is a number of decades, so both ends are multiplied by the
                // same power of ten. Example: 1 to 1000 with factor 1/3 gives d = 1 and the new
                // range 10 to 10000.
                min = min * Math.Pow(10.0, d);
                max = max * Math.Pow(10.0, d);
            }
            
            // Every range change ends here so the control can pass the new horizontal scale on.
            PC.propagateScaleX();
        }

        /// <summary>
        /// Narrows the range symmetrically about its centre when factor is below 1 and widens it
        /// when factor is above 1; factor 1 leaves it unchanged.
        /// </summary>
        internal override void zoom(double factor)
        {
            base.zoom(factor);
            // Half of the visible span times (1 - factor). Example: 0 to 100 with factor 0.5 gives
            // d = 25, so the range becomes 25 to 75; factor 2 gives d = -50 and the range -50 to
            // 150.
            double d = 0.5 * PC.ChartArea.Width / gain * (1.0 - factor);

            if (Mode == PlotAxisMode.LIN)
            {
                min = min + d;
                max = max - d;
            }
            else
            {
                // In logarithmic mode d is in decades. Example: 1 to 10000 (4 decades) with factor
                // 0.5 gives d = 1 and the range 10 to 1000.
                min = min * Math.Pow(10.0, d);
                max = max / Math.Pow(10.0, d);
            }

            PC.propagateScaleX();
        }

        internal override void move(int p)
        {
            base.move(p);
            PC.propagateScaleX();
        }

        /// <summary>
        /// Sets an explicit range through the base class, then propagates it like every other
        /// change.
        /// </summary>
        internal override void scale(double min, double max)
        {
            base.scale(min, max);
            PC.propagateScaleX();
        }

        /// <summary>
        /// Autoscales to the visible data of the traces drawn against this axis, then rounds the
        /// ends outward to grid boundaries. FullRange is passed on to each trace's getMinMax.
        /// </summary>
        internal override void scale(bool FullRange)
        {
            int totalDataPoints = 0;
            List<PlotTrace> assignedPlots = new List<PlotTrace>();
            double curMin, curMax;

            // Only traces whose horizontal axis is this instance are considered, whether or not
            // they are visible.
            foreach (PlotTrace p in PC.Traces)
            {
                if (p.Axis(PlotAxisDirections.Horizontal) == this)
                {
                    assignedPlots.Add(p);
                }
            }

            // With no assigned traces nothing changes and nothing is propagated.
            if (assignedPlots.Count != 0)
            {
                for (int i = 0; i < assignedPlots.Count; i++)
                {
                    // Hidden traces contribute no points, so an axis whose traces are all hidden
                    // is also left untouched by the early return below.
                    totalDataPoints += assignedPlots[i].Visible ? assignedPlots[i].DataPoints.Count : 0;
                }
                if (totalDataPoints == 0) // Keine Datenpunkte vorhanden
                    return;
                double rangeMin = Double.PositiveInfinity;
                double rangeMax = Double.NegativeInfinity;
                // The current range goes to Scales only once it is known that a new range will be
                // computed, so an empty autoscale leaves Scales as it was.
                Scales.pushScale(min, max);
                for (int i = 0; i < assignedPlots.Count; i++)
                {
                    if (assignedPlots[i].Visible)
                    {
                        // The union of the visible traces' extents is accumulated in rangeMin and
                        // rangeMax.
                        assignedPlots[i].getMinMax(FullRange, PlotAxisDirections.Horizontal, out curMin, out curMax);
                        if (curMin < rangeMin) rangeMin = curMin;
                        if (curMax > rangeMax) rangeMax = curMax;
                    }
                }
                // If no trace reported finite bounds, min and max keep their old values, but the
                // rounding below still runs on them.
                if (rangeMin < Double.PositiveInfinity && rangeMax > Double.NegativeInfinity)
                {
                    min = rangeMin;
                    // A single distinct x value would make max - min zero and gain infinite, so
                    // the range is widened. Example: all points at 5 give 5 to 6 in linear mode
                    // and 5 to 5.5 in logarithmic mode.
                    if (rangeMin < rangeMax)
                        max = rangeMax;
                    else
                        max = Mode == PlotAxisMode.LIN ? rangeMin + 1.0 : rangeMin * 1.1;
                }
                if (Mode == PlotAxisMode.LIN)
                {
                    // The step has to come from the new range before rounding, because both
                    // roundMinMax (through dtUnit) and the numeric rounding (through unit) read
                    // it.
                    updateLinGridSpacing();
                    if (DateTimeScale)
                        roundMinMax();
                    else
                    {
                        // Snaps the ends outward to multiples of unit. Example: data from 3 to 97
                        // on a 400 px chart gives unit 20, so the range becomes 0 to 100.
                        min = unit * Math.Floor(min / unit);
                        max = unit * Math.Ceiling(max / unit);
                    }

                }
                else
                {
                    // Rounds each end to its leading digit: down for min and up for max. Example:
                    // min 0.034 uses exp 0.01 and becomes 0.03, and max 870 uses exp 100 and
                    // becomes 900. Both values must be positive for Math.Log10 to give a finite
                    // result.
                    double exp = Math.Pow(10.0, Math.Floor(Math.Log10(min)));
                    min = exp * Math.Floor(min / exp);
                    exp = Math.Pow(10.0, Math.Floor(Math.Log10(max)));
                    max = exp * Math.Ceiling(max / exp);
                    // Logarithmic mode sets unit to a fixed 0.1, matching the tenth-of-a-decade
                    // steps that drawGrid walks in that mode.
                    unit = 0.1;
                }
                PC.propagateScaleX();
            }
        }
        
        /// <summary>
        /// Draws the grid lines, tick marks and labels for the current mode. offset moves tick
        /// marks and labels down by that many pixels below the chart area's bottom edge. Grid lines
        /// always span the full chart height and are drawn only when the axis is also Active.
        /// </summary>
        internal override void drawGrid(Graphics g, int offset)
        {
            Pen plPen, plGrid;
            // These GDI+ objects are created on every call and disposed at the end of the method.
            Font plFont = new Font(PC.Font.FontFamily, PC.Font.Size);
            Brush plBrush = new SolidBrush(TickMarksColor);
            StringFormat plSF = new StringFormat();
            plSF.Alignment = StringAlignment.Center;
            plPen = new Pen(TickMarksColor);
            plGrid = new Pen(GridLinesColor);
            // Dashed pattern: 4 units drawn, 2 units gap, in multiples of the pen width.
            plGrid.DashPattern = new float[] { 4, 2 };
            double xVal;
            int xCoord;
            double[] xCoordA;
            int i;
            double minExp, maxExp;
            if (Mode == PlotAxisMode.LIN)
            {
                if (DateTimeScale)
                {
                    // Date-time ticks are not evenly spaced in ticks (months and years vary in
                    // length), so their positions come from calendar arithmetic in getTickMarks
                    // rather than from unit.
                    getTickMarks(out xCoordA);
                    for (i = 0; i < xCoordA.Length; i++)
                    {
                        // The same mapping as updateScale; adding 0.5 before the int cast rounds
                        // positive pixel positions to the nearest pixel.
                        xCoord = (int)(gain * (xCoordA[i] + trans) + 0.5);
                        if (GridLinesVisible && Active)
                        {
                            g.DrawLine(plGrid, xCoord, PC.ChartArea.Bottom, xCoord, PC.ChartArea.Top);
                        }
                        if (TickMarksVisible)
                        {
                            // Tick marks are 5 px long and hang downward from the axis line at
                            // Bottom + offset.
                            g.DrawLine(plPen, xCoord, PC.ChartArea.Bottom + offset, xCoord, PC.ChartArea.Bottom + offset + 5);
                        }
                        if (TickMarkLabelsVisible)
                        {
                            // The label is centred horizontally on the tick, 10 px below the axis
                            // line. The date-time branch of getLabel ignores the resolution
                            // argument.
                            g.DrawString(getLabel(xCoordA[i], 0.0), plFont, plBrush, xCoord, PC.ChartArea.Bottom + offset + 10, plSF);
                        }
                    }
                }
                else
                {
                    // Starts at the multiple of unit nearest to min, which can lie just below min.
                    // That case is skipped inside the loop.
                    xVal = unit * Math.Floor(min / unit + 0.5);

                    // The 5% tolerance absorbs floating-point drift from repeated additions. It
                    // also means a grid line that falls exactly on max is not drawn. Example: 0 to
                    // 100 with unit 20 draws 0, 20, 40, 60 and 80.
                    while (xVal < max - (unit * 0.05))
                    {
                        // Skips a start value that rounded below min. Example: min 3 and unit 20
                        // start at 0, so the first drawn line is 20.
                        if (xVal < min)
                        {
                            xVal += unit;
                            continue;
                        }
                        else
                        {
                            xCoord = (int)(gain * (xVal + trans) + 0.5);
                            if (GridLinesVisible && Active)
                            {
                                g.DrawLine(plGrid, xCoord, PC.ChartArea.Bottom, xCoord, PC.ChartArea.Top);
                            }
                            if (TickMarksVisible)
                            {
                                g.DrawLine(plPen, xCoord, PC.ChartArea.Bottom + offset, xCoord, PC.ChartArea.Bottom + offset + 5);
                            }
                            if (TickMarkLabelsVisible)
                            {
                                g.DrawString(getLabel(xVal, unit), plFont, plBrush, xCoord, PC.ChartArea.Bottom + offset + 10, plSF);
                            }
                        }
                        xVal += unit;
                    }
                }
            }
            else
            {
                // In logarithmic mode a position is coded as decade + digit / 10, so 3 * 10^-2 is
                // coded as -2 + 0.3 = -1.7. The screen position is then floor + log10(fraction) +
                // 1, that is decade + log10(digit).
                minExp = Math.Floor(Math.Log10(min)); 
                // The leading digit of min is rounded up. Example: min 0.03 gives floor -2, digit
                // 3 and code -1.7; min 95 gives digit 10 and code 2.0.
                minExp = minExp + Math.Ceiling(min / Math.Pow(10.0, minExp)) / 10.0;
                maxExp = Math.Floor(Math.Log10(max));
                maxExp = maxExp + Math.Ceiling(max / Math.Pow(10.0, maxExp)) / 10.0;
                // A code near a whole number means digit 0 or 10, which has no valid
                // log10(fraction). It is moved on by 0.1 to digit 1 of that decade, so code 2.0
                // becomes 2.1, which stands for 100.
                if (Math.Abs(Math.Floor(minExp + 0.5) - minExp) < 0.05) minExp += 0.1;
                // The starting position gets a tick and label only if it is a power of ten (digit
                // 1). It never gets a grid line.
                if (minExp - Math.Floor(minExp) < 0.15)
                {
                    // Example: code -1.7 gives -2 + log10(0.3) + 1 = log10(0.03), which maps
                    // through trans to the left edge when min is 0.03.
                    xVal = Math.Floor(minExp) + Math.Log10(minExp - Math.Floor(minExp)) + 1; 
                    xCoord = (int)(gain * (xVal + trans) + 0.5);
                    if (TickMarksVisible)
                    {
                        g.DrawLine(plPen, xCoord, PC.ChartArea.Bottom + offset, xCoord, PC.ChartArea.Bottom + offset + 5);
                    }
                    if (TickMarkLabelsVisible)
                    {
                        g.DrawString(getLabel(minExp), plFont, plBrush, xCoord, PC.ChartArea.Bottom + offset + 10, plSF);
                    }
                }
                // Moves one digit on; landing on a whole number skips to digit 1 of the next
                // decade, so 9 * 10^k is followed by 10^(k+1).
                minExp += 0.1;
                if (Math.Abs(Math.Floor(minExp + 0.5) - minExp) < 0.05) minExp += 0.1;
                // Stops short of max's code within a 0.05 tolerance. Example: max 900 has code
                // 2.9, so the last line drawn is at 800 (code 2.8).
                while (minExp < maxExp - 0.05)
                {
                    xVal = Math.Floor(minExp) + Math.Log10(minExp - Math.Floor(minExp)) + 1; 
                    xCoord = (int)(gain * (xVal + trans) + 0.5);
                    // Every digit position from 2 * 10^k to 9 * 10^k and each power of ten gets a
                    // grid line. Only powers of ten get tick marks and labels below.
                    if (GridLinesVisible && Active)
                    {
                        g.DrawLine(plGrid, xCoord, PC.ChartArea.Bottom, xCoord, PC.ChartArea.Top);
                    }

                    if (minExp - Math.Floor(minExp) < 0.15)
                    {
                        if (TickMarksVisible)
                        {
                            g.DrawLine(plPen, xCoord, PC.ChartArea.Bottom + offset, xCoord, PC.ChartArea.Bottom + offset + 5);
                        }
                        if (TickMarkLabelsVisible)
                        {
                            g.DrawString(getLabel(minExp), plFont, plBrush, xCoord, PC.ChartArea.Bottom + offset + 10, plSF);
                        }
                    }

                    minExp += 0.1;
                    if (Math.Abs(Math.Floor(minExp + 0.5) - minExp) < 0.05) minExp += 0.1;
                }
            }
            // Releases the GDI+ objects created at the top of the method.
            plPen.Dispose();
            plGrid.Dispose();
            plFont.Dispose();
            plBrush.Dispose();
            plSF.Dispose();
        }

        /// <summary>
        /// Draws the axis line at Bottom + offset, from 5 px left of the chart area to its right
        /// edge, ending in a filled arrowhead.
        /// </summary>
        protected override void drawAxisLine(Graphics g, int offset)
        {
            Pen axPen;
            Brush axBrush;
            Point[] arrowPts = new Point[3];
            axPen = new Pen(AxisLineColor);
            axBrush = new SolidBrush(AxisLineColor);
            g.DrawLine(axPen, PC.ChartArea.X - 5, PC.ChartArea.Bottom + offset, PC.ChartArea.Right, PC.ChartArea.Bottom + offset);
            // The arrowhead is a triangle 8 px long and 8 px tall whose tip sits on the line's
            // right end.
            arrowPts[0].X = PC.ChartArea.Right - 8;
            arrowPts[0].Y = PC.ChartArea.Bottom - 4 + offset;
            arrowPts[1].X = PC.ChartArea.Right;
            arrowPts[1].Y = PC.ChartArea.Bottom + offset;
            arrowPts[2].X = PC.ChartArea.Right - 8;
            arrowPts[2].Y = PC.ChartArea.Bottom + 4 + offset;
            g.FillPolygon(axBrush, arrowPts);
            axPen.Dispose();
            axBrush.Dispose();
        }

        /// <summary>
        /// Draws the title in bold, centred under the chart area, only when it is visible and the
        /// axis is Active.
        /// </summary>
        protected override void drawAxisTitle(Graphics g)
        {
            if (AxisTitleVisible && Active)
            {
                Font plFont =  new Font(PC.Font.FontFamily, PC.Font.Size, FontStyle.Bold);
                Brush plBrush =  new SolidBrush(AxisTitleColor);
                StringFormat plSF = new StringFormat();
                plSF.LineAlignment = StringAlignment.Center;
                plSF.Alignment = StringAlignment.Center;
                // The text is centred horizontally on the chart area's middle and vertically 10 px
                // above the control's bottom edge.
                g.DrawString(AxisTitleText, plFont, plBrush, PC.ChartArea.X + PC.ChartArea.Width / 2, PC.Height - 10, plSF);
                plFont.Dispose();
                plBrush.Dispose();
                plSF.Dispose();
            }
        }


        /// <summary>
        /// Formats a tick value. Date-time scales pick a format from dtUnit, showing finer time
        /// fields for smaller steps: seconds up to 2 minutes, minutes up to 12 hours, day and month
        /// up to 14 days, then dates, then years only. Other scales use the base class formatting.
        /// </summary>
        protected override string getLabel(double val, double res)
        {
         
            if (DateTimeScale)
            {
                string label = "";
                // In these custom formats ':' is replaced by the culture's time separator, '.' and
                // the space are copied literally, and MMM is the current culture's abbreviated
                // month name.
                switch (dtUnit)
                {
                    // Sek
                    case TimeUnit.Sec1: // 1sek
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Sec2: // 2sek
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Sec5: // 5sek
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Sec15: // 15sek
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Sec30: // 30sek
                        label = "HH:mm:ss";
                        break;
                        
                    // Min
                    case TimeUnit.Min1: // 1min
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Min2: // 2min
                        label = "HH:mm:ss";
                        break;
                    case TimeUnit.Min5: // 5min
                        label = "HH:mm";
                        break;
                    case TimeUnit.Min15: // 15min
                        label = "HH:mm";
                        break;
                    case TimeUnit.Min30: // 30min
                        label = "HH:mm";
                        break;
                       
                    // Hour
                    case TimeUnit.Hour1: // 1hour
                        label = "HH:mm";
                        break;
                    case TimeUnit.Hour2: // 2hour
                        label = "HH:mm";
                        break;
                    case TimeUnit.Hour6: // 6hour
                        label = "HH:mm";
                        break;
                    case TimeUnit.Hour12: // 12hour
                        label = "HH:mm";
                        break;

                    // Day
                    case TimeUnit.Day1: // 1day
                        label = "dd.MMM HH:mm";
                        break;
                    case TimeUnit.Day2: // 2day
                        label = "dd.MMM HH:mm";
                        break;
                    case TimeUnit.Day7: // 7day
                        label = "dd.MMM HH:mm";
                        break;
                    case TimeUnit.Day14: // 14day
                        label = "dd.MMM HH:mm";
                        break;

                    // Month
                    case TimeUnit.Month1: // 1month
                        label = "dd.MMM.yy";
                        break;
                    case TimeUnit.Month3: // 3month
                        label = "dd.MMM.yy";
                        break;
                    case TimeUnit.Month6: // 6month
                        label = "dd.MMM.yy";
                        break;

                    // Year
                    case TimeUnit.Year1: // 1year
                        label = "MMM.yyyy";
                        break;
                    case TimeUnit.Year2: // 2year
                        label = "MMM.yyyy";
                        break;
                    case TimeUnit.Year5: // 5year
                        label = "yyyy";
                        break;
                    case TimeUnit.Year10: // 10year
                        label = "yyyy";
                        break;
                    default:
                        break;
                }
                // val is read as a DateTime tick count; the cast truncates any fraction, and a
                // value outside the DateTime range makes the constructor throw
                // ArgumentOutOfRangeException.
                DateTime dt = new DateTime((long)val);
                return dt.ToString(label);
            }
            else
            {
                // Numeric labels are delegated together with the grid resolution.
                return base.getLabel(val,res);
            }
        }

        /// <summary>
        /// Builds the DateTime tick values, in ticks, for the current dtUnit between min and max.
        /// Each case truncates min to its unit's field, jumps to the next step boundary strictly
        /// after it, then adds whole steps while the result is below max. When min already sits on
        /// a boundary, as roundMinMax leaves it for the same unit, the first tick therefore falls
        /// one step after min. The tick at max is also left out.
        /// </summary>
        private void getTickMarks(out double[] xCoord)
        {
            // Both ends must be valid DateTime tick counts, or the DateTime constructor throws.
            DateTime dtMin = new DateTime((long)min);
            Int64 dtTmax = (new DateTime((long)max)).Ticks;
            DateTime dt;

            List<double> xList = new List<double>();
            xList.Clear();

            int offset = 0;
            DayOfWeek dayweek;


            switch (dtUnit)
            {
                // Sek
                case TimeUnit.Sec1: // 1sek
                    // Truncating to whole seconds drops the fraction of a second so that later
                    // steps land on exact second boundaries.
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    // Any value % 1 is 0, so the one-unit cases always step exactly one unit past
                    // the truncated min.
                    offset = 1 - (dtMin.Second % 1);
                    dt = dt.AddSeconds(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddSeconds(1);
                    }
                    break;
                case TimeUnit.Sec2: // 2sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    // Boundaries are even seconds within the minute. Example: a truncated min at
                    // 10:00:07 has 7 % 2 = 1, so the first tick is at 10:00:08.
                    offset = 2 - (dtMin.Second % 2);
                    dt = dt.AddSeconds(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddSeconds(2);
                    }
                    break;
                case TimeUnit.Sec5: // 5sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    // Example: a truncated min at 10:00:07 has 7 % 5 = 2, so the offset is 3 and
                    // the first tick is 10:00:10. At exactly 10:00:05 the offset is 5, which also
                    // gives 10:00:10.
                    offset = 5 - (dtMin.Second % 5);
                    dt = dt.AddSeconds(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddSeconds(5);
                    }
                    break;
                case TimeUnit.Sec15: // 15sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    offset = 15 - (dtMin.Second % 15);
                    dt = dt.AddSeconds(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddSeconds(15);
                    }
                    break;
                case TimeUnit.Sec30: // 30sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    offset = 30 - (dtMin.Second % 30);
                    dt = dt.AddSeconds(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddSeconds(30);
                    }
                    break;

                // Min
                case TimeUnit.Min1: // 1min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    // offset is still 0 here, so adding it changes nothing and the minute cases
                    // behave like the second cases.
                    offset = offset + 1 - (dtMin.Minute % 1);
                    dt = dt.AddMinutes(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMinutes(1);
                    }
                    break;
                case TimeUnit.Min2: // 2min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    offset = offset + 2 - (dtMin.Minute % 2);
                    dt = dt.AddMinutes(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMinutes(2);
                    }
                    break;
                case TimeUnit.Min5: // 5min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    offset = offset + 5 - (dtMin.Minute % 5);
                    dt = dt.AddMinutes(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMinutes(5);
                    }
                    break;
                case TimeUnit.Min15: // 15min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    offset = offset + 15 - (dtMin.Minute % 15);
                    dt = dt.AddMinutes(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMinutes(15);
                    }
                    break;
                case TimeUnit.Min30: // 30min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    offset = offset + 30 - (dtMin.Minute % 30);
                    dt = dt.AddMinutes(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMinutes(30);
                    }
                    break;

                // Hour
                case TimeUnit.Hour1: // 1hour
                    // Hour cases truncate to the whole hour. Boundaries are hours of the day
                    // divisible by the step.
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    offset = 1 - (dtMin.Hour % 1);
                    dt = dt.AddHours(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddHours(1);
                    }
                    break;
                case TimeUnit.Hour2: // 2hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    offset = 2 - (dtMin.Hour % 2);
                    dt = dt.AddHours(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddHours(2);
                    }
                    break;
                case TimeUnit.Hour6: // 6hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    // Boundaries are 00, 06, 12 and 18 o'clock. Example: min at 08:40 truncates to
                    // 08:00, 8 % 6 = 2, so the offset is 4 and the first tick is 12:00.
                    offset = 6 - (dtMin.Hour % 6);
                    dt = dt.AddHours(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddHours(6);
                    }
                    break;
                case TimeUnit.Hour12: // 12hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    offset = 12 - (dtMin.Hour % 12);
                    dt = dt.AddHours(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddHours(12);
                    }
                    break;

                // Day
                case TimeUnit.Day1: // 1day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // Ticks fall on midnights, starting with the midnight after min's day.
                    offset = offset + 1 - (dtMin.Day % 1);
                    dt = dt.AddDays(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddDays(1);
                    }
                    break;
                case TimeUnit.Day2: // 2day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // Boundaries use day-of-month parity. Example: min on day 7 gives offset 1 and
                    // a first tick on day 8; from there ticks advance by two whole days.
                    offset = offset + 2 - (dtMin.Day % 2);
                    dt = dt.AddDays(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddDays(2);
                    }
                    break;

                case TimeUnit.Day7: // 7day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // Starts at the first Monday strictly after min's date: Monday adds 7, Tuesday
                    // 6, down to Sunday 1. Example: a Wednesday min gives the Monday five days
                    // later.
                    dayweek = dtMin.DayOfWeek;
                    {
                        switch (dayweek)
                        {
                            case DayOfWeek.Monday:// Montag
                                offset = offset + 7;
                                break;
                            case DayOfWeek.Tuesday:// Dienstag
                                offset = offset + 6;
                                break;
                            case DayOfWeek.Wednesday:// Mittwoch 
                                offset = offset + 5;
                                break;
                            case DayOfWeek.Thursday:// Donnerstag  
                                offset = offset + 4;
                                break;
                            case DayOfWeek.Friday:// Freitag
                                offset = offset + 3;
                                break;
                            case DayOfWeek.Saturday:// Samstag
                                offset = offset + 2;
                                break;
                            case DayOfWeek.Sunday:// Sonntag
                                offset = offset + 1;
                                break;
                        }
                    }
                    // From that Monday, weekly ticks follow at midnight each Monday.
                    dt = dt.AddDays(offset);
                    
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddDays(7);
                    }
                    break;
                // Uses the same next-Monday start as Day7, then steps 14 days, so the two-week
                // cycle is anchored at min's following Monday rather than at a fixed calendar
                // week.
                case TimeUnit.Day14: // 14 day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    dayweek = dtMin.DayOfWeek;
                    {
                        switch (dayweek)
                        {
                            case DayOfWeek.Monday:// Montag
                                offset = offset + 7;
                                break;
                            case DayOfWeek.Tuesday:// Dienstag
                                offset = offset + 6;
                                break;
                            case DayOfWeek.Wednesday:// Mittwoch 
                                offset = offset + 5;
                                break;
                            case DayOfWeek.Thursday:// Donnerstag  
                                offset = offset + 4;
                                break;
                            case DayOfWeek.Friday:// Freitag
                                offset = offset + 3;
                                break;
                            case DayOfWeek.Saturday:// Samstag
                                offset = offset + 2;
                                break;
                            case DayOfWeek.Sunday:// Sonntag
                                offset = offset + 1;
                                break;
                        }
                    }
                    dt = dt.AddDays(offset);

                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddDays(14);
                    }
                    break;

                // Month
                case TimeUnit.Month1: // 1monat
                    // Month cases work from the 1st of min's month. Boundaries are months whose
                    // zero-based index (Month - 1) is divisible by the step.
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    offset = 1 - ((dtMin.Month - 1) % 1);
                    dt = dt.AddMonths(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMonths(1);
                    }
                    break;
                case TimeUnit.Month3: // 3monat
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    // Quarter boundaries fall on January, April, July and October. Example: min in
                    // May has (5 - 1) % 3 = 1, so the offset is 2 and the first tick is 1 July.
                    offset = 3 - ((dtMin.Month - 1) % 3);
                    dt = dt.AddMonths(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMonths(3);
                    }
                    break;
                case TimeUnit.Month6: // 6monat
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    // Half-year boundaries fall on January and July; a min in any month from
                    // January to June gives 1 July as the first tick.
                    offset = 6 - ((dtMin.Month - 1) % 6);
                    dt = dt.AddMonths(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddMonths(6);
                    }
                    break;

                // Year
                case TimeUnit.Year1: // 1jahr
                    // Year cases work from 1 January of min's year. Boundaries are years divisible
                    // by the step.
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    offset = 1 - (dtMin.Year % 1);
                    dt = dt.AddYears(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddYears(1);
                    }
                    break;
                case TimeUnit.Year2: // 2jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    offset = 2 - (dtMin.Year % 2);
                    dt = dt.AddYears(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddYears(2);
                    }
                    break;
                case TimeUnit.Year5: // 5jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    // Example: a year ending in 3 has Year % 5 = 3, so the offset is 2 and the
                    // first tick is 1 January of the next year ending in 5.
                    offset = 5 - (dtMin.Year % 5);
                    dt = dt.AddYears(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddYears(5);
                    }
                    break;
                case TimeUnit.Year10: // 10jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    // Boundaries are years ending in 0; a min in a year ending in 0 still starts
                    // one full decade later.
                    offset = 10 - (dtMin.Year % 10);
                    dt = dt.AddYears(offset);
                    while (dt.Ticks < dtTmax)
                    {
                        xList.Add((double)dt.Ticks);
                        dt = dt.AddYears(10);
                    }
                    break;
                // A dtUnit without a case adds no ticks, so the caller receives an empty array and
                // draws nothing.
                default:
                    break;
            }
            // return value
            xCoord = xList.ToArray();
        }

        /// <summary>
        /// Widens min and max outward to the step boundaries of dtUnit, which updateLinGridSpacing
        /// must already have set from the range being rounded. min moves down to the boundary at or
        /// before it. max moves up to the boundary strictly after its truncated value, so a max
        /// already on a boundary still grows by one step.
        /// </summary>
        private void roundMinMax()
        {
            DateTime dtMin = new DateTime((long)min);
            DateTime dtTmax = new DateTime((long)max);
            DateTime dt;
            DayOfWeek dayweek;
            switch (dtUnit)
            {
                // Sek
                case TimeUnit.Sec1: // 1sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    // Dropping Second % step seconds from the truncated time gives the boundary at
                    // or before min.
                    min = dt.AddSeconds(-(dtMin.Second % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, dtTmax.Second);
                    // Adds step - (Second % step), which is always between 1 and the step, so max
                    // lands strictly after its truncated second.
                    max = dt.AddSeconds(1 - (dtTmax.Second % 1)).Ticks;
                    break;
                case TimeUnit.Sec2: // 2sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    min = dt.AddSeconds(-(dtMin.Second % 2)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, dtTmax.Second);
                    max = dt.AddSeconds(2 - (dtTmax.Second % 2)).Ticks;
                    break;
                case TimeUnit.Sec5: // 5sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    min = dt.AddSeconds(-(dtMin.Second % 5)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, dtTmax.Second);
                    max = dt.AddSeconds(5 - (dtTmax.Second % 5)).Ticks;
                    break;
                case TimeUnit.Sec15: // 15sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    min = dt.AddSeconds(-(dtMin.Second % 15)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, dtTmax.Second);
                    max = dt.AddSeconds(15 - (dtTmax.Second % 15)).Ticks;
                    break;
                case TimeUnit.Sec30: // 30sek
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, dtMin.Second);
                    min = dt.AddSeconds(-(dtMin.Second % 30)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, dtTmax.Second);
                    max = dt.AddSeconds(30 - (dtTmax.Second % 30)).Ticks;
                    break;

                // Min
                case TimeUnit.Min1: // 1min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    min = dt.AddMinutes(-(dtMin.Minute % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, 0);
                    max = dt.AddMinutes(1 - (dtTmax.Minute % 1)).Ticks;
                    break;
                case TimeUnit.Min2: // 2min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    min = dt.AddMinutes(-(dtMin.Minute % 2)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, 0);
                    max = dt.AddMinutes(2 - (dtTmax.Minute % 2)).Ticks;
                    break;
                case TimeUnit.Min5: // 5min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    min = dt.AddMinutes(-(dtMin.Minute % 5)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, 0);
                    max = dt.AddMinutes(5 - (dtTmax.Minute % 5)).Ticks;
                    break;
                case TimeUnit.Min15: // 15min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    // Example: min at 10:07:40 truncates to 10:07 and drops 7 % 15 = 7 minutes to
                    // 10:00; max at 10:30:00 gains 15 - 0 minutes to 10:45.
                    min = dt.AddMinutes(-(dtMin.Minute % 15)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, 0);
                    max = dt.AddMinutes(15 - (dtTmax.Minute % 15)).Ticks;
                    break;
                case TimeUnit.Min30: // 30min
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, dtMin.Minute, 0);
                    min = dt.AddMinutes(-(dtMin.Minute % 30)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, dtTmax.Minute, 0);
                    max = dt.AddMinutes(30 - (dtTmax.Minute % 30)).Ticks;
                    break;

                // Hour
                case TimeUnit.Hour1: // 1hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    min = dt.AddHours(-(dtMin.Hour % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, 0, 0);
                    max = dt.AddHours(1 - (dtTmax.Hour % 1)).Ticks;
                    break;
                case TimeUnit.Hour2: // 2hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    min = dt.AddHours(-(dtMin.Hour % 2)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, 0, 0);
                    max = dt.AddHours(2 - (dtTmax.Hour % 2)).Ticks;
                    break;
                case TimeUnit.Hour6: // 6hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    // Boundaries are 00, 06, 12 and 18 o'clock, the same ones getTickMarks steps
                    // along.
                    min = dt.AddHours(-(dtMin.Hour % 6)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, 0, 0);
                    max = dt.AddHours(6 - (dtTmax.Hour % 6)).Ticks;
                    break;
                case TimeUnit.Hour12: // 12hour
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, dtMin.Hour, 0, 0);
                    min = dt.AddHours(-(dtMin.Hour % 12)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, dtTmax.Hour, 0, 0);
                    max = dt.AddHours(12 - (dtTmax.Hour % 12)).Ticks;
                    break;

                // Day
                case TimeUnit.Day1: // 1day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // min becomes midnight at the start of its day and max becomes midnight at the
                    // start of the following day.
                    min = dt.AddDays(-(dtMin.Day % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, 0, 0, 0);
                    max = dt.AddDays(1 - (dtTmax.Day % 1)).Ticks;
                    break;
                case TimeUnit.Day2: // 2day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // Rounds by day-of-month parity. Example: min on day 7 drops to day 6; max on
                    // day 7 rises to day 8 and max on day 8 rises to day 10.
                    min = dt.AddDays(-(dtMin.Day % 2)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, 0, 0, 0);
                    max = dt.AddDays(2 - (dtTmax.Day % 2)).Ticks;
                    break;

                case TimeUnit.Day7: // 7day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    // Moves min back to the Monday on or before its date; a Monday keeps its own
                    // date.
                    dayweek = dtMin.DayOfWeek;
                    switch (dayweek)
                    {
                        case DayOfWeek.Monday:// Montag
                            min= dt.AddDays(0).Ticks;
                            break;
                        case DayOfWeek.Tuesday :// Dienstag
                            min = dt.AddDays(-1).Ticks;
                            break;
                        case DayOfWeek.Wednesday:// Mittwoch 
                            min = dt.AddDays(-2).Ticks;
                            break;
                        case DayOfWeek.Thursday:// Donnerstag  
                            min = dt.AddDays(-3).Ticks;
                            break;
                        case DayOfWeek.Friday:// Freitag
                            min = dt.AddDays(-4).Ticks;
                            break;
                        case DayOfWeek.Saturday:// Samstag
                            min = dt.AddDays(-5).Ticks;
                            break;
                        case DayOfWeek.Sunday:// Sonntag
                            min = dt.AddDays(-6).Ticks;
                            break;
                    }
                    
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, 0, 0, 0);
                    dayweek = dtTmax.DayOfWeek;
                    
                    // Moves max forward to the first Monday strictly after its date, so a Monday
                    // max gains a full week. Together with the min rounding the range becomes
                    // whole Monday-to-Monday weeks.
                    switch (dayweek)
                    {
                        case DayOfWeek.Monday :// Montag
                            max = dt.AddDays(7).Ticks;
                            break;
                        case DayOfWeek.Tuesday:// Dienstag
                            max = dt.AddDays(6).Ticks;
                            break;
                        case DayOfWeek.Wednesday:// Mittwoch         
                            max = dt.AddDays(5).Ticks;
                            break;
                        case DayOfWeek.Thursday:// Donnerstag  
                            max = dt.AddDays(4).Ticks;
                            break;
                        case DayOfWeek.Friday:// Freitag
                            max = dt.AddDays(3).Ticks;
                            break;
                        case DayOfWeek.Saturday:// Samstag
                            max = dt.AddDays(2).Ticks;
                            break;
                        case DayOfWeek.Sunday:// Sonntag
                            max = dt.AddDays(1).Ticks;
                            break;
                    }
                    break;

                // Rounds to week boundaries exactly like Day7, not to a 14-day cycle.
                case TimeUnit.Day14: // 14day
                    dt = new DateTime(dtMin.Year, dtMin.Month, dtMin.Day, 0, 0, 0);
                    dayweek = dtMin.DayOfWeek;
                    switch (dayweek)
                    {
                        case DayOfWeek.Monday:// Montag
                            min = dt.AddDays(0).Ticks;
                            break;
                        case DayOfWeek.Tuesday:// Dienstag
                            min = dt.AddDays(-1).Ticks;
                            break;
                        case DayOfWeek.Wednesday:// Mittwoch 
                            min = dt.AddDays(-2).Ticks;
                            break;
                        case DayOfWeek.Thursday:// Donnerstag  
                            min = dt.AddDays(-3).Ticks;
                            break;
                        case DayOfWeek.Friday:// Freitag
                            min = dt.AddDays(-4).Ticks;
                            break;
                        case DayOfWeek.Saturday:// Samstag
                            min = dt.AddDays(-5).Ticks;
                            break;
                        case DayOfWeek.Sunday:// Sonntag
                            min = dt.AddDays(-6).Ticks;
                            break;
                    }

                    dt = new DateTime(dtTmax.Year, dtTmax.Month, dtTmax.Day, 0, 0, 0);
                    dayweek = dtTmax.DayOfWeek;
                    switch (dayweek)
                    {
                        case DayOfWeek.Monday:// Montag
                            max = dt.AddDays(7).Ticks;
                            break;
                        case DayOfWeek.Tuesday:// Dienstag
                            max = dt.AddDays(6).Ticks;
                            break;
                        case DayOfWeek.Wednesday:// Mittwoch         
                            max = dt.AddDays(5).Ticks;
                            break;
                        case DayOfWeek.Thursday:// Donnerstag  
                            max = dt.AddDays(4).Ticks;
                            break;
                        case DayOfWeek.Friday:// Freitag
                            max = dt.AddDays(3).Ticks;
                            break;
                        case DayOfWeek.Saturday:// Samstag
                            max = dt.AddDays(2).Ticks;
                            break;
                        case DayOfWeek.Sunday:// Sonntag
                            max = dt.AddDays(1).Ticks;
                            break;
                    }
                    break;

                // Month
                case TimeUnit.Month1: // 1Monat
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    // Month rounding uses the same zero-based month index as getTickMarks; with a
                    // step of 1, min becomes the 1st of its month and max the 1st of the next
                    // month.
                    min = dt.AddMonths(-((dtMin.Month - 1) % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, 1, 0, 0, 0);
                    max = dt.AddMonths(1 - ((dtTmax.Month - 1) % 1)).Ticks;
                    break;
                case TimeUnit.Month3: // 3Monat
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    // Example: min in May goes back (5 - 1) % 3 = 1 month to 1 April; max in May
                    // goes forward 3 - 1 = 2 months to 1 July.
                    min = dt.AddMonths(-((dtMin.Month - 1) % 3)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, 1, 0, 0, 0);
                    max = dt.AddMonths(3 - ((dtTmax.Month - 1) % 3)).Ticks;
                    break;
                case TimeUnit.Month6: // 6Monat
                    dt = new DateTime(dtMin.Year, dtMin.Month, 1, 0, 0, 0);
                    min = dt.AddMonths(-((dtMin.Month - 1) % 6)).Ticks;
                    dt = new DateTime(dtTmax.Year, dtTmax.Month, 1, 0, 0, 0);
                    max = dt.AddMonths(6 - ((dtTmax.Month - 1) % 6)).Ticks;
                    break;

                // Year
                case TimeUnit.Year1: // 1Jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    min = dt.AddYears(-(dtMin.Year % 1)).Ticks;
                    dt = new DateTime(dtTmax.Year, 1, 1, 0, 0, 0);
                    // % binds tighter than -, so this is 1 - (Year % 1), the same form as the
                    // other cases.
                    max = dt.AddYears(1 - dtTmax.Year % 1).Ticks;
                    break;
                case TimeUnit.Year2: // 2Jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    min = dt.AddYears(-(dtMin.Year % 2)).Ticks;
                    dt = new DateTime(dtTmax.Year, 1, 1, 0, 0, 0);
                    // min goes back to an even year and max forward to the next even year after
                    // its own, each on 1 January.
                    max = dt.AddYears(2 - dtTmax.Year % 2).Ticks;
                    break;
                case TimeUnit.Year5: // 5Jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    min = dt.AddYears(-(dtMin.Year % 5)).Ticks;
                    dt = new DateTime(dtTmax.Year, 1, 1, 0, 0, 0);
                    max = dt.AddYears(5 - dtTmax.Year % 5).Ticks;
                    break;
                case TimeUnit.Year10: // 10Jahr
                    dt = new DateTime(dtMin.Year, 1, 1, 0, 0, 0);
                    min = dt.AddYears(-(dtMin.Year % 10)).Ticks;
                    dt = new DateTime(dtTmax.Year, 1, 1, 0, 0, 0);
                    // min goes back to the start of its decade and max forward to the next decade
                    // start; a max in a year ending in 0 still moves ten years on.
                    max = dt.AddYears(10 - dtTmax.Year % 10).Ticks;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Candidate date-time grid steps, ordered from finest to coarsest. updateLinGridSpacing
        /// walks them in that order, and each case in getLabel, getTickMarks and roundMinMax
        /// implements one of them.
        /// </summary>
        private enum TimeUnit
        {
            Sec1,
            Sec2,
            Sec5,
            Sec15,
            Sec30,

            Min1,
            Min2,
            Min5,
            Min15,
            Min30,

            Hour1,
            Hour2,
            Hour6,
            Hour12,

            Day1,
            Day2,
            Day7,
            Day14,

            Month1,
            Month3,
            Month6,

            Year1,
            Year2,
            Year5,
            Year10
        }
    }
}
