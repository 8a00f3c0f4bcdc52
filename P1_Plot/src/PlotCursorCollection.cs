/*
 * Owns the plot's two measurement cursors and the draggable text box that shows their readouts.
 * toggleCursors steps through three states: off, then cursor 1 alone, then both with cursor 2
 * active, then off again. In each state it sets the box height and position to fit one or three
 * rows. Keyboard-style commands go to whichever cursor is on and active and return false when none
 * is, and draw paints the cursors and then the matching readout box on top of them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace P1_Plot
{
    public class PlotCursorCollection
    {
        private PlotControl PC;

        private PlotCursor Cursor1_;
        private PlotCursor Cursor2_;

        private Rectangle LabelBox_;
        /// <summary>
        /// Offset from the grab point to the box corner, so a dragged box keeps its position
        /// relative to the pointer instead of jumping.
        /// </summary>
        private Point BoxOffset;

        internal Rectangle LabelBox
        {
            get { return LabelBox_; }
        }
        internal PlotCursor Cursor1
        {
            get { return Cursor1_; }
        }
        internal PlotCursor Cursor2
        {
            get { return Cursor2_; }
        }
        /// <summary>
        /// Checks cursor 1 first, so it wins if both are flagged active; returns null when neither
        /// is.
        /// </summary>
        internal PlotCursor Active
        {
            get
            {
                if (Cursor1_.isActive) return Cursor1_;
                if (Cursor2_.isActive) return Cursor2_;
                return null;
            }
        }

        internal PlotCursorCollection(PlotControl PC)
        {
            this.PC = PC;
            Cursor1_ = new PlotCursor(PC, false, true);
            Cursor2_ = new PlotCursor(PC, false, false);
            // Only the width is fixed here; toggleCursors sets the height (15 for one row, 45 for
            // three) and the position.
            LabelBox_.Width = 230;

        }

        internal bool areOn()
        {
            return Cursor1.isOn || Cursor2.isOn;
        }

        internal void startDragingLabelBox(Point p)
        {
            BoxOffset.X = p.X-LabelBox_.X;
            BoxOffset.Y = p.Y-LabelBox_.Y;
        }

        internal void moveLabelBox(Point p)
        {
            LabelBox_.X = (p.X - BoxOffset.X);
            LabelBox_.Y = (p.Y - BoxOffset.Y);
            // Keeps the box at least 5 pixels inside ChartArea: with ChartArea X 50 and Right 550,
            // X is clamped to the range 55 to 315 for the 230-pixel width.
            LabelBox_.X = Math.Min(Math.Max(LabelBox.X, PC.ChartArea.X + 5), PC.ChartArea.Right - 5 - LabelBox.Width);
            LabelBox_.Y = Math.Min(Math.Max(LabelBox.Y, PC.ChartArea.Y + 5), PC.ChartArea.Bottom - 5 - LabelBox.Height);
        }

        internal void toggleCursors()
        {
            // Any state with cursor 1 off, whatever cursor 2 holds, restarts at "cursor 1 only".
            if (!Cursor1.isOn)
            {
                Cursor1.isOn = true;
                Cursor1.isActive = true;
                Cursor2.isOn = false;
                Cursor2.isActive = false;

                // TraceID is -1 after a full toggle cycle, so nxtTrace picks the trace after that
                // value; the cursor then starts at the chart center.
                Cursor1.TraceID = PC.Traces.nxtTrace(Cursor1.TraceID);
                Point p = new Point(PC.ChartArea.X + PC.ChartArea.Width / 2, PC.ChartArea.Y + PC.ChartArea.Height / 2);
                Cursor1.setCursorXY(p);
                LabelBox_.Y = PC.ChartArea.Bottom - 20;
                LabelBox_.X = PC.ChartArea.Left + 5;
                LabelBox_.Height = 15;
            }
            else
                if (Cursor1.isOn && !Cursor2.isOn)
                {
                    Cursor1.isOn = true;
                    Cursor1.isActive = false;
                    Cursor2.isOn = true;
                    Cursor2.isActive = true;

                    // Cursor 1 stays on but inactive, so further movement commands go to cursor 2.
                    Cursor2.TraceID = PC.Traces.nxtTrace(Cursor2.TraceID);
                    Point p = new Point(PC.ChartArea.X + PC.ChartArea.Width / 2, PC.ChartArea.Y + PC.ChartArea.Height / 2);
                    Cursor2.setCursorXY(p);

                    LabelBox_.Height = 45;
                    // The taller box is pulled up if needed so its bottom edge stays 5 pixels
                    // inside the chart.
                    LabelBox_.Y = Math.Min(LabelBox.Y, PC.ChartArea.Bottom - 5 - LabelBox.Height);
                }
                else
                    if (Cursor1.isOn && Cursor2.isOn)
                    {
                        Cursor1.isOn = false;
                        Cursor1.isActive = false;
                        Cursor2.isOn = false;
                        Cursor2.isActive = false;

                        Cursor1.TraceID = -1;
                        Cursor2.TraceID = -1;
                    }
        }

        /// <summary>
        /// Each command below returns true when a cursor handled it, and false when no cursor is on
        /// and active so the caller can treat the input as unhandled.
        /// </summary>
        internal bool moveActiveCursor(int m)
        {
            if (Cursor1.isOnAndActive)
            {
                Cursor1.moveCursor(m);
                return true;
            }
            if (Cursor2.isOnAndActive)
            {
                Cursor2.moveCursor(m);
                return true;
            }
            return false;
        }

        internal bool nxtTraceActiveCursor()
        {
            if (Cursor1.isOnAndActive)
            {
                Cursor1.TraceID = PC.Traces.nxtTrace(Cursor1.TraceID);
                return true;
            }
            if (Cursor2.isOnAndActive)
            {
                Cursor2.TraceID = PC.Traces.nxtTrace(Cursor2.TraceID);
                return true;
            }
            return false;
        }

        internal bool prvTraceActiveCursor()
        {
            if (Cursor1.isOnAndActive)
            {
                Cursor1.TraceID = PC.Traces.prvTrace(Cursor1.TraceID);
                return true;
            }
            if (Cursor2.isOnAndActive)
            {
                Cursor2.TraceID = PC.Traces.prvTrace(Cursor2.TraceID);
                return true;
            }
            return false;
        }

        internal bool setActiveCursorXYMax()
        {
            if (Cursor1.isOnAndActive)
            {
                Cursor1.setCursorXYMax();
                return true;
            }
            if (Cursor2.isOnAndActive)
            {
                Cursor2.setCursorXYMax();
                return true;
            }
            return false;
        }

        internal bool setActiveCursorXYMin()
        {
            if (Cursor1.isOnAndActive)
            {
                Cursor1.setCursorXYMin();
                return true;
            }
            if (Cursor2.isOnAndActive)
            {
                Cursor2.setCursorXYMin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs both cursors on, and ignores which is active: cursor 1 goes to the maximum and
        /// cursor 2 to the minimum.
        /// </summary>
        internal bool setActiveCursorsXYMinMax()
        {
            if (Cursor1.isOn && Cursor2.isOn)
            {
                Cursor1.setCursorXYMax();
                Cursor2.setCursorXYMin();
                return true;
            }
            return false;
        }

        internal void draw(Graphics g)
        {
            // Cursors are drawn before the box so the readout covers any cursor lines beneath it.
            Cursor1.draw(g);
            Cursor2.draw(g);

            if (Cursor1.isOn && !Cursor2.isOn)
                drawSmallLabelBox(g);
            else
                if (Cursor1.isOn && Cursor2.isOn)
                    drawLargeLabelBox(g);
        }

        private void drawSmallLabelBox(Graphics g)
        {
            Pen p = new Pen(Color.Red);
            Brush brush = new SolidBrush(Color.White);
            Brush fontbrush = new SolidBrush(Color.Red);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            Font ftmp = new Font(PC.Font.FontFamily, PC.Font.Size);

            g.FillRectangle(brush, LabelBox);
            g.DrawRectangle(p, LabelBox);

            // The box is split into two half-width, 15-pixel cells, 115 pixels each at the 230
            // width, for X and Y.
            Rectangle lr = new Rectangle(LabelBox.X, LabelBox.Y, LabelBox.Width / 2, 15);
            Rectangle tr = new Rectangle(LabelBox.X + LabelBox.Width / 2, LabelBox.Y, LabelBox.Width / 2, 15);

            g.DrawString("X1 = " + Cursor1.LabelX, ftmp, fontbrush, lr, format);
            g.DrawString("Y1 = " + Cursor1.LabelY, ftmp, fontbrush, tr, format);


            // The GDI objects created per call are disposed here.
            ftmp.Dispose();
            p.Dispose();
            brush.Dispose();
            fontbrush.Dispose();
            format.Dispose();
        }

        private void drawLargeLabelBox(Graphics g)
        {
            Pen p = new Pen(Color.Red);
            Brush brush = new SolidBrush(Color.White);
            Brush fontbrush = new SolidBrush(Color.Red);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;

            g.FillRectangle(brush, LabelBox);
            g.DrawRectangle(p, LabelBox);

            Rectangle lr = new Rectangle(LabelBox.X, LabelBox.Y, LabelBox.Width / 2, 15);
            Rectangle tr = new Rectangle(LabelBox.X + LabelBox.Width / 2, LabelBox.Y, LabelBox.Width / 2, 15);

            Font ftmp;
            // The active cursor's row is drawn in bold so the user can see which cursor the
            // commands move.
            if (Cursor1.isActive)
                ftmp = new Font(PC.Font.FontFamily, PC.Font.Size, FontStyle.Bold);
            else
                ftmp = new Font(PC.Font.FontFamily, PC.Font.Size);

            g.DrawString("X1 = " + Cursor1.LabelX, ftmp, fontbrush, lr, format);
            g.DrawString("Y1 = " + Cursor1.LabelY, ftmp, fontbrush, tr, format);
            ftmp.Dispose();

            // Each row is 15 pixels, matching the 45-pixel height toggleCursors sets for three
            // rows.
            lr.Y += 15;
            tr.Y += 15;

            if (Cursor2.isActive)
                ftmp = new Font(PC.Font.FontFamily, PC.Font.Size, FontStyle.Bold);
            else
                ftmp = new Font(PC.Font.FontFamily, PC.Font.Size);

            g.DrawString("X2 = " + Cursor2.LabelX, ftmp, fontbrush, lr, format);
            g.DrawString("Y2 = " + Cursor2.LabelY, ftmp, fontbrush, tr, format);
            ftmp.Dispose();

            lr.Y += 15;
            tr.Y += 15;

            ftmp = new Font(PC.Font.FontFamily, PC.Font.Size);

            // The third row shows cursor 2's differences against cursor 1's values.
            g.DrawString("dX = " + Cursor2.getDiffLabelX(Cursor1.ValueX), ftmp, fontbrush, lr, format);
            g.DrawString("dY = " + Cursor2.getDiffLabelY(Cursor1.ValueY), ftmp, fontbrush, tr, format);

            ftmp.Dispose();
            p.Dispose();
            brush.Dispose();
            fontbrush.Dispose();
            format.Dispose();
        }
    }
}
