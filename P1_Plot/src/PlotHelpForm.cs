using System.Windows.Forms;

namespace P1_Plot
{
    /// <summary>
    /// Lists the mouse and key commands of the plot control.
    /// </summary>
    public partial class PlotHelpForm : Form
    {
        public PlotHelpForm()
        {
            InitializeComponent();
        }
    }
}
