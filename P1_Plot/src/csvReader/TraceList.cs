using System;
using System.Collections.Generic;
using System.Globalization;

namespace P1_Plot.csvReader
{
    /// <summary>
    /// One column of a csv log as named in its header line.
    /// </summary>
    public class TraceItem
    {
        /// <summary>
        /// Dotted component path, e.g. "Cir.Sub.R1"; "Time" for the x column.
        /// </summary>
        public string RefDes;
        /// <summary>
        /// Signal name, or the time format for the x column.
        /// </summary>
        public string Signal;
        /// <summary>
        /// Column index in each row; -1 for an invalid item.
        /// </summary>
        public int col;
        /// <summary>
        /// Bit mask of a digital column.
        /// </summary>
        public int mask;
        public bool Digital;
        public bool Valid;
        /// <summary>
        /// Set while the column is plotted; TraceID then holds the plot trace.
        /// </summary>
        public bool Visible;
        public int TraceID;

        public TraceItem(string RefDes, string Signal, int col, int mask, bool Digital, bool Valid)
        {
            this.RefDes = RefDes;
            this.Signal = Signal;
            this.col = col;
            this.mask = mask;
            this.Digital = Digital;
            this.Valid = Valid;
            this.Visible = false;
            this.TraceID = -1;
        }
    }

    /// <summary>
    /// The columns of a csv log, read from its header line: "Time:format" for the x column,
    /// "RefDes:Signal" for an analog and "RefDes:Signal#mask" for a digital column.
    /// </summary>
    public class TraceList
    {
        private const string UNDEFINED = "Undefined";
        private const string TIME = "Time";

        private List<TraceItem> Items = new List<TraceItem>();

        public int Count
        {
            get { return Items.Count; }
        }

        public TraceItem this[int i]
        {
            get { return Items[i]; }
        }

        /// <summary>
        /// Looks up "RefDes:Signal", or "Time" for the x column.
        /// </summary>
        public TraceItem this[string RefDesSignal]
        {
            get
            {
                if (RefDesSignal == TIME)
                    return getTimeItem();
                int i = RefDesSignal.IndexOf(':');
                if (i < 0)
                    return newUndefined();
                return this[RefDesSignal.Substring(0, i), RefDesSignal.Substring(i + 1)];
            }
        }

        /// <summary>
        /// A name the header does not hold gives a new invalid "Undefined" item, never null.
        /// </summary>
        public TraceItem this[string RefDes, string Signal]
        {
            get
            {
                foreach (TraceItem t in Items)
                    if (t.Valid && t.RefDes == RefDes && t.Signal == Signal)
                        return t;
                return newUndefined();
            }
        }

        private static TraceItem newUndefined()
        {
            return new TraceItem(UNDEFINED, "", -1, 0, false, false);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void AddUndefined()
        {
            Items.Add(newUndefined());
        }

        /// <summary>
        /// Adds one item per header field; a field without ':' is skipped.
        /// </summary>
        public void AddRange(string Header, char Separator)
        {
            string[] fields = Header.Split(Separator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Only the first ':' splits, so a time format such as "HH:mm" stays whole.
                string field = fields[i].Trim();
                int colon = field.IndexOf(':');
                if (colon < 0)
                    continue;
                string RefDes = field.Substring(0, colon);
                string Signal = field.Substring(colon + 1);
                int mask = 0;
                int hash = Signal.IndexOf('#');
                bool Digital = RefDes != TIME && hash >= 0;
                if (Digital)
                {
                    int.TryParse(Signal.Substring(hash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out mask);
                    Signal = Signal.Substring(0, hash);
                }
                Items.Add(new TraceItem(RefDes, Signal, i, mask, Digital, true));
            }
        }

        /// <summary>
        /// The x column, or an invalid "Undefined" item when the header has none.
        /// </summary>
        public TraceItem getTimeItem()
        {
            foreach (TraceItem t in Items)
                if (t.Valid && t.RefDes == TIME)
                    return t;
            return newUndefined();
        }

        public bool isDigital(string RefDesSignal)
        {
            return this[RefDesSignal].Digital;
        }

        /// <summary>
        /// First path parts of all signal columns, each once, in header order.
        /// </summary>
        public string[] getRootComponents()
        {
            List<string> list = new List<string>();
            foreach (TraceItem t in Items)
            {
                if (!t.Valid || t.RefDes == TIME)
                    continue;
                string root = t.RefDes.Split('.')[0];
                if (!list.Contains(root))
                    list.Add(root);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Names of the components directly below RefDes, e.g. "Sub" for "Cir" when the header
        /// holds "Cir.Sub.R1"; an empty array when there are none.
        /// </summary>
        public string[] getChildComponents(string RefDes)
        {
            List<string> list = new List<string>();
            string prefix = RefDes + ".";
            foreach (TraceItem t in Items)
            {
                if (!t.Valid || !t.RefDes.StartsWith(prefix))
                    continue;
                string child = t.RefDes.Substring(prefix.Length).Split('.')[0];
                if (!list.Contains(child))
                    list.Add(child);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Signals of the component RefDes itself, not of its children.
        /// </summary>
        public string[] getSignals(string RefDes)
        {
            List<string> list = new List<string>();
            foreach (TraceItem t in Items)
                if (t.Valid && t.RefDes == RefDes && t.RefDes != TIME)
                    list.Add(t.Signal);
            return list.ToArray();
        }
    }
}
