using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using P1_Plot.csvReader;

namespace P1_Plot
{
    /// <summary>
    /// Plotting visual interfacing class for comma seperated value data (*.csv)
    /// </summary>
    public partial class csvPlot : UserControl
    {
        /// <summary>
        /// Event argument passed as returning value in callback method
        /// </summary>
        public class csvPlotEvntArgs : EventArgs
        {
            /// <summary>
            /// Circuit element reference designator
            /// </summary>
            public string RefDes;

            /// <summary>
            /// Requested bitmap index
            /// </summary>
            public TreeImageIndex Index;            

            /// <summary>
            /// Constructor taking the circuit element reference as argument
            /// </summary>
            public csvPlotEvntArgs(string RefDes)
            {
                // Index is left at UNDEF (0) unless a handler sets it.
                this.RefDes = RefDes;
            }
        }

        /// <summary>
        /// Defines the bitmap resource index for each supported circuit element type
        /// </summary>
        public enum TreeImageIndex
        {
            /// <summary>
            /// Undefined bitmap index
            /// </summary>
            UNDEF = 0,
            /// <summary>
            /// Resistor element bitmap index
            /// </summary>
            RESISTOR = 1,
            /// <summary>
            /// Capacitor element bitmap index
            /// </summary>
            CAPACITOR = 2,
            /// <summary>
            /// Inductor element bitmap index
            /// </summary>
            INDUCTOR = 3,
            /// <summary>
            /// Current source element bitmap index
            /// </summary>
            ISRC = 4,
            /// <summary>
            /// Voltage source element bitmap index
            /// </summary>
            VSRC = 5,
            /// <summary>
            /// Subcircuit and system-level input parameter bitmap index
            /// </summary>
            CIRCUIT = 6,
            /// <summary>
            /// Digital/discrete system-level event bitmap index
            /// </summary>
            DIGITAL = 7,
            /// <summary>
            /// Receiving/sending converter bitmap index
            /// </summary>
            ACDC = 8,
            /// <summary>
            /// Receiving/sending converter bitmap index
            /// </summary>
            DCDC = 9,
            /// <summary>
            /// Battery or battery converter bitmap index
            /// </summary>
            BATTERY = 10,
            /// <summary>
            /// Generator element bitmap index
            /// </summary>
            GENERATOR = 11,
            /// <summary>
            /// Photovoltaic panel element bitmap index
            /// </summary>
            PANEL = 12,
            /// <summary>
            /// Wind turbine element bitmap index
            /// </summary>
            TURBINE = 13,
        }

        /// <summary>
        /// Trace Transparency for all traces
        /// </summary>
        private const int TRACE_TRANSPARENCY = 100;

        /// <summary>
        /// Reader object caching all values and layout of the loaded data file
        /// </summary>
        private CSV_Reader CSV_Reader;

        /// <summary>
        /// Images used by the component tree
        /// </summary>
        private ImageList treeImages;

        /// <summary>
        /// Suppresses user interface event handling while controls are updated
        /// </summary>
        private bool lockEvents;

        /// <summary>
        /// Alpha used for every analog trace color; kept in 0..255 by TraceTransparency.
        /// </summary>
        private int trace_transparency;

        private bool VIS_ColorScheme_;
        
        #region *** User Interface Initialization ***

        /// <summary>
        /// This is the default controller constructor
        /// </summary>
        /// <remarks>
        /// Calls the <see cref="InitializeComponent"/> method, initialize controls
        /// and register the control's default event handlers.
        /// </remarks>
        public csvPlot()
        {
            // Initializes the control
            InitializeComponent();

            // Initialize member variables
            TraceTransparency = TRACE_TRANSPARENCY;
            lockEvents = false;

            // Initialize user interface
            initMyControls();
            lvSignals.SetExStyles();
        }

        /// <summary>
        /// Is triggered after a new component has been associated with a TreeNode
        /// </summary>
        public event EventHandler<csvPlotEvntArgs> CircuitElementAdded;

