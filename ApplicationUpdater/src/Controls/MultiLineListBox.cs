/*
 * A list box whose rows grow to fit their wrapped text: each row's height comes from measuring the
 * item's string wrapped at the control's width, and drawing fills the row, writes the text inset
 * three pixels top and bottom, and outlines unselected rows. The overrides only run when the list
 * box is in an owner-draw mode, which this class does not set itself.
 */
using System.Windows.Forms;
using System.Drawing;


namespace ApplicationUpdater.Controls
{
    public class MultiLineListBox : ListBox
    {
        private System.ComponentModel.IContainer components = null;

        public MultiLineListBox() : base()
        {

        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            try
            {
                string s = Items[e.Index].ToString();
                // Passing the control width as the layout width makes the measured height grow
                // with the number of wrapped lines; a measured 30.4 becomes (int)30 + 6 = 36.
                SizeF sz = e.Graphics.MeasureString(s, this.Font, this.Width);
                int AdditionalPixels = 6;              // Avoid cuting the bottom line
                e.ItemHeight = (int)sz.Height + AdditionalPixels;
                e.ItemWidth = this.Width;
            }
            catch
            {
                // Any exception while reading or measuring the item gives a zero-height row
                // instead of propagating.
                e.ItemHeight = 0;
                e.ItemWidth = this.Width;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1 or a null item draws nothing.
            if (e.Index > -1 && Items[e.Index] != null)
            {
                string s = Items[e.Index].ToString();
                Rectangle rc;

                // Non-Selected item
                if ((e.State & DrawItemState.Selected) == 0)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                    rc = e.Bounds;
                    // Shrinks the text area by 3 pixels at top and bottom, so a 36-pixel row keeps
                    // 30 for text and the 6 extra pixels added when measuring become margin.
                    rc.Inflate(0, -3);
                    e.Graphics.DrawString(s, this.Font, SystemBrushes.WindowText, rc);
                    // Only unselected rows get this outline; selected rows are drawn with fill and
                    // text alone.
                    e.Graphics.DrawRectangle(SystemPens.Highlight, e.Bounds);
                    return;
                }

                // Selected item
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                rc = e.Bounds;
                rc.Inflate(0, -3);
                e.Graphics.DrawString(s, this.Font, SystemBrushes.HighlightText, rc);
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
