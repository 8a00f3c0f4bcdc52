using System;
using System.Drawing;
using System.Windows.Forms;

namespace P1_Plot
{
    /// <summary>
    /// Lists the traces of a plot for editing: visible (check box), line type, line width, line
    /// colour and Y offset. OK writes the edits back to the traces, Cancel drops them.
    /// </summary>
    public partial class PlotTracesForm : Form
    {
        private PlotControl PC;

        public PlotTracesForm(PlotControl PC)
        {
            InitializeComponent();
            this.PC = PC;

            // The column Tags pick the ListViewXP cell editors: "1" value box, "2" combo box,
            // "3" numeric box and "4" colour dialog.
            lvTraces.addItemsComboBox(Enum.GetNames(typeof(LineTypes)));
            lvTraces.setNumericMinMax(1, 5);

            foreach (PlotTrace t in PC.Traces)
            {
                ListViewItem item = new ListViewItem(t.TraceLabel);
                // The colour lives in the BackColor of its cell, so the cells keep their own style.
                item.UseItemStyleForSubItems = false;
                item.Tag = t.ID;
                item.Checked = t.Visible;
                item.SubItems.Add(t.LineType.ToString());
                item.SubItems.Add(t.LineWidth.ToString("0"));
                item.SubItems.Add("").BackColor = t.LineColor;
                item.SubItems.Add(t.yOffset.ToString("0.0##"));
                lvTraces.Items.Add(item);
            }
        }

        private void bnOK_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvTraces.Items)
            {
                PlotTrace t = PC.Traces[(int)item.Tag];
                if (t == null)
                    continue;
                t.Visible = item.Checked;
                t.LineType = (LineTypes)Enum.Parse(typeof(LineTypes), item.SubItems[1].Text);
                t.LineWidth = int.Parse(item.SubItems[2].Text);
                t.LineColor = item.SubItems[3].BackColor;
                t.yOffset = double.Parse(item.SubItems[4].Text);
            }
            PC.RefreshAll();
        }
    }
}
