/*
 * A toolbar of fifteen image buttons that operates on one PlotControl: scaling, zoom, undoing
 * scaling, cursor placement, grid and Y-axis toggles, a traces dialog, copying to the clipboard
 * and a help window. The constructor builds and wires every button but leaves the whole strip
 * disabled, because every handler except help reaches the plot through the PC field, which stays
 * null until Enable stores a control. Each handler makes one call on the plot or on its Cursor12
 * or axis objects and then repaints. The handlers for auto scale, X scaling, zoom and undo repaint
 * with RefreshAll, while Y scaling, cursor, grid, axis and traces repaint with Refresh.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace P1_Plot
{
    public class PlotToolStrip : ToolStrip
    {
       // Tool Strip Buttons

        private ToolStripButton ButtonAutoScale;
        private ToolStripButton ButtonScaleX;
        private ToolStripButton ButtonScaleY;
        private ToolStripButton ButtonZoomIn;
        private ToolStripButton ButtonZoomOut;
        private ToolStripButton ButtonUndo;

        private ToolStripButton ButtonCursors;
        private ToolStripButton ButtonCursorMax;
        private ToolStripButton ButtonCursorMin;
        private ToolStripButton ButtonCursorMinMax;
        private ToolStripButton ButtonGrid;
        private ToolStripButton ButtonAxisY;
        private ToolStripButton ButtonTraces;
        private ToolStripButton ButtonCopy;
        private ToolStripButton ButtonHelp;

        /// <summary>
        /// Target of every plot handler; null from construction until the first Enable call, and
        /// replaced by each later Enable call.
        /// </summary>
        private PlotControl PC;
        public PlotToolStrip() 
        {
            ButtonAutoScale = new ToolStripButton();
            ButtonScaleX = new ToolStripButton();
            ButtonScaleY = new ToolStripButton();
            ButtonZoomIn = new ToolStripButton();
            ButtonZoomOut = new ToolStripButton();
            ButtonUndo = new ToolStripButton();

            ButtonCursors = new ToolStripButton();
            ButtonCursorMax = new ToolStripButton();
            ButtonCursorMin = new ToolStripButton();
            ButtonCursorMinMax = new ToolStripButton();
            ButtonGrid = new ToolStripButton();
            ButtonAxisY = new ToolStripButton();
            ButtonTraces = new ToolStripButton();
            ButtonCopy = new ToolStripButton();
            ButtonHelp = new ToolStripButton();

            // The order of this array fixes the left-to-right order of the buttons on the strip.
            // The buttons are added before they are configured, which is harmless because no click
            // can arrive during construction.
            this.Items.AddRange(new ToolStripItem[]  {
                    ButtonAutoScale, 
                    ButtonScaleX, 
                    ButtonScaleY, 
                    ButtonZoomIn, 
                    ButtonZoomOut, 
                    ButtonUndo, 
 
                    ButtonCursors, 
                    ButtonCursorMax, 
                    ButtonCursorMin, 
                    ButtonCursorMinMax, 
                    ButtonGrid, 
                    ButtonAxisY, 
                    ButtonTraces, 
                    ButtonCopy, 
                    ButtonHelp});

            // Every button uses the same pattern: the image only, white pixels of the bitmap drawn
            // transparent, a 23 by 22 size, and Text that is not drawn in Image display style but
            // serves as the button's tooltip.
            ButtonAutoScale.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonAutoScale.Image = P1_Plot.Properties.Resources.AutoScale;
            ButtonAutoScale.ImageTransparentColor = Color.White;
            ButtonAutoScale.Name = "AutoScale";
            ButtonAutoScale.Size = new System.Drawing.Size(23, 22);
            ButtonAutoScale.Text = "Auto Scale";
            ButtonAutoScale.Click += new EventHandler(ButtonAutoScale_Click);

            ButtonScaleX.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonScaleX.Image = P1_Plot.Properties.Resources.ScaleX;
            ButtonScaleX.ImageTransparentColor = Color.White;
            ButtonScaleX.Name = "ScaleX";
            ButtonScaleX.Size = new System.Drawing.Size(23, 22);
            ButtonScaleX.Text = "Scale X";
            ButtonScaleX.Click += new EventHandler(ButtonScaleX_Click);

            ButtonScaleY.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonScaleY.Image = P1_Plot.Properties.Resources.ScaleY;
            ButtonScaleY.ImageTransparentColor = Color.White;
            ButtonScaleY.Name = "ScaleY";
            ButtonScaleY.Size = new System.Drawing.Size(23, 22);
            ButtonScaleY.Text = "Scale Y";
            ButtonScaleY.Click += new EventHandler(ButtonScaleY_Click);

            ButtonZoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonZoomIn.Image = P1_Plot.Properties.Resources.ZoomIn;
            ButtonZoomIn.ImageTransparentColor = Color.White;
            ButtonZoomIn.Name = "ZoomIn";
            ButtonZoomIn.Size = new System.Drawing.Size(23, 22);
            ButtonZoomIn.Text = "Zoom In";
            ButtonZoomIn.Click += new EventHandler(ButtonZoomIn_Click);

            ButtonZoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonZoomOut.Image = P1_Plot.Properties.Resources.ZoomOut;
            ButtonZoomOut.ImageTransparentColor = Color.White;
            ButtonZoomOut.Name = "ZoomOut";
            ButtonZoomOut.Size = new System.Drawing.Size(23, 22);
            ButtonZoomOut.Text = "Zoom Out";
            ButtonZoomOut.Click += new EventHandler(ButtonZoomOut_Click);

            ButtonUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonUndo.Image = P1_Plot.Properties.Resources.Undo;
            ButtonUndo.ImageTransparentColor = Color.White;
            ButtonUndo.Name = "Undo";
            ButtonUndo.Size = new System.Drawing.Size(23, 22);
            ButtonUndo.Text = "Undo Scaling";
            ButtonUndo.Click += new EventHandler(ButtonUndo_Click);

            ButtonCursors.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonCursors.Image = P1_Plot.Properties.Resources.Cursors;
            ButtonCursors.ImageTransparentColor = Color.White;
            ButtonCursors.Name = "Cursors";
            ButtonCursors.Size = new System.Drawing.Size(23, 22);
            ButtonCursors.Text = "Toggle Cursors";
            ButtonCursors.Click += new EventHandler(ButtonCursors_Click);

            ButtonCursorMax.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonCursorMax.Image = P1_Plot.Properties.Resources.CursorMax;
            ButtonCursorMax.ImageTransparentColor = Color.White;
            ButtonCursorMax.Name = "Cursor Max";
            ButtonCursorMax.Size = new System.Drawing.Size(23, 22);
            ButtonCursorMax.Text = "Move cursor to positive peak";
            ButtonCursorMax.Click += new EventHandler(ButtonCursorMax_Click);

            ButtonCursorMin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonCursorMin.Image = P1_Plot.Properties.Resources.CursorMin;
            ButtonCursorMin.ImageTransparentColor = Color.White;
            ButtonCursorMin.Name = "Cursor Min";
            ButtonCursorMin.Size = new System.Drawing.Size(23, 22);
            ButtonCursorMin.Text = "Move cursor to negative peak";
            ButtonCursorMin.Click += new EventHandler(ButtonCursorMin_Click);

            ButtonCursorMinMax.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonCursorMinMax.Image = P1_Plot.Properties.Resources.CursorMinMax;
            ButtonCursorMinMax.ImageTransparentColor = Color.White;
            ButtonCursorMinMax.Name = "Cursor Min Max";
            ButtonCursorMinMax.Size = new System.Drawing.Size(23, 22);
            ButtonCursorMinMax.Text = "Moves cursors to neg and pos peak";
            ButtonCursorMinMax.Click += new EventHandler(ButtonCursorMinMax_Click);

            ButtonGrid.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonGrid.Image = P1_Plot.Properties.Resources.Grid;
            ButtonGrid.ImageTransparentColor = Color.White;
            ButtonGrid.Name = "Grid";
            ButtonGrid.Size = new System.Drawing.Size(23, 22);
            ButtonGrid.Text = "Toggle Grid";
            ButtonGrid.Click += new EventHandler(ButtonGrid_Click);

            ButtonAxisY.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonAxisY.Image = P1_Plot.Properties.Resources.AxisY;
            ButtonAxisY.ImageTransparentColor = Color.White;
            ButtonAxisY.Name = "AxisY";
            ButtonAxisY.Size = new System.Drawing.Size(23, 22);
            ButtonAxisY.Text = "Toggle Y-Axis";
            ButtonAxisY.Click += new EventHandler(ButtonAxisY_Click);

            ButtonTraces.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonTraces.Image = P1_Plot.Properties.Resources.Traces;
            ButtonTraces.ImageTransparentColor = Color.White;
            ButtonTraces.Name = "Traces";
            ButtonTraces.Size = new System.Drawing.Size(23, 22);
            ButtonTraces.Text = "Display Trace Configuration Dialog";
            ButtonTraces.Click += new EventHandler(ButtonTraces_Click);

            ButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonCopy.Image = P1_Plot.Properties.Resources.Copy;
            ButtonCopy.ImageTransparentColor = Color.White;
            ButtonCopy.Name = "Copy";
            ButtonCopy.Size = new System.Drawing.Size(23, 22);
            ButtonCopy.Text = "Copy to Clipboard";
            ButtonCopy.Click += new EventHandler(ButtonCopy_Click);

            ButtonHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ButtonHelp.Image = P1_Plot.Properties.Resources.Help;
            ButtonHelp.ImageTransparentColor = Color.White;
            ButtonHelp.Name = "Help";
            ButtonHelp.Size = new System.Drawing.Size(23, 22);
            ButtonHelp.Text = "Help";
            ButtonHelp.Click += new EventHandler(ButtonHelp_Click);

            // Starting disabled keeps all buttons unclickable, so no handler can dereference the
            // still-null PC before Enable supplies a plot.
            this.Enabled = false;
        }

        /// <summary>
        /// Enable can be called again to point the strip at a different plot, and the last call
        /// wins. AllowTracesDialog sets the Enabled flag of the traces button only; the other
        /// buttons keep their own Enabled flag, which the constructor never changes.
        /// </summary>
        public void Enable(PlotControl PC,bool AllowTracesDialog)
        {
            this.PC=PC;
            ButtonTraces.Enabled = AllowTracesDialog;
            Enabled = true;
        }
        /// <summary>
        /// Only greys out the strip. PC keeps its last value, so a later Enable can pass the same
        /// plot or another one.
        /// </summary>
        public void Disable()
        {
            Enabled = false;
        }
        /// <summary>
        /// Passing true for both flags has scaleXY rescale both axes in one call, and RefreshAll
        /// then redraws with the new ranges.
        /// </summary>
        private void ButtonAutoScale_Click(object sender, System.EventArgs e)
        {
            PC.scaleXY(true, true);
            PC.RefreshAll();
        }

        /// <summary>
        /// Only the first flag is true, so only X scaling is requested; this handler repaints with
        /// RefreshAll like the other handlers that scale X.
        /// </summary>
        private void ButtonScaleX_Click(object sender, System.EventArgs e)
        {
            PC.scaleXY(true, false);
            PC.RefreshAll();
        }

        /// <summary>
        /// The Y-only counterpart repaints with the lighter Refresh instead of RefreshAll.
        /// </summary>
        private void ButtonScaleY_Click(object sender, System.EventArgs e)
        {
            PC.scaleXY(false, true);
            PC.Refresh();
        }

        /// <summary>
        /// Both axes get the factor 10/12, about 0.833. The zoom-out handler uses 12/10 = 1.2, the
        /// exact inverse, so one zoom in followed by one zoom out multiplies to 0.833 × 1.2 = 1 and
        /// returns to the starting factor.
        /// </summary>
        private void ButtonZoomIn_Click(object sender, System.EventArgs e)
        {
            PC.zoomXY(10.0 / 12, 10.0 / 12);
            PC.RefreshAll();
        }

        /// <summary>
        /// Here 12/10 = 1.2 is applied to both axes; this undoes exactly one zoom-in step.
        /// </summary>
        private void ButtonZoomOut_Click(object sender, System.EventArgs e)
        {
            PC.zoomXY(12.0 / 10, 12.0 / 10);
            PC.RefreshAll();
        }

        /// <summary>
        /// Asks the plot to step back its scaling state, then repaints with RefreshAll like the
        /// other scaling handlers.
        /// </summary>
        private void ButtonUndo_Click(object sender, System.EventArgs e)
        {
            PC.undoScaling();
            PC.RefreshAll();
        }

        /// <summary>
        /// The cursor handlers act on the plot's Cursor12 object and only repaint with Refresh;
        /// which trace and which cursor are used is left to Cursor12.
        /// </summary>
        private void ButtonCursors_Click(object sender, System.EventArgs e)
        {
            PC.Cursor12.toggleCursors();
            PC.Refresh();
        }

        /// <summary>
        /// Moves the active cursor to the positive peak, as the button's tooltip says.
        /// </summary>
        private void ButtonCursorMax_Click(object sender, System.EventArgs e)
        {
            PC.Cursor12.setActiveCursorXYMax();
            PC.Refresh();
        }

        /// <summary>
        /// The mirror of the max handler: the active cursor goes to the negative peak.
        /// </summary>
        private void ButtonCursorMin_Click(object sender, System.EventArgs e)
        {
            PC.Cursor12.setActiveCursorXYMin();
            PC.Refresh();
        }

        /// <summary>
        /// One call places the cursors on the negative and the positive peak together.
        /// </summary>
        private void ButtonCursorMinMax_Click(object sender, System.EventArgs e)
        {
            PC.Cursor12.setActiveCursorsXYMinMax();
            PC.Refresh();
        }

        /// <summary>
        /// Each axis flips from its own current state, so the two grid settings are not forced to
        /// match. For example, X on and Y off becomes X off and Y on. Only the currently active X
        /// and Y axes are toggled.
        /// </summary>
        private void ButtonGrid_Click(object sender, System.EventArgs e)
        {
            PC.AxisX.Active.GridLinesVisible = !PC.AxisX.Active.GridLinesVisible;
            PC.AxisY.Active.GridLinesVisible = !PC.AxisY.Active.GridLinesVisible;
            PC.Refresh();
        }

        /// <summary>
        /// Switches which Y axis is active. The grid button reads AxisY.Active on every click, so
        /// after this its next toggle acts on the newly active axis.
        /// </summary>
        private void ButtonAxisY_Click(object sender, System.EventArgs e)
        {
            PC.AxisY.activateNext();
            PC.Refresh();
        }

        /// <summary>
        /// A fresh dialog is built for each click and given the current plot, so it works on
        /// whatever control Enable last supplied.
        /// </summary>
        private void ButtonTraces_Click(object sender, System.EventArgs e)
        {
            PlotTracesForm frmPS= new PlotTracesForm(PC);

            // ShowDialog is modal, so the refresh below runs only after the dialog has closed.
            frmPS.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // before the repaint.
            frmPS.Dispose();
       
            PC.Refresh();
        }
        /// <summary>
        /// Only copies the plot; no repaint follows because nothing is changed.
        /// </summary>
        private void ButtonCopy_Click(object sender, System.EventArgs e)
        {
            PC.copyToClipboard();
        }
        /// <summary>
        /// The help form is shown modeless with Show, so the plot stays usable while it is open. No
        /// reference is kept, each click opens another window, and a modeless form is disposed by
        /// WinForms when the user closes it. This is the only handler that does not use PC.
        /// </summary>
        private void ButtonHelp_Click(object sender, System.EventArgs e)
        {
            Form frmPH = new PlotHelpForm();

            frmPH.Show();
        }
      }
}
