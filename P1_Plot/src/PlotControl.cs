/*
 * A WinForms user control that draws a chart from two axis collections, a trace collection and a
 * cursor collection, all of which receive this control as owner. Each paint first derives the
 * chart rectangle from the control size, the margins and the number of extra axes, then updates
 * the axis scales and draws area, grids, traces, axes and cursors in that order. Left-button input
 * runs a small state machine: mouse down picks a state, mouse move applies incremental pixel
 * deltas, mouse up applies the last delta and returns to idle. A right click on a trace stores its
 * index in the context menu's Tag, which every menu handler reads back. Synchronized plots share
 * the widest Y-axis margin and, through propagateScaleX, the active X range.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace P1_Plot
{
    public partial class PlotControl : UserControl
    {
        /// <summary>
        /// Raised after a left press and release within 2 px of each other, with the index of the
        /// nearest trace, and only when a trace was found.
        /// </summary>
        public event EventHandler<PlotControlEventArgs> OnTraceClicked;
        /// <summary>
        /// When a handler is attached it replaces the built-in trace context menu and highlighting.
        /// </summary>
        public event EventHandler<PlotControlEventArgs> OnTraceRightClicked;

        /// <summary>
        /// Pixel margins between the control edge and the chart rectangle; the public setters clamp
        /// them, while the constructor writes defaults straight into the fields.
        /// </summary>
        private ChartOffsetData ChartOffset = new ChartOffsetData();
        private class ChartOffsetData
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        /// <summary>
        /// TraceID indexes Traces; Location is the mouse-down point for a left click and the
        /// mouse-up point for a right click.
        /// </summary>
        public class PlotControlEventArgs : EventArgs
        {
            public int TraceID;
            public Point Location;

            public PlotControlEventArgs(int TraceID, Point Location)
            {
                this.TraceID = TraceID;
                this.Location = Location;
            }
        }

        /// <summary>
        /// Set in OnMouseDown and reset to IDLE in OnMouseUp; OnMouseMove and OnMouseUp branch on
        /// it, so a state left set keeps steering every later mouse move.
        /// </summary>
        private enum PlotState
        { 
          IDLE, //mouse position is irrelevant
          ZOOMING, //a rectangle is drawn, when the mouse is released the chart is scaled to the rect containing the rectangle
          DRAGING_GRAPH, //dragging the active axes of the chart
          DRAGING_GRAPH_ALL, //dragging all axes of the chart
          DRAGING_CURSORBOX, //dragging the cursor label box
        }


        private PlotTraceCollection pTraces;
        private PlotAxisCollection pAxisX;
        private PlotAxisCollection pAxisY;
        private PlotCursorCollection pCursors;
        /// <summary>
        /// Client-pixel rectangle of the plotting area, recomputed by updateChartArea on every
        /// paint and by the offset setters.
        /// </summary>
        private Rectangle pChartArea;

        /// <summary>
        /// Kept unchanged for the whole press so OnMouseUp can tell a click from a drag, whereas
        /// StartPoint moves with each drag step.
        /// </summary>
        private Point MouseDownPoint;
        private Point StartPoint;
        private Point EndPoint;
        private PlotState State;

        /// <summary>
        /// Held in screen coordinates because ControlPaint.DrawReversibleFrame draws on the screen;
        /// drawing the same frame twice erases it.
        /// </summary>
        private Rectangle FrameRect;

        /// <summary>
        /// Enabled with this plot when it gains focus and disabled when it loses focus.
        /// </summary>
        private PlotToolStrip pPlotToolStrip;

        //synchronization
        private PlotControl[] pSynchronizedPlots;

        //options
        private bool AllowTraceDialog_;
        /// <summary>
        /// Read-only view used by the mouse handlers for hit tests and for clamping cursor
        /// positions.
        /// </summary>
        internal Rectangle ChartArea { get { return pChartArea;}}

        private Color pChartAreaColor;
        /// <summary>
        /// Derived from pChartAreaColor in the ChartAreaColor setter and used for the outline drawn
        /// around the chart area.
        /// </summary>
        private Color ChartFrameColor;
        private Color pChartAreaShadowColor;
        private int pChartAreaShadowWidth;
        
        /// <summary>
        /// While true, Refresh and RefreshAll return without repainting.
        /// </summary>
        private bool SuspendRefresh_;

        public PlotToolStrip PlotToolBar {
          get { return pPlotToolStrip; }
          set { pPlotToolStrip = value; }
        }

        public PlotTraceCollection Traces { get { return pTraces; }}
        public PlotAxisCollection AxisX { get { return pAxisX; } }
        public PlotAxisCollection AxisY { get { return pAxisY; } }
        public PlotCursorCollection Cursor12 { get { return pCursors; } }
        /// <summary>
        /// Reads and writes the title of whichever X axis is currently active, so the result
        /// changes after the X key cycles the active axis.
        /// </summary>
        public string ActiveAxisTitleX {
          get {
            return AxisX.Active.AxisTitleText;
          }
          set {
            AxisX.Active.AxisTitleText = value;
          }
        }

        public string ActiveAxisTitleY {
          get {
            return AxisY.Active.AxisTitleText;
          }
          set {
            AxisY.Active.AxisTitleText = value;
          }
        }

        /// <summary>
        /// Besides repainting through RefreshAll, these plots feed into updateChartArea, which
        /// widens this plot's left margin to the largest extra Y-axis margin among them so that the
        /// chart areas line up.
        /// </summary>
        public PlotControl[] SynchronizedPlots {
          get { return pSynchronizedPlots; }
          set { pSynchronizedPlots = value; }
        }


        // Options
        public bool AllowTraceDialog {
          get { return AllowTraceDialog_; }
          set { AllowTraceDialog_ = value;}
        }

        //Chart Offset
        public int ChartOffsetTop {
          get { return ChartOffset.Top;}
          // Clamped to 0..100: for example 150 becomes 100 and -5 becomes 0.
          set {
            ChartOffset.Top =Math.Max(Math.Min(value, 100), 0);
            updateChartArea();
            Refresh();
          }
        }
        
        public int ChartOffsetBottom {
          get { return ChartOffset.Bottom; }
          set {
            // Clamped to 0..150, a wider range than the top margin.
            ChartOffset.Bottom = Math.Max(Math.Min(value, 150), 0);
            updateChartArea();
            Refresh();
          }
        }

        public int ChartOffsetLeft {
          get { return ChartOffset.Left; }
          set {
            // Clamped to 0..500; unlike the top and bottom setters this one repaints the
            // synchronized plots as well.
            ChartOffset.Left = Math.Max(Math.Min(value, 500), 0);
            updateChartArea();
            RefreshAll();
          }
        }

        public int ChartOffsetRight {
          get { return ChartOffset.Right; }
          set {
            // Clamped to 0..100 and, like the left margin, followed by a repaint of synchronized
            // plots.
            ChartOffset.Right = Math.Max(Math.Min(value, 100), 0);
            updateChartArea();
            RefreshAll();
          }
        }

        public Color ChartAreaColor {
          get { return pChartAreaColor;}
          set {
            pChartAreaColor = value;
            // Each channel is scaled by 0.8 and truncated, with full alpha; the default White
            // (255,255,255) gives a frame of (204,204,204).
            ChartFrameColor = Color.FromArgb((int)(0.8 * pChartAreaColor.R), (int)(0.8 * pChartAreaColor.G), (int)(0.8 * pChartAreaColor.B));
            Refresh();
          }
        }

        public Color ChartAreaShadowColor {
          get { return pChartAreaShadowColor; }
          set {
            pChartAreaShadowColor = value;
            Refresh();
          }
        }

        public int ChartAreaShadowWidth {
          get { return pChartAreaShadowWidth; }
          // Negative widths become 0; no repaint is triggered here, so the new width shows on the
          // next paint.
          set { pChartAreaShadowWidth = Math.Max(value, 0); }
        }

        public bool SuspendRefresh {
          get { return SuspendRefresh_; }
          set {
            // Setting false repaints this plot and its synchronized plots at once; setting true
            // makes RefreshAll return immediately.
            SuspendRefresh_ = value;
            RefreshAll();
          }
        }

#region setup

        //---------------------------------------------------------------------
        // setup
        //---------------------------------------------------------------------

        public PlotControl()
        {
            // Creates the context menu, its items and the colour dialog used by the menu handlers.
            InitializeComponent();
            //x-axis
            pAxisX = new PlotAxisCollection(PlotAxisDirections.Horizontal, this);
            //y-axis
            pAxisY = new PlotAxisCollection(PlotAxisDirections.Vertical, this);
            
            // Each collection starts with one axis; updateChartArea adds margin only for axes
            // beyond the first.
            AxisX.add();
            AxisY.add();
            
            // Written to the field directly, so the setters' clamping and repaint do not run
            // during construction.
            ChartOffset.Left = 65;
            ChartOffset.Right = 10;
            ChartOffset.Top = 10;
            ChartOffset.Bottom = 45;

            //traces
            pTraces = new PlotTraceCollection(this);
            // Goes through the setter so that ChartFrameColor is derived as well.
            ChartAreaColor = Color.White;
            ChartAreaShadowColor = Color.FromArgb(255, 240, 240, 250);
            ChartAreaShadowWidth = 6;
            //cursors
            pCursors = new PlotCursorCollection(this);

            State = PlotState.IDLE;
        }


#endregion

#region refresh

    /// <summary>
    /// Every Refresh call in this class and from OnResize passes through here and is dropped while
    /// SuspendRefresh is set.
    /// </summary>
    public override void Refresh() {
      if (!SuspendRefresh) base.Refresh();
    }
    

    /// <summary>
    /// Repaints this plot first, then calls Refresh on each synchronized plot, which each skip if
    /// their own SuspendRefresh is set.
    /// </summary>
    public void RefreshAll() {
      if (SuspendRefresh) return;

      base.Refresh();

      if (SynchronizedPlots != null) {
        for (int i = 0; i < SynchronizedPlots.Length; i++) {
          SynchronizedPlots[i].Refresh();
        }
      }
    }
#endregion


#region paint, mouse & key events

    //---------------------------------------------------------------------
    // paint
    //---------------------------------------------------------------------
    protected override void OnPaint(PaintEventArgs pe)
    {
        // The focus rectangle spans the whole client area and is drawn even when the chart is too
        // small to paint.
        drawFocus(pe.Graphics);

        //only redraw when there is a chart to draw
        if (updateChartArea()) {
          // Scales are updated only after updateChartArea has sized the chart, because the pixel
          // mapping of each axis depends on that rectangle.
          AxisX.updateScale();
          AxisY.updateScale();
          // Later layers paint over earlier ones: traces over the grid, axes over traces, cursors
          // on top of everything.
          drawChartArea(pe.Graphics);
          AxisX.drawGrid(pe.Graphics);
          AxisY.drawGrid(pe.Graphics);
          Traces.drawAll(pe.Graphics);
          AxisX.drawAxis(pe.Graphics);
          AxisY.drawAxis(pe.Graphics);
          pCursors.draw(pe.Graphics);
        }

    }

    /// <summary>
    /// A new size changes the chart rectangle, which the next paint recomputes.
    /// </summary>
    protected override void OnResize(EventArgs e) {
      base.OnResize(e);
      Refresh();
    }

    //---------------------------------------------------------------------
    // mouse
    //-------
    protected override void OnMouseDown(MouseEventArgs e) {
      //the following section defines how the plot reacts on mouse actions

      //
      // 1. make sure the mouse is within the chart area
      if (!ChartArea.Contains(e.Location)) return;


      //left button
      if (e.Button == MouseButtons.Left) {
        
        // Taking focus routes keys to this plot and, through OnGotFocus, enables the tool strip.
        this.Focus();
        MouseDownPoint = e.Location;

        //
        // 2. check what should happen (unsuspecious keys, shift-draging, control-zoom, move cursor labels)
        if (pCursors.areOn()) {
          // With cursors shown, a left press only starts a state inside the label box; elsewhere
          // the state stays IDLE and OnMouseMove moves the active cursor while the button is held.
          if (pCursors.LabelBox.Contains(e.Location)) {
            State = PlotState.DRAGING_CURSORBOX;
            pCursors.startDragingLabelBox(e.Location);
          }
        }
        else {
          //control-zoom
          if ((ModifierKeys & Keys.Control) == Keys.Control) {
            State = PlotState.ZOOMING;
            StartPoint = e.Location;
            EndPoint = e.Location;
            // The frame starts with zero size at the screen position of the press.
            FrameRect = new Rectangle(this.PointToScreen(StartPoint), Size.Empty);
          }

          //shift-scroll
          else if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
            State = PlotState.DRAGING_GRAPH_ALL;
            // Every axis saves its scale before an all-axes drag so undoScaling can restore the
            // active pair.
            AxisX.pushScale();
            AxisY.pushScale();
            StartPoint = e.Location;
          }

          //normal drag
          else {
            State = PlotState.DRAGING_GRAPH;
            // A plain drag saves and later moves only the active X and Y axes.
            AxisX.Active.pushScale();
            AxisY.Active.pushScale();
            StartPoint = e.Location;
          }
        }
      }

    }

    protected override void OnMouseMove(MouseEventArgs e) {
      
      //dragin
      if (State == PlotState.DRAGING_GRAPH) {
        // Only the delta since the previous move is applied, then StartPoint advances; a press at
        // x=100 moving to 105 and then 112 calls moveXY with 5 and then 7, 12 px in total.
        moveXY(e.X - StartPoint.X, e.Y - StartPoint.Y);
        StartPoint = e.Location;
        Cursor = Cursors.SizeAll;
        RefreshAll();
      }

      //dragin multiple
      else if (State == PlotState.DRAGING_GRAPH_ALL) {
        moveAllXY(e.X - StartPoint.X, e.Y - StartPoint.Y);
        StartPoint = e.Location;
        Cursor = Cursors.SizeAll;
        RefreshAll();
      }

      //zooming
      else if (State == PlotState.ZOOMING) {
        // The old frame is erased by drawing it again before resizing; width and height go
        // negative when dragging left or up.
        ControlPaint.DrawReversibleFrame(FrameRect, Color.Black, FrameStyle.Dashed);
        FrameRect.Width = e.X - StartPoint.X;
        FrameRect.Height = e.Y - StartPoint.Y;
        ControlPaint.DrawReversibleFrame(FrameRect, Color.Black, FrameStyle.Dashed);
      }

      //drag cursorbox
      else if (State == PlotState.DRAGING_CURSORBOX) {
        pCursors.moveLabelBox(e.Location);
        StartPoint = e.Location;
        Cursor = Cursors.SizeAll;
        Refresh();
      }

      //drag cursor1
      else if (pCursors.Cursor1.isOn && e.Button == MouseButtons.Left) {
        // The position is clamped into the chart area; with defaults (X 65, width 125, so Right
        // 190) a mouse at x=200 places the cursor at 190.
        Point pos = new Point(Math.Min(Math.Max(e.X, ChartArea.X), ChartArea.Right), Math.Min(Math.Max(e.Y, ChartArea.Top), ChartArea.Bottom));
        pCursors.Active.setCursorXY(pos);
        Refresh();
      }
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      //drag end
      if (State == PlotState.DRAGING_GRAPH) {
        // Applies the movement left since the last OnMouseMove, so no pixels of the drag are lost.
        moveXY(e.X - StartPoint.X, e.Y - StartPoint.Y);
        Cursor = Cursors.Default;
        State = PlotState.IDLE;
        
        // A release within 2 px of the press on both axes counts as a click; down at (100,50) and
        // up at (102,49) qualifies, and -1 from the search means no trace.
        if (Math.Abs(MouseDownPoint.X - e.X) <= 2 && Math.Abs(MouseDownPoint.Y - e.Y) <= 2) {
          if (OnTraceClicked != null) {
            int minID = Traces.getTraceWithMinDistanceTo(e.X, e.Y);
            if (minID != -1) OnTraceClicked(this, new PlotControlEventArgs(minID, MouseDownPoint));
          }
        }
        
        RefreshAll();
      }

      //drag end multiple
      else if (State == PlotState.DRAGING_GRAPH_ALL) {
        moveAllXY(e.X - StartPoint.X, e.Y - StartPoint.Y);
        Cursor = Cursors.Default;
        State = PlotState.IDLE;
        RefreshAll();
      }

      //zoom end
      else if (State == PlotState.ZOOMING) {
        // Erases the last frame drawn by OnMouseMove before any repaint.
        ControlPaint.DrawReversibleFrame(FrameRect, Color.Black, FrameStyle.Dashed);
        EndPoint = e.Location;
        //rect is larger than 2x2 => zoom
        if (Math.Abs(StartPoint.X - EndPoint.X) > 2 && Math.Abs(StartPoint.Y - EndPoint.Y) > 2) {
          // Corner pixels are converted to values by the active axes and passed in drag order, so
          // the minimum may be the larger value; a press without a wide enough drag ends without
          // rescaling.
          scaleXY(AxisX.Active.Pix2Val(StartPoint.X), AxisX.Active.Pix2Val(EndPoint.X), AxisY.Active.Pix2Val(StartPoint.Y), AxisY.Active.Pix2Val(EndPoint.Y));
        }
        State = PlotState.IDLE;
        RefreshAll();
      }
      //cursorbox moved
      else if (State == PlotState.DRAGING_CURSORBOX) {
        pCursors.moveLabelBox(e.Location);
        Cursor = Cursors.Default;
        State = PlotState.IDLE;
        Refresh();
      }
      else if (e.Button == MouseButtons.Right) {
        // Reached only when no drag state is active, so a right click during a left drag is not
        // handled here.
        int minID = Traces.getTraceWithMinDistanceTo(e.X, e.Y);
        if (minID != -1) {
          if (OnTraceRightClicked != null) {
            // With a subscriber the event is all that happens: the trace is neither highlighted
            // nor given the built-in menu.
            OnTraceRightClicked(this, new PlotControlEventArgs(minID, e.Location));
          } else {
          //set highlighted
          Traces[minID].HighLighted = true;
          Refresh();
          //open context menu
          setTraceContextMenu(minID);
          // setTraceContextMenu stores the trace index in the menu Tag before the menu opens; the
          // highlight is cleared either by the chosen item's handler or by
          // contextMenuTrace_Closed.
          contextMenuTrace.Show(PointToScreen(e.Location));
          }
        }
      }
      else State = PlotState.IDLE;
    }

    protected override void OnMouseWheel(MouseEventArgs e) {
      //check if mouse is over the chart
      if (ChartArea.Contains(e.X, e.Y)) {
        double dx, dy;

        if ((ModifierKeys & Keys.Control) == Keys.Control) {
          // One wheel notch reports a Delta of 120, so dx or dy is ±1 per notch; Control selects
          // the X axis, otherwise Y is used.
          dx = e.Delta / 120.0;
          dy = 0;
        }
        else {
          dx = 0;
          dy = e.Delta / 120.0;
        }
        if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
          // Shift zooms by 1.2 per notch: one notch gives 1.2, one notch the other way gives
          // 1/1.2, about 0.833.
          zoomXY(Math.Pow(1.2, dx), Math.Pow(1.2, dy));
        }
        else {
          // Without Shift each notch scrolls by 0.1, with the Y direction sign reversed.
          scrollXY(0.1 * dx, -0.1 * dy);
        }
        RefreshAll();
      }
    }

    /// <summary>
    /// Arrow and Tab keys are seen here before WinForms uses them for focus navigation, which
    /// OnKeyDown would not catch.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
      bool handled = false;

      switch (keyData) {
        case Keys.Left | Keys.Shift:
          // A cursor move is tried first; only when it reports false does the key fall back to
          // acting on the active axis.
          handled = pCursors.moveActiveCursor(-1);
          //if not cursor is available, then zoom
          if (!handled) AxisX.Active.zoom(1.2);
          // Forced true so the key is consumed even when neither the cursor nor the axis changed
          // anything.
          handled = true;
          RefreshAll();
          break;
        case Keys.Left:
          handled = pCursors.moveActiveCursor(-2);
          //if not cursor is available, then scroll
          if (!handled) scrollXY(-0.05, 0);
          handled = true;
          RefreshAll();
          break;
        case Keys.Left | Keys.Control:
          handled = pCursors.moveActiveCursor(-3);
          if (!handled) scrollXY(-0.2, 0);
          handled = true;
          RefreshAll();
          break;

        case Keys.Right | Keys.Shift:
          handled = pCursors.moveActiveCursor(1);
          //if not cursor is available, then zoom
          if (!handled) AxisX.Active.zoom(1 / 1.2);
          handled = true;
          RefreshAll();
          break;
        case Keys.Right:
          handled = pCursors.moveActiveCursor(2);
          //if not cursor is available, then scroll
          if (!handled) scrollXY(0.05, 0);
          handled = true;
          RefreshAll();
          break;
        case Keys.Right | Keys.Control:
          handled = pCursors.moveActiveCursor(3);
          if (!handled) scrollXY(0.2, 0);
          handled = true;
          RefreshAll();
          break;

        case Keys.Up:
          // Up and Down first ask the active cursor to switch trace; the Control and Shift
          // variants act only while cursors are off but are consumed either way.
          handled = pCursors.nxtTraceActiveCursor();
          if (!handled) scrollXY(0, -0.05);
          handled = true;
          Refresh();
          break;
        case Keys.Up | Keys.Control:
          if (!pCursors.areOn()) scrollXY(0, -0.2);
          handled = true;
          Refresh();
          break;
        case Keys.Up | Keys.Shift:
          if (!pCursors.areOn()) AxisY.Active.zoom(1 / 1.2);
          handled = true;
          Refresh();
          break;

        case Keys.Down:
          handled = pCursors.prvTraceActiveCursor();
          if (!handled) scrollXY(0, 0.05);
          handled = true;
          Refresh();
          break;
        case Keys.Down | Keys.Control:
          if (!pCursors.areOn()) scrollXY(0, 0.2);
          handled = true;
          Refresh();
          break;
        case Keys.Down | Keys.Shift:
          if (!pCursors.areOn()) AxisY.Active.zoom(1.2);
          handled = true;
          Refresh();
          break;

        case Keys.Tab:
          //exchange active cursors
          if (pCursors.Cursor1.isOn && pCursors.Cursor2.isOn) {
           pCursors.Cursor1.isActive = !pCursors.Cursor1.isActive;
           pCursors.Cursor2.isActive = !pCursors.Cursor2.isActive;
           handled = true;
           Refresh();
          }
          break;

      }
      // A key the plot leaves goes on to the form, so its menu shortcuts still work.
      return handled || base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void OnKeyDown(KeyEventArgs e) {
      switch (e.KeyCode) {
        // Fits both active axes to their data with the same call as scaleXY(true, true).
        case Keys.A:
          scaleXY(true, true);
          e.Handled = true;
          RefreshAll();
          break;
        case Keys.O:
          zoomXY(1.2, 1.2);
          e.Handled = true;
          RefreshAll();
          break;
        case Keys.I:
          zoomXY(1.0 / 1.2, 1.0 / 1.2);
          e.Handled = true;
          RefreshAll();
          break;
        case Keys.D:
          // D, P and N report whether the cursor collection acted, and repaint only when it did.
          e.Handled = pCursors.setActiveCursorsXYMinMax();
          if (e.Handled) Refresh();
          break;
        case Keys.P:
          e.Handled = pCursors.setActiveCursorXYMax();
          if (e.Handled) Refresh();
          break;
        case Keys.N:
          e.Handled = pCursors.setActiveCursorXYMin();
          if (e.Handled) Refresh();
          break;
        case Keys.C:
          //copy to clipboard
          if (e.Control) {
            copyToClipboard();
          }
          //toggle cursor
          else {
            pCursors.toggleCursors();
            e.Handled = true;
            Refresh();
          }
          break;
        case Keys.T:
          // T opens the modal traces dialog only when AllowTraceDialog is set; the form is
          // disposed after it closes.
          if (!AllowTraceDialog) break;
          PlotTracesForm pform = new PlotTracesForm(this);
          if (pform.ShowDialog() == DialogResult.OK) {
            e.Handled = true;
          }
          pform.Dispose();
          break;
        case Keys.X:
          // X repaints synchronized plots too, while Y repaints only this plot.
          AxisX.activateNext();
          e.Handled = true;
          RefreshAll();
          break;
        case Keys.Y:
          AxisY.activateNext();
          e.Handled = true;
          Refresh();
          break;
      }
      // Called for every key, handled or not, so KeyDown subscribers still receive it.
      base.OnKeyDown(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // The tool strip is bound to this plot together with the AllowTraceDialog option; the
        // repaint draws the focus rectangle.
        if (PlotToolBar != null) PlotToolBar.Enable(this, AllowTraceDialog);
      Refresh();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        // The repaint removes the focus rectangle drawn by drawFocus.
        if (PlotToolBar != null) PlotToolBar.Disable();
     Refresh();
    }

    private void drawFocus(Graphics g) {
        if (this.Focused) ControlPaint.DrawFocusRectangle(g, this.ClientRectangle);
    }

    
#endregion

#region drawing
    /// <summary>
    /// Fills the chart area with a path gradient from ChartAreaColor at the centre to
    /// ChartAreaShadowColor at the border, then outlines it.
    /// </summary>
    private void drawChartArea(Graphics g) {
        GraphicsPath gp = new GraphicsPath();

        gp.AddRectangle(ChartArea);

        PointF fs = new PointF();

        // FocusScales sets the share of the area filled with the centre colour: width 125 and
        // shadow 6 give 119/131, about 0.908; a shadow wider than the area clamps to 0, making the
        // whole area a gradient.
        fs.X = Math.Min(Math.Max(((float)ChartArea.Width - ChartAreaShadowWidth) / (ChartArea.Width + ChartAreaShadowWidth), 0), 1);
        fs.Y = Math.Min(Math.Max(((float)ChartArea.Height - ChartAreaShadowWidth) / (ChartArea.Height + ChartAreaShadowWidth), 0), 1);

        PathGradientBrush pgb = new PathGradientBrush(gp);

        pgb.SurroundColors = new Color[] { ChartAreaShadowColor };
        pgb.CenterColor = ChartAreaColor;
        pgb.FocusScales = fs;

        g.FillRectangle(pgb, ChartArea);
        pgb.Dispose();
        gp.Dispose();

        // The frame is drawn after the fill so the gradient does not cover it.
        Pen p = new Pen(ChartFrameColor);

        g.DrawRectangle(p, ChartArea);
        p.Dispose();
    }
#endregion

#region Axis
    /// <summary>
    /// Maps a direction to the matching collection; any value other than Horizontal yields AxisY.
    /// </summary>
    internal PlotAxisCollection Axis(PlotAxisDirections Direction) {
      if (Direction == PlotAxisDirections.Horizontal) return AxisX;
      else return AxisY;
    }
    //---------------------------------------------------------------------
    //### updateChartArea ###
    //Purpose : Calculates the plot area
    private bool updateChartArea() {
      //adjust left and right offset to axis count
      int AxisOffset = (AxisY.Count - 1) * AxisY.AxisOffset;

      //if synchronized plots are available, then take that axis offset into consideration
      if (SynchronizedPlots != null) {
        // Uses the largest extra Y-axis margin among this plot and its synchronized plots.
        for (int i = 0; i < SynchronizedPlots.Length; i++) {
          AxisOffset = Math.Max((SynchronizedPlots[i].AxisY.Count - 1) * SynchronizedPlots[i].AxisY.AxisOffset, AxisOffset);
        }
      }

      // With defaults on a 200×150 control and one axis each: X=65, Width=200-65-10=125, Y=10,
      // Height=150-10-45=95.
      pChartArea.X = ChartOffset.Left + AxisOffset;
      pChartArea.Width = Width - ChartOffset.Left - ChartOffset.Right - AxisOffset;
      pChartArea.Y = ChartOffset.Top;
      pChartArea.Height = Height - ChartOffset.Top - ChartOffset.Bottom - (AxisX.Count - 1) * AxisX.AxisOffset;
      // Returns false when either side is 50 px or less, and OnPaint then draws nothing but the
      // focus rectangle.
      return (pChartArea.Width > 50 && pChartArea.Height > 50);
    }
#endregion

#region zooming etc

    //---------------------------------------------------------------------
    //### scrollXY ###
    public void scrollXY(double factorX, double factorY) {
      // Passes relative scroll amounts to the active axes only; callers use 0.05, 0.1 per wheel
      // notch and 0.2.
      AxisY.Active.scroll(factorY);
      AxisX.Active.scroll(factorX);
    }

    //---------------------------------------------------------------------
    //### zoomXY ###
    public void zoomXY(double factorX, double factorY) {
      // Zoom factors go to the active axes only; callers use 1.2 and its reciprocal.
      AxisY.Active.zoom(factorY);
      AxisX.Active.zoom(factorX);
    }

    //---------------------------------------------------------------------
    //### moveXY ###
    //Purpose : 
    //Move by given amount of pixels
    public void moveXY(int x, int y) {
      // Pixel deltas from mouse drags, applied to the active axes only.
      AxisY.Active.move(y);
      AxisX.Active.move(x);
    }

    //---------------------------------------------------------------------
    //### moveAll ###
    public void moveAllXY(int x, int y) {
      // Moves every axis of both collections by the pixel delta, used for Shift-drags.
      AxisY.move(y);
      AxisX.move(x);
    }
    //---------------------------------------------------------------------
    //### scaleXY ###
    public void scaleXY(bool X, bool Y) {
      // The grid unit of the fit depends on the chart area, which a plot that has not been
      // painted yet (for example on a hidden tab page) has not computed.
      updateChartArea();
      // Both flags call scale(true) on each active axis, a single flag calls scale(false) on that
      // axis, and no flag does nothing.
      if (X && Y) { AxisY.Active.scale(true); AxisX.Active.scale(true); } 
      else if (X && !Y) AxisX.Active.scale(false);
      else if (!X && Y) AxisY.Active.scale(false);
    }

    /// <summary>
    /// Passes both value ranges to the active axes; used by the Control-drag zoom.
    /// </summary>
    public void scaleXY(double xmin, double xmax, double ymin, double ymax) {
      AxisX.Active.scale(xmin, xmax);
      AxisY.Active.scale(ymin, ymax);
    }

    public void scaleX(double xmin, double xmax) {
      AxisX.Active.scale(xmin, xmax);
    }

    public void scaleY(double ymin, double ymax) {
      AxisY.Active.scale(ymin, ymax);
    }

    /// <summary>
    /// Orders the two values so MinValue is the smaller; equal values fall to the else branch and
    /// give an empty range.
    /// </summary>
    private void scaleXSync(double xmin, double xmax) {
      if (xmin < xmax) {
        // Sets the range properties directly, and nothing here calls propagateScaleX again.
        AxisX.Active.MinValue = xmin;
        AxisX.Active.MaxValue = xmax;
      }
      else {
        AxisX.Active.MinValue = xmax;
        AxisX.Active.MaxValue = xmin;
      }
    }

    //---------------------------------------------------------------------
    //### undoScale ###
    //Purpose : Pops AxisX and AxisY
    public void undoScaling() {
    
      // Restores the scales saved by pushScale on the active axes, then shares the restored X
      // range; no repaint happens here.
      AxisX.Active.popScale();
      AxisY.Active.popScale();
      propagateScaleX();
    }

    internal void propagateScaleX() {
      //if there are synchronized trace, change scalinginformation for these plot controls
      if (SynchronizedPlots != null) {
        for (int i = 0; i < SynchronizedPlots.Length; i++) {
          // Only the active X range is shared with synchronized plots; Y scaling stays per plot.
          SynchronizedPlots[i].scaleXSync(AxisX.Active.MinValue, AxisX.Active.MaxValue);
        }
      }
    }
#endregion

#region copy to clipboard
        //---------------------------------------------------------------------
    //### copyToClipboard ###
    //Purpose : Copy Plot to Clipboard
    public void copyToClipboard() {
      // Copies pixels from the screen at the control's location, so the plot must be visible and
      // anything overlapping it on screen is captured too.
      Size sizeImage = new Size(Width, Height);
      Point locScreenOrigin = this.PointToScreen(new Point(0, 0));


      Bitmap myBitmap = new Bitmap(sizeImage.Width, sizeImage.Height,
         System.Drawing.Imaging.PixelFormat.Format32bppArgb);

      Graphics canvas = Graphics.FromImage(myBitmap);
      canvas.CopyFromScreen(locScreenOrigin.X, locScreenOrigin.Y,
         0, 0, sizeImage,
         CopyPixelOperation.SourceCopy);
      canvas.Dispose();
      // The bitmap is not disposed: a clipboard may read it later, when a program pastes it.
      Clipboard.SetImage(myBitmap);
    }
#endregion

#region context menu
    //context menus

    private void lineTypeToolStripMenuItem_Click(object sender, EventArgs e) {
    
      // The trace index placed in the menu Tag by setTraceContextMenu, unboxed to int.
      int TID = (int)contextMenuTrace.Tag;
      
      // Selects by the item's Tag string set in the designer; an unknown tag falls back to Solid.
      switch (((ToolStripDropDownItem)sender).Tag.ToString()) {
        case "None":
          Traces[TID].LineType = LineTypes.None;
          break;
        case "Solid":
          Traces[TID].LineType = LineTypes.Solid;
          break;
        case "Dot":
          Traces[TID].LineType = LineTypes.Dot;
          break;
        case "Dash":
          Traces[TID].LineType = LineTypes.Dash;
          break;
        case "StairCase":
          Traces[TID].LineType = LineTypes.StairCase;
          break;
        default:
          Traces[TID].LineType = LineTypes.Solid;
          break;
      }
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void lineWidthToolStripMenuItem_Click(object sender, EventArgs e) {
      int TID = (int)contextMenuTrace.Tag;
     
      // The width items carry Tags "1" to "5", parsed into the line width.
      Traces[TID].LineWidth = int.Parse(((ToolStripDropDownItem)sender).Tag.ToString());
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void lineColorToolStripMenuItem_Click(object sender, EventArgs e) {
      int TID = (int)contextMenuTrace.Tag;
     
      // The dialog opens with the trace's current colour preselected.
      colorDialog.Color = Traces[TID].LineColor;

      // Cancel keeps the colour but, like a choice, ends the highlight.
      if (colorDialog.ShowDialog() != DialogResult.Cancel)
        Traces[TID].LineColor = colorDialog.Color;
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void pointTypeToolStripMenuItem_Click(object sender, EventArgs e) {
    int TID = (int)contextMenuTrace.Tag;
      
      // Unknown tags fall back to no point marker.
      switch (((ToolStripDropDownItem)sender).Tag.ToString()) {
        case "None":
          Traces[TID].PointType = PointTypes.None;
          break;
        case "Rectangular":
          Traces[TID].PointType = PointTypes.Rect;
          break;
        case "Rombus":
          Traces[TID].PointType = PointTypes.Rombus;
          break;
        case "TriangleUp":
          Traces[TID].PointType = PointTypes.TriangleUp;
          break;
        case "TriangleDown":
          Traces[TID].PointType = PointTypes.TriangleDown;
          break;
        case "Circle":
          Traces[TID].PointType = PointTypes.Circle;
          break;
        default:
          Traces[TID].PointType = PointTypes.None;
          break;
      }
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void pointColorToolStripMenuItem_Click(object sender, EventArgs e) {
    int TID = (int)contextMenuTrace.Tag;
     
      // The dialog opens with the current point colour; a Cancel result returns before anything is
      // changed.
      colorDialog.Color = Traces[TID].PointColor;

      if (colorDialog.ShowDialog() == DialogResult.Cancel) return;

      Traces[TID].PointColor = colorDialog.Color;
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void showLabelToolStripMenuItem_Click(object sender, EventArgs e) {
    int TID = (int)contextMenuTrace.Tag;
      
      // Flips label visibility; the menu item's check mark shows the value as it was when the menu
      // opened.
      Traces[TID].TraceLabelVisible = !Traces[TID].TraceLabelVisible;
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void pointSizeToolStripMenuItem_Click(object sender, EventArgs e) {
    int TID = (int)contextMenuTrace.Tag;
      
      // The size items carry Tags "3", "5", "7" and "9".
      Traces[TID].PointSize = int.Parse(((ToolStripDropDownItem)sender).Tag.ToString());
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void contextMenuTrace_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
      // After an item click the item's handler clears the highlight; Escape or a click elsewhere
      // clears it here.
      if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) return;
      int TID = (int)contextMenuTrace.Tag;
      Traces[TID].HighLighted = false;
      Refresh();
    }

    private void setTraceContextMenu(int id) {
      // Stored first, because every menu click handler reads the trace index from this Tag.
      contextMenuTrace.Tag = id;

      //uncheck all points
      foreach (ToolStripMenuItem msi in contextMenuTrace.Items) {
        // Clears all check marks so that none remain from the trace the menu showed last.
        msi.Checked = false;
        foreach (ToolStripMenuItem msd in msi.DropDown.Items) msd.Checked = false;
      }

      //set Linetype
      switch (Traces[id].LineType) {
        case LineTypes.None:
          noneToolStripMenuItem.Checked = true;
          break;
        case LineTypes.Solid:
          solidToolStripMenuItem.Checked = true;
          break;
        case LineTypes.Dash:
          dashCaseToolStripMenuItem.Checked = true;
          break;
        case LineTypes.Dot:
          dotToolStripMenuItem.Checked = true;
          break;
        case LineTypes.StairCase:
          stairCaseToolStripMenuItem.Checked = true;
          break;
        default:
          break;
      }
      //set line width
      switch (Traces[id].LineWidth) {
        // A width outside 1 to 5, such as 6, leaves every width item unchecked.
        case 1:
          point1ToolStripMenuItem.Checked = true;
          break;
        case 2:
          point2ToolStripMenuItem.Checked = true;
          break;
        case 3:
          point3ToolStripMenuItem.Checked = true;
          break;
        case 4:
          point4ToolStripMenuItem.Checked = true;
          break;
        case 5:
          point5ToolStripMenuItem.Checked = true;
          break;
      }
      
      
      switch (Traces[id].PointType) {
        case PointTypes.None:
          noneToolStripMenuItem1.Checked = true;
          break;
        case PointTypes.Rect:
          rectangularToolStripMenuItem.Checked = true;
          break;
        case PointTypes.Rombus:
          rombusToolStripMenuItem.Checked = true;
          break;
        case PointTypes.TriangleUp:
          triangleUpToolStripMenuItem.Checked = true;
          break;
        case PointTypes.TriangleDown:
          triangleDownToolStripMenuItem.Checked = true;
          break;
        case PointTypes.Circle:
          circleToolStripMenuItem.Checked = true;
          break;
      }

      // Sizes other than 3, 5, 7 or 9 leave every size item unchecked.
      switch (Traces[id].PointSize) {
        case 3:
          pointSize3ToolStripMenuItem.Checked = true;
          break;
        case 5:
          pointSize5ToolStripMenuItem.Checked = true;
          break;
        case 7:
          pointSize7ToolStripMenuItem.Checked = true;
          break;
        case 9:
          pointSize9ToolStripMenuItem.Checked = true;
          break;
      }

      showLabelToolStripMenuItem.Checked = Traces[id].TraceLabelVisible;
    }

    

#endregion context menu
  }


}