        /// <summary>
        /// Initialize the user interface elements; particularly the tree images
        /// </summary>
        private void initMyControls()
        {
            // Load specific icons into the tree image controller
            treeImages = new ImageList();
            // The insertion order must match the TreeImageIndex values, because
            // tryTreeNodeCallback casts the enum straight to an ImageIndex. A missing or reordered
            // image shifts every later icon.
            treeImages.Images.Add(Properties.Resources.undef);  // 0
            treeImages.Images.Add(Properties.Resources.res);    // 1
            treeImages.Images.Add(Properties.Resources.cap);    // 2
            treeImages.Images.Add(Properties.Resources.ind);    // 3
            treeImages.Images.Add(Properties.Resources.isrc);   // 4
            treeImages.Images.Add(Properties.Resources.vsrc);   // 5
            treeImages.Images.Add(Properties.Resources.cir);    // 6
            treeImages.Images.Add(Properties.Resources.dig);   // 7
            treeImages.Images.Add(Properties.Resources.acdc);   // 8
            treeImages.Images.Add(Properties.Resources.dcdc);   // 9
            treeImages.Images.Add(Properties.Resources.bat);    // 10
            treeImages.Images.Add(Properties.Resources.gen);    // 11
            treeImages.Images.Add(Properties.Resources.pan);    // 12
            treeImages.Images.Add(Properties.Resources.tur);    // 13
            tvComponents.ImageList = treeImages;
            
            // Set up the data views
            lvSignals.Items.Clear();

            // Initialize the plot controls
            pcAnalog.AxisX.Active.AxisTitleVisible = false;
            // The analog Y title stays empty until splitAxisY assigns group titles.
            pcAnalog.AxisY.Active.AxisTitleText = "";
            pcDigital.AxisY.Active.AxisTitleText = "Digital Signals";
            pcDigital.AxisX.Active.AxisTitleVisible = false;
            pcDigital.AxisY.Active.AxisTitleVisible = true;
            // Only the title is shown on the digital Y axis; tick marks, labels and grid lines are
            // hidden.
            pcDigital.AxisY.Active.TickMarkLabelsVisible = false;
            pcDigital.AxisY.Active.TickMarksVisible = false;
            pcDigital.AxisY.Active.GridLinesVisible = false;
        }

        #endregion

        #region *** User Interface Properties ***

        /// <summary>
        /// Trace Transparency in a range from 0 (completely transparent)
        /// to 255 (not transparent)
        /// </summary>
        public int TraceTransparency
        {
            set
            {
                // The value is clamped because Color.FromArgb throws for an alpha outside 0..255.
                // For example, 300 becomes 255 and -5 becomes 0.
                trace_transparency = Math.Min(Math.Max(value, 0), 255);
            }
            get
            {
                return trace_transparency;
            }
        }

        /// <summary>
        /// Foreground Plot Toolbar
        /// </summary>
        public PlotToolStrip PlotToolBar
        {
            set
            {
                // Both plots share one toolbar; the getter reports only the analog plot's.
                pcAnalog.PlotToolBar = value;
                pcDigital.PlotToolBar = value;
            }
            get
            {
                return pcAnalog.PlotToolBar;
            }
        }

        /// <summary>
        /// Determines whether a dialog sheet allowing the configuration of traces is presented
        /// or not.
        /// </summary>
        public bool AllowTraceDialog
        {
            get
            {
                return pcAnalog.AllowTraceDialog;
            }
            set
            {
                pcAnalog.AllowTraceDialog = value;
                pcDigital.AllowTraceDialog = value;
            }
        }

        /// <summary>
        /// Determines whether analog traces are colored by signal type
        /// (voltage, current, other) instead of by trace count.
        /// </summary>
        public bool VIS_ColorScheme
        {
            get
            {
                return VIS_ColorScheme_;
            }
            set
            {
                VIS_ColorScheme_ = value;
            }
        }

        private bool SmartAxisAssignment_ = true;

        /// <summary>
        /// Determines whether the analog signals are split into separate axes automatically.
        /// </summary>
        public bool SmartAxisAssignment
        {
            get
            {
                return SmartAxisAssignment_;
            }
            set
            {
                SmartAxisAssignment_ = value;
            }
        }

        /// <summary>
        /// Title of the plot area.
        /// </summary>
        public string Title
        {
            get
            {
                return labelTitle.Text;
            }
            set
            {
                labelTitle.Text = value;
            }
        }        

        #endregion

        #region *** Rooglib Methods ***

        /// <summary>
        /// Returns the reference pointer to the <see cref="csvReader.CSV_Reader"/> object
        /// that is associated with this plot control.
        /// </summary>
        public CSV_Reader Reader
        {
            get
            {
                return CSV_Reader;
            }
        }

        /// <summary>
        /// Clears all existing traces and data entries.
        /// </summary>
        public void clear()
        {
            // Clear all member variables
            if (CSV_Reader != null)
            {
                // Only the trace table is emptied; the reader itself stays until init replaces it.
                CSV_Reader.Traces.Clear();
            }

            // Clear all user interface elements
            tvComponents.Nodes.Clear();
            lvSignals.Items.Clear();
            pcDigital.Traces.removeAll();
            pcAnalog.Traces.removeAll();
            pcAnalog.AxisX.Active.scale(0, 10.0);
            // Favorites stay disabled until init has loaded a file.
            tlpFavorites.Enabled = false;
            this.Refresh();
        }

