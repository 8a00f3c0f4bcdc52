using System.Windows.Forms;

namespace P1_Plot
{
    /// <summary>
    /// Asks for the name under which the displayed signals are saved as a view.
    /// </summary>
    public partial class frmAddView : Form
    {
        public frmAddView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name of the view, shown for editing in the text box.
        /// </summary>
        public string ViewName
        {
            get
            {
                return tbViewName.Text;
            }
            set
            {
                tbViewName.Text = value;
            }
        }
    }
}
