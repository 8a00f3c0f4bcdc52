using System;
using System.Collections.Generic;
using System.Drawing;

namespace P1_Plot
{
    /// <summary>
    /// The X or the Y axes of one PlotControl. Exactly one axis is active; extra axes are drawn
    /// AxisOffset pixels apart, outside the chart area.
    /// </summary>
    public class PlotAxisCollection
    {
        private PlotControl PC;
        private PlotAxisDirections Direction;
        private List<PlotAxis> Axes;
        private int AxisOffset_ = 40;

        internal PlotAxisCollection(PlotAxisDirections Direction, PlotControl PC)
        {
            this.Direction = Direction;
            this.PC = PC;
            Axes = new List<PlotAxis>();
        }

        /// <summary>
        /// The active axis; null only before the first add.
        /// </summary>
        public PlotAxis Active
        {
            get
            {
                foreach (PlotAxis a in Axes)
                    if (a.Active)
                        return a;
                return null;
            }
        }

        public int Count
        {
            get { return Axes.Count; }
        }

        /// <summary>
        /// The axis with the given name (X1, Y2, ...), or null when there is none.
        /// </summary>
        public PlotAxis this[string Name]
        {
            get
            {
                foreach (PlotAxis a in Axes)
                    if (a.Name == Name)
                        return a;
                return null;
            }
        }

        /// <summary>
        /// Distance in pixels between two stacked axes.
        /// </summary>
        public int AxisOffset
        {
            get { return AxisOffset_; }
            set { AxisOffset_ = Math.Max(value, 0); }
        }

        /// <summary>
        /// Adds an axis named in sequence (Y1, Y2, ...) and makes it the active one.
        /// </summary>
        public PlotAxis add()
        {
            PlotAxis a;
            if (Direction == PlotAxisDirections.Horizontal)
                a = new PlotAxisX(PC, "X" + (Axes.Count + 1).ToString("0"));
            else
                a = new PlotAxisY(PC, "Y" + (Axes.Count + 1).ToString("0"));
            Axes.Add(a);
            a.Activate();
            return a;
        }

        /// <summary>
        /// Removes all axes but the first one, which becomes active again.
        /// </summary>
        public void removeAll()
        {
            if (Axes.Count > 1)
                Axes.RemoveRange(1, Axes.Count - 1);
            if (Axes.Count > 0)
                Axes[0].Activate();
        }

        public void activateNext()
        {
            if (Axes.Count == 0)
                return;
            int i = Axes.IndexOf(Active);
            Axes[(i + 1) % Axes.Count].Activate();
        }

        internal void setAllAxisInactive()
        {
            foreach (PlotAxis a in Axes)
                a.Deactivate();
        }

        internal void updateScale()
        {
            foreach (PlotAxis a in Axes)
                a.updateScale();
        }

        internal void drawGrid(Graphics g)
        {
            for (int i = 0; i < Axes.Count; i++)
                Axes[i].drawGrid(g, i * AxisOffset);
        }

        internal void drawAxis(Graphics g)
        {
            for (int i = 0; i < Axes.Count; i++)
                Axes[i].drawAxis(g, i * AxisOffset);
        }

        internal void pushScale()
        {
            foreach (PlotAxis a in Axes)
                a.pushScale();
        }

        internal void move(int p)
        {
            foreach (PlotAxis a in Axes)
                a.move(p);
        }

        /// <summary>
        /// Fits every axis to the full range of its own traces.
        /// </summary>
        public void scaleAll()
        {
            foreach (PlotAxis a in Axes)
                a.scale(true);
        }
    }
}
