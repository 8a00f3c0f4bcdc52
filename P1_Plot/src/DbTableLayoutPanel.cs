/*
 * Gives a TableLayoutPanel double-buffered painting, with all painting done in WM_PAINT, to reduce
 * flicker.
 */
using System.Windows.Forms;

namespace P1_Plot
{
    public class DbTableLayoutPanel : TableLayoutPanel
    {
        public DbTableLayoutPanel()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