        /// <summary>
        /// Initializes the plot control by loading the respective csv data file.
        /// </summary>
        public void init(string FileName, string RootName)
        {
            init(FileName, RootName, null);
        }

        /// <summary>
        /// Initializes the plot control by loading the respective csv data file and
        /// display the specified signals.
        /// </summary>
        public void init(string FileName, string RootName, string DefaultSignals)
        {
            // Clear existing plotted traces
            clear();

            // Create root node in the treeview.
            TreeNode root = tvComponents.Nodes.Add(RootName);
            // The root gets its icon before the reader exists; its text comes from RootName and
            // not from the data.
            tryTreeNodeCallback(root);

            // Create a new reader object to cache all values and layout.
            CSV_Reader = new CSV_Reader(FileName);
            addAllNodes();
            tvComponents.ExpandAll();

            // Fill out plot control label.
            labelTitleX.Text = "Time " + CSV_Reader.getXaxisUnit();

            // Initialize the plots, depending on whether the data is based on date/time
            // or numeric.
            if (CSV_Reader.isXaxisDateTime())
            {
                // The time scale type is set before default signals are added so they are plotted
                // on the right axis type.
                pcAnalog.AxisX.Active.DateTimeScale = true;
                pcDigital.AxisX.Active.DateTimeScale = true;
            }
            else
            {
                pcAnalog.AxisX.Active.DateTimeScale = false;
                pcDigital.AxisX.Active.DateTimeScale = false;
            }
            
            // Set all default signals if there are any
            setAllDisplayedSignals(DefaultSignals);
            // Enable favorites control
            tlpFavorites.Enabled = true;
            this.Refresh();
        }

        /// <summary>
        /// Returns the trace configuration of the trace at the given index
        /// </summary>
        /// <param name="i">Index of the trace in the reader</param>
        /// <returns>The trace configuration, an empty string if the trace is not plotted, or null if the trace is invalid</returns>
        private string getPlotTraceConfig(int i)
        {
            if (!CSV_Reader.Traces[i].Valid)
                return null;

            PlotControl pc = CSV_Reader.Traces[i].Digital ? pcDigital : pcAnalog;
            // TraceID indexes the plot that matches the trace's digital flag; a null result is
            // reported as an empty configuration.
            PlotTrace pt = pc.Traces[CSV_Reader.Traces[i].TraceID];

            if (pt == null)
                return "";

            return pt.getTraceConfiguration();
        }

        /// <summary>
        /// Returns a '|' separated list of all signals that are currently displayed.
        /// </summary>
        public string getAllDisplayedSignals()
        {
            if (CSV_Reader == null || CSV_Reader.Traces == null)
                return "";

            string Signals = "";

            for (int i = 0; i < CSV_Reader.Traces.Count; i++)
            {
                if (CSV_Reader.Traces[i].Visible)
                {
                    // Each entry is read back by addTrace, which takes the text before the first
                    // ';' as the reader key.
                    Signals += getPlotTraceConfig(i) + "|";
                }
            }

            // All trailing separators are removed. For example, "A:Voltage;x|B:Current;y|" becomes
            // "A:Voltage;x|B:Current;y".
            return Signals.TrimEnd( new char[] { '|' } );
        }

        /// <summary>
        /// Sets a '|' separated list of all signals that should be displayed.
        /// </summary>
        public void setAllDisplayedSignals(string Signals)
        {
            if (Signals == null || Signals.Length == 0 || Signals == "")
                return;

            string[] traces = Signals.Split(new char[] { '|' } );

            if (traces.Length == 0)
                return;

            if (CSV_Reader == null)
                return;

            // Disable auto-scaling while modifiying the plot traces
            pcDigital.SuspendRefresh = true;
            pcAnalog.SuspendRefresh = true;

            // Existing traces are removed first, so a recalled view replaces the display instead
            // of adding to it.
            removeAllTraces();
            for (int i = 0; i < traces.Length; i++)
                addTrace(traces[i]);

            // Enable Auto-scaling
            pcDigital.SuspendRefresh = false;
            pcAnalog.SuspendRefresh = false;
        }

        #endregion

        #region *** Utility Methods - tree handling ***

