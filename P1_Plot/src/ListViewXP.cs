/*
 * Turns a list view into an in-place cell editor. A mouse press records the row and column under
 * the cursor, and the click that follows reads that column's Tag to choose an editor: 1 overlays a
 * text box, 2 a drop-down, 3 an up-down counter, and 4 or higher opens a color dialog for the
 * cell's back color. Any other Tag passes the click on. Each overlay writes its value back into
 * the remembered subitem when it loses focus, and then hides. Extended list-view styles are ORed
 * into the native control through Win32 messages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;


namespace P1_Plot
{
	[ToolboxBitmap(typeof(ListView))]
	public class ListViewXP : ListView
	{
        #region Win32
        /// <summary>
        /// Message codes for reading and writing the native list view's extended style bits; both
        /// are offsets from LVM_FIRST.
        /// </summary>
        public enum LVM : int
		{
			LVM_FIRST    = 0x1000,
			LVM_SETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 54),
			LVM_GETEXTENDEDLISTVIEWSTYLE = (LVM_FIRST + 55)
		}

		/// <summary>
		/// Each flag is a single bit, so flags combine with | and SetExStyles ORs them into the
		/// current mask.
		/// </summary>
		public enum LVS_EX : int
		{
			LVS_EX_GRIDLINES =		0x000001,
			LVS_EX_SUBITEMIMAGES =	0x000002,
			LVS_EX_CHECKBOXES =		0x000004,
			LVS_EX_TRACKSELECT =	0x000008,
			LVS_EX_HEADERDRAGDROP = 0x000010,
			LVS_EX_FULLROWSELECT =	0x000020,
			LVS_EX_ONECLICKACTIVATE = 0x000040,
			LVS_EX_TWOCLICKACTIVATE = 0x000080,
			LVS_EX_FLATSB		=	0x000100,
			LVS_EX_REGIONAL		=	0x000200,
			LVS_EX_INFOTIP		=	0x000400,
			LVS_EX_UNDERLINEHOT	=	0x000800,
			LVS_EX_UNDERLINECOLD =	0x001000,
			LVS_EX_MULTIWORKAREAS =	0x002000,
			LVS_EX_LABELTIP		=	0x004000,
			LVS_EX_BORDERSELECT =	0x008000,
			LVS_EX_DOUBLEBUFFER	=	0x010000,
			LVS_EX_HIDELABELS	=	0x020000,
			LVS_EX_SINGLEROW=	    0x040000,
			LVS_EX_SNAPTOGRID=	    0x080000,
			LVS_EX_SIMPLESELECT	=	0x100000,
		};

		/// <summary>
		/// Sends a window message synchronously and returns its result; here it is only sent to
		/// this list view's own handle, for the extended-style get and set messages.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);
		#endregion


		 
		/// <summary>
		/// Holds the last mask read and written by SetExStyles.
		/// </summary>
		private LVS_EX styles;

		/// <summary>
		/// The three editors are created once, added as children and kept hidden at zero size;
		/// OnClick resizes and moves one of them over the cell being edited.
		/// </summary>
		private ValueBox		vBox = new ValueBox();
		private ComboBox       cBox = new ComboBox();
		private NumericUpDown  nBox = new NumericUpDown();

		/// <summary>
		/// Row hit by the last mouse press; it is null when the press landed on empty space.
		/// </summary>
		private ListViewItem selectedItem;
		/// <summary>
		/// Column of the cell to edit. OnMouseDown sets it, and Tab or Shift+Tab in vBox_OnCmdKey
		/// steps it.
		/// </summary>
		private int selectedSubItem;
		/// <summary>
		/// Set by Escape, so the loss of focus that follows hides the text box without writing its
		/// text back.
		/// </summary>
		private bool canceledEdit;


		public ListViewXP()
		{
			FullRowSelect = true;

			vBox.Size = new Size(0, 0);
			vBox.Location = new Point(0, 0);
			vBox.OnCmdKey += new EventHandler<KeyEventArgs>(vBox_OnCmdKey);
			vBox.LostFocus += new EventHandler(vBox_OnLostFocus);
			vBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			vBox.TextAlign = HorizontalAlignment.Center;
			vBox.BackColor = Color.White;
			vBox.BorderStyle= BorderStyle.Fixed3D;
			vBox.Text = "";
			vBox.OnlyPositive = true;
			vBox.Hide();
			

			cBox.Size = new Size(0, 0);
			cBox.Location = new Point(0, 0);
			cBox.LostFocus += new EventHandler(cBox_OnLostFocus);
			cBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			cBox.BackColor = Color.White;
			cBox.SelectedItem = 0;
			cBox.Hide();


			nBox.Size = new Size(0, 0);
			nBox.Location = new Point(0, 0);
			nBox.Leave += new EventHandler(nBox_OnLostFocus);
			nBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// ReadOnly blocks typing, so the value changes only through the arrows and stays
			// within Minimum..Maximum.
			nBox.ReadOnly = true;
			nBox.BackColor = System.Drawing.Color.White;
			nBox.TextAlign = HorizontalAlignment.Center;
			nBox.Value = 1;
			nBox.Maximum = 10;
			nBox.Minimum = 1;

			// As children, the editors take Location in this control's client coordinates, the
			// same coordinates subitem Bounds use.
			this.Controls.AddRange(new System.Windows.Forms.Control[] { vBox, cBox, nBox});
		}


		/// <summary>
		/// The text is written only when the edit was not cancelled and ValueBox reports it valid;
		/// otherwise the cell keeps its old text.
		/// </summary>
		private void vBox_OnLostFocus(object sender, EventArgs e)
		{
			if (!canceledEdit && vBox.IsValidText)
			{
				selectedItem.SubItems[selectedSubItem].Text = vBox.Text;
			}
			
			vBox.Hide();
		}


		/// <summary>
		/// Escape cancels and Enter commits, both by moving focus back to the list view, which
		/// fires the text box's LostFocus handler. Tab and Shift+Tab commit the same way and then
		/// reopen an editor on the next or previous column of the same row. While the text is
		/// invalid, Enter and Tab leave the editor open.
		/// </summary>
		public void vBox_OnCmdKey(object sender, KeyEventArgs e)
		{
			switch(e.KeyData)
			{
				case Keys.Escape:
					canceledEdit = true;
					Focus();
					break;
				case Keys.Enter:
					if(vBox.IsValidText)
					{
						canceledEdit = false;
						Focus();
					}
					break;
				case Keys.Tab:
					if(vBox.IsValidText)
					{
						canceledEdit = false;
						Focus();
						// Wraps past the last column, e.g. with 3 columns Tab from column 2 gives
						// (2 + 1) % 3 = 0.
						selectedSubItem = (selectedSubItem + 1) % Columns.Count;
						OnClick(EventArgs.Empty);
					}
					break;
				case (Keys.Shift | Keys.Tab):
					if(vBox.IsValidText)
					{
						canceledEdit = false;
						Focus();
						// Adding Columns.Count keeps the value non-negative: from column 0 with 3
						// columns, (0 + 3 - 1) % 3 = 2.
						selectedSubItem = (selectedSubItem + Columns.Count - 1) % Columns.Count;
						OnClick(EventArgs.Empty);
					}
					break;
			}
		}

		private void cBox_OnLostFocus(object sender, EventArgs e)
		{
			// Typed text that matches no item leaves SelectedIndex at -1 and the cell unchanged.
			if (cBox.SelectedIndex > -1)
				selectedItem.SubItems[selectedSubItem].Text = cBox.Items[cBox.SelectedIndex].ToString();
			cBox.Hide();
		}

		/// <summary>
		/// Replaces the drop-down's choices; OnClick compares them with the cell text as strings
		/// when it preselects one.
		/// </summary>
		public void addItemsComboBox(string[] items)
		{
			cBox.Items.Clear();
			cBox.Items.AddRange(items);
		}
		/// <summary>
		/// Hooked to Leave rather than LostFocus; the value is written with no decimals, e.g. 3
		/// becomes "3".
		/// </summary>
		private void nBox_OnLostFocus(object sender, EventArgs e)
		{
			selectedItem.SubItems[selectedSubItem].Text = nBox.Value.ToString("0");
			nBox.Hide();
		}

		/// <summary>
		/// Bounds the values the up-down editor can produce for cells in columns tagged 3.
		/// </summary>
		public void setNumericMinMax(int min, int max)
		{
			nBox.Minimum = min;
			nBox.Maximum = max;
		}

		/// <summary>
		/// Finds the column under the cursor by adding up column widths from the row's left edge.
		/// E.g. with widths 80 and 60 and the row starting at 0, x = 100 falls in column 1 (80 &lt;
		/// 100 &lt; 140). A press exactly on a border, or right of the last column, leaves
		/// selectedSubItem unchanged.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			selectedItem = GetItemAt(e.X, e.Y);
			// The columns start at the row's left edge, which moves left as the list scrolls.
			int leftRange = (selectedItem == null) ? 0 : selectedItem.Bounds.Left, rightRange = leftRange;

			for (int i = 0; i < Columns.Count; i++)
			{
				rightRange += Columns[i].Width;

				if (e.X > leftRange && e.X < rightRange)
				{
					selectedSubItem = i;
					break;
				}
				leftRange = rightRange;
			}
			base.OnMouseDown(e);
		}

		protected override void OnClick(EventArgs e)
		{
			Point mousePos = Control.MousePosition;
			mousePos = PointToClient(mousePos);

			// Tag is read as an editor kind and clamped to 0..4, so "7" acts as 4 and "-1" or
			// non-numeric text acts as 0; with no columns, every click goes to the base class.
			int editingObject = ((Columns.Count == 0) ? 0 : (Columns[selectedSubItem].Tag != null && int.TryParse((string)(Columns[selectedSubItem].Tag), out int x)) ? Math.Min(Math.Max(x, 0), 4) : 0);
			switch (editingObject)
			{
				case 1:
					// The editor covers the cell: column width by row height, placed at the
					// subitem's top-left corner.
					vBox.Size = new Size(Columns[selectedSubItem].Width, selectedItem.Bounds.Height);
					vBox.Location = selectedItem.SubItems[selectedSubItem].Bounds.Location;
					vBox.Text = selectedItem.SubItems[selectedSubItem].Text;
					vBox.TextAlign = Columns[selectedSubItem].TextAlign;
					vBox.Show();
					vBox.SelectAll();
					vBox.Focus();
					// Reset here so that an Escape from an earlier edit does not cancel this one.
					canceledEdit = false;
					break;
				case 2:
					cBox.Size = new Size(Columns[selectedSubItem].Width, selectedItem.Bounds.Height);
					cBox.Location = selectedItem.SubItems[selectedSubItem].Bounds.Location;
					// Starts on the first choice; the loop then selects the last item whose text
					// equals the cell's.
					cBox.SelectedIndex = 0;
					for (int i = 0; i < cBox.Items.Count; i++)
					{
						if ((string)cBox.Items[i] == selectedItem.SubItems[selectedSubItem].Text)
							cBox.SelectedIndex = i;
					}
					cBox.Show();
					cBox.Focus();
					break;
				case 3:
					nBox.Size = new Size(Columns[selectedSubItem].Width, selectedItem.Bounds.Height);
					nBox.Location = selectedItem.SubItems[selectedSubItem].Bounds.Location;
					// The cell text has to parse as a decimal inside the range set by
					// setNumericMinMax.
					nBox.Value = decimal.Parse(selectedItem.SubItems[selectedSubItem].Text);
					nBox.Show();
					nBox.Focus();
					break;
				case 4:
					// The dialog is modal; the chosen color is applied only on OK, and cancelling
					// keeps the cell's back color.
					ColorDialog dlg = new ColorDialog();
					dlg.Color = selectedItem.SubItems[selectedSubItem].BackColor;
					if (dlg.ShowDialog() == DialogResult.OK)
						selectedItem.SubItems[selectedSubItem].BackColor = dlg.Color;
					break;
				default:
					base.OnClick(e);
					break;
			}
		}

		/// <summary>
		/// Reads the current extended styles, adds border select and double buffering, and writes
		/// the mask back, so flags set earlier are kept. Reading Handle creates the native window
		/// if it does not exist yet.
		/// </summary>
		public void SetExStyles()
		{
			styles = (LVS_EX)SendMessage(this.Handle, (int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
			styles |= LVS_EX.LVS_EX_BORDERSELECT | LVS_EX.LVS_EX_DOUBLEBUFFER;
			SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
		}

		/// <summary>
		/// Same read, OR and write as above, for whatever flags the caller passes.
		/// </summary>
		public void SetExStyles(LVS_EX exStyle)
		{
			styles = (LVS_EX)SendMessage(this.Handle, (int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0, 0);
			styles |= exStyle;
			SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
		}
	}
}
