using System;
using System.Windows.Forms;

namespace TalmeLio
{
    static class Program
    {
        /// <summary>
        /// Runs the main window, or Form1 when the first argument is "Form1".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0 && args[0] == "Form1")
            {
                Application.Run(new Form1());
            }
            else
            {
                Application.Run(new frmMain());
            }
        }
    }
}
