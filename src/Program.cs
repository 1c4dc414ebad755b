/*
 * Starts the Windows Forms app and runs the main form, passing it the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace NMJToolbox2
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMainUI(args));
        }
    }
}
