/*
 * Starts the Windows Forms application with visual styles enabled and frmCSVReader as its main
 * window.
 */
using System;
using System.Windows.Forms;

namespace HybridCSVReader
{
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmCSVReader());
        }
	}
}
