/*
 * Draws a vertically scrolling list of named values as a custom control, where the row under the
 * pointer is highlighted and shows two small image buttons at its right edge. The mouse move, down
 * and up handlers keep the hovered row index and the two button states, and OnPaint reads that
 * shared state to draw highlights and pressed looks. Releasing over the first button raises
 * Button1_Clicked, or removes the row when nothing is subscribed, while the second button only
 * raises Button2_Clicked. Every change to the items recomputes the scroll bar before repainting,
 * because row rectangles depend on the scroll position and on the width the visible scroll bar
 * takes.
 */
namespace P1_Plot {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class ListFavorites : UserControl {
        /// <summary>
        /// Visual state of one row button: Idle draws nothing behind the image, Hover a light
        /// gradient, Clicked a darker gradient with a border.
        /// </summary>
        private enum ButtonState {
            Idle = 0,
            Hover = 1,
            Clicked = 2
        }

        /// <summary>
        /// Name and value pair held by the list; both are fixed at construction, and ToString
        /// returns the name, which is the text the rows show.
        /// </summary>
        internal class FavoriteItem {
            private string Name_;
            private string Value_;

            public FavoriteItem(string Name, string Value) {
                this.Name_ = Name;
                this.Value_ = Value;
            }

            public string Name {
                get {
                    return this.Name_;
                }
            }

            public string Value {
                get {
                    return this.Value_;
                }
            }

            public override string ToString() {
                return this.Name_;
            }
        }

        private System.ComponentModel.IContainer components;
        private VScrollBar vsBar;
        private List<FavoriteItem> Items;
        /// <summary>
        /// Row height in pixels; the ItemHeight setter keeps it between 20 and 100.
        /// </summary>
        private int ItemHeight_ = 20;
        /// <summary>
        /// Index of the row under the pointer, or -1 when there is none; it picks which row gets
        /// the highlight and the buttons, and which item the click events carry.
        /// </summary>
        private int HoverItemIndex = -1;
        /// <summary>
        /// Set by the mouse handlers and read by OnPaint; only the hovered row's buttons use these
        /// states.
        /// </summary>
        private ButtonState StateButton1 = ButtonState.Idle;
        private ButtonState StateButton2 = ButtonState.Idle;
        private float dpiX;
        private float dpiY;
        /// <summary>
        /// Width taken from the right by the visible scroll bar, or 0 while it is hidden; row
        /// rectangles shrink by it so the buttons stay left of the bar.
        /// </summary>
        private int hOffset;
        /// <summary>
        /// Raised on mouse up over the first button of the hovered row; with no subscriber, that
        /// release removes the row instead.
        /// </summary>
        public event EventHandler<ListFavoritesEventArgs> Button1_Clicked;
        /// <summary>
        /// Raised on mouse up over the second button; with no subscriber, the release only resets
        /// the button's look.
        /// </summary>
        public event EventHandler<ListFavoritesEventArgs> Button2_Clicked;

        /// <summary>
        /// Carries the clicked row's name and value to subscribers of either button event.
        /// </summary>
        public class ListFavoritesEventArgs : EventArgs {
            private FavoriteItem Item;

            public string Name {
                get {
                    return this.Item.Name;
                }
            }

            public string Value {
                get {
                    return this.Item.Value;
                }
            }

            internal ListFavoritesEventArgs(FavoriteItem Item) {
                this.Item = Item;
            }
        }

        public int ItemHeight {
            get {
                return this.ItemHeight_;
            }
            set {
                // Clamped to 20..100, so 10 becomes 20 and 150 becomes 100; the scroll arrows then
                // move by exactly one row.
                this.ItemHeight_ = Math.Min(Math.Max(value, 20), 100);
                this.vsBar.SmallChange = this.ItemHeight_;
            }
        }

        private Bitmap ImageButton1_;

        public Bitmap ImageButton1 {
            get {
                return this.ImageButton1_;
            }
            set {
                this.ImageButton1_ = value;
            }
        }

        private Bitmap ImageButton2_;

        public Bitmap ImageButton2 {
            get {
                return this.ImageButton2_;
            }
            set {
                this.ImageButton2_ = value;
            }
        }

        public int Count {
            get {
                return this.Items.Count;
            }
        }

        public ListFavorites() {
            this.InitializeComponent();
            this.vsBar.Visible = false;
            this.hOffset = 0;
            this.vsBar.SmallChange = this.ItemHeight_;
            this.Items = new List<FavoriteItem>();
            // Ratios of the screen DPI to 96, so 144 DPI gives 1.5.
            using (Graphics g = this.CreateGraphics()) {
                this.dpiX = g.DpiX / 96f;
                this.dpiY = g.DpiY / 96f;
            }
        }

        /// <summary>
        /// Appends at the end, then resizes the scroll range before repainting so the new row is
        /// laid out with the current offset.
        /// </summary>
        public void AddItem(String Name, String Value) {
            this.Items.Add(new FavoriteItem(Name, Value));
            this.updateScrollBar();
            this.Refresh();
        }

