using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace P1_Plot
{
    /// <summary>
    /// Traces of one PlotControl in the order they were added. Each trace keeps the ID that add
    /// handed out, so an ID stays valid while other traces are removed.
    /// </summary>
    public class PlotTraceCollection : IEnumerable<PlotTrace>
    {
        /// <summary>
        /// A click within this many pixels of a trace hits it.
        /// </summary>
        private const double HIT_DISTANCE = 4.0;

        /// <summary>
        /// Digital traces (0 or 1) are stacked this far apart, which leaves 0.5 between two of
        /// them.
        /// </summary>
        private const double DIGITAL_SPACING = 1.5;

        private PlotControl PC;
        private List<PlotTrace> Traces;
        private int NextID;

        internal PlotTraceCollection(PlotControl PC)
        {
            this.PC = PC;
            Traces = new List<PlotTrace>();
            NextID = 0;
        }

        /// <summary>
        /// The trace with the given ID, or null when there is none.
        /// </summary>
        public PlotTrace this[int ID]
        {
            get
            {
                foreach (PlotTrace t in Traces)
                    if (t.ID == ID)
                        return t;
                return null;
            }
        }

        public int Count
        {
            get { return Traces.Count; }
        }

        public IEnumerator<PlotTrace> GetEnumerator()
        {
            return Traces.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Traces.GetEnumerator();
        }

        /// <summary>
        /// Adds an empty trace on the active axes and returns its ID.
        /// </summary>
        public int add(LineTypes LineType, Color LineColor, int LineWidth)
        {
            // IDs are never handed out twice, not even after removeAll, so a stale ID finds
            // nothing.
            PlotTrace t = new PlotTrace(NextID++, PC);
            t.LineType = LineType;
            t.LineColor = LineColor;
            t.LineWidth = LineWidth;
            Traces.Add(t);
            return t.ID;
        }

        public int add(LineTypes LineType, Color LineColor, int LineWidth, string Label, bool isDigital)
        {
            int id = add(LineType, LineColor, LineWidth);
            this[id].TraceLabel = Label;
            this[id].isDigital = isDigital;
            stackDigitalTraces();
            return id;
        }

        /// <summary>
        /// Adds a trace styled by a configuration string of <see cref="PlotTrace.getTraceConfiguration"/>.
        /// </summary>
        public int add(string TraceConfig, bool isDigital)
        {
            int id = add(LineTypes.Solid, Color.Black, 1);
            this[id].setTraceConfiguration(TraceConfig);
            this[id].isDigital = isDigital;
            stackDigitalTraces();
            return id;
        }

        /// <summary>
        /// An unknown ID is ignored.
        /// </summary>
        public void remove(int ID)
        {
            PlotTrace t = this[ID];
            if (t == null)
                return;
            Traces.Remove(t);
            stackDigitalTraces();
        }

        public void removeAll()
        {
            Traces.Clear();
        }

        /// <summary>
        /// Places the digital traces one above the other in the order they were added, the first
        /// one at the bottom.
        /// </summary>
        private void stackDigitalTraces()
        {
            double offset = 0;
            foreach (PlotTrace t in Traces)
            {
                if (t.isDigital)
                {
                    t.yOffset = offset;
                    offset += DIGITAL_SPACING;
                }
            }
        }

        /// <summary>
        /// Label boxes are drawn after all traces so that no trace covers them.
        /// </summary>
        internal void drawAll(Graphics g)
        {
            foreach (PlotTrace t in Traces)
                t.draw(g);
            foreach (PlotTrace t in Traces)
                t.drawLabelBox(g);
        }

        /// <summary>
        /// ID of the trace after the given one, wrapping to the first; an unknown ID gives the
        /// first trace and an empty collection -1.
        /// </summary>
        internal int nxtTrace(int ID)
        {
            if (Traces.Count == 0)
                return -1;
            int i = Traces.IndexOf(this[ID]);
            return Traces[(i + 1) % Traces.Count].ID;
        }

        /// <summary>
        /// ID of the trace before the given one, wrapping to the last; an unknown ID gives the
        /// last trace and an empty collection -1.
        /// </summary>
        internal int prvTrace(int ID)
        {
            if (Traces.Count == 0)
                return -1;
            int i = Traces.IndexOf(this[ID]);
            if (i < 0)
                i = 0;
            return Traces[(i - 1 + Traces.Count) % Traces.Count].ID;
        }

        /// <summary>
        /// ID of the visible trace nearest to the given pixel, or -1 when none lies within
        /// HIT_DISTANCE pixels.
        /// </summary>
        public int getTraceWithMinDistanceTo(int x, int y)
        {
            int minID = -1;
            double minDistance = HIT_DISTANCE;
            foreach (PlotTrace t in Traces)
            {
                if (!t.Visible)
                    continue;
                double d = t.MinDistanceTo(x, y);
                if (d <= minDistance)
                {
                    minDistance = d;
                    minID = t.ID;
                }
            }
            return minID;
        }
    }
}
