/*
 * Holds the shared state and math of one plot axis: a visible value range (min, max), a linear or
 * logarithmic value-to-pixel mapping, tick-label formatting, a colored label-box bitmap, and a
 * ten-entry history of earlier ranges. The mapping in Val2Pix, dVal2Pix and Pix2Val is pixel =
 * gain * (v + trans), with log10(v) in place of v in LOG mode, so gain and trans must be set
 * before converting; the base updateScale only zeroes them. scale, scroll, zoom and pushScale save
 * the current range onto ScaleStack, and popScale restores the most recently saved one. Drawing
 * and grid methods are virtual hooks; drawAxis turns anti-aliasing on only around the axis line
 * and title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace P1_Plot
{
    public abstract class PlotAxis
    {
        /// <summary>
        /// Pixel size of the LabelBox bitmap that paintLabelBox fills in.
        /// </summary>
        protected const int LABELBOX_WIDTH = 19;
        protected const int LABELBOX_HEIGHT = 15;

        protected PlotControl PC;

        protected int GridDensity;

        /// <summary>
        /// Pixels per value unit (LIN) or per decade (LOG) in the mapping used by Val2Pix,
        /// dVal2Pix, Pix2Val and move.
        /// </summary>
        protected double gain;
        /// <summary>
        /// Offset added to the value (or to its log10) before multiplying by gain.
        /// </summary>
        protected double trans;
        protected double unit;

        /// <summary>
        /// Undo history of earlier (min, max) ranges; see ScaleStack for its ring-buffer limits.
        /// </summary>
        protected ScaleStack Scales;

        protected Bitmap LabelBox;

        protected PlotAxisDirections Direction;

        protected bool DateTimeScale_;
        protected PlotAxisMode Mode_;

        /// <summary>
        /// Visible range; scale(min, max) keeps min &lt;= max by swapping reversed arguments.
        /// </summary>
        protected double min;
        protected double max = 10;

        protected bool Active_;

        #region properties

        public virtual bool DateTimeScale
        {
            get { return DateTimeScale_; }
            set { DateTimeScale_ = value; }
        }
        public virtual PlotAxisMode Mode
        {
            get { return Mode_; }
            set { Mode_ = value; }
        }

        internal virtual double MinValue
        {
            get { return min; }
            set { min = value; }
        }
        internal virtual double MaxValue
        {
            get { return max; }
            set { max = value; }
        }

        protected string Name_ = "";

        public virtual string Name
        {
            get { return Name_; }
            set { Name_ = value; }
        }

        public virtual bool Active
        {
            get { return Active_; }
        }

        #endregion

        #region properties for design
        protected Color GridLinesColor_ = Color.LightGray;

        public virtual Color GridLinesColor
        {
            get { return GridLinesColor_; }
            set { GridLinesColor_ = value; }
        }

        protected bool GridLinesVisible_ = true;

        public virtual bool GridLinesVisible
        {
            get { return GridLinesVisible_; }
            set { GridLinesVisible_ = value; }
        }

        protected Color AxisLineColor_ = Color.Black;

        public virtual Color AxisLineColor
        {
            get { return AxisLineColor_; }
            set
            {
                AxisLineColor_ = value;
                paintLabelBox();
            }
        }
        
        protected bool AxisLineVisible_ = true;

        public virtual bool AxisLineVisible
        {
            get { return AxisLineVisible_; }
            set { AxisLineVisible_ = value; }
        }

        protected Color TickMarksColor_ = Color.Black;
        
        public virtual Color TickMarksColor
        {
            get { return TickMarksColor_; }
            set { TickMarksColor_ = value; }
        }

        protected bool TickMarksVisible_ = true;
        
        public virtual bool TickMarksVisible
        {
            get { return TickMarksVisible_; }
            set { TickMarksVisible_ = value; }
        }

        protected bool TickMarkLabelsVisible_ = true;

        public virtual bool TickMarkLabelsVisible
        {
            get { return TickMarkLabelsVisible_; }
            set { TickMarkLabelsVisible_ = value; }
        }

        protected string AxisTitleText_ = "Axis";
       
        public virtual string AxisTitleText
        {
            get { return AxisTitleText_; }
            set { AxisTitleText_ = value; }
        }

        protected Color AxisTitleColor_ = Color.Black;
       
        public virtual Color AxisTitleColor
        {
            get { return AxisTitleColor_; }
            set { AxisTitleColor_ = value; }
        }

        protected bool AxisTitleVisible_ = true;

        public virtual bool AxisTitleVisible
        {
            get { return AxisTitleVisible_; }
            set { AxisTitleVisible_ = value; }
        }

        #endregion

        protected PlotAxis(PlotControl PC, string Name)
        {
            this.PC = PC;
            this.Name = Name;
            this.GridDensity = 50;

            // Scales and LabelBox must exist before paintLabelBox runs; it writes into LabelBox.
            // paintLabelBox is virtual, so an override runs here before the derived constructor
            // body.
            Scales = new ScaleStack();

            LabelBox = new Bitmap(LABELBOX_WIDTH, LABELBOX_HEIGHT);
            paintLabelBox();
        }

        /// <summary>
        /// Clears every axis of the same direction through the control first and then sets this
        /// one, so at most one axis per direction is left active.
        /// </summary>
        public virtual void Activate()
        {
            PC.Axis(Direction).setAllAxisInactive();
            Active_ = true;
        }

        internal virtual void Deactivate()
        {
            Active_ = false;
        }

        internal virtual void updateScale()
        {
            gain = 0;
            trans = 0;
        }

        internal virtual void scroll(double factor)
        {
            Scales.pushScale(min, max);
        }

        internal virtual void zoom(double factor)
        {
            Scales.pushScale(min, max);
        }

        /// <summary>
        /// Shifts the range by p pixels without recording it on ScaleStack. LIN subtracts p / gain
        /// from both ends: gain 20, p 40 moves the range down by 2. LOG divides both ends by 10^(p
        /// / gain), since pixel distance is in decades: gain 100, p 50 divides by about 3.16.
        /// </summary>
        internal virtual void move(int p)
        {
            if (Mode == PlotAxisMode.LIN)
            {
                min -= p / gain;
                max -= p / gain;
            }
            else
            {
                min /= Math.Pow(10, p / gain);
                max /= Math.Pow(10, p / gain);
            }
        }

        /// <summary>
        /// Saves the old range first, then stores the new ends in ascending order, so scale(8, 2)
        /// gives min 2, max 8.
        /// </summary>
        internal virtual void scale(double min, double max)
        {
            Scales.pushScale(this.min, this.max);
            if (min < max)
            {
                this.min = min;
                this.max = max;
            }
            else
            {
                this.min = max;
                this.max = min;
            }
        }

        internal virtual void scale(bool FullRange) { }

        internal virtual void popScale()
        {
            Scales.popScale(ref min, ref max);
        }

        internal virtual void pushScale()
        {
            Scales.pushScale(min, max);
        }

        internal virtual void drawAxis(Graphics g, int offset)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            drawAxisLine(g, offset);
            drawAxisTitle(g);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        }

        internal virtual void drawGrid(Graphics g, int offset){ }
        protected virtual void drawAxisLine(Graphics g, int offset){ }
        protected virtual void drawAxisTitle(Graphics g){ }

        /// <summary>
        /// Adds 0.5 before the int cast, so non-negative results round to nearest: gain 10, trans
        /// 2, v 3 gives 50.5, which becomes 50. In LOG mode a value &lt;= 0 has no logarithm and
        /// yields -1.
        /// </summary>
        internal virtual int Val2Pix(double v)
        {
            if (Mode == PlotAxisMode.LIN) return (int)(gain * (v + trans) + 0.5);
            if (v > 0) return (int)(gain * (Math.Log10(v) + trans) + 0.5);
            return -1;
        }

        /// <summary>
        /// For date-time axes v is a DateTime tick count, and the format is chosen from the width
        /// of the visible range: 364 days or more shows only the date, over 23 hours adds HH:mm,
        /// over 59 minutes shows HH:mm:ss, over 59 seconds adds tenths, and less than that adds
        /// hundredths.
        /// </summary>
        internal virtual string Val2Label(double v)
        {
            if (DateTimeScale)
            {
                double res = max - min;

                string l = "";
                //Year
                if (res >= new TimeSpan(364, 0, 0, 0).Ticks)
                    l = new DateTime((long)v).ToString("yy.MM.dd");
                else
                    //1 Month <= x <= 1 Year
                    if (res > new TimeSpan(29, 0, 0, 0).Ticks)
                        l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                    else
                        if (res > new TimeSpan(6, 0, 0, 0).Ticks)
                            l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                        else
                            if (res > new TimeSpan(0, 23, 0, 0).Ticks)
                                l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                            else
                                if (res > new TimeSpan(0, 0, 59, 0).Ticks)
                                    l = new DateTime((long)v).ToString("HH:mm:ss");
                                else
                                    if (res > new TimeSpan(0, 0, 0, 59).Ticks)
                                        l = new DateTime((long)v).ToString("HH:mm:ss.f");
                                    else
                                        l = new DateTime((long)v).ToString("HH:mm:ss.ff");
                return l;
            }
            else
            {
                // Decimals follow the decade of the range width: width 0.5 gives exp -1 and
                // "0.0###", 250 gives exp 2 and "0.0", 5000 gives exp 3 and "0", 1e8 gives exp 8
                // and scientific notation.
                int exp = (int)Math.Floor(Math.Log10(max - min));
                if (exp < -1) return v.ToString("0.0##e-0");
                if (exp < 0) return v.ToString("0.0###");
                if (exp < 1) return v.ToString("0.0##");
                if (exp < 2) return v.ToString("0.0#");
                if (exp < 3) return v.ToString("0.0");
                if (exp > 6) return v.ToString("0.0##e-0");
                return v.ToString("0");
            }
        }

        /// <summary>
        /// Labels a difference v1 - v2. Its format is chosen from the size of the difference, not
        /// from the axis range.
        /// </summary>
        internal virtual string Val2Label(double v1, double v2)
        {
            if (DateTimeScale)
            {
                // The absolute span in ticks is turned into a DateTime, so a 90-minute span prints
                // as "01:30:00".
                double v = Math.Abs(v1 - v2);
                string l = "";
                //Year
                if (v >= new TimeSpan(364, 0, 0, 0).Ticks)
                    l = new DateTime((long)v).ToString("yy.MM.dd");
                else
                    //1 Month <= x <= 1 Year
                    if (v > new TimeSpan(29, 0, 0, 0).Ticks)
                        l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                    else
                        if (v > new TimeSpan(6, 0, 0, 0).Ticks)
                            l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                        else
                            if (v > new TimeSpan(0, 23, 0, 0).Ticks)
                                l = new DateTime((long)v).ToString("yy.MM.dd HH:mm");
                            else
                                if (v > new TimeSpan(0, 0, 59, 0).Ticks)
                                    l = new DateTime((long)v).ToString("HH:mm:ss");
                                else
                                    if (v > new TimeSpan(0, 0, 0, 59).Ticks)
                                        l = new DateTime((long)v).ToString("HH:mm:ss.f");
                                    else
                                        l = new DateTime((long)v).ToString("HH:mm:ss.ff");

                // A difference that is not greater than zero is wrapped as "-(...)" because the
                // span formatted above is unsigned.
                return v1-v2 > 0 ? l : "-(" + l + ")";
            }
            else
            {
                int exp = (int)Math.Floor(Math.Log10(Math.Abs(v1 - v2)));
                if (exp < -1) return (v1 - v2).ToString("0.0##e-0");
                if (exp < 0) return (v1 - v2).ToString("0.0###");
                if (exp < 1) return (v1 - v2).ToString("0.0##");
                if (exp < 2) return (v1 - v2).ToString("0.0#");
                if (exp < 3) return (v1 - v2).ToString("0.0");
                if (exp > 6) return (v1 - v2).ToString("0.0##e-0");
                return (v1 - v2).ToString("0");
            }
        }

        /// <summary>
        /// Same mapping as Val2Pix but without rounding, with the same -1 result for non-positive
        /// values in LOG mode.
        /// </summary>
        internal virtual double dVal2Pix(double v)
        {
            if (Mode == PlotAxisMode.LIN) return (gain * (v + trans));
            if (v > 0) return gain * (Math.Log10(v) + trans);
            return -1;
        }

        /// <summary>
        /// Inverse of dVal2Pix: with gain 10 and trans 2, pixel 50 gives 3 in LIN mode and 10^3 =
        /// 1000 in LOG mode.
        /// </summary>
        internal virtual double Pix2Val(int v)
        {
            double val = v / gain - trans;
            if (Mode == PlotAxisMode.LOG) val = Math.Pow(10, val);
            return val;
        }

        /// <summary>
        /// Decimals follow the decade of the tick step res: res 0.05 gives exp -2 and "0.00", and
        /// steps of 1e6 or more switch to "0e-0".
        /// </summary>
        protected virtual string getLabel(double val, double res)
        {
            int exp = (int)Math.Floor(Math.Log10(res));
            if (exp < -3) return val.ToString("0.0000");
            if (exp == -3) return val.ToString("0.000");
            if (exp == -2) return val.ToString("0.00");
            if (exp == -1) return val.ToString("0.0");
            if (exp > 5) return val.ToString("0e-0");
            return val.ToString("0");
        }

        /// <summary>
        /// val is a log10 exponent. It is floored, and the label is the power of ten: 2.7 gives
        /// "100" and -2.3 gives "0.001".
        /// </summary>
        protected virtual string getLabel(double val)
        {
            int i = (int)Math.Floor(val);
            if (i < -3) return Math.Pow(10, i).ToString("0.0e-0");
            if (i == -3) return Math.Pow(10, i).ToString("0.000");
            if (i == -2) return Math.Pow(10, i).ToString("0.00");
            if (i == -1) return Math.Pow(10, i).ToString("0.0");
            if (i > 5) return Math.Pow(10, i).ToString("0.0e-0");
            return Math.Pow(10, i).ToString("0");
        }

        /// <summary>
        /// Draws a rounded box: three transparent pixels at each corner, a border of AxisLineColor
        /// at alpha 30 on the outer edge and the inner corner diagonals, and an opaque
        /// AxisLineColor interior.
        /// </summary>
        protected virtual void paintLabelBox()
        {
            Color transparent = Color.Transparent;
            Color border = Color.FromArgb(30, AxisLineColor);
            Color inner = AxisLineColor;

            LabelBox.SetPixel(0, 1, transparent);
            LabelBox.SetPixel(0, 0, transparent);
            LabelBox.SetPixel(1, 0, transparent);
            LabelBox.SetPixel(LabelBox.Width - 2, 0, transparent);
            LabelBox.SetPixel(LabelBox.Width - 1, 0, transparent);
            LabelBox.SetPixel(LabelBox.Width - 1, 1, transparent);
            LabelBox.SetPixel(LabelBox.Width - 1, LabelBox.Height - 2, transparent);
            LabelBox.SetPixel(LabelBox.Width - 1, LabelBox.Height - 1, transparent);
            LabelBox.SetPixel(LabelBox.Width - 2, LabelBox.Height - 1, transparent);
            LabelBox.SetPixel(1, LabelBox.Height - 1, transparent);
            LabelBox.SetPixel(0, LabelBox.Height - 1, transparent);
            LabelBox.SetPixel(0, LabelBox.Height - 2, transparent);
            LabelBox.SetPixel(1, 1, border);
            LabelBox.SetPixel(LabelBox.Width - 2, 1, border);
            LabelBox.SetPixel(LabelBox.Width - 2, LabelBox.Height - 2, border);
            LabelBox.SetPixel(1, LabelBox.Height - 2, border);

            // Columns 2 to Width-3: top and bottom rows get border and every row between gets the
            // fill.
            for (int x = 2; x < LabelBox.Width - 2; x++)
            {
                LabelBox.SetPixel(x, 0, border);
                for (int y = 1; y < LabelBox.Height - 1; y++) LabelBox.SetPixel(x, y, inner);
                LabelBox.SetPixel(x, LabelBox.Height - 1, border);
            }
            // Rows 2 to Height-3: outer columns get border and columns 1 and Width-2 get fill,
            // completing the interior beside the corners.
            for (int y = 2; y < LabelBox.Height - 2; y++)
            {
                LabelBox.SetPixel(0, y, border);
                LabelBox.SetPixel(1, y, inner);
                LabelBox.SetPixel(LabelBox.Width - 2, y, inner);
                LabelBox.SetPixel(LabelBox.Width - 1, y, border);
            }
        }

        /// <summary>
        /// Fixed-size ring buffer of ranges. When full, a push overwrites the oldest entry, so only
        /// the last ten saved ranges can be restored.
        /// </summary>
        protected class ScaleStack
        {
            private struct ScalingItem
            {
                public double min;
                public double max;
            }

            private const int StackLength = 10;

            private ScalingItem[] Stack;
            private int StackPointer;
            private int ItemCount;
            /// <summary>
            /// The very first push after construction is discarded, so the first saved range never
            /// becomes a restore point.
            /// </summary>
            private bool firstItem;

            public ScaleStack()
            {
                Stack = new ScalingItem[StackLength];
                StackPointer = 0;
                ItemCount = 0;
                firstItem = true;
            }

            public void pushScale(double min, double max)
            {
                if (firstItem)
                {
                    firstItem = false;
                    return;
                }
                Stack[StackPointer].min = min;
                Stack[StackPointer].max = max;
                // Advances with wrap-around, and ItemCount is capped at StackLength, so 12 stored
                // pushes still leave only 10 entries to pop.
                StackPointer = (StackPointer + 1 == StackLength) ? 0 : StackPointer + 1;
                ItemCount = Math.Min(ItemCount + 1, StackLength);
            }

            /// <summary>
            /// Steps back and reads the newest entry. When nothing is stored, min and max are left
            /// unchanged.
            /// </summary>
            public void popScale(ref double min, ref double max)
            {
                if (ItemCount > 0)
                {
                    StackPointer = (StackPointer == 0) ? StackLength - 1 : StackPointer - 1;
                    min = Stack[StackPointer].min;
                    max = Stack[StackPointer].max;
                    ItemCount -= 1;
                }
            }
        }
    }
}