        /// <summary>
        /// Any index at or past Count yields an empty string instead of throwing.
        /// </summary>
        public String GetItemNameAt(int index) {
            if (index < this.Items.Count)
                return this.Items[index].Name;
            else
                return "";
        }

        public String GetItemValueAt(int index) {
            if (index < this.Items.Count)
                return this.Items[index].Value;
            else
                return "";
        }

        /// <summary>
        /// Indexes at or past Count are ignored.
        /// </summary>
        public void RemoveItemAt(int index) {
            if (index < this.Items.Count) {
                this.Items.RemoveAt(index);
                this.updateScrollBar();
                this.Refresh();
            }
        }

        public void Clear() {
            this.Items.Clear();
            this.updateScrollBar();
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e) {
            // Text is drawn left aligned and vertically centred in each row rectangle.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            // Every row is drawn at its scrolled position; the parts outside the control are
            // clipped by the graphics.
            for (int i = 0; i < this.Items.Count; i++) {
                Rectangle r = this.getItemRectangle(i);
                if (i == this.HoverItemIndex) {
                    e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(r, SystemColors.Window, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical), r);
                }

                // When the control is disabled, names are drawn in the gray text color.
                if (this.Enabled)
                    e.Graphics.DrawString(this.Items[i].Name, Font, new SolidBrush(SystemColors.WindowText), r, sf);
                else
                    e.Graphics.DrawString(this.Items[i].Name, Font, new SolidBrush(SystemColors.GrayText), r, sf);

                if (i == this.HoverItemIndex) {
                    // A 43 pixel wide strip at the right end of the hovered row backs both buttons
                    // and paints over any text that runs into it.
                    Rectangle buttonRect = new Rectangle(r.Width - 43, r.Y, 43, r.Height);
                    e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(buttonRect, SystemColors.Window, SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical), buttonRect);
                    // Button 1's 18 by 18 highlight starts at r.Width - 21, one pixel left of its
                    // image at r.Width - 20; with a control width of 150 and the 17 pixel bar
                    // shown, r.Width is 133 and the image sits at x 113.
                    buttonRect = new Rectangle(r.Width - 21, r.Y, 18, 18);
                    if (this.StateButton1 == ButtonState.Clicked) {
                        e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(buttonRect, SystemColors.ControlDark, SystemColors.Window, System.Drawing.Drawing2D.LinearGradientMode.Vertical), buttonRect);
                        e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), buttonRect);
                    } else if (this.StateButton1 == ButtonState.Hover) {
                        e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(buttonRect, SystemColors.Control, SystemColors.Window, System.Drawing.Drawing2D.LinearGradientMode.Vertical), buttonRect);
                    }
                    if (this.ImageButton1 != null)
                        e.Graphics.DrawImage(this.ImageButton1, r.Width-20, r.Y + 2);

                    // Button 2 sits 20 pixels left of button 1, with its image at r.Width - 40.
                    buttonRect = new Rectangle(r.Width - 41, r.Y, 18, 18);
                    if (this.StateButton2 == ButtonState.Clicked) {
                        e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(buttonRect, SystemColors.ControlDark, SystemColors.Window, System.Drawing.Drawing2D.LinearGradientMode.Vertical), buttonRect);
                        e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), buttonRect);
                    } else if (this.StateButton2 == ButtonState.Hover) {
                        e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(buttonRect, SystemColors.Control, SystemColors.Window, System.Drawing.Drawing2D.LinearGradientMode.Vertical), buttonRect);
                    }
                    if (this.ImageButton2 != null)
                        e.Graphics.DrawImage(this.ImageButton2, r.Width-40, r.Y + 2);
                }
            }
            sf.Dispose();
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // A press marks a button Clicked only when it falls in that button's 16 by 16 image
            // area; a press elsewhere on the row sets both buttons to Idle.
            if (this.HoverItemIndex > -1) {
                Rectangle r = this.getItemRectangle(this.HoverItemIndex);
                r = new Rectangle(r.Width - 20, r.Y + 2, 16, 16);
                this.StateButton1 = r.Contains(e.Location) ? ButtonState.Clicked : ButtonState.Idle;
                r = this.getItemRectangle(this.HoverItemIndex);
                r = new Rectangle(r.Width - 40, r.Y + 2, 16, 16);
                this.StateButton2 = r.Contains(e.Location) ? ButtonState.Clicked : ButtonState.Idle;
                this.Refresh();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            // Hover is recomputed from scratch on every move, taking the first row that contains
            // the pointer.
            this.HoverItemIndex = -1;
            for (int i = 0; i < this.Items.Count; i++) {
                Rectangle r = this.getItemRectangle(i);
                if (r.Contains(e.Location)) {
                    this.HoverItemIndex = i;
                    r = new Rectangle(r.Width - 20, r.Y + 2, 16, 16);
                    // A button already Clicked stays Clicked while the pointer remains over it, so
                    // the pressed look lasts until release; moving off the button drops it to
                    // Idle.
                    this.StateButton1 = r.Contains(e.Location) ? (this.StateButton1 == ButtonState.Clicked ? ButtonState.Clicked : ButtonState.Hover) : ButtonState.Idle;
                    r = this.getItemRectangle(i);
                    r = new Rectangle(r.Width - 40, r.Y + 2, 16, 16);
                    this.StateButton2 = r.Contains(e.Location) ? (this.StateButton2 == ButtonState.Clicked ? ButtonState.Clicked : ButtonState.Hover) : ButtonState.Idle;
                    // The hand cursor shows while either button is under the pointer.
                    this.Cursor = this.StateButton1 != ButtonState.Idle || this.StateButton2 != ButtonState.Idle ? Cursors.Hand : Cursors.Default;
                    break;
                }
            }
            // Off the rows no button is hovered, so the default cursor comes back.
            if (this.HoverItemIndex == -1) {
                this.StateButton1 = this.StateButton2 = ButtonState.Idle;
                this.Cursor = Cursors.Default;
            }
            this.Refresh();
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            // Release acts on whichever button area contains the pointer, using the same 16 by 16
            // areas as OnMouseDown and OnMouseMove.
            if (this.HoverItemIndex > -1) {
                Rectangle r = this.getItemRectangle(this.HoverItemIndex);
                r = new Rectangle(r.Width - 20, r.Y + 2, 16, 16);
                if (r.Contains(e.Location)) {
                    if (this.Button1_Clicked != null) {
                        this.Button1_Clicked(this, new ListFavoritesEventArgs(this.Items[this.HoverItemIndex]));
                    } else {
                        // Without a subscriber, the first button deletes the hovered row and
                        // recomputes the scroll range.
                        this.Items.RemoveAt(this.HoverItemIndex);
                        this.updateScrollBar();
                    }
                    // Returns to Hover because the pointer is still over the button.
                    this.StateButton1 = ButtonState.Hover;
                    // A removed last row leaves no row under the pointer.
                    if (this.HoverItemIndex >= this.Items.Count)
                        this.HoverItemIndex = -1;
                }
                // The second button's area on the hovered row is checked the same way.
                r = this.getItemRectangle(this.HoverItemIndex);
                r = new Rectangle(r.Width - 40, r.Y + 2, 16, 16);
                if (r.Contains(e.Location)) {
                    if (this.Button2_Clicked != null) {
                        this.Button2_Clicked(this, new ListFavoritesEventArgs(this.Items[this.HoverItemIndex]));
                    }
                    this.StateButton2 = ButtonState.Hover;
                }
                this.Refresh();
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            // Leaving the control clears the hover so that no row stays highlighted.
            this.HoverItemIndex = -1;
            this.StateButton1 = this.StateButton2 = ButtonState.Idle;
            this.Refresh();
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // A new height can show or hide the scroll bar, which changes the row widths.
            this.updateScrollBar();
            this.Refresh();
        }

        private void vsBar_Scroll(Object sender, ScrollEventArgs e) {
            // Rows move with vsBar.Value, so repainting after a scroll redraws them at the new
            // offset.
            this.updateScrollBar();
            this.Refresh();
        }

        private Rectangle getItemRectangle(int i) {
            // Row i starts at i * ItemHeight minus the scroll value: with a height of 20 and a
            // value of 25, row 3 has its top at 35.
            return new Rectangle(0, i * this.ItemHeight - this.vsBar.Value, this.Width - this.hOffset, this.ItemHeight);
        }

        /// <summary>
        /// Total height that all rows need; it counts as 0 for calls that come before the
        /// constructor creates the list.
        /// </summary>
        private int getPreferredHeight() {
            if (this.Items == null)
                return 0;
            else
                return (this.Items.Count * this.ItemHeight);
        }

        private void updateScrollBar() {
            // The bar shows only when the rows overflow the control: 20 rows of 20 pixels make 400
            // against a height of 338, so Maximum is 400, LargeChange is 338 and the bar can reach
            // a Value of 63.
            if (this.getPreferredHeight() > this.Height) {
                this.vsBar.Maximum = this.getPreferredHeight();
                this.vsBar.LargeChange = this.Height;
                this.vsBar.Visible = true;
                this.hOffset = this.vsBar.Width;
            } else {
                // When everything fits, the scroll value is reset to 0 so that no row stays
                // scrolled out of view.
                this.vsBar.Visible = false;
                this.vsBar.Maximum = 0;
                this.vsBar.Value = 0;
                this.hOffset = 0;
            }
        }

        /// <summary>
        /// Builds the scroll bar docked to the right and hidden, and turns on double buffering, as
        /// every mouse move repaints the control.
        /// </summary>
        private void InitializeComponent() {
            this.vsBar = new VScrollBar();
            this.SuspendLayout();

            this.vsBar.Dock = DockStyle.Right;
            this.vsBar.Location = new Point(133, 0);
            this.vsBar.Name = "vsBar";
            this.vsBar.Size = new Size(17, 338);
            this.vsBar.TabIndex = 0;
            this.vsBar.Visible = false;
            this.vsBar.Scroll += new ScrollEventHandler(this.vsBar_Scroll);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.vsBar);
            this.DoubleBuffered = true;
            this.Name = "ListFavorites";
            this.Size = new Size(150, 338);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the base control dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
