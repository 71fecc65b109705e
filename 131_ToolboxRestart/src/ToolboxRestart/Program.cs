using System;
using System.Windows.Forms;

namespace ToolboxRestart
{
    static class Program
    {
        /// <summary>
        /// Shows the restart form; its Load handler waits, starts the launcher and exits.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