        /// <summary>
        /// Delegates the user interface initialization to a parent control/component
        /// so that the parent control/component can decide which icon should be associated
        /// with a certain component. The parent control must add an event handler to the
        /// <see cref="csvPlot.CircuitElementAdded"/>. event.
        /// </summary>
        private void tryTreeNodeCallback(TreeNode n)
        {
            // A subscribed handler replaces the whole prefix table below. All handlers share one
            // args object, so the last one to set Index wins.
            if (CircuitElementAdded != null)
            {
                csvPlotEvntArgs ep = new csvPlotEvntArgs(n.Text);
                CircuitElementAdded(this, ep);
                // If no handler sets Index, it stays at its default of 0 and the node gets the
                // UNDEF image.
                n.ImageIndex = n.SelectedImageIndex = (int)ep.Index;
            }
            else if (n.Text.StartsWith("Sys"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.CIRCUIT;
            }
            else if (n.Text.StartsWith("Cir"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.CIRCUIT;
            }
            else if (n.Text.StartsWith("Rec"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.ACDC;
            }
            else if (n.Text.StartsWith("FMP"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.ACDC;
            }
            else if (n.Text.StartsWith("FPV"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.DCDC;
            }
            else if (n.Text.StartsWith("FPW"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.DCDC;
            }
            else if (n.Text.StartsWith("Loa"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.RESISTOR;
            }
            else if (n.Text.StartsWith("Bat"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.BATTERY;
            }
            else if (n.Text.StartsWith("Gen"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.GENERATOR;
            }
            else if (n.Text.StartsWith("Pan"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.PANEL;
            }
            else if (n.Text.StartsWith("Tur"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.TURBINE;
            }
            else if (n.Text.StartsWith("HCC"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.DIGITAL;
            }
            else if (n.Text.StartsWith("R"))
            {
                // Single-letter prefixes are tested only after every multi-letter one, because
                // "Rec", "Cir", "Loa", "Pan" and "HCC" start with a listed letter too. Moving this
                // branch up would turn "Rec..." into a resistor and "Cir..." into a capacitor.
                // StartsWith here is case-sensitive, so "rec1" falls through to UNDEF.
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.RESISTOR;
            }
            else if (n.Text.StartsWith("L"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.INDUCTOR;
            }
            else if (n.Text.StartsWith("C"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.CAPACITOR;
            }
            else if (n.Text.StartsWith("I"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.ISRC;
            }
            else if (n.Text.StartsWith("V"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.VSRC;
            }
            else if (n.Text.StartsWith("P"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.CIRCUIT;
            }
            else if (n.Text.StartsWith("D"))
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.DIGITAL;
            }
            else
            {
                n.ImageIndex = n.SelectedImageIndex = (int)TreeImageIndex.UNDEF;
            }
        }

        /// <summary>
        /// Locates a tree node based on the component's reference designator.
        /// </summary>
        /// <param name="RefDes">Composed of id.Category.Type.Name</param>
        private TreeNode getNodeWithRefDes(string RefDes)
        {
            if (RefDes == "")
                return null;

            string[] s;
            string[] refs;
            TreeNodeCollection nLast;
            TreeNode nPrev;

            int i, j;

            // Remove any trace specific info after a colon
            s = RefDes.Split(new char[] { ':' });
            if (s.Length == 0)
                return null;
            // "Cir.Sub.R1:Voltage" becomes {"Cir","Sub","R1"}; the signal part after ':' is
            // ignored here.
            refs = s[0].Split(new char[] { '.' });

            // The first node in the collection is always the root
            nLast = tvComponents.Nodes[0].Nodes;
            // The search starts below the root because paths from getRefDesPath exclude the root
            // text. At least one root node must exist, which init creates.
            nPrev = null;

            // Subsequent nodes contain the RefDes separated by a dot
            for (i = 0; i < refs.Length; i++)
            {
                nPrev = null;

                for (j = 0; j < nLast.Count; j++)
                {
                    // Matching is exact and case-sensitive; among duplicate sibling names the
                    // first one wins.
                    if (nLast[j].Text == refs[i])
                    {
                        nPrev = nLast[j];

                        // Go into children (if any)
                        nLast = nPrev.Nodes;
                        break;
                    }
                }

                // A missing path segment returns null rather than the deepest node found so far.
                if(nPrev == null)
                    return nPrev;
            }

            return nPrev;
        }

        /// <summary>
        /// Populates all components of the reader into the TreeView.
        /// </summary>
        private void addAllNodes()
        {
            tvComponents.BeginUpdate();
            // Nodes[0] is the root added by init; its old children are removed before the refill.
            // BeginUpdate/EndUpdate keep the tree from redrawing during the recursive fill.
            tvComponents.Nodes[0].Nodes.Clear();

            // Root nodes are not visibles
            string[] RootComponents = CSV_Reader.Traces.getRootComponents();
            for (int i = 0; i < RootComponents.Length; i++)
            {
                TreeNode child = tvComponents.Nodes[0].Nodes.Add(RootComponents[i]);
                tryTreeNodeCallback(child);
                addChildrenNodes(child);
            }
            tvComponents.Nodes[0].Expand();
            tvComponents.EndUpdate();
        }

        /// <summary>
        /// Populates all children nodes of <see cref="TreeNode"/> and their children into the TreeView.
        /// </summary>
        private void addChildrenNodes(TreeNode n)
        {
            string RefDes = getRefDesPath(n);
            string[] children = CSV_Reader.Traces.getChildComponents(RefDes);
            // A single empty entry is treated as "no children", which ends the recursion for that
            // branch.
            if (children.Length > 0 && children[0] != "")
            {
                for (int i = 0; i < children.Length; i++)
                {
                    TreeNode child = n.Nodes.Add(children[i]);
                    tryTreeNodeCallback(child);
                    addChildrenNodes(child);
                }
            }
        }

        /// <summary>
        /// Obtain full reference to tree node.
        /// </summary>
        private string getRefDesPath(TreeNode n)
        {
            string RefDes = n.Text;
            // This walks up from the node but stops before level 0, so the root's text is never
            // part of the path. For example, "R1" at level 3 under "Cir" and "Sub" gives
            // "Cir.Sub.R1". A level-1 node returns its own text.
            for (int i = n.Level - 1; i > 0; i--)
            {
                n = n.Parent;
                RefDes = n.Text + "." + RefDes;
            }

            return RefDes;
        }

        #endregion

        #region *** Utility Methods - trace handling ***

        /// <summary>
        /// Add trace to plot control using signal Signal and component reference designator RefDes
        /// </summary>
        private void addTrace(string RefDes, string Signal)
        {
            addTrace(RefDes + ":" + Signal);
        }

        /// <summary>
        /// Add trace to plot control using directly a full trace configuration string
        /// </summary>
        private void addTrace(string TraceConfig)
        {
            // Local vectors for plotting
            double[] t;
            double[] v;

            int id = 0;
            // The text before the first ';' is the reader key, and the whole string is handed to
            // Traces.add as the configuration. For example, "Cir.R1:Voltage;..." yields the key
            // "Cir.R1:Voltage". Without a ';' the entire string is the key and default styling is
            // used.
            int configOffset = TraceConfig.IndexOf(';');

            string RefDes; 
            if (configOffset < 0)
                RefDes = TraceConfig;
            else
                RefDes = TraceConfig.Substring(0, configOffset);

            // An entry the reader marks invalid is skipped without plotting and without an error.
            if (CSV_Reader.Traces[RefDes].Valid == false)
                return;

            if (CSV_Reader.Traces.isDigital(RefDes) == true)
            {
                // The caller's SuspendRefresh value is saved and restored instead of being reset
                // to false. This keeps a bulk load from setAllDisplayedSignals suspended until its
                // last trace is added.
                bool pc_setup = pcDigital.SuspendRefresh;
                pcDigital.SuspendRefresh = true;

                CSV_Reader.getTrace(out t, out v, RefDes);

                // Create the trace and get the trace ID from the plot object
                if (configOffset < 0)
                    id = pcDigital.Traces.add(LineTypes.Solid, Color.Blue, 1, RefDes, true);
                else
                    id = pcDigital.Traces.add(TraceConfig, true);

                pcDigital.Traces[id].loadPoints(t, v);
                CSV_Reader.Traces[RefDes].Visible = true;
                // The stored TraceID links the reader entry to the plot trace. removeTrace,
                // getPlotTraceConfig and assignTraceToAxis depend on it.
                CSV_Reader.Traces[RefDes].TraceID = id;
                
                // Automatically center -0.5
                pcDigital.scaleY(-0.5, Math.Max(5.0, pcDigital.Traces.Count * 1.5 + 0.5));
                
                // Autoscale X axis if needed
                if (pcAnalog.Traces.Count == 0 && pcDigital.Traces.Count == 1)
                    pcDigital.scaleXY(true, false);

                pcDigital.SuspendRefresh = pc_setup;
            }
            else
            {
                bool pc_setup = pcAnalog.SuspendRefresh;
                pcAnalog.SuspendRefresh = true;


                CSV_Reader.getTrace(out t, out v, RefDes);

                // Create the trace and get the trace ID from the plot object
                // If configOffset is known, use it right away
                if(configOffset < 0)
                    id = pcAnalog.Traces.add(LineTypes.Solid, getTraceColor(RefDes), 1, RefDes, false);
                else
                    id = pcAnalog.Traces.add(TraceConfig, false);
                pcAnalog.Traces[id].loadPoints(t, v);
                CSV_Reader.Traces[RefDes].Visible = true;
                CSV_Reader.Traces[RefDes].TraceID = id;
                
                // Autoscale X axis if needed
                if (pcAnalog.Traces.Count == 1 && pcDigital.Traces.Count == 0)
                    pcAnalog.scaleXY(true, true);

                // Visible and TraceID must be set before splitAxisY, because it reads them from
                // the reader to place traces on axes.
                if (SmartAxisAssignment)
                    splitAxisY();
                pcAnalog.AxisY.scaleAll();

                pcAnalog.SuspendRefresh = pc_setup;
            }
        }

        /// <summary>
        /// Remove a trace of signal Signal associated with component RefDes from the plot
        /// </summary>
        private void removeTrace(string RefDes, string Signal)
        {
            string RefDesSignal = RefDes + ":" + Signal;

            if (CSV_Reader.Traces.isDigital(RefDesSignal) == true)
            {
                bool pc_setup = pcDigital.SuspendRefresh;
                pcDigital.SuspendRefresh = true;

                // The plot trace is removed while TraceID still holds its id; the id is reset to
                // -1 only afterwards.
                pcDigital.Traces.remove(CSV_Reader.Traces[RefDesSignal].TraceID);                
                CSV_Reader.Traces[RefDesSignal].Visible = false;
                CSV_Reader.Traces[RefDesSignal].TraceID = -1;
                pcDigital.scaleY(-0.5, Math.Max(5.0, pcDigital.Traces.Count * 1.5 + 0.5));

                pcDigital.SuspendRefresh = pc_setup;
            }
            else
            {
                bool pc_setup = pcAnalog.SuspendRefresh;
                pcAnalog.SuspendRefresh = true;

                pcAnalog.Traces.remove(CSV_Reader.Traces[RefDesSignal].TraceID);
                // Visible is cleared before splitAxisY runs, so the removed trace, now with
                // TraceID -1, is not looked up on the plot.
                CSV_Reader.Traces[RefDesSignal].Visible = false;
                CSV_Reader.Traces[RefDesSignal].TraceID = -1;

                if (SmartAxisAssignment)
                    splitAxisY();
                pcAnalog.AxisY.scaleAll();

                pcAnalog.SuspendRefresh = pc_setup;
            }
        }

        /// <summary>
        /// Remove all visible traces
        /// </summary>
        private void removeAllTraces()
        {
            // Only traces marked Visible are removed.
            for (int i = 0; i < CSV_Reader.Traces.Count; i++)
                if (CSV_Reader.Traces[i].Visible)
                    removeTrace(CSV_Reader.Traces[i].RefDes, CSV_Reader.Traces[i].Signal);
        }

        /// <summary>
        /// Assigns different colors for specific traces characteristics
        /// </summary>
        private Color getTraceColor(string Reference)
        {
            int TraceCnt;

            // Alternative color scheme
            if (VIS_ColorScheme == true)
            {
                // Signal names are matched exactly. Only "Voltage" and "Current" get their own
                // color, and everything else is dark green, the same grouping splitAxisY uses.
                switch (CSV_Reader.Traces[Reference].Signal)
                {
                    case "Voltage":
                        return Color.FromArgb(TraceTransparency, Color.Blue);
                    case "Current":
                        return Color.FromArgb(TraceTransparency, Color.Red);
                    default:
                        return Color.FromArgb(TraceTransparency, Color.DarkGreen);
                }
            }

            // Standard color scheme
            TraceCnt = pcAnalog.Traces.Count % 9;
            switch (TraceCnt)
            {
                case (0):
                    return Color.FromArgb(TraceTransparency, Color.Blue);
                case (1):
                    return Color.FromArgb(TraceTransparency, Color.Red);
                case (2):
                    return Color.FromArgb(TraceTransparency, Color.Green);
                case (3):
                    return Color.FromArgb(TraceTransparency, Color.Orange);
                case (4):
                    return Color.FromArgb(TraceTransparency, Color.Gray);
                case (5):
                    return Color.FromArgb(TraceTransparency, Color.Black);
                case (6):
                    return Color.FromArgb(TraceTransparency, Color.Brown);
                case (7):
                    return Color.FromArgb(TraceTransparency, Color.LightBlue);
                case (8):
                    return Color.FromArgb(TraceTransparency, Color.DarkGreen);
            }

            return Color.FromArgb(TraceTransparency, Color.Blue);
        }

        /// <summary>
        /// Split vertical axis intelligently into different groups:
        /// 1) Voltage 2) Current 3) Other
        /// </summary>
        private void splitAxisY()
        {
            // Remove all plot control axis
            pcAnalog.AxisY.removeAll();

            // Local variable
            bool[] axisRequired = { false, false, false };
            int axisCounter;
            int[] axisAssign = { 0, 0, 0 };

            // Figure out which axis are required for display
            for (int i = 0; i < CSV_Reader.Traces.Count; i++)
            {
                if (CSV_Reader.Traces[i].Digital == false && CSV_Reader.Traces[i].Visible == true)
                {
                    switch (CSV_Reader.Traces[i].Signal)
                    {
                        case "Voltage":
                            axisRequired[0] = true;
                            break;
                        case "Current":
                            axisRequired[1] = true;
                            break;
                        default:
                            axisRequired[2] = true;
                            break;
                    }
                }
            }

            // Assign axis counter
            axisCounter = 1;
            for (int i = 0; i < 3; i++)
            {
                if (axisRequired[i] == true)
                    axisAssign[i] = axisCounter++;
            }

            // Add the axis in the respective sequence
            for(int i = 0; i < 3; i ++)
            {
                if (axisAssign[i] > 0)
                {
                    if (axisAssign[i] > 1)
                        pcAnalog.AxisY.add();

                    // Both calls work on AxisY.Active, so they rely on add() leaving the new axis
                    // active.
                    assignAxisTitle(i);
                    assignTraceToAxis(i);
                }
            }
        }

        /// <summary>
        /// Assigns a default axis title based on a numeric value of zero to two
        /// 0 = Voltage
        /// 1 = Current
        /// 2 = Other
        /// </summary>
        private void assignAxisTitle(int axis)
        {
            switch (axis)
            {
                case (0):
                    pcAnalog.AxisY.Active.AxisTitleText = "Voltage [V]";
                    break;
                case (1):
                    pcAnalog.AxisY.Active.AxisTitleText = "Current [A]";
                    break;
                case (2):
                    pcAnalog.AxisY.Active.AxisTitleText = "Signals";
                    break;
                default:
                    pcAnalog.AxisY.Active.AxisTitleText = "";
                    break;
            }
        }

        /// <summary>
        /// Assigns a trace to a certain axis based on a numeric value of zero to two
        /// 0 = Voltage
        /// 1 = Current
        /// 2 = Other
        /// </summary>
        private void assignTraceToAxis(int axis)
        {
            for (int i = 0; i < CSV_Reader.Traces.Count; i++)
            {
                if (CSV_Reader.Traces[i].Digital == false && CSV_Reader.Traces[i].Visible == true)
                {
                    // && binds tighter than ||, so each line forms one group. Group 2 takes every
                    // signal that is not exactly "Voltage" or "Current".
                    if (axis == 0 && CSV_Reader.Traces[i].Signal == "Voltage" ||
                        axis == 1 && CSV_Reader.Traces[i].Signal == "Current" ||
                        axis == 2 && CSV_Reader.Traces[i].Signal != "Voltage" && CSV_Reader.Traces[i].Signal != "Current")
                    {
                        pcAnalog.Traces[CSV_Reader.Traces[i].TraceID].AxisY = pcAnalog.AxisY.Active;
                    }
                }
            }
        }

        #endregion

        #region *** Utility Methods - trace and name handling ***

        /// <summary>
        /// Selects the treenode and the subsequent signal entry given an existing
        /// signal descriptor.
        /// </summary>
        /// <param name="RefDesSignal">A signal descriptor of the form Category.Type.Name:Signal</param>
        private void selectRefDesSignal(string RefDesSignal)
        {
            // Selecting the node raises AfterSelect, which refills lvSignals with that component's
            // signals before the search below runs.
            TreeNode n = getNodeWithRefDes(RefDesSignal);
            if (n != null)
            {
                tvComponents.SelectedNode = n;
            }

            // Select the corresponding signal
            string[] s = RefDesSignal.Split(new char[] { ':' });
            if (s.Length > 1)
            {
                for (int i = 0; i < lvSignals.Items.Count; i++)
                {
                    if (lvSignals.Items[i].Text == s[1])
                    {
                        lvSignals.Items[i].Selected = true;
                        return;
                    }
                }
            }
        }

        #endregion

        #region *** User Interface Event Handlers ***

        /// <summary>
        /// Event called by the plot control when the user clicks on a trace;
        /// highlights the trace and selects its signal.
        /// </summary>
        private void OnTraceClicked(object sender, PlotControl.PlotControlEventArgs e)
        {
            PlotControl pc = (PlotControl)sender;

            // A TraceID of -1 is ignored.
            if (e.TraceID == -1)
                return;

            pc.Traces[e.TraceID].highLightTrace(1000);
            // For traces added without a configuration, the label is the "RefDes:Signal" key,
            // which selectRefDesSignal splits again.
            selectRefDesSignal(pc.Traces[e.TraceID].TraceLabel);
        }

        /// <summary>
        /// Lists all available signals once a user has clicked on a tree node.
        /// </summary>
        private void tvComponents_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (lockEvents)
                return;

            string RefDes = e.Node.Text;

            // The root has no signals of its own, so the list is just emptied.
            if (e.Node.Level == 0)
            {
                lvSignals.Items.Clear();
                return;
            }

            // Obtain full path to node
            RefDes = getRefDesPath(e.Node);

            // List all signals of component RefDes in the list view
            lvSignals.Items.Clear();
            string[] Signals = CSV_Reader.Traces.getSignals(RefDes);
            // Setting Checked raises ItemCheck. The lock keeps those calls from adding or removing
            // traces while the list only mirrors the reader state.
            lockEvents = true;
            for (int i = 0; i < Signals.Length; i++)
            {
                ListViewItem Item = lvSignals.Items.Add(Signals[i]);
                // The two-part indexer looks up the entry for this component and signal.
                Item.Checked = CSV_Reader.Traces[RefDes, Signals[i]].Visible;
            }
            lockEvents = false;
        }

        /// <summary>
        /// Plots traces that are clicked on in the list view.
        /// </summary>
        private void lvSignals_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lockEvents)
                return;

            // Mark the checked trace
            lvSignals.Items[e.Index].Selected = true;

            // The list holds items only after a non-root node is selected, so SelectedNode is the
            // component the clicked signal belongs to.
            TreeNode n = tvComponents.SelectedNode;
            string RefDes = getRefDesPath(n);
            string Signal = lvSignals.Items[e.Index].Text;

            // Add or remove the respective trace
            if (e.NewValue == CheckState.Checked)
            {
                addTrace(RefDes, Signal);
            }
            else
            {
                removeTrace(RefDes, Signal);
            }
        }

        /// <summary>
        /// Expands or collapses the right side panel
        /// </summary>
        private void bnCollapse_Click(object sender, EventArgs e)
        {
            pSigSelection.Visible = !pSigSelection.Visible;
            if (pSigSelection.Visible)
                bnCollapse.Image = Properties.Resources.doublearrowright;
            else
                bnCollapse.Image = Properties.Resources.doublearrowleft;
        }

        /// <summary>
        /// Shows or hides the digital signal plots.
        /// </summary>
        private void cbDigital_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;

            // Panel1 holds the digital plot and Panel2 the analog plot.
            splitContainer1.Panel1Collapsed = !box.Checked;
        }

        /// <summary>
        /// Shows or hides the analog signal plots.
        /// </summary>
        private void cbAnalog_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;

            splitContainer1.Panel2Collapsed = !box.Checked;
        }

        /// <summary>
        /// Opens the adds view dialog
        /// </summary>
        private void bnAddView_Click(object sender, EventArgs e)
        {
            frmAddView f = new frmAddView();
            // The suggested name counts existing views; with two saved views it is "View3".
            f.ViewName = "View" + (listFavorites.Count + 1).ToString("0");
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The saved value is the '|' separated string from getAllDisplayedSignals, which
                // listFavorites_Button2_Clicked later passes back to setAllDisplayedSignals.
                listFavorites.AddItem(f.ViewName, getAllDisplayedSignals());
            }
        }

        /// <summary>
        /// Click on item in favorites list box
        /// </summary>
        private void listFavorites_Button2_Clicked(object sender, ListFavorites.ListFavoritesEventArgs e)
        {
            setAllDisplayedSignals(e.Value);
        }

        /// <summary>
        /// Expands or collapses the left side favorites panel
        /// </summary>
        private void bnCollapseFavorites_Click(object sender, EventArgs e)
        {
            tlpFavorites.Visible = !tlpFavorites.Visible;
            if (tlpFavorites.Visible)
                bnCollapseFavorites.Image = Properties.Resources.doublearrowleft;
            else
                bnCollapseFavorites.Image = Properties.Resources.doublearrowright;
        }

        #endregion

    }
}
